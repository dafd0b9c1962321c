/*
 * On Start, asks the companion manager's companion to start its skeleton-UI connection.
 */
using UnityEngine;

public class CompanionStart : MonoBehaviour
{
	public CompanionStart()
	{
	}

	private void Start()
	{
		Common.Instance().GetManager<CompanionManager>().GetCompanion.SkeltonUIStartConnect();
	}
}
