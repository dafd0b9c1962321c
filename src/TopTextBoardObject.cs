/*
 * Fills a header board with a section's name key and its count over limit, and shows its level
 * unless the section is the command room, hospital or prison.
 */
using UnityEngine;

public class TopTextBoardObject : MonoBehaviour
{
    #region - SerializeField
    [SerializeField] private LocalizeTextMesh TextSectionName;
    [SerializeField] private LocalizeTextMesh TextSectionCount;
    [SerializeField] private LocalizeTextMesh TextSectionLevel;
	#endregion // - SerializeField
	
	#region - Access
	public void Setup(TPP.MB.Unity.SectionData data)
	{
		this.TextSectionName.Key = data.nameId;
		// D3 pads to three digits: count 7 and limit 20 show as 007/020.
		this.TextSectionCount.SetText(data.count.ToString("D3") + "/" + data.limit.ToString("D3"));
		// 施設とリサーチでは表示を変える
		if (data.section == 0	// 作戦司令室は0
		 || data.section == TPP.MB.Section.SECTION_HOSPITAL
		 || data.section == TPP.MB.Section.SECTION_PRISON)
		{
			this.TextSectionLevel.SetText(" ");
		}
		else
		{
			this.TextSectionLevel.SetText("Lv."			+ data.lv.ToString());
		}
	}
	#endregion // - Access
}
