/*
 * Builds and drives a photo carousel with a matching row of tabs. Init creates up to photo_max
 * tabs and photos from prefabs. It places the first photo at the selected spot on a circle around
 * rotate_center_obj_, the second at its right, and the rest to the side. A horizontal drag passed
 * to PhotoFlick moves the selection by one. PhotoSelect then moves or registers each photo for
 * rotation, updates tab highlights and photo alpha, shows the selected photo's info text and
 * starts the rotation.
 */
using UnityEngine;
using System.Collections.Generic;

// 撮影した写真の管理を行うコンポーネント
public class PhotoManage : MonoBehaviour {
	const int photo_max = 10; // 写真の最大数
	/// <summary>
	/// Angles are in degrees on the x–z circle: 270 is the selected spot (centre z minus radius),
	/// 170 the left slot and 370 the right slot.
	/// </summary>
	const float Center_ = 270.0f; // 写真を左右に切り替わる中心角度 
	const float Rotate_angle_ = 100.0f;

	[SerializeField, Tooltip("非選択状態の写真を左右に配置する時の動き設定")]
	iTween.EaseType ease_type_;

	[SerializeField, Tooltip("タブを配置するオブジェクトを設定してください")]
	GameObject tab_parent_ = null;// タブPrefab {タブ} 親オブジェクト
	[SerializeField,Tooltip("タブを表示するためのプレファブを設定してください")]
	GameObject tab_prefab_ = null;// タブPrefab

	[Tooltip("写真を配置するオブジェクトを設定してください")]
	[SerializeField] GameObject photo_parent_ = null;// 写真 親オブジェクト
	[SerializeField, Tooltip("写真を表示するオブジェクトを設定してください")]
	GameObject photo_prefab_ = null; // 写真ベース

	[SerializeField, Tooltip("写真切替回転の中心を設定してください")]
	CircularMotion rotate_center_obj_ = null; // 中心

	[SerializeField] GameObject Info_ = null;

	List<PhotoTab> tab_list_ = new List<PhotoTab>(); // タブ リスト
	[SerializeField,Tooltip("タブの配置間隔を設定してください")]
	float tab_width_ = 3.0f; // タブの配置間隔

	List<Photo> photo_list_ = new List<Photo>(); // 写真リスト
	int select_photo_ = 0; // 選択している写真の番号

	// 写真フリック時の移動状態
	enum PhotoChange
	{
		eNone = 0,
		eLeft = 1,
		eRight = 2,
	}

	[Tooltip("写真の切り替わり 時間　設定")]
	[SerializeField] float photo_move_time_ = 0.08f; // 写真の切り替わる時間
	[Tooltip("非選択写真の奥行きを設定してください")]
	[SerializeField] float photo_back_ = 55.0f; // 後ろに並ぶ写真の配置距離
	/// <summary>
	/// Direction of the last flick; PhotoSelect uses it to decide which photos rotate and which are
	/// tweened in from a waiting spot.
	/// </summary>
	PhotoChange photo_move_ = PhotoChange.eNone; // 写真が左右どちらに寄っているか
	
	float radius_ = 0.0f; // 回転半径
	Vector3 rotate_center_pos_ = Vector3.zero; // 回転の中心位置

	LocalizeTextMesh info_text_ = null;
	/// <summary>
	/// Info text per photo index, filled by SetTexture. An empty entry hides the info panel.
	/// </summary>
	List<string> info_text_list_ = new List<string>();

	// Use this for initialization
	void Start () {
		info_text_ = Info_.GetComponentInChildren<LocalizeTextMesh>();
		// Passing null hides the info panel until a photo with text is selected.
		SetInfo(null);
	}
	
	// Update is called once per frame
	void Update () {
	}

	// 初期化
	public void Init(int count)
	{
		// タブとビューを作成
		CreateTab(count);
		CreatePhoto(count);

		// 回転半径を写真距離の半分まで、写真の配置が見事に収まる
		radius_ = photo_back_ * 0.5f;
		if (rotate_center_obj_) {
			rotate_center_obj_.Init(radius_,photo_move_time_,true);
			rotate_center_pos_ = rotate_center_obj_.transform.localPosition;
		}

		select_photo_ = 0;
		for (int i = 0; i < photo_list_.Count; i++) {
			bool select = ( i == select_photo_ );
			// tab_list_ is indexed by photo index; both lists are built with the same capped
			// count.
			tab_list_[i].Select(select);
			photo_list_[i].SelectPhotoAlpha(select_photo_);
		
			if (select_photo_ == i) {
				// 下部に移動
				float f = 270.0f * Mathf.Deg2Rad;
				Vector3 to_Pos = new Vector3(rotate_center_pos_.x + Mathf.Cos(f) * radius_ ,rotate_center_pos_.y, rotate_center_pos_.z + Mathf.Sin(f) * radius_ );
				photo_list_[i].transform.localPosition = to_Pos;
			}else if (select_photo_ + 1 == i) {
				// 右側に移動
				float f = 370.0f * Mathf.Deg2Rad;
				Vector3 to_Pos = new Vector3(rotate_center_pos_.x + Mathf.Cos(f) * radius_ ,rotate_center_pos_.y, rotate_center_pos_.z + Mathf.Sin(f) * radius_ );
				photo_list_[i].transform.localPosition = to_Pos;
			}
			else{
				// Photos past the right neighbour wait photo_back_ units right of the centre, at y
				// 0.
				Vector3 setup_Pos = new Vector3(rotate_center_pos_.x + photo_back_,0,rotate_center_pos_.z);
				photo_list_[i].transform.localPosition = setup_Pos;
			}
			
		}

		// テキスト情報を初期化
		for(int i = 0; i < count;i++ ){
			info_text_list_.Add(string.Empty);
		}
	}

