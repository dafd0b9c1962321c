/*
 * Runs the sell dialog for one resource. SaleWindowInit fills the dialog from a ResourcesData, the
 * up and down buttons change the quantity between 1 and the owned count, and OK sells that
 * quantity, refreshes the resource list and fades out. Fading is driven by iTween, which calls
 * FadeUpdate and SaleWindowEnd by name on the GameObject, so those method names must match the
 * strings. Start wires the four buttons; the window stays hidden until SaleWindowInit activates
 * it.
 */
using UnityEngine;
using System.Collections;
using TPP.MB;
using TPP.MB.Regist;
using TPP.MB.Unity;

// リソース売却ウィンドウ
// UIではサイハイ
public class ResourcesSaleWindow : MonoBehaviour {

    /////////////////////////////
    //  inspector
    /////////////////////////////
    [SerializeField]
    private ListWindowManager listmanage_ = null;
    [SerializeField]
    private SaleButton ok_button_;
    [SerializeField]
    private SaleButton cancel_button_;
    [SerializeField]
    private SaleCountButton count_up_button_;
    [SerializeField]
    private SaleCountButton count_down_button_;
    [SerializeField]
    private LocalizeTextMesh text_name_;         // アイテムネーム
    [SerializeField]
    private LocalizeTextMesh text_inventory_;    // 所持数
    [SerializeField]
    private LocalizeTextMesh text_price1_;       // アイテム単価１
    [SerializeField]
    private LocalizeTextMesh text_price2_;       // アイテム単価２
    [SerializeField]
    private LocalizeTextMesh text_count_;        // 個数
    [SerializeField]
    private LocalizeTextMesh text_finalprice_;   // 合計金額
    [SerializeField]
    private LocalizeTextMesh text_allgmp_;       // 表示金額
    [SerializeField]
    private TextArrayColor text_array_color_;
    [SerializeField]
    private SpriteArrayColor sprite_array_color_;
    [SerializeField]
    private float fade_time_ = 0.1f;

    // テクスチャを設定する場所
    [SerializeField]
    private Renderer TexRender;
    [SerializeField]
    private SelectItem SelectItem_ = null;
    [SerializeField]
    private ResourcesList ResList_ = null;

    private TPP.MB.Unity.ResourcesData data_;
    // 単価
    private int price_value_;
    // 個数
    private int count_value_;
    // 所持数
    private int inventory_value_;
    // 所有金額
    private int gmp_;

    /////////////////////////////
    //  method
    /////////////////////////////
    void Start() {
        if( ok_button_ ) {
            ok_button_.SetEvent = Ok;
        }
        if( cancel_button_ ) {
            cancel_button_.SetEvent = Cancel;
        }

        if( count_up_button_ ) {
            count_up_button_.SetEvent = CountUP;
        }
        if( count_down_button_ ) {
            count_down_button_.SetEvent = CountDown;
        }
    }

    // サイハイウィンドウの設定
    public void SaleWindowInit( TPP.MB.Unity.ResourcesData data ) {

        // ExtraWindowを開く
        if( listmanage_ ) {
            // The fade-in starts only when the list manager has opened and calls back FadeIn;
            // without a manager the window stays at alpha 0 from the FadeUpdate(0) below.
            listmanage_.Open(FadeIn);
        }

        // オブジェクトを表示する
        this.gameObject.SetActive( true );

        // SelectItemのスクリプトの処理を呼び出す
        SelectItem_.CopyTexture( TexRender.material );

        // lua関数へアクセスするためにとっておいておく;
        data_ = data;

        // 個数初期化
        count_value_ = 1;

        // 値段初期化
        price_value_ = data.price;

        // 所持数
        inventory_value_ = data.usable_count;

        // 所有金額
        gmp_ = MotherBaseManager.GetGmp();

        // テキスト更新
        if( text_name_ ) {
            text_name_.Key = data.name;
        }
        if( text_inventory_ ) {
            text_inventory_.SetText( inventory_value_.ToString() );
        }
        if( text_price1_ ) {
            text_price1_.SetText( price_value_.ToString() );
        }
        if( text_price2_ ) {
            text_price2_.SetText( price_value_.ToString() );
        }

        // カウント値の更新
        CountUpdate();

        // Starting at alpha 0 hides all texts and sprites and disables the OK button and the
        // texture until the fade-in raises them.
        FadeUpdate(0);

    }


