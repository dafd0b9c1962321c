/*
 * On tall screens applies the base position and scale, then overwrites the transform scale with
 * change_sprite_scale_.
 */
using UnityEngine;

//	tk2のスライスしかない
[RequireComponent( typeof( tk2dSlicedSprite ) ) ]
public class Ratiotk2dSlicedsprite : RatioObject {
	
	[SerializeField]
	private Vector3 change_sprite_scale_ = Vector3.one ;	//スケール変更用

	private void Awake()
	{
		if( AspectCheck() )
		{
			ChangePosition();
			ChangeSpriteScale();
		}
	}
	
	//スケールの変更
	protected void ChangeSpriteScale()
	{
		transform.localScale = change_sprite_scale_ ;
	}
}
