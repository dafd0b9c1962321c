/*
 * Shows the map action popup for a target icon or map point and carries out the chosen action.
 * Init must run first: it finds the cameras and managers and wires each button list's OnUp to an
 * action handler. Each handler sends a request through SendJsonManager and then calls Delete.
 * SetTarget opens the popup through SetWindow. The SupportKind picks the toggle page, the corner
 * anchors and whether the full window animates or only faded sprites appear. Update then re-places
 * the popup on the target every frame and closes it when the target leaves the camera limits or a
 * dialog is open. Delete fades out, and DeleteComp resets the state and deactivates the object.
 */
using UnityEngine;
using System.Collections.Generic;
public class MissionSupportManager : MonoBehaviour {

	/// <summary>
	/// SetWindow uses the enum's numeric value as the toggle index and as the index into both
	/// anchor lists, so those lists must follow this order. kDelete marks a close in progress and
	/// kNon a finished close.
	/// </summary>
	public enum SupportKind
	{
		kPoint,
		kMarker,
		kHeli,
		kSnipe,
		kBase,
		kNon,
		kDelete
	}
	/// <summary>
	/// Set in Awake unless already assigned. SetPosition moves this transform.
	/// </summary>
	[System.NonSerialized]public Transform tf_;
	[SerializeField] FadeSprites fade_;
	[SerializeField] Transform arrow_tf_;
	[SerializeField] tk2dSprite arrow_sprite_;
	[SerializeField] ExListAnimation window_;
	[SerializeField] List<UIButtonSwitch> marker_set_list_ = new List<UIButtonSwitch>();
	[SerializeField] List<UIButtonSwitch> marker_del_list_ = new List<UIButtonSwitch>();
	[SerializeField] List<UIButtonSwitch> supply_list_ = new List<UIButtonSwitch>();
	[SerializeField] List<UIButtonSwitch> marker_all_del_list_ = new List<UIButtonSwitch>();
	[SerializeField] List<UIButtonSwitch> snipe_list_ = new List<UIButtonSwitch>();
	[SerializeField] List<UIButtonSwitch> espionage_list_ = new List<UIButtonSwitch>();
	[SerializeField] List<UIButtonSwitch> pick_up_list_ = new List<UIButtonSwitch>();
	[SerializeField] tk2dUIToggleButtonGroup rayout_toggle_;
	[SerializeField] tk2dUIItem back_ground;
	[SerializeField] Transform ray_out_tf;
	/// <summary>
	/// Corner anchors, one per kind. SetPosition keeps their viewport points inside the
	/// MissionSuportAnchor bounds.
	/// </summary>
	[SerializeField] List<Transform> RT_anchor_list = new List<Transform>();
	[SerializeField] List<Transform> LU_anchor_list = new List<Transform>();
	
	private Transform RT_anchor_;
	private Transform LU_anchor_;
	
	private Transform MissionSuportAnchor_RT;
	private Transform MissionSuportAnchor_LU;
	private CompanionManager companion_manager_;
	private RadarSystem radar_system_;
	private SoundEffectService se_service_;
	private DialogManager dia_log_;
	private MoveCameraSystemManeger camera_manager_;
	private CameraViewManager view_manager_;
	private SendJsonManager send_json_manager_;
	
	/// <summary>
	/// Starts as kDelete, so Delete does nothing before the first open.
	/// </summary>
	private SupportKind set_kind = SupportKind.kDelete;
	
	private Camera ui_camera_;
	private Camera icon_camera_;

	/// <summary>
	/// Set by a press on any button or the background, and cleared by OnUp or DeleteComp.
	/// OnButtonDown exposes it.
	/// </summary>
	private bool on_button_;
	private Vector3 target_position_ = Vector3.zero;
	private Vector3 anchor_pos_ = Vector3.zero;
	private Transform target_transform_;
	private string target_id_;
	
	[SerializeField] List<tk2dBaseSprite> _SpriteList = new List<tk2dBaseSprite>();
	[SerializeField] List<TextMesh> _TextList = new List<TextMesh>();
	
	
	public bool OnButtonDown{ get{return on_button_;}}
	
	public bool Active{ get{return gameObject.activeSelf;}}
	
	public void SetTarget(Transform target, SupportKind kind, string id)
	{
		// A repeat with the same target and kind returns early, so the open animation and sound
		// don't restart.
		if(target == target_transform_ && set_kind == kind)
		{
			return;
		}
		
		target_id_ = id;
		target_transform_ = target;
		SetWindow(target_transform_.position, kind);
	}
	public void SetTarget(Transform target, SupportKind kind)
	{
		if(target == target_transform_ && set_kind == kind)
		{
			return;
		}
		target_id_ = null;
		target_transform_ = target;
		SetWindow(target_transform_.position, kind);
	}

