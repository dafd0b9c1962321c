/*
 * Drives the radar map camera. It follows either the player or free touch movement reported by the
 * move-camera manager, eases the view rotation toward a target angle, scrolls a background texture
 * as the camera moves, and switches map quality as zoom depth crosses thresholds. OnEnable finds
 * or reuses the manager and registers CameraTochMoveOnUpdate as its per-update callback, so most
 * movement happens inside that callback. Init needs OnEnable to have run first, because it reads
 * the manager's game object. Chase and view-type changes go through private setters that notify
 * the radar system only on an actual change.
 */
using UnityEngine;

/**
* @file  MoveCameraSystem.cs
* @brief カメラのタッチによる移動 と 表示モードの制御
*/
public class MoveCameraSystem : MonoBehaviour
{

    [SerializeField]
    private bool debug_rot_ = false; //プレイヤー回転のデバッグ時のみ使用
    [SerializeField]
    private int debug_player_rot_ = -1; //プレイヤー回転のデバッグ時のみ使用

    public Transform tf_;

    [SerializeField]
    private RadarSystem radar_system_;
    private MoveCameraSystemManeger move_manager_;
    private CameraViewManager view_manager_;

    [SerializeField]
    private float scrol_speed = 5.35f;

    [SerializeField]
    private Transform camera_transform_;
    [SerializeField]
    private Transform map_camera_axis_transform_;
    [SerializeField]
    private Material buck_material;

    private float to_zoom = -50.0f; //目標倍率

    /// <summary>
    /// These are defaults until CameraLiset copies the area's zoom limit y and medium rate; their
    /// product sets the depth at which quality switches between medium and low.
    /// </summary>
    private float map_zoom_limit_ = 1024.0f;
    private float map_mediam_rate_ = 0.5f;

    //タッチ移動先
    private Vector3 tmp_zoom_pos = Vector3.zero;
    /// <summary>
    /// While chasing, tf_ eases toward move_to_pos. tmp_lp holds tf_'s position from the previous
    /// update and is used to scroll the background.
    /// </summary>
    private Vector3 move_to_pos = Vector3.zero;
    private Vector2 buck_screen_move_speed = Vector2.zero;
    private Vector3 tmp_lp = Vector3.zero;

    private const float view_rotate_angle = 0.0f;
    private const float camera_axis_angle = 0.0f;
    private IconManager icon_manager_;
    private bool player_chase = false;
    private int player_rotation = 0;


    private float rota_axis_to_z = 0.0f;
    private float rota_axis_to_z_speed = 0.0f;
    private float rota_axis_to_x = 0.0f;

    /// <summary>
    /// Starts locked, so touch movement, view-type changes and SetCameraPosition do nothing until
    /// CameraMoveRock is set to false.
    /// </summary>
    private bool camera_move_rock = true;

    private GameObject buck_screen_obj = null;

    /**
     * @fn
     * ビュータイプマネージャー
     * @return CameraViewManager
     */
    public CameraViewManager GetViewManager { get { return view_manager_; } }

    /**
     * @fn
     * タッチコントロールマネージャー
     * @return 
     */
    public MoveCameraSystemManeger GetMoveCameraSystemManeger { get { return move_manager_; } }

    /**
     * @fn
     * 倍率
     * @return
     */
    public float GetZoomScale { get { return move_manager_.TochSpeedRate; } }

    /**
     * @fn
     * ビュータイプ
     * @return 
     */
    public bool GetViewType { get { return move_manager_.ViewType; } }

    /**
     * @fn
     * カメラ固定フラグ
     */
    public bool CameraMoveRock
    {
        get { return camera_move_rock; }
        set
        {
            camera_move_rock = value;
        }
    }

    /**
     * @fn
     * プレイヤー追従の状態
     * @return 
     */
    public bool GetPlayerChase { get { return player_chase; } }

    public int SetPlayerRotation
    {
        set
        {
            // Stores 360 minus the given angle, so 90 becomes 270; that value is used as the z
            // rotation target while ViewType is true.
            player_rotation = 360 - value;
        }
    }

