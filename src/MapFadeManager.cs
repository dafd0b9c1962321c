/*
 * Fades a tk2dSprite overlay by running a coroutine that lerps its alpha. FadeOut goes from 0 to 1
 * and FadeIn from 1 to 0, by default over 0.25 seconds. elapsedTime also acts as the busy flag,
 * with -1 meaning no fade is running.
 */
using UnityEngine;
using System.Collections;

public class MapFadeManager : MonoBehaviour {
    [SerializeField]
    private tk2dSprite   blackTexture;

    private float        fadeAlpha = 0;
    private float        fadeTime  = 0.25f;
    [SerializeField]private Color    fadeColor = Color.black;
    private float        elapsedTime = -1;

    public bool is_fade {
        get {
            return fadeAlpha != 0;
        }
    }
    public bool is_busy {
        get {
            return elapsedTime != -1;
        }
    }


    public void FadeOut () { FadeOut (fadeTime, null); }
    public void FadeOut (float interval) { FadeOut (interval, null); }
    public void FadeOut (System.Action callback) { FadeOut (fadeTime, callback); }
    public void FadeOut (float interval, System.Action callback) {
        FadeTo (0, 1, interval, callback);
    }

    public void FadeIn () { FadeIn (fadeTime, null); }
    public void FadeIn (float interval) { FadeIn (interval, null); }
    public void FadeIn (System.Action callback) { FadeIn (fadeTime, callback); }
    public void FadeIn (float interval, System.Action callback) {
        FadeTo (1, 0, interval, callback);
    }

    /// <summary>
    /// This overload starts from the current alpha instead of a fixed value.
    /// </summary>
    public void FadeTo (float to, float interval, System.Action callback) { FadeTo (fadeAlpha, to, interval, callback); }
    public void FadeTo (float from, float to, float interval, System.Action callback) {
        StartCoroutine ( TransFade (from, to, interval, callback) );
    }
    IEnumerator TransFade (float from, float to, float interval, System.Action callback) {
        elapsedTime = 0;
        while (elapsedTime <= interval) {
            // With an interval of 0.25, a fade out has alpha 0.4 after 0.1 seconds.
            fadeAlpha = Mathf.Lerp (from, to, elapsedTime / interval);
            elapsedTime += Time.deltaTime;
            fadeColor.a = fadeAlpha;
            blackTexture.color = fadeColor;
            yield return 0;
        }
        // The loop can end with alpha just short of the target, so the exact value is set before
        // the callback runs.
        fadeColor.a = fadeAlpha = to;
        blackTexture.color = fadeColor;
        elapsedTime  = -1;
        if (callback != null) { callback (); }
    }
}
