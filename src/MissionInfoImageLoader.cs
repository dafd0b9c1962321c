/*
 * Builds the list of textures for the current mission's photos from data held by CompanionManager.
 * Init stores that manager and the asset bundle loader. MissionImageRequeast clears the previous
 * list and returns false when there are no image entries; otherwise it keeps the callback and
 * starts a coroutine. One frame later the photo bundle is fetched and each entry adds its main
 * photo and up to two face images. Both bundles are then unloaded and the callback receives
 * current_list. MissionInfoImages is the per-image record handed to that callback.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using TPP.MB;

//!　ミッション情報用イメージ保持クラス　

[Serializable]
public class MissionInfoImages
{
	public enum ImageKind
	{
		kMain       = 0,
		kFaceImage  = 1,
		kMBStaff    = 2,
	}

	public bool land_scape_ = false;

	public bool        new_flag_     = false;
	public bool        already_flag_ = false;
	public ImageKind   kind_         = ImageKind.kMain;
	
	public Texture2D   main_image_texture_;
	public string      texture_text_;

	/// <summary>
	/// Only drops the texture reference; the record itself stays usable.
	/// </summary>
	public void Delete()
	{
		main_image_texture_ = null;
	}
}

//!　ミッション画像ローダー

public class MissionInfoImageLoader : MonoBehaviour
{
	//! ダミー用テクスチャ
	[SerializeField]
	Texture2D dummy_texture_;
	//! コンパニオンマネージャー参照
	CompanionManager                       manager_;
	//! アセットバンドルローダー参照
	CommonAssetBundleLoadManager           asset_loader_;
	//! 現在保持しているイメージリスト
	[SerializeField]
	List<MissionInfoImages>                current_list = new List<MissionInfoImages>();
	//! コールバック用アクション、処理終了後に返します。
	Action<List<MissionInfoImages>>        retun_action_;

	//! 初期化
	public void Init(CompanionManager manager)
	{
		manager_ = manager;
		asset_loader_ = Common.Instance().GetManager<CommonAssetBundleLoadManager>();
	}

	//! ミッションが保持している画像取ります。取れない場合は、false
	public bool MissionImageRequeast(Action<List<MissionInfoImages>> retun_action)
	{
		// The old list is emptied first, so a false return leaves nothing held.
		MissionImageAllDelete();
		if (manager_.GetMissionImageInfoList.Count <= 0)
		{
			return false;
		}
		retun_action_ = retun_action;	
		StartCoroutine(CoroutineAssetBundleDownLoad("photo_image"));
		return true;
	}

	//! 保持しているテクスチャー削除
	public void MissionImageAllDelete()
	{
		foreach (var image in current_list)
		{
			image.Delete();
		}
		current_list.Clear();
	}

	public IEnumerator CoroutineAssetBundleDownLoad(string asset_name)
	{
		// Waits one frame before fetching the bundle, so the callback never runs inside
		// MissionImageRequeast.
		yield return 0;
		AseetBudleReply(asset_loader_.GetAssetBundle(asset_name));
	}

	void AseetBudleReply(AssetBundle ab)
	{
		if (ab == null)
		{
			// Without the photo bundle the callback gets the empty list.
			retun_action_(current_list);
			return;
		}

		bool title = false;
		// Location 40 adds a 40_ segment to every photo asset name.
		if (manager_.GetMissionInfo.location_ == 40)
		{
			title = true;
		}

		Texture2D tex, faceTex;
		// staff画像に対応する処理
		AssetBundle staffAB = null;
		foreach (var info in manager_.GetMissionImageInfoList)
		{
			string asset_root = "mb_photo_";
			// Bits 4 and 8 of flag_ are copied onto every record this entry produces.
			bool is_new     = (info.flag_     &  4)     != 0  ? true : false;
			bool is_already = (info.flag_     &  8)     != 0  ? true : false;
			if (title)
			{
				asset_root += "40_";
			}

			int id = manager_.GetMissionImageId;
			// Ids from 11000 to 11999 load the photos stored under id minus 1000.
			if (id >= 11000 && id < 12000) { id -= 1000; } //!　これは特例ここにしか置いてはいけません。 

			// With location 40, image id 11005 and entry id 7, the asset name is
			// mb_photo_40_10005_007.
			asset_root = asset_root + id + "_" + info.id_.ToString("D3");
			tex = ab.Load(asset_root) as Texture2D;
			ImageInfoAdd(MissionInfoImages.ImageKind.kMain, tex, info.txt0_,   is_new, is_already);
			//!　左下
			if ((info.flag_ & (int)MissionImageInfo.MissionImageKind.kStaff0) != 0)
			{
				faceTex    = null;
				MissionInfoImages.ImageKind kind = MissionInfoImages.ImageKind.kFaceImage;
				if ((info.flag_ & (int)MissionImageInfo.MissionImageKind.kStaff0Mb) != 0)
				{
					kind = MissionInfoImages.ImageKind.kMBStaff;
					staffAB = asset_loader_.GetAssetBundle(SavedAssetbundle.staff_image);
					faceTex    = staffAB.Load(StaffController.GetStaffIdToFaceFileName((StaffId)info.stf1_), typeof(Texture2D)) as Texture2D;

				}
				else
				{
					kind = MissionInfoImages.ImageKind.kFaceImage;
					// Non-staff faces come from the photo bundle under the main asset name plus
					// _1, or plus _2 for the second slot.
					faceTex    = ab.Load(asset_root + "_1") as Texture2D;
				}
				ImageInfoAdd(kind, faceTex, info.txt1_, is_new, is_already);

			}
			//!　右上
			if ((info.flag_ & (int)MissionImageInfo.MissionImageKind.kStaff1) != 0)
			{
				MissionInfoImages.ImageKind kind = MissionInfoImages.ImageKind.kFaceImage;
				faceTex = null;
				if ((info.flag_ & (int)MissionImageInfo.MissionImageKind.kStaff1Mb) != 0)
				{
					kind = MissionInfoImages.ImageKind.kMBStaff;
					// Reuses a staff bundle already fetched in this reply when there is one.
					if (staffAB == null)
					{
						staffAB = asset_loader_.GetAssetBundle(SavedAssetbundle.staff_image);
					}

					faceTex    = staffAB.Load(StaffController.GetStaffIdToFaceFileName((StaffId)info.stf2_), typeof(Texture2D)) as Texture2D;
				}
				else
				{
					kind = MissionInfoImages.ImageKind.kFaceImage;
					faceTex    = ab.Load(asset_root + "_2") as Texture2D;
				}
				// The second face carries no caption.
				ImageInfoAdd(kind, faceTex, null,           is_new, is_already);
			}
		}

		// The staff bundle is unloaded once after the loop, then the photo bundle.
		if (staffAB != null)
		{
			AssetBundleListManager.UnLoadEx(staffAB);
		}

		AssetBundleListManager.UnLoadEx(ab);
		// Each entry has contributed its main photo, then its lower-left face, then its
		// upper-right face, in that order.
		retun_action_(current_list);
	}

	void ImageInfoAdd(MissionInfoImages.ImageKind kind, Texture2D tex, string text, bool new_flag_, bool already_flag_)
	{
		MissionInfoImages info = new MissionInfoImages();
		info.kind_ = kind;
		info.main_image_texture_ = tex;
		info.texture_text_ = text;
		info.new_flag_ = new_flag_;
		info.already_flag_ = already_flag_;
		current_list.Add(info);
	}
}
