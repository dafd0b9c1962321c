/*
 * Connects the map screen's icon buttons to a RadarSystem in both directions. Init registers this
 * class's setters as the radar's change callbacks, so radar state changes refresh the icons, the
 * text and the layout. It also subscribes to the skeleton toggle manager, the map-type toggle
 * group and the chase button, whose handlers call back into the radar. Init must run before any
 * input arrives, because every handler reads _radar. The sound service is only fetched in Start,
 * so the handlers that play sounds rely on Start having already run. InitIcon captures the
 * call-icon positions that SetHeliAndQuietButton later reuses to lay out the icons.
 */
using UnityEngine;

public class MapIconManage : MonoBehaviour
{
	[SerializeField]
	private SkeltonUIToggleManager toggle_manager_;
	[SerializeField]
	private LayoutTweenManager tween_manager_;
	
	[SerializeField]
	private MapPlayerChaseButton map_player_chase_;

	[SerializeField]
	private tk2dUIItem map_player_chase_ui_;
	[SerializeField]
	private AnimIcon map_player_chase_anim_;

	
	[SerializeField]
	private MapCameraChangeButton[] map_view_changes_;

	[SerializeField]
	private MapChangeButton map_change_;
	[SerializeField]
	private tk2dUIToggleButtonGroup map_change_toggle;

	[SerializeField]
	private HelicopterIcon[] helicopter_icon_;
	[SerializeField]
	private QuietIcon[] quiet_icon_;

	[SerializeField]
	private TextAppoint text_appoint_;

	[SerializeField]
	private Transform uiRightTopAnchor;
	
	/// <summary>
	/// Right-top anchor offsets: index 1 is used with no call icon shown, 2 with one, and 3 with
	/// both; index 0 is not read in this class.
	/// </summary>
	private Vector2[] AnchorPositionList = {new Vector2(-55.0f, -20.0f), new Vector2(-10.0f, 5.4f), new Vector2(1.5f, 5.4f), new Vector2(8.3f, 5.4f)};
	/// <summary>
	/// Filled by InitIcon from the icons' editor positions. SetHeliAndQuietButton reads slot 0 for
	/// the heli icons, and reads slot 1 for the quiet icons only when both kinds are shown.
	/// </summary>
	private Vector3[] icon_position_heli_and_quiet = new Vector3[2];

	/// <summary>
	/// True while either call icon is visible; while it is false, choosing the quiet toggle only
	/// plays a beep.
	/// </summary>
	private bool call_button_use = false;

	//-----------------------------------------------------
	private RadarSystem _radar;

	private SoundEffectService se_service_;
	#region Maker
	System.Action maker_change_;
	/// <summary>
	/// Write-only; MakerChange invokes the stored action when one is set.
	/// </summary>
	public System.Action SetMakerChange
	{
		set{ maker_change_ = value;}
	}
	#endregion
	//-----------------------------------------------------
	#region Unity Function

	static int debug_cnt = 0;

	/// <summary>
	/// Assigns the radar's callback properties, so the instance that ran Init last is the one that
	/// receives radar updates.
	/// </summary>
	public void Init(RadarSystem radar)
	{
		toggle_manager_.toggleChengeEvent += ChangeSkeletonUIIconToggle;

		_radar = radar;
		_radar.SetPlayerChaseChange		= SetCahaseLock;
		_radar.SetMapTypeChange			= SetMapChange;
		_radar.SetHeliAndQuietActiveChange = SetHeliAndQuietButton;
		_radar.SetMapViewChange			= SetViewType;
		_radar.SetCallHeliChange		= SetHelicopterIconLight;
		_radar.SetCallQuietChange		= SetQuietIconLight;

		map_change_toggle.OnChange += MapChangeOnToggle;
		map_player_chase_ui_.OnClick += PlayerChaseChange;

		map_player_chase_anim_.SetIconStart();

		// Syncs the view buttons with the camera's current view type before the icons are laid
		// out.
		SetViewType(_radar.GetMoveCameraSystem.GetViewType);
		InitIcon();

		// 初期表示
		SetCahaseLock( radar.GetPlayerChase );
	}

