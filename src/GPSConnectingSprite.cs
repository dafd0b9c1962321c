/*
 * Holds the alpha and the two countdown timers of one icon driven by GPSConnectingAnimation. Alpha
 * is kept as a 0–255 integer and written to the sprite as a fraction. The start delay runs first,
 * then the per-step delay that SetupTime restarts.
 */
using UnityEngine;

public class GPSConnectingSprite : MonoBehaviour {
	[SerializeField] private tk2dSprite _Sprite;
	private bool active_ = false;
	private int backup_alpha_ = 0;
	private float start_delay_time_ = 0;	// アニメーション開始して光るまで
	private float each_delay_time_ = 0;	// アニメーション開始して光るまで
	private float each_delay_time_now_ = 0;	// 光ってから暗くなるまで
	public bool active_timer { get { return active_; } }
	/// <summary>
	/// True once both countdowns are at or below zero, which also holds after DeactivateAnimation
	/// zeroes them.
	/// </summary>
	public bool is_finished_delay_time { get { return (this.start_delay_time_ <= 0) && (this.each_delay_time_now_ <= 0); } }
	public int alpha { get { return backup_alpha_; } }

	public void SetAlpha(int alpha)
	{
		backup_alpha_ = alpha;
		var get_color = _Sprite.color;
		// For example, 128 becomes about 0.5.
		get_color.a = alpha / 255f;
		_Sprite.color = get_color;
	}

	public void SetupTime()
	{
		this.each_delay_time_now_ = each_delay_time_;
	}

	private void ActivateAnimation(bool active, float lighting_time, float start_delay_time, float each_delay_time)
	{
		this.active_ = active;	// 起動フラグ
		this.start_delay_time_ = start_delay_time;	// 開始時間
		this.each_delay_time_ = each_delay_time;	// 開始時間
		this.each_delay_time_now_ = 0;	// 各タイル開始時間
	}

	public void ActivateAnimation(float lighting_time, float start_delay_time, float each_delay_time)
	{
		ActivateAnimation(true, lighting_time, start_delay_time, each_delay_time);
	}

	public void DeactivateAnimation()
	{
		ActivateAnimation(false, 0, 0, 0);
	}

	public void OnDelayTimeUpdate(float delta)
	{
		if (active_)
		{
			// Only one countdown moves per call, so the per-step delay waits until the start delay
			// is used up.
			if (this.start_delay_time_ > 0)
			{
				this.start_delay_time_ -= delta;
				return;
			}

			if (this.each_delay_time_now_ > 0)
			{
				this.each_delay_time_now_ -= delta;
				return;
			}
		}
	}
}
