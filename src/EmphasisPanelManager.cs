/*
 * Init turns every listed EmphasisPanel off; SetPnel then switches one panel by list index, and
 * Set shows or hides the whole group.
 */
using UnityEngine;
using System.Collections.Generic;

public class EmphasisPanelManager : MonoBehaviour {

  [SerializeField]
  private List<EmphasisPanel> _PanelList = new List<EmphasisPanel>();
  //"-", A, B, C, D, E, F, G, H
  public static readonly string[] kAreaString = new string[]{ "-", "A", "B", "C", "D", "E", "F", "G", "H" };

  public void Init() {
    for( int i=0; i<_PanelList.Count; ++i ) {
      _PanelList[i].Init( false );
    }
  }

  public void Set( bool is_active ) {
    gameObject.SetActive( is_active );
  }

  public void SetPnel( int index, bool is_on ) {
    // An index outside the list throws here, is caught, and leaves every panel unchanged.
    try {
      _PanelList[index].Set( is_on );

    }catch {}
  }
}
