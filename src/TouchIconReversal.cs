/*
 * A pair of sprite names for one icon entry. GetSpriteName returns right_ for true and dark_ for
 * false.
 */
using System;

[Serializable]
public struct TouchIconReversal
{
	public string GetSpriteName(bool is_on)
	{
		return (!is_on) ? this.dark_ : this.right_;
	}

	public string right_;

	public string dark_;
}
