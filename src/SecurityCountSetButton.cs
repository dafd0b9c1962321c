using UnityEngine;

/// <summary>
/// 個数を指定するボタン
/// </summary>
public class SecurityCountSetButton : SecuritySetButtonBase
{
	/// <summary>
	/// 最大数を指定する
	/// </summary>
	/// <param name="max">足止め地点個数</param>
	public void SetMax(int max)
	{
		// max_index_ is one past the count so values 0..max all fit in the wraparound; for example
		// max 3 cycles 0,1,2,3.
		max_index_ = max + 1;
	}

	/// <summary>
	/// テキスト変更処理
	/// </summary>
	/// <param name="i_index">i_index</param>
	protected override void SetText(int i_index)
	{
		// Shows the current value over the real maximum, for example "2/3".
		_Text.SetText(i_index + "/" + (max_index_ - 1));
	}
}
