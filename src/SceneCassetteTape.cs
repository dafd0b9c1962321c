/*
 * Cassette tape scene: Start hides the UI root and, one frame later, chains login, player
 * selection and cassette download, with each result callback starting the next request. On
 * success, Setup parses the bundled track and tape JSON, keeping only unlocked entries, and wires
 * the list, tag and player events; any failure opens an error dialog that returns to the previous
 * level. A chosen track loads only after the track list finishes closing: its asset bundle is
 * downloaded and the clip and optional text go to the player.
 */
using UnityEngine;
using MiniJSON;
using System;
using System.Collections;
using System.Collections.Generic;

public class SceneCassetteTape : SceneBase
{
	const string serverPath = "http://tape-app.example/tape_data/JSON/";
	
	[SerializeField] GameObject _Root;
	[SerializeField] CassetteTapePlayer _CassettePlayer;
	
	[SerializeField] tk2dUIToggleButtonGroup _TapeTag;
	[SerializeField] CassetteTapeClassInfo _ClassInfo;
	[SerializeField] TapeList _TapeList;
	[SerializeField] TrackList _TrackList;

	[SerializeField] TextAsset _TapeData;
	[SerializeField] TextAsset _TrackData;

	List<CassetteTapeData> info_tape_list_ = new List<CassetteTapeData>();
	List<CassetteTapeData> music_tape_list_ = new List<CassetteTapeData>();
	/// <summary>
	/// Holds every unlocked track from the JSON. current_track_list_ holds only the selected tape's
	/// tracks, with a play-all entry at index 0 when there are several.
	/// </summary>
	List<TrackData> track_list_ = new List<TrackData>();
	List<TrackData> current_track_list_ = new List<TrackData>();
	CassetteTapeData current_tape_ = new CassetteTapeData();
	CassetteTapeType tape_type_ = CassetteTapeType.kMax;
	TrackData current_track_ = new TrackData();
	bool is_loading_ = false;
	/// <summary>
	/// This is the asset name inside the bundle. It lacks the language suffix that LoadTape adds to
	/// the bundle name.
	/// </summary>
	string file_name_;
	/// <summary>
	/// 0 for Japan and 1 otherwise. It picks the _JPN or _ENG bundle and decides whether the locale
	/// falls back.
	/// </summary>
	int destination_;
	string locale_ = string.Empty;
	int track_index_;
	bool is_all_;
	bool is_select_ = false;
	
	protected override void Start()
	{
		base.Start();
		_Root.SetActive(false);
		StartCoroutine("Connect");
	}
	
	/// <summary>
	/// Accumulates deltaTime while progress is unchanged and resets to 0 once it moves. For
	/// example, each call with progress equal to pre_progress adds one frame's deltaTime to timer.
	/// </summary>
	float CountTime(float timer, float progress, float pre_progress)
	{
		if (pre_progress == progress) {
			timer += Time.deltaTime;
		} else {
			timer = 0;
		}
		return timer;
	}
	
	IEnumerator Connect()
	{
		yield return null;
		
		Login();
	}
	
	void OnEndNetwork(bool result)
	{
		// This runs for both outcomes, so the indicator and the input pause are released before
		// either Setup or the error dialog.
		Common.Instance().GetManager<IndicatorManager>().IndicatorActive(false);
		Common.Instance().GetManager<CommonUIManager>().InputPauseService.InputPause(false, InputPauseService.GesturePause.All);

		if (result) {
			Setup();
		} else {
			DialogManager dialog = Common.Instance().GetManager<DialogManager>();
			dialog.action_agree = CloseErrorWindow;
			dialog.OpenErrorCode(mgappErrorCode.RESULT_E_MBPLAYDATA_NO_PLAYDATA);
		}
	}

	void Login()
	{
		StartCoroutine(Common.NetworkUserData.CMD_REQAUTH_HTTPS_APR(CMD_REQAUTH_HTTPS_APR_RESULT));//ログイン;
	}

