/*
 * Stops every iTween on its GameObject whenever this component is disabled.
 */
using UnityEngine;

public class iTweenStoper : MonoBehaviour {
	
	void OnDisable () {
		iTween.Stop(gameObject);
	}
	
}
