/*
 * Drives a scrollable sub window. At Start it applies sorting orders to its scroll bars, frame and
 * masks, places and sizes the four mask strips around the view rectangle, and sets the initial
 * open or closed state. Open and Close only start a timed transition. Update then runs
 * UpdateSpriteFade each frame, which fades the listed sprites, scales the window vertically at a
 * shifted position, and on completion settles the open/close flags and reveals the contents. While
 * open, drags (received by OnDragging here or forwarded by a SubWindowScrollBar) set a speed that
 * UpdateContents applies with decaying inertia, clamped to the contents box.
 */
using UnityEngine;
using System.Collections.Generic;

public class SubWindow : MonoBehaviour {
#region - Struct
	[System.Serializable]
	private struct stScrollSetting {
		[SerializeField] private float ScrollSpeedRate;
		[SerializeField] private float ScrollInertiaTime;
		[SerializeField] private int orderBarDifference;
		[SerializeField] private int orderBgDifference;
		[SerializeField] private SubWindowScrollBar ScrollBarX_;
		[SerializeField] private MeshRenderer ScrollXBar;
		[SerializeField] private MeshRenderer ScrollXBg;
		[SerializeField] private SubWindowScrollBar ScrollBarY_;
		[SerializeField] private MeshRenderer ScrollYBar;
		[SerializeField] private MeshRenderer ScrollYBg;
		[SerializeField] private BoxCollider ScrollContents;
		
		public float SpeedRate {
			get { return this.ScrollSpeedRate; }
		}
		public float InertiaTime {
			get { return this.ScrollInertiaTime; }
		}
		public Vector3 ContentsSize {
			get { return this.ScrollContents.size; }
		}
		public Transform ContentsTransform {
			get { return ScrollContents.transform; }
		}
		
		public void init(int SortingOrderID, string SortingLaterName)
		{
			// 重なり順情報初期化
			this.ScrollXBar.sortingOrder = SortingOrderID + this.orderBarDifference;
			this.ScrollXBg.sortingOrder = SortingOrderID + this.orderBgDifference;
			this.ScrollYBar.sortingOrder = SortingOrderID + this.orderBarDifference;
			this.ScrollYBg.sortingOrder = SortingOrderID + this.orderBgDifference;
		}
		public void ChangeContentsSize(float x, float y, Rect mask_rect)
		{
			// コンテンツの大きさ、座標の計算
			Vector3 base_size = this.ScrollContents.size;
			Vector3 base_pos = this.ScrollContents.center;
			// Contents are never smaller than the view. With a view rect at x 0 and 300 wide, a
			// requested x of 200 becomes 300, which leaves nothing to scroll on that axis.
			x = Mathf.Max(x, mask_rect.width - mask_rect.x);
			y = Mathf.Max(y, mask_rect.height - mask_rect.y);
			this.ScrollContents.size = new Vector3(x, y, base_size.z);
			// Centering at half the size, with y negated, makes the box start at the contents
			// origin and extend right and downward, which matches the clamp ranges in
			// UpdateContents.
			this.ScrollContents.center = new Vector3(x / 2f, y / -2f, base_pos.z);
			
			// サイズ変更に伴うスクロールバーの再計算
			this.ScrollBarX_.Setup();
			this.ScrollBarY_.Setup();
		}
	}
	[System.Serializable]
	private struct stFrameSetting {
		/// <summary>
		/// Its size is only read as the window size for the open/close position offset; the
		/// collider itself is disabled at init.
		/// </summary>
		[SerializeField] private BoxCollider WindowContents;
		[SerializeField] private MeshRenderer Background;
		[SerializeField] private int orderFramesDifference;
		[SerializeField] private MeshRenderer[] Frames;
		
		public Vector3 WindowSize {
			get { return this.WindowContents.size; }
		}
		
		public void init(int SortingOrderID, string SortingLaterName) {
			// 重なり順情報初期化
			this.Background.sortingOrder = SortingOrderID;
			foreach (MeshRenderer frame in Frames) {
				frame.sortingOrder = SortingOrderID + this.orderFramesDifference;
			}
			// ウィンドウのサイズプレビュー用のコライダ消去
			this.WindowContents.enabled = false;
		}
	}
	[System.Serializable]
	private struct stMaskSetting {
		[SerializeField] private Rect ViewSize_;
		[SerializeField] private float MaskingSize;
		[SerializeField] private int orderMasksDifference; // Maskの描画順差分情報
		[SerializeField] private MeshRenderer Top;
		[SerializeField] private MeshRenderer Bottom;
		[SerializeField] private MeshRenderer Left;
		[SerializeField] private MeshRenderer Right;
		
