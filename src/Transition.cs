/*
 * Plays a screen's entry and exit animations. EntryAnimation sets Entry on and Out off on every
 * listed Animator, starts each assigned Entry_Stencil reveal, and sets the icon's TouchAnime flag.
 * OutAnimation reverses the two Animator flags.
 */
using UnityEngine;
using System.Collections.Generic;

public class Transition : MonoBehaviour
{

	[SerializeField]
	Animator Icon_;
	[SerializeField]
	List<Entry_Stencil> Entry_List_ = new List<Entry_Stencil>();
	[SerializeField]
	List<Animator> Anim_List_ = new List<Animator>();

	/// <summary>
	/// These guards are reset only in Start, so each animation runs at most once per component
	/// lifetime.
	/// </summary>
	bool scene_start;
	bool scene_end;

	// Use this for initialization
	void Start ()
	{
		scene_start = false;
		scene_end = false;
	}

	public void EntryAnimation ()
	{
		if( scene_start ){
			return;
		}
		int arr_num = Anim_List_.Count;
		for(int i=0; i< arr_num; ++i){
			// Unity's bool conversion skips Animators that are unassigned or destroyed.
			if( Anim_List_[i] ){
				Anim_List_[i].SetBool("Entry", true);
				Anim_List_[i].SetBool("Out", false);
			}
		}
		int entry_num = Entry_List_.Count;
		for( int i=0; i<entry_num; ++i ){
			if( Entry_List_[i] != null ){
				Entry_List_[i].EntryInit ();
			}
		}
		if( Icon_ != null ){
			Icon_.SetBool ("TouchAnime", true);
		}
		scene_start = true;
	}
	public void OutAnimation ()
	{
		if( scene_end ){
			return;
		}
		int arr_num = Anim_List_.Count;
		for(int i=0; i< arr_num; ++i){
			if( Anim_List_[i] ){
				Anim_List_[i].SetBool("Entry", false);
				Anim_List_[i].SetBool("Out", true);
			}
		}	
		scene_end = true;
	}
}
