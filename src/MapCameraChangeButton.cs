/*
 * A map button whose click passes itself to MapIconManage.MapCameraViewChange. SetViewType shows
 * entry 0 for true and entry 1 for false, on both the sprite and the text.
 */
using UnityEngine;

public class MapCameraChangeButton : MapIconButton
{
	public MapCameraChangeButton()
	{
	}

	private void Start()
	{
		this.text_appoint_ = base.GetComponent<TextAppoint>();
	}

	protected override void OnClick()
	{
		if (this._map_icon_manage_)
		{
			this._map_icon_manage_.MapCameraViewChange(this);
		}
	}

	public void SetViewType(bool set_view)
	{
		int num = (!set_view) ? 1 : 0;
		this.SetSwitch(num);
		if (this.text_appoint_)
		{
			this.text_appoint_.SetTextChange(num);
		}
	}

	private TextAppoint text_appoint_;
}