	public void SetTarget(Vector3 target_pos, SupportKind kind)
	{
		// Vector3 equality in Unity is approximate, so a nearly identical point with the same kind
		// counts as a repeat.
		if(target_position_ == target_pos && set_kind == kind)
		{
			return;
		}
		//カメラ移動リミット外だったらウィンドウ停止
		Vector3 local_pos = radar_system_.GetIconManager.transform.InverseTransformPoint(target_pos);
		if(camera_manager_.AdjustCameraLimit(local_pos) != local_pos)
		{
			return;
		}
		target_id_ = null;
		target_transform_ = null;
		SetWindow(target_pos, kind);
	}
	
	public void SetWindow(Vector3 target_pos, SupportKind kind)
	{
		// Stops any tween still running on this object, such as a close in progress, before
		// reopening.
		iTween.Stop(gameObject);
		set_kind = kind;
		gameObject.SetActive(true);
		SetButtonActive(set_kind);
		rayout_toggle_.SelectedIndex = (int)set_kind;
		// These three kinds show no window or arrow, only a sprite fade, and SetButtonActive
		// leaves their buttons unchanged.
		if(set_kind == SupportKind.kHeli || set_kind == SupportKind.kBase 
			|| set_kind == SupportKind.kSnipe)
		{
			window_.gameObject.SetActive(false);
			arrow_tf_.gameObject.SetActive(false);
			fade_.FadeIn(0.09f, 0.03f, Dummy);
		}
		else
		{
			window_.gameObject.SetActive(true);
			// Alpha starts at 0 with no per-step callback. FirstFade hooks UpdateAlphaSprite into
			// the animation, and EndFadeIn sets full alpha and unhooks it.
			UpdateAlphaSprite(0f);
			window_.Setup(null);
			arrow_tf_.gameObject.SetActive(true);
			window_.Open(FirstFade, EndFadeIn);
		}
		RT_anchor_ = RT_anchor_list[(int)set_kind];
		LU_anchor_ = LU_anchor_list[(int)set_kind];
		target_position_ = target_pos;
		se_service_.Play(SoundEffect.OPEN);
		// Placed at once, so the first frame already shows the popup at the target, or closes it.
		SetPosition(target_position_);
	}
	
	public void Delete()
	{
		if(set_kind == SupportKind.kDelete)
		{
			return;
		}
		if(!Active)
		{
			return;
		}
		set_kind = SupportKind.kDelete;
		//始まりが完全に表示されている時で決まる
		if(window_.gameObject.activeSelf)
		{
			UpdateAlphaSprite(1f);
			// The close animation drives the alpha from 1 through UpdateAlphaSprite, and
			// EndFadeOut leaves it at 0.
			window_.Setup(UpdateAlphaSprite);
			window_.Close(EndFadeOut, DeleteComp);
		}
		else
		{
			fade_.FadeOut(1f, 0f, 0.09f, 0.03f, DeleteComp);
		}
	}
	
	void Dummy()
	{}
	
	void FirstFade()
	{
		window_.Setup(UpdateAlphaSprite);
	}
	
	void EndFadeIn()
	{
		UpdateAlphaSprite(1f);
		window_.Setup(null);
	}
	
	void EndFadeOut()
	{
		UpdateAlphaSprite(0f);
		window_.Setup(null);
	}
	
	/// <summary>
	/// For val = 0.6 the arrow gets 0.51, the listed sprites get 0.6 and the texts get 0.4. The
	/// arrow also resets to white. Destroyed list entries fail Unity's bool test and are skipped.
	/// </summary>
	void UpdateAlphaSprite(float val)
	{
		Color col = Color.white;
		col.a = val * 0.85f;
		arrow_sprite_.color = col;
		foreach(var s in _SpriteList)
		{
			if(s)
			{
				col = s.color;
				col.a = val;
				s.color = col;
			}
		}
		foreach(var s in _TextList)
		{
			if(s)
			{
				col = s.color;
				col.a = val * 2f / 3f;
				s.color = col;
			}
		}
	}
	
	void DeleteComp()
	{
		window_.Setup(null);
		// kNon instead of kDelete, so the next open and Delete proceed normally.
		set_kind = SupportKind.kNon;
		on_button_ = false;
		target_transform_ = null;
		target_position_ = Vector3.zero;
		iTween.Stop(window_.gameObject);
		gameObject.SetActive(false);
	}
	
	void OnDown()
	{
		on_button_ = true;
	}
	
