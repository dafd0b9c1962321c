/*
 * A command icon whose click, while enabled, switches special contracts for staff whose checkbox
 * is visible. If any of them is still normal, it marks every changeable one as special; if all
 * already are, it unmarks them. It then refreshes the selected list items and the contract
 * counter.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using TPP;
using TPP.MB;
using TPP.MB.Unity;
using Tpp.MyBases;

public class SpecialContactIcon : CommandIconBase
{
    [SerializeField]
    private NewStaffList _NewStaffList;

    [SerializeField]
    private DirectContractCounterObject _CounterObject;

    /// <summary>
    /// Starts false, so input is ignored until SetEnabled(true) is called.
    /// </summary>
    private bool enabled_;

    public void SetEnabled(bool enabled)
    {
        enabled_ = enabled;
        var soundItem = GetComponent<SoundItem>();
        if (null != soundItem)
        {
            soundItem.enabled = enabled_;
        }
        SetAlpha(enabled_ ? 1.0f : 0.5f);
    }
    protected override void ProsessDecision()
    {
        int nowSpecialContractStaffCount = StaffController.GetSpecialContractStaffCount();
        int specialContractStaffLimit = StaffController.GetSpecialContractStaffCountLimit();
        List<StaffData> selectableStaffData = StaffData.GetList();
        selectableStaffData = selectableStaffData.FindAll(d => d.checkbox_visible);
        List<StaffData> SpecialContractStaff = selectableStaffData.FindAll(d => d.special_contract);
        List<StaffData> NormalContractStaff = selectableStaffData.FindAll(d => !d.special_contract);

        // Nothing happens unless all normal staff would fit. With a limit of 10 and 7 special now,
        // 3 normal staff pass and 4 do not.
        if (nowSpecialContractStaffCount + NormalContractStaff.Count <= specialContractStaffLimit)
        {
            /* 契約人数に空きがある場合 */
            if (NormalContractStaff.Count > 0)
            {
                // The loop covers all selectable staff, not just the normal ones;
                // changeble_special_contract decides which ones may change.
                foreach (StaffData item in selectableStaffData)
                {
                    if (item.changeble_special_contract)
                    {
                        item.special_contract = true;
                    }
                }
            }
            else if (SpecialContractStaff.Count == selectableStaffData.Count)
            {
                foreach (StaffData item in selectableStaffData)
                {
                    if (item.changeble_special_contract)
                    {
                        item.special_contract = false;
                    }
                }
            }

            List<NewStaffListItem> items = this._NewStaffList.GetSelectItem();

            foreach (NewStaffListItem item in items)
            {
                // Each selected list item redraws its mark from its data's special_contract.
                item.VisibleSpecialContact(item.data.param_.special_contract);
            }
            this._CounterObject.Refresh();
        }
    }

    protected override void OnDownEvent()
    {
        if (enabled_)
        {
            base.OnDownEvent();
        }
    }

    protected override void OnReleaseEvent()
    {
        if (enabled_)
        {
            base.OnReleaseEvent();
        }
    }

    protected override void OnClickEvent()
    {
        if (enabled_)
        {
            base.OnClickEvent();
        }
    }
}