    /**
     * @fn
     * 切り替え時の初期化
     * @param camera_reset マップ切り替え時のカメラ移動の有無
     */
    public void CameraLiset(bool camera_reset)
    {
        // Turns chase on and reloads the manager's parameters for the current area. When
        // camera_reset is false, the manager clamps the current position instead of sending the
        // camera to the origin. The background sprite is hidden in areas of type kMyBase, and the
        // zoom thresholds are refreshed before quality is checked again.
        SetPlayerChase = true;
        AreaStatus area_status = radar_system_.GetAreaStatus;

        move_manager_.CameraParamSet(area_status);

        //画角の回転を初期化
        rota_axis_to_z_speed = 0.0f;
        rota_axis_to_z = 0.0f;

        //カメラ位置初期化
        if (camera_reset)
        {
            tf_.localPosition = move_to_pos = Vector3.zero;
        }
        else
        {
            tf_.localPosition = move_to_pos = move_manager_.AdjustCameraLimit(tf_.localPosition);
        }

        move_manager_.zoom_pos_z = tmp_zoom_pos.z;
        buck_screen_obj.SetActive(!(area_status.GetAreaType() == MapAreaType.kMyBase));

        map_mediam_rate_ = area_status.MediamZoomRate();
        map_zoom_limit_ = area_status.GetCameraZoomLimit().y;

        MapeQualityChange();

    }

    /**
     * @fn
     * 追従状態を切り替える
     */
    public void PlayerChaseChange()
    {
        // Toggles chase, then jumps to the player; SetCameraPosition does nothing if chase has
        // just turned off or the camera is locked.
        SetPlayerChase = !player_chase;
        SetCameraPosition(icon_manager_.GetPlayerPosition);
    }

    /**
     * @fn
     * 倍率設定
     * @param zoom 倍率
     */
    public void SetCameraZoomMagnification(float zoom)
    {
        // The zoom is applied at once only while chasing a visible player; otherwise the value is
        // only stored in to_zoom.
        to_zoom = zoom;
        if (player_chase && icon_manager_.GetPlayerActibeSelf)
        {
            move_manager_.ZoomMagnificationChange(to_zoom, 5.0f);
        }
    }

    public void MapViewTypeChange(bool view)
    {
        // Toggles only when the requested type differs, through the overload below, which still
        // respects the lock.
        if (view != move_manager_.ViewType)
        {
            MapViewTypeChange();
        }
    }

    /**
     * @fn
     * ビュータイプの切り替え
     */
    public void MapViewTypeChange()
    {

        if (camera_move_rock)
        {
            return;
        }
        // Switching the view type turns chase on and re-centres on the player if the player is
        // visible. When the new type is false, the z rotation is sent back to 0.
        SetPlayerChase = true;
        SetCameraView = !move_manager_.ViewType;

        if (icon_manager_.GetPlayerActibeSelf)
        {
            MoveCameraPosition(icon_manager_.GetPlayerPosition);
        }

        if (move_manager_.ViewType)
        {
            rota_axis_to_x = 0.0f;
        }
        else
        {
            rota_axis_to_x = 0.0f;
            CameraRotateChange(0.0f);
        }
    }

    /**
    * @fn
    * プレイヤー追従追従のカメラ位置と進行方向へ回転させる
    * @param pos プレイヤー座標
    */
    public void MoveCameraPosition(Vector3 pos)
    {
        if (player_chase)
        {
            // If the player is more than 200 times TochSpeedRate away, the camera jumps there and
            // the radar system is told the map position changed. Otherwise only the target moves,
            // and CameraTochMoveOnUpdate eases tf_ toward it by up to 10 units per axis. At a rate
            // of 0.5 the jump threshold is 100 units.
            if (200.0f * move_manager_.TochSpeedRate < Vector3.Distance(pos, tf_.localPosition))
            {
                radar_system_.ChangeMapPosition(pos);
                move_to_pos = pos;
                tf_.localPosition = pos;
            }
            else
            {
                move_to_pos = pos;
            }

            if (move_manager_.ViewType)
            {
                CameraRotateChange(player_rotation);
            }
        }
    }

