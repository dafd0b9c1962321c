/*
 * On tall screens applies the base position and transform scale, then also sets the tk2dSprite's
 * own scale to change_sprite_scale_.
 */
using UnityEngine;

//	tk2dの物
[RequireComponent( typeof( tk2dSprite ) ) ]
public class Ratiotk2dsprite : RatioObject
{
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
		tk2dSprite targetsprite = GetComponent<tk2dSprite>() ;
		
		if( null != targetsprite )
		{
			targetsprite.scale = change_sprite_scale_ ;
		}
	}


}
