/*
 * One track button in the list, showing the track name through a localized text mesh. Selection or
 * a press swaps the on and off button objects and the title color, and an overlong title is
 * scrolled with iTween. Selecting calls OnButton, which disables touch and starts scrolling.
 * Deselecting stops the scroll and re-enables touch. Press and release arrive from _UIItem events
 * hooked in Awake.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// トラックリストアイテム.
/// </summary>
public class TrackListItem : NewBaseListItem<TrackListItem, TrackData>
{
	[SerializeField] private TextMesh _Title = null;
	[SerializeField] private LocalizeTextMesh _OnText = null;
	
	[SerializeField] private GameObject _OnButton = null;
	[SerializeField] private GameObject _OffButton = null;

	[SerializeField] private Color _OnColor = Color.black;
	[SerializeField] private Color _OffColor = Color.white;

	[SerializeField] private float _MoveSpeed = 0.001f;
	[SerializeField] private float _MoveLength = 7.9f;
	[SerializeField] private float _Scale = 8.08f;

	private Vector3 target_pos_ = Vector3.zero;

	public override void SetData( TrackData data, bool is_exist )
	{
		base.SetData( data , is_exist);

		_OnText.Key = data.track_name;
	}

	public override void Exit()
	{
		Select( false );
		target_pos_ = Vector3.zero;
	}

	public override void Select( bool is_select )
	{
		base.Select( is_select );

		if( is_select ) OnButton();
		else OffButton();
	}

	public void StartScroll()
	{
		// space is the rendered title width divided by _Scale, and the target lies space + 0.5
		// left of the current position. Scrolling starts only if space exceeds _MoveLength. For
		// example, a width of 80.8 with scale 8.08 gives a space of 10, which is over 7.9, so the
		// target x is start − 10.5.
		float space = _Title.GetComponent<Renderer>().bounds.size.x / _Scale;//表示文字がボタンに収まらない場合
		target_pos_ = _Title.transform.localPosition;
		target_pos_.x -= ( space + 0.5f );

		if( _MoveLength >= space ) return;

		Hashtable hash = new Hashtable();
		hash[ "position" ] = target_pos_;
		hash[ "speed"    ] = _MoveSpeed;
		hash[ "islocal"  ] = true;
		hash[ "delay"    ] = 0.5f;
		hash[ "easetype" ] = iTween.EaseType.linear;
		// On arrival iTween calls ReStartScroll on this object, which keeps the scroll looping.
		hash[ "oncomplete" ]        = "ReStartScroll";
		hash[ "oncompletetarget" ]  = gameObject;
		iTween.MoveTo( _Title.gameObject, hash );
	}

	public void StopScroll()
	{
		_Title.transform.localPosition = Vector3.zero;
		iTween.Stop( _Title.gameObject );
	}

	public TrackData TrackData { get { return data_; } }

	private void OnButton()
	{
		TouchEnable( false );

		_OnButton.SetActive( true );
		_OffButton.SetActive( false );
		_Title.color = _OnColor;

		StartScroll();
	}

	private void OffButton()
	{
		StopScroll();

		TouchEnable( true );

		_OnButton.SetActive( false );
		_OffButton.SetActive( true );
		_Title.color = _OffColor;
	}

	private void ReStartScroll()
	{
		// Each pass restarts from x = _MoveLength toward the same target with no delay, so the
		// title wraps around until StopScroll.
		Vector3 pos = _Title.transform.localPosition;
		pos.x = _MoveLength;
		_Title.transform.localPosition = pos;

		Hashtable hash = new Hashtable();
		hash[ "position" ] = target_pos_;
		hash[ "speed"    ] = _MoveSpeed;
		hash[ "islocal"  ] = true;
		hash[ "easetype" ] = iTween.EaseType.linear;
		hash[ "oncomplete" ]        = "ReStartScroll";
		hash[ "oncompletetarget" ]  = gameObject;
		iTween.MoveTo( _Title.gameObject, hash );
	}

	private void OnDown()
	{
		_Title.color = _OnColor;
		_OnButton.SetActive( true );
		_OffButton.SetActive( false );
	}

	private void OnUp()
	{
		// Release restores the off look only when the item is unselected, so a selected item keeps
		// its highlight.
		if( !IsSelect() )
		{
			_Title.color = _OffColor;
			_OnButton.SetActive( false );
			_OffButton.SetActive( true );
		}
	}

	protected override void Awake()
	{
		base.Awake();
		_UIItem.OnUp += new System.Action( OnUp );
		_UIItem.OnDown += new System.Action( OnDown );
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		_UIItem.OnUp -= new System.Action( OnUp );
		_UIItem.OnDown -= new System.Action( OnDown );
	}
}
