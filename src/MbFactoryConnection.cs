/*
 * Builds the cluster foundation piece for CONNECTOR entries, with three connection point slots.
 * After spawning and reporting null to the callback, it blanks the texture and all three slots
 * when invisible. Otherwise it shows the foundation texture, then either blanks the slots while
 * building or gives slot i an on or off image for direction CCP_DIRECTIONS[i] from the shared
 * connection flag.
 */
using UnityEngine;
using System;

public class MbFactoryConnection : MbFactory
{
    /// <summary>
    /// CPの種類
    /// 上、下左上、左の３方向
    /// </summary>
    private static readonly byte[] CCP_DIRECTIONS = { 0,1,7 };
    /// <summary>
    /// Must equal the length of CCP_DIRECTIONS, which the loops index by slot.
    /// </summary>
    private const byte CCP_DIRECTION_MAX = 3;
    
    private enum MbConnectionTexrureKind : int
    {
        mb_fndt_clst_alp,		// ファウンデーション クラスタ部分	
    }
    
    /// <summary>
    /// Names become texture names through ToString; the switch below picks them by direction, not
    /// by numeric value.
    /// </summary>
    private enum MbConnectionCPTextureKind : int
    {
        mb_fndt_clst_cp00_on_alp,	// ファウンデーション クラスタ部分（上、CP）接続あり
        mb_fndt_clst_cp00_off_alp,  // ファウンデーション クラスタ部分（上、CP）接続なし
        mb_fndt_clst_cp01_on_alp,	// ファウンデーション クラスタ部分（左上、CP）接続あり
        mb_fndt_clst_cp01_off_alp,	// ファウンデーション クラスタ部分（左上、CP）接続なし
		mb_fndt_clst_cp07_on_alp,	// ファウンデーション クラスタ部分（左、CP）接続あり
		mb_fndt_clst_cp07_off_alp,	// ファウンデーション クラスタ部分（左、CP）接続なし
    }
    public MbFactoryConnection(PathologicalGames.SpawnPool pool, string prefab_name, Transform parent)
        : base(pool, prefab_name, parent)
    {
    }

    public override void Create(MbObjectData mb_object_data, System.Collections.Generic.List<MbConnectionData> mb_connection_data, Action<MbPlantData> call_back)
    {
        if (mb_object_data.GetConstructDataType == ConstructDataType.CONNECTOR)
        {
            Transform spawn = Spawn(mb_object_data,mb_connection_data,MbType.Connection);
            MbTexture tex = spawn.FindChild("Texture").GetComponent<MbTexture>();
            byte cluster_id = mb_object_data.GetClusterID;
            byte plant_id = mb_object_data.GetPlantID;
            PartsViewState sts = MbStage.GetPartsViewState(cluster_id, plant_id, mbs_param_);
            bool is_building = MbStage.isBuilding(sts);
            bool is_invisible = MbStage.isInvisible(sts);
            call_back(null);

            if (is_invisible)
            {
                tex.SetTexture(string.Empty, TexPriorityKind.TEX_PRIORITY_DEFAULT);
                // Invisible pieces clear every slot as well as the base texture.
                for (int cp_dir = 0; cp_dir < CCP_DIRECTION_MAX; ++cp_dir)
                {
                    tex.SetCP(cp_dir, String.Empty);
                }
            }
            else {
                tex.SetTexture(MbConnectionTexrureKind.mb_fndt_clst_alp.ToString(), TexPriorityKind.TEX_PRIORITY_DEFAULT);
                if (is_building) {
                    for (int cp_dir = 0; cp_dir < CCP_DIRECTION_MAX; ++cp_dir)
                    {
                        tex.SetCP(cp_dir,String.Empty);
                    }
                } else {
                    // Spawn stored this entry and its connections earlier in this call, which the
                    // flag relies on.
                    byte cp_flag = GetMbStageObjectDataConnectPartsFlag();
                    for (int cp_dir = 0; cp_dir < CCP_DIRECTION_MAX; ++cp_dir)
                    {
                        // Slot and direction differ: slot 2 reads bit 7, so a flag of 0x80 lights
                        // only slot 2, with the cp07 on image.
                        tex.SetCP(cp_dir, GetConnectorCPTextureKind(CCP_DIRECTIONS[cp_dir], IsBitOn(cp_flag, CCP_DIRECTIONS[cp_dir])));
                    }
                }
            }
        }
    }


    /// <summary>
    /// Directions other than 0, 1 and 7 give an empty name; Create only passes those three.
    /// </summary>
    string GetConnectorCPTextureKind(byte direction, bool isCpOn)
    {
        switch (direction)
        {
            case 0: // ★上(TPPコネクタ3)
                return isCpOn ? MbConnectionCPTextureKind.mb_fndt_clst_cp00_on_alp.ToString() : MbConnectionCPTextureKind.mb_fndt_clst_cp00_off_alp.ToString();
            case 1: // 左上(TPPコネクタ4)
                return isCpOn ? MbConnectionCPTextureKind.mb_fndt_clst_cp01_on_alp.ToString() : MbConnectionCPTextureKind.mb_fndt_clst_cp01_off_alp.ToString();
            case 7: // 左(TPPコネクタ0)
                return isCpOn ? MbConnectionCPTextureKind.mb_fndt_clst_cp07_on_alp.ToString() : MbConnectionCPTextureKind.mb_fndt_clst_cp07_off_alp.ToString();
        }
        return string.Empty;
    }
}
