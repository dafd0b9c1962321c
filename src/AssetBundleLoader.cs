using UnityEngine;
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;



public class AssetBundleLoader : AssetBundleLoaderBase {

	/// <summary>
	/// ガベージデータを開封するのに必要なフリースペース
	/// </summary>
	private const long gz_open_size = 100000000L;
	// 復号用鍵
	private const string bf_key = "YOUR_BLOWFISH_KEY";

	#if UNITY_EDITOR
	private const string serverPath = "http://qa-dl.example/assets/YOUR_ASSET_TOKEN/";
	#else
	private const string serverPath = "http://dl.example/assets/YOUR_ASSET_TOKEN/";
	private DialogManager dialog;
	#endif

	private bool map_high_load_;
	private bool map_photo_load_;

	private Dictionary<string, string> saved_Asset_Versions = new Dictionary<string, string>();
	private Dictionary<string, string> json_Asset_Versions = new Dictionary<string, string>();

	private Dictionary<string, long> dl_size_dictionary = new Dictionary<string, long>();

	//端末のフリースペース容量(内部ストレージ)
	private static long free_space;

	private static bool debug_directory_error = false;

	private DeviceInfoAndroid debice_and;

	private long dl_asset_size = -1;
	private long total_asset_size = -1;

	private System.Collections.IList download_map_json_ = null;
	private System.Collections.IList download_staff_json_ = null;
	private System.Collections.IList download_photo_json_ = null;
	private System.Collections.IList download_resources_json_ = null;

	private Action<AssetBundleLoaderBase.AssetBundleLoaderState> StateChangeEvent;

	public long DLCompleteSize {
		get{ return dl_asset_size; }
	}

	public long TotalAssetSize {
		get{ return total_asset_size; }
	}

	public long GetDlSize( string file_name )
	{
		if( dl_size_dictionary.ContainsKey( file_name ) ){
			if( File.Exists( Application.persistentDataPath + "/" + file_name ) ){
				return 0;
			}
			else{
				return dl_size_dictionary[file_name];
			}
		}
		return -1;
	}

	/// <summary>
	/// Sets the state change event.
	/// </summary>
	/// <value>The set state change event.</value>
	public Action<AssetBundleLoaderBase.AssetBundleLoaderState> SetStateChangeEvent
	{
		set{ StateChangeEvent = value; }
	}

	#region Overrides


	protected override string ServerPath ()
	{
		return serverPath + "/AssetBundles/";
	}

	protected override void AssetSavingFileEnd(string file_name)
	{
		dl_asset_size += dl_size_dictionary[ file_name ];

		if( saved_Asset_Versions.ContainsKey(file_name) ){
			saved_Asset_Versions[file_name] = json_Asset_Versions[file_name];
		}
		else{
			saved_Asset_Versions.Add(file_name,json_Asset_Versions[file_name]);
		}
		SaveSettingsAssetVersions ();
	}

	protected override void AssetDeleatFile( string file_name )
	{
		//削除したファイルのデータサイズを引く
		if( dl_size_dictionary.ContainsKey(file_name))
		{
			if( map_high_load_ && map_photo_load_ )
			{
				dl_asset_size -= dl_size_dictionary[ file_name ];
			}
			else if( map_high_load_ && !map_photo_load_ )
			{
				if( !file_name.Contains("_photo") )
				{
					dl_asset_size -= dl_size_dictionary[ file_name ];
				}
			}
			else if( !map_high_load_ && map_photo_load_ )
			{
				if( !file_name.Contains("_high") )
				{
					dl_asset_size -= dl_size_dictionary[ file_name ];
				}
			}
			else
			{
				if( !file_name.Contains("_high") && !file_name.Contains("_photo") )
				{
					dl_asset_size -= dl_size_dictionary[ file_name ];
				}
			}
		}
	}

	protected override bool AssetSavingFileCheck(string file_name)
	{
		//保存されているリストに対層データがあるか
		if( !saved_Asset_Versions.ContainsKey( file_name ) ){
			return false;
		}
		//保存されているリストに対層データとJsonに記載されているバージョンが違うか
		if( json_Asset_Versions.Count > 1 && json_Asset_Versions[file_name] != saved_Asset_Versions[file_name] ){
			return false;
		}
		return true;
	}

	protected override bool DirectoryVolumeCheck()
	{
		//本体のストレージ容量を参照し保存ファイルが作成可能か

		//ガベージデータを開封する余裕を持たせた容量で参照
		free_space = debice_and.GetInternalFreeSpace();
		if( debug_directory_error ){
			free_space = 1024;
		}

		if( ( (total_asset_size - dl_asset_size)+ gz_open_size ) > free_space ){
			return false;	
		}
		return true;
	}

	protected override void StateChangeAction(AssetBundleLoaderState state)
	{
		if( null != StateChangeEvent ){
			StateChangeEvent( state );
		}
	}

