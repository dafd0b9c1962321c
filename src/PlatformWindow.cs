/*
 * Runs the platform selection window. Init checks whether the stored platform is invalid, shows
 * either the account-clear button or the Xbox link button, and selects a toggle. Choosing a toggle
 * saves the platform, refreshes the URL list and can return to the previous level. Clearing the
 * account re-runs Init. The Xbox link configures the shared web view, then loads a sign-in URL
 * from a coroutine.
 */
using UnityEngine;
using System.Collections;

public class PlatformWindow : MonoBehaviour {
	[SerializeField] tk2dUIToggleButtonGroup _PlatformToggleBtn = null;
	[SerializeField] CursorButton _LoginClearBtn = null;
	[SerializeField] CursorButton _XboxLinkBtn = null;


	public void SetActive(bool active) {
		gameObject.SetActive(active);
	}

	public void DisableCollider() {
		foreach (var item in _PlatformToggleBtn.ToggleBtns) {
			item.enabled = false;
		}
	}

	public void Init() {
		bool invalid_platform = Common.Instance().setting.IsInvalidPlatform();
		_LoginClearBtn.SetHide(invalid_platform);
		_XboxLinkBtn.SetHide(!invalid_platform);

		// The toggles accept input only while the platform is invalid. All of them are switched
		// off first, so SetPlatform leaves at most one on.
		for (int i = 0; i < _PlatformToggleBtn.ToggleBtns.Length; i++) {
			_PlatformToggleBtn.ToggleBtns[i].uiItem.enabled = invalid_platform;
			_PlatformToggleBtn.ToggleBtns[i].IsOn = false;	
		}
		SetPlatform(invalid_platform);
	}

	void SetPlatform(bool invalid_platform)
	{
		// An invalid platform selects the last toggle; with four toggles, that is index 3.
		int index = (int)(invalid_platform ?(TPPSetting.Platform)(_PlatformToggleBtn.ToggleBtns.Length - 1) : Common.Instance().setting.platform_);

		try {
			_PlatformToggleBtn.ToggleBtns[index].IsOn = true;
		} catch (System.IndexOutOfRangeException) {
			for (int i = 0; i < _PlatformToggleBtn.ToggleBtns.Length; i++) {
				_PlatformToggleBtn.ToggleBtns[i].IsOn = false;	
			}
		}
	}

	void ClearAccount() {
		Common.Instance().GetManager<WebViewManager>().CleanCache();
		Common.Instance().setting.ClearAccount(false);
		// Re-running Init refreshes the button visibility and the selection from the cleared
		// settings.
		Init();
	}

	IEnumerator LinkXbox360Webview() {
		// The language enum is appended as its decimal number.
		string signin_url = TPPAPP.Config.GetX360SignInURL() + Companion.SystemLanguageToMGGZ_LANG().ToString("D");
		WebViewManager wvm = Common.Instance().GetManager<WebViewManager>();
		wvm.WebViewUrlLoad(signin_url);

		yield return null;
	}

	void OnLoadBeginDelegate(string loadingUrl) {
		Debug.Log("LinkXbox360 OnLoadBeginDelegate. " + loadingUrl);
	}

	void OnWebViewClose() {
		Debug.Log("LinkXbox360 OnWebViewClose.");
	}

	void LinkXbox360() {
		WebViewManager wvm = Common.Instance().GetManager<WebViewManager>();
		// WebView起動
		wvm.WebViewSetActive(OnWebViewClose);
        wvm.OnLoadBeginEvent = OnLoadBeginDelegate;
		wvm.ReturnButtonSet(false);

		StartCoroutine(LinkXbox360Webview());
	}

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable limits the handlers to while the window is
	/// enabled.
	/// </summary>
	void OnEnable() {
		_PlatformToggleBtn.OnChange += OnChange;
		_LoginClearBtn.OnClickButton += ClearAccount;
		_XboxLinkBtn.OnClickButton += LinkXbox360;
	}
	
	void OnDisable() {
		_PlatformToggleBtn.OnChange -= OnChange;
		_LoginClearBtn.OnClickButton -= ClearAccount;
		_XboxLinkBtn.OnClickButton -= LinkXbox360;
	}

	void OnChange(tk2dUIToggleButtonGroup toggle) {
        var next_platform = (TPPSetting.Platform)toggle.SelectedIndex;
        Common.Instance().setting.ChangePlatform(next_platform);
		// 要求カレントURLL更新
		StartCoroutine(Common.NetworkUserData.CMD_GET_URLLIST(null));
		_LoginClearBtn.SetHide(Common.Instance().setting.IsInvalidPlatform());

		CommonUIManager c_ui_m = Common.Instance().GetManager<CommonUIManager>();
		// When the return icon is hidden, the level is left automatically after the platform
		// changes.
		if(false == c_ui_m.returnicon.activeSelf)
		{
			LoadLevelManager ll_m = Common.Instance().GetManager<LoadLevelManager>();
			ll_m.ReturnLevel();
		}
    }
}
