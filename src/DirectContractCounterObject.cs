/*
 * Shows the special-contract staff count against its limit as "count / limit", filled at start and
 * on each Refresh.
 */
using UnityEngine;

public class DirectContractCounterObject : StaffManageBehaviour
{
	[SerializeField]
	private LocalizeTextMesh TextStaffCount;

	public void Refresh()
	{
		int staffCount = TPP.MB.StaffController.GetSpecialContractStaffCount();
		int staffCountLimit = TPP.MB.StaffController.GetSpecialContractStaffCountLimit();

		TextStaffCount.SetText(staffCount.ToString() + " / " + staffCountLimit.ToString());
	}
	
#region
	protected override void ProsessOnStart()
	{
		Refresh();
	}
#endregion
}
