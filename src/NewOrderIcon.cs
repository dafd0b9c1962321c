/*
 * A button that flips its icon on press and on release, and on each release toggles between two
 * windows, showing either the new-order window or the dispatch window. neworder_ starts false, so
 * the first release shows the new-order window and hides the dispatch window.
 */
using UnityEngine;
using Tpp.MyBases.Button;

public class NewOrderIcon : MbIconBehavior
{
  private tk2dUIItem ui_item_;
  bool neworder_ = false;

  [SerializeField]
  private GameObject neworder_widnow_;
  [SerializeField]
  private GameObject deispatch_widnow_;

  void Start()
  {
    ui_item_ = GetComponent<tk2dUIItem>();
    ui_item_.OnDown += OnDownEvent;
    ui_item_.OnRelease += OnClickEvent;

    neworder_ = false;
  }

  private void OnDestroy()
  {
    ui_item_.OnDown -= OnDownEvent;
    ui_item_.OnRelease -= OnClickEvent;
    ui_item_ = null;
  }

  protected override void OnDownEvent()
  {
    IconReversal();
  }

  protected override void OnClickEvent()
  {
    IconReversal();

    neworder_ = !neworder_;
    neworder_widnow_.SetActive(neworder_);
    deispatch_widnow_.SetActive(!neworder_);
  }
}
