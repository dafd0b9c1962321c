#region weaponIconDef

public enum WeaponIconKeyName
{
	marker_wep_handgun = 1,				// 拳銃
	marker_wep_submachine = 2,			// 機関けん銃
	marker_wep_shotgun = 3,				// 散弾銃
	marker_wep_assault = 4,				// アサルトライフル
	marker_wep_grenade_launcher = 5,	// 重火器
	marker_wep_machinegun = 6,			// マシンガン
	marker_wep_sniper = 7,				// スナイパーライフル
	marker_wep_missile = 8,				// 誘導兵器
	marker_wep_grenade = 9,				// 手りゅう弾
	marker_wep_smk_grenade = 10,		// けむり手りゅう弾
	marker_wep_stn_grenade = 11,		// 閃光弾
	marker_wep_zzz_grenade = 12,		// 睡眠弾
	marker_wep_directional_bomb = 13,	// 指向性散弾
	marker_wep_molotov_cocktail = 14,	// 火炎ビン
	marker_wep_flying_disk = 15,		// 麻酔銃
	marker_wep_kibidango = 16,			// きびだんご
	marker_wep_C4 = 17,					// 爆弾
	/// <summary>
	/// Marked unused, but 18 stays taken, and since every value is explicit, removing it would not
	/// renumber the rest.
	/// </summary>
	key_dummy_same_13 = 18,				// 未使用アイコン
	marker_wep_sleep_mine = 19,			// 睡眠地雷
	marker_wep_antitank_mine = 20,		// 対戦車地雷
	marker_wep_net_mine = 21,			// きゃとられん地雷
	marker_wep_capture_cage = 22,		// きゃとられん地雷
	marker_wep_decoy = 23,				// デコイ
	marker_wep_active_decoy = 24,		// デコイ(起動)
	marker_elect_decoy = 25,			// 電撃デコイ
	/// <summary>
	/// marker_fulton_floating is 26 here but 9 in BulletIconKeyName.
	/// </summary>
	marker_fulton_floating = 26,		// 浮遊ビーコン
	marker_wep_shield = 27				// 防盾
}
#endregion
