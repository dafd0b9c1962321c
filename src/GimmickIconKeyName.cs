/*
 * Numbers gimmick and facility marker keys explicitly from 1 to 14 without gaps; no member has the
 * value 0.
 */
#region GimmicIconDef
public enum GimmickIconKeyName 
{
		marker_info_gimmick_mortar		= 1,
		marker_info_gimmick_gun			= 2,
		marker_container				= 3,
		marker_comm_inst				= 4,
		marker_antenna					= 5,
		marker_aa_radar					= 6,
		marker_power					= 7,
		marker_dustbox					= 8,
		marker_toilet					= 9,
		marker_info_place_00			= 10,
		marker_info_gimmick_aa_gun		= 11,
		marker_shower					= 12,
		mb_resource_amount_before   = 13,
		marker_nuclear				= 14
}
#endregion
