using UnityEngine;

/// <summary>
/// 警備兵ランクを指定するボタン
/// </summary>
public class SecurityEquipGradeSetButton : SecuritySetButtonBase
{
	/// <summary>
	/// ランクテキストリスト
	/// </summary>
	static readonly string[] SecuritySoldierEquipGradeText =
	{
		"1",
		"2",
		"3",
		"4",
		"5",
		"6",
		"7"
	};

	/// <summary>
	/// テキスト変更処理
	/// </summary>
	/// <param name="i_index">i_index</param>
	protected override void SetText(int i_index)
	{
		// Index 0 shows "1"; valid indices are 0..6.
		_Text.SetText(SecuritySoldierEquipGradeText[i_index]);
	}

	/// <summary>
	/// 初期化
	/// </summary>
	protected override void Awake()
	{
		// Sets the wrap range to the seven grades, so pressing right past 7 goes back to 1.
		max_index_ = SecuritySoldierEquipGradeText.Length;
	}
}
