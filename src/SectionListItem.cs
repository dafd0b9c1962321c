/*
 * Holds the row and popup widgets used for staff assignment and sorting. SectionListItem shows one
 * section's name and member count, previews how many checked staff would leave it and what level
 * it would reach, and dims and disables sections that are not open. StaffSortList is a popup of
 * SortListItem cursors plus a StaffSortListOrder direction toggle. Opening waits for its window
 * and then loads the current tab's stored key and direction. Closing waits for the window, saves
 * any change, and when something changed stays active for one update so it can rebuild
 * NewStaffList before hiding itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SectionListItem : MonoBehaviour {

	[SerializeField]
	private tk2dUIItem Toggle;
	[SerializeField]
	private LocalizeTextMesh TextName;
	[SerializeField]
	private LocalizeTextMesh TextLv;
	[SerializeField]
	private LocalizeTextMesh TextCount;
	[SerializeField]
	private LocalizeTextMesh TextCountAdd;
	[SerializeField]
	private tk2dSprite Tk2dIcon;
	[SerializeField]
	private tk2dSprite Tk2dIcon2;
	[SerializeField]
	private MeshRenderer RendererLvUpper;
	[SerializeField]
	private MeshRenderer RendererLvDowner;
	[SerializeField]
	private MeshRenderer RendererSelect;
	[SerializeField]
	private BoxCollider ColliderToggle;

	/// <summary>
	/// Must be assigned through Setup before Refresh, CalcParam or the level text run, since they
	/// all read it without a null check.
	/// </summary>
	private TPP.MB.Unity.SectionData _data;
	private System.Action<SectionListItem> _on_click;
	private System.Action<SectionListItem> _on_decision;

	public bool is_select {
		get { return RendererSelect.enabled; }
	}

	public TPP.MB.Unity.SectionData data {
		get { return _data; }
	}

	public string section_name {
		get { return TextName.GetText(); }
	}

	public System.Action<SectionListItem> on_click { set { this._on_click = value; } }
	public System.Action<SectionListItem> on_decision { set { this._on_decision = value; } }

	public void Setup( TPP.MB.Unity.SectionData data ) {
		this._data = data;
		Tk2dIcon.SetSprite( this._data.sprite_icon_index );
		// Appends "-" and the section's enum name to the GameObject name.
		name = name + "-" + this._data.section.ToString();
		Refresh();
	}

	public void Refresh() {
		this.TextName.Key = _data.nameId;

		string countText = this._data.count.ToString();
		string limitText = "/" + this._data.limit.ToString();
		// The mother section shows no limit; every other section prints count/limit, e.g. 12 and
		// 20 give "12/20".
		if ( this._data.section == TPP.MB.Section.SECTION_MOTHER ) {
			// M
			TextCount.SetText( countText + "/ ---" );
		}
		else {
			// C, B, A
			TextCount.SetText( countText + limitText );
		}

		// Refresh previews with no staff added, so the change text shows only the checked staff
		// leaving this section, and the level preview follows the current selection highlight.
		CalcParam( 0, this.RendererSelect.enabled );

		// Colliderを無効化したら入力を受け付けなくなる
		bool colliderActive = this._data.open_flag;
		// Sections that are not open take no input, and all their texts and icons are drawn at
		// half alpha.
		ColliderToggle.enabled = colliderActive;

		// ボタンの無効化に合わせて文字と色を変更する
		SetAlphaColor( TextName, colliderActive );
		SetAlphaColor( TextLv, colliderActive );
		SetAlphaColor( TextCount, colliderActive );
		SetAlphaColor( TextCountAdd, colliderActive );
		SetAlphaColor( Tk2dIcon, colliderActive );
		SetAlphaColor( Tk2dIcon2, colliderActive );
	}

	public void Select( bool enable ) {
		RendererSelect.enabled = enable;
	}

	public void Decision() {
		// Unlike Select, this both highlights the row and notifies the decision callback.
		RendererSelect.enabled = true;

		if ( this._on_decision != null ) {
			this._on_decision( this );
		}
	}

	public void CalcParam( int add_staff_count, bool active ) {
		int checkStaffCountInSection = TPP.MB.Unity.StaffData.GetCountByCheckBoxStaffInSection( this.data.section );
		// The net change shown is add_staff_count minus the checked staff already in this section;
		// e.g. 5 incoming and 2 checked gives +3, and 0 incoming and 2 checked gives -2.
		SetTextAddStaffCount( add_staff_count - checkStaffCountInSection );
		SetTextLevel( active );
	}

	public void AddEventOnDown( System.Action func ) {
		Toggle.OnDown += func;
	}

	public void AddEventOnRelease( System.Action func ) {
		Toggle.OnRelease += func;
	}

	private void OnClick() {
		if ( this._on_click != null ) {
			this._on_click( this );
		}
	}

	private void SetTextAddStaffCount( int num ) {
		string count_str = ( num > 0 ? "+" : "-" ) + Mathf.Abs( num );
		// The string is built before the zero test, and zero prints a single blank instead of
		// "-0".
		if ( num != 0 ) {
			this.TextCountAdd.SetText( count_str );
		}
		else {
			this.TextCountAdd.SetText( " " );
		}
	}

	private void SetTextLevel( bool active ) {
		bool special_level = false;
		if ( this._data.section == TPP.MB.Section.SECTION_MOTHER ) {
			special_level = true;
		}

		if ( special_level ) {
			this.TextLv.SetText( " " );
			this.RendererLvDowner.enabled = false;
			this.RendererLvUpper.enabled = false;
		}
		else {
			// Projected points are the section total without checked staff plus, when active, the
			// checked staff's total; e.g. 300 + 120 gives 420 for CalcSectionLv. The arrows
			// compare the result with the stored lv, and both stay off when the two are equal.
			uint total = (uint) this.data.total_point_without_check_box + (uint) ( active ? this.data.total_point_with_check_box : 0 );
			int new_lv = TPP.MB.Unity.SectionData.CalcSectionLv( (TPP.MB.SectionTotalPoint) total );
			int old_lv = _data.lv;
			this.TextLv.SetText( "Lv." + new_lv );
			this.RendererLvUpper.enabled = (new_lv > old_lv);
			this.RendererLvDowner.enabled = (new_lv < old_lv);
		}
	}

	/// <summary>
	/// Only the alpha changes, 1 when active and 0.5 when inactive, and the RGB is kept; the sprite
	/// overload below follows the same rule.
	/// </summary>
	private void SetAlphaColor( LocalizeTextMesh ltm, bool visibile ) {
		TextMesh t = ltm.GetComponent<TextMesh>();
		Color color = t.color;
		if ( visibile ) {
			color.a = 1.0f;
		}
		else {
			color.a = 0.5f;
		}
		t.color = color;
	}

	private void SetAlphaColor( tk2dBaseSprite sprite, bool visibile ) {
		Color color = sprite.color;
		if ( visibile ) {
			color.a = 1.0f;
		}
		else {
			color.a = 0.5f;
		}
		sprite.color = color;
	}

	private void Start() {
		// The click handler is hooked once at Start; on_click can be set later and is checked for
		// null on each click.
		Toggle.OnClick += OnClick;
	}
}


public class SelectCounterObject : MonoBehaviour {

	[SerializeField]
	private LocalizeTextMesh TextStaffCount;

	public void Refresh( int num ) {
		TextStaffCount.SetText( num.ToString() );
	}
}

public class SortListItem : MonoBehaviour {

	[SerializeField]
	private TPP.MB.StaffSortKey SortKey;
	[SerializeField]
	private Renderer RendererCursor_;
	[SerializeField]
	private tk2dUIItem UIItem_;
	private System.Action<SortListItem> on_select_item_;

	public TPP.MB.StaffSortKey sort_key {
		get { return this.SortKey; }
	}
	/// <summary>
	/// Selection state lives in the cursor renderer itself, and StaffSortList reads it back to find
	/// the chosen key.
	/// </summary>
	public bool is_select {
		get { return this.RendererCursor_.enabled; }
	}
	public System.Action<SortListItem> on_select_item {
		set { on_select_item_ = value; }
	}

	public void SelectItem( bool select ) {
		this.RendererCursor_.enabled = select;
	}

	public void AddEventOnDown( System.Action func ) {
		UIItem_.OnDown += func;
	}

	public void AddEventOnRelease( System.Action func ) {
		UIItem_.OnRelease += func;
	}

	private void OnSelectItem() {
		// There is no null check, so on_select_item must be assigned before a click arrives;
		// StaffSortList assigns it in ProsessOnStart.
		this.on_select_item_( this );
	}

	private void Start() {
		SelectItem( false );
		UIItem_.OnClick += OnSelectItem;
	}
}

public class StaffSortList : StaffManageBehaviour {

	[SerializeField]
	private Transform ListItemContents;
	[SerializeField]
	private StaffSortListOrder StaffSortListOrder_;
	[SerializeField]
	private SubWindow Window;
	[SerializeField]
	private NewStaffList NewStaffList_;
	[SerializeField]
	private TabManage TabManage_;
	[SerializeField]
	private HelpTextObject HelpText;

	/// <summary>
	/// Cast from the tab's section, the same cast NewStaffList uses, so saved settings are read
	/// back there under the same value.
	/// </summary>
	private TPP.MB.StaffSortTarget active_section_;

	/// <summary>
	/// Key and direction loaded at the last Refresh; Save compares the chosen values with these to
	/// skip unchanged writes.
	/// </summary>
	private TPP.MB.StaffSortKey TempSortKey;
	private TPP.MB.StaffSortDir TempSortDir;

	/// <summary>
	/// Set by Save when the settings changed; it keeps the popup active after closing until
	/// ProsessOnUpdate has rebuilt the staff list.
	/// </summary>
	private bool request_staff_list_refresh = false;

	/// <summary>
	/// is_open_ and is_close_ mark finished states, while opening_ and closing_ mark transitions;
	/// Open and Close return early while either transition runs.
	/// </summary>
	private bool is_open_ = false;
	private bool is_close_ = false;

	private bool opening_ = false;
	private bool closing_ = false;

	private List<SortListItem> item_list = new List<SortListItem>();

	/// <summary>
	/// 開いた
	/// </summary>
	public bool is_open { get { return is_open_; } }

	public void Open() {
		if ( is_open_ || opening_ || closing_ ) {
			return;
		}

		transform.localPosition = Vector3.zero;

		opening_ = true;
		is_close_ = false;

		HelpText.SetDesc( HelpTextObject.DescType.STAFF_SORT );

		gameObject.SetActive( true );
		Window.Open();
		StartCoroutine( OpenCoroutine() );
		StopCoroutine( CloseCoroutine() );
	}

	private IEnumerator OpenCoroutine() {
		// Refresh waits until the window has finished opening, so the cursors reflect the tab that
		// is active at that moment.
		while ( Window.is_opening ) {
			yield return 0;
		}

		Refresh();

		is_open_ = true;
		opening_ = false;
	}

	public void Close() {
		if ( is_close_ || opening_ || closing_ ) {
			return;
		}

		// Coroutines cannot start on an inactive GameObject in Unity, so Close returns here.
		if ( !gameObject.activeSelf ) {
			return;
		}

		is_open_ = false;
		closing_ = true;

		HelpText.SetDesc( HelpTextObject.DescType.DEFAULT );

		Window.Close();
		StartCoroutine( CloseCoroutine() );
		StopCoroutine( OpenCoroutine() );
	}

	private IEnumerator CloseCoroutine() {
		while ( Window.is_closing ) {
			yield return 0;
		}

		// Saving happens after the close animation. If Save requested a refresh, the object stays
		// active so that its Update can rebuild the list and then deactivate it.
		Save();

		if ( request_staff_list_refresh == false ) {
			gameObject.SetActive( false );
		}

		is_close_ = true;
		closing_ = false;
	}

	public void Refresh() {
		active_section_ = (TPP.MB.StaffSortTarget) TabManage_.GetTabSection();

		TempSortKey = TPP.MB.StaffController.GetStaffSortKey( active_section_ );
		foreach ( var item in item_list ) {
			// Only items whose key equals the stored key get the cursor; if none match, nothing is
			// selected and Save later writes nothing.
			item.SelectItem( ( item.sort_key == TempSortKey ) );
		}

		TempSortDir = TPP.MB.StaffController.GetStaffSortDir( active_section_ );
		StaffSortListOrder_.Refresh( TempSortDir );
	}

	private void OnSelectItem( SortListItem select_item ) {
		// Works like a radio group: the clicked item is highlighted and every other item is
		// cleared.
		foreach ( var item in item_list ) {
			if ( item == select_item ) {
				item.SelectItem( true );
			}
			else {
				item.SelectItem( false );
			}
		}
	}

	private SortListItem GetSelectItem() {
		foreach ( var item in item_list ) {
			if ( item.is_select ) {
				return item;
			}
		}

		return null;
	}

	private void Save() {
		var Item_ = GetSelectItem();
		if ( Item_ != null ) {
			TPP.MB.StaffSortKey key = Item_.sort_key;
			TPP.MB.StaffSortDir dir = StaffSortListOrder_.sort_dir;

			if ( key == TempSortKey && dir == TempSortDir ) {
				// 変更なし
				return;
			}

			// Direction is written before the key, and both use the section captured at the last
			// Refresh rather than the current tab.
			TPP.MB.StaffController.SetStaffSortDir( this.active_section_, dir );
			TPP.MB.StaffController.SetStaffSortKey( this.active_section_, key );

			this.request_staff_list_refresh = true;
		}
	}

	private void OnClose() {
		Close();
	}

	protected override void ProsessOnStart() {
		// Clicking the popup's own UI item closes it. Each child SortListItem reports selections
		// to this list and forwards press and release to the window's drag handlers; the active
		// section defaults to the wait target until the first Refresh.
		GetComponent<tk2dUIItem>().OnClick += OnClose;
		var List_ = ListItemContents.GetComponentsInChildren<SortListItem>();
		foreach ( var list_item in List_ ) {
			list_item.on_select_item = OnSelectItem;
			list_item.AddEventOnDown( Window.OnDragStart );
			list_item.AddEventOnRelease( Window.OnDragEnd );

			item_list.Add( list_item );
		}

		active_section_ = TPP.MB.StaffSortTarget.STAFF_SORT_TARGET_WAIT;
	}

	protected override void ProsessOnUpdate() {
		// Handles each request once: it clears the flag, rebuilds NewStaffList with the new sort
		// and hides the popup if it has finished closing.
		if ( request_staff_list_refresh ) {
			request_staff_list_refresh = false;

			NewStaffList_.Init();

			if ( is_close_ ) {
				gameObject.SetActive( false );
			}
		}
	}
}

public class StaffSortListOrder : MonoBehaviour {

	[SerializeField]
	private LocalizeTextMesh TextOrder;
	[SerializeField]
	private string DirAscendKey;
	[SerializeField]
	private string DirDescendKey;

	private TPP.MB.StaffSortDir dir;

	public TPP.MB.StaffSortDir sort_dir {
		get { return this.dir; }
	}

	public void Refresh( TPP.MB.StaffSortDir new_dir ) {
		dir = new_dir;
		RefreshText();
	}

	private void RefreshText() {
		// Any direction other than ascending is shown with the descending text.
		if ( this.dir == TPP.MB.StaffSortDir.STAFF_SORT_DIR_ASCEND ) {
			this.TextOrder.Key = DirAscendKey;
		}
		else {
			this.TextOrder.Key = DirDescendKey;
		}
	}

	private void ChangeDir() {
		// Flips only the local copy; StaffSortList reads sort_dir and saves it when the popup
		// closes.
		if ( this.dir == TPP.MB.StaffSortDir.STAFF_SORT_DIR_ASCEND ) {
			this.dir = TPP.MB.StaffSortDir.STAFF_SORT_DIR_DESCEND;
		}
		else {
			this.dir = TPP.MB.StaffSortDir.STAFF_SORT_DIR_ASCEND;
		}
		RefreshText();
	}

	private void Start() {
		GetComponent<tk2dUIItem>().OnClick += ChangeDir;
	}
}
