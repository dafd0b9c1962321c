/*
 * One photo in the carousel. Init caches the renderer's material for the image and the tk2dSprite
 * used for transparency. SetTexture swaps the image and picks a scale by image kind, PhotoMove
 * tweens the local position with iTween, and SelectPhotoAlpha fades the photo by its distance from
 * the selected ID.
 */
using UnityEngine;
using System.Collections;

// 写真
public class Photo : MonoBehaviour {

	Material material_ = null;		// メッシュマテリアル テクスチャ用
	tk2dSprite sprite_ = null;		// スプライト透過用
	bool select_ = false;

	int photo_id_ = 0;

	[SerializeField] Vector3 VerticalScale = Vector3.one;
	[SerializeField] Vector3 HorizontalScale = Vector3.one;
	[SerializeField] Vector3 QuadrateScale = Vector3.one;

	// IDの割り当て
	public int PhotID
	{
		set{ photo_id_ = value; }
		get{ return photo_id_; }
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	// 初期化
	public void Init()
	{
		material_ = GetComponent<Renderer>().material;
		sprite_ = GetComponent<tk2dSprite>();
	}
	
	// テクスチャを設定
	public void SetTexture(Texture2D tex,MissionInfoImages.ImageKind photo_type)
	{
		// Init must run first; otherwise material_ is null and nothing changes. Image kinds not
		// listed in the switch keep the current scale.
		if (material_ && tex) {
			material_.mainTexture = tex;
			switch(photo_type){
				case(MissionInfoImages.ImageKind.kFaceImage):
					transform.localScale = VerticalScale;
					break;
				case(MissionInfoImages.ImageKind.kMain):
					transform.localScale = HorizontalScale;
					break;
				case(MissionInfoImages.ImageKind.kMBStaff):
					transform.localScale = QuadrateScale;
					break;
			}
		}
	}

	// 写真を移動させる
	public void PhotoMove(Vector3 Pos,iTween.EaseType ease,float time)
	{
		Vector3 target_pos = Pos;
		
		Hashtable table = new Hashtable();
		table["position"] = target_pos;
		table["time"] = time;
		table["islocal"] = true;
		table["easetype"] = ease;
		iTween.MoveTo(gameObject,table);
	}

	// 透明度設定行う際に、image画像を利用する場合は、Renderingに影響がある為
	// スプライトでアルファ操作をお願いします
	public void SelectPhotoAlpha(int select)
	{
		// For example, with select 3, ID 3 gets alpha 1, IDs 2 and 4 get 0.5, and all others get
		// 0.
		select_ = ( select == photo_id_ );
		int front_id = select - 1;
		int back_id  = select + 1;
		bool near_flag = false;
		if(photo_id_ == front_id ||  photo_id_ == back_id){
			near_flag = true;
		}

		if(select_){
			SetAlpha(1.0f);
		}else if(near_flag){
			// スプライト側での半透明度が1.00 など正常でない為、0.5f固定する
			SetAlpha(0.5f);
		}else{
			SetAlpha(0.0f);
		}
	}

	// 透明度の設定を行う
	void SetAlpha(float alpha)
	{
		if (sprite_) {
			Color color = sprite_.color;
			color.a = alpha;
			sprite_.color = color;
		}
	}
}
