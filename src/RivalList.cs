/*
 * Builds a ten-row rival table from random values, sorts it by win rate and hands it to the base
 * list's Init. When a row goes from unselected to selected, it generates random battle results,
 * shows them on the player's side and shows their Reverse on the rival's side.
 */
using System.Linq;
using System.Collections.Generic;

using UnityEngine;

public class RivalList : NewBaseList< RivalList, RivalListItem, RivalListItemData > {
  [SerializeField]
  private VirtualBattleResult VirtualBattleResult_;

  private System.Collections.Generic.List<RivalListItemData> GetDataList( int item_size )
  {
    var l = new System.Collections.Generic.List< RivalListItemData >();

    for ( int i = 0; i < item_size; i++ ) {
      RivalListItemData data;

      data = new RivalListItemData();
      data.selected_ = false;
      // Index 2 is flagged as the player's own row before sorting, so after the sort it can end up
      // in any position.
      data.is_self_ = ( i == 2 );
      data.online_id_ = "****************";
      data.fob_point_ = Random.Range( 0, 100000000 );
      data.pf_point_ = Random.Range( 0, 100000000 );
      // The +1 makes the upper bound inclusive, because integer Random.Range excludes its maximum;
      // staff ranges from 0 to 3500.
      data.staff_ = Random.Range( 0, 3500 + 1 );
      data.mb_ = Random.Range( 0, 99 + 1 );
      data.battle_ = Random.Range( 0, 999999 + 1 );
      data.won_ = Random.Range( 0, 100 + 1 );
      data.lost_ = Random.Range( 0, 100 + 1 );

      l.Add( data );
    }

    // 勝率でソートします
    l.Sort( ( RivalListItemData a, RivalListItemData b ) => {
      // Sorts in descending order of win rate, scaling the difference by 1000 before truncating it
      // to an int; for a at 0.500 and b at 0.750 this returns 250, so a sorts after b.
      return (int)( ( b.win_rate_to_f - a.win_rate_to_f ) * 1000 );
    } );

    return l;
  }

  protected override void Select( RivalListItem list_item ) {
    bool before = list_item.IsSelect();
    base.Select( list_item );
    bool after = list_item.IsSelect();


    // Results are regenerated only when a row becomes selected, not when it is deselected or
    // clicked again while already selected.
    if ( !before && after ) {
      VirtualBattleResult.ResultUserDataParam p = VirtualBattleResult.ResultUserDataParam.NewRand();

      VirtualBattleResult_.SetSelfResult( p );
      VirtualBattleResult_.SetRivalesult( VirtualBattleResult.ResultUserDataParam.Reverse( p ) );
    }
  }

  protected override void Start() {
    base.Start();

    var list = GetDataList( 10 );
    Init( list );
  }

  private void Update() {

  }
}
