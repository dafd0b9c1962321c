/*
 * Sets a tk2dSprite to the name at a chosen position in a serialized list and remembers that
 * position.
 */
using UnityEngine;

public class SpriteTextureChange : MonoBehaviour {
		
		[SerializeField]
		private string[]	switch_sprite_name_array_= null;
		[SerializeField]
		private tk2dSprite	sprite_= null;
		
		private int		index_= 0;
		
		public	int		index{ get{ return index_; } }
		
		public void SetTexture( int set_id )
		{
				int num = switch_sprite_name_array_.Length - 1;
				// Positions outside 0 to Length-1 are ignored and leave both index_ and the sprite
				// unchanged.
				if( set_id < 0 || set_id > num ){
						return;
				}
				index_ = set_id;
				sprite_.SetSprite( switch_sprite_name_array_[index_] );
		}
}
