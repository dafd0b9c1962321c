/*
 * Runs the scrolling staff detail view. Open loads the staff image bundle and, once the window
 * animation ends, Refresh builds up to five reusable item views for the visible staff list. Scroll
 * callbacks move views that leave the visible band to neighbouring data indices, load faces for
 * the views in view and fade each view by its distance from the scroll offset. Close unloads the
 * bundle and destroys the views, then deactivates the object after the close animation. The open,
 * opening and closing flags block overlapping transitions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using TPP.MB.Unity;
using TPP.MB;
/// <summary>
/// 詳細画面, Controlマネージャー
/// </summary>

public class DetailsWindow : StaffManageBehaviour
{
	/// <summary>
	/// At most this many views exist; they are reused while scrolling, each placed one interval
	/// below the previous.
	/// </summary>
	const int ItemLimit = 5;
	const float ItemHeightInterval = 25;

	[SerializeField]
	private TabManage TabManage_;
	[SerializeField]
	private NewStaffList NewStaffList_;
	[SerializeField]
	private float FaceAlphaMax = 255;
	[SerializeField]
	private float FaceAlphaMin = 192;
	[SerializeField]
	private DetailsItem ItemPrefab;									//生成する要素(gameObjectプレファブ)
	[SerializeField]
	private Transform ItemContainer;								//生成した要素を格納するコンテナ	
	[SerializeField]
	private SubWindow Window;
	[SerializeField]
	private DetailFaceScroll ScrollArea;
	[SerializeField]
	private HelpTextObject HelpText;

	/// <summary>
	/// -1 means nothing is selected, so the first non-forced Select with a valid index passes the
	/// change check.
	/// </summary>
	private int current_index = -1;
	private Section last_sction = Section.SECTION_INVALID;
	private List<DetailsItem> ItemList = new List<DetailsItem>();
	private int DataCount;
	private CommonAssetBundleLoadManager Loader_;
	private AssetBundle StaffAsset_;


	public bool is_open { get{return is_open_;} }
	private bool is_open_, opening_;
	private bool is_close_, closing_;

	/// <summary>
	/// 詳細画面を開く際に呼び出す。
	/// </summary>
	public void Open()
	{
		// Ignored while already open or while either transition is running.
		if (is_open_ || opening_ || closing_) return;

		transform.localPosition = Vector3.zero;
		opening_ = true;
		is_close_ = false;

		StaffAsset_ = Loader_.GetAssetBundle(SavedAssetbundle.staff_image);
		HelpText.SetDesc(HelpTextObject.DescType.STAFF_STATUS);

		gameObject.SetActive(true);
		Window.Open();

		StartCoroutine(OpenCoroutine());
		StopCoroutine(CloseCoroutine());
	}

	private IEnumerator OpenCoroutine()
	{
		//遷移アニメーションの終了待ち
		while (Window.is_opening) yield return 0;

		// Items are built only after the window animation finishes.
		Refresh();

		is_open_ = true;
		opening_ = false;
	}

	// 閉じる遷移
	public void Close()
	{
		if (is_close_ || opening_ || closing_) return;
		// Unity cannot start a coroutine on an inactive object, so an inactive window returns
		// here.
		if (!gameObject.activeSelf) return;
	
		is_open_ = false;
		closing_ = true;

		// The bundle loaded in Open is released and every view destroyed before the close
		// animation starts.
		AssetBundleListManager.UnLoadEx (StaffAsset_);
		StaffAsset_ = null;
		HelpText.SetDesc(HelpTextObject.DescType.DEFAULT);

		ClearItemList();

		Window.Close();

		StartCoroutine(CloseCoroutine());
		StopCoroutine(OpenCoroutine());
	}

	private IEnumerator CloseCoroutine()
	{
		//遷移アニメーションの終了待ち
		while (Window.is_closing) yield return 0;

		is_close_ = true;
		closing_ = false;
		
		gameObject.SetActive(false);
	}

	/// <summary>
	/// スタッフの選択
	/// </summary>		
	public void Select(int select)
	{
		Select(select, false);	
	}
	private void Select(int select, bool force)
	{
		// Without force, only an in-range index that differs from the current one is applied;
		// Refresh forces it so the view is rebound even when the index is unchanged.
		if (force || (select >= 0 && select < DataCount && current_index != select)) {
			current_index = select;

			List<StaffData> list = GetStaffDataList();
			TPP.MB.StaffIndex staff_index = list[current_index].staff_index;
			// Recycles views around the new index and loads faces for views in the visible band;
			// the view is found by modulo, e.g. with 5 views data index 7 uses view 2.
			int item_index = ClacItemPosAndIndex(current_index, true, true);
			ItemList[item_index].Setup(StaffData.Get(staff_index));
			// Jumps straight to the row offset; SelectItSmooth instead animates with SmoothAdjust
			// and neither moves views nor loads faces.
			ScrollArea.SetPositionY(ItemHeightInterval * select);
		}
	}
	public void SelectItSmooth(int select)
	{
		SelectItSmooth(select, false);	
	}
	private void SelectItSmooth(int select, bool force)
	{
		if (force || (select >= 0 && select < DataCount && current_index != select)) {
			current_index = select;

			List<StaffData> list = GetStaffDataList();
			TPP.MB.StaffIndex staff_index = list[current_index].staff_index;
			int item_index = ClacItemPosAndIndex(current_index, false, false);
			ItemList[item_index].Setup(StaffData.Get(staff_index));
			ScrollArea.SmoothAdjust(ItemHeightInterval * select);
		}
	}

	public void ClearDetail()
	{
		// Only the first view's details are cleared, but every view drops its face image.
		if (ItemList.Count > 0) {
			ItemList[0].Clear();
		}
		foreach(DetailsItem item in ItemList) {
			item.UnloadFace();
		}
	}

	/// <summary>
	/// 詳細画面の再描画
	/// setupはinit内で実行
	/// </summary>		
	public void Refresh()
	{
		ClearItemList();		

		//リフレッシュによりスタッフ総数が変化したかどうか
		Section tab_section = TabManage_.GetTabSection();
		// A tab switch or a change in the visible staff count resets the selection to row 0;
		// otherwise the row nearest the container's y offset is kept.
		bool tabChanged = last_sction != tab_section;		
		last_sction = tab_section;

		List<StaffData> data_list = GetStaffDataList();
		bool count_changed = DataCount != data_list.Count;
		DataCount = data_list.Count;

		for (int i = 0; i < Mathf.Min(DataCount, ItemLimit); ++i)
		{
			CreateItem(data_list[i].staff_index);
		}

		// For example a container y of 62 gives 62 / 25 = 2.48, rounded to row 2.
		current_index = Mathf.RoundToInt(ItemContainer.localPosition.y / ItemHeightInterval);
		current_index = tabChanged ? 0 : current_index;
		current_index = count_changed ? 0 : current_index;
		Select(current_index, true);
		SetAlpha(ItemContainer.transform.localPosition.y);

		ScrollArea.Setup(DataCount, ItemHeightInterval);
	}

	/// <summary>
	/// 要素を作って初期化まで行う
	/// </summary>		
	private void CreateItem(TPP.MB.StaffIndex index)
	{
		//新しいgameObjectを作る
		DetailsItem item = Instantiate(ItemPrefab) as DetailsItem; //(gameObject型を返す。as DetailsItemでDetailsItemコンポーネントを返すようにマッピング)
		GameObject item_objecct = item.gameObject;											//DetailsItemコンポーネントを返されているので再度gameObject型に
		item_objecct.name = string.Format("{0}[{1}]", ItemPrefab.name, ItemList.Count);	//名前を指定
		
		//いろいろな移動
		item_objecct.transform.parent = ItemContainer;
		// View n sits at y = -25n, so row n is centred when the container y is 25n.
		item_objecct.transform.localPosition = Vector3.up * ItemList.Count * -ItemHeightInterval;
		item_objecct.transform.localRotation = Quaternion.identity;
		item_objecct.transform.localScale = Vector3.one;

		//アイテムコンポーネントの初期化
		item.Init(StaffData.Get(index));
		item.data_index = ItemList.Count;
		//リストに追加
		ItemList.Add(item);
	}


	/// <summary>
	/// 要素の位置を変える
	/// </summary>		
	private int ClacItemPosAndIndex(int data_index, bool clac_pos, bool load_face)
	{
		// Views are split into three bands around the container offset; the visible band spans
		// half the view count times the interval either side, so ±50 with 5 views.
		int half = Mathf.FloorToInt(ItemList.Count/2f);
		float clac_range = ItemHeightInterval * half;
		float pos_y = ItemContainer.localPosition.y;
		List<DetailsItem> lower = new List<DetailsItem>();
		List<DetailsItem> upper = new List<DetailsItem>();
		List<DetailsItem> raw = new List<DetailsItem>();
		foreach(DetailsItem item in ItemList) {
			float item_y = item.transform.localPosition.y;
			if (pos_y + item_y < -clac_range) {
				lower.Add(item);
			} else if (pos_y + item_y > clac_range) {
				upper.Add(item);
			} else {
				raw.Add(item);
			}
		}

		if (clac_pos) {
			int [] data_indexs = ItemList.ConvertAll(item => { return item.data_index; }).ToArray();
			int lower_index = Mathf.Min(data_indexs);
			int upper_index = Mathf.Max(data_indexs);
			List<StaffData> data_list = GetStaffDataList();

			// Sorted by ascending y, the y gap scaled by 100 so sub-unit differences still order;
			// each view here takes the next index below the current lowest.
			lower.Sort((DetailsItem a, DetailsItem b) => { return (int)((a.transform.localPosition.y - b.transform.localPosition.y)*100); });
			foreach(DetailsItem item in lower) {
				// Stops at index 0, so the remaining views keep their place and data.
				if (--lower_index < 0) break;

				item.data_index = lower_index;
				item.Setup(StaffData.Get(data_list[lower_index].staff_index));
				// A moved view drops its face; only views in the visible band load one below.
				item.UnloadFace();
				item.transform.localPosition = Vector3.up * item.data_index * -ItemHeightInterval;
			}

			upper.Sort((DetailsItem a, DetailsItem b) => { return (int)((b.transform.localPosition.y - a.transform.localPosition.y)*100); });
			foreach(DetailsItem item in upper) {
				// Stops past the last visible staff member, so views beyond the end of the list
				// stay where they are.
				if (++upper_index >= DataCount) break;

				item.data_index = upper_index;
				item.Setup(StaffData.Get(data_list[upper_index].staff_index));
				item.UnloadFace();
				item.transform.localPosition = Vector3.up * item.data_index * -ItemHeightInterval;
			}
		}

		if (load_face) {
			foreach(DetailsItem item in raw) {
				item.LoadFace(StaffAsset_);
			}
		}

		int item_index = data_index % ItemList.Count;
		return item_index;
	}

	/// <summary>
	/// 要素を全て削除
	/// </summary>		
	private void ClearItemList()
	{
		// Faces are unloaded before the objects are destroyed.
		ClearDetail();
		foreach(DetailsItem item in ItemList)
		{
			Destroy(item.gameObject);
		}
		ItemList.Clear();
	}

	/// <summary>
	/// 要素の透明度を変える
	/// </summary>		
	private void SetAlpha(float pos_y)
	{
		// The alpha fields are on a 0 to 255 scale. A view fades linearly from the maximum when
		// centred to the minimum at one interval or more away; with 255 and 192, a view 12.5 units
		// off gets 0.247 * 0.5 + 0.753 ≈ 0.876.
		float face_alpha_min = FaceAlphaMin/255;
		float face_alpha_max = FaceAlphaMax/255;
		float alpha_range = face_alpha_max - face_alpha_min;
		for (int i = 0; i < ItemList.Count; ++i)
		{
			// Negated so it compares with the container's positive scroll offset.
			float item_y = ItemList[i].transform.localPosition.y * -1;
			float alpha = face_alpha_min;
			float range = Mathf.Abs(pos_y - item_y);
			if (range < ItemHeightInterval) {
				float interpolate = 1.0f - range / ItemHeightInterval;
				alpha = alpha_range * interpolate + face_alpha_min;
			}
			ItemList[i].SetAlpha(alpha);
		}
	}

	/// <summary>
	/// 表示スタッフ一覧を取得
	/// </summary>		
	private List<StaffData> GetStaffDataList()
	{
		List<StaffData> list = StaffData.GetList();
		// Only staff with checkbox_visible set appear in the view.
		list = list.FindAll(d => d.checkbox_visible);

		return list;
	}

	/// <summary>
	/// 表示順
	/// </summary>		
	private int StaffDataListComparison(StaffData a, StaffData b)
	{
		return (ushort)a.staff_index - (ushort)b.staff_index;
	}

	//イベント
	private void OnScrolling(float value)
	{
		// The computed row only affects the returned view index, which is discarded here;
		// repositioning depends on the container offset.
		ClacItemPosAndIndex(Mathf.RoundToInt(value / ItemHeightInterval), true, true);
		SetAlpha(value);
	}

	private void OnEndScroll()
	{
		int select = Mathf.RoundToInt(ItemContainer.localPosition.y / ItemHeightInterval);
		// Snaps to the nearest row when scrolling stops; force is set only for an in-range row, so
		// that row is rebound even if already current.
		SelectItSmooth(select, select >= 0 && select < DataCount);
	}

	#region ManageBehaviourを継承したクラスの処理
	//ManageBehaviourを継承したクラスで使用。親クラスのメソッドを上書きして処理を可能にする
	protected override void ProsessOnStart()
	{
        // Resets selection, fetches the loader Open needs, empties the views, hooks the scroll
        // callbacks and hides the prefab template so only the instances show.
        current_index = -1;
        Loader_ = Common.Instance().GetManager<CommonAssetBundleLoadManager>();
        ItemList = new List<DetailsItem>();
        ClearItemList();
		ScrollArea.on_end_scroll = OnEndScroll;
		ScrollArea.on_scrolling = OnScrolling;
		ItemPrefab.gameObject.SetActive(false);
   }
	#endregion
}
