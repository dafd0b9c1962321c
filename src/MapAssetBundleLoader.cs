/*
 * Keeps at most one map asset bundle loaded for the radar, picking its name from the radar
 * system's map type and quality, plus trail depth for height maps. A change request loads a bundle
 * only when the computed name differs from the current one, unloading the previous bundle first.
 * Passing false, calling AssetsUnload or disabling the component releases it. Start must run
 * before the first load, because that is where the loader manager is fetched.
 */
using UnityEngine;

/**
* @file MapAssetBundleLoader.cs
* @brief マップデータの切り替えを行う
**/
public class MapAssetBundleLoader : MonoBehaviour
{
    private CommonAssetBundleLoadManager assetbundle_loader_;

    [SerializeField]
    private RadarSystem radar_system;

    private AssetBundle current_asset_ = null;
    private string current_asset_name = string.Empty;

    public AssetBundle GetAssetBundleMap { get { return current_asset_; } }

    /// <summary>
    /// Passing true selects a bundle name for the current map settings; passing false releases the
    /// loaded bundle and loads nothing.
    /// </summary>
    public void ChangeAssetBundle(bool change_)
    {
        if (change_)
        {
            if (radar_system.GetMapType == RadarMapType.kPhoto)
            {
                ChangeAssetCheck(radar_system.GetAreaStatus.GetAssetBundleNamePhoto((int)radar_system.GetMapQualityType));
            }
            else
            {
                ChangeAssetCheck(
                    radar_system.GetAreaStatus.GetAssetBundleNameHeight((int)radar_system.GetMapQualityType,
                    (int)radar_system.GetAnimalTrailDepth())
                );
            }
        }
        else
        {
            CurrentAssetUnLoad();
        }
    }

    public void AssetsUnload()
    {
        CurrentAssetUnLoad();
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Comparing names keeps a repeated request for the same map from unloading and reloading it.
    /// </summary>
    private void ChangeAssetCheck(string asset_name)
    {
        if(current_asset_name != asset_name)
        {
            CurrentAssetUnLoad();
            current_asset_name = asset_name;
            current_asset_ = assetbundle_loader_.GetAssetBundle(current_asset_name);
        }
    }

    /// <summary>
    /// Clearing the name makes the next ChangeAssetCheck load even a bundle with the same name as
    /// before.
    /// </summary>
    private void CurrentAssetUnLoad()
    {
        if(current_asset_ != null)
        {
            current_asset_name = string.Empty;
            AssetBundleListManager.UnLoadEx(current_asset_);
            current_asset_ = null;
        }
    }

    /// <summary>
    /// Disabling releases the bundle and asks Unity to free assets that nothing references any
    /// more.
    /// </summary>
    void OnDisable()
    {
        AssetsUnload();
    }

    void Start()
    {
        assetbundle_loader_ = Common.Instance().GetManager<CommonAssetBundleLoadManager>();
    }
}
