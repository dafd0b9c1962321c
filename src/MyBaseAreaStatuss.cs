/*
 * Stand-alone settings for the kMyBase area, derived directly from AreaStatus instead of
 * DefaultAreaStatus. North is up at 0 degrees, the map size is 1024, total scale and scale are
 * both 4, and the sprite origin is zero. The camera is clamped to plus or minus 512, zoom limits
 * are -40 and -240, and the medium zoom rate is about two thirds. Bundle lookups are not
 * overridden and so return the base null.
 */
using UnityEngine;

//. 独自管理にしている
public class MyBaseAreaStatuss : AreaStatus
{
	// 制御用に決めてるもの
	private const MapAreaType area_type = MapAreaType.kMyBase;

	//北の上がる回転角度  西がプラスの回転 東がマイナスの角度
	private const float north_top =			0.0f ;
	private const float map_size =			1024.0f;
	private const int map_total_scale =		4;
	private const int map_scale =			4;

	// 地図スプライトの各０スタート座標位置
	// この座標にスプライトの０スタート位置を持ってくる
	private Vector2 sprite_zero_pos =					new Vector2( 0.0f, 0.0f );

	// AreaCheckGPSにある範囲外の計算結果で移動制限をしているので
	//. 今後、カメラ座標の最大値以上の位置に出ることはない
	private Vector2	CameraPositionMinLimit =	new Vector2( -512f, -512f );
	private Vector2	CameraPositionMaxLimit =	new Vector2(  512f,  512f );
	
	// 今後、ズーム変数の最大値以上の設定はない
	private Vector2	CameraZoomLimit =			new Vector2( -40f, -240f );

	public override  float MediamZoomRate()
	{
		// Roughly 2/3, against 0.42 for the DefaultAreaStatus areas.
		return 0.6666667f;
	}

	public override MapAreaType GetAreaType()
	{
		return area_type;
	}

	public override float GetMapNorthTopRotate()
	{
		return north_top;
	}

	public override float GetMapSize()
	{
		return map_size;
	}

	public override int GetMapTotalScale()
	{
		return map_total_scale;
	}

	public override int GetMapScale()
	{
		return map_scale;
	}

	public override Vector2 GetSpriteZeroPos()
	{
		return sprite_zero_pos;
	}

	public override Vector2 GetCameraPositionMinLimit()
	{
		return CameraPositionMinLimit;
	}

	public override Vector2 GetCameraPositionMaxLimit()
	{
		return CameraPositionMaxLimit;
	}

	public override Vector2 GetCameraZoomLimit()
	{
		return CameraZoomLimit;
	}}
