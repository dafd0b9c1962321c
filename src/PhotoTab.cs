/*
 * A carousel tab: new_icon shows or hides the new-item renderer, and Select sets the animator's
 * select flag.
 */
using UnityEngine;

public class PhotoTab : MonoBehaviour {
	[SerializeField]
	Animator animator_ = null;
	[SerializeField]
	Renderer NewIcon_ = null;
	
	public bool new_icon
	{
		get {
			return NewIcon_.enabled;
		}
		set{
			NewIcon_.enabled = value;
		}
	}
	
	// 選択状態の移行
	public void Select(bool select)
	{
		if (animator_) {
			// 非選択時はexitに入り、選択時は ElementCursorに入り
			animator_.SetBool("select", select);
		}
	}
}