    // ウィンドウを閉じる
    public void SaleWindowEnd() {

        // publicから見えないようにオブジェクトは消しておく
        this.gameObject.SetActive( false );

        // ExtraWindowを閉じる
        if( listmanage_ ) {
            listmanage_.Close(null);
        }
    }

    // フェードイン
    private void FadeIn() {
        Fade( 0f, 1f, this.fade_time_, 0f, null );
    }

    // フェードアウト
    private void FadeOut() {
        // When the fade-out ends, iTween calls SaleWindowEnd, which hides the object and closes
        // the list manager.
        Fade( 1f, 0f, this.fade_time_, 0f, "SaleWindowEnd" );
    }

    // フェード
    void FadeUpdate( float value ) {
        if( this.text_array_color_ ) {
            this.text_array_color_.SetAlpha( value );
        }
        if( this.sprite_array_color_ ) {
            this.sprite_array_color_.SetAlpha( value );
        }
        // The OK button gets half alpha when the current quantity cannot be sold. Because
        // SaleButton enables input only at exactly 1, the button is then untouchable, and it also
        // stays untouchable during every fade step below 1.
        this.ok_button_.alpha = data_.CanSale( count_value_ ) ? value : value * 0.5f;
        // The texture renderer is shown only at full opacity, so it appears at the end of the
        // fade-in and vanishes on the first fade-out step.
        this.TexRender.enabled = value == 1f;
    }
    /// <summary>
    /// Builds an iTween ValueTo from start to end over time seconds after delay. Each step calls
    /// FadeUpdate with the current value, and complete_func, if given, is called on this GameObject
    /// when the tween ends.
    /// </summary>
    void Fade( float start, float end, float time, float delay, string complete_func ) {
        Hashtable ht = new Hashtable();
        ht[ "from" ] = start;
        ht[ "to" ] = end;
        ht[ "time" ] = time;
        ht[ "delay" ] = delay;
        ht[ "onupdate" ] = "FadeUpdate";
        ht[ "onupdatetarget" ] = this.gameObject;
        if( !string.IsNullOrEmpty(complete_func) ) {
            ht[ "oncomplete" ] = complete_func;
            ht[ "oncompletetarget" ] = this.gameObject;
        }
        iTween.ValueTo( this.gameObject, ht );
    }


    // 決定
    private void Ok() {

        // 売却
        data_.Sale( count_value_ );

        // 更新
        ResList_.Refresh();

        // 閉じる
        FadeOut();
        
    }

    // 罰
    private void Cancel() {
        // ウィンドウを閉じる
        FadeOut();
    }

    // count++
    private void CountUP() {
        // The quantity can only rise up to the owned count; with 5 owned it stops at 5. The OK
        // alpha is then reset to 1 or 0.5 from CanSale for the new quantity.
        if( count_value_ < inventory_value_ ) {
            count_value_++;
            CountUpdate();
            ok_button_.alpha = data_.CanSale( count_value_ ) ? 1f : 0.5f;
        }
    }

    // count--
    private void CountDown() {
        // The quantity never drops below 1.
        if( count_value_ > 1 ) {
            count_value_--;
            CountUpdate();
            ok_button_.alpha = data_.CanSale( count_value_ ) ? 1f : 0.5f;
        }
    }

    // count変更時に所有金額を再計算する
    // 内容がデカイのとScriptによる変更もあるか分からない為　Updateまとめましたわ
    private void CountUpdate() {

        // 個数と値段の計算頭悪いです
        // 個数更新
        if( text_count_ ) {
            text_count_.SetText( count_value_.ToString() );
        }

        // 購入額更新
        int price = price_value_ * count_value_;
        if( text_finalprice_ ) {
            text_finalprice_.SetText( price.ToString() );
        }

        // 所有金額更新
        int s = gmp_ + price; 
        // big mo money
        s = Mathf.Min( s, 999999990 );
        // s holds current GMP plus the sale total, capped at 999999990; with GMP 5000 and a total
        // of 300 it shows 5300.
        if( text_allgmp_ ) {
            text_allgmp_.SetText( s.ToString() );
        }

    }

}