	///<summary>
	/// 写真の設定
	///</summary>
	public void SetTexture(int index,MissionInfoImages image)
	{
		// 要素の範囲外インデックスなら終了
		if (index < 0 || index >= photo_list_.Count) {
			return;
		}

		// 設定するテクスチャがない場合
		if (image.main_image_texture_ == null) {
			return;
		}

		// PhotoManageのSetTextureを呼び出すのでなく、Photoを呼び出す
		photo_list_[index].SetTexture(image.main_image_texture_,image.kind_);
		// The stored text appears only when RefreshInfo runs, which happens on a selection change.
		info_text_list_[index] = image.texture_text_;
		
	}


	/// <summary>
	/// select_photo_ must index an existing entry, so Init must have added entries first.
	/// </summary>
	public void RefreshInfo()
	{
		// 今の情報をセット
		SetInfo(info_text_list_[select_photo_]);
	}

	////////////////////////////////////////////////
	// パブリックのメソッドを呼び出す
	////////////////////////////////////////////////
	// ジェスチャー処理
	public void PhotoFlick(Vector2 flick)
	{
		// Flicks are ignored while a rotation is in progress, so one switch finishes before the
		// next starts.
		if (rotate_center_obj_ && rotate_center_obj_.IsRotation) {
			
			return;
		}

		int before_photo = select_photo_;
		// A drag of 5 or less in either direction changes nothing. A left drag (negative x)
		// selects the next photo and a right drag the previous one.
		if (flick.x < -5.0f) {
			photo_move_ = PhotoChange.eLeft;
			++select_photo_;
		}
		else if (flick.x > 5.0f) {
			photo_move_ = PhotoChange.eRight;
			--select_photo_;
		}

		// Clamping makes flicks past either end do nothing. For example, at photo 0 a right flick
		// gives -1, which clamps back to 0, so PhotoSelect is skipped.
		select_photo_ = Mathf.Clamp(select_photo_,0,photo_list_.Count -1);
		if (before_photo != select_photo_) {
			PhotoSelect(select_photo_);
		}
	}

	////////////////////////////////////////////////
	// プライベートメソッド
	////////////////////////////////////////////////
	// 表示情報を切り替える
	void SetInfo(string texture_text)
	{
		bool active = (!string.IsNullOrEmpty(texture_text));

		Info_.SetActive(active);
		info_text_.SetText(active ? texture_text : " ");
	}

	// 写真切替
	void PhotoSelect(int select)
	{
		// 範囲外なら終了
		if (select < 0 || select >= photo_list_.Count) {
			return;
		}

		if (rotate_center_obj_ == null) {
			return ;
		}

		// 選択している写真の番号
		select_photo_ = select;
		// 左
		int front_photo = (select_photo_ -1);
		int back_photo  = (select_photo_ +1);

		// 選択写真以外も写真を切り替える為、ここでは一気に写真の状態を変更する
		for (int i = 0;i < photo_list_.Count; i++ ) {
			// Photos two or more before the selection jump to the left waiting spot, mirroring the
			// photos after it.
			if (front_photo > i) {
				// 一時的
				photo_list_[i].transform.localPosition = new Vector3(rotate_center_pos_.x - photo_back_, 0,rotate_center_pos_.z);
			}
			else if (front_photo == i) {
				// 左から選択に移動する場合は、光景を他の場所にすることで移動が見えない様にしている
				if (photo_move_ == PhotoChange.eLeft) {
					// 入力 170 -> 270
					rotate_center_obj_.TransformRegister(photo_list_[i].transform,Center_,170.0f);
				}
				else {
					PhotoSetupMove(i,170.0f);
				}
			}
			else if (select_photo_ == i) {
				// 右から左に移動する場合は、光景を他の場所にすることで移動が見えない様にしている
				float start_angle = 0.0f;
				// The new selection rotates in from the slot it came from: 370 after a left flick,
				// 170 after a right flick.
				if (photo_move_ == PhotoChange.eLeft) {
					// 入力 370 -> 370+360 -> 270
					start_angle = 370.0f;
				}
				else if (photo_move_ == PhotoChange.eRight) {
					// 入力 170 -> 170-360 -> 270
					start_angle = 170.0f;
				}
				float target_angle = Center_;
				rotate_center_obj_.TransformRegister(photo_list_[i].transform,start_angle,target_angle);
			}
			else if (back_photo == i) {
				// After a right flick this photo was the selection and rotates to the right slot.
				// After a left flick it comes from the right waiting spot and is tweened to 370.
				if (photo_move_ == PhotoChange.eRight) {
					// 入力 270 -> 370
					rotate_center_obj_.TransformRegister(photo_list_[i].transform,Center_,370.0f);
				}
				else {
					PhotoSetupMove(i,370.0f);
				}
			}
			else if (back_photo < i) {
				// 一時的
				photo_list_[i].transform.localPosition = new Vector3(rotate_center_pos_.x + photo_back_, 0,rotate_center_pos_.z);
			}

			bool is_select = (i == select_photo_);
			tab_list_[i].Select(is_select);
			photo_list_[i].SelectPhotoAlpha(select_photo_);
		}

		RefreshInfo();

		rotate_center_obj_.StartRotation();
	}

