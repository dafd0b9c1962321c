/*
 * Builds command messages as JSON text by string concatenation and sends each one through the
 * Companion given to the constructor. Map positions are turned by the IconManager into a fragment
 * that is appended as further members of the object, so that fragment must be valid member text.
 * Positions are flattened to z = 0, except for snipe points, which carry the icon's snipe height
 * in z.
 */
using UnityEngine;

// JSON送信
public class SendJsonManager {

    #region const
    private const string REQUEST_COLLECTION = "{\"cmd\":\"REQ_COLLECTION_SYSTEM\"}";
    private const string REQUEST_HERB = "{\"cmd\":\"REQ_HERB\"}";
    private const string REQUEST_SNIPE_POINT = "{\"cmd\":\"REQ_SNIPE_POINT\"}";
    #endregion
    
    #region private
    private IconManager icon_manager_;
    private Companion   companion_;
    #endregion

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public SendJsonManager( IconManager icon_manager, Companion companion ) {
        this.icon_manager_ = icon_manager;
        this.companion_ = companion;
    }

    /// <summary>
    /// マーカー設置の送信
    /// </summary>
    public void SendSetMarkerPossition( Vector3 pos ) {
        pos.z = 0;
        string json = "{\"cmd\":\"SET_MARKER\"," + icon_manager_.WorldPositionConvertToString( pos ) + "}";
        companion_.SendJSON( json );
    }

    /// <summary>
    /// マーカー削除の送信
    /// </summary>
    public void SendDeleatMarker( string id ) {
        string json = "{\"cmd\":\"SET_MARKER\",\"n\":\"" + id + " \"}";
        companion_.SendJSON( json );
    }

    /// <summary>
    /// マーカー全削除の送信
    /// </summary>
    public void SendAllDeleatMarker() {
        // Sends one SET_MARKER message per marker in the icon manager's list, each naming the
        // marker by its number_.
        if ( icon_manager_.GetMarkerList.Count > 0 ) {
            foreach( MarkerIconControl ctrl in icon_manager_.GetMarkerList ) {
                string json = "{\"cmd\":\"SET_MARKER\",\"n\":\"" + ctrl.number_ + "\"}";
                companion_.SendJSON( json );
            }
        }
    }

    /// <summary>
    /// ヘリ呼ぶ指示の送信
    /// </summary>
    public void SendCallHeli( string id ) {
        // The id is inserted without quotes, so it must already be a valid JSON value such as a
        // number.
        string json = "{\"cmd\":\"CALL_HELI\",\"id\":" + id + "}";
        companion_.SendJSON( json );
    }

    /// <summary>
    /// 補給を呼ぶ指示の送信
    /// </summary>
    public void SendSupply( Vector3 pos ) {
        pos.z = 0;
        string json = "{\"cmd\":\"CALL_SUPPLY\"," + icon_manager_.WorldPositionConvertToString( pos ) + "}";
        companion_.SendJSON( json );
    }

    /// <summary>
    /// スナイプポイントを作成する
    /// </summary>
    public void SendQuietSnipe( IconControl ctrl ) {
        Vector3 pos = ctrl.transform.position;
        pos.z = ctrl.snipe_height_;
        string json = "{\"cmd\":\"BUDDY_QUIET_SNIPE\",\"r\":" + ctrl.snipe_angle_ + "," + icon_manager_.WorldPositionConvertToString( pos ) + "}";
        companion_.SendJSON( json );
    }

    /// <summary>
    /// スパイ作戦の送信
    /// </summary>
    public void SendQuietEspionage( BuildIconControl ctrl ) {
        Vector3 pos = ctrl.transform.position;
        pos.z = 0;
        // The mini flag is true only when the icon's sprite id is 32.
        string json = "{\"cmd\":\"BUDDY_QUIET_ESPIONAGE\",\"n\":\"" + ctrl.cp_name_ + "\",\"rad\":" + ctrl.rad_ + ",\"mini\":" + ( ctrl.sprite_.spriteId == 32 ? "true":"false" ) + "," + icon_manager_.WorldPositionConvertToString( pos ) + "}";
        companion_.SendJSON( json );
    }

    /// <summary>
    /// リクエスト系
    /// </summary>
    public void SendRequests() {
        // Only the collection-system and snipe-point requests are sent, in that order.
        companion_.SendJSON( REQUEST_COLLECTION );
        companion_.SendJSON( REQUEST_SNIPE_POINT );
    }

}
