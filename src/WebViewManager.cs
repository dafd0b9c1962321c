/*
 * Shows web pages inside a root object that starts hidden. OnStart records the button positions
 * and wires their clicks. WebViewSetActive stores the close callback and shows the root.
 * WebViewUrlLoad builds the WebViewObject from a prefab on first use, hooks load begin and
 * complete events to the caller's callbacks, and shows the URL. Close reverses all of this and
 * runs the close callback, and CleanCache marks the next load to clear cookies and cache first.
 */
using System;
using System.Collections;
using UnityEngine;

//============================================================
/// <summary>
/// ウェブビュー
/// </summary>
//============================================================
public class WebViewManager : BaseManager
{
	//============================================================
	/// <summary>
	/// ウェブビュートランスフォーム
	/// </summary>
	//============================================================
	[SerializeField] GameObject web_view_root_obj;
	public System.Action<string> OnLoadBeginEvent { set { on_load_begin_ = value; } }
	public System.Action<bool,string> OnLoadCompleteEvent { set { on_load_complete_ = value; } }
	public System.Action OnCloseEvent { set { on_closed_ = value; } }

	[SerializeField] tk2dUIItem _ReloadButton;
	[SerializeField] tk2dUIItem _ReturnButton;
	[SerializeField] tk2dUIItem _CloseButton;

	Action<string> on_load_begin_;
	Action<bool,string> on_load_complete_;
	Action on_closed_ = null;
	WebViewObject wvo_ = null;
	bool clean_ = false;

	/// <summary>
	/// Local positions recorded in OnStart: index 0 is reload, 1 is return, 2 is close;
	/// ReturnButtonSet reads only 0 and 1.
	/// </summary>
	Vector3[] init_button_pos = new Vector3[3];

	public void WebViewSetActive(Action on_closed)
	{
		on_closed_ = on_closed;
		web_view_root_obj.SetActive(true);
	}

	public void WebViewUrlLoad(string url)
	{
		StartCoroutine(WebViewUrlLoadCoroutine(url));
	}

	private IEnumerator WebViewUrlLoadCoroutine(string url)
	{
		if (wvo_ == null) {
			GameObject obj = (GameObject)Instantiate (Resources.Load ("Prefabs/UniWebView/WebViewObject"));
			obj.transform.parent = this.transform;
			wvo_ = obj.GetComponent<WebViewObject> ();
			wvo_.SetDrawButton (false, false, false);
			// Waits one frame after instantiating the prefab before the UniWebView is configured.
			yield return 0;
			wvo_.GetUniWebView ().SetShowSpinnerWhenLoading (false);
			wvo_.OnReceivedBackKeyCode += OnReceivedBackKeyCode;
		}

		// The flag set by CleanCache is consumed here once, so only the next load clears cookies
		// and cache.
		if (clean_) {
			clean_ = false;
			wvo_.GetUniWebView ().CleanCookie (null);
			wvo_.GetUniWebView ().CleanCache ();
		}

		// Close removes these two subscriptions, so each load is paired with one Close.
		wvo_.GetUniWebView ().OnLoadBegin+=OnLoadBeginDelegate;
		wvo_.GetUniWebView ().OnLoadComplete+=OnLoadCompleteDelegate;
		// Top inset is 7% of screen height, cast down to int; a 1920 pixel screen gives 134.
		wvo_.GetUniWebView().insets = new UniWebViewEdgeInsets((int)(UniWebViewHelper.screenHeight * 0.07f),0,0,0);
		wvo_.Show(url);
	}
	private void OnLoadBeginDelegate(UniWebView webView,string loadingUrl)
	{
		if (on_load_begin_ != null) {
			on_load_begin_ (loadingUrl);
		}
	}
	private void OnLoadCompleteDelegate(UniWebView webView,bool success,string errorMessage)
	{
		if (on_load_complete_ != null) {
			on_load_complete_ (success, errorMessage);
		}
	}

	public void ReturnButtonSet(bool active) {
		if (active) {
			_ReturnButton.gameObject.SetActive(true);
			// With return shown, reload keeps its own spot; with return hidden, reload moves into
			// return's recorded spot.
			_ReloadButton.transform.localPosition = init_button_pos[0];
		}
		else {
			_ReturnButton.gameObject.SetActive(false);
			_ReloadButton.transform.localPosition = init_button_pos[1];
		}
	}

	private void OnReload() {
		wvo_.GetUniWebView ().Reload ();
	}
	private void OnReturn() {
		wvo_.GetUniWebView ().GoBack ();
	}
	private void OnClose() {
		Close ();
	}
	/// <summary>
	/// Needs wvo_ from an earlier load; nulling it makes the next load build a fresh view.
	/// </summary>
	public void Close() {
		wvo_.GetUniWebView ().OnLoadBegin-=OnLoadBeginDelegate;
		wvo_.GetUniWebView ().OnLoadComplete-=OnLoadCompleteDelegate;
		wvo_.GetUniWebView ().Stop ();
		wvo_.Hide ();
		Destroy (wvo_.gameObject);
		wvo_ = null;

		web_view_root_obj.SetActive(false);
		if (on_closed_ != null) {
			on_closed_ ();
		}
	}
	private void OnReceivedBackKeyCode() {
		// Unsubscribes first because Close destroys the object that raises this event.
		wvo_.OnReceivedBackKeyCode -= OnReceivedBackKeyCode;
		Close ();
	}
	public void CleanCache()
	{
		clean_ = true;
	}

	public override void OnStart() {
		init_button_pos [0] = _ReloadButton.transform.localPosition;
		init_button_pos [1] = _ReturnButton.transform.localPosition;
		init_button_pos [2] = _CloseButton.transform.localPosition;

		_ReloadButton.OnClick += OnReload;
		_ReturnButton.OnClick += OnReturn;
		_CloseButton.OnClick += OnClose;

		web_view_root_obj.SetActive(false);
	}
}
