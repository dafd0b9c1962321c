/*
 * Turns drag and pinch gestures into a camera position and zoom value with a short inertia, clamps
 * both to configured limits, and passes them each frame to the action_update callback; it reads
 * the camera transform but leaves moving it to that callback. Gesture handlers only store speeds
 * and flags. Update decays those speeds, applies them to the current position and zoom, runs any
 * pending animated zoom from a double tap or ZoomMagnificationChange, and feeds the new zoom back
 * into the speed rate. NeglectPositionCheck and DragLimitPositionCheck decide which screen
 * positions may pan, pinch or tap.
 */
using UnityEngine;

//マップの視点移動
//上下左右移動　ドラッグ
//ズーム　ピンチ

public class MoveCameraSystemManeger : MonoBehaviour
{
	[SerializeField]
	private float dragMoveSpeed = 0.053f;
	
	[SerializeField]
	private float zoomSpeedModifier = 0.15f;
	
	//タッチコントローラーを使用する場合にスピードを減速させて使用する
	//視線をマップ上固定にするなどのギミックの場合360度全方向にスクロール幅を分散させることでスクロール軸がバラツクのでそれを矯正する
	private float tochSpeedRate = 1.0f ;
	
	/// <summary>
	/// Zoom values are negative: x is the nearest allowed value and y the farthest, so every clamp
	/// keeps the zoom between y and x, -1000 and -20 by default.
	/// </summary>
	[SerializeField]
	private Vector2 ZoomLimit = new Vector2(-20.0f , -1000.0f);
	[SerializeField]
	private Vector2 PositionMinLimit = new Vector2(-500.0f, -500.0f);
	[SerializeField]
	private Vector2 PositionMaxLimit = new Vector2(500.0f, 500.0f);
	/// <summary>
	/// Entered as fractions of the screen and multiplied by the screen size in Start; a max of (1,
	/// 1) on a 1920 by 1080 screen becomes (1920, 1080) pixels.
	/// </summary>
	[SerializeField]
	private Vector2 dragLimit_max = new Vector2(1.0f , 1.0f);
	[SerializeField]
	private Vector2 dragLimit_min = new Vector2(0.0f , 0.0f);
	
	
	
	private SkeltonUIMoveManager	ui_move ;

	/// <summary>
	/// Screen regions where touches are rejected, read by NeglectPositionCheck.
	/// </summary>
	private Transform		neglect_position_rt_anchor ;
	private Transform		neglect_position_min_anchor ;
	private Transform		neglect_position_max_anchor ;
	
	private Vector2			move_speed = Vector2.zero; 
	private float			zoom_speed ; 
	
	/// <summary>
	/// When true and a camera transform is set, drags are rotated by the camera's z angle before
	/// use.
	/// </summary>
	private bool			view_type ;

	private Transform		move_camera_transform_ ;
	
	/// <summary>
	/// Holds the clamped camera position passed to action_update, not a speed; being a Vector2 it
	/// drops the transform's z.
	/// </summary>
	private Vector2			tmp_move_speed_ = Vector2.zero ;
	private Vector2			drag_move_speed_ = Vector2.zero ;
	
	/// <summary>
	/// Drag inertia lasts 0.1 seconds: drag_rest_time_ falls from 1 to 0 over that time in Update.
	/// </summary>
	private float 			drag_inertia_time_ = 0.1f ;
	
	private float			drag_rest_time_ ;
	
	
	//マップで表示している中心位置のみ他の情報で表示したい為の処理
	//カメラのポジションを修正する
	//カメラのポジションを修正する際に事前に他の情報を取得する為に使用する
	private float			tmp_zoom_pos_z ;
	
	//Zoomの時はドラッグ情報とは別で調整する
	private float			zoom_change_speed_ ;
	/// <summary>
	/// Pinch inertia lasts 0.2 seconds, twice as long as a drag.
	/// </summary>
	private float			zoom_inertia_time_ = 0.2f ;
	
		
	private float			zoom_rest_time_ ;
	
	private Vector2			initial_position  = Vector2.zero;
	
	/// <summary>
	/// Finger positions from the first frame of a pinch; they stay fixed until the touch ends, so
	/// the limit check in OnPinch keeps judging where the pinch began.
	/// </summary>
	private Vector2			initial_pinch_position1  = Vector2.zero;
	private Vector2			initial_pinch_position2  = Vector2.zero;
	