	void CMD_REQAUTH_HTTPS_APR_RESULT(bool b)
	{
		if (b) {
			StartCoroutine(Common.NetworkUserData.CMD_SET_CURRENTPLAYER(CMD_SET_CURRENTPLAYER_RESULT));//プレイヤ情報
		} else {
			OnEndNetwork(false);
		}
	}

	void CMD_SET_CURRENTPLAYER_RESULT(bool b)
	{
		if (b) {
			StartCoroutine(Common.NetworkUserData.CMD_GET_CASSETTE(CMD_GET_CASSETTE_RESULT, null));
		} else {
			OnEndNetwork(false);
		}
	}
	
	void CMD_GET_CASSETTE_RESULT(bool b)
	{
		OnEndNetwork(b);
	}
	
	void LoadTape(TrackData track_data, CassetteTapeType type)
	{
		// Input stays paused until LoadData finishes playing; if the bundle comes back null, the
		// pause and the loading flag are both cleared.
		Common.Instance().GetManager<CommonUIManager>().InputPauseService.InputPause(true, InputPauseService.GesturePause.All);
		current_track_ = track_data;
		tape_type_ = type;
		is_loading_ = true;
		string audio_file_name = track_data.data_name;
		file_name_ = audio_file_name;

		// Only non-music tapes have per-language bundles. For example, data_name "t01" on an info
		// tape with destination_ 1 downloads bundle "t01_ENG", while the asset inside is still
		// loaded as "t01".
		if (CassetteTapeType.kMusic != type) {
           audio_file_name += destination_ == 0 ? "_JPN" : "_ENG";
        }

		CommonAssetBundleLoadManager load_manager = Common.Instance().GetManager<CommonAssetBundleLoadManager>();
		load_manager.CassetteTapeAssetBundleDownLoad(audio_file_name, LoadEnd);
	}

	void LoadEnd(AssetBundle asset_bundle)
	{
		if (null == asset_bundle) {
			Common.Instance().GetManager<CommonUIManager>().InputPauseService.InputPause(false, InputPauseService.GesturePause.All);
			is_loading_ = false;
			return;
		}
		StartCoroutine(LoadData(asset_bundle));
	}

	IEnumerator LoadData(AssetBundle asset_bundle)
	{
		AssetBundleRequest request = asset_bundle.LoadAsync(file_name_, typeof(AudioClip));
		yield return request;
		AudioClip clip = request.asset as AudioClip;
		
		string json = string.Empty;
		// Info tapes also carry a text asset named data_name plus "." plus locale, e.g. "t01.en".
		// Its text goes to the player as json; music tapes pass an empty string.
		if (CassetteTapeType.kInfo == tape_type_) {
			string text_file_name = current_track_.data_name + "." + locale_;
			request = asset_bundle.LoadAsync(text_file_name, typeof(TextAsset));
			yield return request;
			TextAsset text = request.asset as TextAsset;
			json = text.text;
		}

		// The bundle is unloaded once both assets have been taken out, before playback starts.
		AssetBundleListManager.UnLoadEx(asset_bundle);		

		_CassettePlayer.SetData(current_tape_.tape_name, current_track_.track_name, clip, json, current_tape_.type);
		_CassettePlayer.Play();
		
		Common.Instance().GetManager<CommonUIManager>().InputPauseService.InputPause(false, InputPauseService.GesturePause.All);
		is_loading_ = false;
	}

	void OnChangeTag(tk2dUIToggleButtonGroup toggle_group)
	{
		// The selected toggle index is cast straight to the enum, so button order must match
		// CassetteTapeType order. Any other type leaves the tape list unchanged.
		CassetteTapeType type = (CassetteTapeType)toggle_group.SelectedIndex;
		_ClassInfo.SetType(type);
		
		switch (type) {
			case CassetteTapeType.kInfo:
				_TapeList.Init(info_tape_list_);
				break;
			case CassetteTapeType.kMusic:
				_TapeList.Init(music_tape_list_);
				break;
		}
	}
	
