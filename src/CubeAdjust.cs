/*
 * On Awake, turns this object so its local up points directly away from the assigned earth
 * object's centre.
 */
using UnityEngine;

public class CubeAdjust : MonoBehaviour {

	[SerializeField]
    private GameObject earth;

	private void Awake()
	{
		Vector3 a=(transform.position-earth.transform.position).normalized;
		transform.rotation=Quaternion.FromToRotation(Vector3.up,a);
	}
}
