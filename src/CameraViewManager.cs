/*
 * Projects world positions into the icon camera's viewport. When a point falls outside an inner
 * screen box, it pins the point to the edge of an outline rectangle and resolves that point
 * through the touch manager. It also switches the culling masks of the icon and UI cameras, and
 * the matching layer masks in the touch manager, for each mask mode and map quality. Init must run
 * first because it caches the camera transform, the touch manager, the layer bits and the four
 * anchor transforms. Update then refreshes the anchor positions and the corner angles that
 * ScreenPossitionIconSet reads.
 */
using UnityEngine;

public class CameraViewManager : MonoBehaviour {
	[SerializeField]
	public Camera main_icon_camera_;	//アイコン用のメインカメラ
	[SerializeField]
	private Camera main_ui_camera_;		//UI用のメインカメラ
	[SerializeField]
	private Transform icon_camera_pos_anchor_;//アイコンカメラの対象用アンカー

	private Transform main_icon_camera__tf_;

	private bool masked_;	//マスクカメラ
	private MapQualityType camera_quality_type;	//現在の画質

	private CameraMaskType current_mask;

	private MapTochSystemManeger toch_manager_;
	
	/// <summary>
	/// The limit pair bounds the box an icon may stay inside, and the attach pair is the rectangle
	/// an outside icon is moved onto. The literal values only serve until Init reads the anchors.
	/// </summary>
	private Transform screen_limit_RT;		//画面の右上に関するアンカー
	private Vector3 screen_limit_pos_max = new Vector3(0.95f, 0.9f, 0.0f);
	private Transform screen_limit_LU;		//画面の左下に関するアンカー
	private Vector3 screen_limit_pos_min = new Vector3(0.05f, 0.1f, 0.0f);
	private Transform screen_attach_RT;		//下線の右上に関するアンカー
	private Vector3 screen_attach_pos_max = new Vector3(0.89f, 0.68f);
	private Transform screen_attach_LU;		//下線の左下に関するアンカー
	private Vector3 screen_attach_pos_min = new Vector3(0.16f, 0.22f);
	private Vector2 screen_center = new Vector2(0.5f, 0.5f);
	/// <summary>
	/// These are the angles from screen_center to the four attach corners, within Atan2's range of
	/// -π to π. ScreenPossitionIconSet sorts a direction into right, top, bottom or left by them.
	/// </summary>
	private float rad_T_R;
	private float rad_T_L;
	private float rad_U_R;
	private float rad_U_L;

	private LayerMask icon_layer;			//アイコンのレイヤー
	private LayerMask marker_layer;			//アイコンの矢印レイヤー
	private LayerMask allways_active_icon_layer;	//常時表示アイコンのレイヤー
	private LayerMask build_icon_layer;	//ビルド系のレイヤー
	private LayerMask build_icon_name_layer;	//ビルド系の名前用レイヤー
	private LayerMask soner_name_layer;		//プレイヤー名のレイヤー
	private LayerMask high_only_layer;		//高画質のみのレイヤー

	public bool CameraMasked { get { return masked_; } }

	//CurrentAnchor用
	public Vector3 ScreenLimitMaxPosition { get { return screen_limit_pos_max; } }
	public Vector3 ScreenLimitMinPosition { get { return screen_limit_pos_min; } }

	public MapQualityType GetCameraQualityType
	{ 
		get{ return camera_quality_type; }
	}

	public LayerMask IconCameraLayer { 
		get{ return (LayerMask)main_icon_camera_.cullingMask; }
		set{ main_icon_camera_.cullingMask =(int)value; }
	}

