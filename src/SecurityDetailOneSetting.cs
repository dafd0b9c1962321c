/*
 * Groups the seven count buttons and the stop-point button of one settings page. Init pushes each
 * maximum and current value from an MbSecurityParam into its button. SetParam writes only the
 * seven counts back into the given object. Touch, alpha and selection are fanned out to every
 * button, and each selection is forwarded unchanged through OnSelectOne.
 */
using UnityEngine;
using System;

/// <summary>
/// セキュリティ詳細設定のボタンを管理するクラス
/// </summary>
public class SecurityDetailOneSetting : MonoBehaviour
{
	/// <summary>
	/// ボタンがタッチされたときの反応
	/// </summary>
	public Action<SecuritySetButtonBase> OnSelectOne;

	/// <summary>
	/// 警備兵数
	/// </summary>
	[SerializeField]
	private SecurityCountSetButton _Staff;
	/// <summary>
	/// IRセンサー数
	/// </summary>
	[SerializeField]
	private SecurityCountSetButton _IrSensor;
	/// <summary>
	/// 盗難警備数
	/// </summary>
	[SerializeField]
	private SecurityCountSetButton _StolenAlarm;
	/// <summary>
	/// カメラ数
	/// </summary>
	[SerializeField]
	private SecurityCountSetButton _Camera;
	/// <summary>
	/// デコイ数
	/// </summary>
	[SerializeField]
	private SecurityCountSetButton _Decoy;
	/// <summary>
	/// 地雷数
	/// </summary>
	[SerializeField]
	private SecurityCountSetButton _Mine;
	/// <summary>
	/// UAV数
	/// </summary>
	[SerializeField]
	private SecurityCountSetButton _UAV;
	/// <summary>
	/// 足止め地点
	/// </summary>
	[SerializeField]
	private SecurityAreaSetButton _Area;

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
	/// ボタンを初期化する
	/// </summary>
	/// <param name="param">現状の値</param>
	/// <param name="category">クラスター</param>
	public void Init(MbSecurityParam param, TPP.MB.ClusterCategory category)
	{
		// 最大数を設定しtextに反映させるために、indexから再度代入させる
		_Staff.SetMax(param.soldier_max_); _Staff.index = param.soldier_; _Staff.SetClear();
		// The order matters because the index setter calls SetText, which reads max_index_. With
		// max 3 and value 2, SetMax stores 4 and the text becomes "2/3".
		_IrSensor.SetMax(param.ir_sensor_max_); _IrSensor.index = param.ir_sensor_; _IrSensor.SetClear();
		_StolenAlarm.SetMax(param.antitheft_max_); _StolenAlarm.index = param.antitheft_; _StolenAlarm.SetClear();
		_Camera.SetMax(param.camera_max_); _Camera.index = param.camera_; _Camera.SetClear();
		_Decoy.SetMax(param.decoy_max_); _Decoy.index = param.decoy_; _Decoy.SetClear();
		_Mine.SetMax(param.mine_max_); _Mine.index = param.mine_; _Mine.SetClear();
		_UAV.SetMax(param.uav_max_); _UAV.index = param.uav_; _UAV.SetClear();
		// SetClear re-enables touch, subject to the button's own lit state, and hides the down
		// state and the arrows.
		_Area.SetText(param.area_); _Area.SetClear();
	}

	/// <summary>
	/// 変更部分をセット
	/// </summary>
	/// <param name="param">現状の値</param>
	public void SetParam(MbSecurityParam param)
	{
		// SetParam changes the passed object in place, and the stop-point data is not written
		// here.
		param.soldier_ = _Staff.index;
		param.ir_sensor_ = _IrSensor.index;
		param.antitheft_ = _StolenAlarm.index;
		param.camera_ = _Camera.index;
		param.decoy_ = _Decoy.index;
		param.mine_ = _Mine.index;
		param.uav_ = _UAV.index;
	}

	/// <summary>
	/// ボタンのタッチを可能にするかどうか
	/// </summary>
	/// <param name="is_enable">trueならタッチ可</param>
	public void TouchEnable(bool is_enable)
	{
		// Each button ANDs this flag with its own lit state, so a greyed button stays untouchable
		// even when true is passed.
		_Staff.TouchEnable(is_enable);
		_IrSensor.TouchEnable(is_enable);
		_StolenAlarm.TouchEnable(is_enable);
		_Camera.TouchEnable(is_enable);
		_Decoy.TouchEnable(is_enable);
		_Mine.TouchEnable(is_enable);
		_UAV.TouchEnable(is_enable);
		_Area.TouchEnable(is_enable);
	}

	/// <summary>
	/// 透過値を更新する
	/// </summary>
	/// <param name="a">透過値</param>
	public void OnUpdateAlpha(float a)
	{
		Color color;

		// Only the alpha channel changes, and each element keeps its own RGB.
		for (int i = 0; i < _SpriteList.Length; ++i)
		{
			color = _SpriteList[i].color;
			color.a = a;
			_SpriteList[i].color = color;
		}

		for (int i = 0; i < _TextList.Length; ++i)
		{
			color = _TextList[i].color;
			color.a = a;
			_TextList[i].color = color;
		}
	}

	#region NGUI

	/// <summary>
	/// ボタンが選択されたときの反応
	/// </summary>
	/// <param name="button">今選択されたボタン</param>
	private void OnSelect(SecuritySetButtonBase button)
	{
		// Selections are dropped while no listener is assigned.
		if (OnSelectOne != null)
		{
			OnSelectOne(button);
		}
	}

	/// <summary>
	/// 有効時
	/// </summary>
	private void OnEnable()
	{
		// Handlers are attached on enable and cleared in OnDisable, so an inactive page forwards
		// no selections.
		_Staff.OnSelect = OnSelect;
		_IrSensor.OnSelect = OnSelect;
		_StolenAlarm.OnSelect = OnSelect;
		_Camera.OnSelect = OnSelect;
		_Decoy.OnSelect = OnSelect;
		_Mine.OnSelect = OnSelect;
		_UAV.OnSelect = OnSelect;
		_Area.OnSelect = OnSelect;
	}

	/// <summary>
	/// 無効時
	/// </summary>
	private void OnDisable()
	{
		_Staff.OnSelect = null;
		_IrSensor.OnSelect = null;
		_StolenAlarm.OnSelect = null;
		_Camera.OnSelect = null;
		_Decoy.OnSelect = null;
		_Mine.OnSelect = null;
		_UAV.OnSelect = null;
		_Area.OnSelect = null;
	}

	#endregion
}
