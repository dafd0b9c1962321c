/*
 * Shows a scrollable list that enlarges on tap and shrinks back once an item is picked or the
 * player touches outside it. Init sizes the touch area, creates one item per data row, or a
 * recycled window of rows in light mode, and sets up the scroll length, mask, bar and bone
 * manager. Open and Close play sounds, pause input, and run the list animation. Its callbacks
 * scale the list, and on completion they switch touch, mask collision and sorting layer. In light
 * mode OnScrollItem moves items that leave the view to the other end and loads the matching data
 * rows. Start must cache the transforms, collider and camera before Init runs.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// リスト展開
/// </summary>
public class NewBaseList<T1, T2, T3> : MonoBehaviour 
	where T1 : NewBaseList<T1, T2, T3>
	where T2 : NewBaseListItem<T2, T3>
	where T3 : new()
{
	// パラメータ -------------------------------------------------

	[SerializeField]
	private int _DrawCount = 1;

	[SerializeField]
	private tk2dUIScrollableArea _ScrollArea = null;

	[SerializeField]
	private T2 _ItemPrefab = null;

	[SerializeField]
	private Vector2 _ItemSize = Vector3.one;


	[SerializeField]
	private ChangeSortingLayer _ChangeLayer = null;


	[SerializeField]
	private float _Scale = 2.0f;

	[SerializeField]
	private Vector3 _TargetPos = Vector3.zero;

	[SerializeField]
	private Vector3 _TargetPosRatio = Vector3.zero;


	[SerializeField]
	private string _DefaultLayerName = "Default";

	[SerializeField]
	private string _ScaleLayerName = "ExList";


	[SerializeField]
	private bool _IsMulti = false;

	[SerializeField]
	protected BoneListManager _BoneManager = null;

	[SerializeField]
	private int _LimitCount = 2;

	[SerializeField]
	private NewListMask _ListMask = null;

	[SerializeField]
	private NewListColumn _Column = null;

	[SerializeField]
	private NewListBar _ListBar = null;


	[SerializeField]
	private ExListAnimation _ListAnim = null;


	[SerializeField]
	private bool _IsLight = false;

	// メンバー変数 -----------------------------------------------

	private InputPauseService input_pause_ = null;

	private BoxCollider area_col_ = null;

	private Transform list_transform_ = null;

	private Transform content_trans_ = null;

	private T2 last_select_ = null;

	private Camera camera_ = null;


	private bool is_expaned_ = false;

	private bool is_play_ = false;


	protected List<T2> item_list_ = new List<T2>();

	// データリスト
	protected List<T3> data_list_ = new List<T3>();

	// プロパティ -------------------------------------------------

	public T2 last_select
	{
		get { return last_select_; }
	}


	/// <summary>
	/// 更新
	/// </summary>
	public virtual void Init(List<T3> data_list)
	{
		// Clear runs before the new data is stored, so an override still sees the previous list.
		Clear();

		data_list_ = data_list;

		// Must run before the scroll area and mask read area_col_.size below.
		InitAreaCol();

		// 初期化
		Vector3 trans_pos = content_trans_.localPosition;
		// The content is shifted right by half an item so items centred on x = 0 start at the
		// area's left edge, matching the collider centre set in InitAreaCol.
		trans_pos.x = _ItemSize.x / 2.0f;
		content_trans_.localPosition = trans_pos;
		_ScrollArea.Value = 0.0f;

		// アイテムの生成
		CreateItem(data_list);

		// スクロールエリアの設定
		_ScrollArea.VisibleAreaLength = area_col_.size.y;
		// In light mode only a window of items exists, so the scroll length is taken from the data
		// count to keep the full list scrollable.
		int data_count = _IsLight == false ? item_list_.Count : Mathf.Max(data_list_.Count, item_list_.Count);
		_ScrollArea.ContentLength = _ItemSize.y * data_count;

		// マスクの設定
		_ListMask.Init(area_col_.size);

		// スクロールバーの設定
		if (null != _ListBar)
		{
			_ListBar.Init(area_col_.size, _ScrollArea.ContentLength);
		}

		// ボーンリストマネージャーの設定
		if (null != _BoneManager)
		{
			_BoneManager.Setup(
				_ScrollArea.VisibleAreaLength - _ItemSize.y, 
				_IsLight,
				data_list_.Count,
				_DrawCount,
				_LimitCount,
				_ItemSize.y);
		}
	}

	/// <summary>
	/// クリア
	/// </summary>
	public virtual void Clear()
	{

	}

	/// <summary>
	/// 選択済みの要素
	/// </summary>
	public List<T2> GetSelectItem()
	{
		// Collects every item whose IsSelect() returns true; the list is empty when nothing is
		// selected.
		return item_list_.FindAll(_s =>
		{
			bool is_enable = true;
			return is_enable == _s.IsSelect();
		});
	}

	/// <summary>
	/// リストの要素を操作できるか
	/// </summary>
	public void TouchList(bool i_enable)
	{
		foreach (var item in item_list_)
		{
			item.TouchEnable(i_enable);
		}
	}

	/// <summary>
	/// エリアを操作できるか
	/// </summary>
	/// <param name="i_enable"></param>
	public void TouchArea(bool i_enable)
	{
		area_col_.enabled = i_enable;
	}

	// イベント関数 -----------------------------------------------
	
	/// <summary>
	/// 選択イベント
	/// </summary>
	protected virtual void Select(T2 list_item)
	{
		// Multi-select toggles the touched item and keeps the list open; single select clears the
		// previous choice and closes an expanded list.
		if (_IsMulti)
		{
			var select_data_list = GetSelectItem();
			if (select_data_list.Contains(list_item))
			{
				last_select_ = list_item;
				last_select_.Select(false);
			}
			else
			{
				last_select_ = list_item;
				last_select_.Select(true);
			}
		}
		else
		{
			if (null != last_select_)
			{
				last_select_.Select(false);
			}

			last_select_ = list_item;
			last_select_.Select(true);

			if (is_expaned_)
			{
				Close();
			}
		}
	}

	/// <summary>
	/// リスト展開
	/// </summary>
	protected virtual void Open()
	{
		// SE再生
		Common.Instance().GetManager<SoundEffectService>().Play(SoundEffect.OPEN);

		// is_play_ blocks the tap and outside-touch handlers until the animation completion
		// callback clears it.
		is_play_ = true;

		is_expaned_ = true;

		// 入力制限
		input_pause_.InputPause(true, InputPauseService.GesturePause.All);

		// The layer is switched before the animation so the enlarged list draws on the expanded
		// layer while it grows.
		ChangeSortingLayer(_ScaleLayerName);

		// ScaleUp is handed to the animation together with the completion callback; when each runs
		// depends on ExListAnimation.
		_ListAnim.Open(ScaleUp, OnCompleteOpen);
	}

	/// <summary>
	/// リスト圧縮
	/// </summary>
	void Close()
	{
		// SE再生
		Common.Instance().GetManager<SoundEffectService>().Play(SoundEffect.CLOSE);

		is_play_ = true;

		is_expaned_ = false;

		// 入力制限
		input_pause_.InputPause(true, InputPauseService.GesturePause.All);

		// Close leaves the sorting layer unchanged here; OnCompleteClose restores the default
		// layer once the animation ends.
		_ListAnim.Close(ScaleDown, OnCompleteClose);
	}

	/// <summary>
	/// エリアのコリジョン初期化
	/// </summary>
	void InitAreaCol()
	{
		Vector3 size = area_col_.size;
		size.x = _ItemSize.x;
		// Example: items 2 by 0.5 with 4 drawn give a 2 by 2 box centred at (1, -1), so it hangs
		// down and right from the content origin.
		size.y = _ItemSize.y * _DrawCount;

		area_col_.size = size;

		Vector3 center = area_col_.center;
		center.x = size.x / 2.0f;
		center.y = -size.y / 2.0f;

		area_col_.center = center;
	}

	/// <summary>
	/// 表示される要素を生成する
	/// </summary>
	void CreateItem(List<T3> data_list)
	{
		item_list_.Clear();

		if (_IsLight)
		{
			// Light mode creates at most _DrawCount + _LimitCount items, which are then reused
			// while scrolling.
			for (int i = 0; i < data_list.Count && i < _DrawCount + _LimitCount; i++)
			{
				var d = data_list[i];
				AddItem(d, i, true);
			}
		}
		else
		{
			for (int i = 0; i < data_list.Count; i++)
			{
				var d = data_list[i];
				AddItem(d, i, true);
			}
		}

		// データ足りない分は非表示
		for (int i = data_list.Count; i < _DrawCount; i++)
		{
			// When there are fewer rows than _DrawCount, blank items fill the visible rows; they
			// get no index or select callback and stay untouchable.
			var data = new T3();
			AddItem(data, i, false);
		}
	}

	/// <summary>
	/// 要素を追加
	/// </summary>
	void AddItem(T3 data, int index, bool i_enable)
	{
		// アイテム
		var item = Instantiate(_ItemPrefab) as T2;

		item_list_.Add(item);

		if (i_enable)
		{
			item.index = index;
			item.SetData(data, i_enable);

			item.SetOnSelect(Select);
		}
		else
		{
			item.SetData(new T3(), i_enable);
		}

		// Items start untouchable; OnCompleteOpen enables them once the list is expanded.
		item.TouchEnable(false);

		// The four-digit suffix makes names like Item0007, which sort in list order in the
		// hierarchy.
		item.gameObject.name = _ItemPrefab.name + index.ToString("D4");

		// 位置決定
		Vector3 pos = Vector3.zero;
		// Items are centred in their row and go downward: with height 0.5, index 2 sits at y =
		// -1.25.
		pos.y = -index * _ItemSize.y - _ItemSize.y / 2.0f;

		Transform item_trans = item.transform;
		item_trans.parent = content_trans_;
		item_trans.localPosition = pos;
		item_trans.localRotation = Quaternion.identity;
		item_trans.localScale = Vector3.one;

		if (null != _BoneManager)
		{
			// The bone manager gets the same local position and index for every item, blanks
			// included.
			_BoneManager.Add(pos, index);
		}
	}

	/// <summary>
	/// ソート順を変える
	/// </summary>
	private void ChangeSortingLayer(string layer_name)
	{
		// ソート順の設定
		_ChangeLayer.SetSortingLayer(layer_name);

		foreach (var item in item_list_)
		{
			item.ChangeSortingLayer(layer_name);
		}

		// マスク
		_ListMask.ChangeSortingLayer(layer_name);

		if (null != _BoneManager)
		{
			_BoneManager.ChangeSortingLayer(layer_name);
		}

		if (null != _Column)
		{
			_Column.ChangeSortingLayer(layer_name);
		}

		if (null != _ListBar)
		{
			// スクロールバー
			_ListBar.ChangeSortingLayer(layer_name);
		}
	}

	/// <summary>
	/// スクロールエリアをクリック
	/// </summary>
	void OnClickScrollArea()
	{
		// 処理禁止
		if (is_expaned_ || is_play_ || _ScrollArea.is_scroll)
		{
			// Taps are ignored while the list is open, animating or being scrolled, so a drag does
			// not open it.
			return;
		}

		Open();
	}

	/// <summary>
	/// スクロールエリアをダウンし、
	/// スクロールエリア外をダウン
	/// </summary>
	void DownScrollAreaOutOfRange(Vector3 touch_pos)
	{
		// 処理禁止
		if (false == is_expaned_ || is_play_ || _ScrollArea.is_scroll)
		{
			return;
		}

		// Closing is skipped while the list is collapsed, animating or scrolling; otherwise a
		// touch whose ray misses the area collider, or hits nothing, closes the list.
		Ray ray = camera_.ScreenPointToRay(touch_pos);

		// マウスのタッチポイントからレイが飛ぶ方向にあるオブジェクトの中で
		// あたったものすべて
		RaycastHit[] hits = Physics.RaycastAll(ray);

		if (null != hits && 0 < hits.Length)
		{
			if (-1 == System.Array.FindIndex(
				hits, _s => _s.collider == area_col_))
			{
				Close();
			}
		}
		else
		{
			Close();
		}
	}

	/// <summary>
	/// フェード時
	/// </summary>
	/// <param name="value"></param>
	void OnUpdateFade(float value)
	{
		foreach (var item in item_list_)
		{
			item.OnUpdateAlpha(value);
		}

		if (null != _Column)
		{
			_Column.OnUpdateAlpha(value);
		}

		if (null != _ListBar)
		{
			_ListBar.OnUpdateAlpha(value);
		}
	}

	/// <summary>
	/// 展開
	/// </summary>
	void ScaleUp()
	{
		Vector3 list_scale = list_transform_.localScale;
		list_scale.y = _Scale;

		list_transform_.localScale = list_scale;
		// RatioObject.AspectCheck chooses which of the two serialized target positions the
		// enlarged list moves to.
		list_transform_.localPosition = RatioObject.AspectCheck() ? _TargetPosRatio : _TargetPos;

		foreach (var item in item_list_)
		{
			// Only the list's y scale is changed; items and the column get the same factor through
			// their SetScale.
			item.SetScale(_Scale);
		}

		if (null != _Column)
		{
			_Column.SetScale(_Scale);
		}
	}

	/// <summary>
	/// 圧縮
	/// </summary>
	void ScaleDown()
	{
		Vector3 list_scale = list_transform_.localScale;
		list_scale.y = 1.0f;

		list_transform_.localScale = list_scale;
		// Collapsing always returns the list to its local origin, whatever position it was
		// expanded to.
		list_transform_.localPosition = Vector3.zero;

		foreach (var item in item_list_)
		{
			item.SetScale(1.0f);
		}

		if (null != _Column)
		{
			_Column.SetScale(1.0f);
		}
	}

	/// <summary>
	/// 展開完了時
	/// </summary>
	protected virtual void OnCompleteOpen()
	{
		TouchList(true);

		// マスクの有効化
		_ListMask.CollisionEnable(true);

		// While expanded, input is routed to the ExList layer and the basic gesture pause is
		// lifted so the items can be touched.
		input_pause_.InputLayerSet("ExList");

		// 入力制限
		InputPauseService.GesturePause pause = InputPauseService.GesturePause.BASIC;
		input_pause_.SetGesturePause(pause, false);

		is_play_ = false;
	}

	/// <summary>
	/// 圧縮完了時
	/// </summary>
	protected virtual void OnCompleteClose()
	{
		// Touch and mask collision are turned off before input is released, so nothing reacts to
		// the collapsed list.
		TouchList(false);

		// マスクの無効化
		_ListMask.CollisionEnable(false);

		// ソート順の設定
		ChangeSortingLayer(_DefaultLayerName);

		// 入力制限解除
		input_pause_.InputPause(false, InputPauseService.GesturePause.All);

		is_play_ = false;
	}


	/// <summary>
	/// スクロール時
	/// </summary>
	void OnScroll(tk2dUIScrollableArea area)
	{
		if (null != _BoneManager)
		{
			_BoneManager.OnScroll(content_trans_.localPosition);
		}

		// Only light mode recycles items; otherwise every row already has its own item.
		if (false == _IsLight)
		{
			return;
		}

		OnScrollItem(content_trans_.localPosition);
	}

	/// <summary>
	/// アイテムのスクロール
	/// </summary>
	void OnScrollItem(Vector3 scroll_pos)
	{
		// HALF_HEIGHT is negative, so index k lies at y = HALF_HEIGHT - height*k, which matches
		// the positions set in AddItem.
		float HALF_HEIGHT = _ItemSize.y / 2.0f * -1;
		float top_y = -scroll_pos.y + HALF_HEIGHT;

		int center_count = Mathf.FloorToInt(_LimitCount / 2f);
		// Example: height 1 and _LimitCount 2 give center_count 1 and spawn_length 1.5, so an item
		// is recycled once it is more than 1.5 beyond the visible edge.
		float spawn_length = _ItemSize.y * center_count - HALF_HEIGHT;

		// The current index range of the pooled items; recycled items extend it at either end.
		int[] index_arr = item_list_.ConvertAll(a => a.index).ToArray();
		int min_index = Mathf.Min(index_arr);
		int max_index = Mathf.Max(index_arr);

		List<T2> down_list = new List<T2>();
		List<T2> up_list = new List<T2>();

		// リージョン外にアイテムが出た場合
		// 数値が変わるだけで
		// 要素は使いまわされる
		foreach (var item in item_list_)
		{
			float item_y = item.transform.localPosition.y;
			// Items more than spawn_length above the top row move to the end of the list; items
			// more than spawn_length below the last visible row move to the front.
			if (top_y - item_y < -spawn_length)
			{
				down_list.Add(item);
			}
			else if (top_y - (_ItemSize.y * _DrawCount) - item_y > spawn_length)
			{
				up_list.Add(item);
			}
		}

		// 降りてきたアイテムを↑に上げる
		down_list.Sort((a, b) =>
		{
			// Sorted with the highest first, so the topmost item takes the next index after
			// max_index.
			return (int)((b.transform.localPosition.y - a.transform.localPosition.y) * 100.0f);
		});

		foreach (var item in down_list)
		{
			max_index++;
			// At the end of the data the loop stops, and the remaining items stay where they are.
			if (max_index >= data_list_.Count)
			{
				break;
			}

			item.index = max_index;
			// is_exist is passed through, so a recycled item keeps its existing touchable state.
			item.SetData(data_list_[item.index], item.is_exist);

			Vector3 pos = item.transform.localPosition;
			pos.y = HALF_HEIGHT - _ItemSize.y * item.index;
			item.transform.localPosition = pos;
		}

		// 上がってきたアイテムを↓に下げる
		up_list.Sort((a, b) =>
		{
			// Sorted with the lowest first, so the bottom item takes the index just before
			// min_index.
			return (int)((a.transform.localPosition.y - b.transform.localPosition.y) * 100.0f);
		});

		foreach (var item in up_list)
		{
			min_index--;
			if (min_index < 0)
			{
				break;
			}

			item.index = min_index;
			item.SetData(data_list_[item.index], item.is_exist);

			Vector3 pos = item.transform.localPosition;
			pos.y = HALF_HEIGHT - _ItemSize.y * item.index;
			item.transform.localPosition = pos;
		}
	}

	/// <summary>
	/// 押したとき
	/// </summary>
	void OnTouch(Touch touch)
	{
		DownScrollAreaOutOfRange(touch.position);
	}


	/// <summary>
	/// 開始処理
	/// </summary>
	protected virtual void Start()
	{
		// 初期化 -----------------------

		input_pause_ = Common.Instance().GetManager<CommonUIManager>().InputPauseService;

		// These cached references are used by Init, the scale callbacks and the raycast, so Start
		// must run before any of them.
		list_transform_ = _ScrollArea.transform;
		content_trans_ = _ScrollArea.contentContainer.transform;
		area_col_ = _ScrollArea.backgroundUIItem.GetComponent<Collider>() as BoxCollider;

		camera_ = Camera.main;

		// ---------------------------------

		_ListAnim.Setup(OnUpdateFade);
	}


	/// <summary>
	/// 有効化したとき
	/// </summary>
	void OnEnable()
	{
		// スクロールイベント登録
		_ScrollArea.backgroundUIItem.OnClick += OnClickScrollArea;
		// Handlers are subscribed in OnEnable and removed in OnDisable, so a disabled list ignores
		// taps, scrolling and touches.
		_ScrollArea.OnScroll += OnScroll;

		// タッチイベント登録
		IT_Gesture.onTouchDownE += OnTouch;
	}


	/// <summary>
	/// 無効化したとき
	/// </summary>
	void OnDisable()
	{
		// スクロールイベント破棄
		_ScrollArea.backgroundUIItem.OnClick -= OnClickScrollArea;
		_ScrollArea.OnScroll -= OnScroll;

		// タッチイベント破棄
		IT_Gesture.onTouchDownE -= OnTouch;
	}
}
