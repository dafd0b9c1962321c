/*
 * Fits a scroll bar to a list area. Init places it at the area's right edge plus an offset,
 * stretches the background to the area height minus top and bottom offsets, and sizes the thumb to
 * the visible share of the content. Sprite dimensions use 100 units per local unit and are divided
 * by the bar's y scale.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ExListに付けるスクロールバー
/// </summary>
[RequireComponent(typeof(ChangeSortingLayer))]
public class NewListBar : MonoBehaviour
{
	// パラメータ ------------------------------

	[SerializeField]
	private tk2dUIScrollbar _ScrollBar = null;

	[SerializeField]
	private tk2dSlicedSprite _BGCenterSprite = null;

	[SerializeField]
	private Transform _BGBottomTransform = null;

	[SerializeField]
	private tk2dSlicedSprite _ThumbSprite = null;

	[SerializeField]
	private ChangeSortingLayer _ChangeLayer = null;

	// オフセット値
	[SerializeField]
	private Vector2 _Offset = Vector2.zero;

	// 最小つまみ
	[SerializeField]
	private float _MinThumbLength = 30.0f;

	[SerializeField]
	private List<tk2dBaseSprite> _SpriteList = new List<tk2dBaseSprite>();

	// ----------------------------------------

	/// <summary>
	/// スクロールバーの初期化
	/// </summary>
	public void Init(Vector2 area_size, float contents_length)
	{
		// 座標決定
		SetPosition(area_size);

		// バー設定
		SetScrollBarBG(area_size);

		// 隠れる個数設定
		SetThumb(area_size, contents_length);
	}

	/// <summary>
	/// 状態変更
	/// </summary>
	public void OnUpdateAlpha(float value)
	{
		foreach (var sprite in _SpriteList)
		{
			Color color = sprite.color;
			color.a = value;
			sprite.color = color;
		}
	}

	/// <summary>
	/// ソーティングレイヤー変更
	/// </summary>
	/// <param name="layer_name"></param>
	public void ChangeSortingLayer(string layer_name)
	{
		_ChangeLayer.SetSortingLayer(layer_name);
	}

	/// <summary>
	/// スクロールバーの座標決定
	/// </summary>
	void SetPosition(Vector2 area_size)
	{
		Vector3 trans_pos = transform.localPosition;
		trans_pos.x = area_size.x + _Offset.x;
		trans_pos.y = -_Offset.y;

		transform.localPosition = trans_pos;
	}

	/// <summary>
	/// バー設定
	/// </summary>
	void SetScrollBarBG(Vector2 area_size)
	{
		// 親のスケール取得
		float scale = transform.localScale.y;

		// スクロールバー本体のドラッグできる長さを設定
		Vector2 bg_center_dimension = _BGCenterSprite.dimensions;
		// Example: area height 4, offset 0.2 and scale 1 give (4 - 0.4) * 100 = 360, rounded up.
		bg_center_dimension.y = (area_size.y - _Offset.y * 2.0f) * 100.0f / scale;
		bg_center_dimension.y = Mathf.Ceil(bg_center_dimension.y);

		_BGCenterSprite.dimensions = bg_center_dimension;

		// スクロールバー本体の下を動かす
		Vector3 pos = _BGBottomTransform.localPosition;
		// The bottom cap is moved to the end of the stretched centre piece.
		pos.y = -bg_center_dimension.y / 100.0f;
		_BGBottomTransform.localPosition = pos;

		// スクロールバー本体の描画される長さを設定
		_ScrollBar.scrollBarLength = _BGCenterSprite.dimensions.y / 100.0f;
	}

	/// <summary>
	/// 隠れる個数設定
	/// </summary>
	void SetThumb(Vector2 area_size, float contents_length)
	{
		// 隠れている個数 ÷ 表示個数 × 子要素の個数 = 隠れる値
		Vector2 thumb_dimension = _ThumbSprite.dimensions;
		// Thumb length is the track length times visible/content; with track 360, area 4 and
		// content 8 it is 180. It never goes below _MinThumbLength and is rounded up.
		thumb_dimension.y = _BGCenterSprite.dimensions.y * area_size.y / contents_length;

		// 小さすぎると見えないので下限を作る
		thumb_dimension.y = Mathf.Max(thumb_dimension.y, _MinThumbLength);

		thumb_dimension.y = Mathf.Ceil(thumb_dimension.y);

		// サイズを設定
		_ThumbSprite.dimensions = thumb_dimension;

		// サムの長さを設定
		_ScrollBar.thumbLength = _ThumbSprite.dimensions.y / 100.0f;
	}
}
