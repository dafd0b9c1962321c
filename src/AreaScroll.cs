/*
 * Drags a tk2d scrollable area's content container in response to IT_Gesture touch and drag
 * events, with rubber-band bounds and flick inertia. Start caches the camera, content and
 * background collider and subscribes the handlers, and OnDestroy unsubscribes them. A drag that
 * starts on the background collider moves the content by the pointer's world-space delta, damped
 * past the bounds. On release the content either springs back through AutoScrollX/AutoScrollY or
 * coasts through FlickScroll. While any spring-back coroutine runs, every touch and drag handler
 * returns early, and OnScroll receives each new content local position.
 */
using UnityEngine;
using System.Collections;

// This script use TK2D UI.
public class AreaScroll : MonoBehaviour {

	public enum DragState {
		kNone,
		kStart,
		kDraging,
		kEnd,
		None = kNone,
	}

	public event System.Action<Vector3> OnScroll;

	public void StopScroll() {
		// Coroutines are stopped before the counter is zeroed, because a stopped AutoScroll never
		// reaches its own decrement. drag_state_ is left as it is.
		StopAllCoroutines();
		scrolling_ = 0;
	}

	public bool allow_scrolling {
		get {
			return _AllowScroll;
		}
		set {
			_AllowScroll = value;
		}
	}

	public bool is_scrolling {
		get {
			return (0 < scrolling_);
		}
	}

	public DragState drag_state{
		get {
			return drag_state_;
		}
	}

	[SerializeField]
	tk2dUIScrollableAreaEx _ScrollArea;

	[SerializeField]
	Camera _Camera;

	[SerializeField]
	bool _AllowScroll = true;

	[SerializeField]
	float _IgnoreInterval = 0.005f;
	[SerializeField]
	float _AutoScrollOffset = 0.2f;
	[SerializeField]
	float _OverScrollRate = 0.3f;
	[SerializeField]
	[Range(0.01f, 1.0f)]
	float _RebundRate = 0.8f;


	Transform			content_transform_ = null;
	Transform			camera_transform_ = null;

	/// <summary>
	/// Number of AutoScrollX/AutoScrollY coroutines currently running; is_scrolling is true while
	/// it is above zero.
	/// </summary>
	int					scrolling_		= 0;

	Transform			col_transform_	= null;

	DragState			drag_state_		= DragState.kNone;
	int					layer_mask_ = 0;

	/// <summary>
	/// After Start this holds 1024 / Screen.width, so a 2048-pixel-wide screen gives 0.5.
	/// FlickScroll uses it to scale flick speed.
	/// </summary>
	float				resolution_offset_ = 1.0f;




	Vector3				pre_drag_pos_ = Vector3.zero;


	
	void Start () {
		// The mask holds only this object's own layer, so IsHit's raycast ignores colliders on
		// other layers.
		layer_mask_ = (1 << gameObject.layer);
		resolution_offset_ /= (Screen.width / 1024.0f);

		if(null == _Camera){
			_Camera = Camera.main;
		}
		camera_transform_ = _Camera.transform;

		content_transform_ = _ScrollArea.contentContainer.transform;
		col_transform_ = _ScrollArea.backgroundUIItem.GetComponent<Collider>().transform;
		
		IT_Gesture.onTouchE += OnTouch;
		IT_Gesture.onDraggingStartE += OnDraggingStart;
		IT_Gesture.onDraggingE += OnDragging;
		IT_Gesture.onDraggingEndE += OnDraggingEnd;
	}
	
	void OnDestroy () {
		IT_Gesture.onTouchE -= OnTouch;
		IT_Gesture.onDraggingStartE -= OnDraggingStart;
		IT_Gesture.onDraggingE -= OnDragging;
		IT_Gesture.onDraggingEndE -= OnDraggingEnd;
	}

	bool IsHit(Vector2 pos){
		Ray ray = _Camera.ScreenPointToRay(pos);
		RaycastHit hit;
		// The hit must be the background collider itself. Any nearer collider on the same layer
		// blocks the drag.
		if(true == Physics.Raycast(ray, out hit, float.PositiveInfinity, layer_mask_)){
			if(col_transform_ == hit.transform){
				return true;
			}
		}
		return false;
	}

	void OnTouch(Touch touch){
		OnMouse1(touch.position);
	}

	void OnMouse1(Vector2 pos){
		if(true == is_scrolling){
			return;
		}

		if(false == IsHit(pos)){
			return;
		}

		// A touch on the area after a release cancels any running flick and re-arms dragging.
		// Without a flick, the state stays kEnd until such a touch.
		if(DragState.kEnd == drag_state_){
			StopAllCoroutines();
			drag_state_ = DragState.kNone;
		}
	}

