/*
 * Edits the stop-point slots shown as one button each. SetData must run before Open: it stores the
 * count of usable slots and loads each button's value, which Open then uses to light or grey the
 * buttons. Touch stays off until the open animation finishes. When a button is selected, OnSelect
 * carries the used-point table over from the button active before it, and value changes go to
 * OnChange for panel highlighting. Tapping the backdrop closes the window, and after the close
 * animation OnClose receives the values read back from the buttons.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// セキュリティ設定のサブ画面(足止め地点)
/// </summary>
public class SecurityAreaSetting : MonoBehaviour
{
	/// <summary>
	/// 閉じたときの反応
	/// </summary>
	public Action<int[]> OnClose;

	/// <summary>
	/// タイトルのテキスト
	/// </summary>
	[SerializeField]
	private LocalizeTextMesh _Title;

	/// <summary>
	/// タッチスクリーンが反応するためのウィンドウ
	/// </summary>
	[SerializeField]
	private MbSecurityTouchWindow _TouchWindow;

	/// <summary>
	/// アニメーション制御オブジェクト
	/// </summary>
	[SerializeField]
	private ExListAnimation _AnimManager;

	/// <summary>
	/// ビューに表示するスプライト
	/// </summary>
	[SerializeField]
	private tk2dBaseSprite[] _SpriteList;

	/// <summary>
	/// ビューに表示するテキスト
	/// </summary>
	[SerializeField]
	private TextMesh[] _TextList;

	/// <summary>
	/// 足止め地点ボタン
	/// </summary>
	[SerializeField]
	private List<SecurityAreaSelectSetButton> _ButtonList = new List<SecurityAreaSelectSetButton>();

	/// <summary>
	/// 有効な足止め地点ボタンの数
	/// </summary>
	private int count_;

	/// <summary>
	/// 掛け合わせによる色の演出を制御するクラス
	/// </summary>
	private EmphasisPanelManager panel_manager_;

	/// <summary>
	/// 今動かしてるボタン
	/// </summary>
	private SecurityAreaSelectSetButton current_;

	/// <summary>
	/// 開く時にViewManagerから呼ばれる
	/// </summary>
	/// <param name="index">選択しているプラント番号</param>
	/// <param name="panel_manager">掛け合わせによる色の演出を制御するクラス</param>
	public void Open(int index, EmphasisPanelManager panel_manager)
	{
		panel_manager_ = panel_manager;
		
		gameObject.SetActive(true);
		string notice = Common.Instance().GetManager<TextManager>().Get("mb_fob_sec_caution_zone").text_;
		string plant_info = Common.Instance().GetManager<TextManager>().Get("mb_fob_plant_info").text_;
		// With index 0 the title reads notice + "(" + plant_info + "#1)", so the plant number
		// shown is one-based.
		string title = notice + "(" + plant_info + "#" + (index + 1) + ")";
		_Title.SetText(title);

		for (int i = 0; i < _ButtonList.Count; ++i)
		{
			_ButtonList[i].OnChange = OnChange;
			// Only the first count_ buttons are lit and touchable: with count_ 2, buttons 0 and 1
			// are on and the rest are grey and stay untouchable.
			_ButtonList[i].SetOn(count_ > i);
			// Touch stays off until OnCompleteOpen, so nothing can be pressed during the fade-in.
			_ButtonList[i].TouchEnable(false);
		}

		_AnimManager.Setup(null);
		_AnimManager.Open(OnCompleteOpenFade, OnCompleteOpen);
	}

	/// <summary>
	/// 閉じるときにViewManagerから呼ばれる
	/// </summary>
	public void Close()
	{
		foreach (var button in _ButtonList)
		{
			button.TouchEnable(false);
		}
		// Clearing this makes OnChange skip panel highlighting for any change that arrives after
		// closing starts.
		panel_manager_ = null;
		_TouchWindow.SetEnable(false);
		_AnimManager.Close(OnCompleteCloseFade, OnCompleteClose);
	}

	/// <summary>
	/// 足止め地点のデータを読み込む
	/// </summary>
	/// <param name="data_list">足止め地点データ</param>
	/// <param name="count">有効な足止め地点ボタンの数</param>
	public void SetData(int[] data_list, int count)
	{
		count_ = count;
		// A nonzero value v marks entry v-1 as used, and 0 marks an empty slot. For example,
		// {3,0,1} sets use[2] and use[0]. A value above the button count, or a data_list longer
		// than _ButtonList, throws an index error.
		bool[] use = new bool[_ButtonList.Count];
		for (int i = 0; i < data_list.Length; ++i)
		{
			if (data_list[i] != 0)
			{
				use[data_list[i] - 1] = true;
			}
			_ButtonList[i].index = data_list[i];
		}

		foreach (var button in _ButtonList)
		{
			button.SetData(use);
		}
	}
	/// <summary>
	/// 足止め地点のデータを返す
	/// </summary>
	/// <returns>足止め地点のデータ</returns>
	public int[] GetData()
	{
		// The result length follows the button count, not the length of the data passed to
		// SetData.
		int[] result = new int[_ButtonList.Count];
		for (int i = 0; i < result.Length; ++i)
		{
			result[i] = _ButtonList[i].index;
		}
		return result;
	}

	/// <summary>
	/// ボタンが選択された時に呼ばれる
	/// </summary>
	/// <param name="button">今押したボタン</param>
	private void OnSelect(SecuritySetButtonBase button)
	{
		// When a previous button exists, its table replaces this one, so choices made while it was
		// active carry over. SetClear also makes it touchable again and hides its arrows.
		bool[] use = (button as SecurityAreaSelectSetButton).GetData();

		if (current_ != null)
		{
			// 前まで動かしてたボタンのtouch可能にする
			current_.SetClear();
			// 前まで動かしてたボタンの使用状況を引き継ぐ
			use = current_.GetData();
		}

		current_ = (button as SecurityAreaSelectSetButton);
		current_.SetData(use);
	}

	/// <summary>
	/// 足止め地点プラントが変更されたとき
	/// </summary>
	/// <param name="current">新しいプラント</param>
	/// <param name="pre">前のプラント</param>
	private void OnChange(int current, int pre)
	{
		if (panel_manager_ != null)
		{
			// Point values are one-based and panels zero-based, so value 3 highlights panel 2 and
			// un-highlights the previous point's panel.
			panel_manager_.SetPnel(current - 1, true);
			panel_manager_.SetPnel(pre - 1, false);
		}
	}

	/// <summary>
	/// どっかタッチした時に反応
	/// </summary>
	private void OnTapScreen()
	{
		// Tapping outside the buttons is the only close path in this class, and it confirms rather
		// than cancels.
		Common.Instance().GetManager<SoundEffectService>().Play(SoundEffect.ENTER);
		Close();
	}

	#region アニメーション関連

	/// <summary>
	/// 開く処理が終わった時
	/// </summary>
	private void OnCompleteOpen()
	{
		_TouchWindow.SetEnable(true);

		foreach (var button in _ButtonList)
		{
			button.TouchEnable(true);
		}
	}

	/// <summary>
	/// 閉める処理が終わった時
	/// </summary>
	private void OnCompleteClose()
	{
		gameObject.SetActive(false);
		if (OnClose != null)
		{
			OnClose(GetData());
			// OnClose fires once and is then cleared, so the caller must assign it again before
			// each Open.
			OnClose = null;
		}
	}

	/// <summary>
	/// 透過値が変更されたときの反応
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
		// The alpha callback is attached only after the open fade completes, and
		// OnCompleteCloseFade detaches it again by passing null.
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
		// Every sprite and text starts at alpha 0, before any fade runs.
		OnUpdateAlpha(0.0f);
	}

	/// <summary>
	/// 有効時
	/// </summary>
	private void OnEnable()
	{
		// Handlers are attached here and removed in OnDisable, so a hidden window forwards no taps
		// or selections.
		_TouchWindow.OnTapScreen = OnTapScreen;

		foreach (var button in _ButtonList)
		{
			button.OnSelect = OnSelect;
		}
	}
	/// <summary>
	/// 無効時
	/// </summary>
	private void OnDisable()
	{
		_TouchWindow.OnTapScreen = null;

		foreach (var button in _ButtonList)
		{
			button.OnSelect = null;
		}
	}

	#endregion
}