	private bool			draging = false;
	private bool			pinch_act = false;
	
	
	/// <summary>
	/// Per-frame step of the animated zoom toward to_zoom; the animation runs only while
	/// to_zoom_mode is true.
	/// </summary>
	private float			to_zoom_distance;
	private float			to_zoom ;
	
	/// <summary>
	/// Fraction of the farthest zoom used as the middle double-tap level; 0.5 with the default
	/// limits gives about -500.
	/// </summary>
	private float			mediam_zoom_rate_ = 0.5f ;
	
	private bool			to_zoom_mode = false ;


	private System.Action<Vector2>		action_drag_ ;
	private System.Action<float>		action_pinch_ ;

	private System.Action<Vector3,float>		action_update_ ;
	private System.Action						action_dobble_tap_ ;
	
	/// <summary>
	/// Zoom at which the speed rate is 1; Update sets the rate to zoom / -50, so at -200 drags and
	/// pinches run four times faster.
	/// </summary>
	private const float		_ZoomStandard = -50.0f ;

	public Vector2 GetDragLimitPositionMax
	{ 
		get { return dragLimit_max ; }
	}

	public Vector2 GetDragLimitPositionMin
	{ 
		get { return dragLimit_min ; }
	}

	
	public bool Drag
	{
		set { draging = value ; }
		get { return draging ; }	
	}
	
	public bool Pinch
	{
		get { return pinch_act ; }	
	}
	
	
	//押しても反応しないポジションの指定
	public Transform	SetNeglectPositionRT
	{
		set { neglect_position_rt_anchor = value ; }	
	}
	
	public Transform	SetNeglectPositionOutMax
	{
		set { neglect_position_max_anchor = value ; }	
	}
		
	public Transform	SetNeglectPositionOutMin
	{
		set { neglect_position_min_anchor = value ; }	
	}
	
	public bool ViewType
	{
		get{ return view_type ; }
		set{ view_type = value ; }
	}
	
	public float TochSpeedRate
	{
		get{ return tochSpeedRate ; }
		// Stores the given value divided by -50, so setting -100 gives 2; Update overwrites the
		// rate every frame while action_update is set.
		set{ tochSpeedRate = value / _ZoomStandard ; }
	}
	
	public Transform	SetMoveCameraTransform
	{
		set { move_camera_transform_ = value ; }
	}
	
	public System.Action<Vector2>		action_drag
	{
		set { action_drag_ = value ; }
	}
	
	public System.Action<float>		action_pinch
	{
		set { action_pinch_ = value ; }
	}
	
	public System.Action<Vector3,float>		action_update
	{
		set { action_update_ = value ; }
	}
	
	public System.Action	on_dobble_tap
	{
		set { action_dobble_tap_ = value ; }
	}
	
	public Vector2 zoom_limit{
		get { return ZoomLimit ;}
	}
	 
	 public float zoom_pos_z
	 {
	 	set{	tmp_zoom_pos_z = value; } 
	 }
		
	public void DragLimitSet( Vector2 max , Vector2 min )
	{
		// Takes screen fractions like the inspector values and converts them to pixels at once.
		dragLimit_max = new Vector2( max.x * Screen.width, max.y * Screen.height ) ;
		dragLimit_min = new Vector2( min.x * Screen.width, min.y * Screen.height ) ;
	}

	public void CameraParamSet(CameraStatus area_param)
	{
		
		dragMoveSpeed = area_param.GetTachMoveSpeed() ;
		// Scales the speed by 1024 / screen width, so 0.1 becomes 0.05 on a 2048-pixel screen and
		// the same share of the screen moves the map the same distance.
		dragMoveSpeed /= Screen.width/1024.0f;
		zoomSpeedModifier = area_param.GetZoomSpeedModifier() ;
		mediam_zoom_rate_ = area_param.MediamZoomRate();
		ZoomLimit = area_param.GetCameraZoomLimit() ;
		PositionMinLimit = area_param.GetCameraPositionMinLimit() ;
		PositionMaxLimit = area_param.GetCameraPositionMaxLimit() ;
		
		// Resets the zoom-based rate; the next Update replaces it from the current zoom.
		tochSpeedRate = 1.0f ;
	}
	
