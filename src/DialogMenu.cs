using UnityEngine;

/// <summary>
/// Values 0 to 2 follow declaration order, so reordering changes their numbers.
/// </summary>
public enum DialogButtonKind
{
	kDialogButtonOkCancel,			// OK,CANCELボタン
	kDialogButtonOk,				// OKのみ
	kDialogButtonCancel				// CANCELのみ
}

public enum DialogMenuKind
{
	kDialogNotice,	// アップデート情報等のお知らせ用ダイアログ
	kDialogCaution,	// 「退踪」操作時などの確認用ダイアログ
	kDialogAlert,	// 「射殺」操作時などの確認用ダイアログ	
	kDialogNon		// タイトル・テキストクリア用ダイアログ
}
