/*
 * Base class for per-area map settings. Each virtual accessor returns a neutral default (no area
 * type, 1024 map size, scale 4, zero sprite origin, no bundle names), and the area subclasses
 * override the ones they need. It also holds the touch-move and zoom-speed values and the footer
 * table that subclasses append to bundle names.
 */
using UnityEngine;

public abstract class AreaStatus : CameraStatus
{
	private float	TachMoveSpeed = 0.053f;
	private float	ZoomSpeedModifier = 0.15f;

	/// <summary>
	/// Indexed by the quality value. Index 0 adds "_high", and indices 1 and 2 add nothing, so
	/// those names stay unsuffixed. Only three entries exist.
	/// </summary>
	public static string[]	map_quality__name_footer =	new string[]
	{
		"_high",	// 0
		string.Empty,	// ここから品質
		string.Empty
	};

	#region Accessor

	public override float GetTachMoveSpeed()
	{
		return TachMoveSpeed;
	}

	public override float GetZoomSpeedModifier()
	{
		return ZoomSpeedModifier;
	}

	public virtual MapAreaType GetAreaType()
	{
		return MapAreaType.kNon;
	}

	/// <summary>
	/// マップの真北の回転角度　北を０とする　西がプラスの角度　東がマイナスの角度
	/// </summary>
	public virtual float GetMapNorthTopRotate()
	{
		return 0.0f;
	}

	/// <summary>
	/// マップの大きさ
	/// </summary>
	public virtual float GetMapSize()
	{
		return 1024.0f;
	}

	/// <summary>
	/// マップの総スケール
	/// </summary>
	public virtual int GetMapTotalScale()
	{
		return 4;
	}

	/// <summary>
	/// マップのスケール
	/// </summary>
	public virtual int GetMapScale()
	{
		return 4;
	}

	/// <summary>
	/// スプライトの０地点座標
	/// </summary>
	public virtual Vector2 GetSpriteZeroPos()
	{
		return Vector2.zero;
	}

	/// <summary>
	/// 高さ画像のアセットバンドル名の取得
	/// </summary>
	public virtual string GetAssetBundleNameHeight( int quality , int animal_trail)
	{
		// Null is the answer for areas that define no height bundle.
		return null;
	}

	/// <summary>
	/// 写真のアセットバンドル名の取得
	/// </summary>
	public virtual string GetAssetBundleNamePhoto( int quality )
	{
		return null;
	}
	#endregion
}
