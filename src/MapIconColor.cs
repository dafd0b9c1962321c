/*
 * Holds the fixed colors that match the icon color values sent by the server, an extension that
 * turns those values into colors, and the string keys for icon kinds. The colors are mutable
 * static fields, while the keys are compile-time constants.
 */
using UnityEngine;

/// <summary>
/// サーバーから固定値で送られるアイコンカラーに対応させるために固定値
/// </summary>
public class MapIconColor {
		/// <summary>
		/// A three-argument Color leaves alpha at 1.
		/// </summary>
		public static Color PLAYER_COLOR			= new Color(0.9f, 1.0f, 1.0f);
    public static Color FRIEND_COLOR			= new Color(0.4f, 0.9f, 0.8f);
    /// <summary>
    /// The _a variants reuse a base hue with a low alpha, for translucent fills.
    /// </summary>
    public static Color FRIEND_COLOR_a			= new Color(0.4f, 0.9f, 0.8f, 0.2f);
    /// <summary>
    /// Color is a struct, so this copies PLAYER_COLOR's value during type initialization; a later
    /// assignment to PLAYER_COLOR does not change it.
    /// </summary>
    public static Color NEUTRAL_COLOR			= PLAYER_COLOR;
    public static Color SLEEP_COLOR				= new Color(0.7f, 1.0f, 1.0f);
    public static Color ENEMY_COLOR				= new Color(1.0f, 0.4f, 0.3f);
		public static Color ENEMY_COLOR_a			= new Color(1.0f, 0.4f, 0.3f, 0.125f);
		public static Color ENEMY_COLOR_a2			= new Color(1.0f, 0.4f, 0.3f, 0.2f);
		/// <summary>
		/// Color32 bytes are divided by 255 on conversion, so 232 becomes about 0.91.
		/// </summary>
		public static Color TARGET_COLOR				= new Color32(232, 220, 178, 255);
    public static Color IMPORTANT_COLOR			= new Color(1.0f, 0.7f, 0.0f, 255.0f);
		public static Color IMPORTANT_QUEST_COLOR			= new Color(0.4f, 0.85f, 0.8f, 255.0f);
		/// <summary>
		/// Alpha 128 gives about 0.5, so all three danger levels are half transparent. Green and
		/// blue fall from low to high, making each step redder.
		/// </summary>
		public static Color DANGER_L_COLOR		= new Color32(255, 230, 230, 128);
    public static Color DANGER_M_COLOR		= new Color32(255, 150, 150, 128);
    public static Color DANGER_H_COLOR		= new Color32(255, 90, 90, 128);
    public static Color NEUTRAL_COLOR_a = new Color(0.9f, 1.0f, 1.0f, 0.3f);
	public static Color MB_PRACTICE_COLOR = new Color(0.42f, 0.62f, 1.0f);
}

public static class mgappIconColorEXT
{
	/// <summary>
	/// Maps each server color value to its Color. FRIEND_COLOR_a returns the opaque friend color,
	/// not FRIEND_COLOR_a. Any value without a case falls back to NEUTRAL_COLOR.
	/// </summary>
	public static Color ToColor(this mgappIconColor c)
	{
		switch(c)
		{
		case mgappIconColor.PLAYER_COLOR:			return MapIconColor.PLAYER_COLOR;
		case mgappIconColor.FRIEND_COLOR:
		case mgappIconColor.FRIEND_COLOR_a:			return MapIconColor.FRIEND_COLOR;
    case mgappIconColor.NEUTRAL_COLOR:			return MapIconColor.NEUTRAL_COLOR;
    case mgappIconColor.SLEEP_COLOR:			return MapIconColor.SLEEP_COLOR;
		case mgappIconColor.ENEMY_COLOR:			return MapIconColor.ENEMY_COLOR;
		case mgappIconColor.TARGET_COLOR:			return MapIconColor.TARGET_COLOR;
		case mgappIconColor.IMPORTANT_COLOR:		return MapIconColor.IMPORTANT_COLOR;
		case mgappIconColor.DANGER_L_COLOR:			return MapIconColor.DANGER_L_COLOR;
		case mgappIconColor.DANGER_M_COLOR:			return MapIconColor.DANGER_M_COLOR;
		case mgappIconColor.DANGER_H_COLOR:			return MapIconColor.DANGER_H_COLOR;
		case mgappIconColor.ENEMY_COLOR_a:			return MapIconColor.ENEMY_COLOR_a;
		case mgappIconColor.IMPORTANT_QUEST_COLOR:	return MapIconColor.IMPORTANT_QUEST_COLOR;
		case mgappIconColor.ENEMY_COLOR_a2:			return MapIconColor.ENEMY_COLOR_a2;
		default: return MapIconColor.NEUTRAL_COLOR;
		}
	}
}

