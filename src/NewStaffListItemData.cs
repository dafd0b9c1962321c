/*
 * List-item wrapper holding one StaffData value in its param_ field.
 */
using UnityEngine;

public struct NewStaffListItemData{
	public TPP.MB.Unity.StaffData param_;
}
