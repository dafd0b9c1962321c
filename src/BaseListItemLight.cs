/*
 * Drives one entry of a list: it holds a data record, reports taps to a registered select
 * callback, and plays a select animation whose end is reported through a second callback. Select
 * fires the animator trigger, and Update then polls each frame until the animator reaches the
 * EndSelect state; it then fires the end trigger and the end callback. With no Animator, the end
 * callback fires at once. OnEndScale fades a set of sprites' alpha with an iTween value tween that
 * calls back by method name. Awake hooks up the click handler, and OnDestroy removes it and drops
 * both callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

/// <summary>
/// T1 is the concrete subclass itself, so OnClick can pass "this as T1" to the select callback. T2
/// is the data type held by each item.
/// </summary>
public class BaseListItemLight<T1, T2> : MonoBehaviour
    where T1 : BaseListItemLight<T1, T2>
    where T2 : new()
{
    private delegate void OnEndSelectAnim();
    private delegate void OnSelect(T1 item);
    //----------------------------------------------------------------------------------------------------
    // public
    //----------------------------------------------------------------------------------------------------
    [NonSerialized]
    public int _DataIndex = -1;

    //----------------------------------------------------------------------------------------------------
    // SerializeField
    //----------------------------------------------------------------------------------------------------
    protected T2 data_;
    [SerializeField]
    protected tk2dUIItem _UIItem;
    [SerializeField]
    private Transform _Bone;
    [SerializeField]
    private Animator _Animator;
    [SerializeField]
    private String _AnimSelectTrigerName;
    [SerializeField]
    private String _AnimEndTrigerName;
    [SerializeField]
    private ChangeSortingLayer _CangeLayer;
    [SerializeField]
    private List<tk2dBaseSprite> _ScaleDrawSprite = new List<tk2dBaseSprite>();

    //----------------------------------------------------------------------------------------------------
    // property
    //----------------------------------------------------------------------------------------------------
    public Transform bone{get{return _Bone;}}
    public bool is_exist{get{return is_exist_;}}

    //----------------------------------------------------------------------------------------------------
    // public
    //----------------------------------------------------------------------------------------------------
    public virtual void SetData(T2 data, bool i_is_exist)
    {
        data_ = data;
        // is_exist_ gates touch input in TouchEnabled, so an item set as not existing can be kept
        // untappable.
        is_exist_ = i_is_exist;
    }

    public virtual void Exit()
    {
    }

    public void SetOnSelect(Action<T1> on_select)
    {
        // Each call adds another handler rather than replacing the last one, so registering twice
        // fires the callback twice per tap.
        on_select_event_ += on_select.Invoke;
    }

    public void SetOnEndSelectAnim(Action on_end_select_anim)
    {
        on_end_select_anim_ += on_end_select_anim.Invoke;
    }

    public void TouchEnabled(bool in_enabled)
    {
        // The collider stays off whenever the item is not marked existing, whatever in_enabled is.
        // For example, TouchEnabled(true) on an item set with i_is_exist false still disables it.
        _UIItem.GetComponent<Collider>().enabled = in_enabled && is_exist_;
    }

    public virtual void Select(bool is_select)
    {
        is_select_ = is_select;
        // Deselecting only clears the flag: no animation runs and no end callback fires.
        if(is_select_)
        {
            SelectAnimation();
        }
    }

    public bool IsSelect()
    {
        return is_select_;
    }

    public void OnEndScale(float scale)
    {
        if(_ScaleDrawSprite.Count == 0)
        {
            return;
        }

        UnityEngine.Color start_color;
        UnityEngine.Color end_color;

        // A scale of exactly 1.0 fades the sprites out (alpha 1 to 0). Any other scale fades them
        // in (alpha 0 to 1). Both fades take 0.1 seconds.
        if(scale == 1.0f)
        {
            start_color = UnityEngine.Color.white;
            end_color = new UnityEngine.Color(1, 1, 1, 0);
        }
        else
        {
            start_color = new UnityEngine.Color(1, 1, 1, 0);
            end_color = UnityEngine.Color.white;
        }

        // Stops tweens already running on this object, so a new fade does not compete with an
        // earlier one.
        iTween.Stop(gameObject);
        Hashtable ht = new Hashtable();
        ht["from"] = start_color;
        ht["to"] = end_color;
        ht["time"] = 0.1f;
        // iTween calls this private method by name on each update, passing the interpolated color.
        ht["onupdate"] = "OnUpdateScaleDrawSpriteColor";
        ht["onupdatetarget"] = gameObject;

        iTween.ValueTo(gameObject, ht);
    }

    public void ChangeSortingLayer(String sort_name)
    {
        _CangeLayer.SetSortingLayer(sort_name);
    }

    //----------------------------------------------------------------------------------------------------
    // protected
    //----------------------------------------------------------------------------------------------------
    protected void SelectAnimation()
    {
        if(null != _Animator)
        {
            _Animator.SetTrigger(_AnimSelectTrigerName);
            // The flag makes Update start watching for the animator's end state.
            is_playing_anim_ = true;
        }
        else
        {
            if(null != on_end_select_anim_)
            {
                on_end_select_anim_.Invoke();
            }
        }
    }

    protected void OnClick()
    {
        if (null != on_select_event_)
        {
            on_select_event_.Invoke(this as T1);
        }
    }

    //----------------------------------------------------------------------------------------------------
    // private
    //----------------------------------------------------------------------------------------------------
    private void Awake()
    {
        _UIItem.OnClick += OnClick;
    }

    private void Start()
    {
        // The scale sprites start fully transparent until OnEndScale fades them in.
        OnUpdateScaleDrawSpriteColor(new UnityEngine.Color(1.0f, 1.0f, 1.0f, 0.0f));
    }

    private void Update()
    {
        if(is_playing_anim_)
        {
            if(null != _Animator)
            {
                // Only layer 0 is checked, and the state must be named exactly EndSelect. Clearing
                // is_playing_anim_ below makes the end trigger and callback fire once per
                // selection.
                if(_Animator.GetCurrentAnimatorStateInfo(0).IsName("EndSelect"))
                {
                    _Animator.SetTrigger(_AnimEndTrigerName);
                    is_playing_anim_ = false;
                    if(null != on_end_select_anim_)
                    {
                        on_end_select_anim_.Invoke();
                    }
                }
            }
        }
    }

    void OnDestroy()
    {
        _UIItem.OnClick -= OnClick;
        // Setting both callbacks to null releases this item's references to its listeners.
        on_select_event_ = null;
        on_end_select_anim_ = null;
    }

    private void OnUpdateScaleDrawSpriteColor(UnityEngine.Color color)
    {
        foreach(tk2dBaseSprite sprite_info in _ScaleDrawSprite)
        {
            sprite_info.color = color;
        }
    }

    private OnSelect on_select_event_;
    private OnEndSelectAnim on_end_select_anim_;
    private bool is_select_ = false;
    private bool is_playing_anim_ = false;
    private bool is_exist_ = false;
}
