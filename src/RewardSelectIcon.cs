/*
 * Subscribes the object's tk2dUIItem press and release events to the inherited icon reversal and
 * removes both subscriptions in OnDestroy.
 */
using UnityEngine;
using Tpp.MyBases.Button;

public class RewardSelectIcon : MbIconBehavior
{
  private tk2dUIItem ui_item_;

  void Start()
  {
    ui_item_ = GetComponent<tk2dUIItem>();
    ui_item_.OnDown += OnDownEvent;
    ui_item_.OnRelease += OnClickEvent;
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
  }
}
