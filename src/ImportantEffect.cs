/*
 * Pulses a marker sprite once SetColor is called: each frame it shrinks and fades the sprite in a
 * two-second loop. Disabling the object stops the pulse until SetColor is called again.
 */
using UnityEngine;

public class ImportantEffect : MonoBehaviour {
	protected float normalize_;						//0～1を循環
	[SerializeField] private tk2dSprite _EffectSprite;	//重要な意味を持つアイコンのマーカー周りのエフェクト

	private bool set_color_;
	private Vector3 init_scale = new Vector3(0.8f, 0.8f, 0.8f);		//初期のスケール値(大きさ)
	private float  init_a = 0.25f;										//初期のアルファ値(透明度)
	private Color set_color = Color.clear;

	/// <summary>
	/// エフェクトの色設定 と 開始
	/// </summary>
	public void SetColor(Color color){
		set_color_ = true;
		set_color = color;
	}

	void OnDisable(){
		set_color_ = false;
	}

	void Update () {
		if(set_color_){
			Production();
		}
	}

	/// <summary>
	/// エフェクトの演出
	/// 値の範囲をprotectedにしたためCoopでColor.r,g,bの色情報を取得して演出を応用可能
	/// </summary>
	protected void Production(){
		normalize_ -= Time.deltaTime / 2.0f;
		if(normalize_ < 0.0f){
			normalize_ = 1.0f;
		}
		// Falls by 0.5 per second and wraps from below 0 to 1, so scale runs from 0.8 at 1 down to
		// 0.48 at 0, while alpha runs from 0.25 down to 0.
		_EffectSprite.scale = init_scale * (0.6f +  0.4f * normalize_);

		set_color.a = init_a * normalize_;
		_EffectSprite.color = set_color;
	}
}
