/*
 * Draws a marker frame around a platform of the selected cluster, with the cluster icon and its
 * English name, and resizes it every frame so it follows the camera zoom. Awake records the
 * authored inner-frame size and the outer-corner offsets, then hides the object. Open reads the
 * zoom limits, applies the scale and swaps sprites and text by cluster index. Because the
 * ClusterCategory value indexes kIconName and kClusterNameEn, it must be 0 to 6.
 */
using System.Collections.Generic;
using UnityEngine;
using TPP.MB;

/// <summary>
/// マップの防衛部門ビューオブジェクト
/// </summary>
public class MbSecurityMaker : MonoBehaviour 
{
	/********[SerializeField 変数]********/
	/// <summary>マーカーオブジェクト</summary>
	[SerializeField]
	private Transform _Maker = null;
	/// <summary>中心のクラスタアイコン</summary>
	[SerializeField]
	private tk2dSprite _Icon = null;
	/// <summary>クラスタ名オブジェクト</summary>
	[SerializeField]
	private Transform _Name = null;
	/// <summary>クラスタアイコン</summary>
	[SerializeField]
	private tk2dSprite _NameIcon = null;
	/// <summary>クラスタのテキスト</summary>
	[SerializeField]
	private LocalizeTextMesh _NameText = null;
	/// <summary>中心のフレーム</summary>
	[SerializeField]
	private tk2dSlicedSprite _InFrame = null;
	/// <summary>中心のフレームとの距離</summary>
	[SerializeField]
	private float _NameY = 80.0f;
	/// <summary>外側のフレーム</summary>
	[SerializeField]
	private List<Transform> _OutFrame = new List<Transform>();
	/// <summary>モブ用カメラ</summary>
	[SerializeField]
	private MbCam _MbCamera = null;
	/// <summary>カメラのTransform</summary>
	[SerializeField]
	private Transform _CameraTransform = null;

	/********[変数]********/
	/// <summary>メイン中心のフレームとの距離</summary>
	private float name_sub_ = 0.0f;
	/// <summary>カメラ範囲</summary>
	private Vector2 limit_ = Vector2.zero;
	/// <summary>スクリーン樹脂するときのサイズ</summary>
	private Vector2 dimensions_ = Vector2.zero;
	/// <summary>外側のフレーム表示座標</summary>
	private List<Vector3> out_frame_pos_ = new List<Vector3>();
	/// <summary>差</summary>
	private Vector2 sub_ = Vector2.zero;
	/// <summary>名前アニメーション用</summary>
	private float upper_ = 1.0f;

	/********[静的メンバ変数]********/
	/// <summary>クリスタアイコン名</summary>
	private static readonly string[] kIconName = new string[]{
		"MyBases_PF_select_group_icon1",
		"MyBases_PF_select_group_icon2",
		"MyBases_PF_select_group_icon3",
		"MyBases_PF_select_group_icon4",
		"MyBases_PF_select_group_icon5",
		"MyBases_PF_select_group_icon6",
		"MyBases_PF_select_group_icon7"
	};
	/// <summary>クラスタ名 英語</summary>
	private static readonly string[] kClusterNameEn = new string[]{
		"platform_en_main",
		"platform_en_combat",
		"platform_en_RD",
		"platform_en_base_dev",
		"platform_en_support",
		"platform_en_intel",
		"platform_en_medical"
	};

	/****************[ パブリック関数 ]****************/
	/// <summary>
	/// 開く
	/// </summary>
	public void Open(ClusterCategory cluster)
	{
		// limit_ must be set before UpdateScale, which divides by limit_.y and by limit_.y -
		// limit_.x.
		limit_ = _MbCamera.GetZoomLimit();
		UpdateScale();

		// クリスタアイコン差し替え
		_Icon.SetSprite(kIconName[(int)cluster]);
		_NameIcon.SetSprite(kIconName[(int)cluster]);

		// クリスタ名差し替え
		_NameText.Key = kClusterNameEn[(int)cluster];

		// 表示
		gameObject.SetActive(true);

		// Places the icon left of the text: half of the text width (in icon scale units) plus 10.
		// For example, width 200 with icon lossy x scale 2 gives -(100+10)/2 = -55. It runs after
		// activation and the key change, so it measures the current text.
		_NameIcon.transform.localPosition = new Vector3(-(_NameText.GetComponent<Renderer>().bounds.size.x / _NameIcon.transform.lossyScale.x + 10.0f)/2.0f,0.0f,0.0f);
	}
	/// <summary>
	/// 閉じる
	/// </summary>
	public void Close()
	{
		gameObject.SetActive(false);
	}
	/// <summary>
	/// 名前の位置を切り替える
	/// </summary>
	public void SetPos(int index)
	{
		// Index 0 puts the name above the frame; any other index puts it below.
		upper_ = index == 0 ? 1.0f : -1.0f;
	}

	/****************[ プライベート関数 ]****************/
	/// <summary>
	/// カメラの位置からSpriteのサイズを調整
	/// </summary>
	private void UpdateScale()
	{
		// カメラ座標に応じた大きさ比
		float zoom_rate = _CameraTransform.localPosition.z / limit_.y;
		// ズーム時の大きさ調整
		float scale_pct = (_CameraTransform.localPosition.z - limit_.x) / (limit_.y - limit_.x);
		// The raw value is 0 at limit_.x and 1 at limit_.y. Mathf.Lerp clamps it and maps it to
		// 0.87–1, so halfway gives 0.935.
		scale_pct = Mathf.Lerp(0.87f, 1.0f, scale_pct);

		// マーカー大きさ調整
		_Maker.localScale = Vector3.one * zoom_rate;
		// フレームサイズ調整
		_InFrame.dimensions = dimensions_ / zoom_rate * scale_pct;

		// 各フレームの位置、大きさ調整
		for(int i = 0 ; i < _OutFrame.Count ; i++)
		{
			Vector3 pos = _OutFrame[i].localPosition;
			// Each outer corner keeps its authored quadrant sign and sits sub_ beyond the inner
			// frame edge. For example, inner x 100, sub_.x 20 and an authored negative x give
			// -120.
			pos.x = (0.0f <= out_frame_pos_[i].x ? 1.0f : -1.0f) * (_InFrame.dimensions.x + sub_.x);
			pos.y = (0.0f <= out_frame_pos_[i].y ? 1.0f : -1.0f) * (_InFrame.dimensions.y + sub_.y);
			_OutFrame[i].localPosition = pos;
		}
		Vector3 name_pos = _Name.localPosition;
		// The name sits name_sub_ beyond the frame's y size, and upper_ chooses the side.
		name_pos.y = (_InFrame.dimensions.y + name_sub_) * upper_;
		_Name.localPosition = name_pos;
	}

	/// <summary>
	/// 起動直後
	/// </summary>
	private void Awake()
	{
		// The authored size is the base that zoom scaling divides from.
		dimensions_ = _InFrame.dimensions;

		// フレーム位置、起動時設定
		for(int i = 0 ; i < _OutFrame.Count ; i++)
		{
			out_frame_pos_.Add(_OutFrame[i].localPosition);
		}
		// 差設定
		sub_.x = Mathf.Abs(out_frame_pos_[0].x) - dimensions_.x;
		sub_.y = Mathf.Abs(out_frame_pos_[0].y) - dimensions_.y;
		name_sub_ = _NameY - dimensions_.y;

		// Stays hidden until Open.
		gameObject.SetActive(false);
	}

	/// <summary>
	/// 更新
	/// </summary>
	private void Update()
	{
		// Runs every frame so the frame follows zoom changes while shown.
		UpdateScale();
	}
}
