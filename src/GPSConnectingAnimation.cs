/*
 * Runs a chasing light across a row of GPSConnectingSprite icons by rotating an alpha table over
 * them. StartIconAnimation gives each icon a start delay of its list position times
 * _IconLightingTime. Once an icon's delay is over, it takes a new alpha on each tick where the
 * shared lighting timer has run out. StopIconAnimation, also run from Start, sets every icon to
 * the last table entry and stops its timers.
 */
using UnityEngine;
using System.Collections.Generic;

public class GPSConnectingAnimation : MonoBehaviour {
	[SerializeField] List<GPSConnectingSprite> _IconList = new List<GPSConnectingSprite>();
	[SerializeField] List<int> _IconTranslucentList = new List<int>();	// 透明度リスト

	[SerializeField] private float _IconLightingTime = 0.1f;

	private bool active_icon_animation_ = false;
	private int icon_top_alpha_index_ = 0;
	public bool is_active_icon_animation { get { return active_icon_animation_; } }
	private float icon_lighting_time_now_;

	public void StartIconAnimation()
	{
		this.active_icon_animation_ = true;
		this.icon_top_alpha_index_ = 0;
		this.icon_lighting_time_now_ = _IconLightingTime;

		float init_delay_time = 0f;

		// sprite にタイマー情報を与える
		foreach (var target in _IconList)
		{
			target.ActivateAnimation( 
					_IconLightingTime,
					_IconLightingTime * _IconList.IndexOf(target),
					init_delay_time);
		}
	}

	public void StopIconAnimation()
	{
		this.active_icon_animation_ = false;
		foreach (var target in _IconList)
		{
			target.SetAlpha(_IconTranslucentList[_IconTranslucentList.Count - 1]);	// 最も暗い状態で止める
			target.DeactivateAnimation();
		}
	}

	private void Start()
	{
		StopIconAnimation();
	}

	private void Update()
	{
		var delta = Time.deltaTime;
		if (active_icon_animation_)
		{
			UpdateIconAnimation(delta);
		}
	}

	private void UpdateIconAnimation(float delta)
	{
		const bool THE_END = true;
		var alpha_max_count = _IconTranslucentList.Count;
		bool is_all_end = false;
		foreach (var target in _IconList)
		{
			target.OnDelayTimeUpdate(delta);

			// アニメーション開始後に遅延させる時間
			if (target.is_finished_delay_time)
			{
				if (this.icon_lighting_time_now_ <= 0)
				{
					int target_count = _IconList.IndexOf(target);
					// Each icon lags the top index by its position, wrapped into the table: with 4
					// alphas, top index 1 and icon 2, the icon uses entry (1 - 2 + 4) % 4 = 3.
					int translucent_count = (this.icon_top_alpha_index_ - target_count + alpha_max_count) % alpha_max_count;
					target.SetAlpha(_IconTranslucentList[translucent_count]);
					target.SetupTime();
					is_all_end |= THE_END;
				}
			}
		}

		if (this.icon_lighting_time_now_ > 0f)
		{
			this.icon_lighting_time_now_ -= delta;
		}
		else
		{
			this.icon_lighting_time_now_ = _IconLightingTime;
		}

		if (is_all_end)
		{
			// Advances the rotation only on ticks where at least one icon was updated.
			this.icon_top_alpha_index_ = (icon_top_alpha_index_ + 1) % alpha_max_count;
		}
	}
}
