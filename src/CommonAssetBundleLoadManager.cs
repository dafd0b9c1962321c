/*
 * Drives an AssetBundleLoader for two jobs: loading one bundle into memory for a callback, and
 * saving a settings-dependent series of bundle lists to persistent storage, while feeding an
 * indicator's progress bar. The series runs in DownLoadAssetBudles, which initializes the loader,
 * counts and sizes the bundles, then hands each to DownLoadAssetBudle, which waits until
 * CallBackDownLoad clears load_string. A failure callback calls EndDownLoad, whose end_loading
 * flag stops the loops. OnStart must run first, since it fetches the indicator every path uses.
 */
using UnityEngine;
using System.Collections;
using BlowFishCS;
using JsonData = System.Collections.Generic.Dictionary<string, object>;
using JsonDataList = System.Collections.Generic.List<object>;

public class CommonAssetBundleLoadManager : BaseManager
{
#region "Member variable(s)"
	[SerializeField]
	AssetBundleLoader bundle_loader_ ;
	IndicatorManager indicator;

	/// <summary>
	/// Incremented once per successfully saved bundle.
	/// </summary>
	int asset_text_result ;
	/// <summary>
	/// Number of bundles in the current job; it is the divisor for progress whenever no remaining
	/// byte size is known.
	/// </summary>
	int asset_text_num ;

	/// <summary>
	/// True while one saved download is in flight; CallBackDownLoad clears it so DownLoadAssetBudle
	/// can continue.
	/// </summary>
	bool load_string = false ;

	bool end_loading = false ;

	/// <summary>
	/// Share of the whole job, 0 to 1, already finished by completed bundles.
	/// </summary>
	float comp_progress = 0 ;
	int load_file_size = 0 ;
	/// <summary>
	/// Bytes still to download across the series; when positive, each bundle's share of the bar is
	/// weighted by its size.
	/// </summary>
	int total_load_size = 0 ;
	/// <summary>
	/// One shared pair whose name_ is overwritten on every cassette request.
	/// </summary>
	AssetsNameDirectoryPair casset_tape_directory = new AssetsNameDirectoryPair ()
	{
		directory_ = AssetsBundleDirectory.DirectoryPath.rzsy6mce97sx.ToString ()
	};
	AssetsNameDirectoryPair mission_image_directory = new AssetsNameDirectoryPair()
	{
		directory_ = AssetsBundleDirectory.DirectoryPath.Photo.ToString()
	};

	public bool GetEndLoading
	{
		get
		{
			return end_loading ;
		}
	}

	System.Action<bool> end_action_bool_ ;
	System.Action<AssetBundle> end_action_asset_bundle_ ;
#endregion
#region Public Function
	/// <summary>
	/// Setting asset_text_num to 1 makes OnUpdate's count-based branch show the loader's own
	/// progress unscaled; the loader returns an already registered bundle without downloading.
	/// </summary>
	public void AssetBundleDownLoad(AssetsNameDirectoryPair name_directory, System.Action<AssetBundle> onFinished , bool enclipt = false)
	{
		end_loading = false ;
		end_action_asset_bundle_ = onFinished;
		asset_text_num = 1 ;
		indicator.SetProgressIndicator(null);
        bundle_loader_.AssetBundleDownLoadAndCreate(name_directory , CallBackDownLoadAsset , enclipt);
    }

	public void CassetteTapeAssetBundleDownLoad(string asset_name , System.Action<AssetBundle> onFinished)
	{
		casset_tape_directory.name_ = asset_name;
		// Cassette bundles are always requested encrypted, so the loader decrypts them with its
		// Blowfish key before creating the bundle.
		AssetBundleDownLoad(casset_tape_directory , onFinished , true) ;
	}

	public void MissionImageAssetBundleDownLoad(string asset_name , System.Action<AssetBundle> onFinished)
	{
		mission_image_directory.name_ = asset_name;
		AssetBundleDownLoad (mission_image_directory , onFinished) ;
	}

	/// <summary>
	/// Returns null when the file is absent from persistent data, and reuses a bundle already
	/// registered under that name.
	/// </summary>
	public AssetBundle GetAssetBundle(string path)
	{
		return this.bundle_loader_.AssetBundleCreate(path) ;
	}

	public AssetBundle GetAssetBundle(SavedAssetbundle asset_name)
	{
		return this.bundle_loader_.AssetBundleCreate(asset_name.ToString()) ;
	}
	// 起動直後に事前ロード開始に使う関数
	public void StartAdvanceLoadAssetsBundleNameList(System.Action<bool> action)
	{
		this.end_action_bool_ = action ;
		end_loading = false ;
		StartCoroutine(DownLoadAssetBudles(CallBackDownLoad));
	}

	public void StartAdvanceLoadAssetsBundleNameList()
	{
		StartAdvanceLoadAssetsBundleNameList (null);
	}