	public void OnUp()
	{
	on_button_ = false;
	}
	
	void MarkerSet()
	{
		se_service_.Play(SoundEffect.ENTER);
		send_json_manager_.SendSetMarkerPossition(target_position_);
		Delete();
	}
	
	void MarkerDelete()
	{
		// With no marker id only the popup closes. Nothing is sent.
		if(!string.IsNullOrEmpty(target_id_))
		{
			se_service_.Play(SoundEffect.ENTER);
			send_json_manager_.SendDeleatMarker(target_id_);
		}
		Delete();
	}
	
	void MarkerAllDelete()
	{
		se_service_.Play(SoundEffect.ENTER);
		send_json_manager_.SendAllDeleatMarker();
		Delete();
	}
	
	void Suplly()
	{
		se_service_.Play(SoundEffect.ENTER);
		send_json_manager_.SendSupply(target_position_);
		Delete();
	}
	
	void CallHeli()
	{
		se_service_.Play(SoundEffect.ENTER);
		// target_id_ is null unless the popup was opened through the SetTarget overload that takes
		// an id.
		send_json_manager_.SendCallHeli(target_id_);
		radar_system_.ChangeHeliMode(false);
		Delete();
	}

	void QuietSnipe()
	{
		se_service_.Play(SoundEffect.ENTER);
		// QuietSnipe and QuietEspionage read a component from target_transform_, so they need a
		// transform target rather than a plain point.
		send_json_manager_.SendQuietSnipe(target_transform_.GetComponent<IconControl>());
		radar_system_.ChangeQuietMode(false);
		Delete();
	}
	
	void QuietEspionage()
	{
		se_service_.Play(SoundEffect.ENTER);
		send_json_manager_.SendQuietEspionage(target_transform_.GetComponent<BuildIconControl>());
		radar_system_.ChangeQuietMode(false);
		Delete();
	}
	
	void SetPosition(Vector3 set_pos)
	{
		anchor_pos_ = icon_camera_.WorldToViewportPoint(set_pos);
		Vector3 limit_max_ = view_manager_.ScreenLimitMaxPosition;
		Vector3 limit_min_ = view_manager_.ScreenLimitMinPosition;
		// The target's icon-camera viewport point must lie inside the camera view limits on both
		// axes. Otherwise the popup closes.
		if(anchor_pos_.x > limit_max_.x || anchor_pos_.y > limit_max_.y)
		{
			Delete();
			return;
		}
		
		if(anchor_pos_.x < limit_min_.x || anchor_pos_.y < limit_min_.y)
		{
			Delete();
			return;
		}
		if(dia_log_.isOpen)
		{
			Delete();
			return;
		}
		// Depth 0 before mapping through the UI camera places the popup at the UI camera's
		// position plane.
		anchor_pos_.z = 0;
		anchor_pos_ = ui_camera_.ViewportToWorldPoint(anchor_pos_);
		tf_.position =  anchor_pos_;
		// ray_out is reset first, so the corner anchors are measured with the panel centered and
		// the offsets don't pile up between frames.
		ray_out_tf.localPosition = Vector3.zero;
		Vector3 RT_pos_ = ui_camera_.WorldToViewportPoint(RT_anchor_.position);
		// The bound comes from Camera.main, clamped to the viewport edge 1. The RT corner is then
		// held to the smaller of its own point and this bound on each axis.
		var end_anchor = Camera.main.WorldToViewportPoint(MissionSuportAnchor_RT.position);
		if(end_anchor.x > 1f)
		{
			end_anchor.x = 1f;
		}
		if(end_anchor.y > 1f)
		{
			end_anchor.y = 1f;
		}
		if(RT_pos_.x > end_anchor.x)
		{
			RT_pos_.x = end_anchor.x;
		}
		if(RT_pos_.y > end_anchor.y)
		{
			RT_pos_.y = end_anchor.y;
		}
		// The clamped point is expressed in the corner's local space. An unclamped corner maps
		// back to itself, giving a zero offset. A corner 0.1 of the viewport past the right bound
		// gives an offset that shifts the panel left by that distance.
		RT_pos_ = RT_anchor_.InverseTransformPoint(ui_camera_.ViewportToWorldPoint(RT_pos_));
		
		// Same clamp toward the lower-left, with the bound held at or above 0.
		Vector3 LU_pos_ = ui_camera_.WorldToViewportPoint(LU_anchor_.position);
		var end_anchor2 = Camera.main.WorldToViewportPoint(MissionSuportAnchor_LU.position);
		if(end_anchor2.y < 0f)
		{
			end_anchor2.y = 0f;
		}
		if(end_anchor2.x < 0f)
		{
			end_anchor2.x = 0f;
		}
		if(LU_pos_.x < end_anchor2.x)
		{
			LU_pos_.x = end_anchor2.x;
		}
		if(LU_pos_.y < end_anchor2.y)
		{
			LU_pos_.y = end_anchor2.y;
		}
		LU_pos_ = LU_anchor_.InverseTransformPoint(ui_camera_.ViewportToWorldPoint(LU_pos_));
			
		ray_out_tf.localPosition += (RT_pos_ + LU_pos_);
		
		// The arrow points from the panel back to the target. A panel straight above gives
		// Atan2(-d, 0) = -90°, plus 90°, so a rotation of 0.
		float diff_x = tf_.position.x - ray_out_tf.position.x;
		float diff_y = tf_.position.y - ray_out_tf.position.y;
		var atan_z = Mathf.Atan2(diff_y,diff_x);
		arrow_tf_.localEulerAngles = new Vector3(0,0,atan_z * Mathf.Rad2Deg + 90f);
	}
	
