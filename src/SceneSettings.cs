/*
 * Settings scene with two tabs: options (0) and platform (1). The static platform_select_ flag
 * picks the platform tab on the next Start and is cleared at once. When it is set, the tab,
 * login-clear and Xbox 360 link objects and the return icon are hidden; otherwise the platform
 * window's colliders are disabled.
 */
using UnityEngine;

public class SceneSettings : SceneBase
{
	/// <summary>
	/// Read and cleared in Init, so setting it affects only one Start.
	/// </summary>
	public static bool platform_select_ = false;
	
	[SerializeField]
	tk2dUIToggleButtonGroup _Tab;
	
	[SerializeField]
	OptionWindow _OptionWindow;
	
	[SerializeField]
	PlatformWindow _PlatformWindow;
	
	/**
	 * Start
	 */
	override protected void Start()
	{
		base.Start();
		
		Init();
	}
	
	private void Init()
	{
		_Tab.SelectedIndex = platform_select_ ? 1 : 0;
		platform_select_ = false;
		// Called once directly so the windows match the first tab before OnChange is subscribed.
		OnChangeTab(_Tab);
		
		
		_Tab.OnChange += OnChangeTab;
		_OptionWindow.Init();
		_PlatformWindow.Init();
		
		/* 「強化プラットフォーム」ボタンを押して来られた場合は
		 * 本編情報との連携を出来なくする
		 */
		if(_Tab.SelectedIndex == 1)
		{
			// Each object is looked up by name and hidden only when it is found.
			var _go_Tab = GameObject.Find("Tab");
			if(_go_Tab != null)
			{
				_go_Tab.SetActive(false);
			}

			var _goLoginClearBtn = GameObject.Find("LoginClearBtn");
			if(_goLoginClearBtn != null)
			{
				_goLoginClearBtn.SetActive(false);
			}

			var _goXbox360LinkBtn = GameObject.Find("Xbox360LinkBtn");
			if(_goXbox360LinkBtn != null)
			{
				_goXbox360LinkBtn.SetActive(false);
			}
			//	戻りボタンは消します。
			var _uiManager = Common.Instance().GetManager<CommonUIManager>();
			_uiManager.ReturnIconActive(false);
		}
		else
		{
			// プラットフォームのボタン処理を無効にする
			_PlatformWindow.DisableCollider();
		}
	}
	
	/**
	 * タブが切り替わった時
	 */
	private void OnChangeTab(tk2dUIToggleButtonGroup toggle)
	{
		if(toggle.SelectedIndex == 0)
		{
			// オプション
			_OptionWindow.SetActive(true);
			_PlatformWindow.SetActive(false);
		}
		else
		{
			// プラットフォーム同期
			_OptionWindow.SetActive(false);
			_PlatformWindow.SetActive(true);
		}
	}
}
