/*
 * Names bullet and announce-log icon keys with explicit integers running 1 through 10 without
 * gaps.
 */
#region AnnounceLogIconDef
public enum BulletIconKeyName
{
	marker_ammo_pri				= 1,
	marker_ammo_pri_nokill 		= 2,
	marker_ammo_artillery		= 3,
	marker_ammo_artillery_nokill= 4,
	marker_ammo_sco				= 5,
	marker_ammo_sco_nokill 		= 6,
	announce_weaponType_sup 	= 7,
	marker_info_suppressor 		= 8,
	marker_fulton_floating 		= 9,
	key_dummy_same_3			= 10
}
#endregion
