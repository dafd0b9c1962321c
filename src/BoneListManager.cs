/*
 * Holds the item objects created under one parent transform and moves that parent to follow the
 * scroll position. In light mode it also recycles items that have scrolled far out of view: each
 * one gets a new index and position just past the other end of the list. It fades the alpha of
 * every item through an iTween value tween and runs the pending callback once when the fade
 * completes. Setup places the mask and stores the counts that OnScroll's recycling reads. Add
 * fills the item list and Clear destroys it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 小骨リストマネージャー.
/// </summary>
public class BoneListManager : MonoBehaviour {

    //====================================================================================================
    // メンバ変数.
    //====================================================================================================

    // 親オブジェクト.
    [SerializeField]
    Transform _Parent;

    // 小骨プレハブ.
    [SerializeField]
    BoneListItem _Prefab;

    // 親オブジェクトのオフセット.
    [SerializeField]
    float _OffsetY;

    // 小骨表示サイズ.
    [SerializeField]
    Vector2 _Size = Vector2.zero;

    // マスク管理.
    [SerializeField]
    BoneListMask _Mask;

    // アニメデータ.
    [SerializeField]
    ExListAnimData _AnimData;

    // アニメーション後の呼び出し関数.
    Action call_back_;

    // リストのアイテムリスト.
    List<BoneListItem> item_list_ = new List<BoneListItem>();

    // 軽量化.
    bool is_light_;

    // スクロールにおいて表示するアイテム最大数.
    int count_;

    // スクロールして表示中のアイテム数 (スクロールしていないときの値).
    int draw_count_;

    // スクロール限界数.
    int limit_num_;

    // アイテム1つのサイズ.
    float item_size_y_;

    //====================================================================================================
    // パブリック関数.
    //====================================================================================================

    /// <summary>
    /// 初期設定.
    /// </summary>
    public void Setup(float size, bool is_light, int count, int draw_count, int limit_num, float item_size_y)
    {
        // 座標設定.
        var pos = _Parent.localPosition;
        // Centers the parent horizontally on _Size.x and sets y to 0; the mask is placed at this y
        // before OnScroll adds _OffsetY.
        pos.x = -_Size.x / 2f;
        pos.y = 0;
        _Parent.localPosition = pos;

        var p = (Vector2)pos;
        var s = _Size;
        // The mask height is the display height plus the extra size passed in; for example,
        // _Size.y 4 with size 2 gives a mask 6 high.
        s.y += size;

        // マスク設定.
        _Mask.SetBoneMask(p, s);

        // 表示の初期値設定のために呼ぶ
        is_light_ = is_light;
        count_ = count;
        draw_count_ = draw_count;
        limit_num_ = limit_num;
        item_size_y_ = item_size_y;

        // A zero scroll moves the parent's y to _OffsetY and, in light mode, runs a first
        // recycling pass with the counts stored just above.
        OnScroll(Vector3.zero);
    }

    /// <summary>
    /// スクロール時.
    /// </summary>
    /// <param name="scroll_pos"> 表示位置. </param>
    public void OnScroll(Vector3 scroll_pos)
    {
        if(null == _Parent){
            return;
        }

        var pos = _Parent.localPosition;
        pos.y = scroll_pos.y + _OffsetY;
        _Parent.localPosition = pos;

        // Without light mode only the parent moves, and items keep their indices and positions.
        if (false == is_light_){
            return;
        }

        // Items sit at y = item_half_y - item_size_y * index, so with size 1 index 0 sits at -0.5;
        // scroll_num is the top edge of the view in the same coordinates.
        var item_half_y = -item_size_y_ / 2f;
        var scroll_num = -pos.y + item_half_y;

        var count = Mathf.FloorToInt(limit_num_ / 2f);
        // Margin an item must pass before it is moved: with item size 1 and limit_num 5, count is
        // 2 and limit is 2.5.
        var limit = item_size_y_ * count - item_half_y;

        // The lowest and highest indices now in use mark where recycled items are attached.
        var indexs = item_list_.ConvertAll<int>(a => a.index).ToArray();
        var min_index = Mathf.Min(indexs);
        var max_index = Mathf.Max(indexs);

        var up_draw_item_list = new List<BoneListItem>();
        var down_draw_item_list = new List<BoneListItem>();

        foreach (var child in item_list_)
        {
            var child_pos_y = child.transform.localPosition.y;

            // The up distance is measured from the top edge and the down distance from the bottom
            // edge, draw_count_ items lower. Example: size 1, draw_count 3, parent y 4 gives
            // scroll_num -4.5; item 0 at -0.5 has up distance -4, below -2.5, so it has left over
            // the top.
            var up_pos_dist = (scroll_num - child_pos_y);
            var down_pos_dist = (scroll_num - item_size_y_ * draw_count_ - child_pos_y);

            if (up_pos_dist < -limit){
                up_draw_item_list.Add(child);
            } else if (down_pos_dist > limit){
                down_draw_item_list.Add(child);
            }
        }

        // Highest items come first, so they take indices max_index+1, +2, … in their current
        // order; the loop stops before any index reaches count_.
        up_draw_item_list.Sort((a, b) =>
        {
            return (int)((b.transform.localPosition.y - a.transform.localPosition.y) * 100);
        });

        foreach (var child in up_draw_item_list)
        {
            max_index += 1;
            if (max_index >= count_){
                break;
            }

            child.index = max_index;

            var pos2 = child.transform.localPosition;
            pos2.y = item_half_y - item_size_y_ * child.index;
            child.transform.localPosition = pos2;
        }

        // Lowest items come first, so they take min_index-1, -2, …; the loop stops before an index
        // would go below 0.
        down_draw_item_list.Sort((a, b) =>
        {
            return (int)((a.transform.localPosition.y - b.transform.localPosition.y) * 100);
        });

        foreach (var child in down_draw_item_list)
        {
            min_index -= 1;
            if (min_index < 0){
                break;
            }

            child.index = min_index;

            var pos2 = child.transform.localPosition;
            pos2.y = item_half_y - item_size_y_ * child.index;
            child.transform.localPosition = pos2;
        }
    }

    /// <summary>
    /// Sortingレイヤー変更.
    /// </summary>
    public void ChangeSortingLayer(string layer_name)
    {
        foreach (var child in item_list_){
            child.ChangeSortihgLayer(layer_name);
        }
        _Mask.ChangeSortingLayer(layer_name);
    }

    /// <summary>
    /// 小骨のアイテム追加設定.
    /// </summary>
    public void Add(Vector3 pos, int index)
    {
        // The item is reparented under _Parent and its local rotation and scale are reset, so pos
        // is in the parent's space; in light mode OnScroll later rewrites both index and y.
        var add = Instantiate(_Prefab) as BoneListItem;
        add.index = index;
        item_list_.Add(add);

        var ts = add.transform;
        ts.parent = _Parent;
        ts.localPosition = pos;
        ts.localRotation = Quaternion.identity;
        ts.localScale = Vector3.one;
    }

    /// <summary>
    /// アイテムをクリア.
    /// </summary>
    public void Clear()
    {
        // Each item object is destroyed before the list is emptied, so later scrolls and fades see
        // no items.
        for (int i = 0; i < item_list_.Count; ++i){
            Destroy(item_list_[i].gameObject);
            item_list_[i] = null;
        }

        item_list_.Clear();
    }

    //-----------------------------------------------
    // フェードイン.
    //-----------------------------------------------
    public void FadeIn(Action call_back)
    {
        // Each call replaces the pending callback, so only the callback from the latest FadeIn or
        // FadeOut runs.
        call_back_ = call_back;
        Fade(0f, 1f, _AnimData.BoneFadeInDelay);
    }

    //-----------------------------------------------
    // フェードアウト.
    //-----------------------------------------------
    public void FadeOut(Action call_back)
    {
        call_back_ = call_back;
        Fade(1f, 0f, _AnimData.BoneFadeOutDelay);
    }

    /// <summary>
    /// フェード処理.
    /// </summary>
    private void Fade(float start, float end, float delay)
    {
        if (item_list_.Count == 0){
            OnCompleteFade();
        }

        var param = new Hashtable();
        // iTween calls OnUpdateFade and OnCompleteFade by name on this gameObject; alpha moves
        // from start to end over BoneFadeTime after the given delay.
        param["name"] = "BoneFade";
        param["from"] = start;
        param["to"] = end;
        param["time"] = _AnimData.BoneFadeTime;
        param["delay"] = delay;
        param["onupdate"] = "OnUpdateFade";
        param["onupdatetarget"] = gameObject;
        param["oncomplete"] = "OnCompleteFade";
        param["oncompletetarget"] = gameObject;

        iTween.ValueTo(gameObject, param);
    }

    //-----------------------------------------------
    // アニメーション関連.
    //-----------------------------------------------

    // 更新.
    private void OnUpdateFade(float value)
    {
        foreach (var child in item_list_){
            child.SetAlpha(value);
        }
    }

    // 完了時.
    private void OnCompleteFade()
    {
        if (null != call_back_){
            // The callback is cleared before it runs, so one fade completion fires it at most once.
            var call_back = call_back_;
            call_back_ = null;
            call_back();
        }
    }

    private void OnDestroy()
    {
        // Stopping the tweens and dropping the callback keeps a running fade from calling back
        // after this object is destroyed.
        iTween.Stop(gameObject);
        call_back_ = null;
    }
}