	public void CameraLimitSet(Vector2 max_ , Vector2 min_)
	{
		PositionMinLimit = min_;
		PositionMaxLimit = max_;
	}
	
	public void ZoomMagnificationChange(float to_z , float speed)
	{
		// Clamps the target into the zoom limits first: with defaults -5 becomes -20 and -2000
		// becomes -1000.
		if(to_z > ZoomLimit.x ){	to_z = ZoomLimit.x ;}
		if(to_z < ZoomLimit.y ){	to_z = ZoomLimit.y ;}
		
		to_zoom = to_z;
			
		// The step is the absolute sum of target and current zoom times speed / 100; target -1000
		// from -20 at speed 10 gives 1020 * 0.1 = 102 per frame.
		to_zoom_distance = Mathf.Abs( to_zoom + tmp_zoom_pos_z ) * speed/100;
		
		// Steps under 0.1 leave to_zoom_mode unchanged, so such a request does not animate.
		if(to_zoom_distance >= 0.1){
			to_zoom_mode = true;
		}
	}

	public void onDoubleTap(Vector2 pos){

		// A double tap during an animated zoom is ignored.
		if (to_zoom_mode) {
			return;
		}
		
		float target = 0;
		//ダブルタップ時に３段階でズームできるように
		if(tmp_zoom_pos_z >= ZoomLimit.x - 10){
			target = ZoomLimit.y;
		}else if(tmp_zoom_pos_z >= ZoomLimit.y * mediam_zoom_rate_ - 10){
			target = ZoomLimit.x;
		}else{
			target = ZoomLimit.y * mediam_zoom_rate_ + 5 ;
		}
		
		// Speed 10 makes each frame's step a tenth of the absolute sum of target and current zoom.
		ZoomMagnificationChange(target , 10);
		if( action_dobble_tap_ != null )
		{	
			action_dobble_tap_() ;
		}
	}

	//ズームの限界値調整
	public float AdjustZoomLimit( float zoom_ )
	{
		// Clamps into [ZoomLimit.y, ZoomLimit.x]; a zoom of 0 becomes -20 with defaults, which is
		// what the first Update does when zoom_pos_z was never set.
		if(zoom_ >= ZoomLimit.x)
		{
			zoom_ = ZoomLimit.x ;
		}
		else if(zoom_ <= ZoomLimit.y)
		{
			zoom_ = ZoomLimit.y ;
		}
		
		return zoom_ ;
	}
	
	
	//カメラの位置の限界値調整
	public Vector3	AdjustCameraLimit( Vector3 position )
	{
		// Clamps x and y to the position limits and leaves z as given.
		if ( position.x <= PositionMinLimit.x )
		{
			position.x = PositionMinLimit.x ;
		}
		else if ( position.x >= PositionMaxLimit.x )
		{	
			position.x = PositionMaxLimit.x ;
		}			
		
		if ( position.y <= PositionMinLimit.y )
		{
			position.y = PositionMinLimit.y ;
		}
		else if ( position.y >= PositionMaxLimit.y )
		{
			position.y = PositionMaxLimit.y ;
		}
		
		return position ;
	}
	
	
	
	//  ------- イベント ----------
	
