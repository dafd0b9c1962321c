/// <summary>
/// SoundEffectの拡張メソッド.
/// </summary>
public static class SoundEffectExtentions
{
	//	SoundEffectの文字列を返す
	public static string GetStringVal( this SoundEffect se )
	{
		// Uses the enum's integer as an index; out of range gives an empty string.
		return SoundEffectString.GetString( (int)se ) ;
	}

	public static SoundEffect GetSoundEffect( this string str )
	{
		// Returned whenever parsing throws, such as for null, empty or unknown text.
		SoundEffect se = SoundEffect.MAX;
		try
		{
			se = (SoundEffect)System.Enum.Parse( typeof(SoundEffect), str );
		}
		catch( System.Exception )
		{
		}
		return se;
	}
}
