/*
 * Fades a panel in or out by tweening one value between 0 and 1. That value becomes the alpha of
 * every listed sprite and text mesh and also the x scale of the transform. Awake collects all
 * child colliders and disables them. When the lists are empty, it also collects child sprites and
 * text meshes and makes them transparent, then collapses the x scale to 0. Colliders are turned
 * off when a fade-out starts and turned back on only when a fade-in completes. iTween calls
 * UpdateValue, OnComp and OnCompReturn by method name, so renaming them stops the tween callbacks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LayoutTween : MonoBehaviour
{
	public LayoutTween()
	{
	}

	public void StartMoveTween()
	{
		// Fades in from the current value to 1 over 0.25 s after a 0.2 s delay. Because it starts
		// from current_value, an interrupted fade continues from where it stopped.
		this.FluctuationValue(this.current_value, 1f, 0.25f, 0.2f, "UpdateValue", "OnComp");
	}

	public void ReturnMoveTween()
	{
		foreach (Collider collider in this.col_list)
		{
			collider.enabled = false;
		}
		// Fades out after only 0.15 s, so when the manager switches panels, the old one starts
		// leaving before the new one appears.
		this.FluctuationValue(this.current_value, 0f, 0.25f, 0.15f, "UpdateValue", "OnCompReturn");
	}

	private void UpdateValue(float val)
	{
		this.current_value = val;
		this.UpdateParam(this.current_value);
	}

	private void OnComp()
	{
		foreach (Collider collider in this.col_list)
		{
			collider.enabled = true;
		}
	}

	private void OnCompReturn()
	{
	}

	private void UpdateParam(float value)
	{
		Color clear = Color.clear;
		foreach (tk2dSprite tk2dSprite in this.sprite_list)
		{
			clear = tk2dSprite.color;
			clear.a = value;
			tk2dSprite.color = clear;
		}
		foreach (TextMesh textMesh in this.text_list)
		{
			clear = textMesh.color;
			clear.a = value;
			textMesh.color = clear;
		}
		// tovec keeps y and z at 1 and only x follows the value. At 0.5 the panel is half width
		// and half transparent.
		this.tovec.x = value;
		this.tf_.localScale = this.tovec;
	}

	private void Awake()
	{
		this.tf_ = base.GetComponent<Transform>();
		Color clear = Color.clear;
		foreach (Collider collider in base.GetComponentsInChildren<Collider>())
		{
			this.col_list.Add(collider);
			collider.enabled = false;
		}
		// Lists filled in the inspector are kept as they are, and their colours are not reset.
		if (this.sprite_list.Count == 0)
		{
			foreach (tk2dSprite tk2dSprite in base.GetComponentsInChildren<tk2dSprite>())
			{
				this.sprite_list.Add(tk2dSprite);
				clear = tk2dSprite.color;
				clear.a = 0f;
				tk2dSprite.color = clear;
			}
		}
		if (this.text_list.Count == 0)
		{
			foreach (TextMesh textMesh in base.GetComponentsInChildren<TextMesh>())
			{
				this.text_list.Add(textMesh);
				clear = textMesh.color;
				clear.a = 0f;
				textMesh.color = clear;
			}
		}
		this.tovec.x = 0f;
		this.tf_.localScale = this.tovec;
	}

	private void FluctuationValue(float start, float end, float time, float delay, string on_update, string on_complete)
	{
		// Stops any running tween on this object first, so a new request replaces one that is
		// still in progress.
		iTween.Stop(base.gameObject);
		Hashtable hashtable = new Hashtable();
		hashtable["name"] = "UIMove";
		hashtable["from"] = start;
		hashtable["to"] = end;
		hashtable["time"] = time;
		hashtable["delay"] = delay;
		hashtable["onupdate"] = on_update;
		hashtable["onupdatetarget"] = base.gameObject;
		hashtable["easetype"] = iTween.EaseType.easeInOutQuad;
		if (!string.IsNullOrEmpty(on_complete))
		{
			hashtable["oncomplete"] = on_complete;
			hashtable["oncompletetarget"] = base.gameObject;
		}
		iTween.ValueTo(base.gameObject, hashtable);
	}

	public List<Collider> col_list = new List<Collider>();

	public List<tk2dSprite> sprite_list = new List<tk2dSprite>();

	public List<TextMesh> text_list = new List<TextMesh>();

	private Transform tf_;

	private Vector3 tovec = Vector3.one;

	private float current_value;
}