	void OnSelectTape(TapeListItem item)
	{
		current_track_list_.Clear();
		// 再灼アイテムが見つかったら切り替え
		if (null != item) {
			current_tape_ = item.TapeData;
			current_track_list_ = track_list_.FindAll((TrackData _s) => { return string.Equals(item.TapeID, _s.tape_id); });
			// Only tapes with two or more tracks get the synthetic play-all entry at index 0. Its
			// track_id is what OnCompleteCloseTrackList checks to start sequential playback.
			if (1 < current_track_list_.Count) {
				TrackData track_data = new TrackData();
				track_data.tape_id = item.TapeID;
				track_data.track_id = "cassettetape_play_all";
                track_data.track_name = "cassettetape_play_all";
                track_data.data_name = "cassettetape_play_all";
				current_track_list_.Insert(0, track_data);
			}
		}
		
		// 再生リストの作成
		_TrackList.Init(current_track_list_);
	}
	
	void OnSelectTrack(TrackListItem item)
	{
		// This only flags the choice. Loading waits for OnCompleteCloseTrackList, so it starts
		// after the list has finished closing.
		is_select_ = true;
	}
	
	void StartLoadTapeAll()
	{
		// Starting at 0 means the first increment in LoadTapeAll plays index 1, which skips the
		// play-all entry.
		track_index_ = 0;
		is_all_ = true;
		_CassettePlayer.OnPlayAllEnd += LoadTapeAll;
		LoadTapeAll();
	}

	void LoadTapeAll()
	{
		// With 4 entries (play-all plus 3 tracks) the index runs 1, 2, 3 and then wraps to 0. At 0
		// it restarts at 1 if all-play and the player's Loop are both set; otherwise it stops.
		track_index_ = (track_index_ + 1) % current_track_list_.Count;
		if (0 == track_index_) {
			if (is_all_ && _CassettePlayer.Loop) {
				track_index_ = 1;
			} else {
				StopAll();
				return;
			}
		}

		_CassettePlayer.Loop = false;
		LoadTape(current_track_list_[track_index_], current_tape_.type);
	}

	void StopAll()
	{
		// StopAll is also hooked to the player's OnStopAll, so a stop from the player ends
		// sequential play and unsubscribes LoadTapeAll.
		is_all_ = false;
		_CassettePlayer.OnPlayAllEnd -= LoadTapeAll;
		track_index_ = 0;
	}

	string AdjustLocale(string locale)
	{
		// Only the Japan destination narrows locales: "fr" becomes "en" when destination_ is 0 but
		// stays "fr" when it is 1.
		if (0 == destination_ && "ja" != locale && "en" != locale) {
			locale = "en";
		}

		return locale;
	}
	
	void Setup()
	{
		_Root.SetActive(true);
		
		// 送り先の日本語、JP以外はすべて海外で
		destination_ = TPP.MB.Unity.CassetTapeFlag.IsJapan() ? 0 : 1;
		
		// 現在ロケール情報の取得
		locale_ = Common.Instance().GetManager<TextManager>().GetLocale();
		locale_ = AdjustLocale(locale_);
		
		// Tracks must be parsed first, because AnalyzeTapeData keeps only tapes that own at least
		// one unlocked track.
		AnalyzeTrackData(_TrackData.text);
		AnalyzeTapeData(_TapeData.text);
		
		current_track_list_.Add(new TrackData());
		_TrackList.Init(current_track_list_);
		_TrackList.OnSelectEvent += OnSelectTrack;
		_TrackList.OnOpenEvent += OnOpenTrackList;
		_TrackList.OnCompleteCloseEvent += OnCompleteCloseTrackList;

		_CassettePlayer.OnStopAll += StopAll;

		// カセットテープタグ切り替え
		_TapeTag.OnChange += OnChangeTag;

		// カセットテープリストの設定
		_TapeList.OnSelectEvent += OnSelectTape;
		_TapeList.OnOpenEvent += OnOpenTapeList;
		_TapeList.OnCompleteCloseEvent += OnCompleteCloseTapeList;
		if (0 == info_tape_list_.Count) {
			info_tape_list_.Add(new CassetteTapeData());
		}
		_TapeList.Init(info_tape_list_);
	}
	
