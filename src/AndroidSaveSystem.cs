//	Androidッ!
public class AndroidSaveSystem : SaveDataSystemBase
{
	//	PlayerPrefs に ObjectConvert のバイト列 (base64) で置く
	private const string KEY = "GamesData";

	/// <summary>
	/// Save and load finish at once, so this system is never busy.
	/// </summary>
	public override bool IsBusy()
	{
		return false ;
	}

	public override void DoSave( GamesData data )
	{
		UnityEngine.PlayerPrefs.SetString( KEY, System.Convert.ToBase64String( data.ToBytes() ) );
		UnityEngine.PlayerPrefs.Save();
	}

	public override void DoLoad( GamesData data )
	{
		string saved = UnityEngine.PlayerPrefs.GetString( KEY );
		if( saved.Length > 0 ){ data.ReadBytes( System.Convert.FromBase64String( saved ) ); }
	}
}
