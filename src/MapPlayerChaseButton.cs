/*
 * A map button that shows or hides its lock and text objects with the chase state and forwards
 * clicks to MapIconManage.PlayerChaseChange.
 */
using UnityEngine;

public class MapPlayerChaseButton : MapIconButton
{
	[SerializeField]
	private GameObject _rock;
	[SerializeField]
	private GameObject _text;

	public void ChaseRock(bool player_rock)
	{
		if(_rock != null)
		{
			_rock.SetActive(player_rock);
		}
		
		if(_text != null)
		{
			_text.SetActive(player_rock);
		}
	}
	protected override void OnClick(){
		if( _map_icon_manage_ ){
			_map_icon_manage_.PlayerChaseChange();
		}
	}
}
