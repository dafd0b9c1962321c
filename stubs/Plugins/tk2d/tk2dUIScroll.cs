// Stand-in for 2D Toolkit (tk2d) scrollable areas and scrollbars, with the project's Ex variants: data holders; the plain area's Value moves its content as a scroll would.
using System;
using UnityEngine;

public class tk2dUIScrollableArea : MonoBehaviour
{
	public GameObject contentContainer;
	public tk2dUIItem backgroundUIItem;
	public float ContentLength { get; set; }
	public float VisibleAreaLength { get; set; }

	// True while a drag or glide moves the content; nothing drags the stand-in, so it stays false.
	public bool is_scroll;

	private float value_;

	public event Action<tk2dUIScrollableArea> OnScroll;

	// 0 shows the top of the content, 1 its bottom (the area scrolls along Y).
	public float Value {
		get { return value_; }
		set {
			float next = Mathf.Clamp01(value);
			if (next == value_) {
				return;
			}
			value_ = next;
			if (contentContainer != null) {
				Vector3 pos = contentContainer.transform.localPosition;
				pos.y = value_ * Mathf.Max(0, ContentLength - VisibleAreaLength);
				contentContainer.transform.localPosition = pos;
			}
			if (OnScroll != null) {
				OnScroll(this);
			}
		}
	}
}

public class tk2dUIScrollableAreaEx : MonoBehaviour
{
	public enum Axes { None, YAxis, XYAxis }

	public Axes scrollAxes = Axes.YAxis;
	public GameObject contentContainer;
	public tk2dUIItem backgroundUIItem;
	public Vector2 ContentLength { get; set; }
	public Vector2 VisibleAreaLength { get; set; }
	public Vector2 Value { get; set; }
}

public class tk2dUIScrollbar : MonoBehaviour
{
	public float scrollBarLength;
	public float thumbLength;
}

public class tk2dUIScrollbarEx : tk2dUIScrollbar
{
	public enum Axes { XAxis, YAxis }

	public Axes scrollAxes = Axes.YAxis;
	public Transform thumbTransform;
	public float Value { get; set; }
}
