/*
 * Forwards cluster and platform moves and plant data lookups to the assigned MbMotherBase, passing
 * false as the third argument of both move calls. ShowMB clears MbStage.is_show_all_, initializes
 * the base under _MB at the origin, and then shows it.
 */
using System.Collections.Generic;
using TPP.MB;
using UnityEngine;

public class MyBase : MonoBehaviour
{
    [SerializeField]
    private MbMotherBase _MotherBase;

    [SerializeField]
    private Transform _MB;

    public void MoveCluster(ClusterCategory cluster_category)
    {
        this._MotherBase.MoveCluster(cluster_category, false);
    }

    public void MovePlatform(ClusterCategory cluster, int index)
    {
        this._MotherBase.MovePlatform(cluster, index, false);
    }

    public MbPlantData GetMbPlantData(ClusterCategory cluster, int index)
    {
        return this._MotherBase.GetMbPlantData(cluster, index);
    }

    /// <summary>
    /// 今までの表示物を破棄して新規でマザーベースを作成(最初の一回だけ使用)
    /// </summary>
    public void ShowMB(MbsParam mbs_param)
    {
		MbStage.is_show_all_=false;
        this._MotherBase.Initialize(this._MB, Vector3.zero, mbs_param);
        this._MotherBase.Show();
        // The X and Y scale is 100 divided by IconManager.Reduced_Scale, so a Reduced_Scale of 50
        // gives a scale of 2, while Z stays 1.
        _MotherBase.transform.localScale = new Vector3(100f / IconManager.Reduced_Scale, 100f / IconManager.Reduced_Scale, 1);
    }

    public List<MbObjectData> GetPlantObjData()
    {
        return this._MotherBase.GetPlantObjDataList();
    }
}
