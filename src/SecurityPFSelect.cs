using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// どのプラントか選択するボタンを管理するクラス
/// </summary>
public class SecurityPFSelect : MonoBehaviour
{
	/// <summary>
	/// 閉じるときの処理
	/// </summary>
	public Action<SecurityPFSelectItem> OnCloseEvent;

	/// <summary>
	/// タッチできる窓
	/// </summary>
	[SerializeField]
	private MbSecurityTouchWindow _TouchWindow;

	/// <summary>
	/// アニメーション制御オブジェクト
	/// </summary>
	[SerializeField]
	private ExListAnimation _AnimManager;

	/// <summary>
	/// プラントリスト
	/// </summary>
	[SerializeField]
	private List<SecurityPFSelectItem> _ItemList = new List<SecurityPFSelectItem>();

	/// <summary>
	/// ビューのなかにあるスプライト
	/// </summary>
	[SerializeField]
	private List<tk2dBaseSprite> _SpriteList = new List<tk2dBaseSprite>();

	/// <summary>
	/// ビューのなかにあるテキスト
	/// </summary>
	[SerializeField]
	private List<TextMesh> _TextList = new List<TextMesh>();

	/// <summary>
	/// 今選択したプラント
	/// </summary>
	private SecurityPFSelectItem select_;
	
	/// <summary>
	/// 開く
	/// </summary>
	/// <param name="cluster">クラスター</param>
	/// <param name="plant_num">プラントの数</param>
	public void Open(TPP.MB.ClusterCategory cluster, int plant_num)
	{
		select_ = null;
		for (int i = 0; i < _ItemList.Count; ++i)
		{
			// Item 0 is handed index -1; plant items show index+1, so item i is labelled "#i".
			_ItemList[i].Setup(cluster, i - 1);
			// Item 0 is always shown, along with items 1..plant_num, giving plant_num plant
			// buttons plus item 0.
			_ItemList[i].SetActive(plant_num >= i);
		}
		
		gameObject.SetActive(true);
		// Unlike the other windows, Setup(null) is not called before the fade starts.
		_AnimManager.Open(OnCompleteOpenFade, OnCompleteOpen);
	}

	/// <summary>
	/// 閉める
	/// </summary>
	public void Close()
	{
		for (int i = 0; i < _ItemList.Count; ++i)
		{
			_ItemList[i].TouchEnable(false);
		}
		_TouchWindow.SetEnable(false);
		_AnimManager.Close(OnCompleteCloseFade, OnCompleteClose);
	}

	/// <summary>
	/// プラントが選ばれたときの処理
	/// </summary>
	/// <param name="select">今選んだプラント</param>
	private void OnSelect(SecurityPFSelectItem select)
	{
		// Remembered and passed to OnCloseEvent only after the close animation ends.
		select_ = select;
		Close();
	}

	/// <summary>
	/// 何もせず閉じた時
	/// </summary>
	private void OnTapScreen()
	{
		// A background tap reports null, which means no plant was chosen.
		select_ = null;
		Common.Instance().GetManager<SoundEffectService>().Play(SoundEffect.CANCEL);
		Close();
	}

	#region アニメーション関連

	/// <summary>
	/// 開く処理が終わった時
	/// </summary>
	private void OnCompleteOpen()
	{
		for (int i = 0; i < _ItemList.Count; ++i)
		{
			_ItemList[i].TouchEnable(true);
		}
		_TouchWindow.SetEnable(true);
	}

	/// <summary>
	/// 閉める処理が終わった時
	/// </summary>
	private void OnCompleteClose()
	{
		// Deactivated before the callback so the handlers are already detached when the listener
		// runs.
		gameObject.SetActive(false);
		if (OnCloseEvent != null)
		{
			OnCloseEvent(select_);
		}
	}

	/// <summary>
	/// 透過値を変更
	/// </summary>
	/// <param name="a">透過値</param>
	private void OnUpdateAlpha(float a)
	{
		Color color;

		foreach (var sprite in _SpriteList)
		{
			color = sprite.color;
			color.a = a;
			sprite.color = color;
		}

		foreach (var text in _TextList)
		{
			color = text.color;
			color.a = a;
			text.color = color;
		}
	}

	/// <summary>
	/// フェードが完了したとき
	/// </summary>
	private void OnCompleteOpenFade()
	{
		_AnimManager.Setup(OnUpdateAlpha);
	}

	/// <summary>
	/// フェードが完了したとき
	/// </summary>
	private void OnCompleteCloseFade()
	{
		_AnimManager.Setup(null);
	}

	#endregion

	#region NGUI

	/// <summary>
	/// 初期化
	/// </summary>
	private void Awake()
	{
		OnUpdateAlpha(0.0f);
	}

	/// <summary>
	/// 有効時
	/// </summary>
	private void OnEnable()
	{
		_TouchWindow.OnTapScreen = OnTapScreen;

		foreach (var item in _ItemList)
		{
			item.OnSelectEvent = OnSelect;
		}
	}

	/// <summary>
	/// 無効時
	/// </summary>
	private void OnDisable()
	{
		_TouchWindow.OnTapScreen = null;

		foreach (var item in _ItemList)
		{
			item.OnSelectEvent = null;
		}
	}

	#endregion
}
