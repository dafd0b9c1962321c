/*
 * Keeps a static list that pairs loaded asset bundles with file names. A bundle registered with
 * EntryAssetBundle can be found again by name, or unloaded on its own through UnLoadEx or together
 * with all the others.
 */
using UnityEngine;
using Collections = System.Collections;
using System.Collections.Generic;

public class AssetListPair
{
	public AssetBundle ab_;
	public string file_name_;
}

public static class AssetBundleListManager
{
	static List<AssetListPair> asset_list = new List<AssetListPair>();

	public static AssetBundle ReturnAssetBundle( string file_name ){
		foreach( AssetListPair pair in asset_list ){
			if( pair.file_name_ == file_name ) return pair.ab_;
		}
		return null;
	}

	public static void EntryAssetBundle( AssetBundle ab, string file_name ){
		asset_list.Add (new AssetListPair () { ab_ = ab, file_name_ = file_name, }  );
	}

	public static void UnLoadEx( this AssetBundle ab ){
		if( asset_list.Count > 0 ) {
			// The loop walks backwards so that RemoveAt does not shift entries it has not yet
			// visited, and it removes every entry holding this bundle.
			for (int i = asset_list.Count - 1; 0 <= i; i--) {
				if( asset_list[i].ab_ == ab ){
					asset_list.RemoveAt (i);
					ab.Unload (false);
				}
			}
		}
	}
	public static void AssetBundleAllUnload(){
		foreach( AssetListPair pair in asset_list )
		{
			pair.ab_.Unload( false );
		}
		asset_list.Clear ();
	}
}

public class AssetsNameDirectoryPair{
	public string name_;
	public string directory_;
}
