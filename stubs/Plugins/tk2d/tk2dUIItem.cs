// Stand-in for 2D Toolkit (tk2d) UI items: a press and release, simulated by the host, raise the item's events and messages as a touch would.
using System;
using UnityEngine;

public struct tk2dUITouch
{
	public Vector2 position;
}

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnDown;
	public event Action OnUp;
	public event Action OnClick;
	public event Action OnRelease;
	public event Action<tk2dUIItem> OnClickUIItem;

	// A property, not a field, so that the host leaves it unset rather than giving it a placeholder.
	public GameObject sendMessageTarget { get; set; }
	public string SendMessageOnDownMethodName = string.Empty;
	public string SendMessageOnUpMethodName = string.Empty;
	public string SendMessageOnClickMethodName = string.Empty;
	public string SendMessageOnReleaseMethodName = string.Empty;

	private bool is_pressed_;

	// Where the current (or last) touch is, in screen pixels.
	public tk2dUITouch Touch { get; private set; }

	// The host's hook: a touch goes down on the item. An item that is switched off, inactive or
	// whose collider is off takes no touch, and false is returned.
	public bool SimulatePress(Vector2 position)
	{
		Collider hit_box = GetComponent<Collider>();
		if (!enabled || !gameObject.activeInHierarchy || (hit_box != null && !hit_box.enabled)) {
			return false;
		}
		is_pressed_ = true;
		Touch = new tk2dUITouch { position = position };
		if (OnDown != null) {
			OnDown();
		}
		Send(SendMessageOnDownMethodName);
		return true;
	}

	// The host's hook: the touch is lifted, over the item (a click) or away from it.
	public void SimulateRelease(bool over_item)
	{
		if (!is_pressed_) {
			return;
		}
		is_pressed_ = false;
		if (OnUp != null) {
			OnUp();
		}
		Send(SendMessageOnUpMethodName);
		if (over_item) {
			if (OnClick != null) {
				OnClick();
			}
			if (OnClickUIItem != null) {
				OnClickUIItem(this);
			}
			Send(SendMessageOnClickMethodName);
		}
		if (OnRelease != null) {
			OnRelease();
		}
		Send(SendMessageOnReleaseMethodName);
	}

	// Press and release over the item; false when the item took no touch.
	public bool SimulateClick(Vector2 position)
	{
		if (!SimulatePress(position)) {
			return false;
		}
		SimulateRelease(true);
		return true;
	}

	private void Send(string method_name)
	{
		if (sendMessageTarget != null && !string.IsNullOrEmpty(method_name)) {
			sendMessageTarget.SendMessage(method_name, this, SendMessageOptions.DontRequireReceiver);
		}
	}
}
