/*
 * Shows one section's rank text, an upper-rank marker and a point gauge for a staff member, with
 * the section chosen by the serialized Section field.
 */
using UnityEngine;
using TPP.MB.Unity;

public class DetailsStatus : MonoBehaviour
{
	const float GaugePaddingLeft = 0.01704f;
	const float GaugePaddingRight = 0.0216f;
	const float GaugeContentLength = 0.96136f;

	[SerializeField]
	private TPP.MB.Section Section;

	[SerializeField]
	private LocalizeTextMesh TextRank;
	
	[SerializeField]
	private tk2dSprite Tk2dRankUpper;

	[SerializeField]
	private tk2dClippedSprite Tk2dGaugeBar;

	public void Setup(StaffData data) {
		Clear();
		TPP.MB.StaffSeedParam seed_param = data.seed_param;
		TextRank.SetText(seed_param.SectionRank(Section));
		Tk2dRankUpper.GetComponent<Renderer>().enabled = data.IsUpperSectionRank(Section);

		Rect clip = new Rect(0.0f, 0.0f, 0.0f, 1.0f);
		// The gauge is clipped horizontally: width starts at the left padding and grows by the
		// content length times points over the maximum, so zero points leaves 0.01704 and full
		// points gives 0.01704 + 0.96136 = 0.9784.
		float point_rate = (float)(ushort)seed_param.SectionPoint(Section)/(float)(ushort)TPP.MB.StaffSectionPoint.STAFF_SECTION_POINT_MAX;
		clip.width = GaugePaddingLeft + GaugeContentLength * point_rate;
		Tk2dGaugeBar.ClipRect = clip;
	}

	public void Clear() {
		TextRank.SetText(" ");
		Tk2dRankUpper.GetComponent<Renderer>().enabled = false;
		Tk2dGaugeBar.ClipRect = new Rect(0.0f, 0.0f, 0.0f, 1.0f);
	}
}
