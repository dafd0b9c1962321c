using UnityEngine;

// 撮影した写真のフリック
public class PhotoFlick : MonoBehaviour {

	[SerializeField]
	PhotoManage manage_ = null;
	[SerializeField]
    BoxCollider collider_ = null;

	// Use this for initialization
	void Start () {
		// The handler is added in Start and never removed here.
		IT_Gesture.onDraggingE += OnDrag;
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// ドラッグ時の処理
	/// </summary>
	void OnDrag(DragInfo drag_info)
	{
		// Only drags that start over this collider move photos, so drags elsewhere on screen are
		// ignored.
		if( IsHit(drag_info.pos) && ( manage_ ) ){
			manage_.PhotoFlick(drag_info.delta);
		}
	}

	/////////////////////////////////////////////////
	// プライベートメソッド
	/////////////////////////////////////////////////
	/// <summary>
	/// 当たり判定
	/// </summary>
	private bool IsHit( Vector2 pos )
	{
		Vector3 _screen_pos = pos;			// 計測座標
		// マウスやタッチの位置を画面位置から、ワールド座標に変換
		Ray _ray            = Camera.main.ScreenPointToRay(_screen_pos);
		RaycastHit _hit;
		
		// 計算を簡略化させる為、コリジョン距離計算はINFを指定
		if( Physics.Raycast(_ray, out _hit,Mathf.Infinity) == false ){
			return false;
		}
		
		// コリジョンが叩かれていない場合は終了。
		if (!collider_ || (collider_ != _hit.collider)) {
			return false;
		}

		return true;
	}
}