	private void OnPinch(PinchInfo pinfo)
	{
		// Only the first callback of a pinch records the finger positions; pinch_act stays true
		// until OnChargEnd.
		if(!pinch_act)
		{
			initial_pinch_position1 = pinfo.pos1;
			initial_pinch_position2 = pinfo.pos2;

		}
		
		// Sets the UI mover's cancel flag while the map is zoomed; OnChargEnd clears it.
		if( ui_move ){ 	ui_move.Cancele = true ; }

		pinch_act = true ;
		draging = true ;
		
		// A pinch that began outside the drag limit rectangle changes nothing for its whole
		// duration, though the flags above stay set.
		if(!DragLimitPositionCheck(initial_pinch_position1))
		{
			return ;	
		}
		if(!DragLimitPositionCheck(initial_pinch_position2))
		{
			return ;	
		}

		// Scaled by the zoom-based rate, so pinching at a far zoom changes the zoom faster.
		zoom_speed = zoomSpeedModifier * pinfo.magnitude * tochSpeedRate;
		zoom_change_speed_ =  zoom_speed ;
		
		// Restarts pinch inertia; Update subtracts zoom_change_speed_ times this decaying factor
		// from the zoom.
		zoom_rest_time_ = 1.0f;
		
		if( action_pinch_ != null )
		{	
			action_pinch_( zoom_speed ) ;
		}

 	}
	
	
	private void OnDrag(DragInfo di)
	{

		// A drag whose touch began in a rejected region moves the map by zero, but the callbacks
		// still run.
		if(!NeglectPositionCheck(initial_position))
		{
			di.delta = Vector2.zero ;
		}
					
		
		if( ui_move ){ 	ui_move.Cancele = true ; }

		// move_speed keeps the unrotated value for action_drag, while drag_move_speed_ feeds
		// Update.
		drag_move_speed_ = move_speed = dragMoveSpeed * di.delta * tochSpeedRate;
		
		if(view_type && move_camera_transform_ != null)
		{	
			Vector2 move_spe = drag_move_speed_ ;
			float c_sin = move_camera_transform_.localEulerAngles.z ;
 			// Standard 2D rotation by the camera's z angle: at 90 degrees a drag of (1, 0) becomes
 			// (0, 1).
 			drag_move_speed_.x = move_spe.x * Mathf.Cos( Mathf.Deg2Rad * c_sin) - move_spe.y * Mathf.Sin(Mathf.Deg2Rad * c_sin) ;
			drag_move_speed_.y = move_spe.x * Mathf.Sin( Mathf.Deg2Rad * c_sin) + move_spe.y * Mathf.Cos(Mathf.Deg2Rad * c_sin) ;
		}
	
		// Restarts drag inertia so Update applies this speed at full weight and fades it over 0.1
		// seconds.
		drag_rest_time_ = 1.0f ;
		
		if( action_drag_ != null )
		{	
			action_drag_( move_speed ) ;
		}

	}
	
	//指定のGameObject内であればTrue
	public bool NeglectPositionCheck(Vector3 position_)
	{
		
		if (neglect_position_rt_anchor != null) {
			// Rejects a point lying both left of and below this anchor's screen position.
			Vector2 screen_pos = Camera.main.WorldToScreenPoint(neglect_position_rt_anchor.position) ;
			if(screen_pos.x > position_.x && screen_pos.y > position_.y ){
				return false;
			}
		}
		if (neglect_position_max_anchor != null) {
			Vector2 screen_pos = Camera.main.WorldToScreenPoint(neglect_position_max_anchor.position) ;
			// Rejects points above or right of the max anchor and, below, points below or left of
			// the min anchor, so only the rectangle between them stays active.
			if(screen_pos.y < position_.y || screen_pos.x < position_.x ){
				return false;
			}
		}
		
		if (neglect_position_min_anchor != null) {
			Vector2 screen_pos = Camera.main.WorldToScreenPoint(neglect_position_min_anchor.position) ;
			if(screen_pos.y > position_.y || screen_pos.x > position_.x ){
				return false;
			}
		}
		
		return true ;
	}

	public bool DragLimitPositionCheck(Vector3 position_)
	{
		// Bounds are in pixels and inclusive; a point exactly on an edge passes.
		if(position_.x > dragLimit_max.x || position_.x < dragLimit_min.x)
		{
			return false ;
		}
		
		if (position_.y > dragLimit_max.y || position_.y < dragLimit_min.y) {
			return false ;
		}

		
		return true ;
	}

	
	private void onCharging(ChargedInfo ci)
	{
		if(!draging)
		{
			// Only the first charging event of a touch records its position; OnDrag uses it to
			// tell whether the touch began in a rejected region.
			initial_position = ci.pos ;
		}
		draging = true ;
	}
	
	
	private void OnChargEnd(ChargedInfo ci)
	{
		if( ui_move ){ 	ui_move.Cancele = false ; }
		
		// Ends both drag and pinch, so the next touch records a fresh start and fresh pinch
		// positions.
		draging = false ;
		pinch_act = false ;
	}

	
	void OnEnable()
	{
		// Subscribed only while enabled; OnDisable removes the same four handlers.
		IT_Gesture.onChargingE   += onCharging;
		IT_Gesture.onDraggingE   += OnDrag ;
		IT_Gesture.onPinchE      += OnPinch ;
		IT_Gesture.onChargeEndE  += OnChargEnd;
	}
	 
