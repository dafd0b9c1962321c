/*
 * Settings for the kQubaBase area, managed apart from the tiled-map areas. It uses a 256 map with
 * north up, scale 4 and a sprite origin at (384, -384). The camera is held in a small box from
 * (-40, -43) to (20, 12), zoom limits are -30 and -80, and the medium zoom rate is near two
 * thirds. Each bundle lookup returns one fixed name whatever the quality or animal_trail, so this
 * area has a single photo bundle and a single height bundle.
 */
using UnityEngine;

//. クバ集落　情報
// （マップオブジェクトではない）
// （独自に管理する）
// Prefabから取得しない
public class QubaAreaStatuss : AreaStatus
{
	#region Define
	// 制御用に決めてるもの
	private const MapAreaType	area_type = MapAreaType.kQubaBase;

	// 写真と高さ用の画像のスプライト名
	public const string QubaPhotoName = "StMapSample";
	public const string QubaHeightName = "MapSample";

	// 写真のアセットバンドル名
	public const string AssetBundleNamePhoto = "map_quba_photo";

	// 高さ画像のアセットバンドル名
	public const string AssetBundleNameHeight = "map_quba_height";

	//北の上がる回転角度  西がプラスの回転 東がマイナスの角度
	private const float north_top =			0.0f ;
	private const float map_size =			256.0f ;
	private const int map_total_scale =		4;
	private const int map_scale =			4;

	// 地図スプライトの各０スタート座標位置
	// この座標にスプライトの０スタート位置を持ってくる
	private Vector2 sprite_zero_pos =					new Vector2( 384.0f, -384.0f );
	#endregion


	#region CameraLimitPosition
	// AreaCheckGPSにある範囲外の計算結果で移動制限をしているので
	//. 今後、カメラ座標の最大値以上の位置に出ることはない
	private Vector2	CameraPositionMinLimit =	new Vector2( -40f, -43f );
	/// <summary>
	/// The box is 60 wide and 55 tall, centred at (-10, -15.5), not on the origin as in the other
	/// areas.
	/// </summary>
	private Vector2	CameraPositionMaxLimit =	new Vector2(  20f,  12f );

	private Vector2	CameraZoomLimit =			new Vector2( -30.0f, -80.0f );
	#endregion

	#region Accessor
	public override float MediamZoomRate()
	{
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

	//. 今後、カメラ座標の最大値以上の位置に出ることはない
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
	}

	public override string GetAssetBundleNamePhoto( int quality )
	{
		// quality is ignored, so no footer lookup happens and no range applies.
		return AssetBundleNamePhoto;
	}

	public override string GetAssetBundleNameHeight( int quality, int animal_trail)
	{
		// Both arguments are ignored, so there are no _b or _c height variants here.
		return AssetBundleNameHeight;
	}
	#endregion
}
