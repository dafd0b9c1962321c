/*
 * Opens and closes a fold-out UI by tweening a value between 0 and 1 and broadcasting it through
 * OnMove. A press on the open or close items toggles Spread, swaps the shown button, sets the
 * toggle index, plays a sound and starts the tween. OnActive(false) is sent when opening starts,
 * and OnActive(true) once closing has finished.
 */
using UnityEngine;
using System;
using System.Collections;

public class SkeltonUIMoveManager : MonoBehaviour{
	private const float	DELAY_TIME		= 0.05f;	// 遅延時間
    public event Action<Single> OnMove;
	public event Action<Boolean> OnActive;
	public bool Spread;
	[SerializeField] private SkeltonUIToggleManager ui_toggle_;

    // 稼働時間
	[SerializeField] private float	move_time = 0.25f;

    // オブジェクト
	[SerializeField] private GameObject close_obj;
	[SerializeField] private tk2dUIItem open;

	[SerializeField] private tk2dUIItem[] close;

    // 現在地
    private float current_value;
    
    // サウンドサービス
    private SoundEffectService seService;

	bool cancele_;
	public bool Cancele{
		get{return cancele_;}
		set{cancele_=value;}
	}
	float time;

	// UI展開
	public void SpreadUI()
	{
		// A set Cancele blocks toggling. So does a release more than 0.3 seconds after the press
		// time recorded by OnDown.
		if(cancele_){ return; }
		if(Time.time - time > 0.3f) { return; }
		
		Spread = !Spread;
        if (Spread)
        {
			ui_toggle_.ToggleIndex = 7;
            this.seService.Play(SoundEffect.OPEN);
            this.StartMove();
			this.open.gameObject.SetActive(false);
			this.close_obj.SetActive(true);
        }
        else
        {
			ui_toggle_.ToggleIndex = 0;
            this.seService.Play(SoundEffect.CLOSE);
            this.ReturnMove();
			this.open.gameObject.SetActive(true);
			this.close_obj.SetActive(false);
        }
	}

    /**
     * DownTime取得
     */
	void OnDown()
	{
		time = Time.time;
	}
	
	/**
	 * 挙動(開く)
	 */
	private void StartMove()
	{
		this.OnActive.Invoke(false);
		// The duration scales with the distance left. With move_time 0.25 and current_value 0.4,
		// opening takes 0.15 seconds.
		this.FluctuationValue(this.current_value, 1.0f, this.move_time * (1-this.current_value), DELAY_TIME, "UpdateValue", null);
	}

	/**
	 * 挙動(閉じる)
	 */
	private void ReturnMove()
	{
		this.FluctuationValue(this.current_value, 0.0f, this.move_time * this.current_value, DELAY_TIME, "UpdateValue", "OnCompReturn");
	}

	/**
	 * 情報更新
	 */
	private void UpdateValue(float val)
	{
		this.current_value = val;
		if (this.OnMove != null)
		{
			this.OnMove.Invoke (val);
		}
	}

	/**
	 * 完了
	 */
	private void OnComp()
	{

	}
	
	/**
	 * 完了(閉じる)
	 */
	private void OnCompReturn()
	{
		this.OnActive.Invoke(true);
	}

	/**
	 * 挙動補完
	 */
	private void FluctuationValue(float start, float end, float time, float delay, string on_update, string on_complete)
	{
		// Stopping any running tween first means a reversed press continues from the current value
		// instead of competing with the old tween.
		iTween.Stop(gameObject);
		var hash = new Hashtable();
		hash["name"] = "UIMove";
		hash["from"] = start;
		hash["to"] = end;
		hash["time"] = time;
		hash["delay"] = delay;
		// iTween calls the update and completion methods by name on this object, so renaming
		// UpdateValue or OnCompReturn breaks the callbacks.
		hash["onupdate"] = on_update;
		hash["onupdatetarget"] = gameObject;
		hash["easetype"] = iTween.EaseType.easeInOutQuad;
		if (!string.IsNullOrEmpty(on_complete))
		{
			hash["oncomplete"] = on_complete;
			hash["oncompletetarget"] = gameObject;
		}
		iTween.ValueTo(gameObject, hash);
	}

	
	void Start()
	{
		seService = Common.Instance().GetManager<SoundEffectService>();
		this.open.OnUp += this.SpreadUI;
		this.open.OnDown += this.OnDown;
		foreach(tk2dUIItem item in this.close)
		{
			item.OnUp += this.SpreadUI;
			item.OnDown += this.OnDown;
		}
		this.close_obj.SetActive(false);
	}
}
