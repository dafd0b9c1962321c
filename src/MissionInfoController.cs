/*
 * Fills the mission info window: it shows or hides the window, sets the main and sub text either
 * by localization key or as raw text, and updates the time and area widgets. Every setter checks
 * its target reference first and silently does nothing when the target is unassigned.
 */
using UnityEngine;

public class MissionInfoController : MonoBehaviour
{
	[SerializeField]
	private GameObject _mission_window_;
	[SerializeField]
	private LocalizeTextMesh _main_text;
	[SerializeField]
	private LocalizeTextMesh _sub_text;
	[SerializeField]
	private TextScroll _main_text_scroll;
	[SerializeField]
	private TextScroll _sub_text_scroll;
	[SerializeField]
	private IncrementsMinute time_;
	[SerializeField]
	private MapArea area_;

	void Start()
	{
	
	}
	void Update()
	{
	
	}

	public void MissionWindowActive(bool active)
	{
		if( _mission_window_ )
		{
			_mission_window_.SetActive(active);
		}
	}
	/// <summary>
	/// The old key is read before the new key is assigned. The scroll restarts only when the key
	/// actually changes, so repeating the same key keeps the current scroll position.
	/// </summary>
	public void SetTextKey( string key )
	{
		if( _main_text ){
			string logo_key = _main_text.Key;
			_main_text.Key = key;
			if( logo_key != key )
			{
				_main_text_scroll.StopScroll();
				_main_text_scroll.StartScroll();
			}
		}
	}
	/// <summary>
	/// Same restart-on-change rule as SetTextKey, but it compares the displayed text.
	/// </summary>
	public void SetText( string text )
	{
		if( _main_text ){
			string logo_tex = _main_text.GetText();
			_main_text.SetText( text );
			if( logo_tex != text )
			{
				_main_text_scroll.StopScroll();
				_main_text_scroll.StartScroll();
			}
		}
	}
	
	public void SetSubTextKey( string key )
	{
		if( _sub_text ){
			string logo_key = _sub_text.Key;
			_sub_text.Key = key;
			if( logo_key != key )
			{
				_sub_text_scroll.StopScroll();
				_sub_text_scroll.StartScroll();
			}
		}
	}
	public void SetSubText( string text )
	{
		if( _sub_text ){
			string logo_tex = _sub_text.GetText();
			_sub_text.SetText( text );
			if( logo_tex != text )
			{
				_sub_text_scroll.StopScroll();
				_sub_text_scroll.StartScroll();
			}
		}
	}

	/// <summary>
	/// Time is assigned before both refresh calls so that they use the new value.
	/// </summary>
	public void SetTime( int time )
	{
		if( time_ ){
			time_.Time = time;
			time_.RefreshTime();
			time_.RefreshInvokeTime();
		}
	}
	public void SetArea( LocationId location )
	{
		if( area_ ){
			area_.SetArea( location );
		}
	}
}
