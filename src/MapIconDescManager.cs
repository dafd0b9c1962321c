/*
 * Shows a text popup beside a map target and keeps it on screen as the map moves. A caller passes
 * plain text or a localization key with either a target object or a world position. A position
 * gets a temporary child anchor object. ResetWindow measures the text to size the background and
 * the tail end. WindowPointCheck places the popup over the target and mirrors it by rotation near
 * a screen edge. LateUpdate repeats this every frame and hides the popup after five seconds, or
 * when the target is gone, inactive or outside the camera view limits.
 */
using UnityEngine;
/// <summary>
/// MapWindow 信息管理
/// </summary>
public class MapIconDescManager : MonoBehaviour{

	/// <summary>
	/// Any target carrying this name is destroyed when it is replaced or hidden, including an
	/// object the caller named this way.
	/// </summary>
	private const string Anchor_Name = "suport_anchor";
	private const float time_up_time = 5f;
	private const float min_text_num = 1f;
	private Vector3 init_sprite_scale = Vector3.zero;
	/// <summary>
	/// Viewport thresholds for the tail end. Past max the popup flips down or left, and below min
	/// it flips back up or right. Between them (y 0.3 to 0.62, x 0.2 to 0.9) the current
	/// orientation is kept, so it doesn't flicker at one boundary.
	/// </summary>
	private Vector2 screen_revers_max = new Vector2(0.9f,0.62f);
	private Vector2 screen_revers_min = new Vector2(0.2f,0.3f);
	[SerializeField] private Transform anchor_transform_;
	[SerializeField] private Transform end_anchor_transform_;
	[SerializeField] private Transform text_transform_;
	[SerializeField] private Transform buck_transform_;
	private tk2dSprite buck_sprite_;
	private CameraViewManager cvm_;
	
	private Vector3 anchor_pos_ = Vector3.zero;
	private Vector3 target_pos_ = Vector3.zero;
	
	private Camera ui_camera_;
	private Camera icon_camera_;
	
	//正逆のポジションによるアンカーと描画方法の反転
	private Quaternion e_up_right = Quaternion.Euler(0f,0f,0f);//ポジション右上
	private Quaternion e_up_left = Quaternion.Euler(0f,180f,0f);//ポジション左上
	private Quaternion e_down_right = Quaternion.Euler(180f,0f,0f);//ポジション右下
	private Quaternion e_down_left = Quaternion.Euler(180f,180f,0f);//ポジション左下
	/// <summary>
	/// These flags record the current orientation, so flipping one axis picks the rotation that
	/// keeps the other axis's mirror.
	/// </summary>
	private bool right_pos = true;
	private bool up_pos = true;
	
	private Transform tartget_transform;
	private LocalizeTextMesh desc_text_;
	private MeshRenderer desc_text_renderer_;
	
	/// <summary>
	/// The anchor depth from Start, reused when mapping viewport points back to world so the popup
	/// keeps its depth.
	/// </summary>
	private float init_pos_z;
	
	private float active_time_count;
	private bool is_start_;
	//外部コール用
	public void Delete()
	{		
		InvisibleWindow();
	}
	/// <summary>
	/// The new object is named Anchor_Name, so it is destroyed once it stops being the target.
	/// </summary>
	public void SetTargetText(string text, GameObject parent, Vector3 pos)
	{
		GameObject obj = new GameObject();
		obj.transform.parent = parent.transform;
		obj.name = Anchor_Name;
		obj.transform.position = pos;
		SetTargetText(text, obj);
	}
	public void SetTargetText(string text, GameObject obj)
	{
		// Start is called here because SetTarget can run before Unity's own Start. Its is_start_
		// guard makes setup happen once.
		Start();
		// The same target object returns at once, even when the text differs.
		if(tartget_transform == obj.transform)
		{
			return;
		}
		if(text == string.Empty)
		{
			InvisibleWindow();
		}
		desc_text_.Key = null;
		desc_text_.SetText(text);
		ResetWindow(obj);
			
	}
	public void SetTargetKey(string key, GameObject parent, Vector3 pos)
	{
		GameObject obj = new GameObject();
		obj.transform.parent = parent.transform;
		obj.name = Anchor_Name;
		obj.transform.position = pos;
		SetTargetKey(key, obj);
	}
	public void SetTargetKey(string key, GameObject obj)
	{
		Start();
		if(tartget_transform == obj.transform)
		{
			return;
		}
		desc_text_.Key = null;
		desc_text_.SetText(null);
		desc_text_.Key = key;
		ResetWindow(obj);
			
	}
	
