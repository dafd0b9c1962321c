/*
 * A button base that swaps its tk2dSprite between two names of the current list_ entry: right_
 * while pressed and dark_ after release. OnEnable and OnDisable attach and detach the press,
 * release and click handlers, and subclasses override those handlers. SetSwitch selects an entry
 * by index and redraws it in the stored pressed state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(tk2dUIItem))]
public class ITouchIcon : MonoBehaviour
{
	public ITouchIcon()
	{
	}

	protected int Index
	{
		get
		{
			return this.index_;
		}
		set
		{
			// Clamped to the list bounds. With three entries, IndexNext from 2 stays at 2 and
			// IndexPrev from 0 stays at 0.
			this.index_ = Mathf.Clamp(value, 0, this.list_.Count - 1);
		}
	}

	public virtual void TouchEnable(bool enable)
	{
		this._UIItem.GetComponent<Collider>().enabled = enable;
	}

	public void SetReversal(bool right)
	{
		this.right_ = right;
		// With an empty list no sprite is set, but right_ is still recorded.
		if (this.list_.Count == 0)
		{
			return;
		}
		this.sprite_.SetSprite(this.list_[this.index_].GetSpriteName(right));
	}

	protected virtual void OnUp()
	{
		this.SetReversal(false);
	}

	protected virtual void OnDown()
	{
		this.SetReversal(true);
	}

	protected virtual void OnClick()
	{
	}

	private void OnEnable()
	{
		this._UIItem.OnUp += this.OnUp;
		this._UIItem.OnDown += this.OnDown;
		this._UIItem.OnClick += this.OnClick;
	}

	private void OnDisable()
	{
		this._UIItem.OnUp -= this.OnUp;
		this._UIItem.OnDown -= this.OnDown;
		this._UIItem.OnClick -= this.OnClick;
	}

	protected void Reversal()
	{
		// Flips the stored state, so each call alternates between the right_ and dark_ names.
		this.SetReversal(!this.right_);
	}

	protected void IndexNext()
	{
		this.SetSwitch(this.index_ + 1);
	}

	protected void IndexPrev()
	{
		this.SetSwitch(this.index_ - 1);
	}

	protected void SetSwitch(int index)
	{
		this.Index = index;
		this.SetReversal(this.right_);
	}

	protected void SetAlpha(float alpha)
	{
		Color color = this.sprite_.color;
		color.a = alpha;
		this.sprite_.color = color;
	}

	[SerializeField]
	protected tk2dUIItem _UIItem;

	[SerializeField]
	private tk2dSprite sprite_;

	protected int index_;

	public bool right_;

	[SerializeField]
	private List<TouchIconReversal> list_ = new List<TouchIconReversal>();
}
