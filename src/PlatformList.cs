/*
 * Builds a scrollable list of PlatformListItem rows from the given data and pads it with disabled
 * dummy rows up to _DrawCount. The scroll area, collider and masks are sized to show exactly
 * _DrawCount rows. Choosing a real row passes its data to the select callback. Exit destroys the
 * rows and clears the callback; Init does not clear item_list_, so Exit should run before Init is
 * called again.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlatformList : MonoBehaviour
{
	public struct PlatformData
	{
		public string Name;
		public string Host;
		public int Index;
	}

	#region Member
	[SerializeField]
	private tk2dUIScrollableArea _ScrollArea;
	[SerializeField]
	private int _DrawCount				= 6;
	[SerializeField]
	private PlatformListItem _ItemPrefab;
	[SerializeField]
	private Vector2 _ItemSize			= Vector2.zero;
	[SerializeField]
	private tk2dUIMask _TopMask;
	[SerializeField]
	private tk2dUIMask _BottomMask;
	[SerializeField]
	private tk2dSlicedSprite _BackGround;
	#endregion // メンバ

	#region PublicMethod
	public void Init( List< PlatformData > name_list, System.Action< PlatformData > select_event )
	{
		gameObject.SetActive( true );

		select_event_ = select_event;

		var parent	= _ScrollArea.contentContainer.transform;
		var position= Vector3.zero;
		// Rows grow downward: starting half a row up and subtracting a row before each one places
		// row centres at -0.5h, -1.5h, and so on (with h = 40: -20, -60).
		position.y	+= _ItemSize.y * 0.5f;

		// 表示するユーザー
		for( int i = 0; i < name_list.Count; i ++ )
		{
			position.y	-= _ItemSize.y;

			var obj 			= Instantiate( _ItemPrefab ) as PlatformListItem;
			var item_transform	= obj.transform;
			
			{
				obj.Init( name_list[i], SelectEvent );

				item_transform.parent			= parent;
				item_transform.localPosition	= position;
				item_transform.localRotation	= Quaternion.identity;
				item_transform.localScale		= Vector3.one;
			}
			
			item_list_.Add( obj );
		}

		// 足りない分はダミーを入れる
		for( int i = name_list.Count; i < _DrawCount; i ++ )
		{
			position.y	-= _ItemSize.y;

			var obj 			= Instantiate( _ItemPrefab ) as PlatformListItem;
			var item_transform	= obj.transform;
			
			{
				var data	= new PlatformData();
				data.Index	= -1;
				data.Name	= string.Empty;
				data.Host	= string.Empty;
				obj.Init( data, null );

				item_transform.parent			= parent;
				item_transform.localPosition	= position;
				item_transform.localRotation	= Quaternion.identity;
				item_transform.localScale		= Vector3.one;
			}
			
			item_list_.Add( obj );
		}

		// 描画領域は固定
		var draw_size			= Vector2.zero;
		draw_size.x				= _ItemSize.x;
		draw_size.y				= _ItemSize.y * _DrawCount;

		{//ScrollArea
			_ScrollArea.VisibleAreaLength	= draw_size.y;
			// Counts dummies too. Example: 3 names with _DrawCount 6 give 6 rows and no scrolling;
			// 10 names give 10 rows, of which 6 are visible.
			float length	= _ItemSize.y * item_list_.Count;
			_ScrollArea.ContentLength		= length;
		}

		{// 見えている部分だけタップを受け取れるように領域を調整する
			var collider	= _ScrollArea.GetComponent<Collider>() as BoxCollider;
			var size		= collider.size;
			size.x			= draw_size.x;
			size.y			= draw_size.y;
			collider.size	= size;

            var center      = collider.center;
            // Moving the centre down by half the height makes the collider span from 0 to -draw
            // height, which matches the rows below the origin.
            center.y        = -collider.size.y / 2;
            collider.center = center;
		}

		{// マスク
			var mask_size	= _TopMask.size;
			mask_size.x		= _ItemSize.x;
			_TopMask.size	= mask_size;
			_TopMask.Build();

			var mask_pos			= _BottomMask.transform.localPosition;
			// Places the bottom mask at the lower edge of the visible area.
			mask_pos.y				= -draw_size.y;
			_BottomMask.transform.localPosition	= mask_pos;

			mask_size	= _BottomMask.size;
			mask_size.x	= _ItemSize.x;
			_BottomMask.size	= mask_size;
			_BottomMask.Build();
		}

		{// 今のやり方は左側基準で大きくしているので微調整
			var t		= transform;
			var pos		= t.localPosition;
			// Raises the list by half its visible height, scaled by the list's own y scale.
			pos.y		=  draw_size.y / 2 *t.localScale.y;
			t.localPosition	= pos;
		}
	}
	public void Exit()
	{
		gameObject.SetActive( false );

		select_event_	= null;
		for( int i = 0; i < item_list_.Count; i ++ )
		{
			item_list_[i].Exit();
			Destroy( item_list_[i].gameObject );
			item_list_[i] = null;
		}
		item_list_.Clear();
	}
	#endregion // パブリックメソッド

	#region PrivateMethod
	void SelectEvent( PlatformListItem item )
	{
		if( select_event_ != null )
		{
			select_event_( item.Data );
		}
	}
	#endregion // プライベートメソッド
	#region NonSerialized
	List< PlatformListItem >	item_list_			= new List<PlatformListItem>();
	System.Action < PlatformData > select_event_;
	#endregion // 非シリアル
}
