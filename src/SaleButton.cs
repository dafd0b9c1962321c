/*
 * Touch button that calls the Action last assigned through SetEvent when clicked, and ties its
 * input to its opacity.
 */
using UnityEngine;
using System;

// サイハイ決定・とりけし
public class SaleButton : ITouchIcon {

    public Action event_;

    // イベント設定
    public Action SetEvent {
        set {
            this.event_ = value;
        }
    }

    protected override void OnClick() {
        if( event_ != null ) {
            event_();
        }
    }

    public float alpha {
        set {
            this.SetAlpha( value );
            // Input is enabled only at exactly full alpha, so any value below 1 leaves the button
            // untouchable.
            this._UIItem.enabled = value == 1f;
        }
    }
}
