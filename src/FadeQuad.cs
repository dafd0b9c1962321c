/*
 * Fades a vertex-coloured quad the size of the screen between Color32 values over time. Every
 * public fade overload ends in FadeColorTo. That method builds the quad on first use, runs any
 * pending callback, records the source and destination colours and sets elapsed_time_ to 0. Update
 * then blends each channel every frame. When the fade completes, Update sets the destination
 * colour, hides the renderer if the result is fully transparent, and runs the callback. Wait
 * returns a coroutine that yields until the current fade's callback fires, and it finishes at once
 * when no fade is running.
 */
using UnityEngine;
using System.Collections;

public class FadeQuad : MonoBehaviour
{
    private QuadVertexColor quad_ = null;
    private Callback callback_ = null;
    [SerializeField]
    private float size_x_ = 0.0f;
    [SerializeField]
    private float size_y_ = 0.0f;

    [SerializeField]
    private Color32 color_ = new Color(0, 0, 0, 0);
    private Color32 source_color_ = Color.black;
    private Color32 destination_color_ = Color.black;
    /// <summary>
    /// -1 means idle. Update only advances time while this is 0 or more, which is also what
    /// is_fadeing reports.
    /// </summary>
    private float elapsed_time_ = -1.0f;
    [SerializeField]
    private float fade_time_ = 0.5f;

    public Color32 color
    {
        get { return color_; }
        set { color_ = value; }
    }

    public bool is_fadeing
    {
        get { return elapsed_time_ >= 0.0f; }
    }

    public float fade_time
    {
        get { return fade_time_; }
        set { fade_time_ = value; }
    }

    public float elapsed_time
    {
        get { return elapsed_time_; }
    }

    public void FadeColorTo(Color32 color)
    {
        FadeColorTo(color, fade_time_);
    }

    public void FadeColorTo(Color32 color, float time)
    {
        FadeColorTo(color, time, null);
    }

    public void FadeColorTo(Color32 color, Callback callback)
    {
        FadeColorTo(color, fade_time_, callback);
    }

    public void FadeColorTo(Color32 color, float time, Callback callback)
    {
        QuadPreparation();
        // A callback left over from an interrupted fade runs now, before it is replaced, so
        // whoever waits on it is not left hanging.
        InvokeCallback();
        // The new fade starts from whatever colour is current, including a value from partway
        // through a fade.
        source_color_ = color_;
        destination_color_ = color;
        fade_time_ = time;
        elapsed_time_ = 0.0f;
        callback_ = callback;

        GetComponent<Renderer>().enabled = true;
    }

    public void FadeAlphaTo(float alpha)
    {
        FadeAlphaTo(alpha, fade_time_);
    }

    public void FadeAlphaTo(float alpha, float time)
    {
        FadeAlphaTo(alpha, time, null);
    }

    public void FadeAlphaTo(float alpha, Callback callback)
    {
        FadeAlphaTo(alpha, fade_time_, callback);
    }

    public void FadeAlphaTo(float alpha, float time, Callback callback)
    {
        Color32 color = color_;
        // Alpha 0 to 1 is floored onto 0 to 255, so 0.5 gives 127. RGB keeps the current colour.
        color.a = (byte)Mathf.FloorToInt(255*alpha);
        FadeColorTo(color, time, callback);
    }

    public void Fadeout()
    {
        Fadeout(fade_time_);
    }

    public void Fadeout(float time)
    {
        Fadeout(time, null);
    }

    public void Fadeout(Callback callback)
    {
        Fadeout(fade_time_, callback);
    }

    public void Fadeout(float time, Callback callback)
    {
        FadeAlphaTo(1.0f, time, callback);
    }

    public void Fadein()
    {
        Fadein(fade_time_);
    }

    public void Fadein(float time)
    {
        Fadein(time, null);
    }

    public void Fadein(Callback callback)
    {
        Fadein(fade_time_, callback);
    }

    public void Fadein(float time, Callback callback)
    {
        FadeAlphaTo(0.0f, time, callback);
    }

    public Coroutine Wait()
    {
        Waiter waiter = new Waiter();
        if (is_fadeing)
        {
            // Multicast-adds the waiter, so a callback already passed to the fade still runs too.
            // InvokeCallback clears the whole chain after one call.
            callback_ += waiter.Callback;
        }
        else
        {
            // Marks the waiter done before its coroutine starts, so WaitCoroutine ends on its
            // first step without waiting a frame.
            waiter.Callback();
        }
        return StartCoroutine(waiter.WaitCoroutine());
    }

    class Waiter
    {
        private bool callbacked_;
        public Waiter()
        {
        }

        public void Callback()
        {
            callbacked_ = true;
        }

        public IEnumerator WaitCoroutine()
        {
            while (!callbacked_)
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Runs its body only once, because later calls find quad_ set. A size of zero falls back to
    /// the screen size at the time of the first fade. The renderer stays hidden until FadeColorTo
    /// enables it.
    /// </summary>
    private void QuadPreparation()
    {
        if (quad_ == null)
        {
            quad_ = QuadVertexColor.AddComponent(gameObject);
            if(size_x_ == 0) {
                size_x_ = UnityEngine.Screen.width;
            }
            if(size_y_ == 0) {
                size_y_ = UnityEngine.Screen.height;
            }
            quad_.size = new Vector2(size_x_, size_y_);
            quad_.color = color_;
            GetComponent<Renderer>().enabled = false;
        }
    }

    private void Update()
    {
        if (elapsed_time_ >= 0.0f)
        {
            elapsed_time_ += Time.deltaTime;
            if (elapsed_time_ < fade_time_)
            {
                var rate = elapsed_time_/fade_time_;
                // Channel differences are worked out as ints, so falling channels work too.
                // Example: source 255, destination 0, rate 0.5 gives 255 + floor(-127.5) = 127.
                color_.r = (byte)(source_color_.r + Mathf.FloorToInt((destination_color_.r-source_color_.r) * rate));
                color_.g = (byte)(source_color_.g + Mathf.FloorToInt((destination_color_.g-source_color_.g) * rate));
                color_.b = (byte)(source_color_.b + Mathf.FloorToInt((destination_color_.b-source_color_.b) * rate));
                color_.a = (byte)(source_color_.a + Mathf.FloorToInt((destination_color_.a-source_color_.a) * rate));
                quad_.color = color_;
            }
            else
            {
                color_ = destination_color_;
                quad_.color = color_;
                if(color_.a <= 0) {
                    GetComponent<Renderer>().enabled = false;
                }
                // The fade goes back to idle before the callback runs, so a callback that starts a
                // new fade keeps that fade's state.
                elapsed_time_ = -1.0f;
                InvokeCallback();
            }
        }
    }

    private void InvokeCallback()
    {
        if (null != callback_)
        {
            // The callback is copied and the field cleared before the call. A callback that starts
            // another fade can then store its own callback without it being wiped.
            var callback = callback_;
            callback_ = null;
            callback();
        }
    }

    public delegate void Callback();
}
