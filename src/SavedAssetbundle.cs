/*
 * Two bundle kinds: resources_image as 0 and staff_image as 1.
 */
using UnityEngine;

public enum SavedAssetbundle{
	resources_image, staff_image
}
