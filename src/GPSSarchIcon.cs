/*
 * Turns tk2dUIItem presses into a send request on the scene manager, with visual feedback. Start
 * subscribes to the press and release events, and OnDestroy removes them. While the button is
 * active, a press flips the icon through the base class and tints the text. The release flips the
 * icon back, restores the text color and calls Send with index 0 and no callback.
 */
using UnityEngine;
using Tpp.MyBases.Button;

public class GPSSarchIcon : MbIconBehavior
{
	[SerializeField] private tk2dSprite _Button;
	[SerializeField] private SceneGPSMiniGame _SceneManage;
	[SerializeField] private TextMesh _TextMesh;

	private tk2dUIItem ui_item_;
	[SerializeField] private int translucent = 140;
	[SerializeField] private Color _TouchColor = new Color(1f, 1f, 1f, 1f);

	private bool active_button = true;
	private Color original_color_ = new Color();

	public void SetActiveButton(bool enable)
	{
		Debug.Log("GPSSearch SetActiveButton : " + enable);
		active_button = enable;
		Color get_color    = _Button.color;
		// A disabled button stays visible at translucent/255 alpha, about 0.55 with 140, and
		// ignores presses.
		get_color.a        = enable ? 1.0f : translucent/255.0f;
		_Button.color      = get_color;
	}

	private void TextColorChange(bool enabled)
	{
		_TextMesh.color = enabled ? _TouchColor : original_color_;
	}
	
	protected virtual void Start()
    {
		ui_item_ = GetComponent<tk2dUIItem>();
        ui_item_.OnDown += this.OnDownEvent;
        ui_item_.OnRelease += this.OnClickEvent;
		original_color_ = _TextMesh.color;
    }

	private void OnDestroy()
    {
        if (ui_item_ != null)
        {
            ui_item_.OnDown -= this.OnDownEvent;
            ui_item_.OnRelease -= OnClickEvent;
            ui_item_ = null;
        }
    }

	/// <summary>
    /// 押し始め
    /// </summary>
    protected override void OnDownEvent()
    {
		if (active_button)
		{
			base.IconReversal();
			TextColorChange(true);
		}
    }
	
    /// <summary>
    /// 押した
    /// </summary>
    protected override void OnClickEvent()
    {
		if (active_button)
		{
			base.IconReversal();
			TextColorChange(false);
			_SceneManage.Send(0, null);
		}
    }
}