	/// <summary>
	/// Any active heli or quiet call mode is cancelled first, so switching toggles never leaves a
	/// call pending.
	/// </summary>
	void ChangeSkeletonUIIconToggle(int toggle_index)
	{
		if( _radar.GetCallQuietMode )
			_radar.ChangeQuietMode(false);

		if( _radar.GetCallHeliMode )
			_radar.ChangeHeliMode(false);

		// The chase and takeMyTime toggles both pick text 1 when chase is on and text 0 when it is
		// off; every other toggle uses its own index as the text index.
		if( toggle_index == (int)skeletonIconKind.Player_Chase_Change )
		{
			PlayerChaseChange();

			if( _radar.GetPlayerChase )
			{
				text_appoint_.SetTextChange(1);
			}
			else
			{
				text_appoint_.SetTextChange(0);
			}
		}
		else if( toggle_index == (int)skeletonIconKind.takeMyTime )
		{
			if( _radar.GetPlayerChase )
			{
				text_appoint_.SetTextChange(1);
			}
			else
			{
				text_appoint_.SetTextChange(0);
			}
		}
		else
		{
			text_appoint_.SetTextChange(toggle_index);
		}
		
		// If the quiet toggle is chosen while call icons are shown, it falls through to the else
		// branch and plays the close and enter sounds like other toggles.
		if( toggle_index == (int)skeletonIconKind.quiet && call_button_use == false )
		{		
			se_service_.Play ( SoundEffect.BEEP );
		}
		else
			if(toggle_index != (int)skeletonIconKind.Map_Change &&toggle_index != (int)skeletonIconKind.takeMyTime)
		{
			se_service_.Play ( SoundEffect.CLOSE );

			int id = 0;

			// Example: with debug_cnt at 2, SKELETON_ENTER_3 plays, the counter reaches 3 and is
			// reset to 0.
			switch(debug_cnt)
			{
			case 0:
					id = se_service_.Play ( SoundEffect.SKELETON_ENTER_1 );
				break;

			case 1:	
					id = se_service_.Play ( SoundEffect.SKELETON_ENTER_2 );
				break;

			case 2:
					id = se_service_.Play ( SoundEffect.SKELETON_ENTER_3 );
				break;
			}

			se_service_.ChangeVolume ( id , 0.7f );

			debug_cnt += 1;
			if ( debug_cnt > 2 ) debug_cnt = 0;
		}


		// The layout tween runs for every index, including those that play no sound.
		tween_manager_.ToggleLayOutChange(toggle_index);
	}

	public void PlayerChaseChange()
	{
		if(_radar)
		{
			_radar.GetMoveCameraSystem.PlayerChaseChange();
		}
	}
	/// <summary>
	/// A press on the button for the view that is already active is ignored (button 2 when the view
	/// type is true, button 1 when it is false); any other press flips the view.
	/// </summary>
	public void MapCameraViewChange(MapCameraChangeButton button)
	{
		if(_radar.GetMoveCameraSystem.GetViewType == true)
		{
			if(button == map_view_changes_[2])
				return;
		}
		else
		{
			if(button == map_view_changes_[1])
				return;
		}

		if(_radar)
		{
			_radar.GetMoveCameraSystem.MapViewTypeChange();
		}

	}

	public void CallHeliModeChange()
	{
		if(_radar)
			_radar.ChangeHeliMode(!_radar.GetCallHeliMode);
	}
	public void CallQuietModeChange()
	{
		if(_radar)
			_radar.ChangeQuietMode(!_radar.GetCallQuietMode);
	}
	public void MapChange()
	{
		if(_radar)
			_radar.ChangeMapType();
	}
	public void MakerChange()
	{
		if( maker_change_ != null ){
			maker_change_();
		}
	}

	bool toggle_change = false;
	/// <summary>
	/// SetMapChange sets toggle_change before assigning SelectedIndex, so a change event raised by
	/// that assignment is not sent back to the radar; the flag is cleared after every event.
	/// </summary>
	void MapChangeOnToggle( tk2dUIToggleButtonGroup toggle )
	{
		if( toggle_change == false )
			_radar.ChangeMapType( (RadarMapType)toggle.SelectedIndex );

		toggle_change = false;
	}
	#endregion

	#region Callback
	/// <summary>
	/// Radar callback for the chase state. It shows or hides the lock and moves the text between
	/// index 1 (chase on, from takeMyTime) and index 0 (chase off, from Player_Chase_Change).
	/// </summary>
	void SetCahaseLock(bool chase)
	{
		if( map_player_chase_ )
			map_player_chase_.ChaseRock( chase );

		if(chase == true)
		{
			map_player_chase_anim_.IconSelect();

			if(text_appoint_.Index == (int)skeletonIconKind.takeMyTime)
				text_appoint_.SetTextChange(1);
		}

		if(chase == false)
		{	
			if(text_appoint_.Index == (int)skeletonIconKind.Player_Chase_Change)
				text_appoint_.SetTextChange(0);

			map_player_chase_anim_.Cancel();
		}
	}
	void SetMapChange(RadarMapType map)
	{
		if( map_change_ ){
			map_change_.MapChange( map );
		}
		if( map_change_toggle )
		{
			toggle_change = true;
			map_change_toggle.SelectedIndex = (int)map;
		}
	}
	void SetViewType(bool view_type)
	{
		for (int index = 0; index < map_view_changes_.Length; index++)
		{
			map_view_changes_[index].SetViewType(view_type);
		}
	}

