/*
 * Wraps one resource ID and goes to the ResourceController for everything about it: names, info
 * text, texture and icon paths, counts, category, cost payment and sale. The ResourceParam is read
 * once in the constructor, so price reflects the parameter at creation time. Every other property
 * queries the controller on each access, so counts are always current. Instances come only from
 * Get, which creates a new object on each call.
 */
namespace TPP.MB.Unity {
    // ResourceData
    public class ResourcesData {
        /// <summary>
        /// ResourceID
        /// </summary>
        [UnityEngine.SerializeField]
        private ResourceId id_;
        /// <summary>
        /// リソースパラメーター
        /// </summary>
        private TPP.MB.Regist.ResourceParam param_;

        // コンストラクタ
        private ResourcesData( ResourceId id ) {
            this.id_ = id;
            // The parameter lookup happens only here; price later reads this cached value.
            param_ = ResourceController.GetResourceParam( this.id_ );
        }

        /////////////////////////////
        //  プロパティ
        /////////////////////////////
        public ResourceId id {
            get {
                return id_;
            }
        }
        // 値段
        public int price {
            get {
                return param_.m_baseSalePrice;
            }
        }
        // リソース名
        public string name {
            get {
                return ResourceController.GetResourceNameLangMessageId( id_ );
            }
        }
        // リソース詳細
        public string info {
            get {
                return ResourceController.GetResourceInfoLangMessageId( id_ );
            }
        }
        // リソース画像テクスチャのパス
        public string texture_path {
            get {
                // The second argument selects the pre-processing variant: false here, true in the
                // *_of_before properties.
                return ResourceController.GetBeforeResourceImageTexturePath( id_, false );
            }
        }
        // リソースアイコンテクスチャのパス
        public string icon_path {
            get {
                return ResourceController.GetBeforeResourceIconTexturePath( id_, false );
            }
        }
        // 加工前リソース画像テクスチャのパス
        public string texture_path_of_before {
            get {
                return ResourceController.GetBeforeResourceImageTexturePath( id_, true );
            }
        }
        // 加工前リソースアイコンテクスチャのパス
        public string icon_path_of_before {
            get {
                return ResourceController.GetBeforeResourceIconTexturePath( id_, true ); 
            }
        }
        // 所有数
        public int usable_count {
            get {
                return ResourceController.GetResourceUsableCount( id_ );
            }
            // Setting a count writes straight through to the controller; nothing is stored in this
            // object.
            set {
                ResourceController.SetResourceUsableCount( id_, value );
            }
        }
        // 処理数
        public int processing_count {
            get {
                return ResourceController.GetResourceProcessingCount( id_ );
            }
            set {
                ResourceController.SetResourceProcessingCount( id_, value );
            }
        }
        // カテゴリー
        public ResourceCategory category {
            get {
                return ResourceController.ResourceIdToResourceCategory( id_ );
            }
        }
        // 支払えるか
        public bool CanPayCost( int resourceCount ) {
            return ResourceController.CanPayResourceCost( id_, resourceCount );
        }
        // 支払う
        public void PayCost( int resourceCount ) {
            ResourceController.PayResourceCost( id_, resourceCount );
        }
        // 売却できるか
        public bool CanSale( int resourceCount ) {
            // ResourcesSaleWindow uses this check to dim its OK button and calls Sale to carry out
            // the sale, which the controller performs.
            return ResourceController.CanSaleResource( id_, resourceCount );
        }
        // 売却
        public void Sale( int resourceCount ) {
            ResourceController.SaleResource( id_, resourceCount ); 
        }
        // リソースID指定からデータ
        public static ResourcesData Get( ResourceId id ) {
            // No caching: two calls with the same ID return separate objects that share nothing
            // but the controller's data.
            return new ResourcesData( id );
        }
        // 所有数一覧
        public static int[] GetAllResourceUsableCount() {
            return ResourceController.GetAllResourceUsableCount();
        }
        // 加工数一覧
        public static int[] GetAllMaterialProcessingCount() {
            return ResourceController.GetAllMaterialProcessingCount();
        }
    }
}