	void OnDraggingStart(DragInfo drag_info){
		if(false == allow_scrolling){
			return ;
		}
		if(true == is_scrolling){
			return;
		}

		if(false == IsHit(drag_info.pos)){
			return ;
		}


		if(DragState.kNone == drag_state_){
			drag_state_ = DragState.kDraging;
		}

		// This is the camera-to-content depth, so the screen point is projected onto the content's
		// plane. Dividing by lossyScale puts the delta in the same units as localPosition.
		float z_offset = content_transform_.position.z - camera_transform_.position.z;
		pre_drag_pos_ = _Camera.ScreenToWorldPoint(new Vector3(drag_info.pos.x, drag_info.pos.y, z_offset));
		pre_drag_pos_.x /= content_transform_.lossyScale.x;
		pre_drag_pos_.y /= content_transform_.lossyScale.y;
		pre_drag_pos_.z /= content_transform_.lossyScale.z;

	}

	void OnDragging(DragInfo drag_info){
		if(false == allow_scrolling){
			return ;
		}
		if(true == is_scrolling){
			return;
		}

		if(DragState.kDraging != drag_state_){
			return;
		}

		float z_offset = content_transform_.position.z - camera_transform_.position.z;
		Vector3 move_pos = _Camera.ScreenToWorldPoint(new Vector3(drag_info.pos.x, drag_info.pos.y, z_offset));
		move_pos.x /= content_transform_.lossyScale.x;
		move_pos.y /= content_transform_.lossyScale.y;
		move_pos.z /= content_transform_.lossyScale.z;
		// The unmodified position is kept so the next frame measures its delta from here, not from
		// the drag start.
		Vector3 pre_pos = move_pos;
		move_pos -= pre_drag_pos_;
		move_pos.z =0;
		pre_drag_pos_ = pre_pos;

		Vector2 scroll_length = GetScrollLength();
		scroll_length.x = -scroll_length.x;
		// over scroll
		if(true == IsOverScrollX(scroll_length.x)){
			// Past a bound the drag is damped. With a rate of 0.3, a 10-unit pointer move shifts
			// the content 3 units.
			move_pos.x *= _OverScrollRate;
		}
		if(true == IsOverScrollY(scroll_length.y)){
			move_pos.y *= _OverScrollRate;
		}

		// Check scroll axes
		move_pos = AdjustMovePos(move_pos);

		content_transform_.localPosition += move_pos;

		if(null != OnScroll){
			OnScroll(content_transform_.localPosition);
		}
	}

	void OnDraggingEnd(DragInfo drag_info){
		if(true == is_scrolling){
			return;
		}

		if(DragState.kDraging != drag_state_){
			return;
		}
		drag_state_ = DragState.kEnd;
	

		Vector2 scroll_length = GetScrollLength();
		scroll_length.x = -scroll_length.x;

		// 引っ張っていたら慣性を打ち消す
		bool is_over_scroll = false;
		if(true == IsOverScrollX(scroll_length.x)){
			is_over_scroll = true;
			// Here 1000 is only the per-frame step cap, so the spring-back is limited just by
			// _AutoScrollOffset.
			StartCoroutine("AutoScrollX", 1000.0f);
		}
		if(true == IsOverScrollY(scroll_length.y)){
			is_over_scroll = true;
			StartCoroutine("AutoScrollY", 1000.0f);
		}


		// Inertia runs only when no spring-back was started, so the two never move the same
		// release at once.
		if(true == drag_info.isFlick && false == is_over_scroll){
			StartCoroutine("FlickScroll", drag_info.delta);
		}
	}

	Vector2 GetScrollLength(){
		return _ScrollArea.ContentLength - _ScrollArea.VisibleAreaLength;
	}

	/// <summary>
	/// The target is the nearest X bound, 0 or -(content - visible).x. Each frame the content moves
	/// _AutoScrollOffset of the remaining gap, at least _IgnoreInterval and at most value. It snaps
	/// to the target once within _IgnoreInterval. For example, x = 50 with offset 0.2 goes 40, 32,
	/// 25.6 and so on toward 0.
	/// </summary>
	IEnumerator AutoScrollX(float value){
		++scrolling_;

		Vector3 target = content_transform_.localPosition;
		Vector2 scroll_length = GetScrollLength();
		scroll_length.x = -scroll_length.x;

		if(0 < target.x){
			target.x = 0;
		}else if(scroll_length.x > target.x){
			target.x = scroll_length.x;
		}

		while(target.x != content_transform_.localPosition.x){
			if(target.x < Mathf.Abs(content_transform_.localPosition.x)){
				Vector3 temp_pos = content_transform_.localPosition;
				float move = (target.x - content_transform_.localPosition.x) * _AutoScrollOffset;

				// 検出しきれない距離の移動なので一定の距離進める.
				if(true == IsIgnoreInterval(move)){
					move = (0 > move)? -_IgnoreInterval : _IgnoreInterval;
				}else if(value < Mathf.Abs(move)){
					move = (0 > move)? -value : value;
				}

				temp_pos.x += move;

				if(Mathf.Abs(target.x) + _IgnoreInterval >= Mathf.Abs(temp_pos.x)){
					temp_pos.x = target.x;
				}

				content_transform_.localPosition = temp_pos;

				if(null != OnScroll){
					OnScroll(content_transform_.localPosition);
				}
			}
			yield return null;
		}

		--scrolling_;
	}

