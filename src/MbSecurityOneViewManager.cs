/*
 * Handles taps on map platforms for the current cluster. The first tap on a platform shows its
 * defense view, parents the marker to it and draws a line from the view to it. Tapping the same
 * platform again, or tapping an object without MbPlantData, clears the selection. Setup picks the
 * base and cluster, and taps are ignored while base_id_ is invalid. While a platform is selected,
 * Update repositions the view and line every frame. OnEnable routes map taps to OnTap and
 * OnDisable removes that route.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TPP.MB;

/// <summary>
/// マップのオブジェクトをクリックした時の処理クラス
/// </summary>
public class MbSecurityOneViewManager : MonoBehaviour 
{	
	/// <summary>プラットフォーム選択時に防衛データを取得する関数</summary>
	public Func<BaseId, int, int, MbSecurityParam> OnSelectPlant;

	/********[SerializeField 変数]********/
	/// <summary>タッチシステム制御</summary>
	[SerializeField]
	private MapTochSystemManeger _MapTouchManager = null;
	/// <summary>防衛ビュー</summary>
	[SerializeField]
	private MbSecurityView _View = null;
	/// <summary>カメラ</summary>
	[SerializeField]
	private Camera _MbCamera = null;
	/// <summary>マーカー制御</summary>
	[SerializeField]
	private MbSecurityMaker _Maker = null;
	/// <summary>マーカー移動位置</summary>
	[SerializeField]
	private List<Vector3> _Pos = new List<Vector3>();
	/// <summary>マーカーの開始位置（線の開始位置）</summary>
	[SerializeField]
	private List<Transform> _StartPos = new List<Transform>();
	/// <summary>縦横の表示制限位置</summary>
	[SerializeField]
	private Transform _TopLeft = null;
	/// <summary>縦横の表示制限位置</summary>
	[SerializeField]
	private Transform _BottomRight = null;
	/// <summary>線制御</summary>
	[SerializeField]
	private LineRenderer _LineRenderer = null;
	/// <summary>線の当たり判定</summary>
	[SerializeField]
	private CircleCollider2D _CircleCol = null;

	/********[変数]********/
	/// <summary>ベースID</summary>
	private BaseId base_id_ = BaseId.BASE_ID_INVALID;
	/// <summary>クラスタ</summary>
	private ClusterCategory cluster_ = ClusterCategory.MAIN;
	/// <summary>タップしているオブジェクトのデータ</summary>
	private MbPlantData plant_data_ = null;
	/// <summary>カメラ参照格納</summary>
	private Camera camera_ = null;
	
	/********[プロパティ]********/

	/****************[ パブリック関数 ]****************/
	/// <summary>
	/// 選択しているかどうか
	/// </summary>
	/// <returns></returns>
	public bool IsDraw()
	{
		// The selection exists exactly while plant_data_ is set.
		return null != plant_data_;
	}
	/// <summary>
	/// 初期化
	/// </summary>
	public void Setup(BaseId base_id, ClusterCategory cluster)
	{
		base_id_ = base_id;
		cluster_ = cluster;
		
		// Changing base or cluster drops any current selection.
		Clear();
	}
	/// <summary>
	/// アクティブ状態
	/// </summary>
	/// <param name="is_active"></param>
	public void SetActive(bool is_active)
	{
		gameObject.SetActive(is_active);
	}
	/// <summary>
	/// クリア
	/// </summary>
	public void Clear()
	{
		plant_data_ = null;
		_View.Close();
		// The marker is returned under this object before closing, so it no longer follows a
		// platform.
		_Maker.transform.SetParent(transform, false);
		_Maker.Close();
		_LineRenderer.gameObject.SetActive(false);
	}

	/****************[ プライベート関数 ]****************/
	/// <summary>
	/// タップしたときの処理
	/// </summary>
	private void OnTap(GameObject obj)
	{
		// Taps before Setup gives a valid base are ignored.
		if(null == obj || BaseId.BASE_ID_INVALID == base_id_)
		{
			return;
		}

		// Tapping something that is not a platform clears the selection.
		MbPlantData mb_plant = obj.GetComponent<MbPlantData>();
		if(null == mb_plant)
		{
			Clear();
			return;
		}

		// 選択しているクラスタでなかったら
		if(mb_plant.cluster_id != (byte)cluster_)
		{
			// A platform of another cluster is ignored and the current selection is kept.
			return;
		}
		
		// もし既に表示しているプラットフォームだったら
		if(plant_data_ == mb_plant)
		{
			Clear();
		}
		else
		{
			plant_data_ = mb_plant;

			// 防衛ビュー初期化
			if(null != OnSelectPlant)
			{
				// The view is filled only when OnSelectPlant is assigned, but it is opened either
				// way.
				_View.Setup(OnSelectPlant(base_id_,plant_data_.cluster_id,plant_data_.plant_id),(ClusterCategory)plant_data_.cluster_id);
			}
			_View.Open();

			// マーカーの親取得
			_Maker.transform.SetParent(plant_data_.transform, false);
			// 回転リセット
			Vector3 rot = _Maker.transform.rotation.eulerAngles;
			// Only the z rotation is zeroed, so the marker does not inherit the platform's spin in
			// the map plane.
			rot.z = 0.0f;
			_Maker.transform.rotation = Quaternion.Euler(rot);
			// マーカー初期化
			_Maker.Open(cluster_);
			
			// 線開始地点設定
			_LineRenderer.gameObject.SetActive(true);

			// 表示位置設定
			UpdateViewPos();
			// 線の終端設定
			UpdateLineEndPos();
		}
	}

	/// <summary>
	/// 線の開始位置設定
	/// </summary>
	/// <param name="index"></param>
	private void SetLineRendererPos(int index)
	{
		// Projects to screen space and back with the same camera, then sets line point 0, the
		// start.
		Vector3 start_pos = camera_.WorldToScreenPoint(_StartPos[index].position);
		start_pos = camera_.ScreenToWorldPoint(start_pos);
		_LineRenderer.SetPosition(0, start_pos);
	}
	/// <summary>
	/// ビューの表示位置設定
	/// </summary>
	private void UpdateViewPos()
	{
		// 画面外に行く場合、位置調整
		var top_left = camera_.WorldToScreenPoint(_TopLeft.position);
		// _TopLeft is projected by the main camera and the platform corner by the map camera. If
		// the platform's bottom-right lies right of and below that limit on screen, the view moves
		// to _Pos[1].
		var bottom_right = _MbCamera.WorldToScreenPoint(plant_data_.GetBottomRight());
		if(top_left.x < bottom_right.x && top_left.y > bottom_right.y)
		{
			// 下の方に移動
			transform.localPosition = _Pos[1];
			// 線の開始位置設定
			SetLineRendererPos(1);
			// 上向き表示設定
			_Maker.SetPos(1);
		}
		// This second check runs after the first, so _Pos[0] wins when both hold. When neither
		// holds, the position stays as it was.
		bottom_right = camera_.WorldToScreenPoint(_BottomRight.position);
		top_left = _MbCamera.WorldToScreenPoint(plant_data_.GetTopLeft());
		if(bottom_right.x > top_left.x && bottom_right.y < top_left.y)
		{
			// 下の方に移動
			transform.localPosition = _Pos[0];
			// 線の開始位置設定
			SetLineRendererPos(0);
			// 上向き表示設定
			_Maker.SetPos(0);
		}
	}

	/// <summary>
	/// 線の終端設定
	/// </summary>
	private void UpdateLineEndPos()
	{
		// プラットフォームの位置を取得
		Vector3 pf_pos = plant_data_.GetPos();
		// The platform is projected through the map camera, then unprojected through the main
		// camera at a depth equal to the negated main-camera z.
		pf_pos = _MbCamera.WorldToScreenPoint(pf_pos);
		// 変更
		pf_pos.z = -camera_.transform.position.z;
		pf_pos = camera_.ScreenToWorldPoint(pf_pos);

		// If no 2D collider is under that point, the selection is cleared.
		Collider2D hit = Physics2D.OverlapPoint(pf_pos);
		if(null == hit)
		{
			Clear();
			return;
		}

		// 終端の位置設定
		_LineRenderer.SetPosition(1, pf_pos);
		// 予め建物に当たったら透明になるように設定しているが、そっから先に行っても透明で見えないので当たり判定で透明度調整
		pf_pos -= _CircleCol.transform.localPosition;
		Color c = Color.white;
		c.a = 1.0f - pf_pos.magnitude / _CircleCol.radius;
		_LineRenderer.SetColors(c, c);
	}

	/// <summary>
	/// 起動直後
	/// </summary>
	private void Start()
	{
		// Start with nothing selected.
		Clear();
	}

	/// <summary>
	/// 更新
	/// </summary>
	private void Update()
	{
		// 何も選ばれてないときは出来る処理なし
		if(null == plant_data_)
		{
			return;
		}
		
		UpdateViewPos();
		UpdateLineEndPos();
	}

	/// <summary>
	/// タッチカメラが有効になった時の処理
	/// </summary>
	private void OnEnable()
	{
		// Camera.main is re-read on each enable.
		camera_ = Camera.main;

		_MapTouchManager.SetLayerMask("MB", "MB");
		// OnTap receives the touched object from the map touch manager.
		_MapTouchManager.action_charge_obj = OnTap;
	}
	/// <summary>
	/// 無効になった時の処理
	/// </summary>
	private void OnDisable()
	{
		_MapTouchManager.action_charge_obj = null;
	}
}
