/*
 * Sets the attached camera's field of view once from the screen shape and then disables itself.
 * Because of ExecuteInEditMode, this also runs in the editor. A shared background camera at depth
 * -99 renders no objects and only clears to bg_color_ beneath the other cameras. Screens taller
 * than 16:10 get AspectSetting's 68 degree field of view, and all others get fov_.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class AspectCamera : MonoBehaviour
{
	public AspectCamera()
	{
	}

	private void Start()
	{
		this.camera_ = base.GetComponent<Camera>();
		this.aspect_settings_ = new AspectCamera.AspectSetting();
		this.CreateBackgroundCamera();
		this.UpdateScreenRate();
		base.enabled = false;
	}

	private void CreateBackgroundCamera()
	{
		// The background camera is static and created once. A later AspectCamera reuses it, so
		// that instance's bg_color_ is not applied.
		if (AspectCamera.bg_camera_ != null)
		{
			return;
		}
		GameObject gameObject = new GameObject("Background Color Camera");
		AspectCamera.bg_camera_ = gameObject.AddComponent<Camera>();
		AspectCamera.bg_camera_.depth = -99f;
		AspectCamera.bg_camera_.fieldOfView = 1f;
		AspectCamera.bg_camera_.farClipPlane = 1.1f;
		AspectCamera.bg_camera_.nearClipPlane = 1f;
		// A culling mask of 0 draws no objects, so this camera only fills the screen with its
		// background colour.
		AspectCamera.bg_camera_.cullingMask = 0;
		AspectCamera.bg_camera_.depthTextureMode = DepthTextureMode.None;
		AspectCamera.bg_camera_.backgroundColor = this.bg_color_;
		AspectCamera.bg_camera_.renderingPath = RenderingPath.VertexLit;
		AspectCamera.bg_camera_.clearFlags = CameraClearFlags.SolidColor;
		AspectCamera.bg_camera_.useOcclusionCulling = false;
		gameObject.hideFlags = HideFlags.NotEditable;
		gameObject.transform.parent = base.transform;
	}

	private void UpdateScreenRate()
	{
		// The ratio is height over width, rounded to two places and compared with 0.625 rounded
		// the same way. A 1024x768 screen gives 0.75 and selects 68; a 1920x1080 screen gives 0.56
		// and keeps fov_.
		float num = (float)Screen.height / (float)Screen.width;
		num = (float)Math.Round((double)num, 2);
		bool flag = false;
		float num2 = (float)Math.Round((double)this.aspect_16_10_ratio, 2);
		if (num > num2)
		{
			this.camera_.fieldOfView = this.aspect_settings_.fov_;
			flag = true;
		}
		if (!flag)
		{
			this.camera_.fieldOfView = this.fov_;
		}
	}

	private static Camera bg_camera_ = null;

	private Camera camera_;

	private AspectCamera.AspectSetting aspect_settings_;

	[SerializeField]
	private Color32 bg_color_ = Color.black;

	[SerializeField]
	private float fov_ = 60f;

	private float aspect_16_10_ratio = 0.625f;

	public class AspectSetting
	{
		public float aspect_ratio_ = 0.75f;

		public float fov_ = 68f;
	}
}
