/*
 * Tape list UI built on a generic list base: it sets up one item per tape, selects the first item
 * when there is data or shows a no-data text when there is none, and forwards selection, opening
 * and close completion to outside listeners through events.
 */
using UnityEngine;
using System.Collections.Generic;

public class TapeList : NewBaseList<TapeList, TapeListItem, CassetteTapeData>
{
    public event System.Action<TapeListItem> OnSelectEvent;
    public event System.Action OnOpenEvent;
    public event System.Action OnCompleteCloseEvent;

    [SerializeField] GameObject _NonDataText;

    public override void Init(List<CassetteTapeData> data_list)
    {
        base.Init(data_list);

        // A null list is handled like an empty one: nothing selected, no-data text shown, touch
        // area off.
        if (null != data_list && 0 != data_list.Count)
        {
			Select(item_list_[0]);
            _NonDataText.SetActive(false);
            TouchArea(true);
        }
        else
        {
            Select(null);
            _NonDataText.SetActive(true);
            TouchArea(false);
        }

        // Touching of the list itself is turned off after every Init, whether or not there was
        // data.
        TouchList(false);
    }

    public override void Clear()
    {
        for (int i = 0; i < item_list_.Count; ++i)
        {
            // Each item is deselected (which stops its title scroll) before its GameObject is
            // destroyed.
            item_list_[i].Exit();
            GameObject.Destroy(item_list_[i].gameObject);
        }
        item_list_.Clear();
        // Unused assets are unloaded and a full collection is forced before the base class clears
        // its own state.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        base.Clear();
    }


    protected override void Select(TapeListItem list_item)
    {
        // A null selection is only reported to listeners and does not reach base.Select; without a
        // listener, null does go on to base.Select.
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

    protected override void Open()
    {
        base.Open();
        if (null != OnOpenEvent)
        {
            OnOpenEvent();
        }
    }

    protected override void OnCompleteOpen()
    {
        base.OnCompleteOpen();
    }

    protected override void OnCompleteClose()
    {
        base.OnCompleteClose();
        if (null != OnCompleteCloseEvent)
        {
            OnCompleteCloseEvent();
        }
    }

}
