using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// セキュリティ詳細設定を管理するクラス
/// </summary>
public class SecurityDetailSetting : MonoBehaviour
{
	/// <summary>
	/// 全体設定
	/// </summary>
	[SerializeField]
	private SecurityDetailTotalSetting _TotalSetting;

	/// <summary>
	/// 個別設定
	/// </summary>
	[SerializeField]
	private SecurityDetailOneSetting _OneSetting;

	/// <summary>
	/// 基地足止め地点詳細設定
	/// </summary>
	[SerializeField]
	private SecurityAreaSetting _AreaSetting;

	/// <summary>
	/// スクロールビュー
	/// </summary>
	[SerializeField]
	private tk2dUIScrollableArea _ScrollArea;

	/// <summary>
	/// 説明テキスト
	/// </summary>
	[SerializeField]
	private LocalizeTextMesh _NoticeText;

	/// <summary>
	/// 使用外部コスト
	/// </summary>
	[SerializeField]
	private TextMesh _Cost;

	/// <summary>
	/// タッチできる透明ボタン
	/// </summary>
	[SerializeField]
	private MbSecurityTouchWindow _TouchWindow;

	/// <summary>
	/// セキュリティ設定共通情報
	/// </summary>
	[SerializeField]
	private SecurityWindowCommonInfo _CommonInfo;

	/// <summary>
	/// アニメーションの制御
	/// </summary>
	[SerializeField]
	private ExListAnimation _AnimManager;

	/// <summary>
	/// ビューに表示するスプライト
	/// </summary>
	[SerializeField]
	private List<tk2dBaseSprite> _SpriteList = new List<tk2dBaseSprite>();

	/// <summary>
	/// ビューに表示するテキスト
	/// </summary>
	[SerializeField]
	private List<TextMesh> _TextList = new List<TextMesh>();

	/// <summary>
	/// セキュリティのパラメーター
	/// </summary>
	private MbSecurityParam sec_param_;

	/// <summary>
	/// 現在動かしているボタン
	/// </summary>
	private SecuritySetButtonBase current_;

	/// <summary>
	/// 基地ID
	/// </summary>
	private TPP.MB.BaseId base_id_;

	/// <summary>
	/// クラスター
	/// </summary>
	private TPP.MB.ClusterCategory cluster_;

	/// <summary>
	/// 選択しているプラント
	/// </summary>
	private int index_;

	/// <summary>
	/// 掛け合わせによる色の演出を制御するクラス
	/// </summary>
	private EmphasisPanelManager panel_manager_;

	/// <summary>
	/// 閉じるときの反応
	/// </summary>
	private Action<bool> close_event_;

	/// <summary>
	/// 選択肢をキャンセルしたかどうか(変更を反映して良いかどうか)
	/// </summary>
	private bool is_cancel_;

	/// <summary>
	/// 初期化する
	/// </summary>
	/// <param name="index">選択しているプラント番号</param>
	/// <param name="is_total">全体設定かどうか</param>
	/// <param name="sec_param">セキュリティのパラメーター</param>
	/// <param name="cluster">クラスター</param>
	/// <param name="panel_manager">掛け合わせによる色の演出を制御するクラス</param>
	public void Init(int index, bool is_total, MbSecurityParam sec_param, TPP.MB.ClusterCategory cluster, EmphasisPanelManager panel_manager)
	{
		// The same param object is kept and later has area_ written into it, so the caller sees
		// that change.
		index_ = index;
		sec_param_ = sec_param;
		panel_manager_ = panel_manager;

		_TotalSetting.Init(sec_param_, cluster);
		// When is_total is false the base-wide buttons are greyed out and cannot be touched.
		_TotalSetting.SetOn(is_total);
		_OneSetting.Init(sec_param_, cluster);
		// Scroll and notice text are reset so each plant starts at the top with no leftover hint.
		_ScrollArea.Value = 0.0f;
		_NoticeText.SetText(string.Empty);
	}

	/// <summary>
	/// 開く
	/// </summary>
	/// <param name="base_id">基地ID</param>
	/// <param name="cluster">クラスター</param>
	/// <param name="close_event">閉じるときの反応</param>
	public void Open(TPP.MB.BaseId base_id, TPP.MB.ClusterCategory cluster, Action<bool> close_event)
	{
		// A plain close reports false, while leaving for the area window reports true.
		is_cancel_ = false;
		close_event_ = close_event;
		gameObject.SetActive(true);
		base_id_ = base_id;
		cluster_ = cluster;
		_CommonInfo.Set(base_id_, cluster_);

		int value = 0;

		// base_id is taken as 1-based here, so the table lookup subtracts one.
		var cluster_param = TPP.MB.Unity.SecurityParam.Get((byte)base_id - 1).cluster_param[(byte)cluster];
		// The cost is summed over every plant in the cluster, not just the selected one, using the
		// stored values, so unsaved edits are not counted.
		for (int i = 0; i < cluster_param.sec_param.Count; ++i)
		{
			MbSecurityParam sec_param = new MbSecurityParam();
			sec_param.antitheft_ = cluster_param.sec_param[i].antitheft;
			sec_param.camera_ = cluster_param.sec_param[i].camera;
			sec_param.decoy_ = cluster_param.sec_param[i].decoy;
			sec_param.ir_sensor_ = cluster_param.sec_param[i].ir_sensor;
			sec_param.mine_ = cluster_param.sec_param[i].mine;
			sec_param.soldier_ = cluster_param.sec_param[i].soldier;
			sec_param.uav_ = cluster_param.sec_param[i].uav;

			value += TPP.MB.BaseFobController.CalcSecurityCost(cluster_param.sec_param[i].soldier_equip_grade, cluster_param.sec_param[i].is_no_kill_mode, sec_param);
		}

		_Cost.text = value.ToString();
		_AnimManager.Setup(null);
		_AnimManager.Open(OnCompleteOpenFade, OnCompleteOpen);
	}

