/*
 * ResourceType puts None at -1 and the real kinds at 0 through 7; ResourcesItemData pairs resource
 * data with a processing flag.
 */
using UnityEngine;

public enum ResourceType
{
	None 	     = -1,
	Metal 	     = 0,
	RawMetal     = 1,
	Plants       = 2,
    Vehicle      = 3,
	WalkerGiar   = 4,
    WeaponPlaced = 5,
	Parasite     = 6,
	Nucleus      = 7
}

public struct ResourcesItemData
{
	public bool processing_;
	public TPP.MB.Unity.ResourcesData param_;
}
