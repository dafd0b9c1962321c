/*
 * Owns the open and closed state of one modal dialog and blocks other input while it shows.
 * current_menu_kind doubles as the open flag: each open call is ignored unless it is kDialogNon.
 * An accepted call sets it, activates the root and lets DialogEvent fill in the content. Close
 * resets it, hides the root, schedules input to resume and hands the result to the pending
 * callback once. OnStart must run before any open, since it caches the pause service and
 * initialises DialogEvent.
 */
using System;
using System.Collections;
using UnityEngine;

//!　ダイアログマネージャー

public class DialogManager : BaseManager
{
	//!　ダイアログを閉じるときに使うコールバック

	Action<bool> action_agree_;
	//!　ダイアログのメニューの種類

	DialogMenuKind current_menu_kind = DialogMenuKind.kDialogNon;

	[SerializeField]
	GameObject dialog_root_obj_;
	[SerializeField]
	DialogEvent dialog_event_;
	//! インプットポーズサービスの取得
	InputPauseService pause_service_;
	const string dialog_layer_mask_name = "Dialog";
	LayerMask dialog_layer_mask_;

	//! ダイアログが開いているかどうか
	public bool isOpen                  { get { return dialog_root_obj_.activeSelf; } }
	//! アクションのアジェネレーター
	public Action<bool> action_agree    { set { if (action_agree_ == null) { action_agree_ = value; } } }
	//! 現在のダイアログメニューのタイプを返します。
	public DialogMenuKind GetDialogMenuKind { get { return current_menu_kind; } }

	//!　ダイアログを開く(文章)
	
	public void OpenTextString(string text, DialogMenuKind menu, DialogButtonKind button)
	{
		// If a dialog is already open, this request is dropped, not queued.
		if (current_menu_kind == DialogMenuKind.kDialogNon)
		{
			current_menu_kind = menu;
			DialogOpen();
			dialog_event_.OpenText(text, current_menu_kind, button);
		}
	}

	//!　ダイアログを開く（表示key）

	public void OpenTextKey(string key, DialogMenuKind menu, DialogButtonKind button)
	{
		if (current_menu_kind == DialogMenuKind.kDialogNon)
		{
			current_menu_kind = menu;
			DialogOpen();
			dialog_event_.OpenKey(key, current_menu_kind, button);
		}
	}

	//!　ダイアログを開く(エラーコード)

	public void OpenErrorCode(int errorCode)
	{
		if (current_menu_kind == DialogMenuKind.kDialogNon)
		{
			current_menu_kind = DialogMenuKind.kDialogAlert;
			DialogOpen();
			dialog_event_.OpenErrorCode(errorCode);
		}
	}

	//!　ダイアログを開く(エラーコード)
	
	public void OpenErrorCode(mgappErrorCode errorCode)
	{
		if (current_menu_kind == DialogMenuKind.kDialogNon)
		{
			current_menu_kind = DialogMenuKind.kDialogAlert;
			DialogOpen();
			dialog_event_.OpenErrorCode(errorCode);
		}
	}
	
	//!　ダイアログを閉じる

	public void Close(bool agree)
	{
		if (current_menu_kind != DialogMenuKind.kDialogNon)
		{
			// State is reset before the callback runs, so the callback may open a new dialog. The
			// callback is also cleared before it is invoked, so it runs only once and a fresh one
			// can be set.
			current_menu_kind = DialogMenuKind.kDialogNon;
			dialog_root_obj_.SetActive(false);
			// Started by name so that DialogOpen can cancel it with StopCoroutine(string), which
			// stops only coroutines started by string.
			StartCoroutine("OnCloseCoroutine");

			if (action_agree_ != null)
			{
				var action = action_agree_;
				action_agree_ = null;
				action(agree);
			}
		}
	}

	//! 開始
	public override void OnStart()
	{
		this.pause_service_ = Common.Instance().GetManager<CommonUIManager>().InputPauseService;
		// NameToLayer returns the layer index, and shifting 1 by that index makes a single-bit
		// mask for the Dialog layer.
		dialog_layer_mask_ = 1 << LayerMask.NameToLayer(dialog_layer_mask_name);

		dialog_event_.Init();
		dialog_root_obj_.SetActive(false);
	}

	//! ダイアログ表示
	void DialogOpen()
	{
		// Cancels a pending close so input is not released half a second after this dialog opens.
		StopCoroutine("OnCloseCoroutine");
		dialog_root_obj_.SetActive(true);
		StartCoroutine(RateInputPossibleCoroutine());
	}

	//! ダイアログが表示されている間のみ、タッチ関係避けるため

	IEnumerator RateInputPossibleCoroutine()
	{
		// All gestures pause at once; after 0.5 seconds input is narrowed to the Dialog layer.
		pause_service_.InputPause(true, InputPauseService.GesturePause.All);
		yield return new WaitForSeconds(0.5f);
		pause_service_.InputLayerSet(dialog_layer_mask_);
	}

	IEnumerator OnCloseCoroutine()
	{
		yield return new WaitForSeconds(0.5f);
		// Input resumes only if no dialog was reopened during the wait.
		if (!dialog_root_obj_.activeSelf)
		{
			pause_service_.InputPause(false, InputPauseService.GesturePause.All);
		}
	}
}
