/*
 * Builds and drives the scrollable staff list for one section. Init fetches that section's staff,
 * orders them with the sort key and direction stored for the section, wraps each in item data and
 * hands the list to the base list, which fills NewStaffListItem rows. Each row shows one staff
 * member's name, six section ranks, skill category and flags, and its check mark writes straight
 * back into the staff's stored checkbox state. Selecting a row recounts the checked staff for the
 * shared icons and the selection counter. Button masks are hidden while the list is open and are
 * restored, along with the help text, once it has closed.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewStaffList : NewBaseList<NewStaffList, NewStaffListItem, NewStaffListItemData> {

	[SerializeField]
	private List<tk2dUIMask> ButtonMaskList_;
	[SerializeField]
	private ArrangementIcon ArrangementIcon_;
	[SerializeField]
	private DisplayIcon DisplayIcon_;
	[SerializeField]
	private SpecialContactIcon SpecialContactIcon_;
	[SerializeField]
	private HelpTextObject HelpText_;
	[SerializeField]
	private SelectCounterObject SelectCounter_;

	/// <summary>
	/// Starts invalid, so Start builds nothing until SwitchList supplies a real section.
	/// </summary>
	TPP.MB.Section _Section = TPP.MB.Section.SECTION_INVALID;

	public TPP.MB.Section section {
		get { return _Section; }
	}

	public void RefreshItem() {
		for ( int i = 0; i < item_list_.Count; ++i ) {
			item_list_[i].Refresh();
		}
	}

	public void SwitchList( TPP.MB.Section section ) {
		// Rebuilds only on an actual change; switching to the section already shown leaves the
		// current rows untouched.
		if ( _Section != section ) {
			_Section = section;
			Init();
		}
	}

	private void RefreshOther() {
		// The count covers checked staff in every section, so the three icons stay enabled while
		// any staff anywhere is checked; with c = 0 all three are disabled and the counter shows
		// 0.
		int c = TPP.MB.Unity.StaffData.GetCountByCheckBoxStaff();
		ArrangementIcon_.SetEnabled( c > 0 );
		DisplayIcon_.SetEnabled( c > 0 );
		SpecialContactIcon_.SetEnabled( c > 0 );

		SelectCounter_.Refresh( c );
	}

	public void Init() {
		var List = new List<NewStaffListItemData>();
		// An invalid section, or one with no staff, still reaches Init(List) with an empty list,
		// so old rows are replaced and the counter is updated.
		if ( _Section != TPP.MB.Section.SECTION_INVALID ) {
			var StaffData_List = TPP.MB.Unity.StaffData.GetListByOnlySection( _Section );
			if ( StaffData_List.Count > 0 ) {
				// The section value is cast directly to a sort target, so the sort settings are
				// looked up under the same numeric value that StaffSortList uses when it saves
				// them.
				var StaffSortTarget_ = (TPP.MB.StaffSortTarget) _Section;
				var SortDir_ = TPP.MB.StaffController.GetStaffSortDir( StaffSortTarget_ );
				var SortKey_ = TPP.MB.StaffController.GetStaffSortKey( StaffSortTarget_ );

				// Sorting runs on a separate array of indices, and the StaffData objects
				// themselves are not moved.
				var StaffIndex_Array = StaffData_List.ConvertAll<TPP.MB.StaffIndex>( d => d.staff_index ).ToArray();
				TPP.MB.StaffController.SortStaffList( StaffIndex_Array, SortKey_, StaffSortTarget_, SortDir_ );
				// Each StaffData is re-pointed by position, so afterwards element i describes the
				// i-th sorted staff and has fresh seed data from Set; e.g. indices [4,1,7] sorted
				// to [1,4,7] make element 0 describe staff 1.
				for ( int i = 0; i < StaffData_List.Count; ++i ) {
					StaffData_List[i].Set( StaffIndex_Array[i] );
				}
				foreach ( var data in StaffData_List ) {
					var data_ = new NewStaffListItemData();
					data_.param_ = data;
					List.Add( data_ );
				}
			}
		}
		Init( List );

		RefreshOther();
	}

	public override void Clear() {
		base.Clear();
		// Beyond the base clear, destroys every row GameObject and empties both lists, so the next
		// Init has to create new rows.
		_BoneManager.Clear();
		data_list_.Clear();
		for ( var i = 0; i < item_list_.Count; ++i ) {
			Destroy( item_list_[i].gameObject );
			item_list_[i] = null;
		}
		item_list_.Clear();
	}

	protected override void Open() {
		base.Open();
		// The masks stay off for as long as the list is shown and are switched back on only in
		// OnCompleteClose, so these two overrides must stay paired.
		foreach ( var buttonMask in ButtonMaskList_ ) {
			buttonMask.gameObject.SetActive( false );
		}
	}

	protected override void OnCompleteOpen() {
		base.OnCompleteOpen();
		HelpText_.SetDesc( HelpTextObject.DescType.STAFF_SELECT );
	}

	protected override void OnCompleteClose() {
		base.OnCompleteClose();
		foreach ( var buttonMask in ButtonMaskList_ ) {
			buttonMask.gameObject.SetActive( true );
		}
		HelpText_.SetDesc( HelpTextObject.DescType.DEFAULT );
	}

	protected override void Select( NewStaffListItem list_item ) {
		base.Select( list_item );
		// A row selection can change which staff are checked, so the icons and the counter are
		// recounted afterwards.
		this.RefreshOther();
	}

	protected override void Start() {
		base.Start();
		// Rows are built here only when a section was set before the component started; otherwise
		// SwitchList builds them.
		if ( _Section != TPP.MB.Section.SECTION_INVALID ) {
			// データが正常にセットされていたら
			Init();
		}
	}
}

public class NewStaffListItem : NewBaseListItem<NewStaffListItem, NewStaffListItemData> {

	[SerializeField]
	private LocalizeTextMesh TextFirstName;
	[SerializeField]
	private LocalizeTextMesh TextLastName;

	[SerializeField]
	private StaffSectionRankObject Combat_;
	[SerializeField]
	private StaffSectionRankObject Develop_;
	[SerializeField]
	private StaffSectionRankObject BaseDev_;
	[SerializeField]
	private StaffSectionRankObject Support_;
	[SerializeField]
	private StaffSectionRankObject Spy_;
	[SerializeField]
	private StaffSectionRankObject Medical_;

	[SerializeField]
	private tk2dSprite tk2dCheckBox;
	[SerializeField]
	private tk2dSprite tk2dCheckMark;
	[SerializeField]
	private tk2dSprite tk2dExistSkill;

	[SerializeField]
	private GameObject ObjectToggle;
	[SerializeField]
	private GameObject ObjectSpecialContact;
	[SerializeField]
	private GameObject ObjectMission;

	public NewStaffListItemData data {
		get { return data_; }
	}

	public void Refresh() {
		// Clears first so that an empty slot or a previous staff member's values never stay
		// visible, then fills everything from the staff's cached seed data.
		Clear();

		if ( is_exist == false ) {
			return;
		}

		var param = data_.param_;
		var seed_param = param.seed_param;
		// Both name ids go through TextFirstName as one formatted string; TextLastName keeps the
		// blank that Clear gave it.
		TextFirstName.SetFormat2( "{0} {1}", new string[] { seed_param.firstNameId, seed_param.lastNameId } );

		Combat_.Setup( ( seed_param.combat_rank ), param.IsUpperSectionRank( TPP.MB.Section.SECTION_COMBAT ) );
		Develop_.Setup( ( seed_param.develop_rank ), param.IsUpperSectionRank( TPP.MB.Section.SECTION_DEVELOP ) );
		BaseDev_.Setup( ( seed_param.base_dev_rank ), param.IsUpperSectionRank( TPP.MB.Section.SECTION_BASE_DEV ) );
		Support_.Setup( ( seed_param.support_rank ), param.IsUpperSectionRank( TPP.MB.Section.SECTION_SUPPORT ) );
		Spy_.Setup( ( seed_param.spy_rank ), param.IsUpperSectionRank( TPP.MB.Section.SECTION_SPY ) );
		Medical_.Setup( ( seed_param.medical_rank ), param.IsUpperSectionRank( TPP.MB.Section.SECTION_MEDICAL ) );

		// Goes through Select, which also writes checkbox_visible back, so a stored check on a
		// staff member who is no longer checkable is cleared here.
		Select( param.checkbox_visible );
		ObjectToggle.SetActive( param.checkable );
		ObjectSpecialContact.SetActive( param.special_contract );
		ObjectMission.SetActive( param.is_locked );
		SetSkillIcon( seed_param.skill_id );
	}

	public void Clear() {
		// Resets every visual to a blank state; Refresh relies on this to hide rows without data
		// and any flag the new staff member does not set.
		TextFirstName.Key = string.Empty;
		TextFirstName.SetText( " " );
		TextLastName.Key = string.Empty;
		TextLastName.SetText( " " );

		Combat_.Setup( " ", false );
		Develop_.Setup( " ", false );
		BaseDev_.Setup( " ", false );
		Support_.Setup( " ", false );
		Spy_.Setup( " ", false );
		Medical_.Setup( " ", false );

		ObjectToggle.SetActive( false );
		tk2dCheckBox.GetComponent<Renderer>().enabled = false;
		tk2dCheckMark.GetComponent<Renderer>().enabled = false;

		ObjectSpecialContact.SetActive( false );
		ObjectMission.SetActive( false );

		tk2dExistSkill.gameObject.SetActive( false );
	}

	public void VisibleSpecialContact( bool visible ) {
		// Only staff who can change their special contract react; for the others the marker keeps
		// the state Refresh gave it.
		if ( data_.param_.changeble_special_contract ) {
			ObjectSpecialContact.SetActive( visible );
		}
	}

	private void SetSkillIcon( TPP.MB.StaffSkillId skill_id ) {
		tk2dExistSkill.gameObject.SetActive( true );
		// The four category checks run in order and the first match picks the sprite id; a skill
		// that matches none keeps the initial id. The icon object is switched on for every row
		// that has data.
		int skillType = 95;
		if ( TPP.MB.StaffController.IsCombatSkill( skill_id ) ) {
			skillType = 89;
		}
		else
		if ( TPP.MB.StaffController.IsDevelopSkill( skill_id ) ) {
			skillType = 91;
		}
		else
		if ( TPP.MB.StaffController.IsSupportSkill( skill_id ) ) {
			skillType = 96;
		}
		else
		if ( TPP.MB.StaffController.IsMedicalSkill( skill_id ) ) {
			skillType = 88;
		}
		tk2dExistSkill.SetSprite( skillType );
	}

	public override void SetData( NewStaffListItemData data, bool is_exist ) {
		base.SetData( data, is_exist );
		Refresh();
	}

	public override void Select( bool is_select ) {
		base.Select( is_select );
		// A check sticks only when the staff member is checkable: Select(true) on a non-checkable
		// staff member stores false. The empty box and the mark are never shown together.
		data_.param_.checkbox_visible = is_select && data_.param_.checkable;
		tk2dCheckBox.GetComponent<Renderer>().enabled = !data_.param_.checkbox_visible;
		tk2dCheckMark.GetComponent<Renderer>().enabled = data_.param_.checkbox_visible;
	}

	protected override void OnClickUIItem( tk2dUIItem item ) {
		base.OnClickUIItem( item );
	}
}

public class NewStaffListMask : BoneListMask {

	[SerializeField]
	private int _StaffBoneSortingOrder;
	[SerializeField]
	private List<tk2dUIMask> _StaffBoneTopMask = new List<tk2dUIMask>();
	[SerializeField]
	private List<tk2dUIMask> _StaffBoneBottomMask = new List<tk2dUIMask>();

	private void Start() {
		foreach ( var TopMask in _StaffBoneTopMask ) {
			// Gives every top and bottom mask renderer the same configured sorting order once, at
			// start.
			TopMask.GetComponent<Renderer>().sortingOrder = _StaffBoneSortingOrder;
		}
		foreach ( var BottomMask in _StaffBoneBottomMask ) {
			BottomMask.GetComponent<Renderer>().sortingOrder = _StaffBoneSortingOrder;
		}
	}
}
