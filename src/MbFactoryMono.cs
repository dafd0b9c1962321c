/*
 * Feeds every placement record to all three factories, each of which builds only the construct
 * types it handles. Awake creates them from entries 0, 1 and 2 of the serialized prefab name and
 * parent lists, for plant, bridge and connection, so both lists need at least three entries. Plant
 * data reported back is kept for lookup until Clear.
 */
using UnityEngine;
using System.Collections.Generic;

public class MbFactoryMono : MonoBehaviour
{
    [SerializeField]
    private PathologicalGames.SpawnPool _Pool;

    [SerializeField]
    private List<string> _PrefablName = new List<string>();

    [SerializeField]
    private List<Transform> _Parent = new List<Transform>();

    private List<MbFactory> factory_ = new List<MbFactory>();

    private List<MbPlantData> plant_data_ = new List<MbPlantData>();


    /// <summary>
    /// 配置情報からプレイヤー基地オブジェクトを生成する
    /// </summary>
    public void Create(MbObjectData obj_data, List<MbConnectionData> connect_data)
    {
        factory_.ForEach(
            delegate(MbFactory _s)
            {
                _s.Create(obj_data, connect_data, CallBack);
            });

    }

    public void Clear()
    {
        this._Pool.DespawnAll();
        this.plant_data_.Clear();
    }

    /// <summary>
    /// Factories read these parameters for view state during Create.
    /// </summary>
    public void SetMbsParam(MbsParam mbs_param)
    {
        foreach (MbFactory _s in factory_)
        {
            _s.SetMbsParam(mbs_param);
        }
    }
    
    public MbPlantData GetMbPlantData(TPP.MB.ClusterCategory cluster, int index)
    {
        foreach(MbPlantData _s in plant_data_)
        {
            // Returns the first match, or null when none is stored.
            if (_s.cluster_id == (byte)cluster && _s.plant_id == index)
            {
                return _s;
            }
        }

        return null;
    }

    private void CallBack(MbPlantData plant_data)
    {
        // Bridges and connectors report null, so only plants are stored.
        if (null != plant_data)
        {
            plant_data_.Add(plant_data);
        }
    }

    void Awake()
    {
        factory_.Add(new MbFactoryPlant(this._Pool, this._PrefablName[0], this._Parent[0]));
        factory_.Add(new MbFactoryBridge(this._Pool, this._PrefablName[1], this._Parent[1]));
        factory_.Add(new MbFactoryConnection(this._Pool, this._PrefablName[2], this._Parent[2]));
    }
}
