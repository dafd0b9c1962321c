/*
 * Drives a shared loading indicator made of two rotating rings, a pulsing state label and a
 * number. The number shows either a progress percentage or a beat timer. Callers show or hide it
 * through IndicatorActive, SetDefaultIndicator or SetProgressIndicator. OnUpdate runs a state
 * machine (kWait, kFadeIn, kActive, kFadeOut) that scales the alpha of the sprites and the number
 * over 0.3 s and deactivates the object when a fade-out ends. A tag lets one caller claim the
 * indicator. While active_tag_ is set, calls without that tag return false, and the claim is
 * released when the fade-out completes. OnStart must run first, since it caches the sprites,
 * camera, label component and starting alphas.
 */
using UnityEngine;
using System.Collections.Generic;

public class IndicatorManager : BaseManager
{
    enum IndicatorState
    {
        kWait,
        kFadeIn,
        kActive,
        kFadeOut,
    }
    #region table objects
    [SerializeField]
    GameObject indicator_obj_;
    [SerializeField]
    Transform anchor_;
    [SerializeField]
    TextMesh _stateText;
    [SerializeField]
    TextMesh _numText;
    [SerializeField]
    Transform in_tf_;
    [SerializeField]
    Transform out_tf_;
    #endregion
    #region private member
    Vector3 angle_in = Vector3.zero;
    Vector3 angle_out = Vector3.zero;

    LocalizeTextMesh localize_stateText_;
    
    IndicatorState state_;

    bool progress_active = true;
    /// <summary>
    /// Seconds since the outer ring last stepped. When no progress is set, this value times 1000 is
    /// what the number shows.
    /// </summary>
    float beat_time_;
    /// <summary>
    /// True after a negative progress value, which marks indeterminate mode. In that mode the beat
    /// keeps running whether or not progress changes.
    /// </summary>
    bool non_progress_check = false;

    float time_delta;
    
    Color state_col = new Color(0.9f, 1f, 1f, 0.8f);
    
    float init_state_alpha;
    /// <summary>
    /// Direction of the label's pulse: true while its alpha is rising.
    /// </summary>
    bool texet_fade = false;
    
    float progress_;
    float pre_progress_;

    Color all_obj_col = new Color(0.9f, 1f, 1f, 0.8f);
    float all_obj_init_alpha;

    /// <summary>
    /// Multiplier from 0 to 1 on the starting alpha during fades. It has no initial value, so it
    /// starts at 0.
    /// </summary>
    float fade_scale;



    Camera main_camera;

    Vector3 view_port_pos = Vector3.zero;



    List<tk2dSprite> sprite_list = new List<tk2dSprite>();

    string active_tag_;
    #endregion

    public float SetProgress
    {
        set
        {
            float new_value = value;
            if (new_value >= 0)
            {
                new_value = Mathf.Clamp01(new_value);
                non_progress_check = false;
                // The outer ring only beats while progress keeps changing. Setting 0.3 twice in a
                // row sets progress_active to false.
                progress_active = (pre_progress_ != new_value);
                pre_progress_ = new_value;
            }
            else
            {
                non_progress_check = true;
            }
            // Negative values are stored without clamping, so NumberUpdate can tell indeterminate
            // mode apart.
            progress_ = new_value;
        }
    }