	//LimitCurrentPosition用
	public bool ScreenPossitionIconSet(Vector3 target, ref Vector3 return_target)
	{
		// When the viewport point lies inside the limit box on both axes, the method returns false
		// and leaves return_target unchanged.
		bool check = false;

		//背面方向の場合はBackAnchorで代入
		if(main_icon_camera__tf_.InverseTransformPoint(target).z < 0)
		{
			// A point behind the camera is rebuilt from its camera-space x and y with a depth of
			// 0.1 and written to the anchor's localPosition. The anchor's world position is then
			// projected instead, so the projection starts from a point with positive depth.
			Vector3 re_pos = main_icon_camera_.transform.InverseTransformPoint(target);
			re_pos.z = 0.1f;
			icon_camera_pos_anchor_.localPosition = re_pos;
			target = icon_camera_pos_anchor_.position;
		}

		//viewポート変換
		target = main_icon_camera_.WorldToViewportPoint(target);

		//レイアウトからはみ出てるかのチェック
		if(target.x > screen_limit_pos_max.x)
		{
			check = true;
		}else if(target.x < screen_limit_pos_min.x)
		{
			check = true;
		}

		if(target.y > screen_limit_pos_max.y)
		{
			check = true;
		}else if(target.y < screen_limit_pos_min.y)
		{
			check = true;
		}

		if(check)
		{
			//真ん中の着点から角度を算出
			float rad = Mathf.Atan2(target.y - screen_center.y, target.x - screen_center.x);

			// With the default values, rad_T_R ≈ 0.43, rad_T_L ≈ 2.66, rad_U_R ≈ -0.62 and rad_U_L
			// ≈ -2.45. A viewport point (1.2, 0.5) gives rad 0 and takes the right branch, so x
			// becomes 0.89 and y = 0.39 × tan(0) + 0.5 = 0.5. A point (0.5, 1.2) gives rad ≈ 1.57
			// and lands at the top, at (0.5, 0.68).
			if(rad_U_R < rad && rad < rad_T_R)
			{	//右
				target.x = screen_attach_pos_max.x;
				target.y = (screen_attach_pos_max.x - screen_center.x) * Mathf.Tan(rad) + screen_center.y;
			}else if(rad_T_R < rad && rad < rad_T_L)
			{	//上
				target.x = (screen_attach_pos_max.y - screen_center.y) / Mathf.Tan(rad) + screen_center.x;
				target.y = screen_attach_pos_max.y;
			}else if(rad_U_L < rad && rad < rad_U_R)
			{	//下
				target.x = (screen_attach_pos_min.y - screen_center.y) / Mathf.Tan(rad) + screen_center.x;
				target.y = screen_attach_pos_min.y;
			}else
			{	//左
				// The else branch takes the angles above rad_T_L or below rad_U_L, which is the
				// left region that wraps across ±π.
				target.x = screen_attach_pos_min.x;
				target.y = (screen_attach_pos_min.x - screen_center.x) * Mathf.Tan(rad) + screen_center.y;
			}
			// The pinned point is still a viewport position that keeps the projected z, and the
			// touch manager's result for it becomes return_target.
			return_target = toch_manager_.CheckRayCastMap(target);

			return true;
		}else
		{
			return false;
		}
	}

	public void ChangeCameraViewQuality(MapQualityType quality)
	{
		// Quality requests are dropped, not stored, while a Landing, Snipe or Quiet mask is
		// active. The default mask case later reapplies the quality stored before. kDemo does not
		// set masked_, so quality still changes in demo mode.
		if (masked_ || camera_quality_type == quality) return;
		camera_quality_type = quality;
		SetCameraViewQuality (camera_quality_type);
	}

