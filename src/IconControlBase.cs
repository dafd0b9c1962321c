/*
 * Holds the state every map icon shares: its data keys, draw order, cached transforms and sprite.
 * It also does the work that needs no icon data, which is turning the rotation axes, scaling,
 * spinning the sprite and resetting for reuse. Awake caches the root and sprite transforms that
 * ScaleSet and Update depend on. Update spins the sprite only after RotateSprite is set to true.
 */
using UnityEngine;

public class IconControlBase : MonoBehaviour
{
	public long data_name = 0;	//! 名前(キー)
	public long data_type = 0;
	public long number_ = -1;
	public bool active_;		//! 領域    true : 外  false : 中
	public string id_;		//! id
	public Transform tf_;						//!キャッシュ用


	public IconDrowOrder drowOrder_ = IconDrowOrder.kNon;

	//! 回転差し替え用
	[SerializeField]
	private Transform rotate_axis_x;						//! マップアイコン回転の調整
	[SerializeField]
	private Transform rotate_axis_z;						//! マップアイコン回転の調整
	[SerializeField]
	public tk2dSprite sprite_;
	private Transform sprite_tf_;
	private bool rotate_sprite_;				//! スプライトの回転フラブ
	public bool RotateSprite
	{
		set
		{
			rotate_sprite_ = value;
		}
	}

	protected Vector3 reset_scale = new Vector3(1.0f, 1.0f, 1.0f);									//! スケールの初期化用


	/*******************************************************************************
	* 回転制御
	*******************************************************************************/
	/**
	 * アイコンの回転制御
	 * @param rot_x : X軸回転角度
	 * @param rot_z : Z軸回転角度
	 */
	public void	SetIconRotateBase(Vector3 rot_x, Vector3 rot_z)
	{
		if (rotate_axis_x == null)
		{
			return;
		}
		rotate_axis_x.localEulerAngles = rot_x;
		rotate_axis_z.localEulerAngles = rot_z;
	}
	/* スケール設定 */
	public void ScaleSet(Vector3 scale_s)
	{
		tf_.localScale = scale_s;
	}
	private Vector3 rotate_vec = Vector3.zero;
	void Update()
	{
		//! 回転
		if (rotate_sprite_)
		{
			// The spin runs at 90 degrees per second whatever the frame rate; at 60 fps each frame
			// adds 1.5 degrees.
			rotate_vec.z += Time.deltaTime * 90.0f;
			sprite_tf_.localEulerAngles = rotate_vec;
		}
	}

	public void Reset()
	{
		// Re-enables the collider that IconControl turns off for buddy destination icons, so a
		// reused icon starts with it enabled.
		gameObject.GetComponent<Collider>().enabled = true;
		data_name = 0;
		data_type = 0;
		number_ = -1;
		rotate_sprite_ = false;

		if(sprite_tf_ != null)
		{
			sprite_tf_.localEulerAngles = Vector3.zero;
		}

		//! 回転の初期化
		if (rotate_axis_x != null)
		{
			rotate_axis_x.localEulerAngles = Vector3.zero;
		}

		if (rotate_axis_z != null)
		{
			rotate_axis_z.localEulerAngles = Vector3.zero;
		}
	}

	void Awake()
	{
		if (tf_ == null) tf_ = gameObject.transform;

		//! スプライトキャッシュ用
		if(sprite_tf_ == null && sprite_ != null)
		{
			sprite_tf_ = sprite_.transform;
		}
	}


}
