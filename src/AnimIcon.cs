/*
 * An icon driven by an Animator that raises OnTap with Icon_text_id_ when its tk2dUIItem is
 * clicked. It switches a title child, a SkeletonCode move and a scene-change button between a
 * selected look and a cancelled look. SetIconStart has to run first, because it caches the
 * Animator and the tk2dUIItem and subscribes Click. Until it runs, the trigger and touch methods
 * do nothing, since animator_ is null. None_Icon_ skips three things: the title lookup, the
 * TouchAnime flag and IconRun's cancel.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(tk2dUIItem))]
[RequireComponent(typeof(BoxCollider))]
public class AnimIcon : MonoBehaviour
{
	public AnimIcon()
	{
	}

	public event Action<int> OnTap;

	public virtual void SetIconStart()
	{
		if (!this.None_Icon_)
		{
			// FindChild looks only at direct children named Title_old. When found, the title stays
			// hidden until IconSelect.
			if (base.transform.FindChild("Title_old") != null)
			{
				this.title_ = base.transform.FindChild("Title_old").gameObject;
			}
			if (this.title_ != null)
			{
				this.title_.SetActive(false);
			}
		}
		this.ui_item_ = base.GetComponent<tk2dUIItem>();
		this.ui_item_.OnClick += this.Click;
		this.animator_ = base.GetComponent<Animator>();
		if (this.sceneChangeButton)
		{
			this.sceneChangeButton.SetActive(false);
		}
	}

	public void SetSceneStartIcon()
	{
		this.SetIconTouch(true);
		// At scene start the code is moved to the same Y that IconSelect uses.
		if (this.code_)
		{
			this.code_.SetMove(this.Code_Popsiton_Y_);
		}
	}

	public void SetIconEntry()
	{
		if (this.animator_ != null)
		{
			this.animator_.SetTrigger("Entry");
		}
	}

	public void SetIconOut()
	{
		if (this.animator_ != null)
		{
			this.animator_.SetTrigger("Out");
		}
	}

	public void SetIconTouch(bool touch)
	{
		if (this.animator_ != null && !this.None_Icon_)
		{
			this.animator_.SetBool("TouchAnime", touch);
		}
	}

	private void Click()
	{
		this.OnTap?.Invoke(this.Icon_text_id_);
	}

	public void IconSelect()
	{
		if (this.title_)
		{
			this.title_.SetActive(true);
		}
		if (this.code_)
		{
			this.code_.SetMove(this.Code_Popsiton_Y_);
		}
		if (this.sceneChangeButton)
		{
			this.sceneChangeButton.SetActive(true);
		}
		this.SetIconTouch(true);
	}

	public void Cancel()
	{
		this.IconCancel();
	}

	protected virtual void IconRun()
	{
		if (!this.None_Icon_)
		{
			this.IconCancel();
		}
	}

	protected virtual void IconCancel()
	{
		// When a title exists, cancelling only hides it and skips the code move, whereas
		// IconSelect does both.
		if (this.title_)
		{
			this.title_.SetActive(false);
		}
		else if (this.code_)
		{
			this.code_.SetMove(this.Code_Popsiton_Y_);
		}
		if (this.sceneChangeButton)
		{
			this.sceneChangeButton.SetActive(false);
		}
		this.SetIconTouch(false);
	}

	[SerializeField]
	private GameObject sceneChangeButton;

	private Animator animator_;

	private tk2dUIItem ui_item_;

	private GameObject title_;

	[SerializeField]
	private bool None_Icon_;

	[SerializeField]
	private SkeletonCode code_;

	[SerializeField]
	private float Code_Popsiton_Y_;

	[SerializeField]
	public int Icon_text_id_ = -1;

	public enum IconState : int
	{
		None,
		Anim,
		Run,
		Cancel,
		Start
	}
}
