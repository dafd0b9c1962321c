/*
 * Keeps a tk2d sprite's scale and color equal to the serialized scale_ and color_, which Start
 * copies from the sprite. Every LateUpdate, including in edit mode, writes back any difference, so
 * changes made directly on the sprite are overridden.
 */
using UnityEngine;

/**
 * @file        スプライトアニメーション
 */
[RequireComponent(typeof(tk2dBaseSprite)), ExecuteInEditMode]
public class spriteanim : MonoBehaviour {
	// 初期拡縮
	[SerializeField] private Vector3 scale_;
	// 初期カラー
	[SerializeField] private Color color_;

	// 制御対象
	private tk2dBaseSprite sprite_;
	 
	/**
	 * 初期化
	 */
	void Start () {
		// 制御対象を取得
		sprite_ = GetComponent<tk2dBaseSprite>();
		if(sprite_){
			scale_ = sprite_.scale;
			color_ = sprite_.color;
		}
	}
	
    /**
     * ルーラー拡縮
     */
	void LateUpdate ()
	{
		if(!sprite_) { return; }		
		if (scale_ != sprite_.scale)
		{
			sprite_.scale = scale_;
		}		
		if (color_ != sprite_.color)
		{
			sprite_.color = color_;
		}
	}
}
