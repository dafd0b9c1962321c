/*
 * A single list row that shows its name in both an up object and a down object and switches
 * between them on press and release. Index -1 disables the collider, so dummy rows never take
 * taps. Tap handlers are attached on enable and detached on disable. A click shows the down state
 * and then reports the row to its callback.
 */
using UnityEngine;

public class PlatformListItem : MonoBehaviour
{
	#region Member
	[SerializeField]
	private TextMesh _UpName;
	[SerializeField]
	private TextMesh _DownName;
	[SerializeField]
	private tk2dUIItem _UIItem;
	[SerializeField]
	private BoxCollider _Collider;
	[SerializeField]
	private GameObject _UpGameObject;
	[SerializeField]
	private GameObject _DownGameObject;
	#endregion

	#region PublicMethod
	/// <summary>
	/// Always resets to the up state; the collider is only ever disabled here, never re-enabled.
	/// </summary>
	public void Init( PlatformList.PlatformData data, System.Action< PlatformListItem > select_event )
	{
		Data		= data;
		_UpName.text	= data.Name;
		_DownName.text	= data.Name;
		if( data.Index == -1 )
		{
			_Collider.enabled	= false;
		}
		select_event_	= select_event;

		SetState( false );
	}
	public void Exit()
	{
		select_event_	= null;
	}
	public string Host{get{ return Data.Host; } }
	public int Index{get{ return Data.Index; } }
	#endregion

	#region PrivateMethod
	private void ButtonClick()
	{
		ButtonDown();

		if( select_event_ != null )
		{
			select_event_( this );
		}
	}
	private void ButtonDown()
	{
		SetState( true );
	}
	private void ButtonUp()
	{
		SetState( false );
	}
	private void SetState( bool is_down )
	{
		_UpGameObject.SetActive( !is_down );
		_DownGameObject.SetActive( is_down );
	}
	#endregion

	#region NonSerialized
	private System.Action < PlatformListItem > select_event_;
	/// <summary>
	/// Holds a copy of the struct passed to Init; Host and Index read from it.
	/// </summary>
	public PlatformList.PlatformData Data{ private set; get; }
	#endregion // 非シリアル

	#region Mono
	void OnEnable()
	{
		_UIItem.OnClick		+= ButtonClick;
		_UIItem.OnDown		+= ButtonDown;
		_UIItem.OnUp		+= ButtonUp;
	}
	void OnDisable()
	{
		_UIItem.OnClick		-= ButtonClick;
		_UIItem.OnDown		-= ButtonDown;
		_UIItem.OnUp		-= ButtonUp;
	}
	#endregion // モノ
}
