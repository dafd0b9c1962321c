/*
 * A map download settings screen. Start hooks up the buttons, fetches the shared managers from
 * Common and preselects the toggle that matches the saved map settings. Pressing a download button
 * checks for a LAN connection, saves the chosen photo and quality settings while keeping the old
 * values, blocks input behind a filter and starts the asset bundle load. CallBackDownLoad then
 * either restores the old settings on failure, or offers to delete photo or high-quality data that
 * is no longer needed. Afterwards OnComplete leaves the scene, going to SkeletonUI when
 * to_skelton_ui_ is set.
 */
using UnityEngine;
/// <summary>
/// マップダウンロードメニュー
/// </summary>
public class DownLoadMapMenuControl : MonoBehaviour {
	
	/// <summary>
	/// ボタングループ
	/// </summary>
	[SerializeField] private tk2dUIToggleButtonGroup button_group;
	/// <summary>
	/// ボタン
	/// </summary>
	[SerializeField] private tk2dUIItem map_only_low_;
	/// <summary>
	/// Start and CallBackDownLoad treat the toggle index as 0 for low and 1 for high, plus 2 when
	/// satellite photos are included, so map-only high is 1 and satellite high is 3.
	/// </summary>
	[SerializeField] private tk2dUIItem map_only_high_;
	[SerializeField] private tk2dUIItem map_satellite_low_;
	[SerializeField] private tk2dUIItem map_satellite_high_;
	/// <summary>
	/// Start binds this button to OnDown rather than OnUp, so deletion runs on press.
	/// </summary>
	[SerializeField] private tk2dUIItem map_deleat_;
	/// <summary>
	/// ローディングアンカー
	/// </summary>
	[SerializeField] private Transform indicator_anchor_;
	
	/// <summary>
	/// アセットバンドルのロードマネージャー
	/// </summary>
	private  CommonAssetBundleLoadManager	asset_bundle_loader_;
	/// <summary>
	/// インジケーター
	/// </summary>
	private IndicatorManager		indicator_;
	/// <summary>
	/// 設定データ
	/// </summary>
	private TPPSetting				settings_;
	/// <summary>
	/// UI操作中のタッチ制御クラス
	/// </summary>
	private InputPauseService		pause_service_;
	/// <summary>
	/// Every dialog opened here first sets or clears action_agree, so the agree callback belongs to
	/// the dialog that is currently shown.
	/// </summary>
	private DialogManager			dialog_;
	/// <summary>
	/// シーンロード
	/// </summary>
	private LoadLevelManager		load_level_;
	/// <summary>
	/// サウンドエフェクト
	/// </summary>
	private SoundEffectService		se_service_;

	/// <summary>
	/// エラー復帰用変数
	/// </summary>
	private bool					tmp_setting_photo;
	/// <summary>
	/// エラー復帰用変数
	/// </summary>
	private int						tmp_setting_high = -1;
	
	/// <summary>
	/// フィルター
	/// </summary>
	[SerializeField] private GameObject filter_;
	
	private GameObject				return_button_obj_;
	
	/// <summary>
	/// 画質設定
	/// </summary>
	enum MapQualitySettingNumber
	{
		/// <summary>
		/// Stored in settings_.map_: kNon (0) means no map data has been chosen yet, kLow is 1 and
		/// kHigh is 2.
		/// </summary>
		kNon,
		kLow,
		kHigh,
	}
	
	/// <summary>
	/// ボタン変更
	/// </summary>
	/// <param name='toggle'>
	/// Toggle.
	/// </param>
	private void ButtonOnChange( tk2dUIToggleButtonGroup toggle )
	{
		se_service_.Play(SoundEffect.CURSOL);
	}
	
	/// <summary>
	/// Static, so it survives scene loads. When true, OnComplete goes to SkeletonUI instead of
	/// returning, then clears the flag.
	/// </summary>
	public static  bool to_skelton_ui_ = false;
	
