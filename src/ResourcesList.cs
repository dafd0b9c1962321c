/*
 * Builds and maintains the resource list: a resource type is mapped to a category, matching
 * ResourcesItemData entries are collected and handed to the base list, and every row then redraws
 * itself. When the category is invalid, the list shows every entry of the processing-count table
 * instead of a category filter. Selecting a row forwards its data to the SelectItem component.
 * Clear destroys the row objects along with the base list state.
 */
using UnityEngine;
using System.Collections.Generic;
using TPP.MB;
using TPP.MB.Regist;
using TPP.MB.Unity;

// リソースリスト
public class ResourcesList : NewBaseList<ResourcesList,ResourcesListItem,ResourcesItemData> {

    /////////////////////////////
    //  private
    /////////////////////////////
    private List<ResourcesItemData> itemdata_list_;
    // カテゴリー
    private ResourceCategory current_category = ResourceCategory.RESOURCE_CATEGORY_INVALID;
    // 選択情報更新機能
    [SerializeField]
    private SelectItem select_update_ = null;

    /////////////////////////////
    //  method
    /////////////////////////////

    // 更新
    public void Refresh() {
        // アイテムをすべて更新
        foreach( var item in item_list_ ) {
            // Each row rereads its counts and texts from its ResourcesItemData, whose count
            // properties query the controller live, so calling this after a sale shows the new
            // numbers without rebuilding the list.
            item.Reflesh();
        }
    }

    // リスト生成
    public void Init() {
        // とりあえず
        bool is_raw = current_category == ResourceCategory.RESOURCE_CATEGORY_INVALID;

        // An invalid category selects the processing list. That happens in the start state and for
        // a type such as RawMetal that has no mapping. Any other category selects owned resources
        // filtered by that category, and the list is rebuilt from scratch each time.
        itemdata_list_ = GetDataList( this.current_category, is_raw );        
        base.Init( itemdata_list_ );

        // リフレッシュ
        Refresh();
    }

    // タイプが変更されたとき
    public void Change( ResourceType type ) {
        var next_category = ResourceTypeToResourceCategory( type );
        // Init runs only when the category really changes, so repeating a type, or switching
        // between two types that map to the same category, keeps the existing rows.
        if( this.current_category != next_category ) {
            this.current_category = next_category;
            Init();
        }
    }

    // タイプからカテゴリー情報を取得する
    private ResourceCategory ResourceTypeToResourceCategory( ResourceType type ) {

        // 初期値
        ResourceCategory category = ResourceCategory.RESOURCE_CATEGORY_INVALID;

        // RawMetal and any type without a case leave the result as RESOURCE_CATEGORY_INVALID,
        // which Init treats as the processing list.
        switch( type ) {
            case ResourceType.Metal:
                category = ResourceCategory.RESOURCE_CATEGORY_MATERIAL;
                break;
            case ResourceType.RawMetal:
                break;
            case ResourceType.Plants:
                category = ResourceCategory.RESOURCE_CATEGORY_PLANT;
                break;
            case ResourceType.Vehicle:
                category = ResourceCategory.RESOURCE_CATEGORY_VEHICLE;
                break;
            case ResourceType.WalkerGiar:
                category = ResourceCategory.RESOURCE_CATEGORY_WALKER_GEAR;
                break;
            case ResourceType.WeaponPlaced:
                category = ResourceCategory.RESOURCE_CATEGORY_PLACEMENT;
                break;
            case ResourceType.Parasite:
                category = ResourceCategory.RESOURCE_CATEGORY_PARASITE;
                break;
            case ResourceType.Nucleus:
                category = ResourceCategory.RESOURCE_CATEGORY_NUCLEAR;
                break;
        }
        return category;
    }

    // ResourceCategory別
    // とりあえずRawMetal対応
    private List<ResourcesItemData> GetDataList( ResourceCategory category, bool is_raw ) {

        var list = new List<ResourcesItemData>();
                
        // 所有数リソースかどうか
        if( !is_raw ) {

            // テキトー
            int[] usable_counts = ResourceController.GetAllResourceUsableCount();
            // Only the array length is used: indices 0 to Length-1 are cast straight to
            // ResourceId, so the IDs must follow the order of the count array.
            for( int index = 0; index < usable_counts.Length; index++ ) {

                //  所有してなくてもリストに登録する

                // 除外するリソース
                if( index == 33 ) {
                    // Index 33 is left out of the owned-resource list whatever its category.
                    continue;
                }

                // パラメーター取得
                ResourcesData data = ResourcesData.Get( (ResourceId)index );
                // カテゴリーフィルタ
                if( data.category == category ) {
                    // processing_ false makes the row show the normal icon and usable_count.
                    var item = new ResourcesItemData();
                    item.processing_ = false;
                    item.param_ = data;
                    list.Add( item );
                }
            }
            
        }
        // 加工リソース採用
        else {
            
            // テキトー
            int[] processing_counts = ResourceController.GetAllMaterialProcessingCount();
            // No category filter here: every index of the processing-count table becomes a row
            // with processing_ set, so these rows show the pre-processing icon and
            // processing_count.
            for( int index = 0; index < processing_counts.Length; index++ ) {
                ResourcesData data = ResourcesData.Get( (ResourceId)index );
                var item = new ResourcesItemData();
                item.processing_ = true;
                item.param_ = data;
                list.Add( item );
            }
            
        }
                
        return list;
    }

    protected override void Start() {
        base.Start();
    }

    protected override void Select( ResourcesListItem list_item ) {
        // After the base selection, the chosen row's data is pushed to select_update_ when one is
        // assigned; without it, selection only changes the list's own state.
        base.Select( list_item );
        if( select_update_ ) {
            select_update_.SelectItemUpdate( list_item.data );
        }
    }

    public override void Clear () {
        base.Clear();
        _BoneManager.Clear();
        data_list_.Clear();
        // Row objects are destroyed and their slots nulled before item_list_ is emptied;
        // Object.Destroy only takes effect at the end of the frame, so the objects may still exist
        // briefly.
        int num = item_list_.Count;
        for( int i = 0; i < num; ++i ) {
            Object.Destroy( item_list_[i].gameObject );
            item_list_[i] = null;
        }
        item_list_.Clear();
    }

}
