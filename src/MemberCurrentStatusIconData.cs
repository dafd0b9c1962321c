/// <summary>
/// Six icon kinds numbered 0 to 5; colors are a separate enum.
/// </summary>
public enum RevengIcon{
	FULTON,
	HEAD_SHOT,
	STEALTH,
	COMBAT,
	NIGHT,
	LONG_RANGE
}

public enum RevengIconCOLOR{
	NONE,
	BLACK,
	YELLOW,
	RED
}
