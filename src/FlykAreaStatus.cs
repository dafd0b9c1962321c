/// <summary>
/// Inherits every map and camera parameter from DefaultAreaStatus unchanged.
/// </summary>
public class FlykAreaStatus : DefaultAreaStatus
{
	// 制御用に決めてるもの
	private const MapAreaType area_type = MapAreaType.kFlyk;
}