	/// <summary>
	/// Photo-high bundles are downloaded only when both high map and photo are enabled, so turning
	/// off either option removes them.
	/// </summary>
	public void MapAssetBundleHighDeleat()
	{
		foreach(var a in AssetsBundleDirectory.AdvanceLoadAssetsBundleNameListMapHigh)
		{
			bundle_loader_.DeleteAssetBundle(a.name_);
		}

		foreach(var a in AssetsBundleDirectory.AdvanceLoadAssetsBundleNameListMapPhotoHigh)
		{
			bundle_loader_.DeleteAssetBundle(a.name_);
		}
	}

	public void MapAssetBundlePhotoDeleat()
	{
		foreach(var a in AssetsBundleDirectory.AdvanceLoadAssetsBundleNameListMapPhoto)
		{
			bundle_loader_.DeleteAssetBundle(a.name_);
		}	
		foreach(var a in AssetsBundleDirectory.AdvanceLoadAssetsBundleNameListMapPhotoHigh)
		{
			bundle_loader_.DeleteAssetBundle(a.name_);
		}
	}

	/// <summary>
	/// True as soon as any one file from either high list exists.
	/// </summary>
	public bool MapAssetBundleHighCheck()
	{
		foreach(var a in AssetsBundleDirectory.AdvanceLoadAssetsBundleNameListMapHigh)
		{
			if(this.bundle_loader_.AssetBundleCheck(a.name_))
			{
				return true;
			}
		}
		
		foreach(var a in AssetsBundleDirectory.AdvanceLoadAssetsBundleNameListMapPhotoHigh)
		{
			if(this.bundle_loader_.AssetBundleCheck(a.name_))
			{
				return true;
			}
		}
		return false;
	}

