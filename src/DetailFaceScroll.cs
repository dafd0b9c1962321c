/*
 * Scrolls a vertical item list in ItemContainer by dragging, with inertia, or tweens it to a given
 * y. Pressing the swipe collider subscribes to gesture drag events, whose deltas set a speed that
 * Update applies each frame while decaying it and clamping the position. Listeners get each new y
 * through on_scrolling, plus one on_end_scroll call after a drag-driven scroll stops.
 */
using System;
using System.Collections;
using UnityEngine;

public class DetailFaceScroll : MonoBehaviour
{
    [SerializeField]
    private BoxCollider SwipeArea;

    [SerializeField]
    private Transform ItemContainer;
    
    [SerializeField]
    private float ScrollSpeedRate = 0.1f;

    [SerializeField]
    private float InertiaTime = 0.1f;

    [SerializeField]
    private float AdjustSelectSpeed = 0.4f;

    [SerializeField]
    private float ScrollEndLine = 0.5f;

    private int item_count;

    private float scroll_rest_time_;
    private Vector3 scroll_speed_;

    private bool on_drag;
    private bool on_scroll;

    private Action<float> on_scrolling_;
    public Action<float> on_scrolling { set { on_scrolling_ = value; } }

    private Action on_end_scroll_;
    public Action on_end_scroll { set { on_end_scroll_ = value; } }

    /// <summary>
    /// Gives the collider one size_y per item and puts its center at minus half its height, so it
    /// extends downward from the origin. Any running tween and scroll state are reset.
    /// </summary>
    public void Setup(int count, float size_y)
    {
        var size = this.SwipeArea.size;
        var center = this.SwipeArea.center;

        item_count = count;

        size.y = size_y * item_count;
        center.y = -size.y / 2f;

        this.SwipeArea.size = size;
        this.SwipeArea.center = center;

        iTween.Stop(gameObject);
        ClearScroll();
    }

    /// <summary>
    /// iTween calls OnSmoothAdjust by name on each update, and that method also reports the y to
    /// on_scrolling.
    /// </summary>
    public void SmoothAdjust(float pos_y)
    {
        iTween.Stop(gameObject);
        ClearScroll();

        var hash = new Hashtable();
        hash["from"] = this.ItemContainer.localPosition.y;
        hash["to"] = pos_y;
        hash["time"]= AdjustSelectSpeed;
        hash["easetype"] = iTween.EaseType.easeOutCubic;
        hash["onupdate"] = "OnSmoothAdjust";
        hash["onupdatetarget"] = gameObject;
        hash["oncomplete"] = "OnSmoothAdjustEnd";
        hash["oncompletetarget"] = gameObject;
        iTween.ValueTo(gameObject, hash);
    }

    public void SetPositionY(float y)
    {
        iTween.Stop(gameObject);
        ClearScroll();
        _SetPositionY_(y);
    }

    private void _SetPositionY_(float y)
    {
        var pos = this.ItemContainer.localPosition;
        pos.y = y;
        this.ItemContainer.localPosition = pos;
    }

    private void ClearScroll()
    {
        scroll_rest_time_ = 0f;
        on_drag = false;
        on_scroll = false;
    }

    /// <summary>
    /// Only lists of two or more items can be dragged. A running adjust tween is paused rather than
    /// stopped, so a press that never moves lets OnDragEnd resume it.
    /// </summary>
    private void OnDragStart()
    {
        if (item_count > 1)
        {
            if (!on_scroll)
            {
                if (iTween.Count(gameObject) > 0)
                {
                    iTween.Pause(gameObject);
                }
            }

            scroll_rest_time_ = 0f;
            on_drag = true;
            IT_Gesture.onDraggingE += OnDragging;
        }
    }

    private void OnDragEnd()
    {
        if(on_drag)
        {
            if (!on_scroll)
            {
                if (iTween.Count(gameObject) > 0)
                {
                    iTween.Resume(gameObject);
                }
            }

            // A release at low speed stops the inertia at once, so the list halts where it was let
            // go.
            if (Mathf.Abs(scroll_speed_.y) < ScrollEndLine)
            {
                scroll_rest_time_ = 0f;
            }

            on_drag = false;
            IT_Gesture.onDraggingE -= OnDragging;
        }
    }

    private void OnDragging(DragInfo info)
    {
        on_scroll = true;

        // Each drag event refills the inertia, so the list keeps following the finger.
        scroll_rest_time_ = 1.0f;
        scroll_speed_ = info.delta * ScrollSpeedRate;
    }

    private void OnSmoothAdjustEnd()
    {
    }

    private void OnSmoothAdjust(float value)
    {
        this._SetPositionY_(value);
        if (on_scrolling_ != null)
        {
            on_scrolling_.Invoke(value);
        }
    }

    void Start()
    {
        var item = SwipeArea.GetComponent<tk2dUIItem>();
        item.OnDown += OnDragStart;
        item.OnRelease += OnDragEnd;
    }

    void OnDestroy()
    {
        IT_Gesture.onDraggingE -= OnDragging;
    }

    void Update()
    {
        UpdateScroll();
    }

    private void UpdateScroll()
    {
        if (scroll_rest_time_ > 0f)
        {
            // The upper limit is one item height times (count - 1). With 5 items of 100, the swipe
            // height is 500 and max_y is 400.
            float max_y =  SwipeArea.size.y / item_count * (item_count - 1);

            var pos = this.ItemContainer.localPosition;
            pos.y += this.scroll_speed_.y;
            pos.y = Mathf.Clamp(pos.y, 0f, max_y);
            this.ItemContainer.localPosition = pos;

            // Inertia falls by deltaTime / InertiaTime, and the speed is scaled by what remains.
            // With InertiaTime 0.1 and 0.02-second frames, it goes 1.0, 0.8, 0.6, and so on, so
            // movement ends within about five frames.
            scroll_rest_time_ = Mathf.Max(0, scroll_rest_time_ - Time.deltaTime / InertiaTime);
            scroll_speed_ *= scroll_rest_time_;

            if (on_scrolling_ != null)
            {
                on_scrolling_.Invoke(pos.y);
            }

            if (pos.y == 0f || pos.y == max_y)
            {
                scroll_rest_time_ = 0f;
            }

            if (Mathf.Abs(scroll_speed_.y) < ScrollEndLine)
            {
                scroll_rest_time_ = 0f;
            }
        }

        // Fires on_end_scroll once after a drag that moved, when the finger is up and the inertia
        // is used up.
        if(on_scroll && !on_drag && scroll_rest_time_ == 0)
        {
            on_scroll = false;
            if (on_end_scroll_ != null)
            {
                on_end_scroll_.Invoke();
            }
        }
    }
}