/// <summary>
/// Constant strings naming each icon kind. IntelligenceCirclManager, for one, builds spawned circle
/// names from inteli_circle_name plus a colon and an index.
/// </summary>
public class IconKeyName{

	public const string hostage_name		= "marker_hostage";					// 人質アイコン
	public const string heli_name		= "marker_info_heli";				// アサルト(味方)アイコン
  public const string ene_heli_name	= "marker_info_heli_battle";		// アサルト(敵)アイコン
	public const string marker_name		= "marker_info_my_marker";			// ミッションスタート地点のアイコン
	public const string lastknown_name	= "marker_info_lost_position";		// 発見ロガアイコン
	public const string target_name		= "marker_info_mission_target";		// ターゲットアイコン
	public const string target_area_name	= "marker_info_mission_targetArea";	// ターゲットエリアアイコン
	public const string camera_name		= "marker_info_Surveillance_camera";// 監視カメラアイコン
	public const string gun_camera_name	= "marker_gun_camera";				// 対地用セントリーガンカメラアイコン
	public const string weapon_name		= "marker_info_item";				// 対地用セントリーガンのベイトと武器
	public const string lastdead_name	= "marker_info_lastdeadpoint";		// 落下地点(ランダム要素あり)
	public const string rendezvous_name	= "marker_info_LZ";					// 回収地点
    public const string snipe_point_name   = "marker_snipe_point_candidate"; //スナイプスタート地点
  public const string rv_danger_high  = "marker_info_LZ_danger_high"; //LZ危険度高
  public const string rv_danger_middle  = "marker_info_LZ_danger_middle"; //LZ危険度中
  public const string rv_danger_low  = "marker_info_LZ_condi"; //LZ危険度低
  /// <summary>
  /// special_name and unknown_name hold the same string, so the two can't be told apart by value.
  /// </summary>
  public const string special_name		= "marker_info_unknown";			// 調査対象(未発見品)
  public const string cbox_name = "marker_supply";
  public const string decoy_name = "marker_wep_decoy";
  public const string walkergear_name = "marker_walker_gear";
  public const string collection_name = "marker_keyitem";
  public const string sahelan_name = "marker_ene_saherantorpsch";
  public const string uav_name = "marker_UAV";
  public const string crack_name = "marker_crack";
  public const string intelli_file_name = "marker_information";
  public const string capture_cage_name = "marker_wep_capture_cage";
  public const string supply_point_neme = "marker_supply_point";
  public const string buddy_drop_neme    = "marker_buddy_drop";
  public const string attack_point_neme = "marker_attack_point";
  public const string vehicle_drop_name = "marker_vehicle_drop";
  public const string inteli_circle_name = "marker_info_enemyArea";
	public const string worm_hole_name													= "marker_wormhole";
	public const string fob_practice_name = "mb_fob_practice";
	public const string mine_name = "marker_area_mine";
	// プレイヤータイプが増えたことで、アイコンが指定できなかった場合に使用するアイコン
	public const string unknown_name = "marker_info_unknown";

	public const string d_horse_name = "marker_d-horse";

	///  ---- radar cooperation ----------------

	public const string player_name					= "marker_info_player";			// プレイヤーアイコン
	public const string enemy_name					= "marker_info_enemy";			// 敵兵
	// プレーヤー、敵兵、人質以外の車関連
	public const string vehicle_name				= "marker_info_vehicle_4wd";// 車

	/// <summary>
	/// From here on the keys are short uppercase words rather than "marker_" names.
	/// </summary>
	public const string emplacement_name 			= "EMPLACEMENT";// 敵兵エムプレイスメント
	public const string animal_name 				= "ANIMAL";		// レーダーアニマル
	public const string buddy_name 					= "BUDDY";		// バディ
	public const string build_name					= "BUILD";		// 建物
	public const string common_name					= "COMMON";		// 一般人
	public const string collection_system_name		= "COLLECTION_SYSTEM";	// コレクションシステム
	public const string quast_area_name				= "QUEST";				// クエストエレア
	public const string enemy_route_name			= "ENEMY_ROUTE";		// 敵兵ルート警備アイコン
	public const string pickble_name                = "PIKABLE";       // ピカブル用マーカー
	public const string debug_name					= "DEBUG"; 		// デバッグ用
	public const string non_name			    = "NON"; // 痕跡
}
