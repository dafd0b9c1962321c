/*
 * Drives one resource slot: SetIcon picks a sprite name from a fixed six-entry table by slot
 * index, SetCount writes the number as text, and SetActive shows or hides the slot.
 */
using UnityEngine;

public class MbResourceViewData : MonoBehaviour {

  [SerializeField]
  tk2dSprite _Icon;

  [SerializeField]
  TextMesh _Count;

  static readonly string[] SPRITE_NAME = new string[]{
    "ui_mt_1503_alp",
    "ui_mt_1504_alp",
    "ui_mt_1500_alp",
    "ui_mt_1501_alp",
    "ui_mt_1502_alp",
    "ui_nrc_def_alp"
  };

  public void SetIcon( int index ) {
    _Icon.SetSprite( SPRITE_NAME[index] );
  }

  public void SetCount( int count ) {
    _Count.text = count.ToString();
  }

  public void SetActive( bool is_active ) {
    gameObject.SetActive( is_active );
  }
}
