/*
 * Shrinks and slides a game object along one axis, then destroys it. SetMove records the start
 * position and arms the effect. Update waits out the delay, then each frame raises entry_rate_
 * from 0 toward 1 by add_rate_ and sets scale and position from it. The object is destroyed on the
 * first frame after the rate reaches 1.
 */
using UnityEngine;

public class Entry_Hidden : MonoBehaviour {

	private Vector3 InitPosition_ = Vector3.zero;
	private Vector3 Hidden_Move_ = Vector3.zero;
	private Entry_Stencil.ENTRY_MOVE Move_Direction_;
	
	/// <summary>
	/// Added once per frame and not scaled by frame time, so 0.01 takes 100 frames after the wait.
	/// </summary>
	private float add_rate_ = 0.0f;
	private float entry_rate_ = 0.0f;
	private float wait_time_ = 0.0f;
	
	private	bool entry_ = false;
	
	private	Transform transform_;


	// Use this for initialization
	void Start () {
		transform_ = transform;	
	}
	
	// Update is called once per frame
	void Update () {
		
		if( !entry_ ){
			return;
		}
		
		wait_time_ -= Time.deltaTime;
		if( wait_time_ > 0.0f ){
			return;
		}
		
		if( entry_rate_ < 1.0f ){
			entry_rate_ += add_rate_;
			entry_rate_ = Mathf.Clamp( entry_rate_, 0.0f, 1.0f );
		
			Vector3 sca = Vector3.one;
			// Up and down moves squash the height and left and right moves squash the width.
			// MOVE_NONE keeps full scale but still moves.
			if( Move_Direction_ == Entry_Stencil.ENTRY_MOVE.MOVE_DOWN  ||
				Move_Direction_ == Entry_Stencil.ENTRY_MOVE.MOVE_UP ){
				sca.Set(1.0f, 1.0f-entry_rate_, 1.0f);
			}
			else if( Move_Direction_ == Entry_Stencil.ENTRY_MOVE.MOVE_LEFT  ||
					Move_Direction_ == Entry_Stencil.ENTRY_MOVE.MOVE_RIGHT ){
				sca.Set(1.0f-entry_rate_, 1.0f, 1.0f);
			}
			transform_.localScale = sca;
			// At full rate the offset is half the move vector. At rate 0.5 the object sits at
			// InitPosition_ plus a quarter of move.
			transform_.position = InitPosition_ + ((Hidden_Move_*0.5f)*entry_rate_);
		}
		else{
				HiddenEnd();
		}
	}
	
	public void SetMove( Entry_Stencil.ENTRY_MOVE Move_Direction, Vector3 move, float rate, float wait_time )
	{
		Move_Direction_ = Move_Direction;
		Hidden_Move_ = move;
		add_rate_ = rate;
		// Uses transform, not transform_, because Entry_Stencil calls SetMove right after
		// AddComponent, before Start has cached transform_.
		InitPosition_ = transform.position;
		entry_rate_ = 0.0f;
		wait_time_ = wait_time;
		entry_ = true;
	}
	
	void HiddenEnd()
	{
		Destroy( gameObject );
	}
}
