/*
 * After the frame's updates, copies the map camera axis's local rotation onto the back-screen axis
 * so the screen turns with the camera.
 */
using UnityEngine;

public class BuckScreenCameraSynchron : MonoBehaviour {

	[SerializeField] private Transform buck_screen_Axis;
	[SerializeField] private Transform	map_camera_axis_transform_;

	// LateUpdate づかっているためScriptの以上での実行順番に注意
	private void LateUpdate () 
	{
		// 角度同期
		if ( buck_screen_Axis.localEulerAngles != map_camera_axis_transform_.localEulerAngles )
		{
			buck_screen_Axis.localEulerAngles = map_camera_axis_transform_.localEulerAngles;
		}
	}
}
