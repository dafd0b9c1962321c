using UnityEngine;
using System;

/// <summary>
/// プラント選択ボタン
/// </summary>
public class SecurityPFSelectItem : MonoBehaviour
{
	/// <summary>
	/// ボタンが選択された時の処理
	/// </summary>
	public Action<SecurityPFSelectItem> OnSelectEvent;

	/// <summary>
	/// 選択ボタン
	/// </summary>
	[SerializeField]
	private tk2dUIItem _UIItem;

	/// <summary>
	/// テキスト
	/// </summary>
	[SerializeField]
	private LocalizeTextMesh _Text;

	/// <summary>
	/// テキストのキー
	/// </summary>
	[SerializeField]
	private string _Key;

	/// <summary>
	/// 全体設定かどうか
	/// </summary>
	[SerializeField]
	private bool _IsTotal;
	
	/// <summary>
	/// どのプラントか
	/// </summary>
	private int index_;

	/// <summary>
	/// どのプラントか
	/// </summary>
	public int Index
	{
		get
		{
			return index_;
		}
	}

	/// <summary>
	/// 全体設定かどうか
	/// </summary>
	public bool IsTotal
	{
		get
		{
			return _IsTotal;
		}
	}

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="cluster">クラスター</param>
	/// <param name="index">どのプラントか</param>
	public void Setup(TPP.MB.ClusterCategory cluster, int index)
	{
		// Load is called on every Setup, once for each item each time the window opens.
		PlantData.Load();
		PlantData.Data data = PlantData.GetData(cluster);
		if (_IsTotal)
		{
			// The total item formats its own key with the cluster name and never sets index_.
			_Text.SetKeyToFormat(_Key, data.name_);
		}
		else
		{
			index_ = index;
			// data.name_ is a text key, so it is resolved before "#N" is appended.
			string plant_name = Common.Instance().GetManager<TextManager>().Get(data.name_).text_;
			_Text.SetText(plant_name + "#" + (index_ + 1));
		}
	}

	/// <summary>
	/// ボタンを反応可能にする
	/// </summary>
	/// <param name="is_active">反応させるかどうか</param>
	public void TouchEnable(bool is_active)
	{
		// Only the collider is toggled, so the item stays visible while it ignores touches.
		_UIItem.GetComponent<Collider>().enabled = is_active;
	}

	/// <summary>
	/// ボタンの表示非表示
	/// </summary>
	/// <param name="is_active">表示させるかどうか</param>
	public void SetActive(bool is_active)
	{
		gameObject.SetActive(is_active);
	}

	#region NGUI

	/// <summary>
	/// ボタンが選択されたときの反応
	/// </summary>
	private void OnClick()
	{
		if (OnSelectEvent != null)
		{
			OnSelectEvent(this);
		}
	}

	/// <summary>
	/// 有効時
	/// </summary>
	private void OnEnable()
	{
		// Subscribing in OnEnable and removing in OnDisable keeps the handler from being added
		// twice across reactivations.
		_UIItem.OnClick += OnClick;
	}

	/// <summary>
	/// 無効時
	/// </summary>
	private void OnDisable()
	{
		_UIItem.OnClick -= OnClick;
	}

	#endregion
}
