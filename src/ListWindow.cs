/*
 * Animates one window's sprites with iTween in two ways. A fade sets every listed sprite's alpha.
 * A vertical stretch grows the left line and pushes the bottom piece down while the window moves
 * toward a target position. Init caches the unscaled left-line size and bottom position that every
 * scale step multiplies, and sets alpha to zero. Each public call stores one completion callback
 * per kind, replacing any earlier one, and runs it once when that fade or scale tween completes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ListWindow : MonoBehaviour {
	[SerializeField]
	private tk2dTiledSprite _LeftLine;
	[SerializeField]
	private Transform _Bottom;

	/// <summary>
	/// Also serves as the marker for whether Init has run.
	/// </summary>
	private Transform transform_;
	private Vector3 bottom_pos_ = Vector3.zero;
	private Vector2 left_dimensions_ = Vector2.zero;
	[SerializeField]
	private List<tk2dBaseSprite> _SpriteList = new List<tk2dBaseSprite>();

	private System.Action fade_call_back_;
	private System.Action scale_call_back_;

	/// <summary>
	/// Upper alpha bound: a fade value of 1 yields exactly this alpha, so 0.5 leaves the sprites
	/// half transparent.
	/// </summary>
	private float max_alpha_ = 1.0f;

	public void SetMaxAlpha(float max_alpha)
	{
		max_alpha_ = max_alpha;
	}

	public void FadeIn(float time , float delay , System.Action call_back)
	{
		fade_call_back_ = call_back;
		Fade(0.0f , 1.0f , time , delay);
	}

	public void FadeOut(float start , float end , float time , float delay , System.Action call_back)
	{
		fade_call_back_ = call_back;
		Fade(start , end , time , delay);
	}

	/// <summary>
	/// Stretches from 1 to scale; ScaleDown runs the same tween from scale back to 1.
	/// </summary>
	public void ScaleUp(float scale , Vector3 target , float time , float delay , System.Action call_back)
	{
		scale_call_back_ = call_back;
		Scale(1.0f , scale , target , time , delay);
	}

	public void ScaleDown(float scale , Vector3 target , float time , float delay , System.Action call_back)
	{
		scale_call_back_ = call_back;
		Scale(scale , 1.0f , target , time , delay);
	}

	private void Scale(float start , float end , Vector3 target , float time , float delay)
	{
		// Scale reads transform_, so Init runs here if Awake has not done it yet.
		if (null == transform_)
		{
			Init();
		}

		Hashtable args = new Hashtable();
		args["name"] = "ListWindowScale";
		args["from"] = start;
		args["to"] = end;
		args["time"] = time;
		args["delay"] = delay;
		args["onupdate"] = "OnUpdateScale";
		args["onupdatetarget"] = gameObject;
		args["oncomplete"] = "OnCompleteScale";
		args["oncompletetarget"] = gameObject;
		iTween.ValueTo(gameObject, args);

		// The position tween runs beside the scale tween with the same time and delay but no
		// completion handler, so only the scale tween fires scale_call_back_.
		args = new Hashtable();
		args["name"] = "ListWindowMove";
		args["from"] = transform_.localPosition;
		args["to"] = target;
		args["time"] = time;
		args["delay"] = delay;
		args["onupdate"] = "OnUpdateMove";
		args["onupdatetarget"] = gameObject;	
		iTween.ValueTo(gameObject, args);
	}

	private void OnUpdateScale(float value)
	{
		// Only height changes: with left_dimensions_ (8, 50) and value 2 the line becomes (8,
		// 100), and a bottom piece at y -50 moves to -100.
		_LeftLine.dimensions = new Vector2(left_dimensions_.x , left_dimensions_.y * value);
		_Bottom.localPosition = new Vector3(bottom_pos_.x , bottom_pos_.y * value , bottom_pos_.z);
	}

	private void OnUpdateMove(Vector3 pos)
	{
		transform_.localPosition = pos;
	}

	private void Fade(float start , float end , float time , float delay)
	{
		Hashtable args = new Hashtable();
		args["name"] = "ListWindowFade";
		args["from"] = start;
		args["to"] = end;
		args["time"] = time;
		args["delay"] = delay;
		args["onupdate"] = "OnUpdateFade";
		args["onupdatetarget"] = gameObject;
		args["oncomplete"] = "OnCompleteFade";
		args["oncompletetarget"] = gameObject;	
		iTween.ValueTo(gameObject, args);	
	}

	private void OnUpdateFade(float value)
	{
		foreach(tk2dBaseSprite s in _SpriteList)
		{
			Color c = s.color;
			c.a = value * max_alpha_;
			s.color = c;
		}
	}

	private void OnCompleteFade()
	{
		if (null != fade_call_back_)
		{
			System.Action call_back = fade_call_back_;
			// Cleared before the call so a callback never runs twice.
			fade_call_back_ = null;
			call_back.Invoke();
		}
	}

	private void OnCompleteScale()
	{
		if (null != scale_call_back_)
		{
			System.Action call_back = scale_call_back_;
			scale_call_back_ = null;
			call_back.Invoke();
		}
	}

	private void Awake()
	{
		if (null == transform_)
		{
			Init();
		}
	}

	private void Init()
	{
		transform_ = transform;

		left_dimensions_ = _LeftLine.dimensions;
		bottom_pos_ = _Bottom.transform.localPosition;

		// Windows start fully transparent.
		OnUpdateFade(0.0f);
	}

	private void OnDestroy()
	{
		// Stops running tweens and drops callbacks so none fire for a destroyed window.
		iTween.Stop(gameObject);
		fade_call_back_ = null;
		scale_call_back_ = null;
	}
}
