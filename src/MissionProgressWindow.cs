/*
 * Shows a fixed, inspector-assigned list of mission checkpoints, each with an icon chosen from a
 * bit-flag task value. Init hides every checkpoint. SetCheckPoint range-checks the index, then
 * maps the flag to a texture index through GetTaskTexture and looks up the name in
 * icon_texture_list_. It then activates the entry and passes the MissionCheckPoint either the
 * given text or a fixed unknown-marker key. Checkpoints not set after Init stay hidden.
 */
using UnityEngine;
using System.Collections.Generic;

// ミッション進行状況表示ウィンドウを取り扱うクラス
// 未クリア クリアは登録状態によって変わる
// 未クリアでも開示フラグ管轄によって表示が変わる
public class MissionProgressWindow : MonoBehaviour
{
	/// <summary>
	/// Entries are indexed by TaskTexture values, so the list needs four names for every texture to
	/// be reachable. A shorter list makes SetCheckPoint return early for the higher values.
	/// </summary>
	[Tooltip("タスクの状態によって切り替わるアイコンのテクスチャ名を登録")]
	[SerializeField] List<string> icon_texture_list_ = new List<string>();

	[Tooltip("ミッションタスク リストを登録")]
	[SerializeField] List<MissionCheckPoint> checkpoint_list_ = new List<MissionCheckPoint>();

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}

	// ウィンドウ初期化
	public void Init()
	{
		// ミッションチェックポイント初期化
		for (int checkpoint_i = 0; checkpoint_i < checkpoint_list_.Count; ++checkpoint_i) {
			checkpoint_list_[checkpoint_i].gameObject.SetActive(false);
		}
	}

	// 登録されているミッションチェックポイントに表示を行う
	// index:表示を行うインデックス task : タスクの状態 text : 表示を行う内容
	public void SetCheckPoint(int index, int task, string text)
	{
		// インデックスの範囲外の場合は終了
		if (ListIndexCheck(index) == false) {
			return;
		}

		TaskTexture texture_index = GetTaskTexture(task);
		// テクスチャの範囲外なら終了
		if (TextureIndexCheck((int)texture_index) == false) {
			return;
		}

		// インデックスからテクスチャ名を取得
		string texture_name = icon_texture_list_[ (int)texture_index ];
		// The entry is activated only after both range checks pass, so a bad index or a missing
		// texture name leaves its visibility as it was.
		checkpoint_list_[index].gameObject.SetActive(true);

		// 未知の表記を表示するかどうか
		if (IsChangeUnkown(task)) {
			// The unknown marker is used only when the UnKnown bit is set and neither clear bit
			// is, which matches the Unknown texture picked for the same flag.
			checkpoint_list_[index].SetCheckPoint(texture_name, "marker_info_unknown");
		}
		else {
			// チェックポイントを表示を行う
			checkpoint_list_[index].SetCheckPointText(texture_name, text);
		}
	}

    // === ウィンドウ関連のプライベート関数 ===
	// 要素の範囲外インデックスの確認
	bool ListIndexCheck(int index)
	{
		// インデックスが0未満 または 要素数以上
		if (index < 0 || index >= checkpoint_list_.Count) {
			return false;
		}
		return true;
	}

	// 指定したインデックスがアイコンテクスチャの範囲外
	bool TextureIndexCheck(int texture_index)
	{
		// インデックスが0未満 または 要素数以上
		if (texture_index < 0 || texture_index >= icon_texture_list_.Count) {
			return false;
		}
		return true;
	}

    // ミッション状態 管理フラグごと
    enum MissionTask
    {
        /// <summary>
        /// Each value is a single bit, so several states can be combined in the int task argument
        /// and tested separately with the Is helpers.
        /// </summary>
        None		= 0,
        NewTask     = ( 1 << 0 ),   // 新規追加タスク
        Complete	= ( 1 << 1 ),   // 達成完了
        Failed		= ( 1 << 2 ),   // 失敗
        Completed	= ( 1 << 3 ),   // 完了
		UnKnown		= ( 1 << 4 ),	// 未知状態
    }
	
    // ミッション状態 表示テクスチャ
    enum TaskTexture
    {
        /// <summary>
        /// These values are used directly as indices into icon_texture_list_.
        /// </summary>
        BoxOnly		= 0,            // 枠のみ
        Complete	= 1,            // クリア
        Completed	= 2,            // 達成完了
		Unknown		= 3,			// 未知状態
    }

	// タスクの状態に応じたテクスチャの選別
	TaskTexture GetTaskTexture(int task)
	{
		// Checks run in the order Complete, Completed, UnKnown, so with several bits set the first
		// match wins. For example, 0b10010 (Complete plus UnKnown) gives TaskTexture.Complete.
		if (IsClear(task)) {
			return TaskTexture.Complete;
		}
		if (IsCleared(task)) {
			return TaskTexture.Completed;
		}
		if (IsUnknown(task)) {
			return TaskTexture.Unknown;
		}
		// Failed and an unrecognised flag both fall through to the plain box, so None and Failed
		// look the same.
		if (IsFail(task)) {
			return TaskTexture.BoxOnly;
		}
		return TaskTexture.BoxOnly;
	}

	// 未知を表示するかどうか
	bool IsNew(int flag)      { return (0 != (flag & (int)MissionTask.NewTask)); }
	bool IsClear(int flag)    { return (0 != (flag & (int)MissionTask.Complete)); }
	bool IsFail(int flag)     { return (0 != (flag & (int)MissionTask.Failed)); }
	bool IsCleared(int flag)  { return (0 != (flag & (int)MissionTask.Completed)); }
    bool IsUnknown(int flag)  { return (0 != (flag & (int)MissionTask.UnKnown)); }
	/// <summary>
	/// For example, 0b10000 (UnKnown only) returns true, while 0b10010 returns false because the
	/// Complete bit is also set.
	/// </summary>
	bool IsChangeUnkown(int flag)
	{
		if (IsClear(flag) || IsCleared(flag)) {
			return false;
		}
		// 達成完了はしていないが 未知状態の場合 未知を表示する
		if (IsUnknown(flag)) {
			return true;
		}

		return false;
	}
}
