/*
 * Builds plant pieces for common, HQ and unique plant entries. Create spawns the prefab, writes
 * the cluster and plant ids into its MbPlantData and reports it through the callback before any
 * texture work, so invisible plants are still recorded. Invisible plants get their base texture,
 * eight connection point slots and four division slots cleared and their collider off. Visible
 * plants get a base texture chosen by construct type and view state. Only finished common plants
 * get division images, and every visible plant gets eight connection point images from the shared
 * flag unless it is being built.
 */
using UnityEngine;
using System;

public class MbFactoryPlant : MbFactory
{
    /// <summary>
    /// Names become texture names through ToString; the helpers pick members by switch, so numeric
    /// values are not used.
    /// </summary>
    private enum MbPlantTextureKind : int
    {
        uq_0000_alp,			// クラスタID 0:アウターヘブン 
        uq_0010_alp,			// クラスタID 1:クロウ砦
		uq_0020_alp,			// クラスタID 2:カズヒラ工業
		uq_0030_alp,			// クラスタID 3:ムラーディ・ピース
		uq_0040_alp,			// クラスタID 4:トクマ建設
		uq_0050_alp,			// クラスタID 5:レッドバレン
		uq_0060_alp,			// クラスタID 6:スカルフェイス
		uq_0070_alp,			// クラスタID 7:ゼロ平原
        uq_0080_alp,			// クラスタID 8:フォータイタス
		uq_0000_bd00_alp,		// クラスタID 0:アウターヘブン（ファーストリーチ建設中）
        uq_0000_bd10_alp,       // クラスタID 0:アウターヘブン（ラゲイラ建設中）
        uq_0000_bd20_alp,       // クラスタID 0:アウターヘブン（スペースポート建設中）
		mb_fndt_plnt_uc_alp,	// ファウンデーション（特別区くぼみ、建設中）
		mb_fndt_plnt_flor_alp,	// ファウンデーション(普通)
    }
    
    /// <summary>
    /// Eight directions, each with an on and an off image.
    /// </summary>
    private enum MbPlantCPTextureKind : int
    {
		mb_fndt_plnt_cp00_on_alp,  // ファウンデーション 　接続あり
		mb_fndt_plnt_cp00_off_alp, // ファウンデーション 　接続なし
        mb_fndt_plnt_cp01_on_alp,  // ファウンデーション 左上接続あり
        mb_fndt_plnt_cp01_off_alp, // ファウンデーション 左上接続なし
        mb_fndt_plnt_cp02_on_alp,  // ファウンデーション 左下接続あり
        mb_fndt_plnt_cp02_off_alp, // ファウンデーション 左下接続なし
        mb_fndt_plnt_cp03_on_alp,  // ファウンデーション 下接続あり
        mb_fndt_plnt_cp03_off_alp, // ファウンデーション 下接続なし
        mb_fndt_plnt_cp04_on_alp,  // ファウンデーション 　接続あり
        mb_fndt_plnt_cp04_off_alp, // ファウンデーション 　接続なし
        mb_fndt_plnt_cp05_on_alp,  // ファウンデーション 右下接続あり
        mb_fndt_plnt_cp05_off_alp, // ファウンデーション 右下接続なし
        mb_fndt_plnt_cp06_on_alp,  // ファウンデーション 右上接続あり
        mb_fndt_plnt_cp06_off_alp, // ファウンデーション 右上接続なし
        mb_fndt_plnt_cp07_on_alp,  // ファウンデーション 左接続あり
        mb_fndt_plnt_cp07_off_alp, // ファウンデーション 左接続なし
    }
    
