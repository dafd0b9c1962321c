/*
 * Adds an on/off switch to a command icon. While off, the icon is drawn at half alpha, its
 * SoundItem is disabled, and down, release and click events are not passed on to CommandIconBase.
 */
using UnityEngine;
using TPP;
using Tpp.MyBases;

public class ArrangementIcon : CommandIconBase
{
    /// <summary>
    /// Starts false, so the icon ignores input until SetEnabled(true) is called.
    /// </summary>
    private bool enabled_;

    public void SetEnabled(bool enabled)
    {
        enabled_ = enabled;
        var soundItem = GetComponent<SoundItem>();
        if (null != soundItem)
        {
            soundItem.enabled = enabled_;
        }
        SetAlpha(enabled_ ? 1.0f : 0.5f);
    }

    protected override void OnDownEvent()
    {
        if (enabled_)
        {
            base.OnDownEvent();
        }
    }

    protected override void OnReleaseEvent()
    {
        if (enabled_)
        {
            base.OnReleaseEvent();
        }
    }

    protected override void OnClickEvent()
    {
        if (enabled_)
        {
            base.OnClickEvent();
        }
    }
}
