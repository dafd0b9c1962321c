/*
 * Draws an IMGUI debug panel in the bottom-right corner while active_menu_ is set. A toggle button
 * opens the panel. The open panel shows a button that sends a random index of table through
 * SceneManage_.Send and, when active_text_ is set, a text field with the message written by the
 * Send callback. Buttons stack upward from the bottom edge, each placed by the counter that
 * ButtonGUIRect advances.
 */
using UnityEngine;
using System;

public class DebugButton : MonoBehaviour {
	public bool active_menu_ = false;
	public bool active_text_ = false;
	public bool open_menu_ = false;
	[SerializeField] private SceneGPSMiniGame SceneManage_ = null;
	public float button_size_x_ = 150f;
	public float button_size_y_ = 50f;
	public int[] table = new int[0];

	private string mes = "test";

	private void Start() 
	{
		for (int i = 0; i < table.Length; ++i)
		{
			// Each entry gets a random value from its own index up to int.MaxValue, which the
			// integer overload excludes.
			table[i] = UnityEngine.Random.Range(i, int.MaxValue);
		}
	}
	
	private void OnButtonGUI(ref int n)
	{
		if (GUI.Button(ButtonGUIRect(ref n), "test send"))
		{
			SceneManage_.Send(UnityEngine.Random.Range(0, table.Length), 
				(int index) => 
				{
					mes = string.Format("DebugButton.Tableの[{0}]番目の[{1}]を引きました.", index, table[index]);
				} );
		}
	}

	private void OnTextGUI()
	{
		GUI.TextField(TextBoxGUIRect(), mes);
	}

	private float ButtonSizeX()
	{
		return button_size_x_ * 2f;
	}

	private float ButtonSizeY()
	{
		return button_size_y_ * 2f;
	}

	private Rect BoxGUIRect()
	{
		float height = open_menu_ ? Screen.height : ButtonSizeY();
		return new Rect()
		{
			x = Screen.width - ButtonSizeX(),
			y = Screen.height - height,
			width = ButtonSizeX(),
			height = height,
		};
	}

	private Rect TextBoxGUIRect()
	{
		float size_y = ButtonSizeX();
		return new Rect()
		{
			x = 0f,
			y = Screen.height - size_y,
			width = Screen.width - ButtonSizeX(),
			height = size_y
		};
	}

	private Rect ButtonGUIRect(ref int button_num)
	{
		Rect rect = new Rect();
		rect.x = Screen.width - ButtonSizeX();
		float height = Screen.height - ButtonSizeY();
		float interval = ButtonSizeY() + 1;
		// The counter is post-incremented through ref, so button 0 sits at the bottom. With the
		// default 50, ButtonSizeY is 100, and button 1 starts 101 pixels above button 0.
		rect.y = height - (interval * button_num++);
		rect.width = ButtonSizeX();
		rect.height = ButtonSizeY();
		return rect;
	}

	private void OnGUI()
	{
		if (this.active_menu_ == false)
			return;

		GUI.Box(BoxGUIRect(), string.Empty);

		int btn_cnt = 0;
		if (GUI.Button(ButtonGUIRect(ref btn_cnt), "Debug " + (open_menu_ ? "Close" : "Open")))
		{
			open_menu_ ^= true;
		}
		else if (open_menu_)
		{
			this.OnButtonGUI(ref btn_cnt);
			if (active_text_)
				OnTextGUI();
		}
   	}
}
