/*
 * Holds static, preset lists of asset bundle names, each paired with the directory that bundle
 * belongs in, grouped by what is loaded in advance: scene bundles, map height maps with the staff,
 * resource and photo image bundles, and map photos. The directory string is always an enum
 * member's name, turned into text with ToString. The "High" lists reuse the height and photo names
 * with the first quality footer from AreaStatus appended. All lists are public static fields, so
 * callers share and can change the same instances.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssetsBundleDirectory
{
    /// <summary>
    /// Bundle directory names; callers use the member name itself as the directory string, e.g.
    /// DirectoryPath.Map.ToString() yields "Map".
    /// </summary>
    public enum DirectoryPath
    {
        Map,
        Common,
        Photo,
        Seane,
        Staff,
        Resources,
        rzsy6mce97sx,
    };

    //ロード待ちに発行しないとグラフィック保存先パスがおかしくなる問題があるのでリストで同時発行
    public static List<AssetsNameDirectoryPair> AdvanceLoadAssetsBundleNameListSeane = new List<AssetsNameDirectoryPair>
    {
        new AssetsNameDirectoryPair{ name_ = "CassetteTape", directory_ = DirectoryPath.Seane.ToString() }, 
        new AssetsNameDirectoryPair{ name_ = "Deployment", directory_ = DirectoryPath.Seane.ToString() }, 
        new AssetsNameDirectoryPair{ name_ = "MyBases", directory_ = DirectoryPath.Seane.ToString() }, 
        new AssetsNameDirectoryPair{ name_ = "Resources", directory_ = DirectoryPath.Seane.ToString() }, 
        new AssetsNameDirectoryPair{ name_ = "Settings", directory_ = DirectoryPath.Seane.ToString() }, 
        new AssetsNameDirectoryPair{ name_ = "SkeletonUI", directory_ = DirectoryPath.Seane.ToString() }, 
        new AssetsNameDirectoryPair{ name_ = "StaffManage", directory_ = DirectoryPath.Seane.ToString() },
    };
    /// <summary>
    /// Map height bundles for both areas, each in three parts (plain, _b, _c). The last three
    /// entries go to the Staff, Resources and Photo directories rather than Map, so one request
    /// covers those image bundles too.
    /// </summary>
    public static List<AssetsNameDirectoryPair> AdvanceLoadAssetsBundleNameListMap = new List<AssetsNameDirectoryPair>
    {
        new AssetsNameDirectoryPair{ name_ = "map_afgh_height", directory_ = DirectoryPath.Map.ToString() }, 
        new AssetsNameDirectoryPair{ name_ = "map_afgh_height_b", directory_ = DirectoryPath.Map.ToString() }, 
        new AssetsNameDirectoryPair{ name_ = "map_afgh_height_c", directory_ = DirectoryPath.Map.ToString() },   
		new AssetsNameDirectoryPair{ name_ = "map_mafr_height", directory_ = DirectoryPath.Map.ToString() }, 
        new AssetsNameDirectoryPair{ name_ = "map_mafr_height_b", directory_ = DirectoryPath.Map.ToString() }, 
        new AssetsNameDirectoryPair{ name_ = "map_mafr_height_c", directory_ = DirectoryPath.Map.ToString() },
        new AssetsNameDirectoryPair{ name_ = "staff_image", directory_ = DirectoryPath.Staff.ToString() }, 
        new AssetsNameDirectoryPair{ name_ = "resources_image", directory_ = DirectoryPath.Resources.ToString() }, 
        new AssetsNameDirectoryPair{ name_ = "photo_image", directory_ = DirectoryPath.Photo.ToString() },
    };  
    /// <summary>
    /// Photo bundles for the two map areas, kept apart from the height list so they can be
    /// requested on their own.
    /// </summary>
    public static List<AssetsNameDirectoryPair> AdvanceLoadAssetsBundleNameListMapPhoto = new List<AssetsNameDirectoryPair>
    {
        new AssetsNameDirectoryPair{ name_ = "map_afgh_photo", directory_ = DirectoryPath.Map.ToString() }, 
        new AssetsNameDirectoryPair{ name_ = "map_mafr_photo", directory_ = DirectoryPath.Map.ToString() }, 
    };

    /// 最高ハイトマップ
    public static List<AssetsNameDirectoryPair> AdvanceLoadAssetsBundleNameListMapHigh = new List<AssetsNameDirectoryPair>
    {
        new AssetsNameDirectoryPair{ name_ = "map_afgh_height" + AreaStatus.map_quality__name_footer[0], directory_ = DirectoryPath.Map.ToString() }, 
        new AssetsNameDirectoryPair{ name_ = "map_afgh_height_b" + AreaStatus.map_quality__name_footer[0], directory_ = DirectoryPath.Map.ToString() }, 
        new AssetsNameDirectoryPair{ name_ = "map_afgh_height_c" + AreaStatus.map_quality__name_footer[0], directory_ = DirectoryPath.Map.ToString() },
		new AssetsNameDirectoryPair{ name_ = "map_mafr_height" + AreaStatus.map_quality__name_footer[0], directory_ = DirectoryPath.Map.ToString() }, 
        new AssetsNameDirectoryPair{ name_ = "map_mafr_height_b" + AreaStatus.map_quality__name_footer[0], directory_ = DirectoryPath.Map.ToString() }, 
        new AssetsNameDirectoryPair{ name_ = "map_mafr_height_c" + AreaStatus.map_quality__name_footer[0], directory_ = DirectoryPath.Map.ToString() },  
    };
    /// <summary>
    /// The photo list again with the index-0 quality footer appended to each name. The suffix is
    /// read from AreaStatus when this class's static fields are first set up, so later changes to
    /// that array do not reach these names.
    /// </summary>
    public static List<AssetsNameDirectoryPair> AdvanceLoadAssetsBundleNameListMapPhotoHigh = new List<AssetsNameDirectoryPair>
    {
        new AssetsNameDirectoryPair{ name_ = "map_afgh_photo" + AreaStatus.map_quality__name_footer[0], directory_ = DirectoryPath.Map.ToString() }, 
        new AssetsNameDirectoryPair{ name_ = "map_mafr_photo" + AreaStatus.map_quality__name_footer[0], directory_ = DirectoryPath.Map.ToString() }, 
    };
}
