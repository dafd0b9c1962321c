/*
 * Places and builds the top and bottom mask strips around a list area, each the area width by
 * _SizeY tall. Init sets their sorting order, builds them and turns their colliders off. The list
 * turns the colliders on while it is expanded and off again when it closes.
 */
using UnityEngine;

/// <summary>
/// リスト展開でマスクさせるもの
/// </summary>
[RequireComponent(typeof(ChangeSortingLayer))]
public class NewListMask: MonoBehaviour
{
	// パラメータ ----------------------------------

	[SerializeField]
	private tk2dUIMask _TopMask = null;

	[SerializeField]
	private tk2dUIMask _BottmMask = null;

	[SerializeField]
	private int _SortingOrder = 0;

	[SerializeField]
	private float _SizeY = 10.0f;

	[SerializeField]
	private ChangeSortingLayer _ChangeLayer = null;

	// ---------------------------------------------

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(Vector2 size)
	{
		// ソーティングオーダー
		_TopMask.GetComponent<Renderer>().sortingOrder = _SortingOrder;
		_BottmMask.GetComponent<Renderer>().sortingOrder = _SortingOrder;

		// Init always ends with collision off, so the masks do not block touches until the list is
		// expanded.
		UpdateMask(size);

		// 無効化
		CollisionEnable(false);
	}

	/// <summary>
	/// マスク状態更新
	/// </summary>
	public void UpdateMask(Vector2 size)
	{
		Vector3 pos = Vector3.zero;

		// 最初に再構築する
		pos = _BottmMask.transform.localPosition;
		// The bottom strip moves to the lower edge of the area; the top strip keeps its position.
		pos.y = -size.y;
		_BottmMask.transform.localPosition = pos;
		_TopMask.size = new Vector2(size.x, _SizeY);
		// Build is called after the size is set so the new size takes effect.
		_TopMask.Build();

		_BottmMask.size = new Vector2(size.x, _SizeY);
		_BottmMask.Build();
	}

	/// <summary>
	/// コリジョンの有無
	/// </summary>
	public void CollisionEnable(bool in_enable)
	{
		// The colliders are switched without changing the mask sprites' visibility.
		_TopMask.GetComponent<Collider>().enabled = in_enable;
		_BottmMask.GetComponent<Collider>().enabled = in_enable;
	}

	/// <summary>
	/// ソーティングレイヤー変更
	/// </summary>
	public void ChangeSortingLayer(string layer_name)
	{
		_ChangeLayer.SetSortingLayer(layer_name);
	}
}