	/// <summary>
	/// 閉じる
	/// </summary>
	public void Close()
	{
		_TotalSetting.TouchEnable(false);
		_OneSetting.TouchEnable(false);
		// TouchEnable(false) repeats the two calls above and also disables the background tap
		// window.
		TouchEnable(false);
		_AnimManager.Close(OnCompleteCloseFade, OnCompleteClose);
	}

	/// <summary>
	/// ボタンのタッチを可能にするかどうか
	/// </summary>
	/// <param name="is_enable">trueならタッチ可</param>
	public void TouchEnable(bool is_enable)
	{
		_TouchWindow.SetEnable(is_enable);
		_TotalSetting.TouchEnable(is_enable);
		_OneSetting.TouchEnable(is_enable);
	}

	/// <summary>
	/// 変更部分を更新する
	/// </summary>
	/// <param name="sec_param">セキュリティのパラメーター</param>
	public void SetParam(MbSecurityParam sec_param)
	{
		_TotalSetting.SetParam(sec_param);
		_OneSetting.SetParam(sec_param);
	}

	/// <summary>
	/// ボタンが選択された時の反応
	/// </summary>
	/// <param name="button">今選ばれたボタン</param>
	private void OnSelect(SecuritySetButtonBase button)
	{
		if (current_ != null)
		{
			// Returns the previous button to its idle state so only one button shows arrows at a
			// time.
			current_.SetClear();
		}

		current_ = button;

		string notice = current_.NoticeKey;
		if (string.IsNullOrEmpty(notice))
		{
			_NoticeText.SetText(string.Empty);
		}
		else
		{
			// Setting Key localises the hint; an empty key blanks the text instead.
			_NoticeText.Key = notice;
		}

		// The area button swaps this window for the area window rather than editing in place.
		if (current_ as SecurityAreaSetButton != null)
		{
			is_cancel_ = true;
			Close();
			// The callback and data have to be in place before the area window opens, since Open
			// reads count_ and buttons read the usage table.
			_AreaSetting.OnClose = OnCloseArea;
			_AreaSetting.SetData(sec_param_.area_, sec_param_.area_count_);
			_AreaSetting.Open(index_, panel_manager_);
		}
	}

	/// <summary>
	/// どっかタッチした時に反応
	/// </summary>
	private void OnTapScreen()
	{
		Common.Instance().GetManager<SoundEffectService>().Play(SoundEffect.ENTER);
		Close();
	}

	/// <summary>
	/// 足止め地点で設定したデータを渡す
	/// </summary>
	/// <param name="area_data">足止め地点で設定したデータ</param>
	private void OnCloseArea(int[] area_data)
	{
		// The area result goes straight into the shared param; OnOneSetting.Init then redraws the
		// summary.
		sec_param_.area_ = area_data;

		_OneSetting.Init(sec_param_, cluster_);
		// Reopening resets is_cancel_ to false and recomputes the cost display.
		Open(base_id_, cluster_, close_event_);
	}

	#region アニメーション関連

	/// <summary>
	/// 開く処理が終わった時
	/// </summary>
	private void OnCompleteOpen()
	{
		TouchEnable(true);
	}

	/// <summary>
	/// 閉める処理が終わった時
	/// </summary>
	private void OnCompleteClose()
	{
		gameObject.SetActive(false);
		if (close_event_ != null)
		{
			// The flag goes out even when the close came from the area hand-off, so the caller can
			// tell the two apart.
			close_event_(is_cancel_);
		}
	}

	/// <summary>
	/// 透過値を更新する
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

		_TotalSetting.OnUpdateAlpha(a);
		_OneSetting.OnUpdateAlpha(a);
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
		// Starts fully transparent so the first open fades in from nothing.
		OnUpdateAlpha(0.0f);
	}

	/// <summary>
	/// 有効時
	/// </summary>
	private void OnEnable()
	{
		_TouchWindow.OnTapScreen = OnTapScreen;
		_TotalSetting.OnSelectTotal = OnSelect;
		_OneSetting.OnSelectOne = OnSelect;
	}

	/// <summary>
	/// 無効時
	/// </summary>
	private void OnDisable()
	{
		_TouchWindow.OnTapScreen = null;
		_TotalSetting.OnSelectTotal = null;
		_OneSetting.OnSelectOne = null;
	}

	#endregion
}
