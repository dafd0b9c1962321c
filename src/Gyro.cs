/*
 * Tilts this object's local rotation to follow the device accelerometer, through GyroManager.
 * Start subscribes to the manager's two events and then disables this component. Each
 * OnChangeValue event recomputes the angle with the smoothing rate. OnChangeFlag either recomputes
 * once with an acceleration rate of 1 or clears the state and levels the rotation. OnDestroy
 * removes the subscriptions only if Start has run.
 */
using UnityEngine;

public class Gyro : MonoBehaviour
{
    [SerializeField]
    protected Vector2 _Limit = Vector2.zero;   // ジャイロセンサーの角度制限.
    [SerializeField]
    [Range(0, 1000)]
    protected float _DeviceAccelRate = 32;     // デバイスのジャイロセンサーと同調するための倍率.
    [SerializeField]
    [Range(0, 1)]
    private float _AccelRate = 0.03f;   // 加速度の割合.
    [SerializeField]
    private bool _IsCamera;             // カメラかどうか.

    protected Vector2 inclination_ = Vector2.zero;
    protected Vector2 accel_ = Vector2.zero;
    /// <summary>
    /// Sign multiplier for each axis. Awake flips both to -1 for a camera, so a camera turns the
    /// opposite way to an object.
    /// </summary>
    protected Vector2 offset_ = Vector2.one;

    private Transform transform_;
    private GyroManager gyro_manager_;

    private bool start_;

    protected virtual void Awake()
    {
        // 制限の最大値を90度以下にする.
        _Limit.x = Mathf.Clamp(_Limit.x, 0f, 90f);
        _Limit.y = Mathf.Clamp(_Limit.y, 0f, 90f);

        // カメラならオフセットを逆にする.
        if (_IsCamera)
            offset_ = -offset_;
    }

    private void Start()
    {
        start_ = true;
        gyro_manager_ = Common.Instance().GetManager<GyroManager>();
        gyro_manager_.OnChangeFlag += OnChangeFlag;
        gyro_manager_.OnChangeValue += OnChangeValue;

        transform_ = this.transform;
        // Disabling stops only Unity's per-frame messages. The event handlers still run.
        enabled = false;
    }

    private void OnChangeValue()
    {
        //角度を設定.
        Vector3 angle3 = gyro_manager_.CalAngle(_Limit, _DeviceAccelRate, _AccelRate, offset_, ref inclination_, ref accel_);

        if (transform_)
            transform_.localRotation = Quaternion.Euler(angle3);
    }

    private void OnDestroy()
    {
        if (start_)
        {
            gyro_manager_.OnChangeFlag -= OnChangeFlag;
            gyro_manager_.OnChangeValue -= OnChangeValue;
        }
    }

    private void OnChangeFlag(bool on_flag)
    {
        Vector3 angle3 = Vector3.zero;

        if (on_flag)
        {
            // Passes 1 instead of _AccelRate, so the whole gap feeds the next step's acceleration.
            angle3 = gyro_manager_.CalAngle(_Limit, _DeviceAccelRate, 1, offset_, ref inclination_, ref accel_);
        }
        else
        {
            // Clearing both vectors means the next switch-on starts level, with no motion left
            // over.
            inclination_ = Vector2.zero;
            accel_ = Vector2.zero;
        }

        transform_.localRotation = Quaternion.Euler(angle3);
    }
}
