/*
 * Turns tap gestures on the map into raycasts and hands the results to callbacks supplied by the
 * caller. A short tap waits 0.2 seconds so that a double tap can cancel it and zoom the camera
 * instead; a long tap acts at once unless a pinch is in progress. Each raycast records the hit
 * object on the object layers, optionally a marker, and the ground point on the map layer. Taps
 * inside the regions rejected by MoveCameraSystemManeger are ignored.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// マップで使用するタッチシステム
/// </summary>
public class MapTochSystemManeger : MonoBehaviour
{
	/// <summary>
	/// マップで使用しているカメラ
	/// </summary>
	[SerializeField]
	private Camera myCamera = null ;
	
	/// <summary>
	/// マップカメラ操作マネージャー
	/// </summary>
	private MoveCameraSystemManeger	move_manager_;

	/// <summary>
	/// マスク
	/// </summary>
	private LayerMask	obj_mask;

	private LayerMask	map_mask;
	
	private LayerMask	marker_mask;

	/// <summary>
	/// Marker raycasts run only while this is true; the marker layer itself is fixed in Start.
	/// </summary>
	private bool		marker_mask_enable;
	/// <summary>
	/// ray and hit are shared by CheckRayCastMap and CheckRayCast, so each call overwrites the
	/// other's last result.
	/// </summary>
	private Ray			ray = new Ray();
	private RaycastHit	hit = new RaycastHit();

	/// <summary>
	/// Set by CheckRayCast and cleared after being passed to a callback, so each hit object is
	/// delivered once.
	/// </summary>
	private GameObject	selectedGameObject = null;
	private GameObject	selectedGameObjectMarker = null;	

	private System.Action<GameObject>	action_charge_obj_ ;
	private System.Action<GameObject>	action_charge_marker_ ;
	private System.Action<Vector3>		action_charge_pos_ ;
	
	private System.Action<GameObject>	action_long_tap_obj_ ;
	private System.Action<GameObject>	action_long_tap_marker_ ;
	private System.Action<Vector3>		action_long_tap_pos_  ;

	/// <summary>
	/// Keeps the last map hit from a tap; a tap whose map ray misses passes the previous point to
	/// the position callbacks.
	/// </summary>
	private Vector3	hit_point = Vector3.zero ;
	private Vector3	map_point_ = Vector3.zero ;


	public bool	MarkerMaskEnable
	{
		get { return marker_mask_enable ; }
		set { marker_mask_enable = value ; }
	}
	
	public System.Action<GameObject>	action_charge_obj
	{
		set { action_charge_obj_ = value ; }
	}
	
	public System.Action<GameObject>	action_charge_marker
	{
		set { action_charge_marker_ = value ; }
	}
	
	public System.Action<Vector3>		action_charge_pos
	{
		set { action_charge_pos_ = value ; }
	}
	
	public System.Action<GameObject>	action_long_tap_obj
	{
		set { action_long_tap_obj_ = value ; }
	}
	
	public System.Action<GameObject>	action_long_tap_marker
	{
		set { action_long_tap_marker_ = value ; }
	}
	
	public System.Action<Vector3>		action_long_tap_pos
	{
		set { action_long_tap_pos_ = value ; }
	}
	
	public void	SetMapCamera( Camera map_camera )
	{
		myCamera = map_camera ;
	}
	
	
	/// <param name="obj_mask_name">OBJECTレイヤーに設定されているレイヤーの名前をください</param>
	/// <param name="map_mask_name">MAPレイヤーに設定されているレイヤーの名前をください </param>
	public void SetLayerMask( string obj_mask_name , string map_mask_name )
	{
		// Each name becomes a single bit: layer 8 gives the mask 1 << 8 = 256. Both masks are
		// replaced, not combined.
		obj_mask = 1 << LayerMask.NameToLayer( obj_mask_name ) ;		
		map_mask = 1 << LayerMask.NameToLayer( map_mask_name ) ;		
	}
	
	/// <summary>
	/// タッチで反応する対象を増やす
	/// </summary>
	public void AddObjLayerMask( string obj_mask_name )
	{
		AddObjLayerMask( ( 1 << LayerMask.NameToLayer( obj_mask_name ) ) ) ;
	}
	
	/// <summary>
	/// タッチで反応する対象を増やす
	/// </summary>
	public void	AddObjLayerMask( LayerMask	set_mask )
	{
		// OR only adds bits, so adding a layer already in the mask changes nothing.
		obj_mask = obj_mask | set_mask ; 	
	}
	
	/// <summary>
	/// タッチで反応する対象を減らす
	/// </summary>
	public void DeleteObjLayerMask( string obj_mask_name )
	{
		DeleteObjLayerMask( ( 1 << LayerMask.NameToLayer( obj_mask_name ) ) ) ;
	}
	
	/// <summary>
	/// タッチで反応する対象を減らす
	/// </summary>
	public void DeleteObjLayerMask( LayerMask	set_mask )
	{
		// AND with the complement clears only the given bits: 0b0110 with 0b0100 removed leaves
		// 0b0010.
		obj_mask = obj_mask & ~set_mask ; 	
	}
	
	/// 指定した座標から Mapマスクに対してレイを飛ばした時にあたる位置を取得する 
	public Vector3 CheckRayCastMap(Vector3 pos)
	{
		// Takes viewport coordinates from 0 to 1, unlike CheckRayCast, which takes screen pixels;
		// before the first hit the result is Vector3.zero.
		ray = myCamera.ViewportPointToRay(pos);
		// On a miss, the last ground point found here is returned.
		if( Physics.Raycast(ray, out hit, Mathf.Infinity, map_mask) )
		{
			map_point_ = ray.GetPoint(hit.distance);
		}
		return map_point_;
	}
		
	
	
	void OnEnable()
	{
		// Subscribed only while the component is enabled and removed in OnDisable, so a disabled
		// map ignores gestures.
		IT_Gesture.onDoubleTapE += onDoubleTap ;
		IT_Gesture.onShortTapE  += OnTap ;
		IT_Gesture.onLongTapE   += OnLongTap ;
	}
	 
	void OnDisable()
	{
		IT_Gesture.onDoubleTapE -= onDoubleTap ;
		IT_Gesture.onShortTapE  -= OnTap ;
		IT_Gesture.onLongTapE   -= OnLongTap ;
	}
	
	// Use this for initialization
	void Start () {
		move_manager_ = gameObject.GetComponent<MoveCameraSystemManeger>();
		// Marker raycasts always use the layer named MapIconMarker.
		marker_mask = ( 1 << LayerMask.NameToLayer( "MapIconMarker" ));	
	
	}
	
	private void OnTap ( Vector2 pos ) {

		if(move_manager_.NeglectPositionCheck(pos))
		{
			// Started by name so that onDoubleTap can stop this pending coroutine with
			// StopCoroutine and the same name.
			StartCoroutine("TapCoroutine" , pos );
		}
	}

	private void onDoubleTap( Vector2 pos ){
		if(move_manager_.NeglectPositionCheck(pos)){
			move_manager_.onDoubleTap(pos);
			// Stops a short-tap coroutine still inside its 0.2 second wait, so the double tap
			// replaces that tap's callbacks; a tap whose wait has already ended is not undone.
			StopCoroutine("TapCoroutine");
		}
	}
	
	private IEnumerator TapCoroutine(Vector2 pos )
	{
		yield return new WaitForSeconds(0.2f) ; 
		// Each callback set here is called whether or not its ray hit anything, so the object and
		// marker callbacks can receive null.
		if(CheckRayCast(pos, ref hit_point))
		{
			if( action_charge_obj_ != null )
			{	
				action_charge_obj_( selectedGameObject ) ;
				selectedGameObject = null ;
			}
			if( action_charge_marker_ != null )
			{	
				action_charge_marker_( selectedGameObjectMarker ) ;
				selectedGameObjectMarker = null ;
			}
			if( action_charge_pos_ != null )
			{	
				action_charge_pos_( hit_point ) ;
			}
			
			
		}	
	}

	private void OnLongTap ( Tap tap ) {

		// Long taps during a pinch are dropped so a two-finger zoom does not also select.
		if(move_manager_.Pinch)
		{
			return ;	
		}
	
		if(CheckRayCast(tap.pos, ref hit_point))
		{	
			// The marker callback runs before the object callback here, the reverse of the
			// short-tap order.
			if( action_long_tap_marker_ != null )
			{	
				action_long_tap_marker_( selectedGameObjectMarker ) ;
				selectedGameObjectMarker = null ;
			}
			if( action_long_tap_obj_ != null )
			{	
				action_long_tap_obj_( selectedGameObject ) ;
				selectedGameObject = null ;
			}
			if( action_long_tap_pos_ != null )
			{	
				action_long_tap_pos_( hit_point ) ;
			}
			
		}
		
	}

	private bool CheckRayCast(Vector2 pos, ref Vector3 hit_pos)
	{	
		// Rejects positions in the regions excluded by the camera manager; for a short tap this
		// check is made a second time after the delay.
		if(!move_manager_.NeglectPositionCheck(pos))
		{
			return false;
		}
	
		// Both selections are cleared first so a miss on this tap never reports an object from an
		// earlier one.
		selectedGameObject = null ;
		selectedGameObjectMarker = null ;
		if(myCamera != null)
		{
			ray = myCamera.ScreenPointToRay(pos);
			if( Physics.Raycast(ray, out hit, Mathf.Infinity, obj_mask)) {
				selectedGameObject = hit.collider.gameObject;
				
			}	
			
			if( marker_mask_enable && Physics.Raycast(ray, out hit, Mathf.Infinity, marker_mask)) {
				selectedGameObjectMarker = hit.collider.gameObject;
				
			}
			
			if( Physics.Raycast(ray, out hit, Mathf.Infinity, map_mask)) {
				hit_pos = ray.GetPoint(hit.distance);
			}

				// Returns true whenever the camera is set and the position allowed, even if no ray
				// hit.
				return true;
		}
		return false;
	}


}
