using UnityEngine;
using System;

/// <summary>
/// Scene class of the GPS mini-game. The location is searched through GPSService; while a fix is
/// known the search icon is on. A Send (the search icon's, or the debug menu's) waits for a fix at
/// another place: then the point is found, counted and shown, and its index handed back.
/// </summary>
public class SceneGPSMiniGame : SceneBase
{
	[SerializeField] private GPSService _GPSService;
	[SerializeField] private GPSSarchIcon _SearchIcon;
	[SerializeField] private GPSSearchCounter _SearchCounter;
	[SerializeField] private GPSConnectingAnimation _ConnectingAnimation;
	[SerializeField] private GPSDialog _Dialog;

	private int latitude_;				// 最後の位置(m)
	private int longitude_;
	private bool located_ = false;		// 位置が取れているか
	private bool sending_ = false;		// 検索中か
	private int send_index_;
	private Action<int> on_result_;

	public void Send(int index, Action<int> on_result)
	{
		if (!located_ || sending_)
			return;

		sending_ = true;
		send_index_ = index;
		on_result_ = on_result;
		_Dialog.Close();
		_SearchIcon.SetActiveButton(false);
		_ConnectingAnimation.StartIconAnimation();
	}

	private void OnUpdateGPS(int latitude, int longitude, double timestamp, bool enabled)
	{
		bool moved = (latitude != latitude_ || longitude != longitude_);
		latitude_ = latitude;
		longitude_ = longitude;
		located_ = enabled;

		// 検索中は別の場所の位置が来るまで待つ
		if (enabled && sending_ && !moved)
			return;

		_ConnectingAnimation.StopIconAnimation();
		_SearchIcon.SetActiveButton(enabled);
		if (!sending_)
			return;

		sending_ = false;
		if (!enabled)
			return;

		Debug.Log("GPSMiniGame found : " + send_index_);
		_SearchCounter.Setup(_SearchCounter.value + 1);
		_Dialog.Open();
		if (on_result_ != null)
			on_result_(send_index_);
	}

	protected override void Start()
	{
		base.Start();

		_Dialog.Close();
		_SearchIcon.SetActiveButton(false);
		_SearchCounter.Setup(0);
		_ConnectingAnimation.StartIconAnimation();
		_GPSService.StartGPS(OnUpdateGPS);
	}

	private void OnDestroy()
	{
		_GPSService.StopGPS();
	}
}
