/*
 * Fallback settings for when no named area applies. It reports kNon and clamps the camera to plus
 * or minus 512 on both axes, and every other value comes from the AreaStatus defaults.
 */
using UnityEngine;

public class NonAreaStatuss : AreaStatus
{

	private const float map_size =			1024.0f;
	// 制御用に決めてるもの
	private const MapAreaType area_type = MapAreaType.kNon;

	// AreaCheckGPSにある範囲外の計算結果で移動制限をしているので
	//. 今後、カメラ座標の最大値以上の位置に出ることはない
	//. 今後、ズーム変数の最大値以上の設定はない
	private Vector2	CameraPositionMinLimit =	new Vector2( -512f, -512f );
	/// <summary>
	/// Together with the minimum, this gives a 1024-unit square centred on the origin.
	/// </summary>
	private Vector2	CameraPositionMaxLimit =	new Vector2(  512f,  512f );

	#region Accessor
	public override MapAreaType GetAreaType()
	{
		return area_type;
	}

	//. 今後、カメラ座標の最大値以上の位置に出ることはない
	public override Vector2 GetCameraPositionMinLimit()
	{
		return CameraPositionMinLimit;
	}

	public override Vector2 GetCameraPositionMaxLimit()
	{
		return CameraPositionMaxLimit;
	}
	#endregion
}
