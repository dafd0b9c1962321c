/*
 * Each frame moves building-name text transforms over their anchors. An anchor's world position is
 * projected through the icon camera into viewport space, then placed back into the world through
 * the UI camera at a fixed depth. Anchors are registered together with their text and removed
 * together.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapBuildingNameManager : MonoBehaviour {

    private Camera ui_camera_;
    private Camera icon_camera_;

    private List<Transform> anchors_list = new List<Transform>();
    private Dictionary<Transform, Transform> anchors_text = new Dictionary<Transform, Transform>();
    
    private Vector3 point_pos = Vector3.zero;

    /// <summary>
    /// Each anchor can be registered only once while it is held, because the dictionary rejects a
    /// duplicate key.
    /// </summary>
    public void SetAnchor(Transform anchor, Transform text_tf)
    {
        anchors_list.Add(anchor);
        anchors_text.Add(anchor, text_tf);
    }
    
    public void DeletAnchor(Transform anchor)
    {
        anchors_list.Remove(anchor);
        anchors_text.Remove(anchor);
    }

	// Use this for initialization
	void Start () {
        ui_camera_ = GameObject.Find("MapUICamera").GetComponent<Camera>();
        icon_camera_ = GameObject.Find("IconCamera").GetComponent<Camera>();
	}

    void LateUpdate()
    {
        foreach (Transform tf in anchors_list)
        {
            point_pos = icon_camera_.WorldToViewportPoint(tf.position);
            // Every text lands at depth 2 in front of the UI camera, whatever the anchor's
            // distance from the icon camera.
            point_pos.z = 2.0f;
            anchors_text[tf].position = ui_camera_.ViewportToWorldPoint(point_pos);

        }
    }
}
