/*
 * Shared parameters for the tiled-map areas. North is rotated -45 degrees, the map size is 1024,
 * total scale is 16 and scale is 4. The sprite origin is zero, camera position is clamped to plus
 * or minus 512 on both axes, and zoom limits are -45 and -600. Subclasses add only the area type
 * and bundle names.
 */
using UnityEngine;

/// <summary>
/// 地図の各エリアで使う標準のパラメータ
/// </summary>
public abstract class DefaultAreaStatus : AreaStatus
{
	//地図の横のスプライトの最大数
	private const int MaxHorizontalSize = 16;

	//北の上がる回転角度  西がプラスの回転 東がマイナスの角度
	private const float north_top =			-45.0f ;
	private const float map_size =			1024.0f;
	private const int map_total_scale =		16;
	private const int map_scale =			4;

	// 地図スプライトの各０スタート座標位置
	// この座標にスプライトの０スタート位置を持ってくる
	private Vector2 sprite_zero_pos =					new Vector2( 0.0f, 0.0f );

	#region  Accessor
	public override float MediamZoomRate()
	{
		return 0.42f;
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

	// AreaCheckGPSにある範囲外の計算結果で移動制限をしているので
	//. 今後、カメラ座標の最大値以上の位置に出ることはない
	private Vector2	CameraPositionMinLimit =	new Vector2( -512f, -512f );
	/// <summary>
	/// Gives a square box 1024 units wide, centred on the origin.
	/// </summary>
	private Vector2	CameraPositionMaxLimit =	new Vector2(  512f,  512f );
	public override Vector2 GetCameraPositionMinLimit()
	{
		return CameraPositionMinLimit;
	}

	public override Vector2 GetCameraPositionMaxLimit()
	{
		return CameraPositionMaxLimit;
	}


	/// <summary>
	/// Zoom bounds are packed into a Vector2: -45 in x and -600 in y. MyBase uses -40 and -240, and
	/// Quba uses -30 and -80.
	/// </summary>
	private Vector2	CameraZoomLimit      =		new Vector2( -45f, -600f );
	public override Vector2 GetCameraZoomLimit()
	{
		return CameraZoomLimit;
	}
	#endregion
}
