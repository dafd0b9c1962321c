/*
 * Holds the connection record and the shared base used by the map piece factories. Each
 * MbConnectionData ushort packs a piece index in its low 12 bits and a connection point number in
 * its high 4 bits. A subclass's Create calls Spawn, which places the pooled prefab and also stores
 * the object data and connection list. GetMbStageObjectDataConnectPartsFlag reads those stored
 * values, so it must follow Spawn within the same Create.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class MbConnectionData
{
    private ushort firstpoint_index_;
    private ushort secondpoint_index_;

    public ushort SetFirstPointIndex
    {
        set
        {
            firstpoint_index_ = value;
        }
    }

    public ushort SetSecondPointIndex
    {
        set
        {
            secondpoint_index_ = value;
        }
    }

    public ushort FirstPointIndex { get { return firstpoint_index_; } }
    public ushort SecondPointIndex { get { return secondpoint_index_; } }

    /// <summary>
    /// Example: a stored 0x3005 yields index 5 here and point 3 below.
    /// </summary>
    public ushort GetFirstIndex { get { return (ushort)(firstpoint_index_ & 0x0FFF); } }
    public byte GetFirstPoint { get { return (byte)(0x000F & (firstpoint_index_ >> 12)); } }

    public ushort GetSecondIndex { get { return (ushort)(secondpoint_index_ & 0x0FFF); } }
    public byte GetSecondPoint { get { return (byte)(0x000F & (secondpoint_index_ >> 12)); } }
}

public interface IMbFactory
{
    void Create(MbObjectData mb_object_data, List<MbConnectionData> mb_connection_data, Action<MbPlantData> call_back);
}

public class MbFactory : IMbFactory
{
    /// <summary>
    /// 方向の最大値(1つのプラントに接続できる数)
    /// </summary>
    public const byte MB_1PLANT_CONNECTOR_MAX = 8;

    public enum MbType : int
    {
        Plant,
        Bridge,
        Connection
    }

    /// <summary>
    /// Overwritten by every Spawn; read later by the flag builder and by subclasses.
    /// </summary>
    protected MbObjectData obejct_data_;
    protected MbsParam mbs_param_;
    protected List<MbConnectionData> connection_data_ = new List<MbConnectionData>();


    private PathologicalGames.SpawnPool pool_;
    private string prefab_name_;
    private Transform parent_;

    public MbFactory(PathologicalGames.SpawnPool pool, string prefab_name, Transform parent)
    {
        pool_ = pool;
        prefab_name_ = prefab_name;
        parent_ = parent;
    }

    /// <summary>
    /// The base builds nothing; each subclass checks the construct type and ignores the rest.
    /// </summary>
    public virtual void Create(MbObjectData mb_object_data, List<MbConnectionData> mb_connection_data, Action<MbPlantData> call_back)
    {
        
    }

    public void SetMbsParam(MbsParam mbs_param)
    {
        mbs_param_ = mbs_param;
    }

    protected Transform Spawn(MbObjectData object_data, List<MbConnectionData> connection_data, MbType type)
    {
        Transform spawn = pool_.Spawn(prefab_name_);
        spawn.gameObject.SetActive(true);
        spawn.parent = parent_;
        obejct_data_ = object_data;
        connection_data_ = connection_data;
        
        // 方角
        float angle = object_data.GetDirection * 45.0f;
        // Each direction step is 45 degrees about z, so direction 2 gives 90 degrees; the y
        // position is the negated z coordinate.
        spawn.localRotation = Quaternion.Euler(0, 0, angle);
        
		// 座標
        spawn.localPosition = new Vector3(object_data.GetX, -object_data.GetZ, 0.0f);

        // 拡縮
        spawn.localScale = Vector3.one;
        return spawn;
    }

    protected byte GetMbStageObjectDataConnectPartsFlag()
    {
        byte flag = 0;

        // オブジェクトの登録ID
        ushort index = obejct_data_.GetIndex;

        // A connection whose first index matches never has its second end checked, and points 8
        // and above are dropped. Example: for index 5, a connection with first 0x2005 sets bit 2,
        // giving 0x04.
        for (int i = 0; i < connection_data_.Count; ++i) {
            // ビット登録
            if (connection_data_[i].GetFirstIndex == index) {

                byte plant_id = connection_data_[i].GetFirstPoint;
                if (plant_id < MB_1PLANT_CONNECTOR_MAX) {
                    flag |= (byte)(1 << plant_id);
                }
            }
            else if (connection_data_[i].GetSecondIndex == index) {
                byte plant_id = connection_data_[i].GetSecondPoint;
                if (plant_id < MB_1PLANT_CONNECTOR_MAX) {
                    flag |= (byte)(1 << plant_id);
                }
            }
        }
        return flag;
    }

    protected bool IsBitOn(byte flag, byte index)
    {
        // For an index of 8 or more the shifted value loses its bits in the byte cast, so the
        // result is false.
        byte mask = (byte)(1 << index);
        return ((flag & mask) != 0);
    }

    protected void OffCP(MbTexture tex,int count)
    {
        for(int i = 0; i < count; i++)
        {
            tex.SetCP(i, string.Empty);
        }
    }
}
