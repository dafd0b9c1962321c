	
/// <summary>
/// View states are numbered 0 to 6, so PARTS_VIEW_MAX equals 7, their count.
/// </summary>
public enum PartsViewState
{
	PARTS_VIEW_DEFAULT,
	PARTS_VIEW_BUILDING,
	PARTS_VIEW_BUILDING_SP0,
	PARTS_VIEW_BUILDING_SP1,
	PARTS_VIEW_BUILDING_SP2,
	PARTS_VIEW_INVISIBLE,
	PARTS_VIEW_EXPANDED,

	PARTS_VIEW_MAX		//	計算用
}
