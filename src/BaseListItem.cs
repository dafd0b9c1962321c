/*
 * Holds one row's data and handles its touch, selection and scale-only sprites. The owning list
 * registers a select callback, which OnClick raises with the item itself. It also registers an
 * end-of-animation callback, raised either immediately or once the Animator reaches a state named
 * "EndSelect". Items created as padding never accept touches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class BaseListItem< T1, T2 > : MonoBehaviour
    where T1 : BaseListItem< T1, T2 >
    where T2 : new()
{
    protected T2 data_ = default(T2);

    [SerializeField]
    protected tk2dUIItem _UIItem = null;

    [SerializeField]
    Animator _Animator = null;

    [SerializeField]
    string _AnimSelectTrigerName;

    [SerializeField]
    string _AnimEndTrigerName;

    [SerializeField]
    ChangeSortingLayer _CangeLayer = null;

    [SerializeField]
    List<tk2dBaseSprite> _ScaleDrawSprite = new List<tk2dBaseSprite>();

    bool is_select_ = false;

    bool is_playing_anim_ = false;

    delegate void OnSelect(T1 item);
    OnSelect on_select_event_ = null;
    delegate void OnEndSelectAnim();
    OnEndSelectAnim on_end_select_anim_ = null;

    bool is_exist_ = false;


    /// <summary>
    /// 初期化
    /// </summary>
    public virtual void SetData( T2 data, bool is_exist )
    {
        data_ = data;
        is_exist_ = is_exist;
    }

    public virtual void Exit()
    {
    }

    /// <summary>
    /// Each call adds another handler, so registering twice raises the callback twice.
    /// </summary>
    public void SetOnSelect( System.Action< T1 > on_select )
    {
        on_select_event_ += ( new OnSelect( on_select ) );
    }
    
    public void SetOnEndSelectAnim( System.Action on_end_select_anim )
    {
        on_end_select_anim_ += ( new OnEndSelectAnim( on_end_select_anim ) );
    }

    /// <summary>
    /// Placeholder rows keep their collider disabled however often touch is requested.
    /// </summary>
    public void TouchEnabled( bool in_enabled )
    {
        _UIItem.GetComponent< Collider >().enabled = in_enabled && is_exist_;
    }

    /// <summary>
    /// Deselecting only clears the flag; only selecting plays the animation.
    /// </summary>
    public virtual void Select(bool is_select)
    {
        is_select_ = is_select;

        if( is_select_ )
        {
            SelectAnimation();
        }
    }

    public bool IsSelect()
    {
        return is_select_;
    }

    /// <summary>
    /// Does nothing when there are no scale sprites. Reaching scale 1 fades them to transparent,
    /// and any other scale fades them to opaque, over 0.1 seconds after stopping earlier tweens.
    /// </summary>
    public void OnEndScale( float scale )
    {
        if( _ScaleDrawSprite.Count == 0 )
        {
            return;
        }
        Color from;
        Color to;

        if( scale == 1 )
        {
            from = Color.white;
            to = new Color( 1, 1, 1, 0 );
        }
        else
        {
            from = new Color( 1, 1, 1, 0 );
            to = Color.white;
        }

        iTween.Stop( gameObject );

        Hashtable hash = new Hashtable();
        hash[ "from" ] = from;
        hash[ "to" ] = to;
        hash[ "time" ] = 0.1f;
        hash[ "onupdate" ] = "OnUpdateScaleDrawSpriteColor";
        hash[ "onupdatetarget" ] = gameObject;
        iTween.ValueTo( gameObject, hash );
    }

    public void ChangeSortingLayer(string sort_name)
    {
        _CangeLayer.SetSortingLayer(sort_name);
    }

    /// <summary>
    /// Without an Animator, the end callback fires at once, so the list regains touch immediately.
    /// </summary>
    protected void SelectAnimation()
    {
        if (null != _Animator)
        {
            _Animator.SetTrigger(_AnimSelectTrigerName);
            is_playing_anim_ = true;
        }
        else
        {
            if (null != on_end_select_anim_)
            {
                on_end_select_anim_();
            }
        }
    }

    protected void OnClick()
    {
        if (null != on_select_event_)
        {
            on_select_event_( this as T1 );
        }
    }

    void Awake()
    {
        _UIItem.OnClick += this.OnClick;
    }

    /// <summary>
    /// Scale-only sprites start transparent, matching the normal-size list.
    /// </summary>
    void Start()
    {
        OnUpdateScaleDrawSpriteColor( new Color( 1, 1, 1, 0 ) );
    }

    /// <summary>
    /// Polls base layer 0 each frame until it reaches "EndSelect", then fires the end trigger and
    /// the callback once.
    /// </summary>
    void Update()
    {
        if ( is_playing_anim_ && null != _Animator )
        {
            if( _Animator.GetCurrentAnimatorStateInfo( 0 ).IsName( "EndSelect" ) )
            {
                _Animator.SetTrigger(_AnimEndTrigerName);
                is_playing_anim_ = false;
                if (null != on_end_select_anim_)
                {
                    on_end_select_anim_();
                }
            }
        }
    }

    /// <summary>
    /// Unhooks the click and drops both callbacks so the list is no longer called through this
    /// item.
    /// </summary>
    void OnDestroy( )
    {
        _UIItem.OnClick -= this.OnClick;
        on_select_event_ = null;
        on_end_select_anim_ = null;
    }

    void OnUpdateScaleDrawSpriteColor( Color color )
    {
        foreach( tk2dBaseSprite sprite in _ScaleDrawSprite )
        {
            sprite.color = color;
        }
    }
}
