/*
 * Holds user, account and preference settings and keeps them in PlayerPrefs. Save serializes the
 * public fields to XML, encrypts the text with BlowFishCS.BlowFish's Encrypt_CBC, and stores it
 * under a fixed key. The static Load reverses this and returns a new instance, or defaults when
 * nothing is stored or the XML cannot be read. ClearAccount and ChangePlatform reset the account
 * fields and save.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using System.Linq;

public class TPPSetting {
	/// <summary>
	/// NONE means no platform is chosen; IsInvalidPlatform and IsSignedIn both test for it.
	/// </summary>
	public enum Platform : int
	{
		PS3 = 0,
		PS4,
		XBO,
		NONE
	}
	
	public int user_id_ = 0;
 	public string user_name_ = string.Empty;
	
	public int map_ = 0;
	public int track_ = 0;
	public int animal_trail_rank_ = 0;
	public bool agreed_ = false;
	public bool se_ = true;
	public bool gyro_ = true;
	public string inquiry_id_ = string.Empty;
	public string smart_device_id_ = string.Empty;
	public string device_server_ = string.Empty;
	public string heatmap_server_ = string.Empty;
	public Platform platform_ = Platform.NONE;
	public string blow_fish_=string.Empty;
	public string initialization_vector_=string.Empty;
	public string hmacmd5_=string.Empty;
	public string regid_=string.Empty;
	public bool map_photo_ = true;
    /// <summary>
    /// Negative means no manual language is chosen, and TextManager then follows the system
    /// language.
    /// </summary>
    public int droid_language_ = -1;
    public string[] asset_versions_ = new string[]{ string.Empty };

	/// <summary>
	/// XmlIgnore fields are not written by Save and come back at their defaults after Load.
	/// </summary>
	[XmlIgnore]
	public bool standalone_mode_ = false;
	[XmlIgnore]
	private static byte[][] byte_array_ = {
									new byte[]{0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00},
									new byte[]{0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00},
									new byte[]{0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00},
									new byte[]{0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00},
									new byte[]{0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00},
									new byte[]{0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00},
									new byte[]{0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00},
									new byte[]{0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00},
									new byte[]{0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00},
									};
	[XmlIgnore]
    public bool sp_int_mode_;

	/// <summary>
	/// XmlSerializer calls this constructor while deserializing, so sp_int_mode_ comes from config
	/// on every Load and never from saved data.
	/// </summary>
	public TPPSetting()
    {
        this.sp_int_mode_ = TPPAPP.Config.sp_int;
    }

	/// <summary>
	/// アカウント関連のクリア
	/// </summary>
	public void ClearAccount(bool suppress_save = false)
	{
		// Only account fields are reset. Map, track, agreement and the toggle preferences are
		// kept.
		platform_ = Platform.NONE;
		user_id_ = 0;
		user_name_ = string.Empty;
		smart_device_id_ = string.Empty;
		device_server_ = string.Empty;
		heatmap_server_ = string.Empty;
		blow_fish_ = string.Empty;
		initialization_vector_= string.Empty;
		hmacmd5_= string.Empty;
        droid_language_ = -1;

        regid_ = string.Empty;

		// ChangePlatform passes true so that the cleared state and the new platform are written in
		// one save.
		if( !suppress_save ){
			Save();
		}
	}

	public bool IsInvalidPlatform()
	{
		return platform_ == Platform.NONE;
	}

	public bool IsSignedIn()
	{
		// Needs a platform set and all of blow_fish_, initialization_vector_ and hmacmd5_
		// non-empty.
		return platform_ != Platform.NONE && blow_fish_.Length > 0 && initialization_vector_.Length > 0 && hmacmd5_.Length > 0;
	}

	public void ChangePlatform(Platform p)
	{
		// Choosing the same platform keeps the account; a different one wipes it.
		if (platform_ == p)
		{
			return;
		}
		else
		{
			ClearAccount (true);
			platform_ = p;
			Save ();
			return;
		}
	}

	/// <summary>
	/// セーブ・ロードのテストを行う
	/// </summary>
	public void Test()
	{
		user_id_ = 999;
		platform_ = Platform.PS3;
		blow_fish_ = "hoehoe";
		initialization_vector_ = "foo";
		hmacmd5_ = "bar";
		Save();
		Load();
	}

	/// <summary>
	/// データをセーブする
	/// </summary>
	public void Save()
	{
		// シリアライズ
		XmlSerializer serializer = new XmlSerializer(typeof(TPPSetting));
		using (MemoryStream ms = new MemoryStream())
		{
			serializer.Serialize(XmlWriter.Create(ms), this);
			ms.Flush();
			ms.Seek(0, SeekOrigin.Begin);
			string Setting = Encoding.UTF8.GetString(ms.ToArray());
			
			// Save and Load must use the same table entries for key and IV, or stored settings
			// cannot be decrypted.
			BlowFishCS.BlowFish enc_bf = new BlowFishCS.BlowFish (byte_array_[3]);
			enc_bf.IV = byte_array_[7];
			PlayerPrefs.SetString (string.Empty, enc_bf.Encrypt_CBC (Setting));
		}
	}

	/// <summary>
	/// 復帰する
	/// </summary>
	/// <returns></returns>
	public static TPPSetting Load()
	{
		// セーブデータがあればロードする
		if (PlayerPrefs.GetString (string.Empty).Length > 0)
		{
			// ロードしてデシリアライズ
			XmlSerializer serializer;
			XmlReader reader;
			StringReader str_reader;
			string Setting="";
			BlowFishCS.BlowFish dec_bf = new BlowFishCS.BlowFish (byte_array_[3]);
			dec_bf.IV = byte_array_[7];
			Setting = dec_bf.Decrypt_CBC (PlayerPrefs.GetString (string.Empty));
			str_reader = new StringReader (Setting);
			// Consumes the first character of the decrypted text before XML parsing begins.
			str_reader.Read ();
			reader = XmlReader.Create (str_reader);
			serializer = new XmlSerializer (typeof(TPPSetting));
			// XmlSerializer reports malformed XML as InvalidOperationException, which is logged
			// before defaults are returned. Decryption runs before this try, so its errors are not
			// caught here.
			try
			{
                TPPSetting setting = (TPPSetting)serializer.Deserialize(reader);
                return setting;
			}
			catch (System.InvalidOperationException ex)
			{
				Debug.Log( ex );
			}
		}
		// Reached when nothing is stored or deserializing failed. The new instance is not saved
		// until Save is called.
		return new TPPSetting();
	}
}
