/*
 * Drives the area map camera: this object's local z holds the zoom, its parent holds the pan, and
 * a separate base transform glides toward a requested map position. Start caches both transforms
 * and registers CameraTochMoveOnUpdate as the manager's per-update callback. It also hands the
 * manager the parent, the starting z and the ±35 pan limits. Each callback applies the manager's
 * zoom and pan, steps the base toward move_to_pos, pulls the parent back to the origin while a
 * move is pending, then raises ScaleIcon. MoveToCameraPos uses transforms cached in Start, so it
 * must not run before Start.
 */
using UnityEngine;
using System;

/// <summary>
/// メタルブラック エリアマップのカメラスクリプト
/// </summary>
public class MbCam : MonoBehaviour
{
    [SerializeField]
    private bool debug = false;

    [SerializeField]
    private MoveCameraSystemManeger _MoveCameraSystemManager;

    [SerializeField]
    private Transform base_transform_ = null;

    // エリアのY軸限界地点
    private const float area_limit_height = 35.0f;

    private Transform transform_;
    private Transform camera_transform_;
    /// <summary>
    /// Per-callback step for the base glide; it stays 0 until a glide is started, so the base does
    /// not move before then.
    /// </summary>
    private float move_distance = 0.0f;
    /// <summary>
    /// Set when a glide starts; while set, each callback recentres the parent, and it is cleared
    /// once the parent is within 1 unit of the origin.
    /// </summary>
    private bool moving = false;

    /// <summary>
    /// Taken from this object's local position in Start; ZoomArea replaces only its z, so x and y
    /// stay as they were at Start.
    /// </summary>
    private Vector3 tmp_zoom_pos_ = Vector3.zero;
    private Vector2 camera_move_limit_min = new Vector2(-area_limit_height, -area_limit_height);
    private Vector2 camera_move_limit_max = new Vector2(area_limit_height, area_limit_height);

    [SerializeField]
    private Vector2 move_debug = Vector2.zero;

    private Vector2 move_to_pos = Vector2.zero;

    // ズーム変更により、アイコンの拡縮処理が必要になったときに呼ばれる
    public event Action<float> ScaleIcon;

    public void MoveToCameraPos(Vector2 tp_pos)
    {
        MoveToCameraPos(tp_pos, false);
    }
    /// <summary>
    /// TppPositionの位置に移動する
    /// </summary>
    /// <param name="tp_pos">Tp position.</param>
    public void MoveToCameraPos(Vector2 tp_pos, bool set_pos)
    {
        // Transform.localPositionはFloatな上、
        // リアルの単位でもセンチメートル単位の小数第２位まととしている。
        // よって、1/100して、単位プラックと同義にして、移動先とを表現する
        move_to_pos = (tp_pos * 100.0f) / IconManager.Reduced_Scale;
        if (set_pos)
        {
            base_transform_.localPosition = move_to_pos;
            camera_transform_.localPosition = Vector2.zero;
        }
        else {
            // The step is a tenth of the 3D distance, so the glide takes about ten callbacks: a
            // target 50 units away gives a step of 5.
            move_distance = Mathf.Abs(Vector3.Distance(base_transform_.localPosition, move_to_pos)) / 10.0f;
            moving = true;
        }
    }

    public Vector2 GetZoomLimit()
    {
        return _MoveCameraSystemManager.zoom_limit;
    }

    /// <summary>
    /// エリア用のカメラズーム実施
    /// </summary>
    public void ZoomArea()
    {
        ZoomArea(_MoveCameraSystemManager.zoom_limit.y);
    }

    /// <summary>
    /// エリア用のカメラズーム実施
    /// </summary>
    /// <param name="zoom_z"></param>
    public void ZoomArea(float zoom_z)
    {
        tmp_zoom_pos_.z = zoom_z;
        this._MoveCameraSystemManager.zoom_pos_z = tmp_zoom_pos_.z;
        transform_.localPosition = tmp_zoom_pos_;
    }

    /// <summary>
    /// 各初期化
    /// </summary>
    void Start()
    {
        this.transform_ = this.transform;
        this.camera_transform_ = this.transform.parent;
        CameraManagerSet();
    }

    /// <summary>
    /// カメラ系マネージャのセット
    /// </summary>
    private void CameraManagerSet()
    {
        tmp_zoom_pos_ = transform_.localPosition;
        _MoveCameraSystemManager.TochSpeedRate = tmp_zoom_pos_.z;
        _MoveCameraSystemManager.SetMoveCameraTransform = camera_transform_;
        _MoveCameraSystemManager.CameraParamSet(new MyBaseAreaStatuss());
        _MoveCameraSystemManager.action_update = new Action<Vector3, float>(CameraTochMoveOnUpdate);
        _MoveCameraSystemManager.CameraLimitSet(camera_move_limit_max, camera_move_limit_min);
    }

    /// <summary>
    /// カメラの更新毎の処理
    /// </summary>
    private void CameraTochMoveOnUpdate(Vector3 move_pos, float zoom_z)
    {
        ZoomArea(zoom_z);
        camera_transform_.localPosition = move_pos;

        // Gliding continues only while the base is at least 1 unit from the target, with z
        // included in the distance.
        if (Vector3.Distance(base_transform_.localPosition, move_to_pos) >= 1.0f)
        {
            base_transform_.localPosition = new Vector3(Mathf.MoveTowards(base_transform_.localPosition.x, move_to_pos.x, move_distance), Mathf.MoveTowards(base_transform_.localPosition.y, move_to_pos.y, move_distance), base_transform_.localPosition.z);
        }

        if (moving)
        {
            if (Vector3.Distance(camera_transform_.localPosition, Vector3.zero) >= 1.0f)
            {
                camera_transform_.localPosition = new Vector3(Mathf.MoveTowards(camera_transform_.localPosition.x, 0, 10), Mathf.MoveTowards(camera_transform_.localPosition.y, 0, 10), camera_transform_.localPosition.z);
            } else {
                moving = false;
            }
        }

        if (ScaleIcon != null)
        {
            ScaleIcon.Invoke(_MoveCameraSystemManager.TochSpeedRate);
        }

    }

}
