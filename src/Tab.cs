/*
 * Shows one section tab with an icon, an optional level text and a selected look, and reports
 * clicks and activations through callbacks set by its owner. A click on an unselected tab calls
 * on_click, which TabManage routes to its SetTabActive. That method calls TabSelect on each tab,
 * switching its animation and icon alpha and, on activation, calling on_select_active.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class Tab: MonoBehaviour {
#region - SerializeField
	[SerializeField] private tk2dSprite SectionIcon;
	[SerializeField] private tk2dUIItem Item_;
	[SerializeField] private TextMesh TextLv_;
#endregion // - SerializeField
	
#region - Variable
	private Animator _animator;
	
	private bool select_ = false;
	private System.Action<TPP.MB.Section> on_click_		   = null;
	private System.Action<TPP.MB.Section> on_select_active_ = null;
	
	private TPP.MB.Unity.SectionData data_;
#endregion // - Variable
	
#region - Property
	public bool state {
		get { return select_; }
	}
	public TPP.MB.Section section {
		get { return this.data_.section; }
	}
	public System.Action<TPP.MB.Section> on_click {
		set { on_click_ = value; }
	}
	public System.Action<TPP.MB.Section> on_select_active {
		set { on_select_active_ = value; }
	}
#endregion // - Property
	
#region - Access
	public void Setup(TPP.MB.Unity.SectionData data) {
		this.data_ = data;
		// The section is appended to the object name on every call.
		name += "-" + this.data_.section;
		Refresh();
	}
	
	public void Refresh() {
		SectionIcon.SetSprite((int)data_.sprite_icon_index);
		
		// リサーチとは表示を変える
		switch (this.data_.section) {
			case TPP.MB.Section.SECTION_COMBAT:
			case TPP.MB.Section.SECTION_DEVELOP:
			case TPP.MB.Section.SECTION_BASE_DEV:
			case TPP.MB.Section.SECTION_SUPPORT:
			case TPP.MB.Section.SECTION_SPY:
			case TPP.MB.Section.SECTION_MEDICAL:
			case TPP.MB.Section.SECTION_SECURITY:
				// Listed sections show "Lv." followed by the level; every other section shows an
				// empty text.
				this.TextLv_.text = "Lv." + this.data_.lv.ToString();
				break;
			default:
				this.TextLv_.text = string.Empty;
				break;
		}
	}
	
	public void TabSelect(bool active) {
		this.select_ = active;
		
		// When called before Start has cached the Animator, such as right after instantiation,
		// this step does nothing.
		ChangeAnimation(active);
		Color alpha = this.SectionIcon.color;
		// A selected icon is fully opaque and an unselected one half transparent.
		alpha.a = 1f * ((this.select_ == true) ? 1 : 0.5f); // 不透明除去
		this.SectionIcon.color = alpha;
		
		// アクティブ化通知
		if (active && this.on_select_active_ != null) {
			this.on_select_active_(this.data_.section);
		}
	}
#endregion // - Access
	
#region - Event
	private void TouchFunc() {
		// Clicking an already selected tab does nothing.
		if (this.select_ == false && this.on_click_ != null) {
			this.on_click_(this.data_.section);
		}
	}
#endregion // - Event
	
#region - Animation
	private void ChangeAnimation(bool active) {
		if (this._animator == null) {
			return;
		}
		
		if (active) {
			this._animator.SetBool("TouchAnime", true);
		} else {
			this._animator.SetBool("TouchAnime", false);
		}
	}
#endregion // - Animation
	
#region - UnityAPI
	private void Start() {
		this._animator = GetComponent<Animator>();
		// The serialized Item_ is replaced with the tk2dUIItem on this same object; if there is
		// none, clicks are not handled.
		Item_ = GetComponent<tk2dUIItem>();
		if (Item_) {
			Item_.OnClick += this.TouchFunc;
		}
	}
#endregion // - UnityAPI
}
