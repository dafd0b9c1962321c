/*
 * Writes result text into two inspector-assigned arrays of text slots, one for the player and one
 * for the rival, picked by index.
 */
using UnityEngine;
using Tpp;

public class BattleHistoryDays : MonoBehaviour {

  [SerializeField]
  LocalizeTextMesh[] TextSelf_;

  [SerializeField]
  LocalizeTextMesh[] TextRival_;

  public void SetSelfResult(int index, string text) {
    TextSelf_[ index ].SetText( text );
  }

  public void SetRivalResult(int index, string text) {
    TextRival_[ index ].SetText( text );
  }
}