    /// <summary>
    /// 視認用アクティブ制御.
    /// </summary>
    /// <param name="active">アクティブ情報</param>
    public bool IndicatorActive(bool active)
    {
        // Untagged calls only work while no tag holds the indicator, and they never set a tag.
        if (string.IsNullOrEmpty(active_tag_))
        {
            if (active)
            {
                // Each show restarts the label pulse at half of its starting alpha.
                state_col.a = init_state_alpha * 0.5f;
                indicator_obj_.SetActive(active);
                state_ = IndicatorState.kFadeIn;
            }
            else
            {
                state_ = IndicatorState.kFadeOut;
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// 視認用アクティブ制御.
    /// </summary>
    /// <param name="active">アクティブ情報</param>
    public bool IndicatorActive(bool active, string set_tag)
    {
        if (string.IsNullOrEmpty(active_tag_) || set_tag == active_tag_)
        {
            // A hide request while already hidden leaves the indicator unclaimed.
            active_tag_ = (active || indicator_obj_.activeSelf) ? set_tag : null;
            if (active)
            {
                state_col.a = init_state_alpha * 0.5f;
                indicator_obj_.SetActive(active);
                state_ = IndicatorState.kFadeIn;
            }
            else
            {
                state_ = IndicatorState.kFadeOut;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// インジケータをビューポートで中央にセット.
    /// </summary>
    public bool SetIndicatorViewport(Vector2 target_pos)
    {
        if (string.IsNullOrEmpty(active_tag_))
        {
            Vector3 point_vec = target_pos;
            // Keeps the anchor's viewport depth, so the indicator stays at the same distance from
            // the camera. target_pos is in viewport units from 0 to 1.
            point_vec.z = view_port_pos.z;
            point_vec = main_camera.ViewportToWorldPoint(point_vec);

            indicator_obj_.transform.position = point_vec;
            return true;
        }
        return false;
    }
    public bool SetIndicatorViewport(Vector2 target_pos, string set_tag)
    {
        if (string.IsNullOrEmpty(active_tag_) || set_tag == active_tag_)
        {
            // Placing the indicator with a tag also claims it for that tag.
            active_tag_ = set_tag;

            Vector3 point_vec = target_pos;
            point_vec.z = view_port_pos.z;
            point_vec = main_camera.ViewportToWorldPoint(point_vec);

            indicator_obj_.transform.position = point_vec;
            return true;
        }
        return false;
    }

    /// <summary>
    /// 視認用アクティブ制御.
    /// </summary>
    /// <param name="key">状態管理文</param>
    public bool SetDefaultIndicator(string key)
    {
        if (IndicatorActive(true))
        {
            // -1 selects indeterminate mode, where the number shows the beat timer.
            SetProgress = -1;
            SetStateText(key);
            return true;
        }
        return false;
    }
    public bool SetDefaultIndicator(string key, string set_tag)
    {
        if (IndicatorActive(true, set_tag))
        {
            SetProgress = -1;
            SetStateText(key, set_tag);
            return true;
        }
        return false;
    }

    /// <summary>
    /// バーのすすみぐあいのセット.
    /// </summary>
    /// <param name="key">状態管理文</param>
    public bool SetProgressIndicator(string key)
    {
        if (IndicatorActive(true))
        {
            // 0 starts the percentage display at 0.00.
            SetProgress = 0;
            SetStateText(key);
            return true;
        }
        return false;
    }
    public bool SetProgressIndicator(string key, string set_tag)
    {
        if (IndicatorActive(true, set_tag))
        {
            SetProgress = 0;
            SetStateText(key, set_tag);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 状態テキスト制御.
    /// </summary>
    /// <param name="key">状態管理文</param>
    public void SetStateText(string key)
    {
        if (!string.IsNullOrEmpty(key))
        {
            localize_stateText_.Key = key;
        }
        else
        {
            localize_stateText_.Key = "sys_load_ingame";
        }
    }
    public void SetStateText(string key, string set_tag)
    {
        // Unlike the untagged overload, this one passes an empty key through as it is. It uses
        // "sys_load_ingame" only when another tag holds the indicator.
        if (string.IsNullOrEmpty(active_tag_) || set_tag == active_tag_)
        {
            localize_stateText_.Key = key;
        }
        else
        {
            localize_stateText_.Key = "sys_load_ingame";
        }
    }

    private void NumberUpdate()
    {
        if (progress_ >= 0)
        {
            // Example: 0.4567 shows as "45.67".
            _numText.text = (progress_ * 100).ToString("f2");
        }
        else
        {
            _numText.text = (beat_time_ * 1000).ToString("f0");
        }
    }
    private void FadeStateColor() {
        if (texet_fade) {
            // Alpha moves one unit per second, so at the default 0.8 the label goes down to 0 and
            // back up in about 1.6 s.
            state_col.a += time_delta;
            if (state_col.a > init_state_alpha) {
                texet_fade = false;
            }
        } else {
            state_col.a -= time_delta;
            if (state_col.a < 0) {
                texet_fade = true;
            }
        }
        all_obj_col.a *= fade_scale;
        _stateText.color = state_col;
    }

    private void RotateCircle()
    {
        // The inner ring turns smoothly at -90 degrees per second.
        angle_in.z -= time_delta * 90;
        in_tf_.localEulerAngles = angle_in;

        if (progress_active || non_progress_check)
        {
            beat_time_ += time_delta;
            angle_out.z += time_delta * 60;

            // The outer angle builds up at 60 degrees per second but is only applied every 0.5 s,
            // so the ring jumps about 30 degrees per beat.
            if (beat_time_ > 0.5f)
            {
                beat_time_ = 0;
                out_tf_.localEulerAngles = angle_out;
            }
        }
    }

    private void FadeOutObject()
    {
        // A full fade takes 0.3 s. At 60 fps each frame takes off about 0.056.
        fade_scale -= time_delta / 0.3f;
        all_obj_col.a = all_obj_init_alpha * fade_scale;

        foreach (tk2dSprite sp in sprite_list)
        {
            sp.color = all_obj_col;
        }
        _numText.color = all_obj_col;
    }

    public override void OnUpdate() {
        if (indicator_obj_.activeSelf)
        {
            NumberUpdate();

            time_delta = Time.deltaTime;
            RotateCircle();
            FadeStateColor();

            switch (state_)
            {
                case IndicatorState.kFadeIn:
                    if (fade_scale < 1)
                    {
                        // The state switches to kActive on the frame after fade_scale reaches 1,
                        // so the scale can end slightly above 1.
                        fade_scale += time_delta / 0.3f;
                        all_obj_col.a = all_obj_init_alpha * fade_scale;
                        foreach (tk2dSprite sp in sprite_list)
                        {
                            sp.color = all_obj_col;
                        }
                        _numText.color = all_obj_col;
                    }
                    else
                    {
                        state_ = IndicatorState.kActive;
                    }
                    break;
               case IndicatorState.kFadeOut:
                    FadeOutObject();

                    // Once fully faded, the code hides the object, puts full alpha back on every
                    // sprite and the number, recentres, and releases the tag, so the next show
                    // starts clean.
                    if (fade_scale <= 0)
                    {
                        indicator_obj_.SetActive(false);

                        state_ = IndicatorState.kWait;

                        all_obj_col.a = all_obj_init_alpha;
                        foreach (tk2dSprite sp in sprite_list)
                        {
                            sp.color = all_obj_col;
                        }
                        _numText.color = all_obj_col;

                        indicator_obj_.transform.localPosition = Vector3.zero;
                        active_tag_ = null;

                        // fade_scale is left at 1 here, so a later kFadeIn finds it not below 1
                        // and moves straight to kActive with full alpha.
                        fade_scale = 1;
                    }
                    break;
                default:
                    break;
            }
        }    
    }

    override public void OnStart() {
        localize_stateText_ = _stateText.gameObject.GetComponent<LocalizeTextMesh>();

        tk2dSprite[] temp_list = gameObject.GetComponentsInChildren<tk2dSprite>();
        foreach (tk2dSprite sp in temp_list)
        {
            sprite_list.Add(sp);
        }

        // Both base alphas come from the label colour's alpha, which is 0.8 by default.
        all_obj_init_alpha = init_state_alpha = state_col.a;

        indicator_obj_.SetActive(false);

        // The camera and the anchor's viewport depth are cached once here, and
        // SetIndicatorViewport depends on both.
        main_camera = Common.Instance().GetManager<CommonUIManager>().camera_obj.camera;

        view_port_pos = main_camera.WorldToViewportPoint(anchor_.position);
    }
}
