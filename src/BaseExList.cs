/*
 * Adds a selection event and bulk data refresh to the generic list. Init and SetData both select
 * the first item and then call TouchList(false), while SetDataOnly updates item data without
 * touching the selection.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseExList : NewBaseList<BaseExList, BaseExListItem, BaseExListItemData>
{
  public event System.Action<BaseExListItem> OnSelectEvent = null;
  public override void Init(List<BaseExListItemData> data_list)
  {
    base.Init(data_list);

    Select(item_list_[0]);
    TouchList(false);
  }

  public void SetData(List<BaseExListItemData> new_data)
  {
    for (int i = 0; i < new_data.Count; ++i)
    {
      item_list_[i].SetData(new_data[i], true);
    }

    // Slots past the end of new_data get an empty data object and false, so a shorter list clears
    // the trailing items; new_data must not have more entries than item_list_.
    for (int i = new_data.Count; i < item_list_.Count; ++i)
    {
      item_list_[i].SetData(new BaseExListItemData(), false);
    }

    Select(item_list_[0]);
    TouchList(false);
  }

  public void SetDataOnly(List<BaseExListItemData> new_data)
  {
    for (int i = 0; i < new_data.Count; ++i)
    {
      item_list_[i].SetDataOnly(new_data[i]);
    }
  }


  protected override void Select(BaseExListItem list_item)
  {
    // A null item fires the event with null and returns before base.Select; with no subscribers,
    // null still reaches base.Select.
    if (null == list_item && null != OnSelectEvent)
    {
      OnSelectEvent(null);
      return;
    }
    base.Select(list_item);
    if (null != list_item && null != OnSelectEvent)
    {
      OnSelectEvent(list_item);
    }
  }
}
