/*
 * Quiet call icon with empty down and up handlers; a click runs the base handling and then toggles
 * quiet call mode, but only when a manager is set.
 */
using UnityEngine;

public class QuietIcon : MapIconButton
{
	public void SetActive(bool active)
	{
		gameObject.SetActive(active);
	}

	protected override void OnDown()
	{}
	protected override void OnUp()
	{}
	protected override void OnClick()
	{
		if( _map_icon_manage_ )
		{
			base.OnClick();
			_map_icon_manage_.CallQuietModeChange();
		}
	}
}
