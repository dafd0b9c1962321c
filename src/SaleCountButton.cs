/*
 * Touch button for stepping a count: it fires its Action once on press and, once the button has
 * been held for wait_time_ seconds, fires it again on every frame until release.
 */
using UnityEngine;
using System;

// サイハイカウンター
public class SaleCountButton : ITouchIcon {

    // 押しっぱなしで呼ぶまでの時間
    [SerializeField]
    private float wait_time_ = 1.0f;

    // 絵凡 押しっぱなしに
    private float touch_time_;
    // 押下可
    private bool push_;

    public Action event_;

    // イベント設定
    public Action SetEvent {
        set {
            this.event_ = value;
        }
    }

    void Update() {
        // 押しっぱなし時の処理
        if( this.push_ ) {
            touch_time_ -= Time.deltaTime;
            // touch_time_ is not reset after reaching 0, so once the wait has passed the event
            // runs on every Update; with the default wait that is every frame after 1 second.
            if( touch_time_ <= 0 ) {
                if( event_ != null ) {
                    event_();
                }
            }
        }
    }

    protected override void OnUp() {
        base.OnUp();
        touch_time_ = 0f;
        push_ = false;
    }

    protected override void OnDown() {
        base.OnDown();
        touch_time_ = wait_time_;
        push_ = true;
        if( event_ != null ) {
            event_();
        }
    }
}
