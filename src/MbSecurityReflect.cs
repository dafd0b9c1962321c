/*
 * Dialog that chooses where defense settings are written. The platform, FOB and all buttons set
 * reflect_type and answer OK. The cancel button answers CANCEL, and a tap outside the dialog
 * answers BACK. It uses the same fade pattern as the choice dialog: alpha is zero from Awake,
 * touch turns on only after the open animation, and the answer is delivered after the close
 * animation and deactivation. Open does not reset type_, so after CANCEL or BACK reflect_type
 * still holds the last chosen value.
 */
using UnityEngine;

/// <summary>
/// 防衛クラスの反映選択ダイアログクラス
/// </summary>
public class MbSecurityReflect : MonoBehaviour
{
	/********[SerializeField 変数]********/
	/// <summary>platformへの反映ボタン</summary>
	[SerializeField]
	private tk2dUIItem _PF = null;
	/// <summary>FOBに反映ボタン</summary>
	[SerializeField]
	private tk2dUIItem _FOB = null;
	/// <summary>MBに反映ボタン</summary>
	[SerializeField]
	private tk2dUIItem _ALL = null;
	/// <summary>反映を行わないボタン</summary>
	[SerializeField]
	private tk2dUIItem _Cancel = null;
	/// <summary>FOBへの反映ボタンのテキスト</summary>
	[SerializeField]
	private LocalizeTextMesh _FOBLText = null;
	/// <summary>このUIの表示時にタッチ操作を無効にするクラス</summary>
	[SerializeField]
	private MbSecurityTouchWindow _TouchWindow = null;
	/// <summary>開閉アニメーション管理</summary>
	[SerializeField]
	private ExListAnimation _AnimManager = null;
	/// <summary>スプライトリスト</summary>
	[SerializeField]
	private tk2dBaseSprite[] _SpriteList = null;
	/// <summary>テキストリスト</summary>
	[SerializeField]
	private TextMesh[] _TextList = null;

	/********[変数]********/
	/// <summary>変更時の戻り値</summary>
	private MbSecurityReflectReturn retrun_type_ = MbSecurityReflectReturn.BACK;
	/// <summary>反映タイプ</summary>
	private MbSecurityReflectType type_ = MbSecurityReflectType.PLATFORM;
	/// <summary>このUIが閉じるときに呼び出される関数</summary>
	private System.Action<MbSecurityReflectReturn> close_event_ = null;
	

	/********[プロパティ]********/
	public MbSecurityReflectType reflect_type { get { return type_; } }
	
	/// <summary>
	/// 防衛をかけるクラスタを表す
	/// </summary>
	/// <param name="category">クラスタ</param>
	public void SetClusterCategory(TPP.MB.ClusterCategory category)
	{
		// Fills the FOB button label using its own key as the format and the cluster name key as
		// the argument. ClusterKeyName is indexed by the enum, so the cluster must be 0 to 6.
		_FOBLText.SetKeyToFormat(_FOBLText.Key,MBSecurityService.ClusterKeyName[(int)category]);
	}
	/// <summary>
	/// ダイアログを開く
	/// </summary>
	/// <param name="close_event">閉じるときに呼びだされる関数</param>
	public void Open(System.Action<MbSecurityReflectReturn> close_event)
	{
		// BACK is the default answer until a button sets another one.
		retrun_type_ = MbSecurityReflectReturn.BACK;
		close_event_ = close_event;

		gameObject.SetActive(true);
		// Buttons stay disabled until OnCompleteOpen.
		TouchEnable(false);
		
		_AnimManager.Setup(null);
		_AnimManager.Open(OnCompleteOpenFade,OnCompleteOpen);
	}
	/// <summary>
	/// ダイアログを閉じる
	/// </summary>
	public void Close()
	{
		TouchEnable(false);

		_AnimManager.Close(OnCompleteCloseFade,OnCompleteClose);
	}