	private void ResetWindow(GameObject obj)
	{
		if(desc_text_.GetText() == string.Empty)
		{
			InvisibleWindow();
		}
		active_time_count = 0;
		if(tartget_transform != null && tartget_transform.gameObject.name == Anchor_Name)
		{
			Destroy(tartget_transform.gameObject);	
		}
		tartget_transform = obj.transform;
		// Width comes from the world bounds of the rendered text, scaled by 0.9 and at least
		// min_text_num.
		float desc_width = desc_text_renderer_.bounds.size.x * 0.9f;
		float desc_height = desc_text_renderer_.bounds.size.y;
		float main_anchor_pos_y = 0.2f;
		int line_num = 1;
		if(min_text_num > desc_width)
		{
			desc_width = min_text_num;
		}
		// For example, a height of 0.9 gives 1 + floor(2.25) = 3 lines. The background height
		// becomes 3 times its original scale and the text is raised to 0.6. A height of exactly
		// 0.4 stays at one line.
		if(desc_height > 0.4f)
		{
			line_num = 1 + Mathf.FloorToInt(desc_height / 0.4f);
			main_anchor_pos_y = main_anchor_pos_y * line_num;
		}
		// init_sprite_scale holds the scale read once in Start, so sizes are never multiplied on
		// top of an earlier resize.
		buck_sprite_.scale = new Vector3(desc_width, init_sprite_scale.y * line_num, init_sprite_scale.z);
		// The tail end sits 0.7 past the background width. WindowPointCheck tests this point
		// against the screen thresholds.
		end_anchor_transform_.localPosition = new Vector3(desc_width + 0.7f, 0 ,0);
		desc_text_.transform.localPosition = new Vector3(0.1f, main_anchor_pos_y,0);
		anchor_transform_.gameObject.SetActive(true);
		WindowPointCheck();
	}
	private void InvisibleWindow()
	{
		right_pos = true;
		up_pos = true;
		anchor_transform_.localRotation = e_up_right;
		text_transform_.localRotation = e_up_right;
		buck_transform_.localRotation = e_up_right;
		gameObject.SetActive(false);
		if(tartget_transform != null && tartget_transform.gameObject.name == Anchor_Name)
		{
			Destroy(tartget_transform.gameObject);	
		}
		tartget_transform = null;
	}
	private void ReversalVerticall(bool Revers)
	{
		if(Revers)
		{
			up_pos = false;
			if(right_pos)
			{
				anchor_transform_.localRotation = e_down_right;
			}
			else
			{
				anchor_transform_.localRotation = e_down_left;
			}
			text_transform_.localRotation = e_down_right;
		}
		else
		{
			up_pos = true;
			if(right_pos)
			{
				anchor_transform_.localRotation = e_up_right;
			}
			else
			{
				anchor_transform_.localRotation = e_up_left;
			}
			text_transform_.localRotation = e_up_right;
		}
	}
	private void ReversalHorizontal(bool Revers)
	{
		
		if(Revers)
		{
			right_pos = false;
			if(up_pos)
			{
				anchor_transform_.localRotation = e_up_left;
			}
			else
			{
				anchor_transform_.localRotation = e_down_left;
			}
			buck_transform_.localRotation = e_up_left;
		}
		else
		{
			right_pos = true;
			if(up_pos)
			{
				anchor_transform_.localRotation = e_up_right;
			}
			else
			{
				anchor_transform_.localRotation = e_down_right;
			}
			buck_transform_.localRotation = e_up_right;
		}
	}
	private void WindowPointCheck()
	{		
		anchor_pos_ = ui_camera_.WorldToViewportPoint(end_anchor_transform_.position);
		target_pos_ = icon_camera_.WorldToViewportPoint(tartget_transform.position);
		if(anchor_pos_.y > screen_revers_max.y)
		{
			// Flipping can't help once the target itself is past the camera view limit, so the
			// popup is hidden instead.
			if(target_pos_.y > cvm_.ScreenLimitMaxPosition.y)
			{
				InvisibleWindow();
			}
			else
			{
				ReversalVerticall(true);
			}
		}
		else if(anchor_pos_.y < screen_revers_min.y)
		{
			if(target_pos_.y < cvm_.ScreenLimitMinPosition.y)
			{
				InvisibleWindow();
			}
			else
			{
				ReversalVerticall(false);
			}
		}
		if(anchor_pos_.x > screen_revers_max.x)
		{
			if(target_pos_.x > cvm_.ScreenLimitMaxPosition.x)
			{
				InvisibleWindow();
			}
			else
			{
				ReversalHorizontal(true);
			}
		}
		else if(anchor_pos_.x < screen_revers_min.x)
		{
			if(target_pos_.x < cvm_.ScreenLimitMinPosition.x)
			{
				InvisibleWindow();
			}
			else
			{
				ReversalHorizontal(false);
			}
		}
		target_pos_.z = init_pos_z;
		// The target's icon-camera viewport point is mapped through the UI camera, which places
		// the popup over the icon on screen.
		anchor_transform_.position = ui_camera_.ViewportToWorldPoint(target_pos_);
    }
	/////////System
	private void IconUpdate()
	{
		// Unity's null check also catches a destroyed target.
		if(tartget_transform == null)
		{
			InvisibleWindow();
			return;
		}
		if(!tartget_transform.gameObject.activeSelf)
		{
			InvisibleWindow();
			return;
		}
		WindowPointCheck();
	}
	private void TimeCount()
	{
		// The count restarts at 0 in each ResetWindow, so the popup hides five seconds after the
		// last new target.
		active_time_count += Time.deltaTime;
		if(active_time_count >= time_up_time)
		{
			InvisibleWindow();
		}
	}
	private void Start()
	{
		// This runs on every call, before the once-only guard, to drop the previous temporary
		// anchor.
		if(tartget_transform != null && tartget_transform.gameObject.name == Anchor_Name)
		{
			Destroy(tartget_transform.gameObject);	
		}
		if(is_start_)
		{
			return;
		}
		is_start_ = true;
		if(null == desc_text_)
		{
			desc_text_ = text_transform_.GetComponent<LocalizeTextMesh>();
			desc_text_renderer_ = desc_text_.GetComponent<MeshRenderer>();
		}
		// These scene objects are looked up by name and must exist, or the lookups fail.
		cvm_ = GameObject.Find("CameraSystem").GetComponent<CameraViewManager>();
		buck_sprite_ = buck_transform_.GetComponent<tk2dSprite>();
		init_sprite_scale = buck_sprite_.scale;
		ui_camera_ = GameObject.Find("MapUICamera").GetComponent<Camera>();
		icon_camera_ = GameObject.Find("IconCamera").GetComponent<Camera>();
		init_pos_z = anchor_transform_.position.z;
	}

	/// <summary>
	/// LateUpdate runs after this frame's Update calls, so the popup follows camera and icon moves
	/// made in them.
	/// </summary>
	private void LateUpdate ()
	{
		TimeCount();
		IconUpdate();
	}
}
