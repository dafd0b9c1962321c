/*
 * Plays a one-shot hide effect: after a delay it squashes the object along the axis of its
 * configured direction while sliding it toward half the direction offset, then destroys it. Start
 * swaps in the stencil manager's hidden shader when one is returned.
 */
using UnityEngine;

public partial class Entry_Hidden_Ossicle : MonoBehaviour {

	[SerializeField]
	private Entry_Stencil.ENTRY_MOVE Move_Direction_;
	
	[SerializeField]
	private float add_rate_;
	
	[SerializeField]
	private float wait_time_;
	
	private Vector3 InitPosition_ = Vector3.zero;
	
	private Vector3 Hidden_Move_ = Vector3.zero;
	
	private float entry_rate_;
	
	private bool entry_;
	
	void Start()
	{
		Shader ossicle = Common.Instance().GetManager<StencilManager>().GetHiddenShader();
		if ( ossicle )
		{
			GetComponent<Renderer>().material.shader = ossicle;
		}
		
		Vector3 temp;
		// The offset from GetMoveDirection is the movement at full rate; Update uses half of it.
		this.GetMoveDirection( Move_Direction_ , out temp );
		Hidden_Move_ = temp;
		
		InitPosition_ = transform.position;
		entry_rate_ = 0.0f;
		entry_ = true;
	}
	
	void Update()
	{
		if ( !entry_ )
		{
			return;
		}
		
		wait_time_ -= Time.deltaTime;
		if ( wait_time_ > 0.0f )
		{
			return;
		}
		
		if ( entry_rate_ < 1.0f )
		{
			// add_rate_ is added once per frame without time scaling, so e.g. 0.05 finishes after
			// 20 updates.
			entry_rate_ += add_rate_;
			entry_rate_ = Mathf.Clamp( entry_rate_ , 0.0f , 1.0f );
			
			Vector3 scale = Vector3.one;
			if ( Move_Direction_ == Entry_Stencil.ENTRY_MOVE.MOVE_DOWN || Move_Direction_ == Entry_Stencil.ENTRY_MOVE.MOVE_UP )
			{
				scale.Set(1.0f , 1.0f - entry_rate_ , 1.0f);
			}
			else
			if ( Move_Direction_ == Entry_Stencil.ENTRY_MOVE.MOVE_LEFT || Move_Direction_ == Entry_Stencil.ENTRY_MOVE.MOVE_RIGHT )
			{
				scale.Set(1.0f - entry_rate_ , 1.0f , 1.0f);
			}
			
			transform.localScale = scale;
			// Recomputed from the start position each frame; at rate 0.5 the object sits a quarter
			// of the offset away with half scale on its axis.
			transform.position = InitPosition_ + Hidden_Move_ * 0.5f * entry_rate_;
		}
		else
		{
			// Destruction happens on the update after the rate reaches 1.
			HiddenEnd();
		}
	}

	private void HiddenEnd() {
		Destroy( gameObject );
	}
}