    /**
     * @fn
     * プレイヤー追従時のカメラ位置を設定（回転なし）
     * @param pos プレイヤー座標
     */
    public void SetCameraPosition(Vector3 pos)
    {
        // Works like MoveCameraPosition, except that it returns while locked and sets tf_ directly
        // in both branches, so the camera never eases in.
        if (camera_move_rock)
        {
            return;
        }
        if (player_chase)
        {
            if (200.0f * move_manager_.TochSpeedRate < Vector3.Distance(pos, tf_.localPosition))
            {
                radar_system_.ChangeMapPosition(pos);
                move_to_pos = pos;
                tf_.localPosition = pos;
            }
            else
            {
                move_to_pos = pos;
                tf_.localPosition = pos;
            }

            if (move_manager_.ViewType)
            {
                CameraRotateChange(player_rotation);
            }
        }
    }

    private void CameraRotateChange(float change_angle)
    {
        rota_axis_to_z = change_angle;
        // The speed is a tenth of the shortest angular gap, so the turn takes about ten updates.
        // For example, from 350 to 10 degrees DeltaAngle gives 20, so each step is 2 degrees.
        rota_axis_to_z_speed = Mathf.Abs(Mathf.DeltaAngle(tf_.localEulerAngles.z, rota_axis_to_z)) / 10.0f;
    }

    /// <summary>
    /// The thresholds form hysteresis bands. High drops to medium below -175, and medium returns to
    /// high above -125, so depths between those values keep the current quality. Medium drops to
    /// low below limit times rate minus 50, and low returns above limit times rate; for a limit of
    /// -400 and a rate of 0.5 these are -250 and -200. The radar switches between high and medium
    /// only when MapHighLoad is set, while the camera view quality always follows.
    /// </summary>
    private void MapeQualityChange()
    {
        switch (radar_system_.GetMapQualityType)
        {
            case MapQualityType.kHigh:
                if (tmp_zoom_pos.z < -175.0f)
                {
                    view_manager_.ChangeCameraViewQuality(MapQualityType.kMedium);
                    if (radar_system_.MapHighLoad)
                    {
                        radar_system_.ChangeQualityType(MapQualityType.kMedium);
                    }
                }
                break;
            case MapQualityType.kMedium:
                if (tmp_zoom_pos.z > -125.0f)
                {
                    view_manager_.ChangeCameraViewQuality(MapQualityType.kHigh);
                    if (radar_system_.MapHighLoad)
                    {
                        radar_system_.ChangeQualityType(MapQualityType.kHigh);
                    }
                }
                else if (tmp_zoom_pos.z < map_zoom_limit_ * map_mediam_rate_ - 50.0f)
                {
                    view_manager_.ChangeCameraViewQuality(MapQualityType.kLow);
                    radar_system_.ChangeQualityType(MapQualityType.kLow);
                }
                break;
            case MapQualityType.kLow:
                if (tmp_zoom_pos.z > map_zoom_limit_ * map_mediam_rate_)
                {
                    view_manager_.ChangeCameraViewQuality(MapQualityType.kMedium);
                    radar_system_.ChangeQualityType(MapQualityType.kMedium);
                }
                break;
            default:
                break;
        }
    }

    /**
     * @fn
     * ドラッグ時の処理
     */
    void CameraOnDrag(Vector2 dummy)
    {
        // Any drag ends player chase and leaves the camera under free touch control.
        SetPlayerChase = false;
    }

    /**
     * @fn
     * ピンチ時の処理
     */
    void CameraOnPinch(float dummy)
    {

    }

    void OnCameraDobbleTap()
    {
    }

    /// <summary>
    /// Runs on each manager update. It stores the zoom depth, moves the zoom camera, checks
    /// quality, rescales icons, and then either follows the touch position directly when free or
    /// eases toward move_to_pos by up to 10 units per axis when chasing.
    /// </summary>
    private void CameraTochMoveOnUpdate(Vector3 move_pos, float zoom_z)
    {
        if (camera_move_rock)
        {
            return;
        }
        tmp_zoom_pos.z = zoom_z;

        camera_transform_.localPosition = tmp_zoom_pos;
        MapeQualityChange();
        icon_manager_.IconnScaleSet(move_manager_.TochSpeedRate);
        if (!player_chase)
        {
            tf_.localPosition = move_pos;
            move_to_pos = move_pos;
        }
        else
        {
            tf_.localPosition = new Vector3(
                Mathf.MoveTowards(tf_.localPosition.x, move_to_pos.x, 10.0f),
                Mathf.MoveTowards(tf_.localPosition.y, move_to_pos.y, 10.0f),
                tf_.localPosition.z);
        }

        if (tf_.localPosition != tmp_lp)
        {
            // The background offset shifts by the movement divided by TochSpeedRate and
            // scrol_speed, so a 10-unit move at a rate of 1 scrolls it by about 1.87.
            buck_screen_move_speed = buck_material.mainTextureOffset;
            buck_screen_move_speed.x -= (tmp_lp.x - tf_.localPosition.x) / move_manager_.TochSpeedRate / scrol_speed;
            buck_screen_move_speed.y -= (tmp_lp.y - tf_.localPosition.y) / move_manager_.TochSpeedRate / scrol_speed;
            buck_material.mainTextureOffset = buck_screen_move_speed;
        }
        // The position is saved after the comparison, so the next update scrolls only by new
        // movement.
        tmp_lp = tf_.localPosition;
        CameraSynchronEulerAngles();
    }

