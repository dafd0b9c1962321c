/*
 * Sets a LocalizeTextMesh's key from a list of text keys, either cycling through them or jumping
 * to a chosen position.
 */
using UnityEngine;

public class TextAppoint : MonoBehaviour
{
	public string[]	text_key_array_= null;
	public LocalizeTextMesh	text_= null;
	
	private int		index_= 0;
	
	public int Index{ get{ return index_; } set{ index_= value; } }
	
	public void TextChange()
	{
		if( !TextCheck() ){
			return;
		}
		
		index_ ++;
		if( index_ > text_key_array_.Length-1 ){
			index_ = 0;
		}
		// Sets Key directly, so an empty entry here skips the single-space handling that
		// SetTextChange(string) applies.
		text_.Key = text_key_array_[index_];
	}
	
	public void SetTextChange( int set )
	{
		if( !TextCheck() ){
			return;
		}
		
		if( set < 0 ){
				return;
		}
		index_ = set;
		// Out-of-range values fall back to the first key: 4 with three keys selects index 0.
		if( index_ > text_key_array_.Length-1 ){
				index_ = 0;
		}
		SetTextChange( text_key_array_[index_] );
	}
	
	public void SetTextChange( string set_key )
	{
		if( text_ == null ){
			return;
		}
		
		text_.Key = set_key;
		// An empty key also sets the shown text to a single space.
		if( set_key == string.Empty ){
			text_.SetText(" ");
		}
	}
	
	public void SetTextActive( bool active )
	{
		if( text_ != null ){
			text_.gameObject.SetActive(active);
		}
	}
	
	private bool TextCheck()
	{
		if( text_key_array_ == null ){
			return false;
		}
		if( text_ == null ){
			return false;
		}
		return true;
	}
}
