/*
 * Sizes and positions one scroll bar, for the X or Y axis, over a SubWindow's contents collider.
 * Setup derives the bar's length from the visible share of the contents and a factor that maps the
 * contents offset to a bar offset, which Update applies every frame. Dragging the bar is forwarded
 * to the window as a reversed, single-axis scroll.
 */
using UnityEngine;

public class SubWindowScrollBar : MonoBehaviour {
#region - Enum
	private enum Axis {
		AxisX,
		AxisY
	}
#endregion // - Enum
	
#region - SerializeField
	[SerializeField] private Axis Type;
	[SerializeField] private SubWindow Window;
	[SerializeField] private BoxCollider Contents;
	[SerializeField] private BoxCollider Bar;
	[SerializeField] private Transform Background;
	
	[SerializeField] private float ScrollSpeedRate = 3f;
#endregion // - SerializeField
	
#region - Variable
	private Transform CTransform;
	private Transform BTransform;
	private Vector2 diff_scale_;
	
	private Vector2 BackupBarSize = Vector2.zero;
#endregion // - Variable
	
#region - Access
	public void Setup() {
		if (this.CTransform == null) {
			this.CTransform = this.Contents.transform;
		}
		if (this.BTransform == null) {
			this.BTransform = this.Bar.transform;
		}
		// Only the first nonzero bar size is recorded; later Setup calls reuse it.
		if (this.BackupBarSize == Vector2.zero) {
			this.BackupBarSize = this.Bar.size;
		}
		
		// バーの向き変更
		Quaternion rotate = transform.localRotation;
		Vector3 euler = rotate.eulerAngles;
		// An X bar is turned 90 degrees about z so its local y axis, used for length and offset
		// below, lies horizontally.
		euler.z = (Type == Axis.AxisX) ? 90 : 0;
		rotate.eulerAngles = euler;
		transform.localRotation = rotate;
		
		Vector3 c_size = this.Contents.size;
		Rect w_size = this.Window.ViewSize;
		
		// バーのscale計算　(scrollバーの初期scaleと、枠外の割合から計算する)
		float diff = (Type == Axis.AxisX) ? c_size.x : c_size.y;
		float window  = (Type == Axis.AxisX) ? (w_size.width - w_size.x) : (w_size.height - w_size.y);
		// Visible share of the contents: a view 300 wide over contents 600 wide gives 0.5, half
		// the bar's full length.
		float per = window / diff;
		// Both factors use the bar's recorded y size; with a size of 200 over contents 800 high, a
		// contents offset of 100 moves the bar 25.
		this.diff_scale_.x = this.BackupBarSize.y / c_size.x;
		this.diff_scale_.y = this.BackupBarSize.y / c_size.y;
		
		Vector3 scale = this.BTransform.localScale;
		scale.y = per;
		this.BTransform.localScale = scale;
		// スクロールバーを非表示にするか
		this.gameObject.SetActive(per < 1);
	}
	
	private void OnDragStart() {
		// スクロール停止
		this.Window.StopScroll();
		
		// ドラッグイベントに登録
		IT_Gesture.onDraggingE += OnDragging;
	}
	private void OnDragEnd() {
		IT_Gesture.onDraggingE -= OnDragging;
	}
	private void OnDragging(DragInfo info) {
		// The delta is reversed, scaled by ScrollSpeedRate and zeroed on the other axis before
		// reaching the window, so dragging the bar moves the contents the opposite way along one
		// axis only.
		info.delta.x *= -1 * ((Type == Axis.AxisX) ? ScrollSpeedRate : 0);
		info.delta.y *= -1 * ((Type == Axis.AxisY) ? ScrollSpeedRate : 0);
		this.Window.OnDragging(info);
	}
#endregion // - Access
	
#region - UnityAPI
	private void Start() {
		Setup();
		var item = Bar.GetComponent<tk2dUIItem>();
		item.OnDown += OnDragStart;
		item.OnRelease += OnDragEnd;
	}
	private void Update() {
		// スクロール位置の更新
		// 再セットアップ無しで、表示位置計算を毎回行う
		float sc_pos = (Type == Axis.AxisX)
					 ? this.CTransform.localPosition.x
					 : this.CTransform.localPosition.y;
		Vector3 new_pos = this.BTransform.localPosition;
		// The Y offset is negated because the contents move up (positive) while the bar moves
		// down.
		new_pos.y = (Type == Axis.AxisX) ? sc_pos * this.diff_scale_.x : sc_pos * this.diff_scale_.y * -1;
		this.BTransform.localPosition = new_pos;
	}
#endregion // - UnityAPI
}