	/// <summary>
	/// 開閉アニメーションが終了した際の処理
	/// </summary>
	private void OnCompleteOpen()
	{
		TouchEnable(true);
	}
	/// <summary>
	/// 閉じるアニメーションが終わったら呼び出される処理
	/// </summary>
	private void OnCompleteClose()
	{
		gameObject.SetActive(false);

		if(null != close_event_)
		{
			close_event_(retrun_type_);
		}
	}
	/// <summary>
	/// 透明度が変わったとき
	/// </summary>
	/// <param name="a">透明度</param>
	private void OnUpdateAlpha(float a)
	{
		foreach(tk2dBaseSprite s in _SpriteList)
		{
			Color c = s.color;
			c.a = a;
			s.color = c;
		}

		foreach(TextMesh t in _TextList)
		{
			Color c = t.color;
			c.a = a;
			t.color = c;
		}
	}
	/// <summary>
	/// 開くアニメーションが終了した際の処理
	/// </summary>
	private void OnCompleteOpenFade()
	{
		_AnimManager.Setup(OnUpdateAlpha);
	}
	/// <summary>
	/// 閉じるアニメーションが終わったら呼び出される処理
	/// </summary>
	private void OnCompleteCloseFade()
	{
		_AnimManager.Setup(null);
	}

	/// <summary>
	/// 起動直後
	/// </summary>
	private void Awake()
	{
		OnUpdateAlpha(0.0f);
	}

	/// <summary>
	/// 各ボタンが押された時の処理
	/// </summary>
	/// <param name="item"></param>
	private void OnClick(tk2dUIItem item)
	{
		// OK is set first; the cancel branch overrides it. Any unmatched item leaves type_
		// unchanged.
		retrun_type_ = MbSecurityReflectReturn.OK;
		if(item == _PF)
		{
			type_ = MbSecurityReflectType.PLATFORM;
		}
		else if(item == _FOB)
		{
			type_ = MbSecurityReflectType.FOB;
		}
		else if(item == _ALL)
		{
			type_ = MbSecurityReflectType.ALL;
		}
		else if(item == _Cancel)
		{
			retrun_type_ = MbSecurityReflectReturn.CANCEL;
		}

		// Every button closes the dialog, and the answer is read in OnCompleteClose.
		Close();
	}

	/// <summary>
	/// タッチ操作を有効にする
	/// </summary>
	public void TouchEnable(bool touch)
	{
		_TouchWindow.SetEnable(touch);
		_PF.GetComponent<Collider>().enabled = touch;
		_FOB.GetComponent<Collider>().enabled = touch;
		_ALL.GetComponent<Collider>().enabled = touch;
		_Cancel.GetComponent<Collider>().enabled = touch;
	}
	/// <summary>
	/// 何かしらのタッチ反応があった時の処理
	/// </summary>
	private void OnTapScreen()
	{
		// Set explicitly, so a tap outside always answers BACK even if the value had changed.
		retrun_type_ = MbSecurityReflectReturn.BACK;
		Common.Instance().GetManager<SoundEffectService>().Play(SoundEffect.CANCEL);
		Close();
	}

	/// <summary>
	/// 有効化
	/// </summary>
	private void OnEnable()
	{
		_TouchWindow.OnTapScreen = OnTapScreen;

		// All four buttons share OnClick, which tells them apart by reference.
		_PF.OnClickUIItem += OnClick;
		_FOB.OnClickUIItem += OnClick;
		_ALL.OnClickUIItem += OnClick;
		_Cancel.OnClickUIItem += OnClick;
	}
	/// <summary>
	/// 無効化
	/// </summary>
	private void OnDisable()
	{
		_TouchWindow.OnTapScreen = null;

		// Removing the same handlers stops subscriptions piling up when the dialog opens again.
		_PF.OnClickUIItem -= OnClick;
		_FOB.OnClickUIItem -= OnClick;
		_ALL.OnClickUIItem -= OnClick;
		_Cancel.OnClickUIItem -= OnClick;
	}
}
