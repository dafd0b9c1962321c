/*
 * Gives list header parts the same scale and fade handling as the items. Awake saves the original
 * scales, SetScale divides their y by the list's factor, and OnUpdateAlpha sets the alpha of every
 * listed sprite and text.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 問題項目
/// </summary>
[RequireComponent(typeof(ChangeSortingLayer))]
public class NewListColumn : MonoBehaviour
{
	// パラメータ ------------------------------------------

	[SerializeField]
	private ChangeSortingLayer _ChangeLayer = null;

	[SerializeField]
	private List<tk2dBaseSprite> _SpriteList = new List<tk2dBaseSprite>();

	[SerializeField]
	private List<TextMesh> _TextList = new List<TextMesh>();


	[SerializeField]
	private List<Transform> _ScaleList = new List<Transform>();

	private List<Vector3> scale_list = new List<Vector3>();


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
			// Starts from the scale saved in Awake, so repeated calls do not compound.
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
	/// 生成時に呼び出されます
	/// </summary>
	void Awake()
	{
		for (int i = 0; i < _ScaleList.Count; i++)
		{
			scale_list.Add(_ScaleList[i].localScale);
		}
	}
}
