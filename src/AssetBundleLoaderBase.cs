using UnityEngine;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Ionic.Zlib;
using BlowFishCS;

public abstract class AssetBundleLoaderBase : MonoBehaviour
{

#if UNITY_ANDROID

	protected const string os_name = "android." ;

#elif UNITY_IPHONE

	protected const string os_name = "ios." ;
	
#else

	protected const string os_name = "" ;
	
#endif

	public static float time_out_limit = 30.0f ;

	protected abstract string ServerPath();

#region Member
	public bool IsLoading {
		get {
			return is_loading;
		}
	}

	const string incomplete_key = "expand_incomplete" ;

	private static bool is_loading = false ;

	BlowFish blowfish_ ;

	float road_progress ;
	float delta_progress ;
	float time_out_count ;
	int dl_gz_size ;

	protected enum AssetListSituation
	{
		kNon = 0 ,
		kFailure ,
		kLocalOnly ,
		kSucces
	} ;
		
	AssetListSituation asset_versions_list_already = AssetListSituation.kNon;
		
	public enum AssetBundleLoaderState
	{
		Wait = 0 ,
		Check ,
		DownLoad ,
		Expand ,
		DownLoadError ,
	} ;

	private AssetBundleLoaderState state_ = AssetBundleLoaderState.Wait ;
	
#endregion


#region Public Member
	public float progress {
		get {
			return this.road_progress ;
		}
	}


	protected void SetBlowFish(string bf_key_ , long cbc_iv)
	{
		blowfish_ = new BlowFish (bf_key_);
		this.blowfish_.IV = System.BitConverter.GetBytes(cbc_iv) ;
	}


	public void AssetBundleDownLoadAndSave(AssetsNameDirectoryPair name_directory ,
	                                       System.Action<bool> onFinished)
	{
		StartCoroutine(AssetBundleDownLoadSaveCoroutine( name_directory , onFinished)) ;
	}
	

	public void AssetBundleDownLoadAndCreate(AssetsNameDirectoryPair name_directory ,
	                                         System.Action<AssetBundle> onFinished,
	                                         bool encrypt = false)
	{
		StartCoroutine(AssetBundleDownLoadCoroutine( name_directory , onFinished, encrypt)) ;
	}


	public AssetBundle AssetBundleCreate(string file_name)
	{
		if(File.Exists(Application.persistentDataPath +  "/" + file_name))
		{
			AssetBundle bundle = AssetBundleListManager.ReturnAssetBundle(file_name);

			if(bundle == null)
			{
				bundle = AssetBundle.CreateFromFile(Application.persistentDataPath + "/" + file_name);
				AssetBundleListManager.EntryAssetBundle(bundle , file_name);
			}
			return bundle ;
		}
		else
		{
			return null;
		}
	}


	public bool AssetBundleCheck(string file_name)
	{
		if(File.Exists(Application.persistentDataPath +  "/" + file_name))
		{
			return true;
		}
		else
		{
			return false;
		}
	}


	public void DeleteAssetBundle(string file_name)
	{
		if(File.Exists(Application.persistentDataPath +  "/" + file_name))
		{
			File.Delete(Application.persistentDataPath +  "/" + file_name);
			AssetDeleatFile(file_name);
		}
	}
#endregion


#region Private Function

	// ダウンロード用Path取得関数(暗号化無し)
	string PathSave(AssetsNameDirectoryPair name_directory)
	{
		return ServerPath() + name_directory.directory_.ToString() + "/" + EncryptionFileName(os_name + name_directory.name_ + ".unity3d.gz" ,
		                                                                                       false);
	}


	// ダウンロード用Path取得関数(暗号化オプション付)
	string PathNoSave(AssetsNameDirectoryPair name_directory , bool encrypt = false)
	{
		return ServerPath() + name_directory.directory_.ToString() + "/" + EncryptionFileName(os_name + name_directory.name_ + ".unity3d" ,
		                                                                                       encrypt);
	}


	// タイムアウトカウント用変数初期化
	protected void WWWTimerInitialization()
	{
		this.delta_progress = 0.0f ;
		this.time_out_count = 0.0f ;
	}


	// タイムアウトカウント
	protected bool WWWTimerCount(float current_progress)
	{
		// 進捗に変化が無ければカウント加算
		if( (current_progress == this.delta_progress) )
		{
			this.time_out_count += Time.deltaTime ;
			// タイムアウトの時間を超えた場合エラー
			if( this.time_out_count > time_out_limit )
			{
				return false;
			}
		}
		else
		{
			this.time_out_count = 0.0f ;
			this.delta_progress = current_progress ;
		}
		return true ;
	}


