/*
 * Fills a fixed set of language rows from a staff record's language entries. Setup clears
 * everything, then writes a localised name key and a proficiency sprite index into each row in
 * order, and blanks any rows left over. Start clears the rows so nothing shows before the first
 * Setup.
 */
using UnityEngine;
using TPP.MB.Unity;


/// <summary>
/// 言語, Controlマネージャー
/// </summary>
public class DetailsLanguage : MonoBehaviour
{
	const int PROFIC_NONE       = 79;
	const int PROFIC_LEARNING   = 81;
	const int PROFIC_MASTER		= 80;
	const int PROFIC_NATIVE		= 78;


	[System.Serializable]
	private class Param
    {
		[SerializeField]
		private LocalizeTextMesh TextLang;
		[SerializeField]
		private tk2dSprite tk2dIcon;

		/// <summary>
		/// An empty key writes a single space instead, and the row's text object is hidden whenever
		/// the resulting text is empty or that space, so blank rows show nothing.
		/// </summary>
		public string Key {
			set {
				TextLang.Key = value;					// 言語名
				if (value == string.Empty) {
					TextLang.SetText(" ");
				}
				string key = TextLang.GetText();
				TextLang.gameObject.SetActive(key != string.Empty && key != " ");
			}
		}
		public int sprite_index {
			set {
				tk2dIcon.SetSprite(value);
			}
		}
	} //end class Param


	[SerializeField]
	private Param[] Languages;

	/// <summary>
	/// Indexed by the proficiency value cast to int, so that value must be 0 to 3; element 0 is
	/// also used as the icon for blank rows.
	/// </summary>
	int [] PROFIC_TABLE = 
	{
		PROFIC_NONE,
		PROFIC_LEARNING,
		PROFIC_MASTER,
		PROFIC_NATIVE,
	};

	public void Setup(StaffData data) {
	  Clear();
	  TPP.MB.StaffViewLangParam[] lang_params = data.lang_params;
	  // Entry i always goes to row i, so a staff record must not have more entries than there are
	  // rows.
	  for (int i = 0; i < lang_params.Length; ++i) {
		string name_id = StaffData.GetLangNameID((TPP.MB.StaffLanguage)lang_params[i].m_lang);
		int profic_nameId = PROFIC_TABLE[(int)lang_params[i].m_profic];
		Languages[i].Key = name_id;
		Languages[i].sprite_index = profic_nameId;
	  }
	  for (int i = lang_params.Length; i < Languages.Length; ++i) {
		Languages[i].Key = string.Empty;
		Languages[i].sprite_index = PROFIC_TABLE[0];
	  }
	}


	public void Clear() {
		foreach (Param lang in Languages)
		{
			lang.Key = string.Empty;
			lang.sprite_index = PROFIC_TABLE[0];			
		}
	}	


	void Start () {
		Clear();
	}
}
