using UnityEngine;

/// <summary>
/// 隊員ランクを指定するボタン
/// </summary>
public class SecurityStaffRankSetButton : SecuritySetButtonBase
{
	/// <summary>
	/// ランクテキストリスト
	/// </summary>
	static readonly string[] KillModeText =
	{
		"E",
		"D",
		"C",
		"B",
		"A",
		"A+",
		"A++",
		"S",
		"S+",
		"S++"
	};

	/// <summary>
	/// テキスト変更処理
	/// </summary>
	/// <param name="i_index">i_index</param>
	protected override void SetText(int i_index)
	{
		// Index 0 is "E" and 9 is "S++"; the enum's numeric order has to follow this list.
		_Text.SetText(KillModeText[i_index]);
	}

	/// <summary>
	/// 初期化
	/// </summary>
	protected override void Awake()
	{
		// Ten ranks, so the index wraps between "S++" and "E".
		max_index_ = KillModeText.Length;
	}
}