	void CloseErrorWindow(bool result)
	{
		Common.Instance().GetManager<LoadLevelManager>().ReturnLevel();
	}
	
	void AnalyzeTapeData(string json_text)
	{
		var list = Json.Deserialize(json_text) as IList;
		List<string> trackList = new List<string>();
		foreach(TrackData data in track_list_) {
			trackList.Add(data.tape_id);
		}

        foreach (IDictionary info in list)
        {
			CassetteTapeData tape_data;
			tape_data = new CassetteTapeData();
			tape_data.tape_id = (string)info["TapeID"];
			tape_data.tape_name = (string)info["MessageID"];
			// MiniJSON returns integers as long, so the boxed value is unboxed to long before the
			// enum cast. Tapes whose type is neither kInfo nor kMusic are dropped.
			tape_data.type = (CassetteTapeType)(long)info["Type"];
			if(trackList.FindIndex(_s => _s == tape_data.tape_id) == -1) continue;

			switch (tape_data.type) {
				case CassetteTapeType.kInfo:
					info_tape_list_.Add(tape_data);
					break;
				case CassetteTapeType.kMusic:
					music_tape_list_.Add(tape_data);
					break;
			}
        }
    }

	void AnalyzeTrackData(string json_text)
	{
		var list = Json.Deserialize(json_text) as IList;

		foreach (IDictionary info in list)
		{
			TrackData trackData;
			trackData = new TrackData();
			trackData.tape_id = (string)info["TapeID"];
			trackData.track_id = (string)info["MessageID"];
			trackData.track_name = (string)info["MessageID"];
			trackData.data_name = (string)info["File"];
			trackData.is_all = false;
			//頭のタグが記載されてることがあるので
			//int.PatrseだとえらーがでるのでTrypaserで切り抜けれるかをチェック
			//出来ない場合は例外でなくデフォルト値を入れておく
			if(! int.TryParse((string)info["saveIndex"],out trackData.save_index))
			{
				trackData.save_index = -1;
			}
			// Tracks whose flag for save_index is not set are left out, so only unlocked tracks
			// reach the lists.
			if(!TPP.MB.Unity.CassetTapeFlag.GetTapeFlag(trackData.save_index)){
				continue;
			}
			track_list_.Add(trackData);
		}
	}
	
	void OnOpenTapeList()
	{
		// While one list is open, touches on the other list are disabled. Each is re-enabled when
		// the opened list finishes closing.
		_TrackList.TouchArea(false);
	}
	
	void OnCompleteCloseTapeList()
	{
		_TrackList.TouchArea(true);
	}
	
	void OnOpenTrackList()
	{
		_TapeList.TouchArea(false);
	}

	void OnCompleteCloseTrackList()
	{
		_TapeList.TouchArea(true);
		
		if (is_select_) {
			is_select_ = false;
			if (null == _TrackList.last_select) {
				return;
			}
			// A selection made while an earlier load is still running is dropped, so no second
			// download starts from here.
			if (is_loading_) {
				return;
			}
			
			_CassettePlayer.Stop();
			
			if ("cassettetape_play_all" == _TrackList.last_select.TrackData.track_id) {
				StartLoadTapeAll();
			} else {
				LoadTape(_TrackList.last_select.TrackData, current_tape_.type);
			}
		}
	}

	static int CompareByTapeID(CassetteTapeData a, CassetteTapeData b)
	{
		return string.Compare(a.tape_id, b.tape_id);
	}

    static int CompareByTrackID(TrackData a, TrackData b)
    {
		return string.Compare(a.track_id, b.track_id);
    }

    enum State
    {
        kInit, //初期化
        kCheckClear,  //クリア判定
        kGetPlayData, //データ取得
        kMain,            //main
        kGetTape,  //カセットテープ取得
    }
}
