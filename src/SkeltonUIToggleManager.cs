/*
 * Holds an integer toggle state and calls toggleChengeEvent on every assignment, even when the
 * value is unchanged.
 */
using UnityEngine;

public class SkeltonUIToggleManager : MonoBehaviour
{
	int toggleIndex;

	public int ToggleIndex
	{
		set{
			toggleIndex = value;
			if(toggleChengeEvent != null)
			{
				toggleChengeEvent(toggleIndex);
			}
		}

		get{
			return toggleIndex;
		}
	}

	public System.Action<int> toggleChengeEvent;
}