    private bool SetPlayerChase
    {
        set
        {
            // The radar system is notified only on a change, but the field is always written.
            if (player_chase != value)
            {
                radar_system_.PlayerChaseChange(value);
            }
            player_chase = value;
        }
    }

    /**
     * @fn
     * ビュータイプの値を設定する
     * @param value ビュータイプ
     */
    private bool SetCameraView
    {
        set
        {
            if (move_manager_.ViewType != value)
            {
                radar_system_.MapViewChange(value);
            }
            move_manager_.ViewType = value;
        }
    }

    /**
     *@fn
     * タッチ操作マネージャーの設定
     */
    private void CameraManagerSet()
    {
        // TochSpeedRate is seeded from the camera's starting depth, and the manager's update and
        // gesture callbacks are pointed at this component.
        move_manager_.TochSpeedRate = tmp_zoom_pos.z;
        move_manager_.SetMoveCameraTransform = tf_;
        move_manager_.CameraParamSet(radar_system_.GetAreaStatus);
        move_manager_.action_update = CameraTochMoveOnUpdate;
        move_manager_.action_drag = CameraOnDrag;
        move_manager_.action_pinch = CameraOnPinch;
        move_manager_.on_dobble_tap = OnCameraDobbleTap;
    }

    private void CameraSynchronEulerAngles()
    {
        tf_.localEulerAngles =
        new Vector3(0.0f,
           0.0f,
            Mathf.MoveTowardsAngle(tf_.localEulerAngles.z, rota_axis_to_z, rota_axis_to_z_speed)
        );

        // The axis tilt eases toward rota_axis_to_x at 5 degrees per update; the icons receive
        // this tilt together with this component's own angles.
        map_camera_axis_transform_.localEulerAngles =
            new Vector3(Mathf.MoveTowardsAngle(
                  map_camera_axis_transform_.localEulerAngles.x,
                    rota_axis_to_x, 5.0f),
                    0.0f,
            0.0f
            );

        icon_manager_.IconRotateSet(map_camera_axis_transform_.localEulerAngles, transform.localEulerAngles);
    }

    void OnEnable()
    {
        tmp_zoom_pos = camera_transform_.localPosition;
        // The manager is looked up by object name only once; later enables only register the
        // callbacks again.
        if (move_manager_ != null)
        {
            CameraManagerSet();
        }
        else
        {
            move_manager_ = GameObject.Find("MoveCameraSystemManeger").GetComponent<MoveCameraSystemManeger>();
            move_manager_.SetNeglectPositionRT = GameObject.Find("MapIconRightTopAnchor").transform;
            CameraManagerSet();
        }
        buck_material.mainTextureOffset = Vector2.zero;
    }

    void OnDisable()
    {
        // Drag and pinch callbacks are removed and the background offset is reset; action_update
        // is left as it was set.
        move_manager_.action_drag = null;
        move_manager_.action_pinch = null;
        buck_material.mainTextureOffset = Vector2.zero;
    }


    public void Init(IconManager icon_manager)
    {
        buck_screen_obj = GameObject.Find("BuckScreenSprite");
        icon_manager_ = icon_manager;
        view_manager_ = gameObject.GetComponent<CameraViewManager>();
        view_manager_.Init(move_manager_.gameObject.GetComponent<MapTochSystemManeger>());
    }

    void Awake()
    {
        // With no tf_ assigned, the component moves its own transform.
        if (tf_ == null)
        {
            tf_ = gameObject.transform;
        }
    }
}