	public void ChangeCameraMaskType(CameraMaskType mask)
	{
		// current_mask is stored before the switch so that SetCameraViewQuality, called from the
		// default case, sees the new mask.
		current_mask = mask;

		switch (mask)
		{
		case CameraMaskType.kDemo:

			//		観戦では全てのアイコンを外す
			main_icon_camera_.cullingMask &= ~((int)icon_layer);
			main_icon_camera_.cullingMask &= ~((int)marker_layer);
			toch_manager_.MarkerMaskEnable = false;
			main_icon_camera_.cullingMask &= ~((int)allways_active_icon_layer);
			toch_manager_.DeleteObjLayerMask(allways_active_icon_layer);

			break;

		case CameraMaskType.kLanding:
			masked_ = true;
			//		着陸時にはアイコンの矢印レイヤー、コインレイヤー、高画質限定レイヤーを適応させない
			main_icon_camera_.cullingMask &= ~((int)marker_layer);
			main_icon_camera_.cullingMask &= ~((int)icon_layer);					//アイコンにしない
			main_icon_camera_.cullingMask |= (int)build_icon_layer;				//ビルドにする
			main_ui_camera_.cullingMask |= (int)build_icon_name_layer;
			main_icon_camera_.cullingMask &= ~((int)soner_name_layer);			//プレイヤー名にしない
			toch_manager_.MarkerMaskEnable = false;
			toch_manager_.DeleteObjLayerMask(icon_layer);
			toch_manager_.DeleteObjLayerMask(high_only_layer);
			main_icon_camera_.cullingMask &= ~((int)high_only_layer);

			break;
			
		case CameraMaskType.kSnipe:
			// Snipe leaves the always-active and player-name layers as they were.
			masked_ = true;
			//		スナイプ時はすべて隠す
			main_icon_camera_.cullingMask &= ~((int)marker_layer);
			main_icon_camera_.cullingMask &= ~((int)icon_layer);
			main_icon_camera_.cullingMask &= ~((int)build_icon_layer);
			main_ui_camera_.cullingMask &= ~((int)build_icon_name_layer);
			toch_manager_.MarkerMaskEnable = false;
			toch_manager_.DeleteObjLayerMask(build_icon_layer);
			toch_manager_.DeleteObjLayerMask(icon_layer);
			toch_manager_.DeleteObjLayerMask(high_only_layer);
			main_icon_camera_.cullingMask &= ~((int)high_only_layer);

			break;
		case CameraMaskType.kQuiet:
			// Quiet differs from landing in showing player names and in adding the build layer to
			// the touch manager.
			masked_ = true;
			//		静止時にはアイコンの矢印レイヤー、コインレイヤー、高画質限定レイヤーを適応させない
			main_icon_camera_.cullingMask &= ~((int)marker_layer);
			main_icon_camera_.cullingMask &= ~((int)icon_layer);					//アイコンにしない
			main_icon_camera_.cullingMask |= (int)build_icon_layer;				//ビルドにする
			main_ui_camera_.cullingMask |= (int)build_icon_name_layer;
			main_icon_camera_.cullingMask |= (int)soner_name_layer;			//プレイヤー名にする
			toch_manager_.MarkerMaskEnable = false;
			toch_manager_.AddObjLayerMask(build_icon_layer);
			toch_manager_.DeleteObjLayerMask(icon_layer);
			toch_manager_.DeleteObjLayerMask(high_only_layer);
			main_icon_camera_.cullingMask &= ~((int)high_only_layer);
			break;
		default:
			// Every other mask hides player names, restores markers and always-active icons, and
			// reapplies the stored quality, which decides the icon, high-only and build layers.
			masked_ = false;
			toch_manager_.MarkerMaskEnable = true;
			main_icon_camera_.cullingMask &= ~((int)soner_name_layer);			//プレイヤー名にしない
			main_icon_camera_.cullingMask |= (int)marker_layer;
			main_icon_camera_.cullingMask |= (int)allways_active_icon_layer;
			toch_manager_.AddObjLayerMask(allways_active_icon_layer);
			SetCameraViewQuality(camera_quality_type);
			break;
		}

	}

	// ----------------------------- 

	private void SetCameraViewQuality(MapQualityType quality)
	{
		// High shows icons and high-only icons but not build icons or names. Medium shows icons
		// and build names only. Low shows icons, build icons and names. In kDemo the icon and
		// high-only layers are left untouched, so they stay hidden.
		switch (quality)
		{
			case MapQualityType.kHigh:
				
					if (current_mask != CameraMaskType.kDemo)
					{
						main_icon_camera_.cullingMask |= (int)icon_layer;
						toch_manager_.AddObjLayerMask(icon_layer);
						main_icon_camera_.cullingMask |= (int)high_only_layer;
						toch_manager_.AddObjLayerMask(high_only_layer);
					}
				main_icon_camera_.cullingMask &= ~((int)build_icon_layer);			//ビルドをオフ
				main_ui_camera_.cullingMask &= ~((int)build_icon_name_layer);			//ビルドをオフ
				toch_manager_.DeleteObjLayerMask(build_icon_layer);
				break;
				
			case MapQualityType.kMedium:
				
					if (current_mask != CameraMaskType.kDemo)
					{
						main_icon_camera_.cullingMask |= (int)icon_layer;
						toch_manager_.AddObjLayerMask(icon_layer);
						main_icon_camera_.cullingMask &= ~((int)high_only_layer);
						toch_manager_.DeleteObjLayerMask(high_only_layer);
					}
				main_icon_camera_.cullingMask &= ~((int)build_icon_layer);				//ビルドレイヤーはオフ
				main_ui_camera_.cullingMask |= (int)build_icon_name_layer;				//名前レイヤーはON
				toch_manager_.AddObjLayerMask(build_icon_layer);
				break;
				
			case MapQualityType.kLow:
				if (current_mask != CameraMaskType.kDemo)
				{
					main_icon_camera_.cullingMask |= (int)icon_layer;
					toch_manager_.AddObjLayerMask(icon_layer);
					main_icon_camera_.cullingMask &= ~((int)high_only_layer);
					toch_manager_.DeleteObjLayerMask(high_only_layer);
				}
				main_icon_camera_.cullingMask |= (int)build_icon_layer;					//ビルドレイヤーはオン
				main_ui_camera_.cullingMask |= (int)build_icon_name_layer;				//名前レイヤーもON
				break;

			default:
				break;
		}
	}

