/// <summary>
/// Turns an mgappErrorCode into the localization key of the message to show, using one switch. Many
/// codes share a key, for example the platform errors from broadcast, connect, receive and send all
/// return "SSMSG_8062". Any code without a case falls through to the default and returns its own
/// enum name from ToString, so a string is returned for every input.
/// </summary>
public static class mgappErrorCodeEXT {
	/// <summary>
	/// エラーメッセージ変換
	/// </summary>
	public static string ToErrorKey( this mgappErrorCode e ){
		switch (e) {
			// Cases are grouped by the prefix of the code: sign-in, broadcast, connect,
			// processing, receive, send and close come first.
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_SIGNIN_FAILED:					return "FAIL_SIGNIN_PS4";//認証失敗
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_SIGNIN_CANCELED:				return "CANCEL_SIGNIN_PS4";//認証キャンセル
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_BROADCAST_PLATFORM_ERROR:		return "SSMSG_8062";//プラットフォームエラー
			// Two connected-by-another-user codes, broadcast and connect, both return
			// "SSMSG_8067".
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_BROADCAST_NOT_FOUND:			return "SSMSG_8063";//ブロードキャストが見つからない
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_BROADCAST_INVALID_DATA:			return "SSMSG_8064";//ブロードキャストデータが不正
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_BROADCAST_CONNECTED:			return "SSMSG_8067";//他ユーザーが接続中
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_BROADCAST_INVALID_SIGNATURE:	return "SSMSG_8068";//ブロードキャストシグネチャーが不正
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_BROADCAST_XONE_NOT_FOUND:		return "ZERO_XONE";//Xbox Oneが見つからない
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_BROADCAST_PS4_FAILED:			return "FAIL_CONNECTION_PS4";//PS4との接続に失敗しました ！
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_BROADCAST_CANCELED:				return "CANCEL_CONNECTION_PS4";//PS4との接続がキャンセルされました ！
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_CONNECT_PLATFORM_ERROR:			return "SSMSG_8062";//プラットフォームエラー
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_CONNECT_NO_HOST:				return "SSMSG_8065";//ホストがいない
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_CONNECT_INVALID_HOST:			return "SSMSG_8066";//ホストが無効
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_CONNECT_CONNECTED:				return "SSMSG_8067";//他ユーザーが接続中
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_CONNECT_CONNECT_ERROR:			return "NETWORK_EROOR";//接続エラー
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_CONNECT_INVALID_LIVEID:			return "NOENTRY_XONE";//Live ID が不正・未登録
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_CONNECT_NOT_RUN_MGSGZ:			return "MGSVGZ_STARTUP";//MGSVサーバ起動中
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_CONNECT_XONE_NOT_RUN_MGSGZ:		return "XBONE_WAKEUP";//Xbox One スリープ中
			// "SSMSG_8069" covers three codes: invalid data, invalid cipher data and oversized
			// received data.
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_PROC_INVALID_DATA:				return "SSMSG_8069";//データが不正
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_PROC_NO_RESPONCE:				return "SSMSG_8070";//応答なし
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_PROC_INVALID_DATA_CIPHER:		return "SSMSG_8069";//データが不正
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_PROC_INVALID_HARD:				return "HARD_SETTING_EROOR";//本体設定エラー
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_PROC_NO_ONLINE_ACCOUNT:			return "NO_CONNECT_ACCOUNT";//ネットワーク接続されたアカウントがありません
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_PROC_OFFLINE_MODE:				return "NETWORK_EROOR2";//オフラインです
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_PROC_INVALID_USER:				return "ACCOUNT_INCOLLECT";//ユーザーが違います
			// The Xbox One inactive-title code and the PS4 disconnect code share "SSMSG_8060".
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_PROC_XONE_TITLE_INACTIVE:		return "SSMSG_8060";//ユーザーアカウントの同意に失敗しました
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_PROC_PS4_DISCONNECT:			return "SSMSG_8060";//PS4PlayTogetherとの切断を検知しました
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_RECV_PLATFORM_ERROR:			return "SSMSG_8062";//プラットフォームエラー
			// "SSMSG_8071" is returned for the receive, send and close-connection close codes;
			// send errors and oversized sends share "SSMSG_8073".
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_RECV_CLOSE:						return "SSMSG_8071";//接続切断
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_RECV_RECV_ERROR:				return "SSMSG_8072";//受信エラー
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_RECV_TOO_LARGE:					return "SSMSG_8069";//データが不正
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_SEND_PLATFORM_ERROR:			return "SSMSG_8062";//プラットフォームエラー
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_SEND_CLOSE:						return "SSMSG_8071";//接続切断
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_SEND_SEND_ERROR:				return "SSMSG_8073";//送信エラー
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_SEND_TOO_LARGE:					return "SSMSG_8073";//送信エラー
			case mgappErrorCode.MGSGZ_PS3_NET_ERROR_CLOSE_CLOSE:					return "SSMSG_8071";//接続切断

			// Image save and post failures each have their own key.
			case mgappErrorCode.RESULT_E_SAVE_IMAGE:								return "SSMSG_0809";//ファイルの保存に失敗
			case mgappErrorCode.RESULT_E_POST_IMAGE:								return "SSMSG_0805";//つぶやきに失敗

			// The no-network and tape no-network codes share "SSMSG_8076".
			case mgappErrorCode.RESULT_E_NONETWORK:									return "SSMSG_8076";//オフラインで実行された場合にこのエラーになる
			case mgappErrorCode.RESULT_E_NOWIFI:									return "SSMSG_8079";//Wi-iチェックエラー
			case mgappErrorCode.RESULT_E_INTERNET:									return "SSMSG_8059";//該当なし
			// "SSMSG_8013" is returned for nine codes: the six certificate, server, TMS and XUID
			// codes here, plus user abort, not found and the datalink JSON format code.
			case mgappErrorCode.RESULT_E_PSN_CERTIFY:								return "SSMSG_8013";//該当なし
			case mgappErrorCode.RESULT_E_PSN_TICKET:								return "SSMSG_8013";//該当なし
			case mgappErrorCode.RESULT_E_TCM_SERVER:								return "SSMSG_8013";//該当なし
			case mgappErrorCode.RESULT_E_TCM_CERTIFY:								return "SSMSG_8013";//該当なし
			case mgappErrorCode.RESULT_E_TMS:										return "SSMSG_8013";//該当なし
			case mgappErrorCode.RESULT_E_XUID:										return "SSMSG_8013";//該当なし
			// "SSMSG_8077" is returned for six codes: the database and JSON codes here, the PS4
			// no-user code and the two play data codes for a missing user or missing play data.
			case mgappErrorCode.RESULT_E_NOT_FOUND_IN_DB:							return "SSMSG_8077";//ゲームデータ未登録
			case mgappErrorCode.RESULT_E_USER_ABORT:								return "SSMSG_8013";//該当なし
			case mgappErrorCode.RESULT_E_JSON_FORMAT:								return "SSMSG_8077";//ゲームデータ未登録
			case mgappErrorCode.RESULT_E_JSON_NO_ITEM:								return "SSMSG_8077";//ゲームデータ未登録
			case mgappErrorCode.RESULT_E_NOT_FOUND:									return "SSMSG_8013";//該当なし
			case mgappErrorCode.RESULT_E_X1_NO_USER:								return "SSMSG_9060";// サインイン ユーザーがいません（Xbox One のみ）
			// Returns the literal key "RESULT_E_TMS", not the "SSMSG_8013" key that the
			// RESULT_E_TMS code itself maps to.
			case mgappErrorCode.RESULT_E_X1_INVALID_KEY:							return "RESULT_E_TMS";// GameInfo.xml 内の無効なキー
			case mgappErrorCode.RESULT_E_PS4_NO_USER:								return "SSMSG_8077";// サインイン ユーザーがいません（PS4 のみ）

			case mgappErrorCode.RESULT_E_TAPE_NO_NETWORK:							return "SSMSG_8076";//オフラインで実行された場合にこのエラーになる
			// The only case here whose name marks a warning (RESULT_W) rather than an error; it
			// still maps to a message key.
			case mgappErrorCode.RESULT_W_TAPE_MUTE:									return "BGM_OFF";//曲再生できず、消音中
			// "NO_PLATFORM" covers three tape codes: no platform, no authentication and no
			// database.
			case mgappErrorCode.RESULT_E_TAPE_NO_PLATFORM:							return "NO_PLATFORM";
			case mgappErrorCode.RESULT_E_TAPE_NO_AUTH:								return "NO_PLATFORM";
			case mgappErrorCode.RESULT_E_TAPE_TAPEFLAG_SERVER:						return "S_CONNECTION_EROOR";//サーバ接続エラー
			case mgappErrorCode.RESULT_E_TAPE_TAPEFLAG_FAILED:						return "FAIL_FLAGDATA";//Tapeフラグ読み込み失敗
			case mgappErrorCode.RESULT_E_TAPE_TAPEFLAG_BROKEN:						return "BAD_FLAGDATA";//Tapeフラグ読み込み失敗
			case mgappErrorCode.RESULT_E_TAPE_NO_DB:								return "NO_PLATFORM";
			case mgappErrorCode.RESULT_E_TAPE_DL_SERVER:								return "MUSIC_S_EROOR";//楽曲サーバ接続エラー
			// Download failure and memory allocation failure share "FAIL_MUSICDATA".
			case mgappErrorCode.RESULT_E_TAPE_DL_FAILED:							return "FAIL_MUSICDATA";//楽曲取得失敗
			case mgappErrorCode.RESULT_E_TAPE_DL_BROKEN:							return "BAD_MUSICDATA";//楽曲データ破損
			case mgappErrorCode.RESULT_E_TAPE_DL_MEMORY:							return "FAIL_MUSICDATA";//楽曲データ取得のためのメモリが確保できなかった
			case mgappErrorCode.RESULT_E_TAPE_PLAY_FAILED:							return "FAIL_PLAY";//楽曲再生に失敗

			case mgappErrorCode.RESULT_E_360DATALINK_JSON_FORMAT:					return "SSMSG_8013";//データ処理に失敗 プレイヤ用データリンクの内容が不正
			case mgappErrorCode.RESULT_E_360DATALINK_NOT_FOUND:						return "AUTH_FAIL";
			// Four login codes (network, datalink format, data format and input) share
			// "SSMSG_8059", as does RESULT_E_INTERNET.
			case mgappErrorCode.RESULT_E_MBLOGIN_DATALINK_NETWORK:					return "SSMSG_8059";
			case mgappErrorCode.RESULT_E_MBLOGIN_DATALINK_JSON_FORMAT:				return "SSMSG_8059";
			case mgappErrorCode.RESULT_E_MBLOGIN_DATA_FORMAT:						return "SSMSG_8059";
			case mgappErrorCode.RESULT_E_MBLOGIN_INPUT_ERROR:						return "SSMSG_8059";
			// All three nickname input errors (empty, invalid and too long) show the same
			// "MB_NICKNAME_ERROR10" message.
			case mgappErrorCode.RESULT_E_MBLOGIN_INPUT_ERROR_EMPTY:					return "MB_NICKNAME_ERROR10";
			case mgappErrorCode.RESULT_E_MBLOGIN_INPUT_ERROR_INVALID:				return "MB_NICKNAME_ERROR10";
			case mgappErrorCode.RESULT_E_MBLOGIN_INPUT_ERROR_LONG:					return "MB_NICKNAME_ERROR10";

			// Network and server failures for play data share "SSMSG_5013".
			case mgappErrorCode.RESULT_E_MBPLAYDATA_NETWORK:						return "SSMSG_5013";
			case mgappErrorCode.RESULT_E_MBPLAYDATA_JSON_FORMAT:					return "SSMSG_8064";
			case mgappErrorCode.RESULT_E_MBPLAYDATA_NO_USER:						return "SSMSG_8077";
			case mgappErrorCode.RESULT_E_MBPLAYDATA_NO_PLAYDATA:					return "SSMSG_8077";
			case mgappErrorCode.RESULT_E_MBPLAYDATA_SERVER:							return "SSMSG_5013";

			// Unlisted codes return their enum name as the key.
			default: 																return e.ToString();
		}
	}
}
