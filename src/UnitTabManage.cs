/*
 * Manages the resource tabs. Init lists the opened resource types and assigns them to tabs in
 * order. Update waits for the tabs' entry animations and then selects Metal once. Each touch
 * highlights the matching tab and refreshes the list and the detail panel. The open flags must be
 * set before Init, which reads them.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitTabManage : MonoBehaviour
{
    [SerializeField]
    List<UnitTab>       All_Tab_List_ = new List<UnitTab>();
    [SerializeField]
    ResourcesList       List_;
    [SerializeField]
    SelectItem          SelectItem_;
    [SerializeField]
    bool                walker_gire_open_;
    [SerializeField]
    bool                parasite_open_;
    [SerializeField]
    bool                nucleus_open_;

    List<ResourceType>  Open_Resources_List_ = new List<ResourceType>();

    ResourceType        select_tab_id_;
    public ResourceType SelectTab { get{ return select_tab_id_; } set{ select_tab_id_ = value; } }

    bool init_select = false;

    public bool WalkerGire  { set { walker_gire_open_ = value; } }
    public bool Parasite    { set { parasite_open_ = value; } }
    public bool Nucleus     { set { nucleus_open_  = value; } }

    public void Init()
    {
        OpenCheck();

        foreach(UnitTab tab in All_Tab_List_)
        {
            tab.UnitTabInit();
            tab.Tab_Touch = TabTouchFunc;
        }
        int count = 0;
        // Types beyond the tab count get no tab. With all three flags set there are eight types,
        // so six tabs would leave Parasite and Nucleus out.
        foreach(ResourceType type in Open_Resources_List_)
        {
            if(All_Tab_List_.Count > count)
            {
                All_Tab_List_[count].unit_type = type;
                All_Tab_List_[count].SetActive(true);
                All_Tab_List_[count].SetTabEntryAnimation();
                ++count;
            }
        }
        init_select = false;
    }
    private void Start()
    {
    }
    void Update()
    {
        if(!init_select)
        {
            foreach (UnitTab tab in All_Tab_List_)
            {
                // Returns while any active tab is outside its "start" state, so the first
                // selection waits frame by frame until every active tab reaches it.
                if(tab.GetActive() && !tab.IsEntryAnimation())
                { 
                    return;
                }
            }
            TabTouchFunc(ResourceType.Metal);
            init_select = true;
        }
    }

    void TabTouchFunc(ResourceType select_tab)
    {
        var old_select_tab_id_ = select_tab_id_;
        foreach (UnitTab tab in All_Tab_List_)
        {
            bool flag = tab.unit_type == select_tab;
            if(flag)
            {
                select_tab_id_ = select_tab;
            }
            if(tab.GetActive())
            {
                tab.TabAnimation(flag);
            }
        }
        // The first selection always refreshes; later touches refresh only when the selected tab
        // actually changes.
        if(!init_select || old_select_tab_id_ != select_tab_id_)
        {
            List_.Change(select_tab_id_);
            SelectItem_.NoneSelectItem();
        }
    }

    /// <summary>
    /// Fixed order: Metal, RawMetal, Plants, Vehicle, then WalkerGiar if opened, then WeaponPlaced,
    /// then Parasite and Nucleus if opened.
    /// </summary>
    void OpenCheck()
    {
        Open_Resources_List_.Clear();
        Open_Resources_List_.Add(ResourceType.Metal);
        Open_Resources_List_.Add(ResourceType.RawMetal);
        Open_Resources_List_.Add(ResourceType.Plants);
        Open_Resources_List_.Add(ResourceType.Vehicle);
        if(walker_gire_open_)
        {
            Open_Resources_List_.Add(ResourceType.WalkerGiar);
        }
        Open_Resources_List_.Add(ResourceType.WeaponPlaced);
        if (parasite_open_)
        {
            Open_Resources_List_.Add(ResourceType.Parasite);
        }
        if(nucleus_open_)
        {
            Open_Resources_List_.Add(ResourceType.Nucleus);
        }
    }
}
