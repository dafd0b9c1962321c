/*
 * Builds the my-bases screen. Start loads plant data, hooks the security-service and plant-tap
 * callbacks, then runs a chain of network requests; each callback starts the next coroutine, and
 * any failure ends in OnEndNetwork(false), which opens an error dialog. The local-base step puts
 * the mother base's MbsParam and item list at index 0, and GetFOBData appends one for each
 * SecurityParam entry whose got flag is set, so data_list_ and mbs_list_ stay parallel and are
 * indexed by base_id_. On success Connect limits the base switch button and Setup fills the views.
 * Cluster taps, plant taps and security refreshes then read those lists for the current base and
 * cluster.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TPP.MB;
using TPP.MB.Unity;
using UnityEngine;

public class SceneMyBases : SceneBase
{
	[SerializeField]
	tk2dBaseSprite _FadeObj;
	
	[SerializeField]
	Transition _Transition;

	[SerializeField]
	BaseExList _List;

	[SerializeField]
	MyBasesBaseSwitchButton _BaseSwitchButton;

	[SerializeField]
	SecurityButton _SecurityButton;

	[SerializeField]
	LocalizeTextMesh _BaseName;

	[SerializeField]
	MyBase _MyBase;

	[SerializeField]
	MBSecurityService _MbSecurity;

	[SerializeField]
	MbStaffView _MbStaff;

	[SerializeField]
	MbResourceView _MbResource;

	[SerializeField]
	MbSecurityOneViewManager _PlantTouchManager;

	/// <summary>
	/// Localization keys indexed by base id: entry 0 is the mother base and entries 1 to 4 are the
	/// FOBs. Setup and SwitchMyBase index it with base_id_.
	/// </summary>
	public static readonly string[] base_name_list_ =
	{
		"mbmenu_title_motherbase",
		"tpp_fob_name1",
		"tpp_fob_name2",
		"tpp_fob_name3",
		"tpp_fob_name4",
	};

	// マザーベース及び各fobのプレイデータが入ったリスト
	List<List<BaseExListItemData>>	data_list_ = new List<List<BaseExListItemData>>();
	/// <summary>
	/// Parallel to data_list_: index 0 is the mother base added in CMD_GET_LOCAL_BASE_RESULT, and
	/// later indices are the bases appended in GetFOBData, in that order.
	/// </summary>
	List<MbsParam>	mbs_list_			= new List<MbsParam>();
	/// <summary>
	/// The base on screen, cast to int to index both lists and base_name_list_; it is 0 (mother
	/// base) until SwitchMyBase changes it.
	/// </summary>
	BaseId			base_id_;
	/// <summary>
	/// The cluster last picked in the list through Test, read by OpenSecuritySetting and
	/// OnReflrect; it is 0 until a cluster is picked.
	/// </summary>
	ClusterCategory	cluster_;
	bool			connect_;
	
	protected override void Start()
	{
		base.Start();
		
		Init();
		
		// SwitchMyBase receives the button's index and rebuilds every view for that base.
		_BaseSwitchButton.OnClickEvent	+= SwitchMyBase;
	}

	/**
	 * 初期化
	 */
	private void Init()
	{
		// Loaded before the network chain starts, since CreateItemDataList calls PlantData.GetData
		// for every cluster it builds.
		PlantData.Load();
		
		// 防衛情報管理サービス管理クラスの初期化
		_MbSecurity.Init(OnReflrect);
		
		// プラント選択時のイベント追加
		_PlantTouchManager.OnSelectPlant = OnTapPlant;

		// 無条件でログインする
		Login();
	}

	/// <summary>
	/// Single end point of the network chain. It records the result, hides the indicator and
	/// re-enables the return icon collider, then either starts Connect or opens the no-playdata
	/// error dialog.
	/// </summary>
	private void OnEndNetwork(
		System.Boolean result)
	{

		connect_ = result;
		Common.Instance().GetManager<IndicatorManager>().IndicatorActive(false);
		Common.Instance().GetManager<CommonUIManager>().ReturnIconColActive(true);

		if(result)
		{
			// Started by string name, so renaming Connect would break this call without a compile
			// error.
			StartCoroutine("Connect");
		}
		else
		{
			Common.Instance().GetManager<DialogManager>().OpenErrorCode(mgappErrorCode.RESULT_E_MBPLAYDATA_NO_PLAYDATA);
		}
	}
	
	/// <summary>
	/// First step of the chain. If a session already exists, the auth request is skipped and its
	/// handler is called directly with true, so the chain goes straight on to setting the current
	/// player.
	/// </summary>
	private void Login()
	{
		if(Common.NetworkUserData.IsSessioned())
		{
			// すでにセッションを取得済みならリクエストをせずに次の処理へ
			CMD_REQAUTH_HTTPS_APR_RESULT(true);
		}
		else
		{
			StartCoroutine(
				Common.NetworkUserData.CMD_REQAUTH_HTTPS_APR(
					new NetworkUserData.CMD_REQAUTH_HTTPS_APR_RESULT(
						CMD_REQAUTH_HTTPS_APR_RESULT)));
		}
	}

	/// <summary>
	/// Each handler in the chain has the same shape: on true it starts the next request with the
	/// next handler as callback, on false it ends through OnEndNetwork(false). The order is auth,
	/// current player, resource, section open, soldier list, local base, mother base.
	/// </summary>
	private void CMD_REQAUTH_HTTPS_APR_RESULT(
		bool b)
	{
		if(b)
		{
			StartCoroutine(
				Common.NetworkUserData.CMD_SET_CURRENTPLAYER(
					new NetworkUserData.CMD_REQAUTH_HTTPS_APR_RESULT(
						CMD_SET_CURRENTPLAYER_RESULT)));
		}
		else
		{
			OnEndNetwork(false);
		}
	}
	
	private void CMD_SET_CURRENTPLAYER_RESULT(
		bool b)
	{
		if(b)
		{
			StartCoroutine(
				Common.NetworkUserData.CMD_GET_RESOURCE(
					new NetworkUserData.CMD_SYNC_SL_RESULT(
						CMD_GET_RESOURCE_RESULT), null));
		}
		else
		{
			OnEndNetwork(false);
		}
	}

	private void CMD_GET_RESOURCE_RESULT(
		bool b)
	{
		if(b)
		{
			StartCoroutine(
				Common.NetworkUserData.CMD_GET_SECTION_OPEN(
					new NetworkUserData.CMD_SYNC_SL_RESULT(
						CMD_GET_SECTION_RESULT), null));
		}
		else
		{
			OnEndNetwork(false);
		}
	}

	private void CMD_GET_SECTION_RESULT(
		bool b)
	{
		if(b)
		{
			TPP.MB.MotherBaseManager.SetupAfterRestoreFromSVars();
			
			// If staff is already downloaded only a sync is requested, otherwise a full download;
			// both continue to the same handler.
			if(Common.NetworkUserData.IsDownloadedStaff())
			{
				StartCoroutine(
					Common.NetworkUserData.CMD_SYNC_SOLDIER_LIST_SYNC(
						new NetworkUserData.CMD_SYNC_SL_RESULT(
							CMD_SYNC_SOLDIER_LIST_DOWNLOAD_RESULT), null));
			}
			else
			{
				StartCoroutine(
					Common.NetworkUserData.CMD_SYNC_SOLDIER_LIST_DOWNLOAD(
						new NetworkUserData.CMD_SYNC_SL_RESULT(
							CMD_SYNC_SOLDIER_LIST_DOWNLOAD_RESULT), null));
			}
		}
		else
		{
			OnEndNetwork(false);
		}
	}

	private void CMD_SYNC_SOLDIER_LIST_DOWNLOAD_RESULT(
		bool b)
	{
		if(b)
		{
			StartCoroutine(
				Common.NetworkUserData.CMD_GET_LOCAL_BASE(
					new NetworkUserData.CMD_SYNC_SL_RESULT(
						CMD_GET_LOCAL_BASE_RESULT), null));
		}
		else
		{
			OnEndNetwork(false);
		}
	}

	private void CMD_GET_LOCAL_BASE_RESULT(
		bool b)
	{
		if(b)
		{
			MbsParam mbs_param = new MbsParam();
			
			SecurityParamData	mb = SecurityParam.MotherBaseParam;
			// Topology type is cluster 0's grade minus one, floored at zero: grade 3 gives 2, and
			// grade 0 stays 0.
			ushort	topo_type = (byte)mb.cluster_param[0].cluster_grade;
			mbs_param.m_topologyType = (ushort)topo_type;
			if((byte)mb.cluster_param[0].cluster_grade != 0)
			{
				mbs_param.m_topologyType -= 1;
			}

			// Seven clusters, indexed by ClusterCategory. The special-platform step is 4 minus the
			// grade, clamped to 0–3: grade 1 gives 3, grade 4 gives 0, and grade 0 gives 4,
			// clamped to 3.
			for (byte j = 0; j < 7; ++j)
			{
				ClusterGrade	cluster_grade = mb.cluster_param[j].cluster_grade;
				ClusterBuildStatus	cluster_status = mb.cluster_param[j].cluster_status;
				var step = (SpecialPlatformStep)(byte)Mathf.Clamp(4 - (byte)mb.cluster_param[j].cluster_grade, 0, 3);

				mbs_param.SetClusterParam(
					(ClusterCategory)j,
					cluster_grade,
					cluster_status,
					step);
			}

			// マザーのクラスターが解放されていない場合はそもそも存在しない
			if(mbs_param.cluster_param[0].count_ == 0)
			{
				// Returning here leaves both lists empty, so the error dialog is shown and Connect
				// never runs.
				OnEndNetwork(false);
				return;
			}

			// The mother base goes in at index 0 of both lists before any FOB is appended.
			data_list_.Add(CreateItemDataList(mbs_param));
			mbs_list_.Add(mbs_param);

			StartCoroutine(
				Common.NetworkUserData.CMD_GET_MOTHER_BASE(
					new NetworkUserData.CMD_SYNC_SL_RESULT(
						GetFOBData), null));
		}
		else
		{
			OnEndNetwork(false);
		}
	}
	
	/// <summary>
	/// Handler for the mother-base request: on success it builds an MbsParam and item list for each
	/// SecurityParam entry with got set, then passes b to OnEndNetwork either way.
	/// </summary>
	private void GetFOBData(
		bool b)
	{
		if(b)
		{
			for (int i = 0; i < SecurityParam.Count(); ++i)
			{
				SecurityParamData	data = SecurityParam.Get(i);
				if(data.got == false)
				{
					continue;
				}

				MbsParam mbs_param = new MbsParam();
				mbs_param.m_placementParam	= ResourceController.CreateMbsPlacementParam();

				ushort	topo_type = (byte)data.cluster_param[0].cluster_grade;
				// FOB topology is the entry's topology_type plus cluster 0's grade minus one:
				// topology_type 2 with grade 3 gives 4.
				mbs_param.m_topologyType = (ushort)( (ushort)data.topology_type + topo_type - 1 );

				for (byte j = 0; j < 7; ++j)
				{
					ClusterGrade	cluster_grade = data.cluster_param[j].cluster_grade;
					ClusterBuildStatus	cluster_status = data.cluster_param[j].cluster_status;
					var step = (SpecialPlatformStep)(byte)Mathf.Clamp(4 - (byte)cluster_grade, 0, 3);
					
					mbs_param.SetClusterParam(
						(ClusterCategory)j,
						cluster_grade,
						cluster_status,
						step);

					
					int	total_sec_lv = 0;
					// Four platforms per cluster. l is cast to PlatformId to pick the placement
					// count, and l == 0 selects the special-platform limits while the others use
					// the common-platform ones.
					for(int l = 0; l < 4; ++l)
					{
						ClusterSecurityParam	sec_param = data.cluster_param[j].sec_param[l];
						MbSecurityParam	setting_param = new MbSecurityParam();
						setting_param.level_				= sec_param.security_rank;
						setting_param.is_no_kill_mode_		= sec_param.is_no_kill_mode;
						setting_param.soldier_rank_			= sec_param.soldier_rank;
						setting_param.equip_range_			= sec_param.soldier_equip_range;
						setting_param.equip_grade_			= sec_param.soldier_equip_grade;
						setting_param.antitheft_			= sec_param.antitheft;
						setting_param.camera_				= sec_param.camera;
						setting_param.decoy_				= sec_param.decoy;
						setting_param.ir_sensor_			= sec_param.ir_sensor;
						setting_param.mine_					= sec_param.mine;
						setting_param.soldier_				= sec_param.soldier;
						setting_param.uav_					= sec_param.uav;
						setting_param.area_[ 0]				= (byte)sec_param.caution_area_slot1;
						setting_param.area_[ 1]				= (byte)sec_param.caution_area_slot2;
						setting_param.area_[ 2]				= (byte)sec_param.caution_area_slot3;
						setting_param.area_[ 3]				= (byte)sec_param.caution_area_slot4;
						setting_param.area_[ 4]				= (byte)sec_param.caution_area_slot5;
						setting_param.area_[ 5]				= (byte)sec_param.caution_area_slot6;
						setting_param.area_[ 6]				= (byte)sec_param.caution_area_slot7;
						setting_param.area_[ 7]				= (byte)sec_param.caution_area_slot8;

						setting_param.area_count_			= SecurityParamLimit.GetSettableCautionAreaSlotCount();

						setting_param.placement_			= 0;
						switch ((PlatformId)(byte)l)
						{
						case PlatformId.PLATFORM_ID_SPECIAL:
							setting_param.placement_			= mbs_param.m_placementParam.GetSPCount();
							break;
						case PlatformId.PLATFORM_ID_COMMON1:
							setting_param.placement_			= mbs_param.m_placementParam.GetCommon1Count();
							break;
						case PlatformId.PLATFORM_ID_COMMON2:
							setting_param.placement_			= mbs_param.m_placementParam.GetCommon2Count();
							break;
						case PlatformId.PLATFORM_ID_COMMON3:
							setting_param.placement_			= mbs_param.m_placementParam.GetCommon3Count();
							break;
						}

						if(l == 0)
						{
							setting_param.antitheft_max_		= SecurityParamLimit.GetSecuritySpecialPlatformAntitheftCountLimit((ClusterCategory)(byte)j);
							setting_param.camera_max_			= SecurityParamLimit.GetSecuritySpecialPlatformCameraCountLimit();
							setting_param.decoy_max_			= SecurityParamLimit.GetSecuritySpecialPlatformDecoyCountLimit();
							setting_param.ir_sensor_max_		= SecurityParamLimit.GetSecuritySpecialPlatformIrSensorCountLimit();
							setting_param.mine_max_				= SecurityParamLimit.GetSecuritySpecialPlatformMineCountLimit();
							setting_param.soldier_max_			= SecurityParamLimit.GetSecuritySpecialPlatformSoldierCountLimit();
							setting_param.uav_max_				= SecurityParamLimit.GetSecuritySpecialPlatformUavCountLimit();
						}
						else
						{
							setting_param.antitheft_max_		= SecurityParamLimit.GetSecurityCommonPlatformAntitheftCountLimit((ClusterCategory)(byte)j);
							setting_param.camera_max_			= SecurityParamLimit.GetSecurityCommonPlatformCameraCountLimit();
							setting_param.decoy_max_			= SecurityParamLimit.GetSecurityCommonPlatformDecoyCountLimit();
							setting_param.ir_sensor_max_		= SecurityParamLimit.GetSecurityCommonPlatformIrSensorCountLimit();
							setting_param.mine_max_				= SecurityParamLimit.GetSecurityCommonPlatformMineCountLimit();
							setting_param.soldier_max_			= SecurityParamLimit.GetSecurityCommonPlatformSoldierCountLimit();
							setting_param.uav_max_				= SecurityParamLimit.GetSecurityCommonPlatformUavCountLimit();
						}
						
						// Added in platform order, so secyrity_param_[k] belongs to platform k;
						// CreateItemDataList, OnTapPlant and OnReflrect index it that way.
						mbs_param.cluster_param[j].secyrity_param_.Add(setting_param);
						total_sec_lv += setting_param.CalcLevel();

						System.GC.Collect();
					}

					TPP.MB.MotherBaseManager.SetupAfterRestoreFromSVars();

					// Assigns level_ again from security_rank for the four entries added above,
					// after SetupAfterRestoreFromSVars has run.
					for(int k = 0; k < 4; ++k)
					{
						mbs_param.cluster_param[j].secyrity_param_[k].level_ = data.cluster_param[j].sec_param[k].security_rank;
					}
					
				}

				// クラスターリストの生成
				data_list_.Add(CreateItemDataList(mbs_param));
				
				// MBS表示用情報の保持
				mbs_list_.Add(mbs_param);
			}
		}
		// Reached on both outcomes, so a failed request ends in OnEndNetwork(false) like the other
		// handlers.
		OnEndNetwork(b);
	}
	
	/**
	 * Connect
	 * 画面構築
	 * 通信成功後実行
	 */
	private IEnumerator Connect()
	{
		yield return null;

		// ベース切り替えボタンを有効化
		_BaseSwitchButton.SetLimit(mbs_list_.Count);

		StartCoroutine(Setup());
	}
	
	/**
	 * クラスター達にPlayデータを配分し、
	 * リストのデータ生成
	 */
	private List<BaseExListItemData> CreateItemDataList(MbsParam mbs_param)
	{
		// One item for each cluster with at least one platform, in ClusterCategory order, skipping
		// empty clusters. The level shown is platform 0's level_, or 0 when the cluster has no
		// security entries.
		List<BaseExListItemData> list_data = new List<BaseExListItemData>();
		// クラスター設置数
		for(byte j = 0; j < 7; ++j)
		{
			if(mbs_param.cluster_param[j].count_ == 0)
			{
				continue;
			}

			BaseExListItemData item;
			item	= new BaseExListItemData();
			item.data_ = PlantData.GetData((ClusterCategory)j);
			item.num_	= mbs_param.cluster_param[j].count_;
			if(mbs_param.cluster_param[j].secyrity_param_.Count != 0)
			{
				item.lv_ = mbs_param.cluster_param[j].secyrity_param_[0].level_;
			}
			else
			{
				item.lv_ = 0;
			}
			list_data.Add(item);
		}

		return list_data;
	}
	
	/// <summary>
	/// Shows the list for the current base, subscribes Test to selections and switches to base 0.
	/// After unloading unused assets it starts the fade and the entry transition.
	/// </summary>
	private IEnumerator Setup()
	{
	
		// 拠点名
		_BaseName.Key = base_name_list_[(int)base_id_];
		
		// 保有クラスタービューの初期化
		_List.Init(data_list_[(int)base_id_]);
		// Setup is started only from Connect, so this handler is added once per successful chain.
		_List.OnSelectEvent	+= Test;
		
		// マザーベースのMBSの初期設定
		SwitchMyBase(0);

		System.GC.Collect();
		yield return Resources.UnloadUnusedAssets();
		
		// ブラックフェードアウト開始
		Fade();
		
		if (_Transition)
		{
			_Transition.EntryAnimation();
		}
	}
	
	/**
	 * フェード
	 */
	private void Fade()
	{
		// iTween runs a value from 1 to 0 over 0.25 seconds. It calls OnUpdateFade by name with
		// each alpha and OnCompleteFade at the end, both on this gameObject.
		Hashtable hash = new Hashtable();
		hash["name"] = "MyBaseSceneFade";
		hash["from"] = 1f;
		hash["to"] = 0f;
		hash["time"] = 0.25f;
		hash["onupdate"] = "OnUpdateFade";
		hash["onupdatetarget"] = gameObject;
		hash["oncomplete"] = "OnCompleteFade";
		hash["oncompletetarget"] = gameObject;

		iTween.ValueTo(gameObject, hash);
	}

	/**
	 * フェードアップデート
	 */
	private void OnUpdateFade(float a)
	{
		Color color = _FadeObj.color;
		color.a = a;
		_FadeObj.color = color;
	}

	/**
	 * フェードコンプリート
	 */
	private void OnCompleteFade()
	{
		// Once the sprite is fully transparent it is disabled.
		_FadeObj.gameObject.SetActive(false);
	}

	/// <summary>
	/// index is the base's position in the lists: 0 is the mother base and 1 onward are FOBs. The
	/// total view and the security button are turned on only for non-mother bases.
	/// </summary>
	private void SwitchMyBase(int index)
	{
		base_id_	= (BaseId)(byte)index;
		
		// 拠点名
		_BaseName.Key = base_name_list_[(int)base_id_];
		
		// 保有クラスタービューの初期化
		_List.SetData(data_list_[(int)base_id_]);
		
		// トータルビュー表示管理
		_MbSecurity.ShowTotalView(base_id_ != BaseId.BASE_ID_MOTHER_BASE);
		
		// マザーベースのMBSの初期設定
		_MyBase.ShowMB(mbs_list_[(int)base_id_]);
		
		// 防衛レベル
		if((byte)base_id_ != 0)
		{
			SecurityParamData data = SecurityParam.Get((int)base_id_ - 1);
		}
		
		// スタッフモードの初期設定
		_MbStaff.Setup(ClusterCategory.CLUSTER_CATEGORY_COMMAND);

		_SecurityButton.SetOn( ((BaseId.BASE_ID_MOTHER_BASE != base_id_ ) ? true : false ) );

	}
	
	/**
	 * 防衛設定画面を開く
	 */
	private void OpenSecuritySetting()
	{
		// Clears any open plant view first, then opens the dialog for the current base and
		// selected cluster, along with the params of all bases.
		if(_PlantTouchManager.IsDraw())
		{
			_PlantTouchManager.Clear();
		}
		
		// 防衛設定を有効化
		_MbSecurity.OpenDialog(base_id_, cluster_, mbs_list_[(int)base_id_].cluster_param[(int)cluster_], mbs_list_);
	}
	
	/// <summary>
	/// Runs when a cluster is picked in the list. It records cluster_, moves the base view there
	/// and refreshes the total security, staff, resource and plant views. The mother base gets an
	/// empty MbSecurityParam for its total view.
	/// </summary>
	private void Test(BaseExListItem item)
	{
		cluster_	= item.GetClusterCategory();
		
		_MyBase.MoveCluster(item.GetClusterCategory());

		if((byte)base_id_ == 0)
		{
			_MbSecurity.SetTotalSecurityView(
				new MbSecurityParam(),
				this.cluster_);
		}
		else
		{
			_MbSecurity.SetTotalSecurityView(
				mbs_list_[(int)base_id_].cluster_param[(int)cluster_].GetViewTotalSecParam(),
				this.cluster_);
		}

		// スタッフの再配置
		_MbStaff.Setup(cluster_);
		
		// リソースの再作成
		_MbResource.Setup(base_id_, cluster_);

		// プラント防衛管理の更新
		_PlantTouchManager.Setup(base_id_, cluster_);
	}
	
	private MbSecurityParam OnTapPlant(
		BaseId base_id,
		int cluster,
		int plant)
	{
		// The mother base has no security settings, so it shows an empty one, as Test does.
		if((byte)base_id == 0)
		{
			return new MbSecurityParam();
		}
		// plant indexes the four per-platform entries added in GetFOBData, so it must be 0 to 3.
		MbSecurityParam result = mbs_list_[(int)base_id].cluster_param[cluster].secyrity_param_[plant];
		return result;
	}

	// 通信情報更新
	private void OnReflrect()
	{
		// Called by the security service after a change. FOB list i reads SecurityParam entry i -
		// 1, and the mother base at index 0 is skipped.
		for(int i = 0; i < data_list_.Count; ++i)
		{
			if(i == 0)
			{
				continue;
			}
			for(int j = 0; j < data_list_[i].Count; ++j)
			{
				// コピーがきかないので、本来はputとgetが必要
				BaseExListItemData data = data_list_[i][j];
				// The list skips clusters that have no platform, so the cluster index is the item's.
				int cluster = (int)data.data_.type_;
				// Only platform 0's rank is read, and it is copied to all four platforms below.
				data.lv_ = SecurityParam.Get(i - 1).cluster_param[cluster].sec_param[0].security_rank;
				// Assigned back so the list holds the updated level.
				data_list_[i][j] = data;
				
				for(int k = 0; k < 4; ++k)
				{
					mbs_list_[i].cluster_param[cluster].secyrity_param_[k].level_ = data.lv_;
				}
			}
		}
		
		// データの反映
		_List.SetDataOnly(data_list_[(int)base_id_]);
		
		// トータルビューの更新
		if((byte)base_id_ == 0)
		{
			_MbSecurity.SetTotalSecurityView(
				new MbSecurityParam(),
				this.cluster_);
		}
		else
		{
			_MbSecurity.SetTotalSecurityView(
				mbs_list_[(int)base_id_].cluster_param[(int)cluster_].GetViewTotalSecParam(),
				this.cluster_);
		}
	}
	
	private void OnEnable()
	{
		// Subscribed in OnEnable and removed in OnDisable, so the handler is attached only while
		// the component is active.
		_SecurityButton.OnClick += OpenSecuritySetting;
	}
	
	private void OnDisable ()
	{
		_SecurityButton.OnClick -= OpenSecuritySetting;
	}
}
