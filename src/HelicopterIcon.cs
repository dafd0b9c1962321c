/*
 * A map button that ignores press and release sprite swaps. On click, it acts only when a
 * MapIconManage was found and then asks it to switch call-heli mode.
 */
using UnityEngine;

public class HelicopterIcon : MapIconButton
{
	public HelicopterIcon()
	{
	}

	protected override void OnDown()
	{
	}

	protected override void OnUp()
	{
	}

	protected override void OnClick()
	{
		if (this._map_icon_manage_)
		{
			base.OnClick();
			this._map_icon_manage_.CallHeliModeChange();
		}
	}
}
