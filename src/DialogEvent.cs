/*
 * Drives the contents and look of the single dialog view that DialogManager shows and hides. Init
 * must run once before any open: it caches the three text meshes, finds the OK, No and error-code
 * objects by name, and records the button layout positions. The open methods set the message,
 * either from a localisation key or as literal text. Open then colours the window and texts by
 * menu kind and lays out the buttons. Button clicks route back through Close to
 * DialogManager.Close, which owns the open state and the callback.
 */
using UnityEngine;
using System.Collections.Generic;

//!　ダイアログのイベント

public class DialogEvent : MonoBehaviour {
	//! メインメッセージ

	[SerializeField]
	LocalizeTextMesh main_info_text;
	//！　ONメッセージ
	[SerializeField]
	LocalizeTextMesh    ok_text;
	//！　OFFメッセージ
	[SerializeField]
	LocalizeTextMesh    no_text;
	//! エラーコード表示
	[SerializeField]
	LocalizeTextMesh error_code_text;
	//!　ONのダイアログ
	[SerializeField]
	tk2dUIItem          _AgreeButton;
	//！　OFFのダイアログ
	[SerializeField]
	tk2dUIItem          _DisAgreeButton;
	//! ウィンドウスプライト
	[SerializeField]
	tk2dSlicedSprite window_sprite_;
	/// <summary>
	/// These sprites are recoloured with the same text colour as the labels on each open.
	/// </summary>
	[SerializeField]
	List<tk2dSlicedSprite>        dialog_sprite_list = new List<tk2dSlicedSprite>();
	
	//!　ダイアログのテキスト

	List<TextMesh>      dialog_text_list   = new List<TextMesh>();
	//! ボタン用ゲームオブジェクトです。
	GameObject ok_button_obj, no_button_obj;
	//! 初期ボタン位置
	List<Vector3> init_button_pos = new List<Vector3>();
	//! エラーフォンローググループです。
	GameObject error_obj;

	/// <summary>
	/// Each kind's table holds three colours written as 0–255 components and divided by 255 into
	/// Unity's 0–1 range, so 45 becomes about 0.176. Open uses entry 0 for the window and entry 2
	/// for the texts and listed sprites.
	/// </summary>
	static Color[] NoticeColors =  {
		new Color(45.0f,  45.0f,  45.0f,  255.0f) / 255.0f,
		new Color(150.0f, 150.0f, 150.0f, 255.0f) / 255.0f,
		new Color(219.0f, 234.0f, 245.0f, 255.0f) / 255.0f,
	};
	
	static Color[] CautionColors = {
		new Color(77.0f,  65.0f,  16.0f,  255.0f) / 255.0f,
		new Color(241.0f, 206.0f, 60.0f,  255.0f) / 255.0f,
		new Color(255.0f, 229.0f, 127.0f, 255.0f) / 255.0f,
	};
	
	static Color[] AlertColors = {
		new Color(69.0f,  25.0f,  12.0f,  255.0f) / 255.0f,
		new Color(229.0f, 124.0f, 91.0f,  255.0f) / 255.0f,
		new Color(255.0f, 160.0f, 127.0f, 255.0f) / 255.0f,
	};

	/// <summary>
	/// Open indexes this list by (int)DialogMenuKind, so its order must match that enum's numeric
	/// values for notice, caution and alert.
	/// </summary>
	static List<Color[]> color_list = new List<Color[]>{NoticeColors, CautionColors, AlertColors};
		
	//!　初期化

	public void Init()
	{
		dialog_text_list.Add(main_info_text.GetComponent<TextMesh>());
		dialog_text_list.Add(ok_text       .GetComponent<TextMesh>());
		dialog_text_list.Add(no_text       .GetComponent<TextMesh>());
		// GameObject.Find returns only active objects, so these must be active in the scene when
		// Init runs.
		ok_button_obj = GameObject.Find("OkButton");
		no_button_obj = GameObject.Find("NoButton");
		error_obj     = GameObject.Find("ErrorCode");
		init_button_pos.Add(ok_button_obj.transform.localPosition);
		init_button_pos.Add(no_button_obj.transform.localPosition);
		// The third slot centres a lone button: x and z are 0 and y is the OK button's, and it is
		// used whenever only one button is shown.
		init_button_pos.Add(new Vector3(0, init_button_pos[0].y, 0));
		error_obj.SetActive(false);
	}
	