    /// <summary>
    /// GetDivisionTextureKind maps division type numbers onto these; the member order does not
    /// follow those numbers past 12.
    /// </summary>
    private enum MbPlantDivisionTextureKind : int
    {
        dv_0000_alp,			// 区画なし
		dv_0010_alp,			// 上
		dv_0020_alp,			// 左上
		dv_0030_alp,			// 左下
		dv_0040_alp,			// 下
		dv_0050_alp,			// 右下
		dv_0060_alp,			// 右上
        dv_0070_alp,            // 左
		dv_0080_alp,			// 上左
		dv_0090_alp,			// 上下
		dv_0100_alp,			// 右上左
		dv_0110_alp,			// 上左下
		dv_0120_alp,			// 上左下右
		dv_0111_alp,			// 左斜め
        dv_0121_alp,            // 下斜め
        dv_0500_alp,            // 下辺二個
        dv_0510_alp,            // 上辺二個
	}
    
    public MbFactoryPlant(PathologicalGames.SpawnPool pool, string prefab_name, Transform parent)
        : base(pool, prefab_name, parent)
    {
    }

    /// <summary>
    /// Other construct types pass through untouched, since every factory receives every entry.
    /// </summary>
    public override void Create(MbObjectData mb_object_data, System.Collections.Generic.List<MbConnectionData> mb_connection_data, Action<MbPlantData> call_back)
    {
        if (mb_object_data.GetConstructDataType == ConstructDataType.PLANT_COMMON 
        || mb_object_data.GetConstructDataType == ConstructDataType.PLANT_HQ
        || mb_object_data.GetConstructDataType == ConstructDataType.PLANT_UNIQUE)
        {
            Transform spawn = Spawn(mb_object_data, mb_connection_data, MbType.Plant);
            // The prefab needs an MbPlantData on its root and a Texture child with MbTexture.
            MbPlantData plant_data = spawn.GetComponent<MbPlantData>();
            MbTexture tex = spawn.FindChild("Texture").GetComponent<MbTexture>();
            byte cluster_id = mb_object_data.GetClusterID;
            byte plant_id = mb_object_data.GetPlantID;
            PartsViewState sts = MbStage.GetPartsViewState(cluster_id, plant_id, mbs_param_);
            bool is_building = MbStage.isBuilding(sts);
            bool is_invisible = MbStage.isInvisible(sts);
            // The ids are written before the callback so the owner's GetMbPlantData can find this
            // plant by them.
            plant_data.cluster_id = cluster_id;
            plant_data.plant_id = plant_id;
            // Reported before the visibility check, so the collected list also holds invisible
            // plants.
            call_back(plant_data);
            if (is_invisible)
            {
                tex.SetTexture(string.Empty, TexPriorityKind.TEX_PRIORITY_DEFAULT);
                OffCP(tex, 8);
                OffDivision(tex);
                plant_data.SetCollider(false);
                return;
            }
            // Divisions start cleared for every visible plant; only the finished common plant
            // branch fills them.
            OffDivision(tex);
            // The collider is on for visible plants, except that a common plant being built turns
            // it off again below.
            plant_data.SetCollider(true);

            switch (mb_object_data.GetConstructDataType)
            {
                case ConstructDataType.PLANT_HQ: // 本部
                    // The HQ texture follows the view state and the stage layout, not the building
                    // flag.
                    tex.SetTexture(GetPlantHQTextureKind(sts), TexPriorityKind.TEX_PRIORITY_DEFAULT);
                    break;
                case ConstructDataType.PLANT_UNIQUE: // 特別区
                    // Unique plants pick their texture from the cluster id.
                    tex.SetTexture(GetPlantUniquTextureKind(is_building,mb_object_data.GetClusterID), TexPriorityKind.TEX_PRIORITY_DEFAULT);
                    break;
                case ConstructDataType.PLANT_COMMON: // 通常プラント
                    tex.SetTexture(is_building ? MbPlantTextureKind.mb_fndt_plnt_uc_alp.ToString() : MbPlantTextureKind.mb_fndt_plnt_flor_alp.ToString(), TexPriorityKind.TEX_PRIORITY_DEFAULT);
                    if (is_building)
                    {
                        OffDivision(tex);
                        // Building HQ and unique plants keep their collider; building common
                        // plants do not.
                        plant_data.SetCollider(false);
                    }
                    else
                    {
                        // Four slots per plant; the arrays are rebuilt on each Create.
                        byte[] tex_type = new byte[4];
                        float[] tex_rot_y = new float[4];
                        // Fills four division types and rotations from the entry stored by Spawn.
                        GetMbStageObjectDataDivision(tex_type, tex_rot_y);
                        for (int division_param = 0; division_param < 4; ++division_param)
                        {
                            // Example: type 9 with stored rotation 1 sets the slot to dv_0090_alp
                            // turned 90 degrees.
                            tex.SetDivision(division_param, GetDivisionTextureKind(tex_type[division_param]), tex_rot_y[division_param]);
                        }
                    }
                    break;
            }


            if (is_building)
            {
                // While building, all eight slots are cleared for every plant type.
                OffCP(tex,8);
            }
            else {
                byte cp_flag = GetMbStageObjectDataConnectPartsFlag();
                // Slot number and direction are the same here, unlike the connector's three-slot
                // mapping.
                for (byte cluster_cp_dir = 0; cluster_cp_dir < 8; ++cluster_cp_dir)
                {
                    // Example: a flag of 0x81 shows the on images for directions 0 and 7 and the
                    // off images for the other six.
                    tex.SetCP(cluster_cp_dir, GetPlantCPTextureKind(cluster_cp_dir, IsBitOn(cp_flag, cluster_cp_dir)));
                }
            }

        }
    }

