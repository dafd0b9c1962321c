/*
 * Fades the landing-zone sprites in step with normalize_ from the base effect. Every frame they
 * are recolored with the stored color.
 */
using UnityEngine;
using System.Collections.Generic;

public class LandingZoneEffect : TargetIconEffect {
	[SerializeField] private List<tk2dSprite> landing_sprites = new List<tk2dSprite>();

	private Color sprite_col = MapIconColor.NEUTRAL_COLOR;

	/// <summary>
	/// ランディングポイント用
	/// </summary>
	public void LandingColorSet(Color color_){
		sprite_col = color_;
		// Alpha is 0.4 when normalize_ is 1 and 1.0 when it is 0. It is applied here at once
		// instead of waiting for the next Update.
		sprite_col.a = 0.4f + 0.6f * (1.0f - normalize_);
		foreach(tk2dSprite sprite in landing_sprites){
			sprite.color = sprite_col;
		}
	}

	///<summary>
	///演出部分			
	///Message:MGO-489 @date 2014/08/08			
	///</summary>
	private void LandingProduction(){
		sprite_col.a = 0.4f + 0.6f * (1.0f - normalize_);
		foreach(tk2dSprite sprite in landing_sprites){
			sprite.color = sprite_col;
		}
	}

	private void Start(){
		Init ();
	}

	private void Update () {
		LandingProduction();
	}
}