	/// <summary>
	/// This is the Y counterpart of AutoScrollX, but the valid range is 0 to (content - visible).y
	/// with no sign flip. Content at y = -20 is pulled back up toward 0.
	/// </summary>
	IEnumerator AutoScrollY(float value){
		++scrolling_;

		Vector3 target = content_transform_.localPosition;
		Vector2 scroll_length = GetScrollLength();

		if(0 > target.y){
			target.y = 0;
		}else if(scroll_length.y < target.y){
			target.y = scroll_length.y;
		}

		while(target.y != content_transform_.localPosition.y){
			if(target.y < Mathf.Abs(content_transform_.localPosition.y)){
				Vector3 temp_pos = content_transform_.localPosition;
				float move = (target.y - content_transform_.localPosition.y) * _AutoScrollOffset;

				// 検出しきれない距離の移動なので一定の距離進める.
				if(true == IsIgnoreInterval(move)){
					move = (0 > move)? -_IgnoreInterval : _IgnoreInterval;
				}else if(value < Mathf.Abs(move)){
					move = (0 > move)? -value : value;
				}

				temp_pos.y += move;

				if(Mathf.Abs(target.y) + _IgnoreInterval >= Mathf.Abs(temp_pos.y)){
					temp_pos.y = target.y;
				}

				content_transform_.localPosition = temp_pos;

				if(null != OnScroll){
					OnScroll(content_transform_.localPosition);
				}
			}
			yield return null;
		}

		--scrolling_;
	}

	// use delta pos
	IEnumerator FlickScroll(Vector2 delta_pos){
		Vector2 scroll_length = GetScrollLength();
		scroll_length.x = -scroll_length.x;

		delta_pos = AdjustMovePos(delta_pos );
		delta_pos *= resolution_offset_ / 100;
		int count_x = 0;
		int count_y = 0;

		while(Vector2.zero != delta_pos){ 
			if(0 != delta_pos.x){
				Vector3 temp_pos = content_transform_.localPosition;
				temp_pos.x += delta_pos.x * 0.03f;
				
				if(false == IsIgnoreInterval(delta_pos.x) ){
					delta_pos.x = Mathf.Lerp(delta_pos.x, 0, 0.05f);
				}else{
					delta_pos.x = 0;
				}

				content_transform_.localPosition = temp_pos;

				if(true == IsOverScrollX(scroll_length.x)){
					if(10 < ++count_x){
						StartCoroutine("AutoScrollX", Mathf.Abs(delta_pos.x) * 0.03f * _RebundRate);
						delta_pos.x = 0;
					}
				}
			}

			if(0 != delta_pos.y){
				Vector3 temp_pos = content_transform_.localPosition;
				temp_pos.y += delta_pos.y * 0.03f;
				
				if(false == IsIgnoreInterval(delta_pos.y) ){
					delta_pos.y = Mathf.Lerp(delta_pos.y, 0, 0.05f);
				}else{
					delta_pos.y = 0;
				}

				content_transform_.localPosition = temp_pos;

				if(true == IsOverScrollY(scroll_length.y)){
					if(10 < ++count_y){
						StartCoroutine("AutoScrollY", Mathf.Abs(delta_pos.y) * 0.03f * _RebundRate);
						delta_pos.y = 0;
					}
				}
			}

			if(null != OnScroll){
				OnScroll(content_transform_.localPosition);
			}
			yield return null;
		}

		drag_state_ = DragState.kNone;
	}

	Vector2 AdjustMovePos(Vector2 value){
		Vector2 scroll_length = GetScrollLength();
		scroll_length.x = -scroll_length.x;

		// Axes.None zeroes only y. Under XYAxis, an axis whose scroll range is exactly zero cannot
		// move.
		if(tk2dUIScrollableAreaEx.Axes.None == _ScrollArea.scrollAxes){
			value.y = 0;
		}else if(tk2dUIScrollableAreaEx.Axes.YAxis == _ScrollArea.scrollAxes){
			value.x = 0;
		}else if(tk2dUIScrollableAreaEx.Axes.XYAxis == _ScrollArea.scrollAxes){
			if(0 == scroll_length.x){
				value.x = 0;
			}
			if(0 == scroll_length.y){
				value.y = 0;
			}
		}
		return value;
	}

	bool IsIgnoreInterval(float value){
		return _IgnoreInterval > Mathf.Abs(value);
	}

	bool IsOverScrollX(float length){
		// X is out of bounds right of 0 or left of the negated length passed in by callers.
		return 0 < content_transform_.localPosition.x || length > content_transform_.localPosition.x;
	}
	bool IsOverScrollY(float length){
		// Y is out of bounds below 0 or above the scroll length.
		return 0 > content_transform_.localPosition.y || length < content_transform_.localPosition.y;
	}
}
