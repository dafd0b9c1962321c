using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// ボタンの基底クラス
/// </summary>
public class SecuritySetButtonBase : MonoBehaviour
{
	/// <summary>
	/// 選択された時に呼ばれる処理
	/// </summary>
	public Action<SecuritySetButtonBase> OnSelect;

	/// <summary>
	/// テキストオブジェクト
	/// </summary>
	[SerializeField]
	protected LocalizeTextMesh _Text;

	/// <summary>
	/// ボタンを実装しているオブジェクト
	/// </summary>
	[SerializeField]
	private tk2dUIItem _Button;

	/// <summary>
	/// 上下ボタン
	/// </summary>
	[SerializeField]
	private tk2dUIUpDownButton _UpDown;

	/// <summary>
	/// 右ボタン
	/// </summary>
	[SerializeField]
	private tk2dUIItem _RightItem;

	/// <summary>
	/// 左ボタン
	/// </summary>
	[SerializeField]
	private tk2dUIItem _LeftItem;

	/// <summary>
	/// 補足説明テキストのキー
	/// </summary>
	[SerializeField]
	private string _NoticeKey;

	/// <summary>
	/// テキストリスト(全体設定の場合は中の個別設定にグレーにするためのテキスト)
	/// </summary>
	[SerializeField]
	protected List<TextMesh> _TextList = new List<TextMesh>();

	/// <summary>
	/// 選択肢のindex
	/// </summary>
	protected int index_;

	/// <summary>
	/// 選択肢の最大数
	/// </summary>
	protected int max_index_;

	/// <summary>
	/// 警備地点が存在するかどうか
	/// </summary>
	private bool is_exist_ = true;

	/// <summary>
	/// 選択肢のindex取得、Setが呼ばれたときの表示処理
	/// </summary>
	public int index
	{
		// The setter redraws text, so max_index_ must already be set for subclasses that depend on
		// it.
		get
		{
			return index_;
		}
		set
		{
			index_ = value;
			SetText(index_);
		}
	}

	/// <summary>
	/// 補足説明テキストのキー
	/// </summary>
	public string NoticeKey
	{
		get
		{
			return _NoticeKey;
		}
	}

	/// <summary>
	/// タッチを可能にするかどうか
	/// </summary>
	/// <param name="is_enable">タッチ可能にするならtrue</param>
	public void TouchEnable(bool is_enable)
	{
		// A button greyed out by SetOn(false) stays untouchable even when TouchEnable(true) is
		// asked for.
		_Button.GetComponent<Collider>().enabled = is_enable & is_exist_;
	}

	/// <summary>
	/// ボタンの初期化
	/// </summary>
	public void SetClear()
	{
		// Goes back to the idle state: arrows hidden and the main button touchable again, unless
		// it is greyed out.
		TouchEnable(true);
		_UpDown.downStateGO.SetActive(false);
		if (null != _RightItem)
		{
			_RightItem.gameObject.SetActive(false);
		}

		if (null != _LeftItem)
		{
			_LeftItem.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 色を変更する
	/// </summary>
	/// <param name="is_on">色を明るくするかどうか</param>
	public void SetOn(bool is_on)
	{
		is_exist_ = is_on;
		TouchEnable(is_on);
		// Keeps each text's own alpha so that greying does not undo a running fade.
		Color color = is_on ? Color.white : Color.gray;
		foreach (var text in _TextList)
		{
			color.a = text.color.a;
			text.color = color;
		}
	}

	/// <summary>
	/// 右ボタンが押された時
	/// </summary>
	protected virtual void OnClickRight()
	{
		// Adds max_index_ so the modulo never sees a negative value; max_index_ must not be zero
		// or this throws.
		index_ = (index_ + 1 + max_index_) % max_index_;
		SetText(index_);
	}

	/// <summary>
	/// 左ボタンが押された時
	/// </summary>
	protected virtual void OnClickLeft()
	{
		// Adding max_index_ makes 0 wrap to max_index_-1 instead of going negative.
		index_ = (index_ - 1 + max_index_) % max_index_;
		SetText(index_);
	}

	#region NGUI

	/// <summary>
	/// タッチされたときの処理
	/// </summary>
	/// <param name="item">タッチされたボタン</param>
	private void OnClickButton(tk2dUIItem item)
	{
		// Listeners run first so they can clear the previously active button before this one turns
		// on its arrows.
		if (OnSelect != null)
		{
			OnSelect(this);
		}

		// The main button is disabled while editing so a second tap cannot reselect it; SetClear
		// turns it back on.
		_Button.GetComponent<Collider>().enabled = false;
		_UpDown.downStateGO.SetActive(true);
		if (null != _RightItem)
		{
			_RightItem.gameObject.SetActive(true);
		}

		if (null != _LeftItem)
		{
			_LeftItem.gameObject.SetActive(true);
		}		
	}

	/// <summary>
	/// テキスト変更処理
	/// </summary>
	/// <param name="i_index">i_index</param>
	protected virtual void SetText(int i_index)
	{
		
	}

	/// <summary>
	/// 初期化
	/// </summary>
	protected virtual void Awake()
	{
	
	}

	/// <summary>
	/// 有効時
	/// </summary>
	private void OnEnable()
	{
		_Button.OnClickUIItem += OnClickButton;
		if (null != _RightItem)
		{
			_RightItem.OnClick += OnClickRight;
		}

		if (null != _LeftItem)
		{
			_LeftItem.OnClick += OnClickLeft;
		}
	}

	/// <summary>
	/// 無効時
	/// </summary>
	private void OnDisable()
	{
		_Button.OnClickUIItem -= OnClickButton;
		if (null != _RightItem)
		{
			_RightItem.OnClick -= OnClickRight;
		}

		if (null != _LeftItem)
		{
			_LeftItem.OnClick -= OnClickLeft;
		}
	}

	#endregion
}
