/*
 * Sets the alpha of its own tk2d sprite and passes sorting-layer changes to its required
 * ChangeSortingLayer component; index is a freely set position value.
 */
using UnityEngine;

// <summary>
// リストアイテムの親クラス
// </summary>
[RequireComponent( typeof( ChangeSortingLayer ) )]
public class BoneListItem : MonoBehaviour
{
	//==============================
	// プロパティ
	//==============================
	public int	 index { get; set; }					// このGridがどの位置にいるか

	[SerializeField]
	private tk2dSprite			_Sprite;				// 自分のスプライト
	[SerializeField]
	private ChangeSortingLayer	_ChangeLayer;			// ソートキーを変更

	//==============================
	// スプライトのアルファ値設定
	//==============================
	public void SetAlpha( float alpha )
	{
		// Changes only alpha, and keeps the color.
		var color = _Sprite.color;
		color.a = alpha;
		_Sprite.color = color;
	}

	public void ChangeSortihgLayer( string layer_name )
	{
		_ChangeLayer.SetSortingLayer( layer_name );
	}
}
