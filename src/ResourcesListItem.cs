/*
 * One row of the resource list: it holds a ResourcesItemData through the base class and draws the
 * icon, name, price and count from it. It also shows a highlight object while the row is pressed.
 * The data's processing_ flag decides whether the row shows the pre-processing icon and processing
 * count, or the normal icon and usable count. Empty rows (is_exist false) hide the icon and blank
 * all texts.
 */
using UnityEngine;

// リソースリストのアイテム
public class ResourcesListItem : NewBaseListItem<ResourcesListItem, ResourcesItemData> {

    /////////////////////////////
    //  inspector
    /////////////////////////////
    [SerializeField]
    private LocalizeTextMesh text_name_;
    [SerializeField]
    private LocalizeTextMesh text_price_;
    [SerializeField]
    private LocalizeTextMesh text_inventory_;
    [SerializeField]
    private GameObject list_select_;
    [SerializeField]
    private tk2dSprite icon_;

    private bool select_;

    /////////////////////////////
    //  プロパティ
    /////////////////////////////
    public ResourcesItemData data {
        get {
            return this.data_;
        }
    }

    /////////////////////////////
    //  メソッド
    /////////////////////////////

    // 選択
    public override void Select( bool is_select ) {
        base.Select( is_select );

        // The selected row's collider is switched off, so it stops receiving touches until
        // Select(false) turns it back on.
        this._UIItem.GetComponent<Collider>().enabled = !is_select;
        SetSelectCursor( is_select );

        select_ = is_select;
    }

    // データのセット
    public override void SetData( ResourcesItemData data, bool is_exist ) {
        base.SetData( data, is_exist );

        // New data starts with the cursor hidden; Reflesh must still be called to draw the texts.
        SetSelectCursor( false );

    }

    // 更新
    public void Reflesh() {
        if( is_exist ) {

            this.icon_.gameObject.SetActive( true );

            // テクスチャ
            string texture_path = data_.processing_ ? this.data_.param_.icon_path_of_before : this.data_.param_.icon_path;
            icon_.SetSprite( texture_path );

            // 名前
            
            text_name_.Key = data.param_.name;

            // 値段
            text_price_.SetText( data.param_.price.ToString() );

            // 所持数
            int count = data_.processing_ ? data_.param_.processing_count : data_.param_.usable_count;
            text_inventory_.SetText( count.ToString() );

        } else {
            this.icon_.gameObject.SetActive( false );
            
            // 名前
            text_name_.Key = string.Empty;
            // The key is cleared before a single space is written, so the name field ends up
            // blank.
            text_name_.SetText( " " );
            
            // 値段
            text_price_.SetText( " " );

            // 所持数
            text_inventory_.SetText( " " );
        }
    }

    // CursorのOn,Off
    private void CursorChange() {
        select_ = !select_;
        SetSelectCursor( select_ );
    }

    // 押されているとき
    private void ButtonDown() {
        SetSelectCursor( true );
    }

    // 離したとき
    private void ButtonUp() {
        SetSelectCursor( false );
    }

    // セレクトカーソル設定
    private void SetSelectCursor( bool is_select ) {
        // The cursor object is optional; without it all cursor changes are ignored.
        if( list_select_ ) {
            list_select_.SetActive( is_select );
        }
    }

    /////////////////////////////
    //  mono
    /////////////////////////////
    private void OnEnable() {
        // Pressing shows the cursor and releasing hides it; the handlers are added here and
        // removed in OnDisable, so a row that is re-enabled does not subscribe twice.
        _UIItem.OnDown += ButtonDown;
        _UIItem.OnUp += ButtonUp;
    }

    private void OnDisable() {
        _UIItem.OnDown -= ButtonDown;
        _UIItem.OnUp -= ButtonUp;
    }

}