	protected IEnumerator WWWDispose(WWW www_)
	{
		while( !(www_.isDone) )
		{
			yield return 0 ;
		}
		www_.Dispose();
	}

	// AssetBundleを取得するコルーチン(暗号化オプション付)
	IEnumerator AssetBundleDownLoadCoroutine(AssetsNameDirectoryPair name_directory ,
	                                         System.Action<AssetBundle> onFinished,
	                                         bool encrypt = false)
	{
		StateChange(AssetBundleLoaderState.Wait);
		while(is_loading)
		{
			yield return null;
		}
		this.road_progress = 0.0f ;
		is_loading = true;

		yield return StartCoroutine(LoadOfWWW(name_directory , onFinished , encrypt)) ;
		StateChange(AssetBundleLoaderState.Wait);
		is_loading = false;
	}

	// AssetBundleをダウンロードしてファイルに保存するコルーチン
	IEnumerator AssetBundleDownLoadSaveCoroutine(AssetsNameDirectoryPair name_directory ,
	                                             System.Action<bool> onFinished)
	{
		StateChange(AssetBundleLoaderState.Wait);
		while(is_loading)
		{
			yield return null;
		}
		this.road_progress = 0.0f ;
		is_loading = true;

		yield return StartCoroutine(Initialization()) ;

		if(asset_versions_list_already >= AssetListSituation.kLocalOnly)
		{
			yield return StartCoroutine(LoadOfWWWAndSave( name_directory )) ;
		}

		if(!error_wait)
		{
			if(onFinished != null)
			{
				onFinished( true );
			}
		}
		else
		{
			while(error_wait)
			{
				yield return null;
			}
			if(onFinished != null)
			{
				onFinished( false );
			}
		}

		StateChange(AssetBundleLoaderState.Wait);
		is_loading = false;
	}

	//初期化
	public IEnumerator Initialization()
	{
		StateChange(AssetBundleLoaderState.Check);

		//取得中止チェック
		string incomplete = PlayerPrefs.GetString(incomplete_key);

		if (!string.IsNullOrEmpty(incomplete))
		{
			Debug.Log("expand_incomplete = " + incomplete);
			File.Delete(incomplete);
			PlayerPrefs.DeleteKey(incomplete_key);	
		}

		if(asset_versions_list_already <= AssetListSituation.kFailure)
		{
			yield return StartCoroutine(LoadAssetVersionsList( 
				new System.Action<AssetListSituation>(SetAssetVersionsListAlready))) ;

			if( asset_versions_list_already <= AssetListSituation.kFailure)
			{
				Error (ErrorType.kNetWorkError);
				yield break;
			}
			if(asset_versions_list_already <= AssetListSituation.kLocalOnly)
			{
				Error (ErrorType.kDontGetAssetList);
				while(error_wait)
				{
					yield return null;
				}
				
			}
		}
	}

	// AssetBundleを取得する関数(暗号化オプション付)
	IEnumerator LoadOfWWW(AssetsNameDirectoryPair name_directory ,
	                      System.Action<AssetBundle> onFinished,
	                      bool encrypt = false)
	{
		// 呼ばれているファイル名
		string file_name = name_directory.name_ ;
		// 保存用
		AssetBundle bundle = AssetBundleListManager.ReturnAssetBundle(file_name) ;

		// リストに登録されていなかったら、WWWから取得する
		if(bundle == null)
		{
			WWW www = new WWW( PathNoSave(name_directory , encrypt) );

			
			WWWTimerInitialization();
			while( !(www.isDone) )
			{
				this.road_progress = www.progress * (1.0f) ;
				// 進捗に変化が無ければカウント加算
				if( !WWWTimerCount(this.road_progress) )
				{
					Error(ErrorType.kNetWorkTimeOutError);
					if(error_wait)
					{
						while(error_wait)
						{
							yield return null;
						}
						onFinished( null );
						StartCoroutine( WWWDispose(www) );
						yield break;
					}
				}
				yield return 0;
			}
			if(www.error != null)
			{
				Debug.Log(www.error);
				Error(ErrorType.kNetWorkError);
				if(error_wait)
				{
					while(error_wait)
					{
						yield return null;
					}
					onFinished( null );
					StartCoroutine( WWWDispose(www) );
					yield break;
				}
			}

			this.road_progress = (1.0f) ;

			if(encrypt)
			{
				byte[] data = null ;
				yield return StartCoroutine(  blowfish_.Decrypt_CBC(www.bytes , (byte[] ret)=>
				                                {
													data = ret ;
				}));

				AssetBundleCreateRequest abcr = AssetBundle.CreateFromMemory(data);
				while(!abcr.isDone)
				{
					yield return null;
				}
				bundle = abcr.assetBundle;
			}
			else
			{
				bundle = www.assetBundle ;
			}


			AssetBundleListManager.EntryAssetBundle(bundle , file_name);
			
			StartCoroutine( WWWDispose(www) );
		}
		

		// コールバック返す
		onFinished( bundle );
	}

