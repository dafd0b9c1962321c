/*
 * Wraps a UniWebView child that Start creates, loading and showing a URL and hiding it again. Show
 * must not run before Start, since webview_ is assigned only there. Hide, or a close request from
 * the view, runs Close, which raises OnClose, clears is_show_ and cleans the cache.
 */
using UnityEngine;
using System;

public class WebViewObject : MonoBehaviour
{
	event Action OnClose;

	[SerializeField]
	bool _Close = true;

	[SerializeField]
	bool _Reload = false;

	[SerializeField]
	bool _Back = false;

	bool is_show_;
	bool resume_state_;

	GUILayoutOption[] button_option_;

	UniWebView webview_;

	public void Show(string url)
	{
		is_show_ = true;

		webview_.Load(url);
		webview_.Show();
	}

	public void Hide()
	{
		webview_.Hide();
		is_show_ = false;

		Close();
	}

	public void SetDrawButton(bool reload, bool back, bool close)
	{
		_Reload = reload;
		_Back	= back;
		_Close	= close;
	}

	void Awake()
	{
		button_option_		= new GUILayoutOption[2];
		button_option_ [0]	= GUILayout.Width(Screen.width / 8f);
		button_option_ [1]	= GUILayout.Height(Screen.height / 8f);
	}

	void Start()
	{
		GameObject go = new GameObject("UniWebViewObject");
		go.transform.parent = transform;
        webview_ = go.AddComponent<UniWebView>();
		// OnWebViewShouldClose answers true and closes only for this object's own view.
		webview_.OnWebViewShouldClose += OnWebViewShouldClose;
		webview_.OnReceivedKeyCode += ReceivedKeyCode;
	}

	void Update()
	{
		UpdateWebView();
	}

	void Reload()
	{
		webview_.Reload();
	}

	void Back()
	{
		webview_.GoBack();
	}

	void UpdateWebView()
	{
	}

	int GetDrawButtonCount()
	{
		int count = 0;
		if (_Reload) {
			++count;
		}
		if (_Back) {
			++count;
		}
		if (_Close) {
			++count;
		}
		return count;
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus) {
			// Saving the state before hiding means a pause while hidden does not bring the view
			// back on resume.
			resume_state_ = is_show_;
			webview_.Hide();
		} else {
			if (resume_state_) {
				webview_.Show();
			}
		}
	}

	void Close()
	{
		if (OnClose != null) {
			OnClose();
		}
		is_show_ = false;

		webview_.CleanCache();
	}

	bool OnWebViewShouldClose(UniWebView web_view)
	{
		if (webview_ == web_view) {
			Close();
			return true;
		} else {
			return false;
		}
	}

	void ReceivedKeyCode(UniWebView webView, int keyCode)
	{
		Debug.Log("keycode : " + keyCode);
		if (keyCode == 4) {
			// The handler removes itself, so only the first key code 4 raises
			// OnReceivedBackKeyCode, and later key codes are not even logged.
			webview_.OnReceivedKeyCode -= ReceivedKeyCode;
			if (OnReceivedBackKeyCode != null) {
				OnReceivedBackKeyCode ();
			}
		}
	}

	public UniWebView GetUniWebView()
	{
		return webview_;
	}

	public event Action OnReceivedBackKeyCode;
}