	protected override void ErrorAction(ErrorType error_type){
#if !UNITY_EDITOR
		dialog.action_agree = DoiaLogCallBack;
		TextManager text_manager = Common.Instance ().GetManager<TextManager> ();

		switch( error_type ) {
		case ErrorType.kNetWorkError:
			dialog.OpenErrorCode( mgappErrorCode.RESULT_E_NONETWORK );//ネットワーク接続が確認できない
			break;
		case ErrorType.kNetWorkTimeOutError:
			LocalizeTextData time_out_data = text_manager.Get("networkl_error_timeout");
			if( null != time_out_data ) dialog.OpenTextString( time_out_data.text_, DialogMenuKind.kDialogAlert, DialogButtonKind.kDialogButtonOk );
			break;
		case ErrorType.kDirectoryVolumeError:
			LocalizeTextData storage_data = text_manager.Get( "network_error_volume" );
			if( null != storage_data ) dialog.OpenTextString( storage_data.text_, DialogMenuKind.kDialogAlert, DialogButtonKind.kDialogButtonOk );
			break;
		case ErrorType.kDontGetAssetList:
			LocalizeTextData asset_list_data = text_manager.Get( "network_error_connect" );
			if( null != asset_list_data ) dialog.OpenTextString( asset_list_data.text_, DialogMenuKind.kDialogAlert, DialogButtonKind.kDialogButtonOk );
			break;
		default:
			error_wait = false;
			break;
		}
#endif
	}

	protected override IEnumerator LoadAssetVersionsList(Action<AssetBundleLoaderBase.AssetListSituation> success)
	{
		bool no_update = LoadSettingsAssetVersions ();

		yield return StartCoroutine (DownloadJsonList (AssetsBundleDirectory.DirectoryPath.Map));
		if (null == download_map_json_) {//ダウンロードリストの取得に失敗
			if (!no_update) {
				success (AssetBundleLoaderBase.AssetListSituation.kFailure);
			} else {
				success (AssetBundleLoaderBase.AssetListSituation.kLocalOnly);
			}
			yield break;
		}

		yield return StartCoroutine (DownloadJsonList (AssetsBundleDirectory.DirectoryPath.Staff));
		if (null == download_staff_json_) {//ダウンロードリストの取得に失敗
			if (!no_update) {
				success (AssetBundleLoaderBase.AssetListSituation.kFailure);
			} else {
				success (AssetBundleLoaderBase.AssetListSituation.kLocalOnly);
			}
			yield break;
		}	
		
		yield return StartCoroutine (DownloadJsonList (AssetsBundleDirectory.DirectoryPath.Photo));
		if (null == download_photo_json_) {//ダウンロードリストの取得に失敗
			if (!no_update) {
				success (AssetBundleLoaderBase.AssetListSituation.kFailure);
			} else {
				success (AssetBundleLoaderBase.AssetListSituation.kLocalOnly);
			}
			yield break;
		}

		yield return StartCoroutine (DownloadJsonList (AssetsBundleDirectory.DirectoryPath.Resources));
		if (null == download_resources_json_) {//ダウンロードリストの取得に失敗
			if (!no_update) {
				success (AssetBundleLoaderBase.AssetListSituation.kFailure);
			} else {
				success (AssetBundleLoaderBase.AssetListSituation.kLocalOnly);
			}
		} else {//ダウンロードリストの取得に成功
			success (AssetBundleLoaderBase.AssetListSituation.kSucces);
		}
	}

	#endregion

	IEnumerator DownloadJsonList(AssetsBundleDirectory.DirectoryPath target_path){
		WWW www = new WWW(serverPath + "/JSON/android." + target_path.ToString() + "Key.json");
		bool time_out_ = false;
		WWWTimerInitialization ();
		while (!www.isDone) {
			if( !WWWTimerCount( www.progress ) ){
				time_out_ = true;
				break;
			}
			yield return 0;
		}
		if( String.IsNullOrEmpty(www.error) && !time_out_)
		{
			switch( target_path ){
				case AssetsBundleDirectory.DirectoryPath.Map:
					download_map_json_ = (IList)MiniJSON.Json.Deserialize( www.text );
					break;
				case AssetsBundleDirectory.DirectoryPath.Photo:
					download_photo_json_ = (IList)MiniJSON.Json.Deserialize( www.text );
					break;
				case AssetsBundleDirectory.DirectoryPath.Staff:
					download_staff_json_ = (IList)MiniJSON.Json.Deserialize( www.text );
					break;
				case AssetsBundleDirectory.DirectoryPath.Resources:
					download_resources_json_ = (IList)MiniJSON.Json.Deserialize( www.text );
					break;
			}
		}
		yield return 0;
		StartCoroutine(WWWDispose(www));
	}

