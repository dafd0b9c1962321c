/*
 * A map button that, on click, steps to its next sprite entry, advances its TextAppoint text if
 * one exists, and asks MapIconManage to change the maker.
 */
using UnityEngine;

public class MakerIcon : MapIconButton
{
	public MakerIcon()
	{
	}

	private void Start()
	{
		this.text_appoint_ = base.GetComponent<TextAppoint>();
	}

	protected override void OnClick()
	{
		// IndexNext clamps, so on the last entry the sprite does not change.
		this.IndexNext();
		if (this.text_appoint_)
		{
			this.text_appoint_.TextChange();
		}
		if (this._map_icon_manage_)
		{
			this._map_icon_manage_.MakerChange();
		}
	}

	private TextAppoint text_appoint_;
}
