/*
 * Moves security settings between the editable MbSecurityParam copies in mbs_list and the game's
 * stored per-base security data. Set* methods write an edited param, or a cluster total, to one
 * platform or fan it out over all four platforms, every FOB, or every FOB and cluster. After
 * writing, they reload the affected bases and clusters through ResetTotalSecurity. That reload
 * brings back what the store actually kept and rebuilds the totals. SetSimpleParam separately
 * scales a param to a SimpleSecurityType level, using its limits. mbs_list must be assigned before
 * any method that reads it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReflectSecurity 
{
	/// <summary>
	/// Top grade used when SetSimpleParam scales equipment grade by level.
	/// </summary>
	const int EQUIP_GRADE_MAX = 7;

	public List<MbsParam> mbs_list
	{
		get;
		set;
	}

	/// <summary>
	/// mbs_list is indexed by the raw base id byte and then by cluster. is_total picks the
	/// cluster's total param and ignores pf_index.
	/// </summary>
	MbSecurityParam GetMbSecurityParam( TPP.MB.BaseId base_id, TPP.MB.ClusterCategory cluster, int pf_index, bool is_total  )
	{
		if( is_total )
		{
			return mbs_list[ (byte)base_id ].cluster_param[ (byte)cluster ].secyrity_total_param_;
		}

		return mbs_list[ (byte)base_id ].cluster_param[ (byte)cluster ].secyrity_param_[ pf_index ];
	}

	public void SetSimpleParam(TPP.MB.BaseId base_id, TPP.MB.ClusterCategory cluster, SimpleSecurityType type )
	{
		// Covers four platform slots; an index beyond what the cluster has is not filtered here.
		for( int pf_index = 0; pf_index < 4; ++pf_index )
		{
			MbSecurityParam param = GetMbSecurityParam(base_id, cluster, pf_index, false);
			SetSimpleParam( param, type );
		}
	}

	public void SetSimpleParam( MbSecurityParam mb_sec_param, SimpleSecurityType type )
	{
		// The rank is the fraction type/HIGH of the commission rank value, floored and capped one
		// below it. At type 0 this gives 0; at HIGH, floor(R) equals R and is capped to R-1.
		mb_sec_param.soldier_rank_ = (TPP.MB.StaffSectionRank)(byte)Mathf.Min(Mathf.FloorToInt((float)(TPP.MB.StaffSectionRank.STAFF_SECTION_RANK_WITH_COMMISSION ) * (float)type / (float)SimpleSecurityType.HIGH), (byte)TPP.MB.StaffSectionRank.STAFF_SECTION_RANK_WITH_COMMISSION - 1);
		// At HIGH, floor(7)-1 gives grade 6. At type 0, -1 is raised to 0.
		mb_sec_param.equip_grade_ = (byte)Mathf.Max(Mathf.FloorToInt((float)EQUIP_GRADE_MAX * (float)type / (float)SimpleSecurityType.HIGH) - 1, 0 );

		// Each count is its limit scaled by type/HIGH and floored. For a type at half of HIGH, a
		// soldier limit of 9 gives 4. Limits must be filled first, or every count becomes 0.
		// placement_ is not set here.
		mb_sec_param.soldier_ = Mathf.FloorToInt((float)mb_sec_param.soldier_max_ * (float)type / (float)SimpleSecurityType.HIGH);
		mb_sec_param.ir_sensor_ = Mathf.FloorToInt((float)mb_sec_param.ir_sensor_max_ * (float)type / (float)SimpleSecurityType.HIGH);
		mb_sec_param.antitheft_ = Mathf.FloorToInt((float)mb_sec_param.antitheft_max_ * (float)type / (float)SimpleSecurityType.HIGH);
		mb_sec_param.camera_ = Mathf.FloorToInt((float)mb_sec_param.camera_max_ * (float)type / (float)SimpleSecurityType.HIGH);
		mb_sec_param.decoy_ = Mathf.FloorToInt((float)mb_sec_param.decoy_max_ * (float)type / (float)SimpleSecurityType.HIGH);
		mb_sec_param.mine_ = Mathf.FloorToInt((float)mb_sec_param.mine_max_ * (float)type / (float)SimpleSecurityType.HIGH);
		mb_sec_param.uav_ = Mathf.FloorToInt((float)mb_sec_param.uav_max_ * (float)type / (float)SimpleSecurityType.HIGH);
	}

	/// <summary>
	/// Reloads one platform's editable copy from the stored data, including all eight caution-area
	/// slots. SecurityParam.Get takes the base id minus one, while mbs_list takes the id itself.
	/// Invalid platforms are skipped.
	/// </summary>
	public void ResetSecurity( TPP.MB.BaseId base_id, TPP.MB.ClusterCategory cluster, int pf_index )
	{
		if( !CheckPlatform( base_id, cluster, pf_index ) )
		{
			return;
		}

		TPP.MB.Unity.SecurityParamData security_param_data = TPP.MB.Unity.SecurityParam.Get( (byte)base_id - 1 );
		TPP.MB.Unity.ClusterParam cluster_param = security_param_data.cluster_param[ (byte)cluster ];
		TPP.MB.Unity.ClusterSecurityParam security_param = cluster_param.sec_param[ pf_index ];
		MbSecurityParam mb_sec_param = GetMbSecurityParam( base_id, cluster, pf_index, false );
		
		mb_sec_param.is_no_kill_mode_ = security_param.is_no_kill_mode;
		mb_sec_param.soldier_rank_ = security_param.soldier_rank;
		mb_sec_param.equip_grade_ = security_param.soldier_equip_grade;
		mb_sec_param.equip_range_ = security_param.soldier_equip_range;
		mb_sec_param.soldier_ = security_param.soldier;
		mb_sec_param.ir_sensor_ = security_param.ir_sensor;
		mb_sec_param.antitheft_ = security_param.antitheft;
		mb_sec_param.camera_ = security_param.camera;
		mb_sec_param.decoy_ = security_param.decoy;
		mb_sec_param.mine_ = security_param.mine;
		mb_sec_param.uav_ = security_param.uav;
		mb_sec_param.area_[0] = (byte)security_param.caution_area_slot1;
		mb_sec_param.area_[1] = (byte)security_param.caution_area_slot2;
		mb_sec_param.area_[2] = (byte)security_param.caution_area_slot3;
		mb_sec_param.area_[3] = (byte)security_param.caution_area_slot4;
		mb_sec_param.area_[4] = (byte)security_param.caution_area_slot5;
		mb_sec_param.area_[5] = (byte)security_param.caution_area_slot6;
		mb_sec_param.area_[6] = (byte)security_param.caution_area_slot7;
		mb_sec_param.area_[7] = (byte)security_param.caution_area_slot8;
	}

	/// <summary>
	/// Reloads all four platforms, then rebuilds the cluster's total and view-total params. A base
	/// id at or past the end of mbs_list skips only the rebuild.
	/// </summary>
	public void ResetTotalSecurity( TPP.MB.BaseId base_id, TPP.MB.ClusterCategory cluster )
	{
		for( int pf_index = 0; pf_index < 4; ++pf_index )
		{
			ResetSecurity( base_id, cluster, pf_index );
		}

		if( mbs_list.Count <= (byte)base_id )
		{
			return;
		}
		MbsClusterParam cluster_param = mbs_list[ (byte)base_id ].cluster_param[ (byte)cluster ];
		cluster_param.GetTotalSecParam();
		cluster_param.GetViewTotalSecParam();
	}

	/// <summary>
	/// is_total writes the cluster total to all four platforms, and is_simple writes each
	/// platform's own copy. Otherwise only pf_index is written. The cluster is then reloaded so the
	/// copies match the store.
	/// </summary>
	public void SetPlatformSecurity(TPP.MB.BaseId base_id, TPP.MB.ClusterCategory cluster, int pf_index, bool is_total, bool is_simple )
	{
		// 陣営合計警備シリーズ設定
		if( is_total )
		{
			SetPlatformTotalSecurity( base_id, cluster );
		}
		// 鎮圧警備シリーズ設定
		else if( is_simple )
		{
			for( int pf = 0; pf < 4; ++pf )
			{
				SetPlatformOneSecurity( base_id, cluster, pf );
			}
		}
		// 個別警備シリーズ設定
		else
		{
			SetPlatformOneSecurity( base_id, cluster, pf_index );
		}
		ResetTotalSecurity( base_id, cluster );
	}

	/// <summary>
	/// Same choice as SetPlatformSecurity, but the source base's values are written to the same
	/// cluster of every FOB. Each FOB is reloaded afterwards.
	/// </summary>
	public void SetALLFOBPlatformSecurity(TPP.MB.BaseId base_id, TPP.MB.ClusterCategory cluster, int pf_index, bool is_total, bool is_simple )
	{
		// 陣営合計警備シリーズ設定
		if( is_total )
		{
			SetALLFOBPlatformTotalSecurity( base_id, cluster );
		}
		// 鎮圧警備シリーズ設定
		else if( is_simple )
		{
			for( int pf = 0; pf < 4; ++pf )
			{
				SetALLFOBPlatformOneSecurity( base_id, cluster, pf );
			}
		}
		// 個別警備シリーズ設定
		else
		{
			SetALLFOBPlatformOneSecurity( base_id, cluster, pf_index );
		}
		for( TPP.MB.BaseId b_id = TPP.MB.BaseId.BASE_ID_FOB1; b_id < TPP.MB.BaseId.BASE_ID_FOB_MAX; ++b_id )
		{
			ResetTotalSecurity( b_id, cluster );
		}
	}

	/// <summary>
	/// Writes across every FOB and every cluster, then reloads all of them; the two loops reload
	/// each base and cluster pair once.
	/// </summary>
	public void SetAllSecurity(TPP.MB.BaseId base_id, TPP.MB.ClusterCategory cluster, int pf_index, bool is_total, bool is_simple )
	{
		// 追従エリア以外の全勢力全PFへの変更
		if( is_total )
		{
			SetALLTotalSecurity( base_id, cluster );
		}
		else
		{
			SetAllOneSecurity( base_id, cluster, pf_index, is_simple );
		}
		for( TPP.MB.BaseId b_id = TPP.MB.BaseId.BASE_ID_FOB1; b_id < TPP.MB.BaseId.BASE_ID_FOB_MAX; ++b_id )
		{
			for( TPP.MB.ClusterCategory c_cate = TPP.MB.ClusterCategory.CLUSTER_CATEGORY_COMMAND; c_cate < TPP.MB.ClusterCategory.CLUSTER_CATEGORY_MAX; ++c_cate )
			{
				ResetTotalSecurity( b_id, c_cate );
			}
		}
	}

	void SetPlatformOneSecurity(TPP.MB.BaseId base_id, TPP.MB.ClusterCategory cluster, int pf_index )
	{
		MbSecurityParam mb_sec_param = GetMbSecurityParam( base_id, cluster, pf_index, false );
		SetPlatformOneSecurity( mb_sec_param, base_id, cluster, pf_index );
	}

	/// <summary>
	/// Counts are cast to byte, so only values 0 to 255 pass unchanged. Caution areas are cast from
	/// the byte slots to ImportantCautionArea. placement_ and level_ are not written.
	/// </summary>
	void SetPlatformOneSecurity( MbSecurityParam mb_sec_param, TPP.MB.BaseId base_id, TPP.MB.ClusterCategory cluster, int pf_index )
	{
		if( !CheckPlatform( base_id, cluster, pf_index ) )
		{
			return;
		}

		TPP.MB.Unity.SecurityParamData security_param_data = TPP.MB.Unity.SecurityParam.Get( (byte)base_id - 1 );
		TPP.MB.Unity.ClusterParam cluster_param = security_param_data.cluster_param[ (byte)cluster ];
		TPP.MB.Unity.ClusterSecurityParam security_param = cluster_param.sec_param[ pf_index ];
		
		security_param.is_no_kill_mode = mb_sec_param.is_no_kill_mode_;
		security_param.soldier_rank = mb_sec_param.soldier_rank_;
		security_param.soldier_equip_grade = mb_sec_param.equip_grade_;
		security_param.soldier_equip_range = mb_sec_param.equip_range_;
		security_param.soldier = (byte)mb_sec_param.soldier_;
		security_param.ir_sensor = (byte)mb_sec_param.ir_sensor_;
		security_param.antitheft = (byte)mb_sec_param.antitheft_;
		security_param.camera = (byte)mb_sec_param.camera_;
		security_param.decoy = (byte)mb_sec_param.decoy_;
		security_param.mine = (byte)mb_sec_param.mine_;
		security_param.uav = (byte)mb_sec_param.uav_;
		security_param.caution_area_slot1 = (TPP.MB.ImportantCautionArea)mb_sec_param.area_[0];
		security_param.caution_area_slot2 = (TPP.MB.ImportantCautionArea)mb_sec_param.area_[1];
		security_param.caution_area_slot3 = (TPP.MB.ImportantCautionArea)mb_sec_param.area_[2];
		security_param.caution_area_slot4 = (TPP.MB.ImportantCautionArea)mb_sec_param.area_[3];
		security_param.caution_area_slot5 = (TPP.MB.ImportantCautionArea)mb_sec_param.area_[4];
		security_param.caution_area_slot6 = (TPP.MB.ImportantCautionArea)mb_sec_param.area_[5];
		security_param.caution_area_slot7 = (TPP.MB.ImportantCautionArea)mb_sec_param.area_[6];
		security_param.caution_area_slot8 = (TPP.MB.ImportantCautionArea)mb_sec_param.area_[7];
	}

	void SetPlatformTotalSecurity(TPP.MB.BaseId base_id, TPP.MB.ClusterCategory cluster )
	{
		// One total param is the source for all four platforms, so every platform gets identical
		// values.
		MbSecurityParam mb_sec_param = GetMbSecurityParam( base_id, cluster, 0, true );

		for( int pf_index = 0; pf_index < 4; ++pf_index )
		{
			SetPlatformOneSecurity(mb_sec_param, base_id, cluster, pf_index );
		}
	}

	void SetALLFOBPlatformOneSecurity(TPP.MB.BaseId base_id, TPP.MB.ClusterCategory cluster, int pf_index )
	{
		// The source comes from the given base; the FOB loop writes to every FOB, and
		// CheckPlatform skips those not open.
		MbSecurityParam mb_sec_param = GetMbSecurityParam( base_id, cluster, pf_index, false );

		for( TPP.MB.BaseId b_id = TPP.MB.BaseId.BASE_ID_FOB1; b_id < TPP.MB.BaseId.BASE_ID_FOB_MAX; ++b_id )
		{
			SetPlatformOneSecurity(mb_sec_param, b_id, cluster, pf_index );
		}
	}

	void SetALLFOBPlatformTotalSecurity(TPP.MB.BaseId base_id, TPP.MB.ClusterCategory cluster )
	{
		MbSecurityParam mb_sec_param = GetMbSecurityParam( base_id, cluster, 0, true );

		for( TPP.MB.BaseId b_id = TPP.MB.BaseId.BASE_ID_FOB1; b_id < TPP.MB.BaseId.BASE_ID_FOB_MAX; ++b_id )
		{
			for( int pf_index = 0; pf_index < 4; ++pf_index )
			{
				SetPlatformOneSecurity(mb_sec_param, b_id, cluster, pf_index );
			}
		}
	}

	/// <summary>
	/// With is_simple, each platform index copies its own source param to that index in every FOB
	/// and cluster. Without it, only pf_index is copied.
	/// </summary>
	void SetAllOneSecurity(TPP.MB.BaseId base_id, TPP.MB.ClusterCategory cluster, int pf_index, bool is_simple )
	{
		if( is_simple )
		{
			for( int pf = 0; pf < 4; ++pf )
			{
				MbSecurityParam mb_sec_param = GetMbSecurityParam( base_id, cluster, pf, false );

				for( TPP.MB.BaseId b_id = TPP.MB.BaseId.BASE_ID_FOB1; b_id < TPP.MB.BaseId.BASE_ID_FOB_MAX; ++b_id )
				{
					for( TPP.MB.ClusterCategory c_cate = TPP.MB.ClusterCategory.CLUSTER_CATEGORY_COMMAND; c_cate < TPP.MB.ClusterCategory.CLUSTER_CATEGORY_MAX; ++c_cate )
					{
						SetPlatformOneSecurity(mb_sec_param, b_id, c_cate, pf );
					}
				}
			}
		}
		else
		{
			MbSecurityParam mb_sec_param = GetMbSecurityParam( base_id, cluster, pf_index, false );

			for( TPP.MB.BaseId b_id = TPP.MB.BaseId.BASE_ID_FOB1; b_id < TPP.MB.BaseId.BASE_ID_FOB_MAX; ++b_id )
			{
				for( TPP.MB.ClusterCategory c_cate = TPP.MB.ClusterCategory.CLUSTER_CATEGORY_COMMAND; c_cate < TPP.MB.ClusterCategory.CLUSTER_CATEGORY_MAX; ++c_cate )
				{
					SetPlatformOneSecurity(mb_sec_param, b_id, c_cate, pf_index );
				}
			}
		}
	}

	/// <summary>
	/// The total of one base and cluster becomes the value of every platform of every cluster on
	/// every FOB.
	/// </summary>
	void SetALLTotalSecurity(TPP.MB.BaseId base_id, TPP.MB.ClusterCategory cluster )
	{
		MbSecurityParam mb_sec_param = GetMbSecurityParam( base_id, cluster, 0, true );

		for( TPP.MB.BaseId b_id = TPP.MB.BaseId.BASE_ID_FOB1; b_id < TPP.MB.BaseId.BASE_ID_FOB_MAX; ++b_id )
		{
			for( TPP.MB.ClusterCategory c_cate = TPP.MB.ClusterCategory.CLUSTER_CATEGORY_COMMAND; c_cate < TPP.MB.ClusterCategory.CLUSTER_CATEGORY_MAX; ++c_cate )
			{
				for( int pf_index = 0; pf_index < 4; ++pf_index )
				{
					SetPlatformOneSecurity(mb_sec_param, b_id, c_cate, pf_index );
				}
			}
		}
	}

	 // 有効性チェック
	bool CheckPlatform(TPP.MB.BaseId base_id, TPP.MB.ClusterCategory cluster, int pf_index )
	{
		if( (byte)TPP.MB.BaseId.BASE_ID_NONE == (byte)base_id )
		{
			return false;
		}

		// 開放してるか？
		TPP.MB.Unity.SecurityParamData security_param_data = TPP.MB.Unity.SecurityParam.Get( (byte)base_id - 1 );
		if( null == security_param_data || !security_param_data.got )
		{
			return false;
		}
		// 万が一最大PF数以上の設定をしてたら
		if( pf_index >= mbs_list[ (byte)base_id ].cluster_param[ (byte)cluster ].count_ )
		{
			return false;
		}

		return true;
	}
}
