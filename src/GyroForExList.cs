/*
 * After the base Gyro setup, asks the shared GyroManager for a tilt angle once on Awake and
 * applies it as this item's local rotation.
 */
using UnityEngine;

// スマホのジャイロ機能を利用して角度調整する処理のリストアイテム用クラス
public class GyroForExList : Gyro
{
  protected override void Awake()
  {
    base.Awake();
    GyroManager gyro_manager = Common.Instance().GetManager<GyroManager>();

    Vector3 euler = gyro_manager.CalAngle(_Limit, _DeviceAccelRate, 1.0f, offset_, ref inclination_, ref accel_);
    transform.localRotation = Quaternion.Euler(euler);
  }
}
