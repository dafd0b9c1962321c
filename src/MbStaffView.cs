/*
 * Fills a list of staff rows for one cluster, hiding every row first. For the command cluster it
 * adds one row per opened section, in a fixed order, showing that section's highest staff rank and
 * total staff count. For each of the six section clusters it instead adds one row per rank that
 * has staff, from the top rank down, each with its count, until the rows run out. A cluster not
 * named in the switch leaves all rows hidden.
 */
using UnityEngine;
using System.Collections.Generic;

using TPP.MB;

public class MbStaffView : MonoBehaviour {

  [SerializeField]
  private List<MbStaffViewData> _StaffView = new List<MbStaffViewData>();

  public void Setup( ClusterCategory cluster ) {

    // Without this, rows from an earlier Setup would stay visible when this call fills fewer of
    // them.
    SetAllOff();

    switch( cluster ) {
    case ClusterCategory.CLUSTER_CATEGORY_COMMAND:
      // The index advances only for opened sections, so the shown rows stay packed from 0; six
      // opened sections need six rows.
      int index = 0;

      if( SectionController.IsOpenedCombatSection() ) {
        SetData( false, Section.SECTION_COMBAT,   ClusterCategory.CLUSTER_CATEGORY_COMBAT,   index++ );
      }

      if( SectionController.IsOpenedSection( Section.SECTION_DEVELOP ) ) {
        SetData( false, Section.SECTION_DEVELOP,  ClusterCategory.CLUSTER_CATEGORY_DEVELOP,  index++ );
      }

      if( SectionController.IsOpenedBaseDevSection() ) {
        SetData( false, Section.SECTION_BASE_DEV, ClusterCategory.CLUSTER_CATEGORY_BASE_DEV, index++ );
      }

      if( SectionController.IsOpenedSection( Section.SECTION_SUPPORT ) ) {
        SetData( false, Section.SECTION_SUPPORT,  ClusterCategory.CLUSTER_CATEGORY_SUPPORT,  index++ );
      }

      if( SectionController.IsOpenedSpySection() ) {
        SetData( false, Section.SECTION_SPY,      ClusterCategory.CLUSTER_CATEGORY_SPY,      index++ );
      }

      if( SectionController.IsOpenedMedicalSection() ) {
        SetData( false, Section.SECTION_MEDICAL,  ClusterCategory.CLUSTER_CATEGORY_MEDICAL,  index++ );
      }
      break;

    case ClusterCategory.CLUSTER_CATEGORY_COMBAT:
      SetData( true, Section.SECTION_COMBAT, cluster, 0 );
      break;
    case ClusterCategory.CLUSTER_CATEGORY_DEVELOP:
      SetData( true, Section.SECTION_DEVELOP, cluster, 0 );
      break;
    case ClusterCategory.CLUSTER_CATEGORY_BASE_DEV:
      SetData( true, Section.SECTION_BASE_DEV, cluster, 0 );
      break;
    case ClusterCategory.CLUSTER_CATEGORY_SUPPORT:
      SetData( true, Section.SECTION_SUPPORT, cluster, 0 );
      break;
    case ClusterCategory.CLUSTER_CATEGORY_SPY:
      SetData( true, Section.SECTION_SPY, cluster, 0 );
      break;
    case ClusterCategory.CLUSTER_CATEGORY_MEDICAL:
      SetData( true, Section.SECTION_MEDICAL, cluster, 0 );
      break;
    }
  }

  void SetAllOff() {
    foreach( var staff in _StaffView ) {
      staff.SetActive( false );
    }
  }

  /// <summary>
  /// With is_all, the index argument is ignored and rows are filled from 0, one per rank. Without
  /// it, exactly one row at index is filled with a summary of the section.
  /// </summary>
  void SetData( bool is_all, Section section, ClusterCategory cluster, int index ) {
    if( is_all ) {
      List<TPP.MB.Unity.StaffData> list = TPP.MB.Unity.StaffData.GetListByOnlySection(section);
      index = 0;
      //セクションごとのスタッフでSセクションが居るところにはSセクションを記述するという形
      for( TPP.MB.StaffSectionRank i = StaffSectionRank.STAFF_SECTION_RANK_SPP; StaffSectionRank.STAFF_SECTION_RANK_NOPLAN <= i; ) {
        List<TPP.MB.Unity.StaffData> list2 = new List<TPP.MB.Unity.StaffData>();
        list2 = list.FindAll(
          _s => i == TPP.MB.Unity.StaffData.SectionPointToSectionRank(
            (ushort)_s.seed_param.SectionPoint(
              section ) ) );

        // Ranks with no staff get no row. For example, two staff at SPP and five at the next rank
        // down fill rows 0 and 1 with counts 2 and 5.
        if( 0 < list2.Count ) {
          _StaffView[index].SetSection( cluster );

          _StaffView[index].SetRank( i );

          _StaffView[index].SetCount( list2.Count );

          _StaffView[index].SetActive( true );

          ++index;

          // Once every row is used, the remaining lower ranks are dropped.
          if( _StaffView.Count == index ) { break; }
        }
        --i;
      }
    }else {
      //セクションのスタッフを探す
      List<TPP.MB.Unity.StaffData> list = TPP.MB.Unity.StaffData.GetListByOnlySection( section );

      if( 0 < list.Count ) {
        //セクションがいる場合、そのセクションにいる最大ランクを表示、なければSSSランクを表示
        for( StaffSectionRank i = StaffSectionRank.STAFF_SECTION_RANK_SPP; StaffSectionRank.STAFF_SECTION_RANK_NOPLAN <= i; --i ) {

          List<TPP.MB.Unity.StaffData> item = new List<TPP.MB.Unity.StaffData>();
          item = list.FindAll( _s => i == TPP.MB.Unity.StaffData.SectionPointToSectionRank( (ushort)_s.seed_param.SectionPoint( section ) ) );

          if( 0 < item.Count ) {
            _StaffView[index].SetRank( i );
            break;
          }
        }
        _StaffView[index].SetCount( list.Count );
      }else {
        // An empty section shows the INVALID rank and 0, which MbStaffViewData renders as a dash.
        _StaffView[index].SetRank( StaffSectionRank.STAFF_SECTION_RANK_INVALID );
        _StaffView[index].SetCount( 0 );
      }
      // Icon and visibility are set in both branches, so an empty section still gets a row.
      _StaffView[index].SetSection( cluster );

      _StaffView[index].SetActive( true );
    }
  }
}
