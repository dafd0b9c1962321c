/*
 * A map button that, on click, asks MapIconManage to change the map. MapChange uses the
 * RadarMapType's integer value as both the text index and the sprite entry, and SetSwitch clamps
 * the sprite entry.
 */
using UnityEngine;

public class MapChangeButton : MapIconButton
{
	public MapChangeButton()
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
			this._map_icon_manage_.MapChange();
		}
	}

	public void MapChange(RadarMapType map)
	{
		int num = (int)map;
		int textChange = (int)map;
		if (this.text_appoint_)
		{
			this.text_appoint_.SetTextChange(textChange);
		}
		this.SetSwitch(num);
	}

	private TextAppoint text_appoint_;
}
