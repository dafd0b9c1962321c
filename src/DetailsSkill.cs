/*
 * Shows the staff member's skill name key, resetting to a fixed key before each Setup and on
 * Clear.
 */
using UnityEngine;
using TPP.MB.Unity;

public class DetailsSkill : MonoBehaviour
{
	[SerializeField]
	private LocalizeTextMesh TextSkill;

	public void Setup(StaffData data) {
	  Clear();
	  TextSkill.Key = data.skill_nameId;
	}

	public void Clear() {
		TextSkill.Key = "cmmn_wp_none";
	}
}
