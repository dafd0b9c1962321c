/// <summary>
/// Assigns every enemy, hostage, character and friendly-unit marker key an explicit integer,
/// running without gaps from 0 for the generic enemy marker to 36 for the decoy. Because each value
/// is written out, members can be reordered in the source without changing their numbers. Any code
/// that compares or casts these integers, however, depends on each written value.
/// </summary>
public enum EnemyIconKeyName
{
 	marker_info_enemy  			= 0,
	marker_ene_soviet  			= 1,
	marker_ene_cfa     			= 2,
	marker_ene_coyote  			= 3,
	marker_ene_zrs     			= 4,
	marker_ene_xof     			= 5,
	marker_ene_dd      			= 6,
	marker_ene_boys    			= 7,
	marker_ene_puppet  			= 8,
	marker_ene_wandering_puppet = 9,
	marker_ene_mb      			= 10,
	marker_ene_translator 		= 11,
	marker_ene_tailing_trgt 	= 12,
	marker_hostage				= 13,
	marker_staff_hostage		= 14,
	marker_hostage_hamid		= 15,
	marker_hostage_boys			= 16,
	marker_chara_miller			= 17,
	marker_chara_codetalker		= 18,
	marker_chara_ocelot			= 19,
	marker_chara_quiet			= 20,
	marker_chara_huey			= 21,
	marker_chara_eli			= 22,
	marker_chara_paz			= 23,
	marker_chara_skullface		= 24,
	marker_chara_shabani		= 25,
	marker_friend_fob			= 26,
	marker_ene_skulls			= 27,
	marker_chara_whitemanba		= 28,
	marker_ene_wp_supplier		= 29,
	marker_ene_pf				= 30,
	marker_ene_elite			= 31,
	marker_ene_skill			= 32,
	log_speaker_23				= 33,	// FOB名前指定
	marker_friend_mb			= 34,	// MB敵兵
	marker_ene_unknown          = 35,   // 不明な敵兵
	marker_wep_decoy			= 36,	// デコイ
};
