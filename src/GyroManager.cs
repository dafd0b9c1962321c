/*
 * Holds the global gyro on/off flag. On each update while the flag is on, it raises OnChangeValue
 * so that subscribed Gyro components recompute their tilt through CalAngle. CalAngle keeps no
 * state of its own; the state lives in the caller's ref vectors. OnStart seeds IsOn from the
 * shared settings.
 */
using UnityEngine;

public class GyroManager : BaseManager
{
    #region Events
    public event System.Action<bool> OnChangeFlag;
    public event System.Action OnChangeValue;
    #endregion

    // ON・OFFかどうか.
    private bool is_on_ = true;
    
    public bool IsOn
    {
        get { return is_on_; }

        set 
        {
            // Assigning the same value returns early, so subscribers never get a repeated flag
            // event.
            if (value == is_on_)
                return;

            is_on_ = value;

            if (OnChangeFlag != null)
                OnChangeFlag(is_on_);
        }
    }

    public override void OnStart()
    {
        IsOn = Common.Instance().setting.gyro_;
    }

    public override void OnUpdate()
    {
        if (IsOn && OnChangeValue != null)
            OnChangeValue();
    }

    /// <summary>
    /// ジャイロセンサーの計算.
    /// </summary>
    /// <param name="limit">制限角度.</param>
    /// <param name="device_rate">デバイスの倍率.</param>
    /// <param name="accel_rate">加速の倍率.</param>
    /// <param name="offset">オフセット.</param>
    /// <param name="inclination">傾斜角度情報.</param>
    /// <param name="accel">加速度情報.</param>
    /// <returns>月とか計算したアングル.</returns>
    public Vector3 CalAngle(Vector2 limit, float device_rate, float accel_rate, Vector2 offset, ref Vector2 inclination, ref Vector2 accel)
    {
        // 加速度センサー
        Vector3 device_angle = Input.acceleration;
        Vector3 angle = Vector3.zero;

        // X軸.
        inclination.x += accel.x;   // 現在の傾きに加速度を足す
        // The axes are crossed: device Y drives rotation about X, and device X drives Y. Example:
        // device y 0.5 and rate 32 give 16. With inclination 0, accel 0 and accel_rate 0.03, the
        // new accel.x is 0.48, which is added to the inclination on the next call.
        float gap = (device_angle.y * device_rate) - inclination.x; // 現在の角度と、デバイスの角度の差
        accel.x = (gap + accel.x) * accel_rate; // 滑らかに戻すために加速度を足す
        // 現在の角度を前後制限の値で制限する
        inclination.x = Mathf.Clamp(inclination.x, -limit.x, limit.x);
        // The X angle is negated but the Y angle is not.
        angle.x = -inclination.x * offset.x;   //　新しい角度を設定.

        // Y軸
        inclination.y += accel.y;
        gap = (device_angle.x * device_rate) - inclination.y;
        accel.y = (gap + accel.y) * accel_rate;
        inclination.y = Mathf.Clamp(inclination.y, -limit.y, limit.y);
        angle.y = inclination.y * offset.y;

        return angle;
    }
}
