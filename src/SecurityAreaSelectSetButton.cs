/*
 * Lets the user step through nine area choices, "none" plus eight areas, skipping areas already
 * marked as taken. SetData takes eight taken flags, stores them one slot up so that slot 0 stands
 * for none, and clears the flag for the current choice. GetData marks the current choice as taken
 * and returns the eight area flags. OnChange receives the new index and the previous one before
 * index_ is updated.
 */
using System;
using TPP.MB.Unity;

public class SecurityAreaSelectSetButton : SecuritySetButtonBase {

  public Action<int,int> OnChange;

  readonly string[] AreaKey = new string[] { "option_sel_none", "mb_fob_sec_focus_area_a", "mb_fob_sec_focus_area_b", "mb_fob_sec_focus_area_c", "mb_fob_sec_focus_area_d", "mb_fob_sec_focus_area_e", "mb_fob_sec_focus_area_f", "mb_fob_sec_focus_area_g", "mb_fob_sec_focus_area_h" };
  bool[] data_list_ = new bool[9];

  public void SetData( bool[] data ) {
    for( int i=0; i<data.Length; ++i ) {
      // Slot 0 is never set true, so the skipping in OnClick stops at "none" at the latest.
      data_list_[i + 1] = data[i];
    }
    data_list_[index_] = false;
  }

  public bool[] GetData() {
    bool[] ret = new bool[8];

    if( 0 != index_ ) {
      data_list_[index_] = true;
    }
    Array.Copy( data_list_, 1, ret, 0, ret.Length );

    return ret;
  }

  protected override void OnClickRight() {
    OnClick( index_, 1 );
  }

  protected override void OnClickLeft() {
    OnClick( index_, -1 );
  }

  protected override void SetText( int i_index ) {
    if(null != OnChange) OnChange( i_index, index_ ); 
    _Text.Key = AreaKey[i_index];
    index_ = i_index;
  }

  protected override void Awake() {
    max_index_ = AreaKey.Length;
  }

  private void OnClick( int i_index, int val ) {

    // Adding max_index_ keeps the result non-negative when stepping left. For example, from 0 with
    // val -1 and nine keys: (0 - 1 + 9) % 9 = 8.
    i_index = ( i_index + val + max_index_ ) % max_index_;

    if( data_list_[i_index] ) {
      OnClick( i_index, val );
    } else {
      SetText( i_index );
    }
  }
}
