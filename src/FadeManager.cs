/*
 * Draws a full-screen tinted overlay and animates its alpha with a coroutine, so the view can fade
 * to a colour and back. Every FadeOut and FadeIn overload ends in FadeTo, which starts TransFade.
 * That coroutine writes fadeAlpha each frame, and OnGUI reads it to paint the overlay. OnStart has
 * to run before any drawing, because it creates the texture.
 */
using System;
using UnityEngine;
using System.Collections;

public class FadeManager : BaseManager
{
    Texture2D blackTexture;
    float fadeAlpha;

    [SerializeField]
    float fadeTime = 1;

    [SerializeField]
    Color fadeColor = Color.black;

    /// <summary>
    /// -1 means no fade is running. TransFade sets this to 0 while it runs and back to -1 at the
    /// end, and is_busy tests for that.
    /// </summary>
    float elapsedTime = -1;

    public bool is_fade {
        get { return fadeAlpha != 0; }
    }

    public bool is_busy {
        get { return elapsedTime != -1; }
    }

    public Color color {
        get { return fadeColor; }
        set { fadeColor = value; }
    }

    public void FadeOut() { FadeOut(fadeTime, null); }
    public void FadeOut(float interval) { FadeOut(interval, null); }
    public void FadeOut(Action callback) { FadeOut(fadeTime, callback); }
    public void FadeOut(float interval, Action callback)
    {
        FadeTo(0, 1, interval, callback);
    }

    public void FadeIn() { FadeIn(fadeTime, null); }
    public void FadeIn(float interval) { FadeIn(interval, null); }
    public void FadeIn(Action callback) { FadeIn(fadeTime, callback); }
    public void FadeIn(float interval, Action callback)
    {
        FadeTo(1, 0, interval, callback);
    }

    /// <summary>
    /// Starts from the alpha shown now, so a fade that was cut off halfway carries on from where it
    /// stands.
    /// </summary>
    public void FadeTo(float to, float interval, Action callback) { FadeTo(fadeAlpha, to, interval, callback); }
    public void FadeTo(float from, float to, float interval, Action callback)
    {
        StartCoroutine(TransFade(from, to, interval, callback));
    }

    void CreateTextureFade() {
        blackTexture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
        if (blackTexture)
        {
            // The single pixel (0,0) is set to white. DrawTexture stretches the texture over the screen
            // and GUI.color supplies the tint.
            blackTexture.SetPixel(0, 0, Color.white);
            blackTexture.Apply();
        }
    }
    IEnumerator TransFade(float from, float to, float interval, Action callback)
    {
        elapsedTime = 0;
        // Example: interval 1 at 60 fps moves about 0.0167 per frame. The loop ends once elapsed
        // time passes 1, and the alpha is then set exactly to the target below.
        while (elapsedTime <= interval)
        {
            fadeAlpha = Mathf.Lerp(from, to, elapsedTime / interval);
            elapsedTime += Time.deltaTime;
            yield return 0;

        }
        fadeAlpha = to;
        // The state goes back to idle before the callback runs, so a callback that starts a new
        // fade sees the manager as free.
        elapsedTime = -1;
        if (callback != null)
            callback();

    }
    override public void OnStart()
    {
        CreateTextureFade();
    }

    void OnGUI()
    {
        // The serialized colour's alpha is overwritten on every GUI pass, so only its RGB picks
        // the tint.
        fadeColor.a = fadeAlpha;
        GUI.color = fadeColor;
        if (is_fade)
        {
            Rect rect = new Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height);
            GUI.DrawTexture(rect, blackTexture);
        }
    }
}
