/*
 * Pulses a tk2d sprite's color between the min and max colors, and its alpha between the min and
 * max alphas, of the GPSColor entry chosen by SetRare. The component stays disabled until SetRare
 * enables it. From then on, Update interpolates color and alpha on separate timers and flips each
 * target at the end of its period. Color periods use the shared ChangeColorSpeed, and alpha
 * periods use the entry's change_alpha_speed_.
 */
using UnityEngine;

public class GPSColorAnim : MonoBehaviour 
{
	[SerializeField] private tk2dSprite _Sprite;
	[SerializeField] private GPSColor _Color;

	//スプライトの色
	//0(白)
	//1(緑)
	//2(青)
	//3(紫)
	//4(ゴールド)
	//5(虹)
	//6(虹銀)
	//7(虹グラ)
	//8(虹金)
	//9(虹金グラ)
	//10(白銀)
	private int rare_ = 0;
	private Color now_ = Color.white;
	private Color target_ = Color.white;
	private float now_a_ = 0f;
	private float target_a_ = 0f;

	private float color_timer_ = 0;
	private float alpha_timer_ = 0;

	//マテリアルのどの色を参照するか
	private bool is_max_ = false;
	private bool is_max_a_ = true;

	public void SetWhite()
	{
		// Sets the color at once before SetRare, so the following blend starts from entry 10's max
		// color.
		_Sprite.color = _Color[10].max_color_;
		SetRare(10);
	}

	public void SetRare(int rare)
	{
		if (rare != rare_)
		{
			now_ = _Sprite.color;
			target_ = _Color[rare].min_color_;

			now_a_ = _Sprite.color.a;
			target_a_ = is_max_a_ ? _Color[rare].max_alpha_ : _Color[rare].min_alpha_;
			// Stores whether alpha is rising toward this target; UpdateAlpha inverts the flag at
			// the end of each period to pick the next bound.
			is_max_a_ = (now_a_ <= target_a_);

			color_timer_ = 0f;
			alpha_timer_ = 0f;
			rare_ = rare;
			is_max_ = true;
		}
		enabled = true;
	}

	private void Awake()
	{
		enabled = false;
	}

	private void Update()
	{
		UpdateColor();
		UpdateAlpha();
	}

	//セットしたレア度に応じて色を変更をする
	private void UpdateColor()
	{
		Color color = Color.Lerp(now_, target_, color_timer_/_Color.ChangeColorSpeed);
		color.a = _Sprite.color.a;
		_Sprite.color = color;
		color_timer_ += Time.deltaTime;

		//max_colorになった場合
		if (color_timer_ >= _Color.ChangeColorSpeed)
		{
			color_timer_ = 0f;
			now_ = _Sprite.color;
			is_max_ = !is_max_;

			if (is_max_)
				target_ = _Color[rare_].max_color_;
			else
				target_ = _Color[rare_].min_color_;
		}
	}

	//セットしたレア度に応じて透明度を変更する
	private void UpdateAlpha()
	{
		Color color = _Sprite.color;
		color.a = Mathf.Lerp(now_a_, target_a_, alpha_timer_/_Color[rare_].change_alpha_speed_);
		_Sprite.color = color;
		alpha_timer_ += Time.deltaTime;
		//透明になった場合
		if (alpha_timer_ >= _Color[rare_].change_alpha_speed_)
		{
			alpha_timer_ = 0f;
			now_a_ = _Sprite.color.a;
			is_max_a_ = !is_max_a_;

			if (is_max_a_)
				target_a_ = _Color[rare_].max_alpha_;
			else
				target_a_ = _Color[rare_].min_alpha_;
		}
	}
}
