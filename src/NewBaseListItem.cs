/*
 * Base for one list row, linked to its list through a select callback that the list registers.
 * SetData stores the row's data and whether the row is real. TouchEnable allows touch only on real
 * rows. Awake records the starting scales of the configured transforms. SetScale later divides
 * their y by a factor, and OnUpdateAlpha sets the alpha of every listed sprite and text.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// リスト要素
/// </summary>
[RequireComponent(typeof(ChangeSortingLayer))]
public class NewBaseListItem<T1, T2>: MonoBehaviour 
	where T1 : NewBaseListItem<T1, T2>
	where T2 : new()
{
	// パラメータ ------------------------------------------

	[SerializeField]
	protected tk2dUIItem _UIItem = null;

	[SerializeField]
	private ChangeSortingLayer _ChangeLayer = null;

	[SerializeField]
	private List<Transform> _ScaleList = new List<Transform>();

	[SerializeField]
	private List<tk2dBaseSprite> _SpriteList = new List<tk2dBaseSprite>();

	[SerializeField]
	private List<TextMesh> _TextList = new List<TextMesh>();

	// メンバー変数 ----------------------------------------

	protected T2 data_;


	private List<Vector3> scale_list = new List<Vector3>();


	private delegate void OnSelect(T1 item);

	private OnSelect on_select_ = null;


	// 選択しているかどうか
	private bool is_select_ = false;

	// プロパティ -------------------------------------------

	public bool is_exist { get; set; }

	public int index { get; set; }


	/// <summary>
	/// データの更新
	/// </summary>
	public virtual void SetData(T2 data, bool i_is_exist)
	{
		// Only stores the values; subclasses override this to show the data.
		data_ = data;
		is_exist = i_is_exist;
	}

	/// <summary>
	/// 無効化時
	/// </summary>
	public virtual void Exit()
	{

	}

	/// <summary>
	/// 選択する
	/// </summary>
	public virtual void Select(bool is_select)
	{
		// Only records the flag, which the list reads back through IsSelect.
		is_select_ = is_select;
	}

	/// <summary>
	/// 選択したときのイベント登録
	/// </summary>
	public void SetOnSelect(Action<T1> on_select)
	{
		// Handlers combine, so registering twice makes one tap call the list twice.
		on_select_ += new OnSelect(on_select);
	}

	/// <summary>
	/// ソーティングレイヤー変更
	/// </summary>
	public void ChangeSortingLayer(string layer_name)
	{
		_ChangeLayer.SetSortingLayer(layer_name);
	}

	/// <summary>
	/// スケール変更
	/// </summary>
	public void SetScale(float scale)
	{
		for (int i = 0; i < _ScaleList.Count; i++)
		{
			// Uses the scales saved in Awake, so each call starts from the original and repeated
			// calls do not compound; scale 2 turns an original y of 1 into 0.5.
			Vector3 scale_vec = scale_list[i];
			scale_vec.y /= scale;

			_ScaleList[i].localScale = scale_vec;
		}
	}

	/// <summary>
	/// 状態変更
	/// </summary>
	public void OnUpdateAlpha(float value)
	{
		foreach (var sprite in _SpriteList)
		{
			Color color = sprite.color;
			color.a = value;
			sprite.color = color;
		}

		foreach (var text in _TextList)
		{
			Color color = text.color;
			color.a = value;
			text.color = color;
		}
	}

	/// <summary>
	/// 選択されているかどうか
	/// </summary>
	public bool IsSelect()
	{
		return is_select_;
	}

	/// <summary>
	/// タッチ可能にする
	/// </summary>
	public void TouchEnable(bool i_enable)
	{
		// Blank rows (is_exist false) stay untouchable even when the list enables touch.
		_UIItem.GetComponent<Collider>().enabled = (i_enable && is_exist);
	}

	// イベント関数 ----------------------------------------

	/// <summary>
	/// リストの要素をタッチしたとき
	/// </summary>
	protected virtual void OnClickUIItem(tk2dUIItem item)
	{
		if (null != on_select_)
		{
			Common.Instance().GetManager<SoundEffectService>().Play(SoundEffect.ENTER);
			// The object is passed as its own concrete type T1 to the registered handlers.
			on_select_((object)this as T1);
		}
	}


	/// <summary>
	/// 生成時に呼び出されます
	/// </summary>
	protected virtual void Awake()
	{
		// The original scales must be saved before any SetScale call.
		_UIItem.OnClickUIItem += OnClickUIItem;

		for (int i = 0; i < _ScaleList.Count; i++)
		{
			scale_list.Add(_ScaleList[i].localScale);
		}
	}


	/// <summary>
	/// 破棄するときに呼び出されます
	/// </summary>
	protected virtual void OnDestroy()
	{
		_UIItem.OnClickUIItem -= OnClickUIItem;

		// Clearing the delegate drops every handler registered by the list.
		on_select_ = null;	// 全登録を削除
	}
}