	// 暗号化試験用
	void Test(byte[] ret)
	{
	}

	// AssetBundleを取得して保存する関数
	IEnumerator LoadOfWWWAndSave(AssetsNameDirectoryPair name_directory)
	{
		// アセットバンドルは取得済みか
		if( !(File.Exists(Application.persistentDataPath +  "/" + name_directory.name_)) )
		{

			// アセットバージョンリストはダウンロード済みか
			if(asset_versions_list_already != AssetListSituation.kSucces)
			{
				yield return StartCoroutine(LoadAssetVersionsList( 
					new System.Action<AssetListSituation>(SetAssetVersionsListAlready))) ;
				if(asset_versions_list_already != AssetListSituation.kSucces)
				{
					Error (ErrorType.kNetWorkError);
					yield break;
				}
			}

			// AssetBundle保存先の容量チェック
			if(!DirectoryVolumeCheck())
			{
				Error (ErrorType.kDirectoryVolumeError);
				yield break;
			}

			// 一時保存
			yield return StartCoroutine(GzDownLoadSavingTemporaryCach(PathSave(name_directory) , name_directory.name_ )) ;
			if(state_ == AssetBundleLoaderState.DownLoadError)
			{
				yield break;
			}
			yield return StartCoroutine( CleanMemory()) ;
			
			// 保存
			yield return StartCoroutine(GzExPandPersistentData(name_directory.name_)) ;
			AssetSavingFileEnd (name_directory.name_);
		}
		else
		{
			if(!AssetSavingFileCheck(name_directory.name_))
			{
				DeleteAssetBundle(name_directory.name_);
				yield return StartCoroutine( LoadOfWWWAndSave(name_directory) );
			}
		}
	}


	protected virtual bool DirectoryVolumeCheck()
	{
		return true;
	}


	protected virtual bool AssetSavingFileCheck(string file_name)
	{
		return true;
	}


	protected virtual void AssetSavingFileEnd(string file_name)
	{
	}


	protected virtual void AssetDeleatFile(string file_name)
	{
	}
	
	// Gzデータのダウンロード及び一時保存
	IEnumerator GzDownLoadSavingTemporaryCach(string path, string file_name)
	{
		StateChange(AssetBundleLoaderState.DownLoad);

		Directory.CreateDirectory(Application.temporaryCachePath + "/gz") ;

		WWW www = new WWW(path);

		this.dl_gz_size = 0 ;
		this.WWWTimerInitialization();
		while( !(www.isDone) )
		{
			// 3割を越えない処理
			this.road_progress = www.progress * (0.3f);
			// 進捗に変化が無ければカウント加算
			if( !WWWTimerCount(this.road_progress) )
			{
				Error(ErrorType.kNetWorkTimeOutError);
				StartCoroutine( WWWDispose(www) );
				yield break;
			}
			yield return 0;
		}

		if(string.IsNullOrEmpty(www.error))
		{
			byte[] www_byte = www.bytes;
			int www_l = www_byte.Length ;
			using (FileStream output = new FileStream(Application.temporaryCachePath + "/gz/" + file_name + ".gz", FileMode.Create , FileAccess.Write))
			{
				int kbyte_l = 1024 ;
				float one_frame_progress_ = (400.0f * 1000 / www_l) * (0.2f) ;
				int read_ = 0 ;
				int lenge = kbyte_l ;
				int count = 0 ;
				// トータルサイズの40倍以上の一時保存は2割以内に完了する
				while(www_l > read_)
				{
					lenge = kbyte_l ;
					if(www_l < (read_ + lenge))
					{
						lenge = www_l - read_ ;
					}
					output.Write(www_byte , read_ , lenge);
					read_ += kbyte_l ;
					count ++ ;
					if(count % 400 == 0)
					{
						this.road_progress += one_frame_progress_ ;
						yield return null;
					}
				}
			}
			byte[] size_buf = new byte[4] ;
			System.Buffer.BlockCopy(www_byte,www_l - 4,size_buf,0,(4)) ;
			this.dl_gz_size = System.BitConverter.ToInt32(size_buf , 0);
		}
		else
		{
			Error (ErrorType.kNetWorkError);
			Directory.Delete(Application.temporaryCachePath + "/gz" , true) ;
			yield break;
		}

		StartCoroutine( WWWDispose(www) );
	}

