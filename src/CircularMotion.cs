/*
 * Moves registered transforms along a circle in the X–Z plane around the local position captured
 * by Init. Init sets radius, duration and centre before StartRotation; each Update places every
 * target at its interpolated angle, and a one-shot run stops after the duration and clears the
 * targets.
 */
using UnityEngine;
using System.Collections.Generic;

public class CircularMotion : MonoBehaviour 
{
	private struct RotateTransform
	{
		public Transform t;
		public float init_deg;
		public float end_deg;
	}

	private bool rotation_ = false;
	private float time_ = 0f;
	private float rotation_time_ = 0f;
	private float radius_ = 0f;
	private bool oneshot_ = true;
	private Vector3 positon_ = Vector3.zero;
	private List<RotateTransform> t_list_ = new List<RotateTransform>();

	public bool IsRotation { get { return rotation_; } }

	private void Start()
	{
	}

	private void Update()
	{
		if (!rotation_)
			return;

		time_ += Time.deltaTime;
		TurnUpdate();

		// 回転時間を過ぎた場合
		if (time_ > rotation_time_ && oneshot_)
		{
			rotation_ = false;
			time_ = 0f;
			TurnEnd();
		}
	}

	public void Init(float radius, float rotation_time, bool oneshot)
	{
		radius_ = radius;
		rotation_time_ = rotation_time;
		oneshot_ = oneshot;
		positon_ = transform.localPosition;
	}

	public void StartRotation()
	{
		time_ = 0f;
		rotation_ = true;
	}

	public void TransformRegister(Transform t, float init_deg, float end_deg)
	{
		RotateTransform rotate;
		rotate.t = t;
		rotate.init_deg = init_deg;
		rotate.end_deg = end_deg;
		t_list_.Add(rotate);
	}

	private void TurnUpdate()
	{
		// Progress is clamped to 0–1, so with a 2 s duration a target going from 0° to 90° sits at
		// 45° after 1 s and stays at 90° afterward.
		float rate = Mathf.Clamp(time_ / rotation_time_, 0f, 1f);
		foreach (var target in t_list_)
		{
			float rad = Mathf.Lerp(target.init_deg, target.end_deg, rate) * Mathf.Deg2Rad;
			target.t.localPosition = new Vector3(
				positon_.x + Mathf.Cos(rad) * radius_,
				positon_.y,
				positon_.z + Mathf.Sin(rad) * radius_);
		}
	}

	private void TurnEnd()
	{
		t_list_.Clear();
	}
}
