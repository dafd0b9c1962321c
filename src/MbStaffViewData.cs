/*
 * Shows one staff row: the icon comes from PlantData's entry for the cluster, the rank from
 * StaffData's name text, and any count of zero or less appears as "-". PlantData.Load must have
 * run before SetSection.
 */
using UnityEngine;

using TPP.MB;

public class MbStaffViewData : MonoBehaviour {

  [SerializeField]
  tk2dSprite _Icon;

  [SerializeField]
  TextMesh _Rank;

  [SerializeField]
  TextMesh _Count;

  public void SetSection( ClusterCategory cluster ) {
    PlantData.Data data = PlantData.GetData( cluster );

    _Icon.SetSprite( data.icon_name_ );
  }

  public void SetRank( StaffSectionRank rank ) {
    _Rank.text = TPP.MB.Unity.StaffData.GetStaffRankNameText( rank );
  }

  public void SetCount( int count ) {
    if( 0 < count ) {
      _Count.text = count.ToString();
    }else {
      _Count.text = "-";
    }
  }

  public void SetActive( bool is_active ) {
    gameObject.SetActive( is_active );
  }
}