		public Rect ViewSize {
			get { return this.ViewSize_; }
		}
		
		/// <summary>
		/// The rect's height is subtracted, so Top sits at the view's top-left, Bottom at its
		/// bottom-left, and Left and Right at the vertical middle of the left and right edges.
		/// </summary>
		public void init(int SortingOrderID, string SortingLaterName) {
			// MaskObject位置合わせ
			this.Top.transform.localPosition
				= new Vector3(this.ViewSize_.x, this.ViewSize_.y, 0);
			this.Bottom.transform.localPosition
				= new Vector3(this.ViewSize_.x, this.ViewSize_.y + this.ViewSize_.height * -1, 0);
			this.Left.transform.localPosition
				= new Vector3(this.ViewSize_.x, this.ViewSize_.y + this.ViewSize_.height / 2 * -1, 0);
			this.Right.transform.localPosition
				= new Vector3(this.ViewSize_.x + this.ViewSize_.width, this.ViewSize_.y + this.ViewSize_.height / 2 * -1, 0);
			// 重なり順情報初期化
			this.Top.sortingOrder = SortingOrderID + this.orderMasksDifference;
			this.Top.sortingLayerName = SortingLaterName;
			this.Bottom.sortingOrder = SortingOrderID + this.orderMasksDifference;
			this.Bottom.sortingLayerName = SortingLaterName;
			this.Left.sortingOrder = SortingOrderID + this.orderMasksDifference;
			this.Left.sortingLayerName = SortingLaterName;
			this.Right.sortingOrder = SortingOrderID + this.orderMasksDifference;
			this.Right.sortingLayerName = SortingLaterName;
			
			tk2dUIMask top = this.Top.GetComponent<tk2dUIMask>();
			tk2dUIMask bottom = this.Bottom.GetComponent<tk2dUIMask>();
			tk2dUIMask left = this.Left.GetComponent<tk2dUIMask>();
			tk2dUIMask right = this.Right.GetComponent<tk2dUIMask>();
			
			top.size = new Vector2(this.ViewSize_.width, this.MaskingSize);
			bottom.size = new Vector2(this.ViewSize_.width, this.MaskingSize);
			// Side strips are taller than the view by two strip thicknesses so they also cover the
			// corners beside the top and bottom strips; a view 400 high with strips 50 thick gives
			// sides of 500.
			left.size = new Vector2(this.MaskingSize, this.MaskingSize * 2 + this.ViewSize_.height);
			right.size = new Vector2(this.MaskingSize, this.MaskingSize * 2 + this.ViewSize_.height);
			// Each mask is rebuilt so its new size takes effect.
			top.Build();
			bottom.Build();
			left.Build();
			right.Build();
		}
	}
#endregion // - Struct
	
#region - SerializeField
	[SerializeField] private int WindowSortingOrderID;
	[SerializeField] private string ContentsSortingLaterName;
	[SerializeField] private bool IsFirstOpen = true;
	/// <summary>
	/// Length in seconds of an open or close transition; the fade and scale use the remaining
	/// fraction of it.
	/// </summary>
	[SerializeField] private float ActiveteTime;
	/// <summary>
	/// Vertical scale of the window when closed; a transition moves between this value and 1.
	/// </summary>
	[SerializeField] private float DeactiveScale;
	[SerializeField] private stScrollSetting scrolls;
	[SerializeField] private stFrameSetting frames;
	[SerializeField] private stMaskSetting masks;
	/// <summary>
	/// Sprites faded during transitions, and objects kept hidden during a transition and shown only
	/// once an open completes.
	/// </summary>
	[SerializeField] private List<tk2dBaseSprite> TransitionWindowSprites;
	[SerializeField] private List<GameObject> TransitionContentSprites;
#endregion // - SerializeField
	
#region - Variable
	private Transform ContentsTransform;
	/// <summary>
	/// Inertia left for scrolling, set to 1 by each drag event and run down to 0; while above 0,
	/// UpdateContents keeps moving the contents.
	/// </summary>
	private float scroll_rest_time_;
	private Vector2 scroll_speed_; 
	private float activate_time_;
	/// <summary>
	/// Settled states and in-progress transitions; Open, Close and Start set at most one of
	/// opening_ and closing_, and both are cleared when a transition ends.
	/// </summary>
	private bool is_open_;
	private bool is_close_;
	private bool opening_;
	private bool closing_;
#endregion // - Variable
	
#region - Property
	/// <summary>
	/// True only for a settled open window; both settled flags are written together when a
	/// transition finishes.
	/// </summary>
	public bool is_open {
		get { return this.is_open_ && !this.is_close_; }
	}
	public bool is_close {
		get { return !this.is_open_ && this.is_close_; }
	}
	public bool is_opening {
		get { return this.opening_ && !this.closing_; }
	}
	public bool is_closing {
		get { return !this.opening_ && this.closing_; }
	}
	public Rect ViewSize {
		get{ return this.masks.ViewSize; }
	}
#endregion // - Property
	
#region - Access
	public void Open() {
		// 動作中、又は既に開いてる場合は処理しない
		if (this.is_open_ == true || this.opening_ == true || this.closing_ == true) {
			return;
		}
		// 内部Contentは、Windowの開閉に+Updateが明日うに、最初は必ず非表示にする
		foreach (GameObject obj in this.TransitionContentSprites) {
			obj.SetActive(false);
		}
		// 動作パラメータ初期化
		this.activate_time_ = this.ActiveteTime;
		this.opening_ = true;
	}
	public void Close() {
		// 動作中、又は既に閉じてる場合は処理しない
		if (this.is_close_ == true || this.closing_ == true || this.opening_ == true) {
			return;
		}
		// 内部Contentは、Windowの開閉に+Updateが明日うに、最初は必ず非表示にする
		foreach (GameObject obj in this.TransitionContentSprites) {
			obj.SetActive(false);
		}
		// 動作パラメータ初期化
		this.activate_time_ = this.ActiveteTime;
		this.closing_ = true;
	}
	public void StopScroll() {
		// スクロール動作停止
		this.scroll_rest_time_ = 0;
	}
	/// <summary>
	/// Must run after Start, which caches ContentsTransform.
	/// </summary>
	public void ChangeContentsSize(Vector2 pos) {
		// Contentsのサイズ変更
		this.scrolls.ChangeContentsSize(pos.x, pos.y, this.masks.ViewSize);
		
		// スクロールによる表示位置ブレ防止
		this.ContentsTransform.localPosition = Vector3.zero;
	}
	public void OnDragStart() {
		// スクロール停止
		this.StopScroll();
		
		// ドラッグイベントに登録
		IT_Gesture.onDraggingE += OnDragging;
	}
	public void OnDragEnd() {
		IT_Gesture.onDraggingE -= OnDragging;
	}
	public void OnDragging(DragInfo info) {
		// Every drag event restores full inertia and replaces the speed with that event's delta
		// times SpeedRate, so the contents follow the drag and coast after it stops.
		this.scroll_rest_time_ = 1;
		this.scroll_speed_ = info.delta * this.scrolls.SpeedRate;
	}
	
