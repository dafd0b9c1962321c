/*
 * Runs the defense-setting flow for one cluster of a base as a chain of dialogs, where each
 * dialog's close callback opens the next one. OpenDialog stores the base, the cluster and the
 * cluster data, pauses input and opens the choice dialog. The simple path runs choice, simple
 * setting, then reflect dialog. The detailed path runs choice, platform select, detail setting,
 * then reflect dialog. Cancel and back answers step back along the same chain. On OK,
 * ReflectSecurity writes the edits through ref_security_ to the chosen scope and calls the
 * callback given to Init. Init must run before OpenDialog because it fetches ui_manager_. The
 * steps share is_simple_, is_total_, pf_index_ and area_manager_.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TPP.MB;

/// <summary>
/// MB防衛クラス変更クラス
/// </summary>
public class MBSecurityService : MonoBehaviour
{
	/********[SerializeField 変数]********/
	/// <summary>防衛メインシーンルートパネル</summary>
	[SerializeField]
	private Transform _SecurityViewRoot = null;
	/// <summary>選択ダイアログ</summary>
	[SerializeField]
	private MbSecurityDialog _SecurityDialog = null;
	/// <summary>詳細防衛クラス設定</summary>
	[SerializeField]
	private SecurityDetailSetting _DetailSetting = null;
	/// <summary>簡易防衛クラス設定</summary>
	[SerializeField]
	private SecuritySimpleSetting _SimpleSetting = null;
	/// <summary>反映先ダイアログ</summary>
	[SerializeField]
	private MbSecurityReflect _ReflectDialog = null;
	/// <summary>PF選択ダイアログ</summary>
	[SerializeField]
	private SecurityPFSelect _PFSelect = null;
	/// <summary>防衛メインパネル</summary>
	[SerializeField]
	private MbSecurityView _View = null;
	/// <summary>MB部門制御クラス</summary>
	[SerializeField]
	private MyBase _MyBase = null;
	/// <summary>合計ビューウィンドウ</summary>
	[SerializeField]
	private GameObject _TotalWindow = null;
	/// <summary>合計ビュー</summary>
	[SerializeField]
	private GameObject _TotalView = null;

	/********[変数]********/
	/// <summary>UIマネージャー</summary>
	private CommonUIManager ui_manager_ = null;
	/// <summary>簡単設定に行く</summary>
	private bool is_simple_ = false;
	/// <summary>ベースID</summary>
	private BaseId base_id_ = BaseId.BASE_ID_INVALID;
	/// <summary>クラスタ</summary>
	private ClusterCategory cluster_ = ClusterCategory.MAIN;
	/// <summary>クラスタ中に格納している防衛データ</summary>
	private MbsClusterParam cluster_param_ = null;
	/// <summary>範囲設定管理クラス</summary>
	private EmphasisPanelManager area_manager_ = null;
	/// <summary>選択しているPFの番号</summary>
	private int pf_index_ = 0;
	/// <summary>系列全体を選択している</summary>
	private bool is_total_ = false;
	/// <summary>クラス反映</summary>
	private ReflectSecurity ref_security_ = new ReflectSecurity();
	/// <summary>反映関数</summary>
	private System.Action on_reflect_ = null;

	/********[静的メンバ変数]********/
	/// <summary>クラスタ名キー</summary>
	public static readonly string[] ClusterKeyName = new string[]{
		"platform_main",
		"platform_combat",
		"platform_RD",
		"platform_base_dev",
		"platform_support",
		"platform_intel",
		"platform_medical"
	};

	/********[プロパティ]********/

	/****************[ パブリック関数 ]****************/
	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(System.Action on_reflect)
	{
		on_reflect_ = on_reflect;

		// Divides 100 by IconManager.Reduced_Scale on x and y, so the root scales inversely to
		// that value while z stays at 1.
		_SecurityViewRoot.localScale = new Vector3(100.0f / IconManager.Reduced_Scale,
																								100.0f / IconManager.Reduced_Scale,
																								1.0f);

		// マネージャ取得
		ui_manager_ = Common.Instance().GetManager<CommonUIManager>();
	}
	/// <summary>
	/// 防衛合計パラメータを設定
	/// </summary>
	public void SetTotalSecurityView(MbSecurityParam total_param,ClusterCategory cluster)
	{
		_View.Setup(total_param,cluster);
	}
	/// <summary>
	/// ダイアログを開く
	/// </summary>
	public void OpenDialog(BaseId base_id,ClusterCategory cluster,MbsClusterParam cluster_param,List<MbsParam> mbs_list)
	{
		base_id_ = base_id;
		cluster_ = cluster;
		cluster_param_ = cluster_param;

		// Later Reset and Set calls on ref_security_ work against this list.
		ref_security_.mbs_list = mbs_list;

		// Input stays paused for the whole flow. It is released only when the choice dialog is
		// cancelled or the reflect dialog answers OK.
		ui_manager_.InputPauseService.InputPause(true, InputPauseService.GesturePause.All);
		_SecurityDialog.Open(EndDialog);
		ui_manager_.InputPauseService.InputLayerSet("MbSecurity");
	}

	/// <summary>
	/// ダイアログを閉じるときの呼び出し関数
	/// </summary>
	private void EndDialog(bool is_cancel)
	{
		if(is_cancel)
		{
			ui_manager_.InputPauseService.InputPause(false, InputPauseService.GesturePause.All);
		}
		else
		{
			// The choice dialog sets is_simple in its button handlers, so it is read only when a
			// button, not an outside tap, closed it.
			is_simple_ = _SecurityDialog.is_simple;
			if(is_simple_)
			{
				OpenSimple();
			}
			else
			{
				OpenPFSelect();
			}
		}
	}
	/// <summary>
	/// 簡易クラス設定を閉じる時の呼び出し関数
	/// </summary>
	private void EndSimple(bool is_cancel)
	{
		if(is_cancel)
		{
			// Cancelling the simple setting returns to the choice dialog instead of ending the
			// flow.
			_SecurityDialog.Open(EndDialog);
		}
		else
		{
			OpenReflect();
		}
	}
	/// <summary>
	/// 詳細クラス設定を閉じるときの呼び出し関数
	/// </summary>
	private void EndDetail(bool is_cancel)
	{
		if(!is_cancel)
		{
			OpenReflect();
		}
	}
	/// <summary>
	/// PF選択を閉じるときの呼び出し関数
	/// </summary>
	/// <param name="pf_select"></param>
	private void EndPFSelect(SecurityPFSelectItem pf_select)
	{
		// A null item means platform selection closed without a choice, so the flow goes back to
		// the choice dialog.
		if(null == pf_select)
		{
			_SecurityDialog.Open(EndDialog);
		}
		else
		{
			OpenDetail(pf_select);
		}
	}
	/// <summary>
	/// 反映確認ダイアログが閉じるときの呼び出し関数
	/// </summary>
	private void EndReflect(MbSecurityReflectReturn retrun_type)
	{
		switch(retrun_type)
		{
			case MbSecurityReflectReturn.OK:
				{
					// OpenDetail switched the area panels on only for a single platform; they are
					// switched off before writing. In total mode area_manager_ is already null.
					if(false == is_simple_ &&
						null != area_manager_)
					{
						area_manager_.Set(false);
						area_manager_ = null;
					}

					// Must run before the state changes, because ReflectSecurity reads is_simple_,
					// is_total_ and pf_index_.
					ReflectSecurity();

					ui_manager_.InputPauseService.InputPause(false, InputPauseService.GesturePause.All);
				}
				break;
			// BACK reopens the previous setting screen without resetting anything.
			// OpenDetail(null) skips re-initialisation, so the detail setting keeps its edited
			// values.
			case MbSecurityReflectReturn.BACK:
				{
					if(is_simple_)
					{
						OpenSimple();
					}
					else
					{
						OpenDetail(null);
					}
				}
				break;
			case MbSecurityReflectReturn.CANCEL:
				{	
					if(is_simple_)
					{
						OpenSimple();
					}
					else
					{
						if(null != area_manager_)
						{
							area_manager_.Set(false);
							area_manager_ = null;
						}

						OpenPFSelect();
					}

					// CANCEL reopens a screen and then restores the parameters, discarding the
					// edits.
					ResetSecurityParam();
				}
				break;
		}
	}

	/// <summary>
	/// 防衛のパラメータを初期値に戻す
	/// </summary>
	private void ResetSecurityParam()
	{
		// OpenSimple sets is_total_ to true, so both simple and total edits reset the whole
		// cluster. Otherwise only platform pf_index_ is reset.
		if(is_simple_ || is_total_)
		{
			ref_security_.ResetTotalSecurity(base_id_,cluster_);
		}
		else
		{
			ref_security_.ResetSecurity(base_id_,cluster_,pf_index_);
		}
	}
	/// <summary>
	/// 簡単防衛クラス設定を開く
	/// </summary>
	private void OpenSimple()
	{
		// Simple setting works on the whole cluster, which ResetSecurityParam relies on.
		is_total_ = true;

		// Element 0 of secyrity_param_ supplies the grade and no-kill flag shown initially.
		MbSecurityParam total_param = cluster_param_.secyrity_param_[0];
		_SimpleSetting.SetData(total_param.equip_grade_,total_param.is_no_kill_mode_);
		_SimpleSetting.Open(base_id_,cluster_,EndSimple);
	}
	/// <summary>
	/// PF選択を開く
	/// </summary>
	private void OpenPFSelect()
	{
		_PFSelect.OnCloseEvent = EndPFSelect;
		_PFSelect.Open(cluster_,cluster_param_.count_);
	}
	/// <summary>
	/// 詳細防衛クラス設定を開く
	/// </summary>
	/// <param name="pf_select"></param>
	private void OpenDetail(SecurityPFSelectItem pf_select)
	{
		// With a null item, as sent by BACK, the detail setting is reopened with the state from
		// its last Init.
		if(null != pf_select)
		{
			is_total_ = pf_select.IsTotal;

			MbSecurityParam param;
			if(is_total_)
			{
				// Total mode moves the view to the whole cluster and uses no area panels.
				area_manager_ = null;
				_MyBase.MoveCluster(cluster_);
				param = cluster_param_.GetTotalSecParam();
			}
			else
			{
				pf_index_ = pf_select.Index;
				_MyBase.MovePlatform(cluster_,pf_index_);
				param = cluster_param_.secyrity_param_[pf_index_];

				MbPlantData mb_plant = _MyBase.GetMbPlantData(cluster_,pf_index_);
				// The reference is kept so EndReflect can switch these panels off later.
				area_manager_ = mb_plant.AreaManager;
				mb_plant.AreaManager.Init();
				mb_plant.AreaManager.Set(true);
				// Entries of area_ are panel numbers starting at 1, and 0 marks an empty slot. For
				// example, area_ = {3,0,...} lights only panel index 2.
				for(int j = 0 ; j < param.area_.Length ; j++)
				{
					if(param.area_[j] == 0)
					{
						continue;
					}

					mb_plant.AreaManager.SetPnel(param.area_[j] - 1,true);
				}
			}

			// In total mode pf_index_ keeps whatever value it had before.
			_DetailSetting.Init(pf_index_,is_total_,param,cluster_,area_manager_);
		}

		 _DetailSetting.Open(base_id_,cluster_, EndDetail);
	}
	/// <summary>
	/// 反映先選択を開く
	/// </summary>
	private void OpenReflect()
	{
		_ReflectDialog.SetClusterCategory(cluster_);
		_ReflectDialog.Open(EndReflect);
	}
	/// <summary>
	/// 各マネージャに反映
	/// </summary>
	private void ReflectSecurity()
	{
		if(is_simple_)
		{
			SimpleSecurityType simple_type = (SimpleSecurityType)_SimpleSetting.select;
			ref_security_.SetSimpleParam(base_id_,cluster_,simple_type);
			// Cleared before the switch below, so in simple mode each Set call receives is_total_
			// as false.
			is_total_ = false;
		}
		else
		{
			MbSecurityParam param;
			if(is_total_)
			{
				param = cluster_param_.secyrity_total_param_;
			}
			else
			{
				param = cluster_param_.secyrity_param_[pf_index_];
			}

			_DetailSetting.SetParam(param);
		}

		// reflect_type is the button last chosen in the reflect dialog and picks how widely the
		// settings are written: one platform, FOB platforms, or all.
		switch(_ReflectDialog.reflect_type)
		{
			case MbSecurityReflectType.PLATFORM:
				{
					ref_security_.SetPlatformSecurity(base_id_,cluster_,pf_index_,is_total_,is_simple_);
				}
				break;
			case MbSecurityReflectType.FOB:
				{
					ref_security_.SetALLFOBPlatformSecurity(base_id_,cluster_,pf_index_,is_total_,is_simple_);
				}
				break;
			case MbSecurityReflectType.ALL:
				{
					ref_security_.SetAllSecurity(base_id_, cluster_,pf_index_, is_total_, is_simple_);
				}
				break;
		}

		// These refreshes run after every write and before the owner is notified through
		// on_reflect_.
		BaseFobController.RefreshSvarsSecurityRank();
		MotherBaseManager.SetupAfterRestoreFromSVars();

		if(null != on_reflect_)
		{
			on_reflect_();
		}
	}

	/// <summary>
	/// 合計画面の表示を切り替える
	/// </summary>
	/// <param name="b"></param>
	public void ShowTotalView(bool b)
	{
		// The window and the view are switched together.
		_TotalWindow.SetActive(b);
		_TotalView.SetActive(b);
	}
}