	//!　ダイアログを開きます。（引数にエラーコードが必要なものを使います。）

	public void OpenErrorCode(int errorCode)
	{
		// D4 pads to four digits, so code 12 shows as ERROR CODE: 0012.
		error_code_text.SetText(string.Format("ERROR CODE: {0:D4}", errorCode));
		mgappErrorCode errCode = (mgappErrorCode)errorCode;
		var menu_kind = DialogMenuKind.kDialogAlert;
		// Only RESULT_W_TAPE_MUTE gets the caution style. Every other code opens as an alert,
		// which also shows the error code line.
		if (errCode == mgappErrorCode.RESULT_W_TAPE_MUTE)
			menu_kind = DialogMenuKind.kDialogCaution;
		OpenKey(mgappErrorCodeEXT.ToErrorKey(errCode), menu_kind, DialogButtonKind.kDialogButtonOk);
	}

	public void OpenErrorCode(mgappErrorCode errorCode)
	{
		// The absolute value is shown, so code -12 displays as 0012.
		error_code_text.SetText(string.Format("ERROR CODE: {0:D4}", Mathf.Abs((int)errorCode)));
		var menu_kind = DialogMenuKind.kDialogAlert;
		if (errorCode == mgappErrorCode.RESULT_W_TAPE_MUTE)
			menu_kind = DialogMenuKind.kDialogCaution;
		OpenKey(mgappErrorCodeEXT.ToErrorKey(errorCode), menu_kind, DialogButtonKind.kDialogButtonOk);
	}
	
	//!　ダイアログを開く
	
	public void OpenKey(string msg_key, DialogMenuKind menu, DialogButtonKind button)
	{
		main_info_text.Key = string.Empty;
		main_info_text.SetText(string.Empty);
		main_info_text.Key = msg_key;
		Open(menu, button);
	}
	
	//!　ダイアログを開く
	
	public void OpenText(string text, DialogMenuKind menu, DialogButtonKind button)
	{
		main_info_text.Key = string.Empty;
		main_info_text.SetText(text);
		Open(menu, button);
	}

	void Open(DialogMenuKind menu, DialogButtonKind button)
	{
		SetButtonKind(button);
		// The error code line is visible only for alerts.
		error_obj.SetActive(menu == DialogMenuKind.kDialogAlert);
		window_sprite_.color = color_list[(int)menu][0];
		foreach (var dialog in dialog_text_list)
		{
			dialog.color = color_list[(int)menu][2];
		}
		foreach (var dialog in dialog_sprite_list)
		{
			dialog.color = color_list[(int)menu][2];
		}
	}
	
	void Close(bool agree)
	{
		// Hides the error code before DialogManager runs the close and any callback.
		error_obj.SetActive(false);
		Common.Instance().GetManager<DialogManager>().Close(agree);
	}

	//!　ONのダイアログ
	
	void OnAgree()
	{
		Close(true);
	}
	
	//!　OFFのダイアログ
	
	void OnDisagree()
	{
		Close(false);
	}
	//! 配置の変更を行います。
	void SetButtonKind(DialogButtonKind button_kind)
	{
		// Kinds not listed here leave both buttons as they were.
		switch (button_kind)
		{
		case DialogButtonKind.kDialogButtonOk:
			ok_button_obj.SetActive(true);
			no_button_obj.SetActive(false);
			ok_button_obj.transform.localPosition = init_button_pos[2];
			break;
		case DialogButtonKind.kDialogButtonOkCancel:
			ok_button_obj.SetActive(true);
			no_button_obj.SetActive(true);
			ok_button_obj.transform.localPosition = init_button_pos[0];
			no_button_obj.transform.localPosition = init_button_pos[1];
			break;
		case DialogButtonKind.kDialogButtonCancel:
			ok_button_obj.SetActive(false);
			no_button_obj.SetActive(true);
			no_button_obj.transform.localPosition = init_button_pos[2];
			break;
		}
	}

	//! 有効化された時の戻りアクション	
	void OnEnable()
	{
		// Subscribing on enable and unsubscribing on disable keeps one handler per button while
		// the dialog is active and none while it is hidden.
		_AgreeButton.OnClick    += OnAgree;
		_DisAgreeButton.OnClick += OnDisagree;
	}

	//! 無効化された時の戻りアクション

	void OnDisable()
	{
		_AgreeButton.OnClick    -= OnAgree;
		_DisAgreeButton.OnClick -= OnDisagree;
	}
}