	void OnDisable()
	{
		IT_Gesture.onChargingE   -= onCharging;
		IT_Gesture.onDraggingE   -= OnDrag ;
		IT_Gesture.onPinchE      -= OnPinch ;
		IT_Gesture.onChargeEndE  -= OnChargEnd;
	}
	
	void Start () {
		
		// The UI mover is optional; every use checks ui_move first.
		GameObject obj =GameObject.Find("SkeltonUIMoveManager");
		if(obj != null)
		{	
			ui_move =	obj.GetComponent<SkeltonUIMoveManager>() ;
		}
		
		//対象エリアの数値補正 画面の比率を考慮して補正を使わないと比率毎の座標が割り出せない
		dragLimit_max = new Vector2( dragLimit_max.x * Screen.width, dragLimit_max.y * Screen.height ) ;
		dragLimit_min = new Vector2( dragLimit_min.x * Screen.width, dragLimit_min.y * Screen.height ) ;
		
		
		// The anchors are looked up by name; a missing one leaves its check off in
		// NeglectPositionCheck.
		if(GameObject.Find("UIIconLeftUnderAnchor") != null)
		{
			neglect_position_min_anchor = (GameObject.Find( "UIIconLeftUnderAnchor" ).transform);
		}

		if(GameObject.Find("UIIconRightTopAnchor") != null)
		{
			neglect_position_max_anchor = (GameObject.Find( "UIIconRightTopAnchor" ).transform);	
		}
	
	}
	// Update is called once per frame
	void Update ()
	{
		// Nothing moves or decays until action_update is assigned; speeds set by gestures before
		// then stay stored.
		if( action_update_ != null )
		{
			// Falls by deltaTime / 0.1 per frame: at 60 fps about 0.167, reaching 0 after six
			// frames. The speed is multiplied by this factor each frame, so the fade compounds.
			drag_rest_time_ -= Time.deltaTime / drag_inertia_time_ ;
			if(drag_rest_time_ < 0 )
			{	
				drag_rest_time_ = 0 ;
			}
			drag_move_speed_ *= drag_rest_time_ ;


			
			// Without a camera transform the position stays at its last value, zero at first.
			if(move_camera_transform_ != null)
			{			
				tmp_move_speed_ = move_camera_transform_.localPosition ;
				tmp_move_speed_.x -= drag_move_speed_.x ;
				tmp_move_speed_.y -= drag_move_speed_.y ;

				tmp_move_speed_ = AdjustCameraLimit( tmp_move_speed_ ) ;

			}
			zoom_rest_time_ -= Time.deltaTime / zoom_inertia_time_ ;
			if(zoom_rest_time_ < 0 )
			{	
				zoom_rest_time_ = 0 ;
			}

			
			// zoom_change_speed_ itself is not reduced, so a pinch's effect fades linearly over
			// 0.2 seconds through this factor alone.
			tmp_zoom_pos_z -= zoom_change_speed_ *  zoom_rest_time_; 
			
			//ズームの条件と値の調整
			if(to_zoom <= zoom_limit.y){ to_zoom = zoom_limit.y ; }
			if(to_zoom_mode){
				tmp_zoom_pos_z = Mathf.MoveTowards( tmp_zoom_pos_z , to_zoom  , to_zoom_distance) ;
				// Stops when the integer parts match: target -20 and zoom -20.4 both truncate to
				// -20.
				if((int)to_zoom == (int)tmp_zoom_pos_z)
				{
					to_zoom_mode = false;
				}
			}
			
			// Clamped after the animation step so neither pinch nor animation can leave the
			// limits.
			tmp_zoom_pos_z = AdjustZoomLimit( tmp_zoom_pos_z ) ;
			
			// At zoom -50 the rate is 1 and at -500 it is 10, scaling the next drag and pinch with
			// distance.
			tochSpeedRate =  tmp_zoom_pos_z / _ZoomStandard  ;
			
			action_update_(tmp_move_speed_,tmp_zoom_pos_z) ;

		}


	}
	

}
