/*
 * Builds the label by joining one letter from EmphasisPanelManager.kAreaString per area index; for
 * example, {1, 3} gives "AC" and {0} gives "-".
 */
using UnityEngine;

public class SecurityAreaSetButton : SecuritySetButtonBase {

  public void SetText( int[] area_info ) {

    string text = string.Empty;

    for( int i=0; i<area_info.Length; ++i ) {
      text += EmphasisPanelManager.kAreaString[area_info[i]];
    }

    _Text.SetText( text );
  }
}
