/*
 * Maps between Unity's SystemLanguage, the console's language index and a two-letter code, using
 * two parallel tables whose positions are the language index.
 */
using UnityEngine;

/// <summary>
/// 端末の言語 (SystemLanguage), 本体の言語 (Companion.MGGZ_LANG) と URL の言語コードの変換
/// </summary>
public static class ToSystemLanguageInt
{
	static readonly SystemLanguage[] mgs_lang_ = {
		SystemLanguage.English, SystemLanguage.French, SystemLanguage.Spanish,
		SystemLanguage.Portuguese, SystemLanguage.Italian, SystemLanguage.German,
		SystemLanguage.Arabic, SystemLanguage.Russian, SystemLanguage.Japanese,
	};
	/// <summary>
	/// Must keep the same order and length as mgs_lang_, since a language index picks from both
	/// tables.
	/// </summary>
	static readonly string[] code_ = { "en", "fr", "es", "pt", "it", "de", "ar", "ru", "ja" };

	/// <summary>本体にない言語は英語</summary>
	public static int SystemLanguageToMgsLang( SystemLanguage language )
	{
		int index = System.Array.IndexOf( mgs_lang_, language );
		return ( index < 0 ) ? (int)Companion.MGGZ_LANG.LANGUAGE_ENGLISH : index;
	}

	public static int MgsLangToSystemLangInt( Companion.MGGZ_LANG lang )
	{
		int index = (int)lang;
		// An index outside the table, such as 9 or -1, falls back to English.
		return (int)( ( index < 0 || index >= mgs_lang_.Length ) ? SystemLanguage.English : mgs_lang_[index] );
	}

	public static string SystemLanguageToCode( SystemLanguage language )
	{
		return code_[ SystemLanguageToMgsLang( language ) ];
	}
}
