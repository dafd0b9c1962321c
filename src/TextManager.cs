/*
 * Loads localized text for one locale and hands it out by key together with a font. OnStart reads
 * settings, parses the id and locale pairs from _LanguageData, picks the system or saved language,
 * and loads. SetLanguage maps an id to a locale, falling back to "en", and reloads only when the
 * locale changes. Load fills data_list_ from an XML file and then from JSON assets in the locale's
 * Resources folder, then raises OnChangeLanguage so listeners can refresh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using MiniJSON;
using System;

/// <summary>
/// テキストマネージャークラス
/// </summary>
public class TextManager : BaseManager
{
	[SerializeField]
	bool		_UseSystemLanguage = true;
	[SerializeField]
	string	_LocalizeDataPathHeader = "Languages/"; 
	[SerializeField]
	string	_LocalizeDataFileName = "TextData";
	[SerializeField]
	TextAsset _LanguageData;
	
	[SerializeField]
	List<LocalizeFondData> _FontData = new List<LocalizeFondData>();
	public event Action OnChangeLanguage;

	TPPSetting settings_;

	/// <summary>
	/// For each key, the first entry loaded wins, and XML is read before JSON.
	/// </summary>
	Dictionary<string,LocalizeTextData> data_list_ = new Dictionary<string,LocalizeTextData>();
	
	string locale_id_ = string.Empty;

	
	/// <summary>
	/// Maps the language ids read by LoadLanguage to locale folder names.
	/// </summary>
	Dictionary<int, string> language_list_ = new Dictionary<int, string>();

	public bool UseSystemLanguage
	{
		get{ return _UseSystemLanguage; }
		set{ 
			_UseSystemLanguage = value;
			// A negative droid_language_ also forces the system language, so turning the flag off
			// with no saved choice still uses the system language.
			SetLanguage( (_UseSystemLanguage || settings_.droid_language_ < 0) ? (int)Application.systemLanguage : settings_.droid_language_ );
			Load ();
		}
	}

	/// <summary>
	/// テキストデータの取得
	/// </summary>
	public LocalizeTextData Get( string key )
	{
		LocalizeTextData _data = null;
		// Empty and unknown keys both get empty text with the locale's default font, never null.
		if(string.IsNullOrEmpty(key))
		{
			_data = new LocalizeTextData();
			// GetLanguageDefault returns 1 or 2, so this is _FontData[0] for "ja" and _FontData[1]
			// otherwise. The list needs at least two entries.
			_data.font_ = _FontData[ GetLanguageDefault()-1 ];
			return _data;
		}
		
		if( !data_list_.TryGetValue(key, out _data) )
		{
			_data = new LocalizeTextData();
			_data.font_ = _FontData[ GetLanguageDefault()-1 ];
		}
		return _data;
	}
	
	public LocalizeFondData GetDefaultFont()
	{
		return _FontData[ GetLanguageDefault()-1 ];
	}
	
	public string GetLocale()
	{
		return locale_id_;
	}
	
	public void SetLanguage( int language_id )
	{
		string id;
		if(!language_list_.TryGetValue(language_id, out id))
		{
			id = "en";
		}
		// If the new id maps to the current locale, nothing is saved or reloaded.
		if( id != locale_id_) 
		{
			locale_id_ = id;
			// Stores the id only when a manual language is in use, so system-language mode leaves
			// the saved choice untouched.
			if(! _UseSystemLanguage )
			{
				settings_.droid_language_ = language_id;
				settings_.Save();
			}
			Load();
		}

	}

	/// <summary>
	/// 初期化
	/// </summary>
	public override void OnStart()
	{
		settings_ = Common.Instance ().setting;
		LoadLanguage();
		int language_id = (_UseSystemLanguage || settings_.droid_language_ < 0) ? (int)Application.systemLanguage : settings_.droid_language_;
		SetLanguage( language_id );
		Load();
	}
	
	void OnDestroy()
	{
		OnChangeLanguage = null;
	}
	
	void LoadLanguage()
	{
		// Tokens alternate between id and locale name after splitting on commas and newlines, so
		// end is the number of pairs.
		string[] text_array = _LanguageData.text.Split (new char[]{',','\n'});
		int end = text_array.Length / 2;
		int index = 0;
		int language_id = -1;
		string language_header;
		for(int i = 0; i < end; ++i)
		{
			// An id that does not parse also skips its locale token, which keeps the id and locale
			// alternation aligned.
			if(!int.TryParse(text_array[index++], out language_id))
			{
				++index; continue;
			}
			
			// In system-language mode, ids outside 0 to 39 are dropped together with their locale
			// name.
			if(_UseSystemLanguage && (language_id < 0 || language_id >= 40)){ ++index; continue; }

			language_header = text_array[index++];
			// A repeated id makes Dictionary.Add throw.
			language_list_.Add(language_id , language_header);
		}
	}


	/// <summary>
	/// ロード
	/// </summary>
	bool Load()
	{
		// localizeデータのload
		string path = _LocalizeDataPathHeader;
		TextAsset asset;
		
		// テキストマップデータ
		path += locale_id_ + "/" + _LocalizeDataFileName + "." + locale_id_;
		// With the default fields the path is Languages/<locale>/TextData.<locale>, for example
		// Languages/en/TextData.en.
		asset = Resources.Load<TextAsset>( path );
		// data_list_ is cleared only when this XML asset is found.
		if( null != asset )
		{
			// データを初期化
			data_list_.Clear();

			// Xml解析
			
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(asset.text);
			XmlNodeList selects = doc.SelectNodes("root/data");
			foreach ( XmlNode elm in selects)
			{
				// Each root/data element needs a name attribute and a value child, or this throws.
				// For a repeated name, the first element is kept.
				string key = elm.Attributes["name"].InnerText;
				if( data_list_.ContainsKey( key ) ){ continue; }
				
				string text = elm.SelectSingleNode( "value" ).InnerText;

				int font_id = 0;
				// フォントが指定されていればそれに沿ったフォントデータを取得
				
				if ( elm.SelectSingleNode( "font" ) != null ){
					// A font child that fails to parse leaves font_id at 0, which means the locale
					// default.
					int.TryParse( elm.SelectSingleNode( "font" ).InnerText, out font_id );
				}


				LocalizeTextData data = CreateLocalizeTextData( key, text, font_id );
				data_list_.Add( key, data );
			}
		}
		
		// テキストデータ
		path = _LocalizeDataPathHeader + locale_id_ + "/";
		// Loads every TextAsset in the locale folder. Assets that do not deserialize to a list,
		// and list items that are not objects, are skipped. Each object must have Key and Text.
		TextAsset[] assets = Resources.LoadAll<TextAsset>( path );
		for( int i = 0; i < assets.Length; ++i )
		{
			var d = Json.Deserialize(assets[i].text) as IList;
			if (d == null) { continue; }
			for(int j = 0; j<d.Count; ++j)
			{
				IDictionary data = d[j] as IDictionary;
				if(data == null){ continue; }
				
				//登録されているキーは上書きしない
				string key = (string)data["Key"];
				if( data_list_.ContainsKey(key) ){ continue; }

				//取得した情報からテキストデータを追加する
				string text = (string)data["Text"];
				if( key.CompareTo("mb_title_gmp") == 0)
				{
					Debug.Log ("!!!");
				}
				LocalizeTextData localizeText = CreateLocalizeTextData( key, text );
				data_list_.Add( key, localizeText );

				// Entries and lists are released as they are consumed, so the collection and
				// UnloadUnusedAssets below can reclaim them.
				data.Clear();
				data = null;
			}
			d.Clear ();
			d = null;
			assets[i] = null;
		}
		assets = null;
		
		// ガベコレ！
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
		
		// 言語が変更されたことを通知する
		if( OnChangeLanguage != null ){
			// Raised on every Load, whether or not the locale changed.
			OnChangeLanguage();
		}
		
		return true;
	}

	/// <summary>
	/// テキストデータの作成
	/// </summary>
	LocalizeTextData CreateLocalizeTextData(string key, string text, int font_id = 0)
	{
		// font_id 0 selects the locale default and a negative id gives no font. A positive id n
		// uses _FontData[n-1], so 3 picks the third entry.
		LocalizeTextData data = new LocalizeTextData();

		// テキストの上書き
		data.text_ = text;
		// フォント
		if(font_id == 0)
		{	// 未指定ならシステム言語のフォントを設定する
			font_id = GetLanguageDefault();
		}
		if(font_id < 0)
		{	// マイナスが設定されていたら指定なし
			data.font_ = null;
		}
		else
		{	// フォントを指定のスクリプトから取得
			data.font_ = _FontData[ font_id-1 ];
		}
		
		return data;
	}

	/// <summary>
	/// 言語IDのデフォルトを取得
	/// </summary>
	int GetLanguageDefault()
	{
		int type = 0;
		// Only "ja" maps to the first font entry; every other locale, "en" included, gets the
		// second.
		switch ( locale_id_ ) {
		case "ja":
			type = 1;
			break;
		case "en":
			type = 2;
			break;
		default:
			type = 2;				//未定義の場合はとりあえず英語
			break;
		}
		return type;
	}
}

[System.Serializable]
public class LocalizeTextData
{
	public string				text_ = string.Empty;
	public LocalizeFondData 	font_ = new LocalizeFondData();
}

/// <summary>
/// フォントスクリプト
/// </summary>
[System.Serializable]
public class LocalizeFondData
{
	public Font 	font;
	public Material	material;
}
