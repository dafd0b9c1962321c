/*
 * Drives a tk2d scrollbar along its configured axis. From the content and area lengths it sets the
 * bar length, the bar's position beside the area, the background length and the thumb length. It
 * interpolates the thumb between a start value and a target value. It also fades the thumb and
 * background colors with iTween. Start caches gobject_, which Fade uses. Init or Start caches
 * transform_, which UpdateBar uses. SetTargetValue fixes the two values that UpdateBar
 * interpolates with its 0–1 rate.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// バークラス.
/// </summary>
public class ListBar :MonoBehaviour
{
	[SerializeField]
	private tk2dUIScrollbarEx _ScrollBar;

	[SerializeField]
	private tk2dSlicedSprite _Thumb;

	[SerializeField]
	private tk2dSlicedSprite _BackGround;

	// 初期表示フラグ.
	[SerializeField]
	private bool _Draw;

	// 最小サムネイルの長さ.
	[SerializeField]
	private float _MinThumbLength = 0.1f;

	/// <summary>
	/// Cached in Start; Init can fill transform_ earlier if it runs first.
	/// </summary>
	private GameObject gobject_;
	private Transform transform_;
	private float from_value_;
	private float to_value_;

	/// <summary>
	/// 初期化処理.
	/// </summary>
	/// <param name="contents_length"> コンテンツの長さ. </param>
	/// <param name="area_length"> スクロール範囲の長さ. </param>
	public void Init(Vector2 contents_length, Vector2 area_length)
	{
		if(null == transform_){
			transform_ = transform;
		}

		// バーの位置を変更する.
		if (_ScrollBar.scrollAxes == tk2dUIScrollbarEx.Axes.XAxis){
			// A horizontal bar is placed below the area at -area_length.y; a vertical bar is
			// placed at its right edge, area_length.x.
			_ScrollBar.scrollBarLength = area_length.x;

			var new_pos = transform_.localPosition;
			new_pos.y = -area_length.y;
			transform_.localPosition = new_pos;
		}else if (_ScrollBar.scrollAxes == tk2dUIScrollbarEx.Axes.YAxis){
			_ScrollBar.scrollBarLength = area_length.y;

			var new_pos = transform_.localPosition;
			new_pos.x = area_length.x;
			transform_.localPosition = new_pos;
		}

		SetBackGroundLength(area_length);

		// サムネイルの変更.
		SetThumbLength(contents_length, area_length);
	}

	/// <summary>
	/// 目標値をセットする.
	/// </summary>
	public void SetTargetValue(float value){
		// The start value is the bar's current value, so interpolation continues from wherever the
		// thumb is now.
		from_value_ = _ScrollBar.Value;
		to_value_ = value;
	}

	/// <summary>
	/// バーの更新.
	/// </summary>
	/// <param name="contents_length"> コンテンツの長さ. </param>
	/// <param name="area_length"> スクロール範囲の長さ. </param>
	/// <param name="value"> 目標値までの補間率. </param>
	public void UpdateBar(Vector2 contents_length, Vector2 area_length, float value)
	{
		// バーの位置を変更する.
		var new_pos = transform_.localPosition;
		// Example: from 0.2 to 0.6 with rate 0.5 gives 0.4.
		var new_value = Mathf.Lerp(from_value_, to_value_, value);

		if (_ScrollBar.scrollAxes == tk2dUIScrollbarEx.Axes.XAxis){
			_ScrollBar.scrollBarLength = area_length.x;
			new_pos.y = -area_length.y;
		}else if (_ScrollBar.scrollAxes == tk2dUIScrollbarEx.Axes.YAxis){
			_ScrollBar.scrollBarLength = area_length.y;
			new_pos.x = area_length.x;
		}
		transform_.localPosition = new_pos;

		SetBackGroundLength(area_length);

		// サムネイルの長さを変更する.
		SetThumbLength(contents_length, area_length);

		// サムネイル位置設定.
		OnUpdateValue(new_value);
	}

	/// <summary>
	/// フェード遷移処理.
	/// </summary>
	/// <param name="fade_time"> フェード時間. </param>
	/// <param name="is_in"> フェードインかどうか. </param>
	public void Fade(float fade_time, bool is_in)
	{
		//--------------------------------------------------
		// フェード.
		//--------------------------------------------------
		iTween.StopByName(gobject_, "Fade");

		var fade_param = new Hashtable();
		fade_param["name"] = "Fade";

		if (is_in){
			// Only alpha changes: white fully transparent to opaque for fade in, the reverse for
			// fade out; the tween name "Fade" lets the stop call above cancel a running fade
			// first.
			fade_param["from"] = new Color(1,1,1,0);
			fade_param["to"] = Color.white;
		}else{
			fade_param["from"] = Color.white;
			fade_param["to"] = new Color(1,1,1,0);
		}

		fade_param["time"] = fade_time;
		fade_param["onupdate"] = "OnUpdateColor";
		fade_param["onupdatetarget"] = gobject_;

		iTween.ValueTo(gobject_, fade_param);
	}

	/// <summary>
	/// 引数のスクロール位置を設定する.
	/// </summary>
	/// <param name="value"> スクロール位置. (0f ~ 1f). </param>
	public void OnScroll(float value)
	{
		_ScrollBar.Value = value;
	}

	/// <summary>
	/// 起動時.
	/// </summary>
	void Start()
	{
		gobject_ = gameObject;
		transform_ = gameObject.transform;

		if (_Draw == false){
			// When _Draw is off, the thumb and background start fully transparent.
			OnUpdateColor(new Color(1,1,1,0));
		}
	}

	/// <summary>
	/// 色変更.
	/// </summary>
	/// <param name="color"> 対象色. </param>
	private void OnUpdateColor(Color color)
	{
		_Thumb.color = color;
		_BackGround.color = color;
	}


	/// <summary>
	/// 背景サイズ変更.
	/// </summary>
	/// <param name="length"></param>
	private void SetBackGroundLength(Vector2 length)
	{
		// サイズ変更.
		var back_grand_dim = _BackGround.dimensions;
		if (_ScrollBar.scrollAxes == tk2dUIScrollbarEx.Axes.XAxis){
			// Dimensions are stored at 100 times the length, the same factor SetThumbLength and
			// OnUpdateValue use.
			back_grand_dim.x = length.x * 100;
		}else if (_ScrollBar.scrollAxes == tk2dUIScrollbarEx.Axes.YAxis){
			back_grand_dim.y = length.y * 100;
		}
		_BackGround.dimensions = back_grand_dim;
	}

	/// <summary>
	/// サムネイルのサイズ変更.
	/// </summary>
	private void SetThumbLength(Vector2 contents_length, Vector2 area_length)
	{
		var thumb_dim = _Thumb.dimensions;
		if (_ScrollBar.scrollAxes == tk2dUIScrollbarEx.Axes.XAxis){
			// The thumb length is area squared over content, with _MinThumbLength as a floor.
			// Example: area 5, content 20 gives 1.25; area 5, content 500 gives 0.05, raised to
			// 0.1.
			thumb_dim.x = Mathf.Max(area_length.x * area_length.x / contents_length.x, _MinThumbLength);
			_ScrollBar.thumbLength = thumb_dim.x;
			thumb_dim.x *= 100;
		}else if (_ScrollBar.scrollAxes == tk2dUIScrollbarEx.Axes.YAxis){
			thumb_dim.y = Mathf.Max(area_length.y * area_length.y / contents_length.y, _MinThumbLength);
			_ScrollBar.thumbLength = thumb_dim.y;
			thumb_dim.y *= 100;
		}

		_Thumb.dimensions = thumb_dim;
	}

	/// <summary>
	/// 値更新時の処理.
	/// </summary>
	private void OnUpdateValue(float value)
	{
		// サムネイルの位置更新.
		var thumb_pos = _ScrollBar.thumbTransform.localPosition;

		if (_ScrollBar.scrollAxes == tk2dUIScrollbarEx.Axes.XAxis){
			// The thumb length is read back from the dimensions divided by 100, so the sprite and
			// the scrollbar agree.
			_ScrollBar.thumbLength = _Thumb.dimensions.x / 100;
			// The thumb travels the bar length minus its own length. Example: bar 5, thumb 1.25,
			// value 0.5 gives 1.875. On the Y axis the position is negated so the thumb moves
			// downward.
			thumb_pos.x = (_ScrollBar.scrollBarLength - _ScrollBar.thumbLength) * value;
		}else if (_ScrollBar.scrollAxes == tk2dUIScrollbarEx.Axes.YAxis){
			_ScrollBar.thumbLength = _Thumb.dimensions.y / 100;
			thumb_pos.y = -(_ScrollBar.scrollBarLength - _ScrollBar.thumbLength) * value;
		}

		_ScrollBar.thumbTransform.localPosition = thumb_pos;
	}
}
