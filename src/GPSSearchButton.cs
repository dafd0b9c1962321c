/*
 * Animates a tk2d UI button: it shrinks to _DownScale while pressed, grows back on release, and a
 * click then plays an expanding, fading effect sprite through iTween. Press and release only
 * record the start and end scale, and start the ScaleButton coroutine if none is running. The
 * click sets a flag that the coroutine checks when a scale tween ends, so the effect waits for the
 * button to settle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GPSSearchButton : MonoBehaviour 
{
	//==============================
	//インスペクタで代入するパラメータ
	//==============================
	[SerializeField] tk2dUIItem _UIItem;				//ボタン本体に設定するUIItem
	[SerializeField] Transform _ButtonTransform;		//ボタン本体のTransform
	[SerializeField] Transform _EffectTransform;		//エフェクトのTransform
	[SerializeField] tk2dSprite _EffectSprite;			//エフェクトのSprite

	//ボタンのアニメーションの設定
	[SerializeField] Vector3 _DownScale = new Vector3(0.9f, 0.9f, 0.9f);	//ボタンを押したときのスケール
	[SerializeField] float _ButtonScaleTime = 0.1f;				//ボタンを押したときのスケールになるまでの時間

	//ボタンを押した時のエフェクトの設定
	[SerializeField] float _EffectScale = 1.5f;				//エフェクトの最大スケール
	[SerializeField] float _EffectTime = 0.25f;				//エフェクトの最大スケールになるまでの時間
	[SerializeField] iTween.EaseType _EffectEaseType = iTween.EaseType.easeOutQuint;	//使用するイージングのタイプ

	//==============================
	//プライベートパラメータ
	//==============================
	Vector3 up_scale_    = Vector3.one;	//ボタンを押していない時のスケール
	Vector3 start_scale_ = Vector3.one;	//スケールのスタートサイズ
	Vector3 end_scale_   = Vector3.one;	//スケールのエンドサイズ

	bool is_tween_ = false;		//スケールのアニメーション中かどうか(trueならアニメーション中)
	bool can_effect_ = false;	//タップしたフラグが立っているかどうか(trueならエフェクト再生)

	//==============================
	//プライベートメソッド
	//==============================

	//ボタンを押した時の処理
	void ScaleDown()
	{
		//スケールをプログラム側で設定した値にする
		transform.localScale = up_scale_;

		// A running coroutine reads these fields each frame, so the new start and end apply
		// mid-tween with its timer unchanged.
		start_scale_ = _ButtonTransform.localScale;
		end_scale_ = _DownScale;

		//スケールのアニメーション中でなければアニメーションを開始する
		if (!is_tween_)
		{
			is_tween_ = true;
			StartCoroutine("ScaleButton");
		}
	}

	//ボタンを離した時の処理
	void ScaleUp()
	{
		start_scale_ = _ButtonTransform.localScale;
		end_scale_ = up_scale_;

		//スケールのアニメーション中でなければアニメーションを開始する
		if (!is_tween_)
		{
			is_tween_ = true;
			StartCoroutine("ScaleButton");
		}
	}

	//ボタンのスケール
	IEnumerator ScaleButton()
	{
		float timer = 0f;

		// Progress is timer over _ButtonScaleTime; with 0.1 s and 0.02 s frames, the fifth frame
		// is at 80%. The assignment after the loop lands exactly on end_scale_.
		while(_ButtonScaleTime > timer)
		{
			_ButtonTransform.localScale = Vector3.Lerp(start_scale_, end_scale_, timer/_ButtonScaleTime);
			yield return null;
			timer += Time.deltaTime;
		}

		_ButtonTransform.localScale = end_scale_;
		is_tween_ = false;

		//タップフラグが立っていれば
		if (can_effect_)
		{
			can_effect_ = false;
			PlayEffect();
		}
	}

	//エフェクトの再生
	private void PlayEffect()
	{
		//ITweenが発動中なら発動を止める
		iTween.Stop(gameObject);

		//Hashtableを作り、パラメータを設定する
		Hashtable ht = new Hashtable();
		
		ht ["from"]			   = 0.0f;
		ht ["to"]			       = 1.0f;
		ht ["time"]			    = _EffectTime;
		ht ["onupdate"]		= "OnUpdateEffect";
		ht ["onupdatetarget"]	= gameObject;
		ht ["easetype"]		= _EffectEaseType;

		// ValueTo tweens from 0 to 1 over _EffectTime and calls OnUpdateEffect on this object with
		// each eased value.
		iTween.ValueTo(gameObject, ht);
	}
	
	private void OnUpdateEffect(float value)
	{
		// At value 0.5 with the default 1.5 maximum, the effect is 1.25 times its size and half
		// transparent.
		float scale = Mathf.Lerp(1f, _EffectScale, value);
		_EffectTransform.localScale = Vector3.one * scale;
		_EffectSprite.color = Color.Lerp(Color.white, new Color(1f, 1f, 1f, 0f), value);
	}

	void CanPlayEffect()
	{
		can_effect_ = true;
	}

	//==============================
	//Unity関数
	//==============================
	void Awake()
	{
		// The scale set in the scene becomes the released size used by ScaleUp, and the effect
		// starts fully transparent.
		up_scale_ = _ButtonTransform.localScale;
		Color color = _EffectSprite.color;
		color.a = 0f;
		_EffectSprite.color = color;
	}

	void OnEnable()
	{
		//ボタンが押された時と離した時にスケールの処理を発動
		_UIItem.OnDown += ScaleDown;
		// Subscribing here and unsubscribing in OnDisable keeps handlers from stacking when the
		// object is re-enabled.
		_UIItem.OnUp += ScaleUp;

		//クリックすると、エフェクトが再生されるフラグを立てる
		_UIItem.OnClick += CanPlayEffect;
	}

	void OnDisable()
	{
		_UIItem.OnDown -= ScaleDown;
		_UIItem.OnUp -= ScaleUp;
		_UIItem.OnClick -= CanPlayEffect;
	}
}