    private void OffDivision(MbTexture tex)
    {
        for (int i = 0; i < 4; i++)
        {
            // Clearing uses an empty name and zero rotation.
            tex.SetDivision(i, string.Empty, 0);
        }
    }

    private string GetPlantHQTextureKind(PartsViewState view_state)
    {
        // The layout check comes first, so it overrides any building view state.
        if (IsAnimalStageLayout())
        {
            return MbPlantTextureKind.uq_0080_alp.ToString();
        }
        switch (view_state)
        {
            // Any view state other than the three listed gives the normal HQ texture.
            default: return MbPlantTextureKind.uq_0000_alp.ToString();           // 通常時
            case PartsViewState.PARTS_VIEW_BUILDING_SP0: return MbPlantTextureKind.uq_0000_bd00_alp.ToString();       // ファーストリーチ建設中
            case PartsViewState.PARTS_VIEW_BUILDING_SP1: return MbPlantTextureKind.uq_0000_bd10_alp.ToString();       // ラゲイラ建設中
            case PartsViewState.PARTS_VIEW_BUILDING_SP2: return MbPlantTextureKind.uq_0000_bd20_alp.ToString();       // スペースポート建設中
        }
    }

    /// <summary>
    /// Building takes precedence; otherwise clusters 1 to 7 map to their own texture, and any other
    /// id, 0 and 8 included, gives an empty name.
    /// </summary>
    private string GetPlantUniquTextureKind(bool isBuilding, byte clusterId)
    {
        if (isBuilding) return MbPlantTextureKind.mb_fndt_plnt_uc_alp.ToString();
        switch (clusterId)
        {
            default: return String.Empty;
            case 1: return MbPlantTextureKind.uq_0010_alp.ToString();
            case 2: return MbPlantTextureKind.uq_0020_alp.ToString();
            case 3: return MbPlantTextureKind.uq_0030_alp.ToString();
            case 4: return MbPlantTextureKind.uq_0040_alp.ToString();
            case 5: return MbPlantTextureKind.uq_0050_alp.ToString();
            case 6: return MbPlantTextureKind.uq_0060_alp.ToString();
            case 7: return MbPlantTextureKind.uq_0070_alp.ToString();
        }
    }