	IEnumerator GzExPandPersistentData(string file_name)
	{
		FileStream lz = new FileStream(Application.temporaryCachePath + "/gz/" + file_name + ".gz", FileMode.Open, FileAccess.Read);
		FileStream ma = new FileStream(Application.persistentDataPath + "/" + file_name, FileMode.Create, FileAccess.ReadWrite);
		GZipStream mb = new GZipStream(lz,Ionic.Zlib.CompressionMode.Decompress);

		this.road_progress = 0.46f ;
		yield return null;
		// トータルサイズの25倍以上の展開は2割以内に完了する
		float one_frame_progress = (400.0f * 1000 / this.dl_gz_size) * (0.2f) ;
		int readSize = 0;
		int bufferSize = 1024;
		byte[] blockBuffer = new byte[bufferSize] ;

		int count = 0 ;
		while( readSize < this.dl_gz_size )
		{
			int lenge = bufferSize ;
			if(readSize + lenge > this.dl_gz_size)
			{
				lenge = this.dl_gz_size - readSize ;
			}
			lenge = mb.Read(blockBuffer , 0 , lenge);
			if(lenge == 0) break;
			ma.Write(blockBuffer , 0 , lenge);
			readSize += lenge;

			count ++ ;
			if(count % 400 == 0)
			{
				this.road_progress += one_frame_progress ;
				yield return null;
			}
		}

		mb.Dispose();
		ma.Flush();
		yield return null;

		ma.Dispose();
		mb = null;
		ma = null;
		this.road_progress += (0.02f) ;
		lz.Dispose();
		lz = null;
		this.road_progress += (0.02f) ;
		yield return null;

		this.road_progress = 0.9f;
		File.Delete(Application.temporaryCachePath + "/gz/" + file_name + ".gz");

		yield return StartCoroutine(CleanMemory()) ;

		this.road_progress = 1.0f;
		yield return null;
	}
	
	IEnumerator CleanMemory()
	{
		AsyncOperation async_op = Resources.UnloadUnusedAssets() ;
		yield return async_op;
		async_op = null;
		System.GC.Collect();
	}
#endregion
	
#region State
	void StateChange(AssetBundleLoaderState state)
	{
		this.state_ = state;
		StateChangeAction(state_);
	}
	
	void Error(ErrorType error_type)
	{
		this.error_wait = true;
		StateChange(AssetBundleLoaderState.DownLoadError);
		StartCoroutine(ErrorCoroutine(error_type));
	}
	
	IEnumerator ErrorCoroutine(ErrorType error_type)
	{
		yield return null;
		ErrorAction(error_type);
	}
	
	protected bool error_wait = false ;
	protected virtual void StateChangeAction(AssetBundleLoaderState state)
	{
	}
	
	
	protected enum ErrorType
	{
		kNetWorkError = 0 ,
		kNetWorkTimeOutError ,
		kDirectoryVolumeError ,
		kDontGetAssetList ,
	}
	
	protected virtual void ErrorAction(ErrorType error_type)
	{
		error_wait = false ;
	}
#endregion
	void SetAssetVersionsListAlready(AssetListSituation success)
	{
		this.asset_versions_list_already = success ;
	}

	protected virtual IEnumerator LoadAssetVersionsList(System.Action<AssetListSituation> success)
	{
		success(AssetListSituation.kSucces);
		yield return null;
	}

	string EncryptionFileName(string file_name , bool encrypt = false)
	{
		if(blowfish_ != null)
		{
			if(encrypt)
			{
				return blowfish_.Encrypt_CBC(file_name);
			}
		}
		return file_name;
	}
}
