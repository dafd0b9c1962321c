// Stand-in for 2D Toolkit (tk2d) toggle buttons and toggle groups: a click on the button's item toggles it, a group keeps one button on and reports the change.
using System;
using UnityEngine;

public class tk2dUIToggleButton : MonoBehaviour
{
	public tk2dUIItem uiItem;

	[SerializeField]
	private bool isOn;

	// Set by a group: a button in a group is only switched on by a click, never off.
	internal bool in_group_;

	public event Action<tk2dUIToggleButton> OnToggle;

	public bool IsOn {
		get { return isOn; }
		set {
			if (isOn == value) {
				return;
			}
			isOn = value;
			if (OnToggle != null) {
				OnToggle(this);
			}
		}
	}

	void OnEnable()
	{
		if (uiItem != null) {
			uiItem.OnClick += ButtonClick;
		}
	}

	void OnDisable()
	{
		if (uiItem != null) {
			uiItem.OnClick -= ButtonClick;
		}
	}

	private void ButtonClick()
	{
		if (!(in_group_ && isOn)) {
			IsOn = !isOn;
		}
	}
}

public class tk2dUIToggleButtonGroup : MonoBehaviour
{
	[SerializeField]
	private tk2dUIToggleButton[] toggleBtns = new tk2dUIToggleButton[0];

	[SerializeField]
	private int selectedIndex;

	public bool play_se;

	private bool syncing_;

	public event Action<tk2dUIToggleButtonGroup> OnChange;

	public tk2dUIToggleButton[] ToggleBtns { get { return toggleBtns; } }

	// -1 selects no button. A new index turns its button on and the others off, then raises OnChange.
	public int SelectedIndex {
		get { return selectedIndex; }
		set {
			if (selectedIndex == value) {
				return;
			}
			selectedIndex = value;
			SyncButtons();
			if (OnChange != null) {
				OnChange(this);
			}
		}
	}

	void Awake()
	{
		foreach (var button in toggleBtns) {
			if (button != null) {
				button.in_group_ = true;
			}
		}
		SyncButtons();
	}

	void OnEnable()
	{
		foreach (var button in toggleBtns) {
			if (button != null) {
				button.OnToggle += ButtonToggle;
			}
		}
	}

	void OnDisable()
	{
		foreach (var button in toggleBtns) {
			if (button != null) {
				button.OnToggle -= ButtonToggle;
			}
		}
	}

	private void SyncButtons()
	{
		syncing_ = true;
		for (int i = 0; i < toggleBtns.Length; ++i) {
			if (toggleBtns[i] != null) {
				toggleBtns[i].IsOn = i == selectedIndex;
			}
		}
		syncing_ = false;
	}

	private void ButtonToggle(tk2dUIToggleButton button)
	{
		if (!syncing_ && button.IsOn) {
			SelectedIndex = Array.IndexOf(toggleBtns, button);
		}
	}
}
