/*
 * Listens to the toggle manager, found by object name. When the toggle index changes, it fades in
 * the LayoutTween at that index and fades out all the others. Repeating the current index does
 * nothing, and an index outside the list fades every panel out.
 */
using System.Collections.Generic;
using UnityEngine;

public class LayoutTweenManager : MonoBehaviour
{
	public LayoutTweenManager()
	{
	}

	public void ToggleLayOutChange(int toggle)
	{
		if (this.cure_toggle != toggle)
		{
			this.cure_toggle = toggle;
			for (int i = 0; i < this.layout_list_.Count; i++)
			{
				if (i == this.cure_toggle)
				{
					this.layout_list_[i].StartMoveTween();
				}
				else
				{
					this.layout_list_[i].ReturnMoveTween();
				}
			}
		}
	}

	private void Start()
	{
		GameObject.Find("SkeltonUI_sort").GetComponent<SkeltonUIToggleManager>().toggleChengeEvent += this.ToggleLayOutChange;
	}

	public List<LayoutTween> layout_list_ = new List<LayoutTween>();

	public int cure_toggle = -1;
}
