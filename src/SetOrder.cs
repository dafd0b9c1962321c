/*
 * On Start, applies one draw order chosen in the inspector to a MeshRenderer, a tk2dSprite or
 * both, and tints the sprite with the chosen colour. A reference left empty is skipped.
 */
using UnityEngine;

public class SetOrder : MonoBehaviour {
	[SerializeField]
	private MeshRenderer	renderer_;
	[SerializeField]
	private tk2dSprite sprite_;
	[SerializeField]
	private IconDrowOrder	set_order_ = IconDrowOrder.kNon;
	[SerializeField]
	private mgappIconColor	set_color_ = mgappIconColor.NEUTRAL_COLOR;

	void Start () {
		if ( renderer_ != null )
		{
			renderer_.sortingOrder = (int)set_order_;
		}
		if ( sprite_ != null )
		{
			sprite_.SortingOrder = (int)set_order_;
			sprite_.color = mgappIconColorEXT.ToColor( set_color_ );
		}
	}
}
