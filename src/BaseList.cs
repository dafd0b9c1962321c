/*
 * Implements a generic scrollable list that can zoom between normal size and an enlarged size.
 * Init builds one item per data entry, pads the list up to _DrawItemCount with empty items, and
 * sizes the scroll area, mask, bars and collider from _ItemSize and _Margin. Zoom-in runs as a
 * message chain: tapping the area fades the bones out, then the corners in, then scales up.
 * Zoom-out scales down, then fades the corners out and the bones back in. is_scaling_ and
 * current_value_ (0 = normal, 1 = enlarged) gate every step; iTween drives each animated value
 * through per-frame callbacks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



public class BaseList<T1, T2, T3> : MonoBehaviour
    where T1 : BaseList<T1, T2, T3>
    where T2 : BaseListItem<T2, T3>
    where T3 : new()
{
    [SerializeField]
    Vector2 _ItemSize = Vector2.one;

    [SerializeField]
    Vector2 _BoneSize = Vector2.one;
    
    [SerializeField]
    int _DrawItemCount = 1;

    [SerializeField]
    protected List<T2> item_list_ = new List<T2>();
    [SerializeField]
    tk2dUIScrollableAreaEx _ScrollArea = null;
    [SerializeField]
    AreaScroll _Scroll = null;

    tk2dUIItem scroll_ui_item_ = null;

    [SerializeField]
    T2 _ItemPrefab = null;

    [SerializeField]
    Transform _BonePrefab = null;

    [SerializeField]
    float _Margin = 0;

    [SerializeField]
    ListMask _ListMask = null;

    [SerializeField]
    float _ListScale = 2.0f;

    [SerializeField]
    Transform _RootContents = null;

    [SerializeField]
    Transform _ContentTransform = null;

    List<Transform> bone_list_ = new List<Transform>();

    List<ChangeSortingLayer> bone_sorting_ = new List<ChangeSortingLayer>();

    List<tk2dSprite> bone_sprite_ = new List<tk2dSprite>();

    [SerializeField]
    Vector2 _BoneOffset = Vector2.one;

    [SerializeField]
    Camera _Camera = null;

    [SerializeField]
    tk2dSlicedSprite _ScrollAreaLine = null;

    Transform transform_ = null;

    Vector2 content_length_ = Vector2.zero;

    Vector2 area_length_ = Vector2.zero;

    [SerializeField]
    bool _MultiSelect = false;

    [SerializeField]
    ListBar _ScrollBarX = null;

    [SerializeField]
    ListBar _ScrollBarY = null;

    [SerializeField]
    ListColumn _ListColumn = null;

    [SerializeField]
    string _DefaultLayerName = "Default";

    [SerializeField]
    string _ScaleLayerName = "ExList";

    [SerializeField]
    float _ScaleOffsetZ = 0.005f;

    Transform content_transform_ = null;

    BoxCollider box_collider_ = null;

    [SerializeField]
    Transform _BoneContentTransform = null;

    Vector3 ori_pos_ = Vector3.zero;

    Vector3 target_pos_ = Vector3.zero;

    /// <summary>
    /// コンテンツが拡大されたら呼び出されるイベント
    /// </summary>
    public event System.Action< float > OnEndScale;

    bool is_scaling_ = false;

    protected T2 last_select_item_ = null;

    float current_value_ = 0.0f;

    float scale_time_ = 0.25f;

    float corner_fade_time_ = 0.25f;

    float bone_fade_time_ = 0.1f;

    [SerializeField]
    Transform _ListBG = null;

    [SerializeField]
    tk2dBaseSprite _BGMask = null;

    [SerializeField]
    List<tk2dSprite> _CornerList = new List<tk2dSprite>();

    [SerializeField]
    ChangeSortingLayer _ChangLayer = null;

    CommonUIManager ui_manager_ = null;

    /// <summary>
    /// Exposes the scroll background's collider, which Start assigns and which Init and
    /// OnUpdateScale resize.
    /// </summary>
    protected BoxCollider box_collider
    {
        get
        {
            return box_collider_;
        }
    }

    public bool allow_scrolling
    {
        get
        {
            return _Scroll.allow_scrolling;
        }
        set
        {
            _Scroll.allow_scrolling = value;
        }
    }

    public bool is_scaling
    {
        get
        {
            return is_scaling_;
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public virtual void Init(List<T3> data_list)
    {
        ui_manager_ = Common.Instance().GetManager<CommonUIManager>();

        content_transform_ = _ScrollArea.contentContainer.transform;
        // クリア
        Clear();
        // ボックスコライダー作成
        Vector3 v3 = box_collider_.size;
        v3.x = _ItemSize.x;
        v3.y = (_ItemSize.y + _Margin) * _DrawItemCount - _Margin;
        box_collider_.size = v3;

        v3 = box_collider_.center;
        v3.y = -box_collider_.size.y / 2;
        box_collider_.center = v3;

        // アイテムを作成
        for (int i = 0; i < data_list.Count; i++)
        {
            AddItem(data_list, i, true);
        }
        for (int i = data_list.Count; i < _DrawItemCount; i++)
        {
            AddItem(data_list, i, false);
        }

        // スクロールコンテンツ長を設定
        float height = (_ItemSize.y + _Margin) * item_list_.Count - _Margin; // （アイテムの高さ＋マージン）* 個数
        content_length_.x = _ItemSize.x;
        content_length_.y = height;
        _ScrollArea.ContentLength = content_length_;

        _ScrollArea.VisibleAreaLength = box_collider_.size;

        area_length_ = _ScrollArea.VisibleAreaLength;
        _ListMask.Init( _ScrollArea.VisibleAreaLength );

        SetScrollAreaLine();

        InitScrollBar();

        _ListColumn.Init();
        _Scroll.OnScroll += _ListColumn.OnScroll;

        // Shifts the bone column left by half a bone width. The bone mask is taller than one bone
        // by the visible height minus one item height.
        if (_BoneContentTransform != null)
        {
            Vector3 pos = _BoneContentTransform.localPosition;
            pos.x = -_BoneSize.x / 2;
            _BoneContentTransform.localPosition = pos;

            Vector2 bone_left_down_pos = pos;
            Vector2 bone_size = _BoneSize;

            bone_size.y += _ScrollArea.VisibleAreaLength.y - _ItemSize.y;
            _ListMask.SetBoneMask( bone_left_down_pos, bone_size );

            _Scroll.OnScroll += this.OnScrollBone;
        }

        // Snaps the content to the origin and pulls the column and bones along with it.
        OnUpdateMoveScrollList( Vector3.zero );

        // The zoom target is the world origin in this object's local space, keeping the root's
        // original z. It is offset left and up by half the scaled visible area, and OnUpdateScale
        // moves _RootContents toward it.
        target_pos_ = transform_.InverseTransformPoint( Vector3.zero );
        target_pos_.z = ori_pos_.z;
        target_pos_.x -= area_length_.x * _ListScale / 2;
        target_pos_.y += area_length_.y * _ListScale / 2;
    }

    public virtual void Clear()
    {
    }

    /// <summary>
    /// Animates toward value, where 1 means enlarged and 0 means normal. touch_pos is never read.
    /// Scrolling is frozen until OnCompleteScale runs. Only a zoom-in switches to the scale sorting
    /// layer and nudges z, so `change` tells OnCompleteScale to undo both after a zoom-out.
    /// </summary>
    public void SetScale(float value, Vector3 touch_pos)
    {
        iTween.Stop(_ScrollArea.gameObject);
        _Scroll.allow_scrolling = false;
        _Scroll.StopScroll();

        bool change = true;
        if( value != 0 )
        {
            change = false;
            ChangeSortingLayer( _ScaleLayerName );

            Vector3 pos = transform_.localPosition;
            pos.z += _ScaleOffsetZ;
            transform_.localPosition = pos;
        }

        Hashtable hash;

        hash = new Hashtable();
        // Drives OnUpdateScale each frame, from the current zoom fraction to the new one.
        hash[ "from" ] = current_value_;
        hash[ "to" ] = value;
        hash[ "time" ] = scale_time_;
        hash[ "onupdate" ] = "OnUpdateScale";
        hash[ "onupdatetarget" ] = gameObject;
        hash[ "easetype" ] = iTween.EaseType.easeOutQuint;
        iTween.ValueTo( gameObject, hash );

        current_value_ = value;

        float      target_value = Mathf.Lerp( 1, _ListScale, value );
        Vector2    target_scale = Vector2.one;
        target_scale.x = Mathf.Lerp( 1, _ListScale, value );
        target_scale.y = Mathf.Lerp( 1, _ListScale, value );

        Vector3 target_pos = Vector3.zero;

        // A factor of 1 means shrinking, so the scroll offset is divided back down and x resets.
        // Otherwise y is multiplied. Example with _ListScale 2: an offset of y = 100 becomes 200
        // on zoom-in and returns to 100 on zoom-out.
        if( target_value == 1 )
        {
            target_pos = content_transform_.localPosition;
            target_pos.x = 0;
            target_pos.y /= _ListScale;
        }
        else
        {
            target_pos = content_transform_.localPosition;
            target_pos.y *= _ListScale;
        }

        if( target_value != 1 )
        {
            _BGMask.GetComponent<Renderer>().enabled = true;
        }

        hash = new Hashtable();
        hash[ "name" ] = "ScrollListMove2";
        hash[ "from" ] = content_transform_.localPosition;
        hash[ "to" ] = target_pos;
        hash[ "time" ] = scale_time_;
        hash[ "onupdate" ] = "OnUpdateMoveScrollList";
        hash[ "onupdatetarget" ] = gameObject;
        hash[ "oncomplete" ] = "OnCompleteScale";
        hash[ "oncompletetarget" ] = gameObject;
        hash[ "oncompleteparams" ] = change;
        hash[ "easetype" ] = iTween.EaseType.easeOutQuint;
        iTween.ValueTo(gameObject, hash);

        Vector2 content = area_length_;
        content.x *= target_scale.x;
        content.y *= target_scale.y;
        // Scrollable range at the target size: scaled content minus scaled visible area. The bar
        // target is the new offset as a fraction of that range, or 0 when the range is 0, which
        // avoids dividing by zero.
        Vector2 value_max = content_length_ * target_value - content;

        value_max.x = value_max.x == 0 ? 0 : Mathf.Abs( target_pos.x / value_max.x );
        value_max.y = value_max.y == 0 ? 0 : Mathf.Abs( target_pos.y / value_max.y );

        SetBarValue( value_max );

        FadeScrollBar( scale_time_, _ScrollArea.Value, target_value != 1 );
    }

    /// <summary>
    /// Returns every item whose IsSelect is true, in list order.
    /// </summary>
    public List<T2> GetSelectItem()
    {
        return item_list_.FindAll
        ( 
            _s =>
            {
                bool bool_true = true;
                return bool_true == _s.IsSelect();
            }
        );
    }

    public void TouchList( bool touch )
    {
        for (int i = 0; i < item_list_.Count; ++i)
        {
            item_list_[i].TouchEnabled(touch);
        }
    }
    
    /// <summary>
    /// Blocks touches on all items first. They come back through EndSelectAnimation, either when an
    /// item's select animation ends or immediately on a multi-select deselect.
    /// </summary>
    protected virtual void Select( T2 list_item )
    {
        foreach (var item in item_list_)
        {
            item.TouchEnabled(false);
        }

        if (_MultiSelect)
        {
            // 多選択
            List<T2> list = GetSelectItem();

            if (list.Contains(list_item))
            {
                last_select_item_ = list_item;
                last_select_item_.Select(false);
                EndSelectAnimation();
            }
            else
            {
                last_select_item_ = list_item;
                last_select_item_.Select(true);
            }
        }
        else
        {
            // 一択
            if (null != last_select_item_)
            {
                last_select_item_.Select(false);
            }

            last_select_item_ = list_item;
            last_select_item_.Select(true);

            // In single-select mode, picking an item while enlarged starts the zoom-out chain.
            if (0.0f != current_value_)
            {
                //スケール解除
                ScaleDown();
            }
        }
    }

    protected virtual void EndSelectAnimation()
    {
        foreach (var item in item_list_)
        {
            item.TouchEnabled(true);
        }
    }

    /// <summary>
    /// Ends every zoom. Items become touchable only after a zoom-in; after a zoom-out they stay
    /// blocked until selection or a later zoom-in enables them.
    /// </summary>
    protected virtual void OnCompleteScale( bool is_change )
    {
        is_scaling_ = false;
        _Scroll.allow_scrolling = true;
        foreach( T2 item in item_list_ )
        {
            item.TouchEnabled( !is_change );
        }

        // Recomputes the scroll area's normalized position from the content offset at the new
        // size, using 0 on an axis with no scroll range.
        Vector2 value = _ScrollArea.ContentLength - _ScrollArea.VisibleAreaLength;
        Vector3 pos = _ScrollArea.contentContainer.transform.localPosition;

        value.x = value.x == 0 ? 0 : Mathf.Abs( pos.x / value.x );
        value.y = value.y == 0 ? 0 : Mathf.Abs( pos.y / value.y );

        _ScrollArea.Value = value;

        // コンテンツ拡大のイベントを発行
        if (null != OnEndScale)
        {
            // Passes the final scale factor, either 1 or _ListScale, to the subscribed real items
            // so they can fade their scale-only sprites.
            OnEndScale(Mathf.Lerp(1.0f, _ListScale, current_value_));
        }

        // After a zoom-out, restores the default layer and z, then continues the chain by fading
        // the corners out.
        if( is_change )
        {
            ChangeSortingLayer( _DefaultLayerName );

            Vector3 pos2 = transform_.localPosition;
            pos2.z -= _ScaleOffsetZ;
            transform_.localPosition = pos2;

            FadeOutCorner();
        }
        else
        {
            _ListMask.TouchEnable( true );
        }
    }

    /// <summary>
    /// Caches the references that Init needs and hooks the background click that starts a zoom-in.
    /// </summary>
    protected virtual void Start()
    {
        transform_ = transform;
        ori_pos_ = _RootContents.localPosition;
        scroll_ui_item_ = _ScrollArea.backgroundUIItem;
        scroll_ui_item_.OnClickUIItem += this.OnClickScrollArea;
        box_collider_ = scroll_ui_item_.GetComponent< Collider >() as BoxCollider;

        _Scroll.OnScroll += this.OnScrollBar;

        if( null == _Camera )
        {
            _Camera = Camera.main;
        }
    }

    /// <summary>
    /// Creates item i under _ContentTransform and, when a bone prefab exists, a matching bone at
    /// the same local position.
    /// </summary>
    void AddItem( List<T3> data_list, int i, bool touchable )
    {
        // 子生成
        T2 item = UnityEngine.Object.Instantiate(_ItemPrefab) as T2;
        item_list_.Add(item);

        if (touchable)
        {
            item.SetData(data_list[i], touchable);
            item.SetOnSelect(this.Select);
            OnEndScale += item.OnEndScale;
        }
        else
        {
            item.SetData(new T3(), touchable);
            item.SetOnSelect(this.Select);
        }

        item.SetOnEndSelectAnim(EndSelectAnimation);
        item.TouchEnabled(false);
        // The index is zero-padded to four digits, so index 7 gives the suffix "0007".
        item.gameObject.name = _ItemPrefab.name + i.ToString("D4");

        Vector3 pos = Vector3.zero;
        // Centres the item in its row. Example: with height 100 and margin 10, item 2 sits at y =
        // -220 - 50 = -270.
        pos.y = -i * (_ItemSize.y + _Margin) - _ItemSize.y / 2;

        Transform item_transform = item.transform;
        item_transform.parent = _ContentTransform;
        item_transform.localPosition = pos;
        item_transform.localRotation = Quaternion.identity;
        item_transform.localScale = Vector3.one;

        // 背景作成
        if( null != _BonePrefab )
        {
            Transform bone = UnityEngine.Object.Instantiate( _BonePrefab ) as Transform;
            bone_list_.Add( bone );
            bone_sprite_.Add( bone.GetComponent<tk2dSprite>() );
            // A bone without ChangeSortingLayer is still faded but keeps its sorting layer.
            ChangeSortingLayer cl = bone.GetComponent<ChangeSortingLayer>();
            if( null != cl )
            {
                bone_sorting_.Add( cl );
            }

            bone.parent = _BoneContentTransform;
            bone.localPosition = pos;
            bone.localRotation = Quaternion.identity;
            bone.localScale = Vector3.one;
        }
    }

    void OnMouse1( Vector2 pos )
    {
        DownScrollAreaOutOfRange( pos );
    }

    void OnTouch( Touch touch )
    {
        OnMouse1( touch.position );
    }

    /// <summary>
    /// Listens for touch-downs only while enabled, so taps outside the list can close the enlarged
    /// view.
    /// </summary>
    void OnEnable()
    {
        IT_Gesture.onTouchDownE += OnTouch;
    }

    void OnDisable()
    {
        IT_Gesture.onTouchDownE -= OnTouch;
    }

    void Destroy()
    {
        scroll_ui_item_.OnClickUIItem -= OnClickScrollArea;
        _Scroll.OnScroll -= _ListColumn.OnScroll;
        _Scroll.OnScroll -= OnScrollBone;
        _Scroll.OnScroll -= this.OnScrollBar;
    }

    void SetScrollAreaLine()
    {
        float base_size = _ScrollAreaLine.Collection.halfTargetHeight * 2;
        _ScrollAreaLine.dimensions = _ScrollArea.VisibleAreaLength * base_size;

        Color new_color = _ScrollAreaLine.color;
        new_color.a = 0.0f;

        UpdateScrollAreaLineColor( new_color );
    }

    /// <summary>
    /// Starts a zoom-in only when the list is at normal size, idle, not scrolling and not being
    /// dragged.
    /// </summary>
    void OnClickScrollArea( tk2dUIItem ui_item )
    {
        if (is_scaling_ || current_value_ == 1)
        {
            return;
        }

        if (_Scroll.is_scrolling)
        {
            return;
        }

        if( _Scroll.drag_state != AreaScroll.DragState.None )
        {
            return;
        }

        ScaleUpAnimation();
    }

    /// <summary>
    /// While enlarged and idle, a touch whose ray hits something but not this object zooms out. A
    /// touch that hits nothing changes nothing.
    /// </summary>
    void DownScrollAreaOutOfRange( Vector3 touch_pos )
    {
        if (_Scroll.is_scrolling)
        {
            return;
        }

        if (is_scaling_ || current_value_ == 0)
        {
            return;
        }

        Ray        ray = _Camera.ScreenPointToRay( touch_pos );
        RaycastHit[] hits = Physics.RaycastAll( ray );

        if( null != hits && 0 < hits.Length )
        {
            int ret = System.Array.FindIndex( hits, _s => _s.transform == transform_ );
            if( -1 == ret )
            {
                ScaleDown();
            }
        }
    }

    void OnUpdateScaleScrollList( Vector3 scale )
    {
        _ContentTransform.localScale = scale;
        _ListColumn.SetScale( scale.x );
        SetBoneScale( scale.x );
    }

    /// <summary>
    /// Used by the position tween and by Init, so the column and bones always follow the content
    /// offset.
    /// </summary>
    void OnUpdateMoveScrollList( Vector3 pos )
    {
        content_transform_.localPosition = pos;
        _ListColumn.OnScroll( content_transform_.localPosition );
        OnScrollBone( content_transform_.localPosition );
    }

    /// <summary>
    /// Runs every frame of the zoom tween, interpolating content length, content scale, visible
    /// area, collider, masks, bars, root position and background from the zoom fraction.
    /// </summary>
    void OnUpdateScale( float value )
    {
        float      target_value = Mathf.Lerp( 1, _ListScale, value );

        _ScrollArea.ContentLength = content_length_ * target_value;

        Vector3   s = Vector3.one * target_value;
        s.z = 1;
        OnUpdateScaleScrollList( s );

        Vector2    area_length = Vector2.zero;
        area_length.x = Mathf.Lerp( area_length_.x, area_length_.x * _ListScale, value );
        area_length.y = Mathf.Lerp( area_length_.y, area_length_.y * _ListScale, value );
        _ScrollArea.VisibleAreaLength = area_length;

        Vector3 v3 = box_collider_.size;
        v3.x = _ScrollArea.VisibleAreaLength.x;
        v3.y = _ScrollArea.VisibleAreaLength.y;
        box_collider_.size = v3;

        // Shifts the collider centre by half the extra item width, plus the same fraction of the
        // root's travel toward target_pos_.
        Vector3 v31 = box_collider_.center;
        float tmp = Mathf.Lerp( 1, _ListScale, value );
        v31.x = _ItemSize.x / 2 * ( tmp - 1 ) + ( target_pos_.x - ori_pos_.x ) * value;
        v31.y = -box_collider_.size.y / 2 + ( target_pos_.y - ori_pos_.y ) * value;
        box_collider_.center = v31;

        _ListMask.UpdateMask( box_collider_.size );

        if( _BoneContentTransform != null )
        {
            Vector2 bone_size = _BoneSize;
            bone_size.y += _ScrollArea.VisibleAreaLength.y - _ItemSize.y;
            _ListMask.UpdateBoneMask( _BoneOffset, bone_size );
        }

        // バー
        Vector2 content_length = content_length_ * Mathf.Lerp( 1, _ListScale, value );
        if( null != _ScrollBarX )
        {
            _ScrollBarX.UpdateBar( content_length, _ScrollArea.VisibleAreaLength, value );
        }
        if( null != _ScrollBarY )
        {
            _ScrollBarY.UpdateBar( content_length, _ScrollArea.VisibleAreaLength, value );
        }

        // リストのルート位置を補正
        // スクロール範囲は動かしてないので
        _RootContents.localPosition = Vector3.Lerp( ori_pos_, target_pos_, value );

        // リスト背景の部分の描画を変える
        Color bg_color = _BGMask.color;
        // The dimming background reaches half opacity when fully enlarged.
        bg_color.a = value * 0.5f;
        _BGMask.color = bg_color;

        // 背景スケール。（ボーン。カーソルの大きさがおかしくなってしまうので。）
        Vector3 scale = Vector3.one;
        scale.x = Mathf.Lerp( 1, _ListScale, value );
        scale.y = Mathf.Lerp( 1, _ListScale, value );
        _ListBG.localScale = scale;
    }

    void UpdateScrollAreaLineColor( Color new_color )
    {
        _ScrollAreaLine.color = new_color;
    }

    void InitScrollBar()
    {
        if( null != _ScrollBarX )
        {
            _ScrollBarX.Init( _ScrollArea.ContentLength, _ScrollArea.VisibleAreaLength );
        }
        if( null != _ScrollBarY )
        {
            _ScrollBarY.Init( _ScrollArea.ContentLength, _ScrollArea.VisibleAreaLength );
        }
    }

    /// <summary>
    /// Only the horizontal bar is faded; the value argument is not used here.
    /// </summary>
    void FadeScrollBar( float fade_time, Vector2 value, bool is_fadein )
    {
        if( null != _ScrollBarX )
        {
            _ScrollBarX.Fade( fade_time, is_fadein );
        }
    }

    /// <summary>
    /// Keeps the bone column vertically in step with the scroll offset, plus _BoneOffset.y.
    /// </summary>
    void OnScrollBone( Vector3 pos )
    {
        if( null == _BoneContentTransform )
        {
            return;
        }

        Vector3 offset = _BoneContentTransform.localPosition;
        offset.y = pos.y + _BoneOffset.y;
        _BoneContentTransform.localPosition = offset;
    }

    /// <summary>
    /// Scales the bone container by the zoom factor and each bone by its inverse, so bones keep
    /// their drawn size while their spacing grows. At factor 2, each bone's local scale is 0.5.
    /// </summary>
    void SetBoneScale( float scale )
    {
        if( null == _BoneContentTransform )
        {
            return;
        }

        _BoneContentTransform.localScale = Vector3.one * scale;
        for (int i = 0; i < bone_list_.Count; i++)
        {
            bone_list_[i].localScale = Vector3.one / scale;
        }
    }

    void SetBarValue( Vector2 value )
    {
        if( null != _ScrollBarX )
        {
            _ScrollBarX.SetTargetValue( value.x );
        }
        if( null != _ScrollBarY )
        {
            _ScrollBarY.SetTargetValue( value.y );
        }
    }

    /// <summary>
    /// Converts the content offset into a 0..1 bar position. Horizontal offsets run negative as
    /// content moves left, so x is negated; y is used as is. Each axis is clamped to its range, and
    /// an empty range gives 0.
    /// </summary>
    void OnScrollBar( Vector3 pos )
    {
        Vector2 max_value = _ScrollArea.ContentLength - _ScrollArea.VisibleAreaLength;
        Vector2 tmp_val = content_transform_.localPosition;
        Vector2 target_value = Vector2.zero;

        if( null != _ScrollBarX )
        {
            tmp_val.x = Mathf.Clamp( -tmp_val.x, 0, max_value.x );
            
            target_value.x = max_value.x == 0 ? 0 : tmp_val.x / max_value.x;
            
            _ScrollBarX.OnScroll( target_value.x );
        }
        if( null != _ScrollBarY )
        {
            tmp_val.y = Mathf.Clamp( tmp_val.y, 0, max_value.y );

            target_value.y = max_value.y == 0 ? 0 : tmp_val.y / max_value.y;

            _ScrollBarY.OnScroll( target_value.y );
        }
    }

    /// <summary>
    /// Does nothing when no layer changer is assigned. Otherwise it also moves every item and every
    /// bone that has a ChangeSortingLayer.
    /// </summary>
    void ChangeSortingLayer(string sort_name)
    {
        if (null == _ChangLayer)
        {
            return;
        }

        _ChangLayer.SetSortingLayer(sort_name);

        foreach (var item in item_list_)
        {
            item.ChangeSortingLayer( sort_name );
        }

        foreach( ChangeSortingLayer cl in bone_sorting_ )
        {
            cl.SetSortingLayer( sort_name );
        }
    }

    /// <summary>
    /// First step of the zoom-in chain: bones fade out, then the corners fade in, then ScaleUp
    /// runs.
    /// </summary>
    void ScaleUpAnimation()
    {
        if (is_scaling_)
        {
            return;
        }

        is_scaling_ = true;

        ui_manager_.ReturnIconColActive( false );

        FadeOutBone();
    }

    /// <summary>
    /// Last step of the zoom-out chain: disables the mask's touch and hides the background mask
    /// renderer.
    /// </summary>
    void ScaleDownComplete()
    {
        _ListMask.TouchEnable( false );

        _BGMask.GetComponent<Renderer>().enabled = false;
        
        ui_manager_.ReturnIconColActive( true );
    }

    void FadeInBone()
    {
        FadeBone( 0, 1, "ScaleDownComplete");
    }

    void FadeOutBone()
    {
        FadeBone( 1, 0, "FadeInCorner");
    }

    /// <summary>
    /// With no bone sprites, the named next step is sent at once so the chain still advances.
    /// </summary>
    void FadeBone( float start, float end, string complete )
    {
        if( 0 == bone_sprite_.Count )
        {
            gameObject.SendMessage( complete );
            return;
        }

        Hashtable hash;
        hash = new Hashtable();
        hash[ "name" ] = "BoneFade";
        hash[ "from" ] = start;
        hash[ "to" ] = end;
        hash[ "time" ] = bone_fade_time_;
        hash[ "onupdate" ] = "OnUpdateBoneFade";
        hash[ "onupdatetarget" ] = gameObject;
        hash[ "oncomplete" ] = complete;
        hash[ "oncompletetarget" ] = gameObject;
        hash[ "easetype" ] = iTween.EaseType.easeOutQuint;
        iTween.ValueTo(gameObject, hash);
    }

    void OnUpdateBoneFade( float value )
    {
        foreach( tk2dSprite bone in bone_sprite_ )
        {
            Color c = bone.color;
            c.a = value;
            bone.color = c;
        }
    }

    void FadeInCorner()
    {
        FadeCorner( 0, 1, "ScaleUp" );
    }

    void FadeOutCorner()
    {
        FadeCorner( 1, 0, "FadeInBone" );
    }

    /// <summary>
    /// Like FadeBone: an empty corner list forwards straight to the next step.
    /// </summary>
    void FadeCorner( float start, float end, string complete )
    {
        if( 0 == _CornerList.Count )
        {
            gameObject.SendMessage( complete );
            return;
        }

        Hashtable hash;
        hash = new Hashtable();
        hash[ "name" ] = "CornerFade";
        hash[ "from" ] = start;
        hash[ "to" ] = end;
        hash[ "time" ] = corner_fade_time_;
        hash[ "onupdate" ] = "OnUpdateCornerFade";
        hash[ "onupdatetarget" ] = gameObject;
        hash[ "oncomplete" ] = complete;
        hash[ "oncompletetarget" ] = gameObject;
        hash[ "easetype" ] = iTween.EaseType.easeOutQuint;
        iTween.ValueTo(gameObject, hash);
    }

    void OnUpdateCornerFade( float value )
    {
        foreach( tk2dSprite c in _CornerList )
        {
            Color color = c.color;
            color.a = value;
            c.color = color;
        }
    }

    /// <summary>
    /// ScaleUp does not check is_scaling_, because ScaleUpAnimation has already set it at the start
    /// of the chain.
    /// </summary>
    void ScaleUp()
    {
        SetScale(1.0f, Vector3.zero);
    }

    /// <summary>
    /// Ignored while another zoom is running; SetScale leaves is_scaling_ set until OnCompleteScale
    /// clears it.
    /// </summary>
    void ScaleDown()
    {
        if (is_scaling_)
        {
            return;
        }

        is_scaling_ = true;
        
        SetScale(0.0f, Vector3.zero);
    }
}
