/*
 * Base class for command icons. Start hooks the sibling tk2dUIItem's down, up and click events:
 * down and up flip the icon image, and click acts on the serialized Type. Section, Details and
 * StaffSort each toggle one of three panels and close the other two when opening, so these icons
 * open at most one panel at a time. SpecialContact hands off to the overridable ProsessDecision.
 */
using UnityEngine;
using TPP;
using Tpp.MyBases.Button;

public class CommandIconBase : MbIconBehavior {

	[SerializeField] protected CommandType Type;
	[SerializeField] protected SectionList _SectionList;
	[SerializeField] protected DetailsWindow _DetailsWindow;
	[SerializeField] protected StaffSortList _StaffSortList;

	private tk2dUIItem ui_item_;

    protected enum CommandType
    {
        Section = 0,
        Details ,
        SpecialContact ,
        StaffSort ,
    }

	protected virtual void Start()
	{
		ui_item_ = GetComponent<tk2dUIItem>();
		ui_item_.OnDown += OnDownEvent;
		ui_item_.OnUp += OnReleaseEvent;
		ui_item_.OnClick += OnClickEvent;
	}

	/// <summary>
	/// Assumes Start ran and found a tk2dUIItem. The handlers are removed so the item no longer
	/// calls into a destroyed icon.
	/// </summary>
	void OnDestroy()
	{
		ui_item_.OnDown -= OnDownEvent;
		ui_item_.OnUp -= OnReleaseEvent;
		ui_item_.OnClick -= OnClickEvent;
		ui_item_ = null;
	}

	protected override void OnDownEvent()
	{
        this.IconReversal();
	}

	protected override void OnReleaseEvent()
	{
        this.IconReversal();		
	}

    /// <summary>
    /// Called only for the SpecialContact type. It is empty here, so that type does nothing unless
    /// a subclass overrides it.
    /// </summary>
    protected virtual void ProsessDecision()
    {
    }

	protected override void OnClickEvent()
	{
        if (this.Type == CommandType.Section)
        {
            if (this._SectionList.is_open)
            {
                this._SectionList.Close();
            }
            else
            {
                this._DetailsWindow.Close();
                _StaffSortList.Close();
                this._SectionList.Open();
            }
        }
        else if (this.Type == CommandType.Details)
        {
            if (this._DetailsWindow.is_open)
            {
                this._DetailsWindow.Close();
            }
            else
            {
                this._SectionList.Close();
                _StaffSortList.Close();
                this._DetailsWindow.Open();
            }
            
        }
        else if (this.Type == CommandType.SpecialContact)
        {
            this.ProsessDecision();
        }
        else if (Type == CommandType.StaffSort)
        {
            if ( _StaffSortList.is_open)
            {
                _StaffSortList.Close();
            }
            else
            {
                _SectionList.Close();
                _DetailsWindow.Close();
                _StaffSortList.Open();
            }
        }
	}
}
