using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/**
* @file FadeSprites.cs
* @brief フェードインアウト
* @maturity　仮
*/
public class FadeSprites : MonoBehaviour {

    private Action fade_call_back_ = null;

    [SerializeField]
    private List<tk2dBaseSprite> _SpriteList = new List<tk2dBaseSprite>();

    [SerializeField]
    private List<TextMesh> _TextList = new List<TextMesh>();

    private float max_alpha_ = 1.0f;

    /**
     * @fn
     * フェードイン用
     * @param time フェードさせる時間
     * @pram delay フェード開始までの遅延時間
     * @pram call_back フェード終了後の処理
     */
    public void FadeIn(float time, float delay, Action call_back)
    {
        fade_call_back_ = call_back;
        OnUpdateFade(0.0f);
        Fade(0.0f, 1.0f, time, delay);
    }

    /**
     * @fn
     * フェードアウト
     * @param start 開始時の透明度
     * @param end 最後の透明度
     * @param time フェードさせる時間
     * @pram delay フェード開始までの遅延時間
     * @pram call_back フェード終了後の処理
     */
    public void FadeOut(float start, float end, float time, float delay, Action call_back)
    {
        OnUpdateFade(start);
        fade_call_back_ = call_back;
        Fade(start, end, time, delay);
    }

    private void OnUpdateFade(float value)
    {

        Color alpha_color = Color.clear;

        foreach (tk2dBaseSprite sp in _SpriteList)
        {
            alpha_color = sp.color;
            // Sprites fade up to max_alpha_, while text fades only up to two thirds. A value of
            // 0.6 gives text an alpha of 0.4.
            alpha_color.a = value * max_alpha_;
            sp.color = alpha_color;
        }

        foreach (TextMesh sp in _TextList)
        {
            alpha_color = sp.color;
            alpha_color.a = value * 2.0f / 3.0f;
            sp.color = alpha_color;
        }
    }

    private void OnCompleteFade()
    {
        if (fade_call_back_ != null)
        {
            // The callback is cleared before it runs, so it fires at most once per fade.
            Action call_back = fade_call_back_;
            fade_call_back_ = null;
            call_back();
        }
    }

    private void Fade(float start, float end, float time, float delay)
    {

        Hashtable ht_ = new Hashtable();

        // Every fade uses the same iTween name, so a tween can be found by this name.
        ht_["name"] = "ListWindowFade";
        ht_["from"] = start;
        ht_["to"] = end;
        ht_["time"] = time;
        ht_["delay"] = delay;
        ht_["onupdate"] = "OnUpdateFade";
        ht_["onupdatetarget"] = gameObject;
        ht_["oncomplete"] = "OnCompleteFade";
        ht_["oncompletetarget"] = gameObject;
        // iTween finds OnUpdateFade and OnCompleteFade by name through messages, so renaming them
        // breaks the fade silently.
        iTween.ValueTo(gameObject, ht_);
    }
}
