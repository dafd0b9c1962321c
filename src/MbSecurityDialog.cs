/*
 * Shows the dialog that chooses between simple and detailed defense setting, with fade animations.
 * A button records the choice and closes the dialog; a tap outside it, reported by
 * MbSecurityTouchWindow, closes it as a cancel. The close callback runs only after the close
 * animation ends and the object is deactivated. Button handlers are attached in OnEnable and
 * removed in OnDisable, so they act only while the dialog is active.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 防衛の選択肢ダイアログクラス
/// </summary>
public class MbSecurityDialog : MonoBehaviour
{
	/********[SerializeField 変数]********/
	/// <summary>簡易クラス設定ボタン</summary>
	[SerializeField]
	private tk2dUIItem _Simple = null;
	/// <summary>詳細クラス設定ボタン</summary>
	[SerializeField]
	private tk2dUIItem _Detail = null;
	/// <summary>このUI操作時にタッチ操作をなくすboxcollider</summary>
	[SerializeField]
	private MbSecurityTouchWindow _TouchWindow = null;
	/// <summary>開閉アニメーション</summary>
	[SerializeField]
	private ExListAnimation _AnimManager = null;
	/// <summary>スプライトのリスト</summary>
	[SerializeField]
	private List<tk2dBaseSprite> _SpriteList= new List<tk2dBaseSprite>();
	/// <summary>テキストのリスト</summary>
	[SerializeField]
	private List<TextMesh> _TextList = new List<TextMesh>();
	
	/********[変数]********/
	/// <summary>キャンセルで戻るかどうか 用は簡単防衛か詳細防衛かどうか</summary>
	private bool is_cancel_ = true;
	/// <summary>閉じたとき呼び出されるイベント</summary>
	private System.Action<bool> close_event_ = null;
	/// <summary>簡易設定かどうか</summary>
	private bool is_simple_ = false;
	
	/********[プロパティ]********/
	public bool is_simple { get { return is_simple_; } }
	
	/****************[ パブリック関数 ]****************/
	/// <summary>
	/// このダイアログを開く
	/// </summary>
	/// <param name="close_event">閉じるときに呼び出される関数</param>
	public void Open(System.Action<bool> close_event)
	{
		// Reset on every Open, so any close not caused by a button reports a cancel.
		is_cancel_ = true;
		close_event_ = close_event;
		
		gameObject.SetActive(true);
		
		// The alpha callback is cleared here. OnCompleteOpenFade installs it and
		// OnCompleteCloseFade clears it again.
		_AnimManager.Setup(null);
		_AnimManager.Open(OnCompleteOpenFade,OnCompleteOpen);
	}
	/// <summary>
	/// このダイアログを閉じる
	/// </summary>
	public void Close()
	{
		// Touch is turned off first so no further tap or button can start a second close during
		// the animation.
		TouchEnable(false);
		_AnimManager.Close(OnCompleteCloseFade,OnCompleteClose);
	}

	/// <summary>
	/// タッチ操作を有効にする
	/// </summary>
	public void TouchEnable(bool touch)
	{
		_TouchWindow.SetEnable(touch);
		_Simple.GetComponent<Collider>().enabled = touch;
		_Detail.GetComponent<Collider>().enabled = touch;
	}

	/****************[ プライベート関数 ]****************/
	/// <summary>
	/// 何かしらのタッチ反応があった時の処理
	/// </summary>
	private void OnTapScreen()
	{
		// An outside tap leaves is_cancel_ true, so the caller sees a cancel.
		Common.Instance().GetManager<SoundEffectService>().Play(SoundEffect.CANCEL);
		Close();
	}

	/// <summary>
	/// 起動直後
	/// </summary>
	private void Awake()
	{
		// Sprites and texts start fully transparent.
		OnUpdateAlpha(0.0f);
	}

	/// <summary>
	/// 有効になる際の処理
	/// </summary>
	private void OnEnable()
	{
		_TouchWindow.OnTapScreen = OnTapScreen;
		
		_Simple.OnClickUIItem += OnClickSimple;
		_Detail.OnClickUIItem += OnClickDetail;
	}
	/// <summary>
	/// 無効になる際の処理
	/// </summary>
	private void OnDisable()
	{
		_TouchWindow.OnTapScreen = null;	
		
		_Simple.OnClickUIItem -= OnClickSimple;
		_Detail.OnClickUIItem -= OnClickDetail;
	}
	
	/// <summary>
	/// 簡易防衛クラス設定ボタンが押された時の処理
	/// </summary>
	/// <param name="item"></param>
	private void OnClickSimple(tk2dUIItem item)
	{
		// Set before Close so OnCompleteClose reports false, meaning not cancelled.
		is_cancel_ = false;
		
		is_simple_ = true;
		
		Close();
	}
	/// <summary>
	/// 詳細防衛クラス設定ボタンが押された時の処理
	/// </summary>
	/// <param name="item"></param>
	private void OnClickDetail(tk2dUIItem item)
	{
		is_cancel_ = false;
		
		is_simple_ = false;
		
		Close();
	}
	
	/// <summary>
	/// 開閉アニメーションが終了した際の処理
	/// </summary>
	private void OnCompleteOpen()
	{
		//タッチ操作でどこでもキャンセル可能にすることができるよ
		TouchEnable(true);
	}
	
	/// <summary>
	/// 閉じるアニメーションが終わったら呼び出される処理
	/// </summary>
	private void OnCompleteClose()
	{
		// Deactivation runs OnDisable before the callback. That order matters because the callback
		// may reopen this same dialog, which reactivates it and re-attaches the handlers.
		gameObject.SetActive(false);
		
		if(null != close_event_)
		{
			close_event_(is_cancel_);
		}
	}
	/// <summary>
	/// 透明度が変わったとき
	/// </summary>
	/// <param name="a">透明度</param>
	private void OnUpdateAlpha(float a)
	{
		// Only alpha changes; each colour's RGB is kept.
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
}
