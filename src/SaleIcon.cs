/*
 * Icon that opens the sell window for the item currently chosen in SelectItem. While touch is
 * turned off through TouchActive, it ignores press, release and click and is drawn at half alpha.
 */
using UnityEngine;
using TPP.MB;
using TPP.MB.Unity;
using TPP.MB.Regist;

// リソース売却確認ダイアログホストアイコン
public class SaleIcon : ITouchIcon {

    /////////////////////////////
    //  inspector
    /////////////////////////////
    // ウィンドウ本体
    [SerializeField]
    private ResourcesSaleWindow window_ = null;
    // 捨てる物を保存しておくスクリプト
    [SerializeField]
    private SelectItem select_item_ = null;

    // タッチ有効かどうか
    private bool touch_active_ = true;

    /////////////////////////////
    //  method
    /////////////////////////////

    protected override void OnUp() {
        if( !touch_active_ ) {
            return;
        }
        base.OnUp();
    }

    protected override void OnDown() {
        if( !touch_active_ ) {
            return;
        }
        base.OnDown();
    }

    protected override void OnClick() {
        if( !touch_active_ ) {
            return;
        }

        // Noneが選ばれているときは無視
        if (!select_item_) {
            return;
        }

        // A click while the window is already active does nothing, so an open dialog is not
        // initialised again.
        if( window_ && !window_.gameObject.activeSelf ) {
            ResourcesItemData data = select_item_.ListSelectItem;
            window_.SaleWindowInit( data.param_ );
        }
    }

    public void TouchActive( bool active ) {
        this.touch_active_ = active;
        if( active ) {
            SetAlpha( 1 );
        } else {
            SetAlpha( 0.5f );
        }
    }
}