	void PhotoSetupMove(int index, float angle_deg)
	{
		// The constant is π/180, converting degrees to radians. For example, 170 degrees with
		// radius 27.5 gives about x −27.1 and z +4.8 from the centre.
		float f = angle_deg * 0.017453292f;
		// 半径切り替え前の半径で計算する
		// 回転の変更前でAngleの設定を行う
		Vector3 setup_Pos = new Vector3(rotate_center_pos_.x + Mathf.Cos(f) * radius_ ,rotate_center_pos_.y, rotate_center_pos_.z + Mathf.Sin(f) * radius_);
		photo_list_[index].PhotoMove(setup_Pos,ease_type_,photo_move_time_);
	}
	
	//////////////////////////////////////////////////
	// タブの管理
	//////////////////////////////////////////////////
	void CreateTab(int tab_num)
	{
		// Existing tabs are destroyed first so repeated Init calls don't leave old ones behind.
		DeleteTab();

		// 範囲外で終了
		if (tab_num > photo_max) {
			// Counts above photo_max are capped at 10, and CreatePhoto applies the same cap so the
			// tab and photo counts match.
			tab_num = photo_max;
		}

		// タブの生成
		for (int i = 0;i < tab_num;i ++) {
			GameObject item = Instantiate(tab_prefab_) as GameObject;
			item.name = tab_prefab_.name + i.ToString("D2");
			if (tab_parent_ == null) {
				item.transform.parent = transform;
				item.transform.position = transform.position;
			}
			else {
				item.transform.parent = tab_parent_.transform;
				item.transform.position = tab_parent_.transform.position;
			}
			
			PhotoTab tab = item.GetComponent<PhotoTab>();

			// Every tab starts with its new icon hidden.
			tab.new_icon = false;

			tab_list_.Add(tab);
		}
		
		// 横に並べるだけ
		float half_width = ( tab_width_ * tab_num ) * 0.5f;
		// 表示を中央に持って行き
		half_width -= tab_width_ * 0.5f;
		for (int i = 0; i < tab_num; i++) {
			Vector3 pos = Vector3.zero;
			pos.x = ( -half_width + (tab_width_ * i ) );
			tab_list_[i].gameObject.transform.localPosition = pos;
		}

	}

	// タブ消去
	void DeleteTab()
	{
		for (int i = 0; i < tab_list_.Count;i++) {
			Destroy(tab_list_[i].gameObject);
		}

		tab_list_.Clear();
	}

	//////////////////////////////////////////////////
	// 写真の管理
	//////////////////////////////////////////////////
	// 作成
	void CreatePhoto(int photo_num)
	{
		DeletePhoto();

		// 範囲外に収まる様に修正
		if (photo_num > photo_max) {
			photo_num = photo_max;
		}
	
		// 写真の生成
		for (int i = 0;i < photo_num;i ++) {
			GameObject item = Instantiate(photo_prefab_) as GameObject;
			item.name = photo_prefab_.name + i.ToString("D2");
			if (photo_parent_ == null) {
				item.transform.parent = transform;
				item.transform.position = transform.position;
			}
			else {
				item.transform.parent = photo_parent_.transform;
				item.transform.position = photo_parent_.transform.position;
			}
			
			Photo photo = item.GetComponent<Photo>();
			photo.Init();
			// IDs equal list indices, which is what SelectPhotoAlpha compares against the selected
			// index.
			photo.PhotID = i; // 写真のIDを手動で設定
			photo_list_.Add(photo);
		}
	}
	
	// 消去
	void DeletePhoto()
	{
		for (int i = 0; i < photo_list_.Count;i++) {
			Destroy(photo_list_[i].gameObject);
		}
		
		photo_list_.Clear();
	}
}