	/// <summary>
	/// マップのみの低画質保存押下
	/// </summary>
	private void OnMapOnlyLow()
	{
		// Wi-Fiチェック
		if( CheckWiFi() == false){return;}
		// Settings are saved before the load starts, and ChangeSettings keeps the previous values
		// in the tmp fields for CallBackDownLoad to restore on failure.
		ChangeSettings(false, (int)MapQualitySettingNumber.kLow);
		StartDownLoad();
	}
	
	
	/// <summary>
	/// マップのみの高画質保存押下
	/// </summary>
	private void OnMapOnlyHigh()
	{
		// Wi-Fiチェック
		if( CheckWiFi() == false){return;}
		ChangeSettings(false, (int)MapQualitySettingNumber.kHigh);
		StartDownLoad();
	}
	
	
	/// <summary>
	/// マップ＋衛星画像の低画質保存押下
	/// </summary>
	private void OnMapSatelliteLow()
	{
		// Wi-Fiチェック
		if( CheckWiFi() == false){return;}
		ChangeSettings(true, (int)MapQualitySettingNumber.kLow);
		StartDownLoad();
	}
	
	
	/// <summary>
	/// マップ＋衛星画像の高画質保存押下
	/// </summary>
	private void OnMapSatelliteHigh()
	{
		// Wi-Fiチェック
		if( CheckWiFi() == false){return;}
		ChangeSettings(true, (int)MapQualitySettingNumber.kHigh);
		StartDownLoad();
	}
	
	
	/// <summary>
	/// 削除ボタン
	/// </summary>
	private void OnDelet()
	{
		// Removes all map bundles at once, with no confirmation and no change to settings_.
		asset_bundle_loader_.MapAssetBundleAllDeleat();
	}

	/// <summary>
	/// 設定変更
	/// </summary>
	/// <param name='photo_'>
	/// 衛星写真をダウンロード.
	/// </param>
	/// <param name='high_'>
	/// 高画質.
	/// </param>
	private void ChangeSettings(bool photo_, int high_)
	{
		se_service_.Play(SoundEffect.ENTER);
		// These fields hold only one level of undo; each call overwrites them, including the
		// restoring call made from CallBackDownLoad.
		tmp_setting_photo = settings_.map_photo_;
		tmp_setting_high = settings_.map_;
		settings_.map_photo_ = photo_;
		settings_.map_ = high_;
		settings_.Save();
	}
	
	/// <summary>
	/// WiFiチェック
	/// </summary>
	private bool CheckWiFi()
	{
		// Only local area network reachability passes, so a mobile data connection is rejected
		// with the SSMSG_8079 caution dialog.
		if( Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork ){
			dialog_.OpenTextKey("SSMSG_8079", DialogMenuKind.kDialogCaution, DialogButtonKind.kDialogButtonOk);
			return false;
		}
		return true;
	}
	
	private void StartDownLoad()
	{
		filter_.gameObject.SetActive( true );
		pause_service_.InputPause( true, InputPauseService.GesturePause.All );
		// Places the loading indicator at the anchor's position, converted to main camera viewport
		// coordinates.
		indicator_.SetIndicatorViewport( Camera.main.WorldToViewportPoint( indicator_anchor_.position ) );
		asset_bundle_loader_.StartAdvanceLoadAssetsBundleNameList( CallBackDownLoad );
	}
	
