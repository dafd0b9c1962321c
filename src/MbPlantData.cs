/*
 * Exposes a plant's identifiers and screen bounds. Start caches the transform and BoxCollider, and
 * the position and corner queries read that cache, so they work only after Start has run. The
 * corners are the transform position offset by half the box size, scaled by lossyScale, in X and
 * Y.
 */
using UnityEngine;
using TPP.MB;

public class MbPlantData : MonoBehaviour
{
  ///< 領域のハイライトマネージャー
  [SerializeField]
  private EmphasisPanelManager _AreaManager;

  ///< 座標
  private Transform transform_;

  ///< コリジョン
  private BoxCollider collider_;

  /// <summary>
  /// クラスタ取得
  /// </summary>
	public int cluster_id
  {
    get;
    set;
  }

  /// <summary>
  /// プラント取得
  /// </summary>
  public int plant_id
  {
    get;
    set;
  }

	/// <summary>
	/// 領域のハイライトマネージャー取得 読み取り専用
	/// </summary>
  public EmphasisPanelManager AreaManager
	{
	  get
	  {
		  return _AreaManager;
	  }
	}

  public void Start()
  {
    transform_ = transform;
    // The cast yields null when the collider is not a BoxCollider, and the corner methods then
    // fail.
    collider_ = GetComponent<Collider>() as BoxCollider;
  }

	/// <summary>
	/// コリジョン取得 制圧後で非表示状態のときはコリジョンをオフ、制圧前で表示に切り替わった時はオンに切り替える用
	/// </summary>
	public void SetCollider(bool is_active)
	{
		// The collider is fetched on each call, so this works before Start and for any collider
		// type.
		GetComponent<Collider>().enabled = is_active;
	}

  /// <summary>
  /// 座標取得
  /// </summary>
  /// <returns>基地の座標</returns>
  public Vector3 GetPos()
  {
    return transform_.position;
  }

  /// <summary>
  /// 左上端を座標で取得
  /// </summary>
  /// <returns>基地の左上端</returns>
  public Vector3 GetTopLeft()
  {
    Vector3 top_left = transform_.position;
    // For a box 10 wide with lossyScale.x 2, the corner sits 10 units left of the position.
    top_left.x -= collider_.size.x / 2.0f * transform_.lossyScale.x;
    top_left.y += collider_.size.y / 2.0f * transform_.lossyScale.y;
    return top_left;
  }

	/// <summary>
	/// 右下端を座標で取得
	/// </summary>
	/// <returns>基地の右下端</returns>
	public Vector3 GetBottomRight()
	{
		Vector3 bottom_right = transform_.position;
		bottom_right.x += collider_.size.x / 2.0f * transform_.lossyScale.x;
		bottom_right.y -= collider_.size.y / 2.0f * transform_.lossyScale.y;
		return bottom_right;
	}
}
