using UnityEngine;

// Spriteテクスチャを分けたスプライトキー
// 備忘 : 文字列とTextureを分けないと複数回に文字切り替え時に 前回の文字列を消去するという作業が意味不明になる。


// ミッション スキル表示コンポーネント
// 文字データは　多言語対応の都合上、ローカリゼーションを行う為
// スキルの表記はスキルにも利用されているTextMeshを利用して表記を行う

// SpriteAppointコンポーネントを必要とする
[RequireComponent(typeof(SpriteAppoint))]
public class MissionSkill : MonoBehaviour {
	// スキル名前
	[SerializeField] private LocalizeTextMesh text_ = null;
	// メインスプライト
	private SpriteAppoint sprite_appoint_ = null;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnDestroy()
	{
		sprite_appoint_ = null;
		text_ = null;
	}

	// 初期化
	public void Init()
	{
		sprite_appoint_ = GetComponent<SpriteAppoint>();
		// Skills start half transparent; Init must run before SetAlpha or SetTexture, because both
		// do nothing until the sprite is fetched.
		SetAlpha(0.5f);
	}

	// テクスチャの設定
	public void SetTexture(int texture)
	{
		if (sprite_appoint_) {
			sprite_appoint_.SetSpriteSwitch(texture);
		}
	}

	// 言語対応テキストキーを設定
	public void SetKey(string key)
	{
		// Needs text_ set in the inspector; a missing reference throws here.
		text_.Key = key;
	}

	// 透明度の設定
	public void SetAlpha(float a)
	{
		if (sprite_appoint_) {
			Color color = sprite_appoint_.color;
			color.a = a;
			sprite_appoint_.color = color;
		}
	}
}
