/*
 * Loads a table of per-container resource amounts from a JSON text asset in Awake, then in Setup
 * shows one cluster's totals in six slots. Setup asks ResourceController for the cluster's white,
 * red and yellow container counts for five resource kinds. It multiplies each count by its amount
 * from the table and adds the products per kind into slots 0 to 4. Slot 5 gets the nuclear weapon
 * count and is visible only for the command cluster. Awake has to fill container_ before Setup
 * runs, since every total reads its multipliers from it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using TPP.MB.Regist;
using MiniJSON;

public class MbResourceView : MonoBehaviour {

  [SerializeField]
  private TextAsset ContainerParam;

  [SerializeField]
  private List<MbResourceViewData> _ResourceData = new List<MbResourceViewData>();

  /// <summary>
  /// Filled in Awake from the text asset and afterwards only read, by the five count helpers.
  /// </summary>
  private ContainerParam container_ = new ContainerParam();

	public void Setup( TPP.MB.BaseId id, TPP.MB.ClusterCategory cluster ){
    //アイコンセット //とりあえず固定
    for( int i=0; i<_ResourceData.Count; ++i ) {
      _ResourceData[i].SetIcon( i );
    }

    TPP.MB.MbsContainerCountParam param = TPP.MB.ResourceController.CreateMbsContainerParam2( cluster );

    // The slot order is fixed: fuel, biotic, common metal, minor metal and precious metal, then
    // nuclear weapons in slot 5, so the list needs at least six entries.
    _ResourceData[0].SetCount( GetFuelResourceCount( param ) );
    _ResourceData[1].SetCount( GetBioResourceCount( param ) );
    _ResourceData[2].SetCount( GetCommonMetalCount( param ) );
    _ResourceData[3].SetCount( GetMinorMetalCount( param ) );
    _ResourceData[4].SetCount( GetPreciousMetalCount( param ) );

    _ResourceData[5].SetCount( param.m_nuclearWeapon );

    // The nuclear count is written for every cluster; only the slot's visibility depends on the
    // cluster.
    if( TPP.MB.ClusterCategory.CLUSTER_CATEGORY_COMMAND == cluster ) {
      _ResourceData[5].SetActive( true );
    }else {
      _ResourceData[5].SetActive( false );
    }
	}

  /// <summary>
  /// Adds up containers times amount for each colour. For example, 3 white, 1 red and 0 yellow
  /// containers with amounts 10, 20 and 30 give 3×10 + 1×20 = 50. The other four helpers follow the
  /// same pattern with their own fields.
  /// </summary>
  int GetFuelResourceCount( TPP.MB.MbsContainerCountParam param ) {
    int ret = 0;
    ret += param.m_fuelResourceWhite  * container_.m_resourceCounts11;
    ret += param.m_fuelResourceRed    * container_.m_resourceCounts12;
    ret += param.m_fuelResourceYellow * container_.m_resourceCounts13;

    return ret;
  }

  int GetBioResourceCount( TPP.MB.MbsContainerCountParam param ) {
    int ret = 0;
    ret += param.m_bioticResourceWhite  * container_.m_resourceCounts21;
    ret += param.m_bioticResourceRed    * container_.m_resourceCounts22;
    ret += param.m_bioticResourceYellow * container_.m_resourceCounts23;

    return ret;
  }

  int GetCommonMetalCount( TPP.MB.MbsContainerCountParam param ) {
    int ret = 0;
    ret += param.m_commonMetalWhite  * container_.m_resourceCounts31;
    ret += param.m_commonMetalRed    * container_.m_resourceCounts32;
    ret += param.m_commonMetalYellow * container_.m_resourceCounts33;

    return ret;
  }

  int GetMinorMetalCount( TPP.MB.MbsContainerCountParam param ) {
    int ret = 0;
    ret += param.m_minorMetalWhite  * container_.m_resourceCounts41;
    ret += param.m_minorMetalRed    * container_.m_resourceCounts42;
    ret += param.m_minorMetalYellow * container_.m_resourceCounts43;

    return ret;
  }

  int GetPreciousMetalCount( TPP.MB.MbsContainerCountParam param ) {
    int ret = 0;
    ret += param.m_preciousMetalWhite  * container_.m_resourceCounts51;
    ret += param.m_preciousMetalRed    * container_.m_resourceCounts52;
    ret += param.m_preciousMetalYellow * container_.m_resourceCounts53;

    return ret;
  }

  void Awake() {

    // The asset must hold a JSON array whose first element is an object; only that first element
    // is read.
    IList list = Json.Deserialize( ContainerParam.text ) as IList;

    //計算定数の取得
    IDictionary data = list[0] as IDictionary;
    // Integers arrive as long and pass through a string into Byte.Parse, so a value outside 0 to
    // 255 throws OverflowException and Awake stops before the table is read.
    container_.m_usableResourceContainerRate = System.Byte.Parse( ((long)data["usableResourceContainerRate"]).ToString() );
    container_.m_redContainerCountRate       = System.Byte.Parse( ((long)data["redContainerCountRate"]).ToString() );
    container_.m_yellowContainerCountRate    = System.Byte.Parse( ((long)data["yellowContainerCountRate"]).ToString() );

    //コンテナ搭載数リストの取得
    Dictionary<string,object> resources = (Dictionary<string,object>)data["resources"];

    // Rows and columns are looked up under the string keys "0", "1" and so on, up to the sizes
    // container_ reports; a missing key throws KeyNotFoundException.
    for( int i = 0; i < container_.sizeofResourceCounts01; ++i ) {

      //一次元目
      Dictionary<string,object> indict = (Dictionary<string, object>)resources[i.ToString()];

      // A new array is built for each row and handed to SetResourceCounts together with its row
      // index.
      int[] setarray = new int[container_.sizeofResourceCounts02];
      for( int j=0; j<setarray.Length; ++j ) {
        //二次元目
        setarray[j] = System.Int32.Parse( ((long)indict[j.ToString()]).ToString() );
      }

      container_.SetResourceCounts( i, setarray );
    }
	}
}
