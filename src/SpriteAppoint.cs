/*
 * Switches a tk2dSprite between names in a serialized list and tracks the current position in
 * index_. The cycling method and the index overload both do nothing when the list or the sprite is
 * missing.
 */
using UnityEngine;

public class SpriteAppoint : MonoBehaviour
{
	[SerializeField]
	private string[]	sprite_name_array_= null;
	[SerializeField]
	private tk2dSprite	sprite_= null;
	
	private int		index_= 0;
	
	/// <summary>
	/// Setting Index only stores the value. The sprite changes on the next SpriteChange or
	/// SetSpriteSwitch.
	/// </summary>
	public int Index{ get{ return index_; } set{ index_= value; } }
	public Color color{ get{ return sprite_.color; } set{ sprite_.color= value; } }

	public void SpriteChange()
	{
		if( !SpriteCheck() ){
			return;
		}
		
		// Wraps to the first name: with three names, index 2 advances to 0.
		index_ ++;
		if( index_ > sprite_name_array_.Length-1 ){
			index_ = 0;
		}
		sprite_.SetSprite( sprite_name_array_[index_] );
	}
	
	public void SetSpriteSwitch( int set )
	{
		if( !SpriteCheck() ){
			return;
		}
		
		if( set < 0 ){
				return;
		}
		index_ = set;
		// Out-of-range values fall back to 0 instead of being ignored, so 5 with three names shows
		// the first one.
		if( index_ > sprite_name_array_.Length-1 ){
				index_ = 0;
		}
		
		int num = index_;
		
		sprite_.SetSprite( sprite_name_array_[num] );
	}
	
	public void SetSpriteSwitch( string name )
	{
		if( !SpriteCheck() ){
			return;
		}
		// Does not update index_, so a later SpriteChange continues from the last indexed
		// position.
		sprite_.SetSprite( name );
	}
	
	public void SetSpriteActive( bool active )
	{
		if( sprite_ != null ){
			sprite_.gameObject.SetActive(active);
		}
	}
	
	private bool SpriteCheck()
	{
		if( sprite_name_array_ == null ){
			return false;
		}
		if( sprite_ == null ){
			return false;
		}
		return true;
	}
}
