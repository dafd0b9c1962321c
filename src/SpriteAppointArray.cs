/*
 * Sets names on several tk2dSprites chosen by position, either directly or by position in a shared
 * name list. Indices are range-checked first, and out-of-range calls return silently.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpriteAppointArray : MonoBehaviour {
	
	[SerializeField]
	private List<string>		texture_name_= new List<string>();
	[SerializeField]
	private List<tk2dSprite>	sprite_= new List<tk2dSprite>();
		
	public void SetSpriteSwitch( int sprite, int name )
	{
		if( !Check( sprite, name ) ){
			return;
		}
		sprite_[sprite].SetSprite( texture_name_[name] );
	}
	
	public void SetSpriteSwitch( int sprite, string name )
	{
		// Only the sprite position is checked; the name is passed through as given.
		if( !SpriteCheck( sprite ) ){
			return;
		}
		sprite_[sprite].SetSprite( name );
	}
	
	public void SetSpriteActive( int sprite, bool active )
	{
		if( !SpriteCheck( sprite ) ){
			return;
		}
		
		sprite_[sprite].gameObject.SetActive(active);
	}

	private	bool Check( int sprite, int name )
	{
		if( !SpriteCheck( sprite ) ){
			return false;
		}
		if( !NameListCheck( name ) ){
			return false;
		}
		return true;
	}
	
	private bool SpriteCheck( int sprite )
	{
		// The valid range is 0 to Count-1, so with two sprites, 2 is rejected.
		if( (sprite < 0) || (sprite >= sprite_.Count) ){
			return false;
		}
		return true;
	}
	
	private bool NameListCheck( int name )
	{
		if( (name < 0) || (name >= texture_name_.Count) ){
			return false;
		}
		return true;
	}

}
