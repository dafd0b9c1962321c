/*
 * A clickable globe marker that holds a latitude and longitude. Create instantiates it from a
 * Resources prefab and supplies the globe, and a click passes the stored look_rotate_ to
 * GlobeObject.Select. Each frame it resets its world rotation and hides itself unless it lies at a
 * smaller z than the globe's centre.
 */
using UnityEngine;

public class MissionIconObject : MonoBehaviour
{
  [System.Serializable]
  public struct Survey
  {
    [SerializeField, Range(-90f, 90f)]
    private float latitude_;
    public float latitude
    {
      get { return latitude_; }
      // The setters clamp values into range, while the Range attributes only limit values edited
      // in the inspector.
      set { latitude_ = Mathf.Clamp(value, -90f, 90f); }
    }

    [SerializeField, Range(-180f, 180f)]
    private float longitude_;
    public float longitude
    {
      get { return longitude_; }
      set { longitude_ = Mathf.Clamp(value, -180f, 180f); }
    }
  }

  [SerializeField]
  private MeshRenderer icon_;
  [SerializeField]
  private BoxCollider collider_;

  private GlobeObject globe_;
  private Transform my_transform_;

  public Survey survey_ = new Survey();

  public Quaternion look_rotate_ = Quaternion.identity;

  private void OnClick()
  {
    globe_.Select(this, look_rotate_);
  }

  private void Update()
  {
    //かならずカメラに向いているようにする
    my_transform_.rotation = Quaternion.identity;

    // When the icon is not in front, both the renderer and the collider are turned off, so icons
    // on the far side can't be clicked.
    bool active = (globe_.transform.position.z > my_transform_.position.z);
    icon_.enabled = active;
    collider_.enabled = active;
  }

  public static MissionIconObject Create(GlobeObject globe)
  {
    GameObject prefab = Resources.Load("Prefabs/MissionIcon") as GameObject;
    GameObject obj = Instantiate(prefab) as GameObject;
    obj.name = prefab.name;
    MissionIconObject result = obj.GetComponent<MissionIconObject>();

    // Update relies on my_transform_ and globe_, which are assigned only here.
    result.my_transform_ = obj.transform;
    result.globe_ = globe;
    // コライダーのサイズ調整
    result.collider_.size = new Vector3(1f, 1f, globe.globe_fix_size.z);
    // The collider's depth equals the globe's world half-extent and its centre sits back by half
    // that depth, so it extends from the icon toward negative local z.
    result.collider_.center = Vector3.forward * -result.collider_.size.z * 0.5f;

    return result;
  }
}
