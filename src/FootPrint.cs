/*
 * Draws a fading trail of player footprints from a pool of 72 sprites that Start builds under this
 * object, so Start must run before UpdateFoot, Reset or SetScale. Each UpdateFoot call adds the
 * distance moved. Once that distance passes a threshold, every print ages by one and the next slot
 * in the ring gets the current position at full age. Then only the newest prints, as many as the
 * track setting allows, are shown, with alpha falling as age drops. A single step longer than a
 * larger threshold hides the whole trail.
 */
using UnityEngine;
using System.Collections.Generic;

public class FootPrintView : MonoBehaviour
{
	[System.Serializable]
	class FootPrint
	{
		public int age_;
		public Transform transform_;
		public tk2dSprite icon_;
		public Renderer renderer_;
	}

	public const int kMaxFootPrintNum = 72;

	[SerializeField]
	tk2dSprite _Prefab;

	[SerializeField]
	RadarSystem _RaderSystem;

	const float kMapSize = 2048.0f;
	const float kFootPrintPeriod = 6.0f;
	int foot_print_index_ = 0;
	float migration_length_ = 0;
	List<FootPrint> foot_print_ = new List<FootPrint>();
	new Transform transform_;

	int foot_print_num_ = 1;

	Vector3 last_player_pos_ = Vector3.zero;

	public void SetScale(Vector3 scale)
	{
		foreach (var v in foot_print_)
		{
			v.transform_.localScale = scale;
		}
	}

	public void Reset()
	{
		foreach (var v in foot_print_)
		{
			v.renderer_.enabled = false;
			v.age_ = 0;
		}
		foot_print_index_ = 0;
		migration_length_ = 0.0f;
	}

	public void UpdateFoot(Vector3 pos)
	{
		float l = Vector3.Distance(last_player_pos_, pos);
		// A jump of more than RealToLocal(10) = 2.5 local units hides and zeroes every print, so
		// no trail links the old and new positions.
		if (l > RealToLocal(10.0f))
		{
			foreach (var v in foot_print_)
			{
				v.renderer_.enabled = false;
				v.age_ = 0;
			}
		}
		migration_length_ += l;
		last_player_pos_ = pos;
		// A print is dropped only after 1.5 local units of travel; the slot is reused in ring
		// order, overwriting the oldest.
		if (migration_length_ > RealToLocal(kFootPrintPeriod))
		{
			foreach (var v in foot_print_)
			{
				if (v.age_ > 0) v.age_--;
			}
			foot_print_[foot_print_index_].transform_.localPosition = pos;
			foot_print_[foot_print_index_].age_ = kMaxFootPrintNum;
			foot_print_index_ = (foot_print_index_ + 1) % kMaxFootPrintNum;
			migration_length_ = 0.0f;
		}
		float d = _RaderSystem.GetCallHeliMode ? 0.5f : 1.0f;
		// Example: with 36 prints shown and the heli mode off, fade_speed = 240/36 ≈ 6.67, so the
		// newest print (a = 36) gets alpha 240 and the oldest shown (a = 1) about 7.
		float fade_speed = d * 240 / foot_print_num_;
		// Adding kMaxFootPrintNum keeps s non-negative for the modulo; with index 5 and 36 shown,
		// s = 41, so the loop starts at the oldest visible slot.
		int s = foot_print_index_ - foot_print_num_ + kMaxFootPrintNum;
		int i;
		for (i=0; i<foot_print_.Count; i++)
		{
			int u = (i + s) % kMaxFootPrintNum;
			// a is how far the age is above the visibility cutoff (72 minus the shown count); zero
			// or less means the print is too old and is hidden.
			int a = foot_print_[u].age_ - kMaxFootPrintNum + foot_print_num_;
			if (a > 0)
			{
				Color32 c = MapIconColor.PLAYER_COLOR;
				c.a = (byte)(a * fade_speed);
				foot_print_[u].icon_.color = c;
				// Sorting order falls as i grows, so slots visited earlier in the loop draw over
				// later ones.
				foot_print_[u].icon_.SortingOrder = kMaxFootPrintNum - i;
				foot_print_[u].renderer_.enabled = true;
			}
			else
			{
				foot_print_[u].renderer_.enabled = false;
			}
		}
	}

	void Start()
	{
		transform_ = transform;
		foot_print_num_ = GetFootPrintNum();
		for (int i = 0; i < kMaxFootPrintNum; ++i)
		{
			var data = new FootPrint();
			tk2dSprite sp = Instantiate(_Prefab) as tk2dSprite;
			data.transform_ = sp.transform;
			data.transform_.SetParent(transform_, false);
			data.icon_ = sp;
			data.renderer_ = sp.GetComponent<Renderer>();
			data.renderer_.enabled = false;
			foot_print_.Add(data);
		}
		// The component is disabled once the pool exists; the trail changes only through outside
		// calls to UpdateFoot.
		enabled = false;
	}

	int GetFootPrintNum()
	{
		switch (Common.Instance().setting.track_)
		{
		case 0: // off
			return 18;
		default:
		case 1: // on
			return 36;
		case 2: // full
			return kMaxFootPrintNum;
		}
	}

	float RealToLocal(float x)
	{
		// Scales distances by a quarter, e.g. 6 becomes 1.5.
		return x * 2.0f / 8.0f;
	}
}
