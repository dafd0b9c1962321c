
public enum SimpleSecurityType
{
    NONE,	// 未選択
    LOW,	// 普通
    MIDDLE,	// 安全
    HIGHT,	// 安心
    BEST,	// 最強
    /// <summary>
    /// MAX aliases BEST (4) and is not a separate level, so a loop up to MAX includes BEST.
    /// </summary>
    MAX = BEST,
    HIGH = BEST
}
