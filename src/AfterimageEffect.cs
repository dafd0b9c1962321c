/*
 * Makes a floating afterimage when its tk2dUIItem is released: it waits one frame, then clones its
 * own object slightly along negative z and lets the clone rise and fade before it destroys itself.
 * Start subscribes OnUp and caches the toggle manager, which it finds by object name. OnClickWait
 * sets that manager's ToggleIndex to 0 before cloning. When callButton is set, the RadarSystem is
 * looked up on first use, and nothing happens while the radar is in call-quiet or call-heli mode.
 * Only the clone runs Effect; the original object stays.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(tk2dUIItem))]
public class AfterimageEffect : MonoBehaviour
{
	public AfterimageEffect()
	{
	}

	private void Start()
	{
		this._UIItem.OnUp += this.OnUp;
		if (!this.is_start)
		{
			this.is_start = true;
			this.toggle_manager_ = GameObject.Find("SkeltonUI_sort").GetComponent<SkeltonUIToggleManager>();
		}
	}

	private void OnUp()
	{
		base.StartCoroutine(this.OnClickWait());
	}

	private IEnumerator OnClickWait()
	{
		yield return null;
		if (this.callButton)
		{
			if (!this.radar_)
			{
				this.radar_ = GameObject.Find("RadarSystem").GetComponent<RadarSystem>();
			}
		}
		if (this.callButton)
		{
			bool heli_wait = this.radar_.GetCallQuietMode || this.radar_.GetCallHeliMode;
			if (heli_wait)
			{
				yield break;
			}
		}
		this.toggle_manager_.ToggleIndex = 0;
		Vector3 to_pos = base.transform.position;
		to_pos.z -= 0.01f;
		AfterimageEffect icon = UnityEngine.Object.Instantiate(this, to_pos, base.transform.rotation) as AfterimageEffect;
		icon.StartEffect();
		yield break;
	}

	public void StartEffect()
	{
		base.StartCoroutine(this.Effect());
	}

	private IEnumerator Effect()
	{
		float delta = 0f;
		Vector3 current = new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z);
		tk2dSprite sprite = base.GetComponentInChildren<tk2dSprite>();
		LocalizeTextMesh text = base.GetComponentInChildren<LocalizeTextMesh>();
		// Only the sprite fades, because the clone's text child is hidden before the fade starts.
		text.gameObject.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		// After a 0.5 s hold, each step of about 1/30 s lifts the clone by delta and sets alpha to
		// 1 - delta/0.5. Delta takes 15 values from 0 to about 0.467, so the clone rises close to
		// 0.5 units while alpha drops from 1 to about 0.07 before it is destroyed.
		while (delta < 0.5f)
		{
			base.transform.position = new Vector3(current.x, current.y + delta, current.z);
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1f - delta / 0.5f);
			delta += 0.0333333351f;
			yield return new WaitForSeconds(0.0333333351f);
		}
		UnityEngine.Object.Destroy(base.gameObject);
		yield break;
	}

	[SerializeField]
	private tk2dUIItem _UIItem;

	[SerializeField]
	private bool callButton;

	private RadarSystem radar_;

	private SkeltonUIToggleManager toggle_manager_;

	private bool is_start;
}