	// ----------------------------- 

	private void Update()
	{
		//iPhoneのNGUIの警告を防ぐため毎回計算
		UpdateAnchorViewport();
		// The angles are computed after the viewport step because they depend on the attach
		// positions it just read.
		UpdateAnchorRadian();
	}

	private void UpdateAnchorRadian()
	{
		rad_T_R = Mathf.Atan2(screen_attach_pos_max.y - screen_center.y, screen_attach_pos_max.x - screen_center.x);
		rad_T_L = Mathf.Atan2(screen_attach_pos_max.y - screen_center.y, screen_attach_pos_min.x - screen_center.x);
		rad_U_R = Mathf.Atan2(screen_attach_pos_min.y - screen_center.y, screen_attach_pos_max.x - screen_center.x);
		rad_U_L = Mathf.Atan2(screen_attach_pos_min.y - screen_center.y, screen_attach_pos_min.x - screen_center.x);
	}

	// --------------

	private void UpdateAnchorViewport()
	{
		// The anchors are projected through Camera.main, while ScreenPossitionIconSet compares the
		// limits against the icon camera's viewport.
		screen_limit_pos_max = Camera.main.WorldToViewportPoint(screen_limit_RT.position);
		screen_limit_pos_min = Camera.main.WorldToViewportPoint(screen_limit_LU.position);
		screen_attach_pos_max = Camera.main.WorldToViewportPoint(screen_attach_RT.position);
		screen_attach_pos_min = Camera.main.WorldToViewportPoint(screen_attach_LU.position);
	}

	// --------------

	public void Init(MapTochSystemManeger toch_manager)
	{
		main_icon_camera__tf_ = main_icon_camera_.transform;
		//レイヤーの初期化
		toch_manager_ = toch_manager;
		// 1 << index turns a layer index into a one-bit mask. For an undefined name NameToLayer
		// returns -1, and 1 << -1 gives bit 31 because C# uses only the low five bits of the shift
		// count.
		icon_layer = (LayerMask)(1 << LayerMask.NameToLayer("MapIcon"));							//アイコン
		marker_layer = (LayerMask)(1 << LayerMask.NameToLayer("MapIconMarker"));					//コインアイコンの矢印
		allways_active_icon_layer = (LayerMask)(1 << LayerMask.NameToLayer("MapIconFullTimeActive"));//あらゆる場面で出続けるレイヤー
		build_icon_layer = (LayerMask)(1 << LayerMask.NameToLayer("MapIconBuild"));				//ビルド(施設)アイコン
		build_icon_name_layer = (LayerMask)(1 << LayerMask.NameToLayer("MapIconBuildName"));				//名前
		soner_name_layer = (LayerMask)(1 << LayerMask.NameToLayer("Soner"));						//プレイヤー名
		high_only_layer = (LayerMask)(1 << LayerMask.NameToLayer("MapIconHighOnly"));				//高画質のみのアイコンレイヤー

		toch_manager_.MarkerMaskEnable = true;

		//アンカーポイントを取得
		screen_limit_RT = GameObject.Find("UIIconRightTopAnchor").transform;
		screen_limit_LU = GameObject.Find("UIIconLeftUnderAnchor").transform;
		screen_attach_RT = GameObject.Find("Blue_Line_RT").transform;
		screen_attach_LU = GameObject.Find("Blue_Line_LU").transform;
		
		UpdateAnchorViewport();
		UpdateAnchorRadian();
	}

}
