/*
 * Gives an icon a pressed look and nothing else: the tk2dUIItem's down and release events both
 * call IconReversal, and no other action runs.
 */
using UnityEngine;
using Tpp.MyBases.Button;

public class ArrowIcon : MbIconBehavior {

	private tk2dUIItem ui_item_;

	protected virtual void Start()
	{
		ui_item_ = GetComponent<tk2dUIItem>();
		ui_item_.OnDown += OnDownEvent;
		ui_item_.OnRelease += OnClickEvent;
	}

	void OnDestroy()
	{
		if (ui_item_ != null)
		{
			ui_item_.OnDown -= OnDownEvent;
			ui_item_.OnRelease -= OnClickEvent;
			ui_item_ = null;
		}
	}

	protected override void OnDownEvent()
	{
		this.IconReversal();
	}

	protected override void OnClickEvent()
	{
		this.IconReversal();		
	}

}
