/*
 * Starts a stencil-masked reveal of a game object. EntryInit or ExitInit gets the move vector for
 * the configured direction and passes it to SetMove. SetMove takes shaders from StencilManager and
 * puts the stencil shader on this object. It then clones the object as a child, gives the clone
 * the hidden shader, and adds an Entry_Hidden component that shrinks and removes the clone.
 */
using UnityEngine;

public partial class Entry_Stencil : MonoBehaviour {

	public enum STENCIL_PRIORITY{
		/// <summary>
		/// STENCIL_NORMAL selects StencilManager's default shaders. Any other value is cast to an
		/// index into its shader lists, so STENCIL_TOP uses index 0.
		/// </summary>
		STENCIL_NORMAL = -1,
		STENCIL_TOP,
	};
	
	public enum ENTRY_MOVE{
		MOVE_NONE = 0,
		MOVE_UP,
		MOVE_DOWN,
		MOVE_LEFT,
		MOVE_RIGHT,
	};

	Shader Sha_;
	Shader hideden_Sha_;
	GameObject hidden_obj_;
	[SerializeField]
	ENTRY_MOVE Entry_Move_Direction_;
	[SerializeField]
	ENTRY_MOVE Exit_Move_Direction_;
	[SerializeField]
	bool debug_;
	[SerializeField]
	STENCIL_PRIORITY Stencil_Priority_ = STENCIL_PRIORITY.STENCIL_NORMAL;
	[SerializeField]
	float add_rate_ = 0.01f;
	[SerializeField]
	float wait_time_ = 0.01f;
	
	
	// Use this for initialization
	void Start () {
		if( debug_ ){
			// Cleared before EntryInit so the clone made by Instantiate copies false and does not
			// start a reveal of its own.
			debug_ = false;
			EntryInit();
		}
	}
	
	public void EntryInit()
	{
		Vector3 move_vec;
		GetMoveDirection( Entry_Move_Direction_, out move_vec );
		SetMove( move_vec );
	}
	
	public void ExitInit()
	{
		Vector3 move_vec;
		GetMoveDirection( Exit_Move_Direction_, out move_vec );
		SetMove( move_vec );
	}
	
	void SetMove(Vector3 move_vec)
	{
		if( Stencil_Priority_ == STENCIL_PRIORITY.STENCIL_NORMAL ){
			Sha_ = Common.Instance().GetManager<StencilManager>().GetStencilShader();
			hideden_Sha_ = Common.Instance().GetManager<StencilManager>().GetHiddenShader();
		}
		else{
			int	num = (int)Stencil_Priority_;
			Sha_ = Common.Instance().GetManager<StencilManager>().GetStencilShader(num);
			hideden_Sha_ = Common.Instance().GetManager<StencilManager>().GetHiddenShader(num);
		}
		
		// A null shader, for example from an out-of-range list index, leaves the renderer's
		// current shader in place.
		if( Sha_ ){
			GetComponent<Renderer>().material.shader = Sha_;
		}

		// Instantiate copies this component and the object's children along with it. The clone
		// becomes a child, so it follows this object.
		hidden_obj_ = Instantiate( gameObject ) as GameObject;
		hidden_obj_.transform.position = gameObject.transform.position;
		hidden_obj_.transform.parent = gameObject.transform;
		if( hideden_Sha_ ){
			hidden_obj_.GetComponent<Renderer>().material.shader = hideden_Sha_;
		}
		hidden_obj_.AddComponent<Entry_Hidden>();
		Entry_Hidden hidden_comp = hidden_obj_.GetComponent<Entry_Hidden>();
		if( hidden_comp ){
			hidden_comp.SetMove( Entry_Move_Direction_, move_vec, add_rate_, wait_time_ );
		}
	}
}
