/*
 * Holds serializable defense settings for a platform or a cluster: soldier rank, equipment grade,
 * no-kill flag, current and maximum count for each device type, and focus-area slots. CalcLevel
 * copies the current counts into a SpecialPlatformParams and returns the value from
 * BaseFobController.CalcSecurityCost.
 */
using UnityEngine;

/// <summary>
/// 防衛の防衛クラス設定と設置数
/// </summary>
[System.Serializable]
public class MbSecurityParam
{
	/// <summary>キルモードかどうか</summary>
	public bool is_no_kill_mode_ = false;
	/// <summary>防衛兵士の防衛看守クラス</summary>
	public TPP.MB.StaffSectionRank soldier_rank_ = TPP.MB.StaffSectionRank.BLANK;
	/// <summary>防衛兵士の装備レベル</summary>
	public byte equip_grade_ = 0;
	/// <summary>防衛兵士の設置数</summary>
	public int soldier_ = 0;
	/// <summary>防衛兵士の最大設置数</summary>
	public int soldier_max_ = 0;
	/// <summary>防衛兵士の装備射程</summary>
	public TPP.MB.SecuritySoldierEquipRange equip_range_ = TPP.MB.SecuritySoldierEquipRange.SECURITY_SOLDIER_EQUIP_MIDDLE_RANGE;
	/// <summary>赤外線センサーの設置数</summary>
	public int ir_sensor_ = 0;
	/// <summary>赤外線センサーの最大設置数</summary>
	public int ir_sensor_max_ = 0;
	/// <summary>盗難防止ロックの設置数</summary>
	public int antitheft_ = 0;
	/// <summary>盗難防止ロックの最大設置数</summary>
	public int antitheft_max_ = 0;
	/// <summary>監視カメラの設置数</summary>
	public int camera_ = 0;
	/// <summary>監視カメラの最大設置数</summary>
	public int camera_max_ = 0;
	/// <summary>デコイの設置数</summary>
	public int decoy_ = 0;
	/// <summary>デコイの最大設置数</summary>
	public int decoy_max_ = 0;
	/// <summary>地雷の設置数</summary>
	public int mine_ = 0;
	/// <summary>地雷の最大設置数</summary>
	public int mine_max_ = 0;
	/// <summary>無人機の設置数</summary>
	public int uav_ = 0;
	/// <summary>無人機の最大設置数</summary>
	public int uav_max_ = 0;
	/// <summary>集中エリアの数</summary>
	public int area_count_ = 0;
	/// <summary>集中エリアの位置</summary>
	public int[] area_ = new int[8];
  /// <summary>防衛エリアのレベル</summary>
  public int placement_ = 0;
  /// <summary>設定レベル</summary>
  public int level_ = 0;

	/// <summary>
	/// 防衛レベルを算出
	/// </summary>
	public int CalcLevel()
	{
		TPP.MB.SpecialPlatformParams param;
    param = new TPP.MB.SpecialPlatformParams();
		// Each count is cast to byte. In the default unchecked context a value above 255 wraps, so
		// 300 becomes 44.
		param.m_mbmSecurityPlatformAntitheftCount		= (byte)antitheft_;
		param.m_mbmSecurityPlatformCameraCount			= (byte)camera_;
		// The caution area is always 0 here; area_ and area_count_ are not passed.
		param.m_mbmSecurityPlatformCautionAreaSvar		= 0;
		param.m_mbmSecurityPlatformDecoyCount			= (byte)decoy_;
	    param.m_mbmSecurityPlatformIrSensorCount		= (byte)ir_sensor_;
		param.m_mbmSecurityPlatformMineCount			= (byte)mine_;
		param.m_mbmSecurityPlatformSoldierCount			= (byte)soldier_;
		param.m_mbmSecurityPlatformUavCount				= (byte)uav_;

		// The result depends only on grade, the no-kill flag and the current counts. Maximums,
		// rank, range and placement do not affect it.
		return TPP.MB.BaseFobController.CalcSecurityCost(equip_grade_, is_no_kill_mode_, param);
	}
}
