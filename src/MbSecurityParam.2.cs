/*
 * Holds one platform's security settings. These are counts for soldiers, IR sensors, decoys,
 * mines, anti-theft devices, cameras, UAVs and placements, along with caution areas, equipment
 * grade and range, soldier rank and kill mode. Each count has a matching limit field. Add sums
 * another instance into this one field by field, so a cluster total can be built from its
 * platforms. SetMaxCount fills the limits from BaseFobController, and Calc derives level_ from the
 * current counts and areas.
 */
using UnityEngine;

// 警備情報
public class MbSecurityParam
{
	public TPP.MB.NewArea area_ = new TPP.MB.NewArea();

	/// <summary>
	/// soldier_real follows soldier_ through these two setters only; direct writes to soldier_ and
	/// Clear leave it unchanged.
	/// </summary>
	public void SetSoldier( int _i ) { soldier_ = _i; soldier_real = _i; }
	public void AddSoldier( int _i ) { soldier_ += _i; soldier_real += _i; }

	/// <summary>
	/// Zeroes every count, level_ and every limit, and clears area_; equip_grade_, equip_range_,
	/// soldier_rank_, is_no_kill_mode_ and soldier_real keep their values.
	/// </summary>
	public void Clear()
	{
		soldier_ = 0;
		ir_sensor_ = 0;
		decoy_ = 0;
		mine_ = 0;
		area_.Clear();
		antitheft_ = 0;
		camera_ = 0;
		uav_ = 0;
		placement_ = 0;
		level_ = 0;

		soldier_max_ = 0;
		ir_sensor_max_ = 0;
		decoy_max_ = 0;
		mine_max_ = 0;
		antitheft_max_ = 0;
		camera_max_ = 0;
		uav_max_ = 0;
		placement_max_ = 0;
	}

	/// <summary>
	/// 合算
	/// </summary>
	/// <param name="sdef"></param>
	public void Add(MbSecurityParam  sdef)
	{
		// A null source leaves this instance unchanged.
		if (sdef == null)
		{
			return;
		}

		// Counts, level_ and limits are summed, so adding platforms with levels 2 and 3 yields 5;
		// soldier_real and the equip, rank and kill-mode fields are not touched.
		this.soldier_ += sdef.soldier_;
		this.ir_sensor_ += sdef.ir_sensor_;
		this.decoy_ += sdef.decoy_;
		this.mine_ += sdef.mine_;
		this.area_.Add( sdef.area_ );
		this.antitheft_+= sdef.antitheft_;
		this.camera_+= sdef.camera_;
		this.uav_+= sdef.uav_;
		this.placement_ += sdef.placement_;
		this.level_+= sdef.level_;

		this.soldier_max_ += sdef.soldier_max_;
		this.ir_sensor_max_ += sdef.ir_sensor_max_;
		this.decoy_max_ += sdef.decoy_max_;
		this.mine_max_ += sdef.mine_max_;
		this.antitheft_max_ += sdef.antitheft_max_;
		this.camera_max_ += sdef.camera_max_;
		this.uav_max_ += sdef.uav_max_;
		this.placement_max_ += sdef.placement_max_;
	}

	//ローカル兵士数
	public int soldier_
	{
		set; get;
	}

	public int soldier_real
	{
		set; get;
	}

	public int ir_sensor_
	{
		set; get;
	}

	public int decoy_
	{
		set; get;
	}

	public int mine_
	{
		set; get;
	}

	 public int antitheft_
	{
		set; get;
	}
	public int camera_
	{
		set; get;
	}
	public int uav_
	{
		set; get;
	}

	public int placement_
	{
		set; get;
	}

	public int level_
	{
		set; get;
	}

	public byte equip_grade_
	{
		set; get;
	}

	public TPP.MB.SecuritySoldierEquipRange equip_range_
	{
		set; get;
	}

	public TPP.MB.StaffSectionRank soldier_rank_
	{
		set; get;
	}

	public bool is_no_kill_mode_
	{
		set; get;
	}

	public int soldier_max_
	{
		set; get;
	}

	public int ir_sensor_max_
	{
		set; get;
	}

	public int decoy_max_
	{
		set; get;
	}

	public int mine_max_
	{
		set; get;
	}

	public int antitheft_max_
	{
		set; get;
	}
	public int camera_max_
	{
		set; get;
	}
	public int uav_max_
	{
		set; get;
	}

	public int placement_max_
	{
		set; get;
	}

	public void SetMaxCount()
	{
		// Every limit is requested with false; SecuritySimpleSetting passes true for its first
		// previewed platform instead.
		this.soldier_max_ = TPP.MB.BaseFobController.GetSecurityPlatformSoldierCountLimit( false );
		this.ir_sensor_max_ = TPP.MB.BaseFobController.GetSecurityPlatformIrSensorCountLimit( false );
		this.decoy_max_ = TPP.MB.BaseFobController.GetSecurityPlatformDecoyCountLimit( false );
		this.mine_max_ = TPP.MB.BaseFobController.GetSecurityPlatformMineCountLimit( false );
		this.antitheft_max_ = TPP.MB.BaseFobController.GetSecurityPlatformAntitheftCountLimit( false );
		this.camera_max_ = TPP.MB.BaseFobController.GetSecurityPlatformCameraCountLimit( false );
		this.uav_max_ = TPP.MB.BaseFobController.GetSecurityPlatformUavCountLimit( false );
		this.placement_max_ = TPP.MB.BaseFobController.GetSecurityPlatformPlacementCountLimit( false );
	}

	public void Calc()
	{
		// Only equip grade, soldiers, IR sensors, decoys, mines and the caution-area result feed
		// the level; cameras, anti-theft, UAVs and placements do not affect it.
		this.level_ = TPP.MB.BaseFobController.CalcSecurityLevel( equip_grade_, soldier_, ir_sensor_, decoy_, mine_, area_.CalcImportantCautionArea() );
	}
}
