/*
 * Keeps a column's x equal to the scroll x plus its starting x, and scales the column while
 * dividing each child's recorded scale, so children keep their size. Init must run before SetScale
 * or OnScroll.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListColumn : MonoBehaviour {

	private Transform transform_;
	private float offset_x_;

	private List<Transform> children_transform_ = new List<Transform>();
	private List<Vector3> children_scale_ = new List<Vector3>();

	public void Init()
	{
		transform_ = transform;

		// The starting x becomes a fixed offset added to every scroll x.
		offset_x_ = transform_.localPosition.x;

		children_transform_.Clear();
		children_scale_.Clear();
		for (int i = 0; i < transform_.childCount; ++i){
			var child_transform = transform_.GetChild(i);
			children_transform_.Add(child_transform);
			children_scale_.Add(child_transform.localScale);
		}
	}

	public void SetScale(float scale)
	{
		transform_.localScale = Vector3.one * scale;

		// 大きさ変更.
		for (int i = 0; i < children_transform_.Count; ++i)
		{
			// The children's original scales are divided by the column scale. Example: column
			// scale 2 and child scale 1 gives 0.5, so the child's net scale stays 1.
			children_transform_[i].localScale = (children_scale_[i] / scale);
		}
	}

	public void OnScroll(Vector3 pos){
		var new_pos = transform_.localPosition;
		new_pos.x = pos.x + offset_x_;
		transform_.localPosition = new_pos;
	}
}
