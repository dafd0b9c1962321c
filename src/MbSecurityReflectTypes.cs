
public enum MbSecurityReflectReturn
{
	OK,                 // 決定ボタンで戻る
	BACK,               // 戻る
	CANCEL              // やめる
}

/// <summary>
/// PLATFORM, FOB and ALL are 0, 1 and 2 in declaration order.
/// </summary>
public enum MbSecurityReflectType
{
	PLATFORM,           // プラットフォーム強度
	FOB,                // FOB強度
	ALL                 // 全保有FOB強度
}