	void SetButtonActive(SupportKind kind)
	{
		if(kind == SupportKind.kHeli || kind == SupportKind.kBase
			|| kind == SupportKind.kSnipe)
		{
			return;
		}
		// Index 0 enables the set or delete list, index 1 supply and index 5 delete-all, so the
		// array needs at least six entries.
		bool[] buttons = companion_manager_.GetMapActionMenuInfo.action_menu_active_;
		var selected_list = marker_set_list_;
		// The marker kind shows the delete buttons. Every other kind that gets here shows the set
		// buttons.
		if(kind == SupportKind.kMarker)
		{
			selected_list = marker_del_list_;
		}
		foreach(var ui in selected_list)
		{
			ui.Switch = buttons[0];
		}
		foreach(var ui in supply_list_)
		{
			ui.Switch = buttons[1];
		}
		//ボタンが有効で、マーカーが1つ以上あれば出す
		foreach(var ui in marker_all_del_list_)
		{
			ui.Switch = buttons[5] && radar_system_.GetIconManager.GetMarkerList.Count > 0;
		}
	}
	
	////////////////////////////////////System
	public void Init(RadarSystem radar_, SendJsonManager json_)
	{
		radar_system_ = radar_;
		send_json_manager_ = json_;
		icon_camera_ = GameObject.Find("IconCamera").GetComponent<Camera>();
		ui_camera_ = GameObject.Find("MapUICamera").GetComponent<Camera>();
		dia_log_ = Common.Instance().GetManager<DialogManager>();
		camera_manager_ = radar_system_.GetMoveCameraSystem.GetMoveCameraSystemManeger;
		view_manager_ = radar_system_.GetMoveCameraSystem.GetComponent<CameraViewManager>();
		companion_manager_ = Common.Instance().GetManager<CompanionManager>();
		se_service_ = Common.Instance().GetManager<SoundEffectService>();
		MissionSuportAnchor_LU = GameObject.Find("MissionSuportAnchor_LU").transform;
		MissionSuportAnchor_RT = GameObject.Find("MissionSuportAnchor_RT").transform;
		foreach(var ui in marker_set_list_)
		{
			ui.OnDown += OnDown;
			ui.OnUp += MarkerSet;
		}
		foreach(var ui in marker_del_list_)
		{
			ui.OnDown += OnDown;
			ui.OnUp += MarkerDelete;
		}
		foreach(var ui in marker_all_del_list_)
		{
			ui.OnDown += OnDown;
			ui.OnUp += MarkerAllDelete;
		}
		
		foreach(var ui in pick_up_list_)
		{
			ui.OnDown += OnDown;
			ui.OnUp += CallHeli;
		}
		foreach(var ui in supply_list_)
		{
			ui.OnDown += OnDown;
			ui.OnUp += Suplly;
		}
		foreach(var ui in snipe_list_)
		{
			ui.OnDown += OnDown;
			ui.OnUp += QuietSnipe;
		}
		foreach(var ui in espionage_list_)
		{
			ui.OnDown += OnDown;
			ui.OnUp += QuietEspionage;
		}
		// The background only records the press, so a tap on it marks on_button_ without running
		// an action.
		back_ground.OnDown += OnDown;
		
		// Deactivated until SetWindow opens it.
		gameObject.SetActive(false);
	}
	
	void Update () {
		// A destroyed target counts as null here, so the popup stays at the last known position.
		if(target_transform_ != null)
		{
			target_position_ = target_transform_.position;
		}
		SetPosition(target_position_);
	}
	
	void Awake () {
		if(tf_ == null)
		{
			tf_ = gameObject.transform;
		}
	}
}