	public bool MapAssetBundlePhotoCheck()
	{
		foreach(var a in AssetsBundleDirectory.AdvanceLoadAssetsBundleNameListMapPhoto)
		{
			if(this.bundle_loader_.AssetBundleCheck(a.name_))
			{
				return true;
			}
		}
				
		foreach(var a in AssetsBundleDirectory.AdvanceLoadAssetsBundleNameListMapPhotoHigh)
		{
			if(this.bundle_loader_.AssetBundleCheck(a.name_))
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Deleting an absent file is a no-op in the loader, so overlapping lists are harmless.
	/// </summary>
	public void MapAssetBundleAllDeleat()
	{
		foreach(var a in AssetsBundleDirectory.AdvanceLoadAssetsBundleNameListMap)
		{
			bundle_loader_.DeleteAssetBundle(a.name_);
		}
		
		foreach(var a in AssetsBundleDirectory.AdvanceLoadAssetsBundleNameListMapPhoto)
		{
			bundle_loader_.DeleteAssetBundle(a.name_);
		}

		MapAssetBundleHighDeleat ();
	}

#endregion
#region Private Function
	/// <summary>
	/// The indicator fetched here is used by every download and progress path.
	/// </summary>
	public override void OnStart()
	{
		indicator = Common.Instance().GetManager<IndicatorManager>();

		bundle_loader_.SetBlowFish();
	}

	public override void OnUpdate()
	{

		if(this.bundle_loader_.IsLoading)
		{
            if (total_load_size > 0)
            {
                // Example: total_load_size 1000, comp_progress 0.3, current file 200 bytes, loader
                // progress 0.5 gives 0.3 + 0.5 / 1000 * 200 = 0.4.
                indicator.SetProgress = (this.comp_progress + (this.bundle_loader_.progress / (float)(total_load_size)) * load_file_size);
            }
            else
            {
                // Example: four bundles, comp_progress 0.25, loader progress 0.5 gives 0.25 + 0.5
                // / 4 = 0.375.
                indicator.SetProgress = this.comp_progress + (this.bundle_loader_.progress / (float)asset_text_num);
            }
        }
	}

	/// <summary>
	/// Wait reaches the default case and leaves the indicator as it is.
	/// </summary>
	void StateGageStateSet(AssetBundleLoaderBase.AssetBundleLoaderState state_)
	{
		switch(state_)
		{
		case AssetBundleLoaderBase.AssetBundleLoaderState.DownLoad:
		case AssetBundleLoaderBase.AssetBundleLoaderState.Expand:
			// インジケータ状態
			indicator.SetStateText("sys_download_ingame");
			break;

		case AssetBundleLoaderBase.AssetBundleLoaderState.Check:
			// インジケータ状態
			indicator.SetStateText("sys_check_ingame");
			break;

		case AssetBundleLoaderBase.AssetBundleLoaderState.DownLoadError:
			
			// インジケータ状態
			indicator.IndicatorActive(false);
			break;

		default:
			break;
		}
	}

	/// <summary>
	/// end_loading is checked by the list loops after each bundle, so this stops the remaining
	/// downloads.
	/// </summary>
	void EndDownLoad( bool success )
	{
		if(end_action_bool_ != null)
		{
			end_action_bool_(success);
		}

		end_loading = true ;
		indicator.IndicatorActive(false);
	}

	void CallBackDownLoadAsset(AssetBundle ab)
	{
		load_string = false ;
		// 終了状態
		indicator.IndicatorActive(false);
		
		end_action_asset_bundle_(ab) ;

	}
	/// <summary>
	/// The loader passes true after a save, or false once its error handling has finished.
	/// </summary>
	void CallBackDownLoad(bool ab)
	{
		if(ab)
		{
			load_string = false ;
			asset_text_result ++ ;
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
		else
		{
			// Failure ends the whole run: load_string is cleared so that DownLoadAssetBudle returns,
			// and end_loading lets the outer loop exit.
			load_string = false ;
			EndDownLoad( false );
		}
	}

	/// <summary>
	/// Example: map_ 2 with photo enabled downloads the base, high, photo and photo-high lists in
	/// that order.
	/// </summary>
	IEnumerator DownLoadAssetBudles(System.Action<bool> end_action)
	{
		// 初期化前ゲージ表示
		this.comp_progress = 0.0f ;
		this.asset_text_result = 0 ;
		indicator.SetStateText("sys_check_ingame");
		indicator.SetProgressIndicator(null);

		// バンドル管理準備
		bundle_loader_.SetStateChangeEvent = StateGageStateSet ;
		// Loads the version list; when that fails, the loader raises its error and the indicator
		// is hidden through StateGageStateSet.
		yield return StartCoroutine(bundle_loader_.Initialization());

        bundle_loader_.CheckJsonList();

        asset_text_num = AssetsBundleDirectory.AdvanceLoadAssetsBundleNameListMap.Count ;
		// アセット数合計
		bool map_high_load_ = 2 == Common.Instance().setting.map_;
		bool map_photo_load_ = Common.Instance().setting.map_photo_ ;

		// Remaining bytes are read after CheckJsonList; zero or less switches progress to the
		// per-bundle count.
		this.total_load_size = (int)(this.bundle_loader_.TotalAssetSize - this.bundle_loader_.DLCompleteSize );

		if(map_high_load_)
		{
			asset_text_num += AssetsBundleDirectory.AdvanceLoadAssetsBundleNameListMapHigh.Count ;
		}
		if(map_photo_load_)
		{
			asset_text_num += AssetsBundleDirectory.AdvanceLoadAssetsBundleNameListMapPhoto.Count ;
			if(map_high_load_)
			{
				asset_text_num += AssetsBundleDirectory.AdvanceLoadAssetsBundleNameListMapPhotoHigh.Count ;
			}
		}
		

		foreach(var name_directory in AssetsBundleDirectory.AdvanceLoadAssetsBundleNameListMap)
		{
			yield return StartCoroutine(DownLoadAssetBudle( name_directory , end_action));
			if(end_loading)
			{
				yield break;
			}
		}

		if(map_high_load_)
		{
			foreach(var name_directory in AssetsBundleDirectory.AdvanceLoadAssetsBundleNameListMapHigh)
			{
				yield return StartCoroutine(DownLoadAssetBudle( name_directory , end_action));
				if(end_loading)
				{
					yield break;
				}
			}
		}
		
		if(map_photo_load_)
		{
			foreach(var name_directory in AssetsBundleDirectory.AdvanceLoadAssetsBundleNameListMapPhoto)
			{
				yield return StartCoroutine(DownLoadAssetBudle( name_directory , end_action));
				if(end_loading)
				{
					yield break;
				}
			}
		}
		
		if(map_photo_load_)
		{
			if(map_high_load_)
			{
				foreach(var name_directory in AssetsBundleDirectory.AdvanceLoadAssetsBundleNameListMapPhotoHigh)
				{
					yield return StartCoroutine(DownLoadAssetBudle( name_directory , end_action));
					if(end_loading)
					{
						yield break;
					}
				}
			}
		}
		
		indicator.SetProgress = 1.0f;
		EndDownLoad( true );
	}

	IEnumerator DownLoadAssetBudle(AssetsNameDirectoryPair name_directory , System.Action<bool> end_action)
	{
		load_string = true ;
		// This bundle's size feeds both OnUpdate's live progress and the share added to
		// comp_progress when it finishes.
		this.load_file_size = (int)( this.bundle_loader_.GetDlSize(name_directory.name_));
		bundle_loader_.AssetBundleDownLoadAndSave(name_directory , end_action);
		while(load_string)
		{
			yield return 0;
		}
		if(total_load_size > 0)
		{
			// Example: 1000 remaining bytes and a 250-byte bundle add 0.25.
			comp_progress += ((float)(1.0f / (float)(this.total_load_size)) * (float)(load_file_size)) ;
		}
		else
		{
			// Example: with four bundles each completed one adds 0.25.
			comp_progress += (float)(1.0f / (float)asset_text_num) ;
		}
	}

#endregion
}
