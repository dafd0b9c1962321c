/*
 * Fits the BoxCollider on this object to the rendered size of its text and moves the collider
 * centre to match the TextMesh anchor; callers pass in the renderer and the TextMesh.
 */
using UnityEngine;

/// <summary>
/// テキスト用の当たり判定を延ばしてくれるスクリプト。
/// </summary>
[RequireComponent( typeof( TextMesh ) ) ]
public class SetTextCollider : MonoBehaviour 
{
	/// <summary>
	/// XのColliderのみ展開するかどうか
	/// </summary>
	[SerializeField]
	private bool _IsXOnly ;

	/// <summary>
	/// Colliderの大きさを変えるメソッド
	/// </summary>
	/// <param name="renderer">Renderer.</param>
	/// <param name="text_mesh">Text mesh.</param>
	public void SetCollider( Renderer renderer, TextMesh text_mesh )
	{
		BoxCollider box_collider = collider as BoxCollider ;
		Vector3 bounds_size = renderer.bounds.size ;
		// Bounds are in world units; dividing by the lossy scale gives local units, so 4 wide at
		// scale 2 becomes 2.
		bounds_size.x /= transform.lossyScale.x ;
		bounds_size.y /= transform.lossyScale.y ;
		if( _IsXOnly ) bounds_size.y = box_collider.size.y;

		// テキストサイズにあわせて
		box_collider.size = bounds_size ;

		// 中心位置もあわせて
		Vector3 center = Vector3.zero ;
		// The centre moves half the size toward the text, e.g. UpperLeft with size (4, 1) gives
		// (2, -0.5); MiddleCenter keeps zero.
		switch( text_mesh.anchor )
		{
		case TextAnchor.LowerLeft:
			center.x = bounds_size.x/2.0f ;
			center.y = bounds_size.y/2.0f ;
			break ;
		case TextAnchor.MiddleLeft:
			center.x = bounds_size.x/2.0f ;
			break ;
		case TextAnchor.UpperLeft:
			center.x = bounds_size.x/2.0f ;
			center.y = -bounds_size.y/2.0f ;
			break ;
		case TextAnchor.LowerRight:
			center.x = -bounds_size.x/2.0f ;
			center.y = bounds_size.y/2.0f ;
			break ;
		case TextAnchor.MiddleRight:
			center.x = -bounds_size.x/2.0f ;
			break ;
		case TextAnchor.UpperRight:
			center.x = -bounds_size.x/2.0f ;
			center.y = -bounds_size.y/2.0f ;
			break;
		case TextAnchor.LowerCenter:
			center.y = bounds_size.y/2.0f ;
			break ;
		case TextAnchor.UpperCenter:
			center.y = -bounds_size.y/2.0f ;
			break ;
		}
		// With _IsXOnly set, the height and centre y keep their old values.
		if( _IsXOnly ) center.y = box_collider.center.y;

		box_collider.center = center ;
	}
}