    /// <summary>
    /// Types 0 to 12 map in order; 13 and any unlisted value give an empty name; 14, 15, 50 and 51
    /// map to the remaining members.
    /// </summary>
    string GetDivisionTextureKind(byte divisionType)
    {
        switch (divisionType)
        {
            case 0: return MbPlantDivisionTextureKind.dv_0000_alp.ToString();
            case 1: return MbPlantDivisionTextureKind.dv_0010_alp.ToString();
            case 2: return MbPlantDivisionTextureKind.dv_0020_alp.ToString();
            case 3: return MbPlantDivisionTextureKind.dv_0030_alp.ToString();
            case 4: return MbPlantDivisionTextureKind.dv_0040_alp.ToString();
            case 5: return MbPlantDivisionTextureKind.dv_0050_alp.ToString();
            case 6: return MbPlantDivisionTextureKind.dv_0060_alp.ToString();
            case 7: return MbPlantDivisionTextureKind.dv_0070_alp.ToString();
            case 8: return MbPlantDivisionTextureKind.dv_0080_alp.ToString();
            case 9: return MbPlantDivisionTextureKind.dv_0090_alp.ToString();
            case 10: return MbPlantDivisionTextureKind.dv_0100_alp.ToString();
            case 11: return MbPlantDivisionTextureKind.dv_0110_alp.ToString();
            case 12: return MbPlantDivisionTextureKind.dv_0120_alp.ToString();
            case 13: return String.Empty;
            case 14: return MbPlantDivisionTextureKind.dv_0111_alp.ToString();
            case 15: return MbPlantDivisionTextureKind.dv_0121_alp.ToString();
            case 50: return MbPlantDivisionTextureKind.dv_0500_alp.ToString();
            case 51: return MbPlantDivisionTextureKind.dv_0510_alp.ToString();
        }
        return String.Empty;
    }

    string GetPlantCPTextureKind(byte direction, bool isCpOn)
    {
        // Directions above 7 give an empty name; Create only passes 0 to 7.
        switch (direction) {
            case 0: return isCpOn ? MbPlantCPTextureKind.mb_fndt_plnt_cp00_on_alp.ToString() : MbPlantCPTextureKind.mb_fndt_plnt_cp00_off_alp.ToString();
            case 1: return isCpOn ? MbPlantCPTextureKind.mb_fndt_plnt_cp01_on_alp.ToString() : MbPlantCPTextureKind.mb_fndt_plnt_cp01_off_alp.ToString();
            case 2: return isCpOn ? MbPlantCPTextureKind.mb_fndt_plnt_cp02_on_alp.ToString() : MbPlantCPTextureKind.mb_fndt_plnt_cp02_off_alp.ToString();
            case 3: return isCpOn ? MbPlantCPTextureKind.mb_fndt_plnt_cp03_on_alp.ToString() : MbPlantCPTextureKind.mb_fndt_plnt_cp03_off_alp.ToString();
            case 4: return isCpOn ? MbPlantCPTextureKind.mb_fndt_plnt_cp04_on_alp.ToString() : MbPlantCPTextureKind.mb_fndt_plnt_cp04_off_alp.ToString();
            case 5: return isCpOn ? MbPlantCPTextureKind.mb_fndt_plnt_cp05_on_alp.ToString() : MbPlantCPTextureKind.mb_fndt_plnt_cp05_off_alp.ToString();
            case 6: return isCpOn ? MbPlantCPTextureKind.mb_fndt_plnt_cp06_on_alp.ToString() : MbPlantCPTextureKind.mb_fndt_plnt_cp06_off_alp.ToString();
            case 7: return isCpOn ? MbPlantCPTextureKind.mb_fndt_plnt_cp07_on_alp.ToString() : MbPlantCPTextureKind.mb_fndt_plnt_cp07_off_alp.ToString();
        }
        return String.Empty;
    }

    private bool IsAnimalStageLayout()
    {
        // Reads the parameters set through SetMbsParam, so they must be set before Create reaches
        // an HQ plant.
        return mbs_param_.m_topologyType == 500;
    }

    /// <summary>
    /// Callers pass arrays of at least four entries; stored rotation steps are quarter turns, so 3
    /// becomes 270 degrees.
    /// </summary>
    private void GetMbStageObjectDataDivision(byte[] outTypes, float[] outRotYs)
    {
        for (int idx = 0; idx < 4; ++idx)
        {
            outTypes[idx] = obejct_data_.GetDivisionType(idx);
            outRotYs[idx] = obejct_data_.GetDivisionRotation(idx) * 90;
        }
    }
}
