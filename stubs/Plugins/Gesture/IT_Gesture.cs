// Stand-in for the touch-gesture library (IT_Gesture and its detectors): the host raises the gesture events through the Raise methods; a detector that is present and switched off holds back its events.
using System;
using System.Collections.Generic;
using UnityEngine;

public struct DragInfo
{
	public Vector2 pos;
	public Vector2 delta;
	public bool isFlick;

	public DragInfo(Vector2 pos, Vector2 delta, bool is_flick)
	{
		this.pos = pos;
		this.delta = delta;
		isFlick = is_flick;
	}
}

public struct PinchInfo
{
	public Vector2 pos1;
	public Vector2 pos2;
	public float magnitude;

	public PinchInfo(Vector2 pos1, Vector2 pos2, float magnitude)
	{
		this.pos1 = pos1;
		this.pos2 = pos2;
		this.magnitude = magnitude;
	}
}

public struct ChargedInfo
{
	public Vector2 pos;

	public ChargedInfo(Vector2 pos)
	{
		this.pos = pos;
	}
}

public struct Tap
{
	public Vector2 pos;

	public Tap(Vector2 pos)
	{
		this.pos = pos;
	}
}

public static class IT_Gesture
{
	public static event Action<Touch> onTouchDownE;
	public static event Action<Touch> onTouchE;
	public static event Action<Vector2> onShortTapE;
	public static event Action<Vector2> onDoubleTapE;
	public static event Action<Tap> onLongTapE;
	public static event Action<ChargedInfo> onChargingE;
	public static event Action<ChargedInfo> onChargeEndE;
	public static event Action<DragInfo> onDraggingStartE;
	public static event Action<DragInfo> onDraggingE;
	public static event Action<DragInfo> onDraggingEndE;
	public static event Action<PinchInfo> onPinchE;

	internal static readonly List<MonoBehaviour> detectors_ = new List<MonoBehaviour>();

	// True when no detector of the kind exists, or one of them is switched on.
	private static bool Detecting<T>() where T : MonoBehaviour
	{
		bool found = false;
		foreach (var detector in detectors_) {
			if (detector is T) {
				if (detector.enabled) {
					return true;
				}
				found = true;
			}
		}
		return !found;
	}

	public static void RaiseTouchDown(Touch touch) { if (onTouchDownE != null && Detecting<BasicDetector>()) onTouchDownE(touch); }
	public static void RaiseTouch(Touch touch) { if (onTouchE != null && Detecting<BasicDetector>()) onTouchE(touch); }
	public static void RaiseShortTap(Vector2 pos) { if (onShortTapE != null && Detecting<TapDetector>()) onShortTapE(pos); }
	public static void RaiseDoubleTap(Vector2 pos) { if (onDoubleTapE != null && Detecting<TapDetector>()) onDoubleTapE(pos); }
	public static void RaiseLongTap(Tap tap) { if (onLongTapE != null && Detecting<TapDetector>()) onLongTapE(tap); }
	public static void RaiseCharging(ChargedInfo info) { if (onChargingE != null && Detecting<TapDetector>()) onChargingE(info); }
	public static void RaiseChargeEnd(ChargedInfo info) { if (onChargeEndE != null && Detecting<TapDetector>()) onChargeEndE(info); }
	public static void RaiseDraggingStart(DragInfo info) { if (onDraggingStartE != null && Detecting<DragDetector>()) onDraggingStartE(info); }
	public static void RaiseDragging(DragInfo info) { if (onDraggingE != null && Detecting<DragDetector>()) onDraggingE(info); }
	public static void RaiseDraggingEnd(DragInfo info) { if (onDraggingEndE != null && Detecting<DragDetector>()) onDraggingEndE(info); }
	public static void RaisePinch(PinchInfo info) { if (onPinchE != null && Detecting<DualFingerDetector>()) onPinchE(info); }
}

// A detector is registered while it exists; IT_Gesture holds back the events of a switched-off one.
public class GestureDetector : MonoBehaviour
{
	void Awake() { IT_Gesture.detectors_.Add(this); }
	void OnDestroy() { IT_Gesture.detectors_.Remove(this); }
}

public class BasicDetector : GestureDetector { }
public class TapDetector : GestureDetector { }
public class DragDetector : GestureDetector { }
public class DualFingerDetector : GestureDetector { }

public class SwipeDetector : MonoBehaviour
{
}
