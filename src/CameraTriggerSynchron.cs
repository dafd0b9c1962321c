/*
 * Every LateUpdate copies the camera transform's local position onto this object. Awake caches
 * this object's transform first.
 */
using UnityEngine;

public class CameraTriggerSynchron : MonoBehaviour {
	[SerializeField] private Transform	camera_tf_;

	// LateUpdate づかっているためScriptの以上での実行順番に注意
	private Transform	tf_;
	private	void LateUpdate()
	{
		// 座標同期
		tf_.localPosition = camera_tf_.localPosition;
	}

	private void Awake()
	{
		tf_ = transform;
	}
}
