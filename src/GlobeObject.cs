/*
 * Rotates a globe in one of two ways: by dragging, with inertia that dies away, or by easing
 * toward a mission's facing once one is selected. Drag input arrives through IT_Gesture's dragging
 * event and only counts between OnDown and OnRelease while Common reports ready. A drag cancels
 * any selection, and Select switches Update from the drag path to the slerp path. Awake caches
 * half the mesh bounds, which other objects read, scaled to world size, to place things on the
 * surface.
 */
using UnityEngine;

public class GlobeObject : MonoBehaviour {
  [SerializeField]
  private Transform globe_body_;
  public Transform globe_body { get { return globe_body_; } }
  [SerializeField]
  private MeshFilter globe_mesh_;
  public Vector3 globe_orig_size { get { return globe_size_; } }
  /// <summary>
  /// This is the half-extent in world units; for example, bounds size 2 with lossyScale 5 gives 5
  /// on that axis.
  /// </summary>
  public Vector3 globe_fix_size { get { return Vector3.Scale(globe_size_, globe_body_.lossyScale); } }
  [SerializeField]
  private Transform globe_latitude_;
  [SerializeField]
  private float DragMoveSpeed = 0.3f;
  [SerializeField]
  private float DragInertiaTime = 0.1f;
  [SerializeField]
  private float SelectMissionTime = 0.15f;
  [SerializeField]
  private float LimitAngleX = 15f;

  private Transform my_transform_;
  private Common common_;

  private Vector3 globe_size_ = Vector3.zero;
  private Vector3 move_speed_ = Vector3.zero;
  private float drag_rest_time_ = 0f;
  /// <summary>
  /// Set between OnDown and OnRelease; drag events arriving outside that window are ignored.
  /// </summary>
  private bool on_douwn_ = false;
  private bool selected_ = false;
  private Quaternion target_rot_ = Quaternion.identity;

  public void Select(MissionIconObject icon, Quaternion target_rot)
  {
    // 指定したミッションにフォーカスする
    drag_rest_time_ = 0f;
    selected_ = true;
    Vector3 euler = Vector3.Scale(target_rot.eulerAngles, Vector3.up);
    Vector3 m_rot = globe_latitude_.localRotation.eulerAngles;
    // Keeps only the yaw of the requested rotation, with pitch and roll zeroed, and offsets it
    // against the latitude pivot's yaw and a quarter turn; for example, an icon yaw of 30 with a
    // pivot yaw of 0 gives a target yaw of -120.
    target_rot.eulerAngles = new Vector3(euler.x, m_rot.y - euler.y - 90f, euler.z);
    target_rot_ = target_rot;
  }

  private void OnDrag(DragInfo dinfo)
  {
    if (!common_.is_ready) return;
    if (!on_douwn_) return;
		// Speed is the drag delta scaled by DragMoveSpeed, and the inertia timer restarts at full
		// strength.
		move_speed_ = dinfo.delta * DragMoveSpeed;
    drag_rest_time_ = 1f;
    // Dragging hands control back to UpdateDrag and drops any pending focus target.
    selected_ = false;
    target_rot_ = Quaternion.identity;
  }

  private void OnDown()
  {
    if (!common_.is_ready) return;
    on_douwn_ = true;
  }

  private void OnRelease()
  {
    if (!common_.is_ready) return;
    on_douwn_ = false;
  }

  private void OnDestroy()
  {
    IT_Gesture.onDraggingE -= OnDrag;
  }

  private void Awake()
  {
    my_transform_ = transform;
		common_ = Common.Instance();
    // Half the mesh bounds in local units, used as the globe's surface extent.
    globe_size_ = globe_mesh_.mesh.bounds.size / 2f;
    on_douwn_ = false;
    selected_ = false;
    target_rot_ = Quaternion.identity;
  }

  private void Start()
  {
    IT_Gesture.onDraggingE += OnDrag;
  }

  private void Update()
  {
    if (selected_)
    {
      UpdateMission();
    }
    else
    {
      UpdateDrag();
    }
  }

  private void UpdateMission()
  {
    // This is the per-frame interpolation fraction; with SelectMissionTime at 0.15 and 60 fps it
    // is about 0.11 of the remaining angle each frame, so the motion slows as it nears the target.
    float delta = Time.deltaTime / SelectMissionTime;
    Quaternion rot = Quaternion.Slerp(transform.localRotation, target_rot_, delta);
    my_transform_.localRotation = rot;
  }

  private void UpdateDrag()
  {
    // The timer falls from 1 to 0 over DragInertiaTime seconds, and the speed is multiplied by it
    // every frame, so the spin decays quickly and reaches exactly zero when the timer does.
    drag_rest_time_ = Mathf.Max(0f, drag_rest_time_ - Time.deltaTime / DragInertiaTime);
    move_speed_ *= drag_rest_time_;

    // Once the speed has reached zero, rotation and clamping are skipped for the frame.
    if (move_speed_.x == 0f && move_speed_.y == 0f) return;

	// Horizontal drag spins the globe around world y with the sign flipped, and vertical drag
	// tilts it around world x.
	Vector3 delta = new Vector3(move_speed_.y,-move_speed_.x,move_speed_.z);
    my_transform_.Rotate(delta, Space.World);

    //回転角度制限
    Vector3 vec = my_transform_.eulerAngles;
    // Euler x comes back in the range 0 to 360, so values above 180 are negative tilts; with
    // LimitAngleX at 15, 340 clamps to 345 and 20 clamps to 15, keeping the tilt within ±15
    // degrees.
    if (vec.x > 180f)
    {
      vec.x = Mathf.Clamp(vec.x, 360f - LimitAngleX, 360);
    }
    else
    {
      vec.x = Mathf.Clamp(vec.x, 0f, LimitAngleX);
    }

    // Roll is limited the same way as tilt.
    if (vec.z > 180f)
    {
        vec.z = Mathf.Clamp(vec.z, 360f - LimitAngleX, 360);
    }
    else
    {
        vec.z = Mathf.Clamp(vec.z, 0f, LimitAngleX);
    }


    my_transform_.eulerAngles = vec;
  }
}