	/// <summary>
	/// When both kinds are shown, heli icons use slot 0 and quiet icons slot 1, with anchor 3. When
	/// only one kind is shown, both use slot 0 (only the active one is visible), with anchor 2.
	/// With none, anchor 1 is used.
	/// </summary>
	void SetHeliAndQuietButton(bool heli_avtive, bool quiet_active)
	{
		call_button_use = (heli_avtive || quiet_active);

		for(int num = 0; num < helicopter_icon_.Length; num++)
		{
			helicopter_icon_[num].gameObject.SetActive(heli_avtive);
		}

		for(int num = 0; num < quiet_icon_.Length; num++)
		{
			quiet_icon_[num].gameObject.SetActive(quiet_active);
		}

		if(heli_avtive == true && quiet_active == true)
		{
			for(int num = 0; num < helicopter_icon_.Length; num++)
			{
				helicopter_icon_[num].transform.localPosition = icon_position_heli_and_quiet[0];
			}

			for(int num = 0; num < quiet_icon_.Length; num++)
			{
				quiet_icon_[num].transform.localPosition = icon_position_heli_and_quiet[1];
			}

			uiRightTopAnchor.localPosition = (Vector3)AnchorPositionList[3];
		}
		else if(heli_avtive == true || quiet_active == true)
		{
			for(int num = 0; num < helicopter_icon_.Length; num++)
			{
				helicopter_icon_[num].transform.localPosition = icon_position_heli_and_quiet[0];
			}

			for(int num = 0; num < quiet_icon_.Length; num++)
			{
				quiet_icon_[num].transform.localPosition = icon_position_heli_and_quiet[0];
			}

			uiRightTopAnchor.localPosition = (Vector3)AnchorPositionList[2];
		}
		else
		{
			uiRightTopAnchor.localPosition = (Vector3)AnchorPositionList[1];
		}
	}

	/// <summary>
	/// Acts only when the state differs from the first quiet icon's right_ flag, so the array must
	/// not be empty. Lighting quiet plays ENTER and unlights the heli icons, so both calls are
	/// never lit together; unlighting plays CANCEL.
	/// </summary>
	void SetQuietIconLight(bool light)
	{
		if(quiet_icon_[0].right_ != light)
		{
			for(int num = 0; num < quiet_icon_.Length; num++)
			{
				quiet_icon_[num].SetReversal(light);
			}

			if(light == true)
			{
				se_service_.Play ( SoundEffect.ENTER );


				for(int num = 0; num < helicopter_icon_.Length; num++)
				{
					helicopter_icon_[num].SetReversal(false);
				}
			}
			else
			{
				se_service_.Play ( SoundEffect.CANCEL );
			}
		}
	}

	/// <summary>
	/// Same as SetQuietIconLight, but no sound plays when the light turns off.
	/// </summary>
	void SetHelicopterIconLight	(bool light)
	{
		if(helicopter_icon_[0].right_ != light)
		{
			for(int num = 0; num < helicopter_icon_.Length; num++)
			{
				helicopter_icon_[num].SetReversal(light);
			}

			if(light == true)
			{
				se_service_.Play ( SoundEffect.ENTER );

				for(int num = 0; num < quiet_icon_.Length; num++)
				{
					quiet_icon_[num].SetReversal(false);
				}
			}
		}
	}
	#endregion

		void Start ()
		{
			se_service_ = Common.Instance().GetManager<SoundEffectService>();
		}

		/// <summary>
		/// Resets the anchor to the no-call position and reads element 0 of each icon array, so
		/// both arrays need at least one element.
		/// </summary>
		private void InitIcon()
		{
				uiRightTopAnchor.localPosition = (Vector3)AnchorPositionList[1];
				
				if(helicopter_icon_[0])
				{

					icon_position_heli_and_quiet[(int)ICON_ORDER.HELI] = helicopter_icon_[0].transform.localPosition;
				}
	
				if(quiet_icon_[0])
				{

					icon_position_heli_and_quiet[(int)ICON_ORDER.QUIET] = quiet_icon_[0].transform.localPosition;
				}

				map_change_.gameObject.SetActive(true);
		}
}
