/*
 * Plays one cassette tape clip on the attached AudioSource and drives its UI: play, stop, pause
 * and loop buttons, hold-to-rewind and hold-to-fast-forward, an mm:ss time label, a progress gauge
 * and timed subtitles. SetData loads a clip and its subtitle JSON. Update then acts on state_:
 * while playing it detects the end of the clip and pushes the current time through OnPlayingEvent,
 * which Start wires to the time display and to Subtitles.UpdateSubtitles. Rewind and fast-forward
 * pause playback, move audio_.time each frame, and resume on release only if the tape had been
 * playing.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public class CassetteTapePlayer : MonoBehaviour
{
    public enum CassetteTapeState
    {
        kPlay,      //再生中
        kStop,      //停止中
        kPause,     //一時停止中
        kRewind,    //巻き戻し中
        kFastFoward,//早送り中
    };

    [SerializeField]
    Subtitles _Subtitles;
    [SerializeField]
    LocalizeTextMesh _TapeName;
    [SerializeField]
    LocalizeTextMesh _TrackName;
    [SerializeField]
    TextMesh _PlayTime;
    [SerializeField]
    tk2dUIProgressBar _PlayTimeGauge;
    [SerializeField]
    tk2dUIItem _PlayButton;
    [SerializeField]
    tk2dUIItem _StopButton;
    [SerializeField]
    tk2dUIItem _PauseButton;
    [SerializeField]
    tk2dUIItem _RewindButton;
    [SerializeField]
    tk2dUIItem _FastForwordButton;
    [SerializeField]
    tk2dUIToggleButton _LoopButton;

    /// <summary>
    /// Seconds moved per frame while rewinding or fast-forwarding, before the speed multiplier from
    /// GetOffsetSpeed.
    /// </summary>
    [Range(0.01f, 1f)]
    [SerializeField]
    float _StepTime = 0.1f;

    string play_time_string_ = string.Empty;

    AudioSource audio_;
    CassetteTapeState state_ = CassetteTapeState.kStop;
    /// <summary>
    /// Set when a rewind or fast-forward hold starts, to whether the clip was playing, so
    /// EndChangeSpeed knows whether to resume.
    /// </summary>
    bool restart_play_;
    /// <summary>
    /// Seconds the current rewind or fast-forward button has been held; GetOffsetSpeed uses it to
    /// switch to the faster step.
    /// </summary>
    float timer_;
    /// <summary>
    /// Clip length in whole seconds, from SetData; it caps seeking and divides the gauge value.
    /// </summary>
    float play_time_;

    CassetteTapeType type_ = CassetteTapeType.kMax;
	/// <summary>
	/// Transforms of the control buttons; a touch whose raycast hits one of these does not count as
	/// a tap to pause.
	/// </summary>
	List<Transform> col_list_ = new List<Transform>();
	

    public event System.Action<float> OnPlayingEvent;   //再生コールバック
    public event System.Action OnPlayAllEnd;            //全曲再生終了コールバック
    public event System.Action OnStopAll;               //停止コールバック

    void Start()
    {
        camera_ = Camera.main;

		// Registers the buttons that OnMouse1 must ignore, so pressing a control never also pauses
		// the tape.
		col_list_.Add(_PlayButton.transform);
		col_list_.Add(_StopButton.transform);
		col_list_.Add(_PauseButton.transform);
		col_list_.Add(_RewindButton.transform);
		col_list_.Add(_FastForwordButton.transform);
		col_list_.Add(_LoopButton.transform);

        OnPlayingEvent  += UpdatePlayTime;
        OnPlayingEvent  += _Subtitles.UpdateSubtitles;

        _PlayButton.OnClick     += Play;
        _StopButton.OnClick     += Stop;
        // The stop button both stops playback and raises OnStopAll to listeners.
        _StopButton.OnClick		+= StopAll;
        _PauseButton.OnClick    += Pause;

        // Rewind and fast-forward follow the button hold: pressing starts the speed change,
        // releasing ends it.
        _RewindButton.OnDown    += StartRewind;
        _RewindButton.OnRelease += EndChangeSpeed;

        _FastForwordButton.OnDown       += StartFastFoward;
        _FastForwordButton.OnRelease    += EndChangeSpeed;

		audio_ = GetComponent<AudioSource>();

		IT_Gesture.onTouchE += OnTouch;
    }

    void OnDestroy()
    {
        OnPlayingEvent  -= UpdatePlayTime;
        OnPlayingEvent -= _Subtitles.UpdateSubtitles;

        _PlayButton.OnClick     -= Play;
        _StopButton.OnClick     -= Stop;
        _StopButton.OnClick     -= StopAll;
        _PauseButton.OnClick    -= Pause;

        _RewindButton.OnDown    -= StartRewind;
        _RewindButton.OnRelease -= EndChangeSpeed;

        _FastForwordButton.OnDown       -= StartFastFoward;
        _FastForwordButton.OnRelease    -= EndChangeSpeed;

        // Drops every outside listener of the end and stop events, not only this component's own
        // handlers.
        OnPlayAllEnd    = null;
        OnStopAll       = null;
		IT_Gesture.onTouchE -= OnTouch;
    }

    void Update()
    {
        switch (state_)
        {
        case CassetteTapeState.kPlay:
            // The clip has finished by itself. Stop rewinds it to 0; an OnPlayAllEnd listener, if
            // any, takes priority over looping, and the loop toggle replays from the start only
            // when no one listens.
            if (!audio_.isPlaying)
            {
                Stop();
                if (null != OnPlayAllEnd)
                {
                    OnPlayAllEnd();
                    return;
                }
                else if (_LoopButton.IsOn)
                {
                    Play();
                }
                else
                {
                    return;
                }
            }
            // OnPlayingEvent is called without a null check here; Start always adds the time
            // display and subtitle handlers, so it has listeners once Start has run.
            OnPlayingEvent(audio_.time);
            break;
        case CassetteTapeState.kRewind:
            Rewind();
            UpdatePlayTime(audio_.time);
            break;
        case CassetteTapeState.kFastFoward:
            FastFoward();
            UpdatePlayTime(audio_.time);
            break;
        default:
            break;
        }
    }

    public void SetData(string tape_name, string track_name, AudioClip clip, string json_string, CassetteTapeType type)
    {
        _TapeName.Key   = tape_name;
        _TrackName.Key  = track_name;

        type_           = type;
        audio_.clip     = clip;
        // Integer division, so the length is cut to whole seconds, e.g. 5,512,500 samples at
        // 44,100 Hz gives 125.
        play_time_      = clip.samples / clip.frequency;
        int minute      = (int)(play_time_ / 60);
        int second      = (int)(play_time_ % 60);
        // 125 seconds gives minute 2 and second 5, shown as "02:05".
        play_time_string_ = string.Format("{0:d2}:{1:d2}", minute, second);

        // Old subtitles are always cleared, so a tape with no JSON shows none instead of the
        // previous tape's lines.
        _Subtitles.Clear();
        if (!string.IsNullOrEmpty(json_string))
        {
            _Subtitles.SetData(json_string);
        }

        if (null != OnPlayingEvent)
        {
            // Resets the time label, gauge and subtitles to the start for the new clip.
            OnPlayingEvent(0);
        }
    }

    void OnTouch(Touch touch)
    {
        OnMouse1(touch.position);
    }

    public void Play()
    {
        // The button sound is played even when no clip is set or the clip is already playing.
        Common.Instance().GetManager<SoundEffectService>().Play(SoundEffect.TAPE_PLAY);
        if (null == audio_.clip)
        {
            return;
        }
        if (audio_.isPlaying)
        {
            return;
        }

        state_ = CassetteTapeState.kPlay;

        audio_.Play();
        // Places the subtitle index at the current playback time, so resuming mid-tape shows the
        // right line.
        _Subtitles.Play(audio_.time);
    }

    Camera camera_ = null;
    void OnMouse1(Vector2 pos)
    {
        // Only while playing, and not for music-type tapes, does a tap outside the control buttons
        // pause the tape; a ray that hits nothing also pauses.
        if (CassetteTapeState.kPlay == state_ && CassetteTapeType.kMusic != type_)
        {
            RaycastHit hit;
            Ray ray = camera_.ScreenPointToRay(pos);
            if (Physics.Raycast(ray, out hit, Mathf.Infinity))
			{
				if(-1 != col_list_.FindIndex((Transform _s)=>{return _s == hit.transform;}))
				{
					return;
				}
			}
            Pause();
        }
    }

    public void Pause()
    {
        Common.Instance().GetManager<SoundEffectService>().Play(SoundEffect.TAPE_PLAY);
        if (null == audio_.clip)
        {
            return;
        }

        state_ = CassetteTapeState.kPause;

        audio_.Pause();
        // Refreshes the time display and subtitles at the paused position, then hides the
        // subtitles.
        OnPlayingEvent(audio_.time);
        _Subtitles.Stop();
    }

    public void Stop()
    {
        Common.Instance().GetManager<SoundEffectService>().Play(SoundEffect.TAPE_STOP);
        if (null == audio_.clip)
        {
            return;
        }

        state_ = CassetteTapeState.kStop;

        audio_.Stop();
        // Stopping always rewinds to the beginning, unlike Pause.
        audio_.time = 0;
        OnPlayingEvent(audio_.time);
        _Subtitles.Stop();
    }

    void UpdatePlayTime(float time)
    {
        int minute              = (int)(time / 60);
        int second              = (int)(time % 60);

        _PlayTime.text          = string.Format("{0:d2}:{1:d2}/{2}", minute, second, play_time_string_);

        // Fraction of the tape played, e.g. 30 s of a 120 s tape gives 0.25.
        _PlayTimeGauge.Value    = Mathf.Clamp01(time / play_time_);
    }

    public void StartRewind()
    {
        Common.Instance().GetManager<SoundEffectService>().Play(SoundEffect.TAPE_REW);
        if (null == audio_.clip)
        {
            return;
        }
        StartChangeSpeed();
        state_ = CassetteTapeState.kRewind;
    }

    public void StartFastFoward()
    {
        Common.Instance().GetManager<SoundEffectService>().Play(SoundEffect.TAPE_FF_B);
        if (null == audio_.clip)
        {
            return;
        }
        StartChangeSpeed();
        state_ = CassetteTapeState.kFastFoward;
    }

    /// <summary>
    /// Remembers whether the clip was playing before pausing it for the seek; Pause also plays its
    /// button sound.
    /// </summary>
    public void StartChangeSpeed()
    {
        timer_          = 0;
        restart_play_   = audio_.isPlaying;
        Pause();
    }

    public void EndChangeSpeed()
    {
        // loop_se_index_ holds the handle of the looping seek sound, or -1 when none is playing.
        if (0 <= loop_se_index_)
        {
            Common.Instance().GetManager<SoundEffectService>().Stop(loop_se_index_);
        }
        loop_se_index_  = -1;
        timer_          = 0;
        // Resumes playback only if the tape was playing when the hold began; otherwise it stays
        // paused at the new position.
        if (!restart_play_)
        {
            Pause();
        }
        else
        {
            Play();
            restart_play_ = false;
        }
    }

    int loop_se_index_ = -1;
    public void Rewind()
    {
        // The looping seek sound starts on the first seek frame and keeps playing until
        // EndChangeSpeed stops it.
        if (0 > loop_se_index_)
        {
            loop_se_index_ = Common.Instance().GetManager<SoundEffectService>().Play(SoundEffect.TAPE_FF_LOOP, true);
        }
        // With the default 0.1 step, each frame moves back 0.1 s during the first second of the
        // hold and 0.3 s after it, never below 0 or past the tape length.
        audio_.time = Mathf.Clamp(audio_.time - _StepTime * GetOffsetSpeed(), 0, play_time_);
    }

    public void FastFoward()
    {
        if (0 > loop_se_index_)
        {
            loop_se_index_ = Common.Instance().GetManager<SoundEffectService>().Play(SoundEffect.TAPE_FF_LOOP, true);
        }
        audio_.time = Mathf.Clamp(audio_.time + _StepTime * GetOffsetSpeed(), 0, play_time_);
    }

    public bool Loop
    {
        get
        {
            return _LoopButton.IsOn;
        }

        set
        {
            _LoopButton.IsOn = value;
        }
    }

    public bool IsPlaying
    {
        get
        {
            return audio_.isPlaying;
        }
    }

    void StopAll()
    {
        if (null != OnStopAll)
        {
            OnStopAll();
        }
    }

    /// <summary>
    /// Returns 1 until the hold has lasted one second of frame time, then 3; EndChangeSpeed sets
    /// timer_ back to 0.
    /// </summary>
    float GetOffsetSpeed()
    {
        if (1f > timer_)
        {
            timer_ += Time.deltaTime;
            return 1f;
        }
        return 3f;
    }
	
	public void OnChangeTab()
	{
		Common.Instance().GetManager<SoundEffectService>().Play(SoundEffect.CLOSE);
	}
	
}
