using UnityEngine;

/// <summary>
/// 警備兵射程を指定するボタン
/// </summary>
public class SecurityEquipRangeSetButton : SecuritySetButtonBase
{
	/// <summary>
	/// ランクテキストリスト
	/// </summary>
	static readonly string[] SecuritySoldierEquipRangeText =
	{
		"mb_fob_sec_near_rng",
		"mb_fob_sec_mid_rng",
		"mb_fob_sec_far_rng"
	};

	/// <summary>
	/// テキスト変更処理
	/// </summary>
	/// <param name="i_index">i_index</param>
	protected override void SetText(int i_index)
	{
		// Holds text keys rather than display text; LocalizeTextMesh resolves them.
		_Text.Key = SecuritySoldierEquipRangeText[i_index];
	}

	/// <summary>
	/// 初期化
	/// </summary>
	protected override void Awake()
	{
		// Three choices, so the index wraps over 0..2.
		max_index_ = SecuritySoldierEquipRangeText.Length;
	}
}