	public void CheckJsonList(){
		if ( null == download_photo_json_ ||
			null == download_map_json_ ||
			null == download_staff_json_ ||
			null == download_resources_json_ ) {
			return;
		}
		if ( download_photo_json_.Count <= 0 ||
			download_map_json_.Count <= 0 ||
			download_staff_json_.Count <= 0 ||
			download_resources_json_.Count <= 0 ) {
			return;
		}

		dl_asset_size = 0;
		total_asset_size = 0;
		dl_size_dictionary.Clear ();
		json_Asset_Versions.Clear ();

		map_high_load_ = 2 == Common.Instance().setting.map_;
		map_photo_load_ = Common.Instance().setting.map_photo_;

		CheckJson (download_map_json_);
		CheckJson (download_photo_json_);
		CheckJson (download_staff_json_);
		CheckJson (download_resources_json_);
	}

	private void CheckJson(IList list_ ){
		foreach (IDictionary dic in list_) {
			foreach (IDictionary file_dic in (IList)dic["data"]) {
				string file_name = (string)file_dic ["file_name"];
				if( !IsInsidePersistentDataPath( file_name ) ){
					continue;
				}
				json_Asset_Versions.Add(file_name,(string)file_dic ["crc"]);
				long file_size = (long)file_dic ["size"];
				dl_size_dictionary.Add(file_name,file_size);

				//マップ関連のファイルのダウンロードに必要なファイルサイズの総数を取得する
				if( map_high_load_ && map_photo_load_ )
				{
					total_asset_size += file_size;
					if( File.Exists( Application.persistentDataPath + "/" + file_name )){
						dl_asset_size += file_size;
					}
				}
				else if( map_high_load_ && !map_photo_load_ )
				{
					if( !file_name.Contains("_photo") )
					{
						total_asset_size += file_size;
						if( File.Exists( Application.persistentDataPath + "/" + file_name )){
							dl_asset_size += file_size;
						}
					}
				}
				else if( !map_high_load_ && map_photo_load_ )
				{
					if( !file_name.Contains("_high") )
					{
						total_asset_size += file_size;
						if( File.Exists( Application.persistentDataPath + "/" + file_name )){
							dl_asset_size += file_size;
						}
					}
				}
				else
				{
					if( !file_name.Contains("_high") && !file_name.Contains("_photo") )
					{
						total_asset_size += file_size;
						if( File.Exists( Application.persistentDataPath + "/" + file_name )){
							dl_asset_size += file_size;
						}
					}
				}

				if( !AssetSavingFileCheck(file_name) ){
					DeleteAssetBundle( file_name );
				}
			}
		}
	}

	private static bool IsInsidePersistentDataPath( string file_name )
	{
		if( String.IsNullOrEmpty( file_name ) ) return false;
		try {
			string base_path = Path.GetFullPath( Application.persistentDataPath ).TrimEnd( Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar ) + Path.DirectorySeparatorChar;
			string full_path = Path.GetFullPath( Path.Combine( base_path, file_name ) );
			return full_path.StartsWith( base_path, StringComparison.Ordinal );
		} catch( Exception ) {
			return false;
		}
	}

	bool LoadSettingsAssetVersions()
	{
		saved_Asset_Versions.Clear ();
		bool error = false;

		string[] versions_array = Common.Instance().setting.asset_versions_;
		if (versions_array.Length > 1) {
			for (int i = 0; versions_array.Length > i; i += 2) {

				if( File.Exists( Application.persistentDataPath + "/" + versions_array[i]) )
				{
					saved_Asset_Versions.Add (versions_array [i],versions_array [i + 1]);
				}
				else
				{
					error = true;
				}
			}
		} else {
			return false;
		}

		if (error) {
			SaveSettingsAssetVersions ();
			return false;
		}
		return true;
	}

	void SaveSettingsAssetVersions ()
	{
		if (saved_Asset_Versions.Count > 0) {
			List<string> keys = new List<string> (saved_Asset_Versions.Keys);
			List<string> values = new List<string> (saved_Asset_Versions.Values);
			string[] array = new string[saved_Asset_Versions.Count * 2];
			for (int i = 0; saved_Asset_Versions.Count > i ; i++) {
				array [i * 2] = keys [i];
				array [i * 2 + 1] = values [i];
			}

			TPPSetting setting = Common.Instance().setting;
			setting.asset_versions_ = array;
			setting.Save ();
		}
	}

	#if UNITY_EDITOR
	#else
	private void DoiaLogCallBack( bool agree ){
		dialog.action_agree = null;
		error_wait = false;
	} 
	#endif

	#region UTILITY

	public void SetBlowFish(){
		SetBlowFish ( bf_key, 8960927705963548439L );
	}
	#endregion

	void Start(){
		debice_and = DeviceInfoAndroid.Instance();

		#if UNITY_EDITOR
		#else
		dialog = Common.Instance().GetManager<DialogManager>();
		#endif
	}
}
