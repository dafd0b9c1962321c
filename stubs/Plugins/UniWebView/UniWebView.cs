// Stand-in for the UniWebView web-view plugin: loads nothing over the network; it logs and keeps the URL, and raises the load events a page would, on Load and on the host's Navigate (a tap on a link).
using System;
using System.Collections.Generic;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
	public event Action<UniWebView, string> OnLoadBegin;
	public event Action<UniWebView, bool, string> OnLoadComplete;
	public event Func<UniWebView, bool> OnWebViewShouldClose;
	public event Action<UniWebView, int> OnReceivedKeyCode;

	public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);

	private readonly List<string> history_ = new List<string>();
	private string pending_url_;
	private bool loading_;
	private bool shown_;

	// The page on show, for the host.
	public string currentUrl { get; private set; }

	public bool IsShown { get { return shown_; } }

	// The page loads on the next frame, as a real load finishes after the call.
	public void Load(string url)
	{
		Debug.Log("UniWebView: load " + url);
		pending_url_ = url;
	}

	public void Show()
	{
		shown_ = true;
	}

	public void Hide()
	{
		shown_ = false;
	}

	public void Reload()
	{
		if (currentUrl != null) {
			Load(currentUrl);
		}
	}

	public void GoBack()
	{
		if (history_.Count > 0) {
			string url = history_[history_.Count - 1];
			history_.RemoveAt(history_.Count - 1);
			Open(url, false);
		}
	}

	public void Stop()
	{
		pending_url_ = null;
		loading_ = false;
	}

	public void CleanCache()
	{
	}

	public void CleanCookie(string key)
	{
	}

	public void SetShowSpinnerWhenLoading(bool show)
	{
	}

	// The host's hook for "web URL": the shown page follows a link to url. False if no page is shown.
	public bool Navigate(string url)
	{
		if (!shown_) {
			return false;
		}
		Debug.Log("UniWebView: navigate " + url);
		Open(url, true);
		return true;
	}

	// The host's hook for a device key (4 is Android's back key).
	public void ReceiveKeyCode(int key_code)
	{
		if (OnReceivedKeyCode != null) {
			OnReceivedKeyCode(this, key_code);
		}
	}

	// The host's hook for the view's own close request; the view hides when the handlers agree.
	public bool RequestClose()
	{
		bool close = OnWebViewShouldClose == null || OnWebViewShouldClose(this);
		if (close) {
			Hide();
		}
		return close;
	}

	void Update()
	{
		if (pending_url_ != null) {
			string url = pending_url_;
			pending_url_ = null;
			Open(url, currentUrl != null && url != currentUrl);
		}
	}

	private void Open(string url, bool keep_history)
	{
		if (keep_history && currentUrl != null) {
			history_.Add(currentUrl);
		}
		loading_ = true;
		if (OnLoadBegin != null) {
			OnLoadBegin(this, url);
		}
		if (!loading_) {
			return;
		}
		loading_ = false;
		currentUrl = url;
		if (OnLoadComplete != null) {
			OnLoadComplete(this, true, null);
		}
	}
}

public static class UniWebViewHelper
{
	public static int screenHeight { get { return Screen.height; } }
}
