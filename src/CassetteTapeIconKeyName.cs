/// <summary>
/// Holds one tape icon key, valued 1, and no zero member.
/// </summary>
public enum CassetteTapeIconKeyName
{
	marker_info_item_tape	= 1,
};