	private void OnClickMask() {
	}
#endregion // - Access
	
#region - UnityAPI
	private void Start() {
		// 必要‐事前情報の登録
		this.scrolls.init(
			this.WindowSortingOrderID,
			this.ContentsSortingLaterName
		);
		this.frames.init(
			this.WindowSortingOrderID,
			this.ContentsSortingLaterName
		);
		this.masks.init(
			this.WindowSortingOrderID,
			this.ContentsSortingLaterName
		);
		// Cached here because ChangeContentsSize and UpdateContents both depend on it.
		this.ContentsTransform = this.scrolls.ContentsTransform;
		
		// Window初期開閉設定に合わせて動作設定
		this.is_open_ = this.IsFirstOpen;
		// is_close_ stays false here, so a window that starts closed reports neither is_open nor
		// is_close until the transition below finishes.
		this.closing_ = !this.IsFirstOpen;
		if (this.closing_) {
			// A tiny positive time makes the fade branch run once; with any frame time above it
			// the countdown hits 0 at once, leaving alpha 0, scale DeactiveScale and the closed
			// flags set.
			this.activate_time_ = 0.00001F;
			UpdateSpriteFade();
		}
	}
	private void Update() {
		// Scrolling runs whenever is_open_ is set, which includes all of a closing transition
		// since that flag changes only at its end.
		if (this.is_open_) {
			UpdateContents();
		}
		if (this.opening_ || this.closing_) {
			UpdateSpriteFade();
		}
	}
#endregion // - UnityAPI
	
#region - UpdateProsess
	private void UpdateContents() {
		// 慣性が働いている場合、スクロール処理継続
		if (this.scroll_rest_time_ > 0) {
			Rect mask = this.masks.ViewSize;
			// スクロール可能範囲の取得
			Vector2 scroll_range;
			scroll_range = new Vector2();
			// The range is the contents extent beyond the view, floored at 0: contents 500 wide in
			// a view at x 0 and 300 wide give 200.
			scroll_range.x = Mathf.Max(this.scrolls.ContentsSize.x - (mask.x * -1 + mask.width) , 0);
			scroll_range.y = Mathf.Max(this.scrolls.ContentsSize.y - (mask.y * -1 + mask.height), 0);
			
			// スクロール結果の取得
			Vector3 now_pos = this.ContentsTransform.localPosition;
			// X moves only left (from 0 to minus the range) and Y only up (from 0 to the range),
			// the directions that reveal the far side of contents extending right and down.
			now_pos.x = Mathf.Clamp(now_pos.x + this.scroll_speed_.x, scroll_range.x * -1, 0);
			now_pos.y = Mathf.Clamp(now_pos.y + this.scroll_speed_.y, 0, scroll_range.y);
			this.ContentsTransform.localPosition = now_pos;
			
			// 滞留時間減少、慣性値の再計算
			this.scroll_rest_time_ = Mathf.Max(0,
					this.scroll_rest_time_ - (Time.deltaTime / this.scrolls.InertiaTime));
			// Speed is multiplied by the shrinking inertia every frame, so it decays faster than
			// linearly: with InertiaTime 0.5 and 0.05 s frames, inertia goes 1, 0.9, 0.8 and speed
			// keeps 0.9, then 0.72 of its value.
			this.scroll_speed_ *= this.scroll_rest_time_;
			
			// 境界線越え時の慣性無視
			if ((now_pos.x == 0 || now_pos.x == scroll_range.x * -1)
			 && (now_pos.y == 0 || now_pos.y == scroll_range.y)) {
				this.scroll_rest_time_ = 0;
			}
		}
	}
	private void UpdateSpriteFade() {
		if (this.activate_time_ > 0) {
			this.activate_time_ = Mathf.Max(0, this.activate_time_ - Time.deltaTime);
			// s-----
			//--透明度変更
			Color alpha;
			// The remaining fraction runs from 1 down to 0; opening sets alpha to 1 minus it (0 to
			// 1), closing sets alpha to it (1 to 0).
			float alpha_rate = 1 * (this.activate_time_ / this.ActiveteTime);
			foreach (tk2dBaseSprite effect in this.TransitionWindowSprites) {
				alpha = effect.color;
				alpha.a = (this.opening_ && !this.closing_)
					? (1 - alpha_rate) : alpha_rate;
				effect.color = alpha;
			}
			// e-----
			
			// s-----
			//--開閉アニメーション
			float scale_diff_rate=(this.DeactiveScale - 1) * (this.activate_time_ / this.ActiveteTime);
			Vector3 scale = Vector3.one;
			scale.y = (this.opening_ && !this.closing_)
				? (scale_diff_rate + 1) : (this.DeactiveScale - scale_diff_rate);
			this.transform.localScale = scale;
			
			// 中心固定用-Window位置調整
			Vector3 window_diff = (this.frames.WindowSize * this.DeactiveScale) / 2
				 - this.frames.WindowSize / 2;
			float window_pos_diff = window_diff.y * (this.activate_time_ / this.ActiveteTime);
			Vector3 window_pos = Vector3.zero;
			window_pos.y = (this.opening_ && !this.closing_)
				? window_pos_diff : window_diff.y - window_pos_diff;
			this.transform.localPosition = window_pos;
			// e-----
			
			// アニメーション完了時のフラグ周りの状態管理
			if (this.activate_time_ == 0) {
				this.is_open_ = this.opening_;
				this.is_close_ = this.closing_;
				this.opening_ = false;
				this.closing_ = false;
				
				// 開閉状態が決定されたので、表示/非表示を設定する
				if (this.is_open_) {
					foreach (GameObject obj in this.TransitionContentSprites) {
						obj.SetActive(true);
					}
				}
			}
		}
	}
#endregion // - UpdateProsess
}
