// Stand-in for iTween: MoveTo and ValueTo run over time on a component added to the target, send "onupdate" each frame and "oncomplete" at the end; easing is applied for the curves the code names.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutCubic, easeInOutQuad, easeOutQuint }

	private static readonly List<iTween> tweens_ = new List<iTween>();

	private Hashtable args_;
	private bool is_move_;
	private bool is_local_;
	private object from_;
	private object to_;
	private float delay_;
	private float time_;
	private float elapsed_;
	private bool started_;
	private bool paused_;
	private EaseType ease_;

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, true);
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, args, false);
	}

	public static void Stop(GameObject target)
	{
		foreach (var tween in On(target, null)) {
			tween.Kill();
		}
	}

	public static void StopByName(GameObject target, string name)
	{
		foreach (var tween in On(target, name)) {
			tween.Kill();
		}
	}

	public static int Count(GameObject target)
	{
		return On(target, null).Count;
	}

	public static void Pause(GameObject target)
	{
		foreach (var tween in On(target, null)) {
			tween.paused_ = true;
		}
	}

	public static void Resume(GameObject target)
	{
		foreach (var tween in On(target, null)) {
			tween.paused_ = false;
		}
	}

	private static List<iTween> On(GameObject target, string name)
	{
		return tweens_.FindAll(t => t.gameObject == target && (name == null || name.Equals(t.args_["name"])));
	}

	private static void Launch(GameObject target, Hashtable args, bool is_move)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args_ = args;
		tween.is_move_ = is_move;
		tween.is_local_ = args.ContainsKey("islocal") && (bool)args["islocal"];
		tween.from_ = args["from"];
		tween.to_ = is_move ? args["position"] : args["to"];
		tween.delay_ = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		tween.time_ = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.ease_ = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		tweens_.Add(tween);
	}

	void Update()
	{
		if (paused_ || !tweens_.Contains(this)) {
			return;
		}
		if (delay_ > 0) {
			delay_ -= Time.deltaTime;
			return;
		}
		if (!started_) {
			started_ = true;
			if (is_move_) {
				from_ = is_local_ ? transform.localPosition : transform.position;
				if (args_.ContainsKey("speed")) {
					time_ = Vector3.Distance((Vector3)from_, (Vector3)to_) / Convert.ToSingle(args_["speed"]);
				}
			}
		}
		elapsed_ += Time.deltaTime;
		float t = time_ <= 0 ? 1f : Mathf.Clamp01(elapsed_ / time_);
		object value = Interpolate(Ease(t));
		if (is_move_) {
			if (is_local_) {
				transform.localPosition = (Vector3)value;
			} else {
				transform.position = (Vector3)value;
			}
		}
		Send("onupdate", value);
		if (t >= 1f) {
			Kill();
			Send("oncomplete", args_["oncompleteparams"]);
		}
	}

	void OnDestroy()
	{
		tweens_.Remove(this);
	}

	private void Kill()
	{
		tweens_.Remove(this);
		enabled = false;
		Destroy(this);
	}

	private void Send(string key, object value)
	{
		string method = args_[key] as string;
		if (string.IsNullOrEmpty(method)) {
			return;
		}
		GameObject target = args_[key + "target"] as GameObject;
		(target != null ? target : gameObject).SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
	}

	private object Interpolate(float t)
	{
		if (to_ is Vector3) {
			Vector3 from = (Vector3)from_;
			return from + ((Vector3)to_ - from) * t;
		}
		if (to_ is Vector2) {
			Vector2 from = (Vector2)from_;
			return from + ((Vector2)to_ - from) * t;
		}
		if (to_ is Color) {
			return Color.Lerp((Color)from_, (Color)to_, t);
		}
		float start = Convert.ToSingle(from_);
		return start + (Convert.ToSingle(to_) - start) * t;
	}

	private float Ease(float t)
	{
		switch (ease_) {
		case EaseType.easeOutCubic: return 1f - Mathf.Pow(1f - t, 3);
		case EaseType.easeOutQuint: return 1f - Mathf.Pow(1f - t, 5);
		case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
		default: return t;
		}
	}
}
