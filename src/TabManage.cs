using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creates a Tab for each opened section listed in SectionTabList when it starts. A click on a tab
/// reaches SetTabActive, which selects every tab of that section and deselects the rest. The newly
/// selected tab then calls OnActiveTab, which switches the staff list and fills the header board
/// for that section. data_list must be assigned before start, as every section lookup goes through
/// it.
/// </summary>
public class TabManage : StaffManageBehaviour
{
    #region - SerializeField

    [SerializeField] private Tab PrefabTab;
    [SerializeField] private NewStaffList NewStaffList_;
    [SerializeField] private TopTextBoardObject TopTextBoard_;

    [SerializeField]
    private List<SectionTab> SectionTabList = new List<SectionTab>();

    #endregion // - SerializeField

    #region - Variable

    private TPP.MB.Unity.SectionDataList _data_list;

    private List<Tab> item_list_ = new List<Tab>();

    #endregion // - Variable

    #region - access

    public TPP.MB.Unity.SectionDataList data_list
    {
        set { this._data_list = value; }
    }

    #endregion // - access

    protected override void ProsessOnStart()
    {
        TPP.MB.Unity.SectionData data;
        int								    i	  = 0;
        foreach (var tab in SectionTabList)
        {
            data = this._data_list.GetData(tab.section);
            // Closed sections get no tab.
            if (data.open_flag == false)
                continue;
            var inst = Instantiate(PrefabTab) as Tab;
            // i counts only created tabs, so tabs fill the item slots from the start of the list:
            // if the second of three entries is closed, the third section's tab is placed in the
            // second entry's item.
            inst.transform.parent = this.SectionTabList[i++].item;
            inst.transform.localPosition = Vector3.zero;
            inst.transform.localScale = Vector3.one;
            inst.on_click = this.SetTabActive;
            inst.on_select_active = this.OnActiveTab;
            inst.Setup(data);
            // Every new tab starts unselected, and none is selected until SetTabActive runs.
            inst.TabSelect(false);
            this.item_list_.Add(inst);
        }
    }

    public void RefreshTab()
    {
        foreach (var tab in this.item_list_)
        {
            tab.Refresh();
        }
    }

    public void SetTabActive(TPP.MB.Section section)
    {
        foreach (var tab in this.item_list_)
        {
            // Selecting the already active section again re-runs TabSelect(true) and its
            // notification.
            tab.TabSelect(tab.section == section);
        }
    }

    public TPP.MB.Section GetTabSection()
    {
        var item =
            this.item_list_.Find(
                delegate(Tab i) { return i.state; });
        // The first selected tab wins; with none selected the result is SECTION_INVALID.
        return (item != null) ? item.section : TPP.MB.Section.SECTION_INVALID;
    }

    private void OnActiveTab(TPP.MB.Section section)
    {
        this.NewStaffList_.SwitchList(section);
        TPP.MB.Unity.SectionData data = this._data_list.GetData(section);
        this.TopTextBoard_.Setup(data);
    }

    /// <summary>
    /// セクションとdataの紐付け用クラス.
    /// </summary>
    [System.Serializable]
    private struct SectionTab
    {
        public Transform item;	// データを扱うオブジェクト
        public TPP.MB.Section section;	// データの配置セクション
    }
}
