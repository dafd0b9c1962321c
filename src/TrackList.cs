/*
 * Track list built on the generic list base. Init enables the touch area only when there is data,
 * and Clear tears down each item before the base clears. Selection, opening and close completion
 * are passed on to subscribers through events.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// トラックリスト.
/// </summary>
public class TrackList : NewBaseList<TrackList, TrackListItem, TrackData>
{
	public override void Init( List<TrackData> data_list )
	{
		base.Init( data_list );

		if( null != data_list && 0 != data_list.Count ) TouchArea( true );
		else TouchArea( false );

		TouchList( false );
	}

	public override void Clear()
	{
		// Items are exited and destroyed first, then unused assets are unloaded and a collection
		// is forced, so released track resources are reclaimed before the base clears.
		for( int i=0; i < item_list_.Count; ++i )
		{
			item_list_[i].Exit();
			UnityEngine.Object.Destroy( item_list_[i].gameObject );
		}

		item_list_.Clear();

		Resources.UnloadUnusedAssets();
		System.GC.Collect();

		base.Clear();
	}

	protected override void Select( TrackListItem list_item )
	{
		// A null item with a subscriber is reported as null and skips base.Select.
		if( null == list_item && null != OnSelectEvent )
		{
			OnSelectEvent( null );
			return;
		}

		base.Select( list_item );
		if( null != list_item && null != OnSelectEvent ) OnSelectEvent( list_item );
	}

	protected override void Open()
	{
		base.Open();

		if( null != OnOpenEvent ) OnOpenEvent();
	}

	protected override void OnCompleteOpen()
	{
		base.OnCompleteOpen();
	}

	protected override void OnCompleteClose()
	{
		base.OnCompleteClose();

		if( null != OnCompleteCloseEvent ) OnCompleteCloseEvent();
	}
	public event Action<TrackListItem> OnSelectEvent;
	public event Action OnOpenEvent;
	public event Action OnCompleteCloseEvent;
}
