using UnityEngine;
using System;

/// <summary>
/// セキュリティ詳細設定の全体ボタンを管理するクラス
/// </summary>
public class SecurityDetailTotalSetting : MonoBehaviour
{
	/// <summary>
	/// ボタンがタッチされたときの反応
	/// </summary>
	public Action<SecuritySetButtonBase> OnSelectTotal;

	/// <summary>
	/// 殺害モード
	/// </summary>
	[SerializeField]
	private SecurityKillModeSetButton _AttackType;
	/// <summary>
	/// 隊員が乗っ取られる可能性があるか
	/// </summary>
	[SerializeField]
	private SecurityStaffRankSetButton _StaffRank;
	/// <summary>
	/// 警備兵武器グレード
	/// </summary>
	[SerializeField]
	private SecurityEquipGradeSetButton _Weapon;
	/// <summary>
	/// 警備兵射程のグレード
	/// </summary>
	[SerializeField]
	private SecurityEquipRangeSetButton _Range;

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
		// Index 0 is no-kill and index 1 is kill, which matches the order of KillModeText.
		_AttackType.index = param.is_no_kill_mode_ ? 0 : 1;
		_AttackType.SetClear();
		// Rank and range are enums used straight as list indices, so their numeric order has to
		// match the text tables.
		_StaffRank.index = (byte) param.soldier_rank_;
		_StaffRank.SetClear();
		_Weapon.index = param.equip_grade_;
		_Weapon.SetClear();
		_Range.index = (byte) param.equip_range_;
		_Range.SetClear();
	}

	/// <summary>
	/// 変更部分をセット
	/// </summary>
	/// <param name="param">現状の値</param>
	public void SetParam(MbSecurityParam param)
	{
		// The reverse of Init: index 0 is no-kill.
		param.is_no_kill_mode_ = _AttackType.index == 0;
		param.soldier_rank_ = (TPP.MB.StaffSectionRank) _StaffRank.index;
		param.equip_grade_  = (byte)_Weapon.index;
		param.equip_range_  = (TPP.MB.SecuritySoldierEquipRange) _Range.index;
	}

	/// <summary>
	/// ボタンのタッチを可能にするかどうか
	/// </summary>
	/// <param name="is_enable">trueならタッチ可</param>
	public void TouchEnable(bool is_enable)
	{
		_AttackType.TouchEnable(is_enable);
		_StaffRank.TouchEnable(is_enable);
		_Weapon.TouchEnable(is_enable);
		_Range.TouchEnable(is_enable);
	}

	/// <summary>
	/// 透過値を更新する
	/// </summary>
	/// <param name="a">透過値</param>
	public void OnUpdateAlpha(float a)
	{
		Color color;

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

	/// <summary>
	/// ボタンの色を明るくするかどうか
	/// </summary>
	/// <param name="is_on">明るくするならture</param>
	public void SetOn(bool is_on)
	{
		// Passing false greys out all four buttons and makes them untouchable until SetOn(true) is
		// called.
		_AttackType.SetOn(is_on);
		_StaffRank.SetOn(is_on);
		_Weapon.SetOn(is_on);
		_Range.SetOn(is_on);
	}

	#region NGUI

	/// <summary>
	/// ボタンが選択されたときの反応
	/// </summary>
	/// <param name="button">今選択されたボタン</param>
	private void OnSelect(SecuritySetButtonBase button)
	{
		if (OnSelectTotal != null)
		{
			OnSelectTotal(button);
		}
	}

	/// <summary>
	/// 有効時
	/// </summary>
	private void OnEnable()
	{
		_AttackType.OnSelect = OnSelect;
		_StaffRank.OnSelect = OnSelect;
		_Weapon.OnSelect = OnSelect;
		_Range.OnSelect = OnSelect;
	}

	/// <summary>
	/// 無効時
	/// </summary>
	private void OnDisable()
	{
		_AttackType.OnSelect = null;
		_StaffRank.OnSelect = null;
		_Weapon.OnSelect = null;
		_Range.OnSelect = null;
	}

	#endregion
}
