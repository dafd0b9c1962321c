/*
 * Positions mission icons on the globe surface. Start computes a base point on the surface along
 * line_ and aims the angle_ pivot at it, then asks the scene to create missions. SetMissionIcon
 * parents an icon to that pivot, places it at the base point, and rotates it by latitude around
 * line_'s right axis and by longitude around this object's up.
 */
using UnityEngine;

public class LatitudeAxis : MonoBehaviour
{
  [SerializeField]
  private SceneDeployment scene_manager_;
  [SerializeField]
  private GlobeObject globe_;
  [SerializeField]
  private Transform angle_;
  [SerializeField]
  private Transform line_;

  private Transform my_transform_;

  private Vector3 latitude_base_point_ = Vector3.zero;

  public void SetMissionIcon(MissionIconObject icon)
  {
    // 指定した緯度経度に対して位置と向きを設定
    // 位置設定
    Transform mt = icon.transform;
    mt.parent = angle_;
    mt.position = latitude_base_point_;
    mt.localRotation = Quaternion.identity;

    // Latitude is increased by the pivot's own x tilt in proportion to its size; with a tilt of 10
    // and latitude 45, dif is 0.5 and the icon turns 50 degrees.
    float dif = Mathf.Abs(icon.survey_.latitude / 90f);
    float fix = angle_.localRotation.eulerAngles.x * dif;
    mt.RotateAround(my_transform_.position, line_.right, icon.survey_.latitude + fix);
    mt.RotateAround(line_.position, my_transform_.up, -icon.survey_.longitude);

    // 向き回転計算
    icon.look_rotate_ = Quaternion.LookRotation(mt.position - my_transform_.position);
  }

  private void Awake()
  {
    my_transform_ = transform;
  }

  private void Start()
  {
    float dis = Vector3.Distance(my_transform_.localPosition, line_.localPosition);
    float size_z = globe_.globe_fix_size.z;
    // Finds the distance to the surface along line_ by Pythagoras, from the globe's world
    // half-extent and the axis offset, plus one unit; a radius of 5 and an offset of 3 give a
    // length of 5.
    float len = Mathf.Sqrt(Mathf.Pow(size_z, 2f) - Mathf.Pow(dis, 2f)) + 1f;
    latitude_base_point_ = line_.position + line_.forward * -len;
    angle_.LookAt(latitude_base_point_);

    if (null != scene_manager_)
    {
      scene_manager_.CreateMission();
    }
  }
}
