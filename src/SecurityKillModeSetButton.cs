using UnityEngine;

/// <summary>
/// 殺害モードを指定するボタン
/// </summary>
public class SecurityKillModeSetButton : SecuritySetButtonBase
{
	/// <summary>
	/// テキストリスト
	/// </summary>
	static readonly string[] KillModeText =
	{
		"mb_fob_sec_nokill",
		"mb_fob_sec_kill"
	};

	/// <summary>
	/// テキスト変更処理
	/// </summary>
	/// <param name="i_index">i_index</param>
	protected override void SetText(int i_index)
	{
		// Index 0 is no-kill, the order that SecurityDetailTotalSetting relies on.
		_Text.Key = KillModeText[i_index];
	}

	/// <summary>
	/// 初期化
	/// </summary>
	protected override void Awake()
	{
		// Two choices, so left and right simply toggle between them.
		max_index_ = KillModeText.Length;
	}
}
