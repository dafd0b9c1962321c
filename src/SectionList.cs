/*
 * Runs the window for assigning checked staff to a section. On start one item is built for each
 * opened section, and Open plays the window animation before resetting selection and refreshing
 * the items. Clicking an item selects it and previews the checked staff count; clicking it again
 * or deciding opens a confirmation dialog. Agreeing either assigns the checked staff to that
 * section or, for the invalid section, marks them for removal, then refreshes the tabs and staff
 * list and closes.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using TPP.MB.Unity;

/// <summary>
/// スタッフを部隊に配置させる画面, Controlマネージャー
/// </summary>

public class SectionList : StaffManageBehaviour
{
	[Serializable]
	private struct SectionRow
	{
		public Transform item;
		public TPP.MB.Section section;
	}

	[SerializeField]
	private SectionListItem PrefabItem;
	[SerializeField]
	private List<SectionRow> SectionRowList = new List<SectionRow>();
	[SerializeField]
	private SubWindow Window;
	[SerializeField]
	private NewStaffList NewStaffList_;
	[SerializeField]
	private TabManage TabManager_;
	[SerializeField]
	private HelpTextObject HelpText;

	private List<SectionListItem> _item_list = new List<SectionListItem>();
	private SectionListItem _last_select_item;
	private SectionDataList _data_list;
	
	
	/// <summary>
	/// Recounted on every open and passed to the selected item's preview.
	/// </summary>
	private int _select_num;	//現在選択中のスタッフの数
	public SectionDataList data_list { set { _data_list = value; } }
	
	
	public bool is_open { get{return is_open_;} }
	private bool is_open_;
	private bool is_close_;
	private bool opening_;
	private bool closing_;
	private Coroutine close_routine_;
	
	//開く
	public void Open()
	{
		// Open is allowed while closing: it stops the stored close coroutine and clears the
		// closing flag so the window can reopen.
		if (is_open_ || opening_) return;

		transform.localPosition = Vector3.zero;
		is_close_ = false;
		opening_ = true;

		HelpText.SetDesc(HelpTextObject.DescType.STAFF_ASSIGN);

		gameObject.SetActive(true);
		Window.Open();

		StartCoroutine(OpenCoroutine());
		if (close_routine_ != null) {
			StopCoroutine(close_routine_);
			close_routine_ = null;
			closing_ = false;
		}
	}
	
	private IEnumerator OpenCoroutine()
	{
		//遷移アニメーションの終了待ち
		while (Window.is_opening) yield return 0;

		_select_num = StaffData.GetCountByCheckBoxStaff();
		// Selection is reset each time the window opens.
		_item_list.ForEach(item => { item.Select(false); });
		_last_select_item = null;

		Refresh();

		is_open_ = true;
		opening_ = false;
	}
	
	//閉じる
	public void Close()
	{
		// Close returns early when already closed or closing.
		if (is_close_ || closing_) return;
		if (!gameObject.activeSelf) return;

		is_open_ = false;
		closing_ = true;
		HelpText.SetDesc(HelpTextObject.DescType.DEFAULT);

		Window.Close();

		close_routine_ = StartCoroutine(CloseCoroutine());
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

	public void Refresh()
	{
		_item_list.ForEach(item => { item.Refresh(); });
	}

	private void SetupContents()
	{
		SectionData section_data;

		int row = 0;
		// Sections that are not opened are skipped and take no row; items fill the row transforms
		// in list order, so with three opened sections only the first three row transforms are
		// used.
		foreach(SectionRow section_row in SectionRowList)
		{
			section_data = _data_list.GetData(section_row.section);
			if (!section_data.open_flag) continue;

			SectionListItem instance = Instantiate(PrefabItem) as SectionListItem;

			instance.transform.parent = SectionRowList[row++].item;
			instance.transform.localPosition = Vector3.zero;
			instance.transform.localScale = Vector3.one;
			instance.on_decision = OnDecision;
			instance.on_click = OnSerect;
			instance.AddEventOnDown(Window.OnDragStart);
			instance.AddEventOnRelease(Window.OnDragEnd);

			instance.Setup(section_data);

			_item_list.Add(instance);
		}

		// Content height is 4 per placed item plus 1, e.g. three items give 41 by 13.
		Window.ChangeContentsSize(new Vector2(41, 4 * row + 1));
	}

	private void OnSerect(SectionListItem new_item)
	{
		//前に選択中のアイテムと同じだったら決定を押したのと同じ動作
		if (_last_select_item == new_item) {
			new_item.Decision();
			return;
		}

		//前に選択していたアイテムを変える
		if (_last_select_item != null) {
			_last_select_item.Select(false);
			// The previous item's preview is reset to zero.
			_last_select_item.CalcParam(0, false);
		}

		//文字色を変える
		new_item.Select(true);

		//スタッフの文字色を変える
		new_item.CalcParam(_select_num, true);
		
		_last_select_item = new_item;

		HelpText.SetSectionDesc(_last_select_item.data.section);
	}

	private void OnDecision(SectionListItem item)
	{
		OpenDialog(item);
	}

	private void OpenDialog(SectionListItem item)
	{
		DialogManager dialog_manager = Common.Instance().GetManager<DialogManager>();
		// The callback is set per dialog and cleared after the answer.
		dialog_manager.action_agree = OnDialogActionAgree;

		// The invalid section is used for dismissal: it shows a localisation key, while other
		// sections build the question from the section name.
		if (item.data.section != TPP.MB.Section.SECTION_INVALID) {
			string text = item.section_name + " に配置しますか？";

			dialog_manager.OpenTextString(text,
										   DialogMenuKind.kDialogNotice,
										   DialogButtonKind.kDialogButtonOkCancel);

		}else{
			string text = "mb_popup_staff_fire";

			//"解雇しますか？（現在選択しているスタッフを新選択から除外します）"というメッセージを表示するダイアログ
			dialog_manager.OpenTextKey (text,
			                            DialogMenuKind.kDialogNotice,
			                            DialogButtonKind.kDialogButtonOkCancel);
		}
	}
	
	private void OnDialogActionAgree(bool isOk)
	{
		if (isOk) StartCoroutine (SetSectionAndRefresh());
		
		DialogManager dialog_manager = Common.Instance().GetManager<DialogManager>();
		dialog_manager.action_agree = null;
	}

	private IEnumerator SetSectionAndRefresh()
	{
		// The target is taken from the last selected item, not from the item passed to OpenDialog.
		TPP.MB.Section to_section = _last_select_item.data.section;
		if (to_section != TPP.MB.Section.SECTION_INVALID) {
			StaffData.AssignSection(to_section);
		} else {
			// For dismissal each checked staff member is flagged for removal and unchecked.
			List<StaffData> staffs = StaffData.GetList();
			staffs = staffs.FindAll(d => d.checkbox_visible);
			foreach(StaffData staff in staffs) {
				staff.remove_flag = true;
				staff.checkbox_visible = false;
			}
		}

		// Waits one frame after the data change before refreshing the tab, rebuilding the staff
		// list and closing.
		yield return 0;
		TabManager_.SetTabActive(TabManager_.GetTabSection());
		TabManager_.RefreshTab();
		NewStaffList_.Init();
		Close();
	}

	#region ManageBehaviourを継承したクラスの処理
	//ManageBehaviourを継承したクラスで使用。親クラスのメソッドを上書きして処理を可能にする
	protected override void ProsessOnStart()
	{
		SetupContents();
	}
	#endregion
}
