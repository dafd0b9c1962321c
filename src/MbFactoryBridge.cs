/*
 * Builds bridge pieces for BRIDGE and CLUSTER_BRIDGE entries and does nothing for other types.
 * After spawning, it reports null to the callback, since bridges carry no plant data. It then sets
 * an empty texture when the owning plant is invisible, building or expanded, and otherwise the
 * plant or cluster bridge texture.
 */
using UnityEngine;
using System;

public class MbFactoryBridge : MbFactory
{
    /// <summary>
    /// Member names are used directly as texture names via ToString.
    /// </summary>
    private enum MbBridgeTextureKind : int
    {
        mb_brdg_clst_alp,		// 結合通路
		mb_brdg_plnt_alp,		// 結合通路
    }

    public MbFactoryBridge(PathologicalGames.SpawnPool pool, string prefab_name, Transform parent)
        : base(pool, prefab_name, parent)
    {
    }

    public override void Create(MbObjectData mb_object_data, System.Collections.Generic.List<MbConnectionData> mb_connection_data, Action<MbPlantData> call_back)
    {
        if (mb_object_data.GetConstructDataType == ConstructDataType.BRIDGE
        || mb_object_data.GetConstructDataType == ConstructDataType.CLUSTER_BRIDGE) {
            Transform spawn = Spawn(mb_object_data, mb_connection_data, MbType.Bridge);
            MbTexture tex = spawn.FindChild("Texture").GetComponent<MbTexture>();
            byte cluster_id = mb_object_data.GetClusterID;
            byte plant_id = mb_object_data.GetPlantID;
            // View state comes from the entry's cluster and plant ids and the parameters given
            // through SetMbsParam.
            PartsViewState sts = MbStage.GetPartsViewState(cluster_id, plant_id, mbs_param_);
            bool is_building = MbStage.isBuilding(sts);
            bool is_expanded = MbStage.isExpanded(sts);
            bool is_invisible = MbStage.isInvisible(sts);
            // 返信
            call_back(null);

            // 増設
            if (is_invisible) {
                // Invisible wins over the building and expanded checks.
                tex.SetTexture(string.Empty, TexPriorityKind.TEX_PRIORITY_BRIDGE);
                return;
            }

            switch (mb_object_data.GetConstructDataType) {
                case ConstructDataType.BRIDGE: // プラントとプラントの連結通路
                     tex.SetTexture((is_building || is_expanded) ? string.Empty : MbBridgeTextureKind.mb_brdg_plnt_alp.ToString(), TexPriorityKind.TEX_PRIORITY_BRIDGE);
                    break;
                case ConstructDataType.CLUSTER_BRIDGE: // プラントとクラスタの連結通路
                    tex.SetTexture((is_building || is_expanded) ? string.Empty : MbBridgeTextureKind.mb_brdg_clst_alp.ToString(), TexPriorityKind.TEX_PRIORITY_BRIDGE);
                    break;
            }

        }
    }
}
