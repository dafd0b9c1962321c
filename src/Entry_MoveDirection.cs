/*
 * Turns an entry move value into a unit vector for Entry_Stencil, and Entry_Hidden_Ossicle
 * forwards its calls to the same mapping.
 */
using UnityEngine;

public partial class Entry_Stencil {
	/// <summary>
	/// 出入りの向きを単位ベクトルにする (MOVE_NONE は移動なし)
	/// </summary>
	public static void GetMoveDirection( ENTRY_MOVE move, out Vector3 move_vec )
	{
		switch( move ){
		case ENTRY_MOVE.MOVE_UP:	move_vec = Vector3.up;		break;
		case ENTRY_MOVE.MOVE_DOWN:	move_vec = Vector3.down;	break;
		case ENTRY_MOVE.MOVE_LEFT:	move_vec = Vector3.left;	break;
		case ENTRY_MOVE.MOVE_RIGHT:	move_vec = Vector3.right;	break;
		// Any other value, MOVE_NONE included, gives a zero vector, so a move scaled by it stays
		// put.
		default:					move_vec = Vector3.zero;	break;
		}
	}
}

public partial class Entry_Hidden_Ossicle {
	void GetMoveDirection( Entry_Stencil.ENTRY_MOVE move, out Vector3 move_vec )
	{
		Entry_Stencil.GetMoveDirection( move, out move_vec );
	}
}
