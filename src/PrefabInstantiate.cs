/*
 * On start, clones the assigned prefab under parent_, keeping the prefab's name and placing it at
 * the parent's position.
 */
using UnityEngine;

public class PrefabInstantiate : MonoBehaviour {
	
	[SerializeField]
	GameObject prefab_;
	[SerializeField]
	GameObject parent_;

	void Start()
	{
		if(prefab_ == null)
			return;

		GameObject child = Instantiate(prefab_) as GameObject;
		child.name = prefab_.name;
		child.transform.parent = parent_.transform;
		child.transform.position = parent_.transform.position;
	}
}
