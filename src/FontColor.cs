/*
 * Shared text colours: a near-white base, a disabled variant with the same channel values, and
 * dimmed versions of both at half brightness.
 */
using UnityEngine;

public class FontColor : MonoBehaviour
{
	public static Color FONT_COLOR = new Color( 0.972549f, 0.98039216f, 0.972549f, 1.000000f );
	public static Color DISABLE_FONT_COLOR = new Color( 0.972549f, 0.98039216f ,0.972549f, 1.000000f );

	/// <summary>
	/// Halves r, g and b but keeps alpha at 1; for example r 0.972549 becomes about 0.486.
	/// </summary>
	public static Color BLACK_FONT_COLOR = new Color( FONT_COLOR.r / 2.0f, FONT_COLOR.g / 2.0f, FONT_COLOR.b / 2.0f, 1.0f );
	public static Color BLACK_DISABLE_FONT_COLOR = new Color( DISABLE_FONT_COLOR.r / 2.0f, DISABLE_FONT_COLOR.g / 2.0f,  DISABLE_FONT_COLOR.b / 2.0f , 1.0f );

}