	/// <summary>
	/// ダウンロード後のコールバック
	/// </summary>
	/// <param name='succese'>
	/// 成功可否.
	/// </param>
	private void CallBackDownLoad( bool succese )
	{
		filter_.gameObject.SetActive( false );
		if( !succese ){
			// 失敗
			ChangeSettings(tmp_setting_photo, tmp_setting_high);
			// After restoring, kNon means no earlier selection existed, so the first download
			// failed: the selection and the SkeletonUI flag are cleared, and agreeing leaves the
			// scene.
			if( settings_.map_ == (int)MapQualitySettingNumber.kNon ){
				// 1回目に追加しに行ったら失敗したと判断
				button_group.SelectedIndex = -1;
				to_skelton_ui_ = false;
				dialog_.action_agree = OnComplete;
				dialog_.OpenTextKey("SSMSG_5013", DialogMenuKind.kDialogCaution, DialogButtonKind.kDialogButtonOk);
			}else{
				// 追加削除に失敗
				if( settings_.map_ == (int)MapQualitySettingNumber.kLow ){
					// Reselects the restored choice; for example, an earlier satellite low
					// selection gives 0 + 2 = 2.
					button_group.SelectedIndex = 0;
				}else{
					button_group.SelectedIndex = 1;
				}
				if( settings_.map_photo_ == true){
					button_group.SelectedIndex += 2;
				}
				dialog_.action_agree = null;
				dialog_.OpenTextKey("mapdwonload_error_check_buck", DialogMenuKind.kDialogCaution, DialogButtonKind.kDialogButtonOk);
			}
		}else{
			// Asks about surplus data when photo bundles exist but photos are off, or high bundles
			// exist but quality is not high. Switching from satellite high to map-only low matches
			// both tests.
			if((asset_bundle_loader_.MapAssetBundlePhotoCheck() == true && settings_.map_photo_ == false) ||
				(settings_.map_ != (int)MapQualitySettingNumber.kHigh && asset_bundle_loader_.MapAssetBundleHighCheck() == true)){
				// 削除するかの確認
				dialog_.action_agree = DeleteData;
				dialog_.OpenTextKey("mapdwonload_cmp_check", DialogMenuKind.kDialogCaution, DialogButtonKind.kDialogButtonOkCancel);
			}else{
				OnComplete(true);
			}
		}
	}
	
	/// <summary>
	/// On yes, deletes only the surplus kinds, then shows a notice whose agree leads to OnComplete.
	/// On cancel, leaves the scene at once.
	/// </summary>
	private void DeleteData(bool yes_)
	{
		if( yes_ == true ){
			if( settings_.map_photo_ == false ){
				asset_bundle_loader_.MapAssetBundlePhotoDeleat();
			}
			if( settings_.map_ != (int)MapQualitySettingNumber.kHigh ){
				asset_bundle_loader_.MapAssetBundleHighDeleat();
			}
			dialog_.action_agree = OnComplete;
			dialog_.OpenTextKey("mapdwonload_cmp_check_deleat", DialogMenuKind.kDialogCaution, DialogButtonKind.kDialogButtonOk);
		}else{
			OnComplete(true);
		}
	}
	
	private void OnComplete(bool yes_)
	{
		dialog_.action_agree = null;
		if( to_skelton_ui_ == true ){
			to_skelton_ui_ = false;
			load_level_.GotoLevel("SkeletonUI");
		}else{
			// A stack size of zero leaves no scene to return to, so it falls back to Title and
			// logs a warning.
			if( load_level_.stack_size == 0 ){
				load_level_.GotoLevel("Title");
				Debug.LogWarning("Way to use LoadLevelManager may be wrong.");
			}else{
				load_level_.ReturnLevel();
			}
		}
	}
	
	private void OnCloseSeane()
	{
		load_level_.start_load_actions_ = null;
		return_button_obj_.SetActive( true );
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		
		map_only_low_.OnUp += this.OnMapOnlyLow;
		map_only_high_.OnUp += this.OnMapOnlyHigh;
		map_satellite_low_.OnUp += this.OnMapSatelliteLow;
		map_satellite_high_.OnUp += this.OnMapSatelliteHigh;
		map_deleat_.OnDown += this.OnDelet;
		
		var common = Common.Instance();
		se_service_         = common.GetManager<SoundEffectService>();
		settings_ 			= common.setting;
		asset_bundle_loader_= common.GetManager<CommonAssetBundleLoadManager>();
		indicator_			= common.GetManager<IndicatorManager>();
		pause_service_      = common.GetManager<CommonUIManager>().InputPauseService;
		dialog_				= common.GetManager<DialogManager>();
		load_level_         = common.GetManager<LoadLevelManager>();
		
		// ボタンを押している状態にする
		if( settings_.map_ == (int)MapQualitySettingNumber.kNon ){
			button_group.SelectedIndex = -1;
		}else{
			if( settings_.map_ == (int)MapQualitySettingNumber.kLow ){
				button_group.SelectedIndex = 0;
			}else{
				button_group.SelectedIndex = 1;
			}
			if( settings_.map_photo_ == true){
				button_group.SelectedIndex += 2;
			}
		}
		
		// Subscribed after the preset SelectedIndex, so any change event raised by that preset
		// does not reach ButtonOnChange.
		button_group.OnChange += ButtonOnChange;
		
	}
}
