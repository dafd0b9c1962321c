/*
 * Lists construct kinds; PLANT_LAYOUT_DATA aliases PLANT_HQ, both valued 0.
 */
using UnityEngine;

public enum ConstructDataType{
	PLANT_HQ,
	PLANT_UNIQUE,
	PLANT_COMMON,
	CONNECTOR,
	BRIDGE,
	CLUSTER_BRIDGE,
	PREREQUIISIT_DUMMY,
	NONE,
	PLANT_LAYOUT_DATA = PLANT_HQ
}
