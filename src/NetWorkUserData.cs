/*
 * Runs server commands as Unity coroutines and applies the replies to game-side staff, section,
 * base, resource and cassette data. Each command builds a dictionary with a "msgid". SendCommand
 * turns it into JSON, optionally zlib-compresses and session-encrypts it, wraps it in an envelope
 * encrypted with static_cryptor_, and posts it in the "httpMsg" form field; ReceiveCommand removes
 * the same layers in reverse. CMD_GET_URLLIST fills device_server_, which SendCommand uses as its
 * default address. CMD_REQAUTH_HTTPS_APR sets session_key_ and session_cryptor_, and every later
 * request carries them. Results reach the caller through callbacks, and some failures also open an
 * error dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Collections;
using System;
using System.Security.Cryptography;
using Ionic.Zip;
using Ionic.Zlib;

/////////////////////////////////////////////////////////////////////////////////
//
//  ユーザーデータ
//
/////////////////////////////////////////////////////////////////////////////////
// ユーザーデータをダウンロード/アップロード
public class NetworkUserData
{
	/// <summary>
	/// Named values for SendCommand's _compress flag.
	/// </summary>
	private const bool Compress    = true;
	private const bool NoCompress  = false;
	/// <summary>
	/// Stays null until authentication succeeds; while it is non-null, outgoing payloads are
	/// session-encrypted and IsSessioned reports true.
	/// </summary>
	private BlowFishCS.BlowFishPKCS5 session_cryptor_	= null;
	/// <summary>
	/// Encrypts the outer envelope of every request and decrypts every response body, whether or
	/// not a session exists.
	/// </summary>
	private BlowFishCS.BlowFishPKCS5 static_cryptor_ = new BlowFishCS.BlowFishPKCS5( new byte[]{ 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00});
	/// <summary>
	/// Sent in every envelope as "session_key"; it stays empty until the auth reply supplies one.
	/// </summary>
	private string session_key_	= string.Empty;
	/// <summary>
	/// Becomes true only after a successful staff download and is not reset in this class, so it
	/// blocks a second download and is required before any sync.
	/// </summary>
	private bool downloaded_staff_	= false;

	// 通信系
	#region NETWORK
	// セッション完了しているか
	public bool		IsSessioned()
	{
		return session_cryptor_ != null;
	}

	// セッション可能か
	private bool	CanSession()
	{
		// Both the user name and the device id must be non-empty before a session is attempted.
		TPPSetting	setting	= Common.Instance().setting;

		if (setting.user_name_.Length > 0 && setting.smart_device_id_.Length > 0)
		{
			return true;
		}
		return false;
	}

	// 職員情報ダウンロード済みか
	public bool	IsDownloadedStaff()
	{
		return downloaded_staff_;
	}

	/// <summary>
	/// Callback that receives true on success; CMD_SET_CURRENTPLAYER uses it too.
	/// </summary>
	public delegate void CMD_REQAUTH_HTTPS_APR_RESULT( bool b );
	// I/F: C_S-01 イニシャル通信
	public IEnumerator		CMD_REQAUTH_HTTPS_APR( CMD_REQAUTH_HTTPS_APR_RESULT result )
	{
		// Clearing the session first means the auth request goes out without session encryption
		// and with an empty session_key. If this attempt fails, the object stays unsessioned.
		session_cryptor_	= null;
		session_key_	= string.Empty;

		// Without account settings the callback gets false, the dialog opens, and no request is
		// sent.
		if (!CanSession())
		{
			result( false );
			Common.Instance().GetManager<DialogManager>().OpenErrorCode( mgappErrorCode.MGSGZ_PS3_NET_ERROR_PROC_NO_ONLINE_ACCOUNT );
			yield break;
		}

		Dictionary<string, object>	dict	= new Dictionary<string, object>();
		TPPSetting	setting	= Common.Instance().setting;

		dict.Add("msgid", "CMD_REQAUTH_HTTPS_APR");
		dict.Add("user_name", setting.user_name_);
		// The device id is sent as Base64 of its UTF-8 bytes.
		dict.Add("smart_device_id", Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(setting.smart_device_id_)));
		dict.Add("os_type", 1);
		dict.Add("reg_id", Common.Instance().setting.regid_);
		
		WWW	www	= this.SendCommand(dict, NoCompress);
		yield return	www;

		Dictionary<string, object>	response	= this.ReceiveDictionary(www, true);

		Debug.LogWarning(response);

		// Success needs a non-empty reply whose "result" is "NOERR"; the "crypto_key" and
		// "session" fields are then read directly.
		if (response.Count > 0 && (string)response["result"] == "NOERR")
		{
			string crypto_key	= (string)response["crypto_key"];
			session_key_	= (string)response["session"];
			// A missing or non-string "inquiry_id", or a failing Save, is only logged, so session
			// setup still completes.
			try
			{
				Common.Instance().setting.inquiry_id_	= (string)response["inquiry_id"];
				Common.Instance().setting.Save();
				Debug.Log("inquiry_id:" + Common.Instance().setting.inquiry_id_);
			}
			catch (System.Exception e)
			{
				Debug.LogException(e);
			}

			// The key arrives as Base64. Its decoded bytes build the session cryptor, and from
			// then on SendCommand encrypts each payload with it.
			byte[]	crypto_key_bytes	= System.Convert.FromBase64String(crypto_key);
			session_cryptor_	= new BlowFishCS.BlowFishPKCS5(crypto_key_bytes);
			result( true );
		}
		else
		{
			// A transport error opens the no-network dialog. A reply that was received but not
			// accepted opens the user-abort code instead.
			if (!string.IsNullOrEmpty(www.error))
			{
				Common.Instance().GetManager<DialogManager>().OpenErrorCode(mgappErrorCode.RESULT_E_NONETWORK);
			}
			else
			{
				Common.Instance().GetManager<DialogManager>().OpenErrorCode(mgappErrorCode.RESULT_E_USER_ABORT);
			}

			result( false );
		}
	}

	// I/F: C_S-03 プレイヤー選択要求
	public IEnumerator		CMD_SET_CURRENTPLAYER( CMD_REQAUTH_HTTPS_APR_RESULT result )
	{
		Dictionary<string, object>	dict	= new Dictionary<string, object>();

		dict.Add("msgid", "CMD_SET_CURRENTPLAYER");
		// The request always selects player index 0.
		dict.Add("index", 0);

		WWW	www	= this.SendCommand( dict, NoCompress );

		yield return	www;

		Dictionary<string, object>	response	= this.ReceiveDictionary( www, NoCompress );
		if (response.Count > 0 && (string)response["result"] == "NOERR")
		{
			long player_id	= (long)response["player_id"];
			result( true ) ;
		}
		else
		{
			DialogManager	dialog_manager	= Common.Instance().GetManager<DialogManager>();
			// A transport error and an empty reply each open a dialog. A non-empty reply without
			// "NOERR" only makes the callback report false.
			if (!string.IsNullOrEmpty( www.error ))
			{
				dialog_manager.OpenErrorCode(mgappErrorCode.RESULT_E_NONETWORK);
			}
			else if (response.Count == 0)
			{
				dialog_manager.OpenErrorCode(mgappErrorCode.RESULT_E_NOT_FOUND_IN_DB);
			}

			result( false );
		}
	}

	#region save
	public delegate void CMD_SYNC_SL_RESULT( bool b );
	public delegate void CMD_SYNC_SL_UPDATE( float progress );

	private void	CMD_SYNC_SOLDIER_LIST_RESULT_UPDATE_STAFF( Dictionary<string, object> response )
	{
		// MiniJSON gives integers back as long, so each one is unboxed as long before it is
		// narrowed.
		int	new_soldier_num	= (int)(long)response["soldier_num"];

		IList	soldier_params	= (IList)response[ "soldier_param" ];

		// The staff count is set first, and then entries 0 to soldier_num-1 are filled. For
		// example, soldier_num 3 reads soldier_param[0..2], so the list must hold at least that
		// many entries.
		TPP.MB.Unity.StaffData.SetStaffCount( new_soldier_num );

		for( int i = 0; new_soldier_num > i; i++ )
		{
			Dictionary<string, object>	dict	= (Dictionary<string, object>)soldier_params[ i ];
			IList	param	= (IList)dict[ "param" ];

			// Each entry's "param" holds four numbers in fixed order: header, seed, synced status
			// and unsynced status.
			long	header	= (long)param[0];
			long	seed	= (long)param[1];
			long	status_s	= (long)param[2];
			long	status_n	= (long)param[3];

			// The wrappers are built from the longs and cast down to uint, uint, uint and ushort
			// to form the stored StaffParams.
			TPP.MB.Regist.StaffParams	staff_params	= new TPP.MB.Regist.StaffParams()
			{
				m_header	= (uint)new TPP.MB.StaffSvarsHeader( header ),
				m_seed	= (uint)new TPP.MB.StaffSvarsSeed( seed ),
				m_stsync	= (uint)new TPP.MB.StaffSvarsStatusSync( status_s ),
				m_stnsync	= (ushort)new TPP.MB.StaffSvarsStatusNoSync( status_n ),
			};

			// SetData reports a rejected entry with false; the loop goes on with the next index
			// either way.
			if( !TPP.MB.Unity.StaffData.SetData( i, staff_params ) )
			{
				string	message	= "Staff header data is corrupt!";
				message	+= "\nsoldier_param.param[" + i + "]";
				message	+= "\n.." + "header[" + staff_params.m_header + "]";
				message	+= "\n.." + "seed[" + staff_params.m_seed + "]";
				message	+= "\n.." + "status_s[" + staff_params.m_stsync + "]";
				message	+= "\n.." + "status_n[" + staff_params.m_stnsync + "]";
			}
		}
	}

	// 通信エラー処理
	private void	CMD_SYNC_SOLDIER_LIST_ERROR( WWW www, Dictionary<string, object> response )
	{
		// The dialog is chosen as follows. A transport error gives no-network. An empty reply
		// gives no-playdata when a session exists and the network code otherwise. A non-empty
		// reply whose result is not "NOERR" gives the network code. A "NOERR" reply opens nothing.
		DialogManager	dialog_manager	= Common.Instance().GetManager<DialogManager>();

		if (!string.IsNullOrEmpty( www.error ))
		{
			dialog_manager.OpenErrorCode(mgappErrorCode.RESULT_E_NONETWORK);
		}
		else if (response.Count == 0)
		{
			if( IsSessioned() )
			{
				dialog_manager.OpenErrorCode(mgappErrorCode.RESULT_E_MBPLAYDATA_NO_PLAYDATA);
			}
			else
			{
				dialog_manager.OpenErrorCode(mgappErrorCode.RESULT_E_MBPLAYDATA_NETWORK);
			}
		}
		else
		{
			// ダイアログ情報
			string log	= string.Empty;

			foreach( KeyValuePair<string, object> param in response )
			{
				log	+= param.Key + "[" + param.Value + "]\n";
			}

			// 結果確認
			string result   = (string)response[ "result" ];
			if ( result != "NOERR" )
			{
				dialog_manager.OpenErrorCode(mgappErrorCode.RESULT_E_MBPLAYDATA_NETWORK);
			}
		}
	}

	// I/F: C_S-09 職員リスト新規DL要求
	public IEnumerator		CMD_SYNC_SOLDIER_LIST_DOWNLOAD(
		CMD_SYNC_SL_RESULT result,
		CMD_SYNC_SL_UPDATE on_update
		)
	{
		// Once a download has succeeded, later calls report false without sending anything.
		if( IsDownloadedStaff() )
		{
			result( false );
			yield break;
		}

		Dictionary<string, object>	dict	= new Dictionary<string, object>();

		// The DOWNLOAD flag goes with a zero count and an empty soldier array; the server's reply
		// carries the list.
		dict.Add( "msgid", "CMD_SYNC_SOLDIER_LIST" );
		dict.Add( "flag", "DOWNLOAD" );
		dict.Add( "version", 0 );
		dict.Add( "soldier_num", 0 );
		dict.Add( "soldier_param", new Dictionary<string, object>[0] );

		WWW	www	= SendCommand( dict, NoCompress );

		// Polling each frame, rather than yielding the WWW, lets on_update (which may be null) see
		// progress. The do-while reports at least once, even for a request that is already done.
		do
		{
			if( null != on_update ) on_update( www.progress );

			yield return	null;
		}
		while( !www.isDone );

		Dictionary<string, object>	response	= ReceiveDictionary( www, NoCompress );

		if( 0 < response.Count && (string)response[ "result" ] == "NOERR" )
		{
			long	new_soldier_num	= (long)response[ "soldier_num" ];

			// Existing staff are removed before the reply rebuilds them, and a frame is yielded
			// between the steps.
			TPP.MB.Unity.StaffData.RemoveAll();
			yield return	null;
			CMD_SYNC_SOLDIER_LIST_RESULT_UPDATE_STAFF( response );
			yield return	null;

			// Setting the flag here enables CMD_SYNC_SOLDIER_LIST_SYNC and blocks any further
			// download.
			downloaded_staff_	= true;

			result( true );
		}
		else
		{
			CMD_SYNC_SOLDIER_LIST_ERROR( www, response );
			result( false );
		}
	}

	// I/F: C_S-08 職員リスト同期要求
	//   CMD_SYNC_SOLDIER_LIST_DOWNLOAD にて職員情報を新規DLした時”のみ”、アップロード可能
	public IEnumerator		CMD_SYNC_SOLDIER_LIST_SYNC(
		CMD_SYNC_SL_RESULT result,
		CMD_SYNC_SL_UPDATE on_update
		)
	{
		// Uploading is refused until a download has succeeded in this object.
		if( !IsDownloadedStaff() )
		{
			result( false );
			yield break;
		}

		List<TPP.MB.Unity.StaffData>	staff_list	= TPP.MB.Unity.StaffData.GetList();

		int	soldier_num	= staff_list.Count;

		Dictionary<string, object>	dict	= new Dictionary<string, object>();

		dict.Add( "msgid", "CMD_SYNC_SOLDIER_LIST" );
		dict.Add( "flag", "SYNC" );
		dict.Add( "version", 0 );
		dict.Add( "soldier_num", soldier_num );


		Dictionary<string, object>[]	soldier_param	= new Dictionary<string, object>[ soldier_num ];
		for( int i = 0; soldier_num > i; i++ )
		{
			TPP.MB.Unity.StaffData	staff	= staff_list[ i ];

			TPP.MB.Section	section	= staff.section;
			TPP.MB.StaffSectionPoint	point	= staff.section_point;

			TPP.MB.StaffSvarsHeader	header	= staff.header;
			TPP.MB.StaffSvarsSeed	seed	= staff.seed;
			TPP.MB.StaffSvarsStatusSync	status_s	= staff.status_s;
			TPP.MB.StaffSvarsStatusNoSync	status_n	= staff.status_n;

			// The upload sends six values per staff member (section, section point, header, seed,
			// synced status, unsynced status), while a reply entry carries four.
			long[]	param	= new long[6]
			{
				(byte)section,
				(ushort)point,

				(uint)header,
				(uint)seed,
				(uint)status_s,
				(ushort)status_n,
			};

			soldier_param[ i ]	= new Dictionary<string, object>();
			soldier_param[ i ].Add( "param", param );
		}

		dict.Add( "soldier_param", soldier_param );

		// The upload is zlib-framed. The server's reply list then replaces local staff in the same
		// way a download does.
		WWW	www	= SendCommand( dict, Compress );

		do
		{
			if( null != on_update ) on_update( www.progress );

			yield return	null;
		}
		while( !www.isDone );

		Dictionary<string, object>	response	= ReceiveDictionary( www, NoCompress );

		if( 0 < response.Count && (string)response[ "result" ] == "NOERR" )
		{
			long	new_soldier_num	= (long)response[ "soldier_num" ];

			TPP.MB.Unity.StaffData.RemoveAll();
			yield return	null;
			CMD_SYNC_SOLDIER_LIST_RESULT_UPDATE_STAFF( response );
			yield return	null;

			result( true );
		}
		else
		{
			CMD_SYNC_SOLDIER_LIST_ERROR( www, response );
			result( false );
		}
	}

	// I/F: C_S-10 セクション開錠状態取得要求
	public IEnumerator		CMD_GET_SECTION_OPEN(
		CMD_SYNC_SL_RESULT result,
		CMD_SYNC_SL_UPDATE on_update
		)
	{
		Dictionary<string, object>	dict	= new Dictionary<string, object>();

		dict.Add( "msgid", "CMD_GET_SECTION_OPEN" );

		WWW	www	= SendCommand( dict, NoCompress );

		do
		{
			if( null != on_update ) on_update( www.progress );

			yield return	null;
		}
		while( !www.isDone );

		Dictionary<string, object>	response	= ReceiveDictionary( www, NoCompress );

		if( 0 < response.Count && (string)response[ "result" ] == "NOERR" )
		{
			// A section is marked open only when its value equals 1; any other number marks it
			// closed. On failure no dialog opens here.
			TPP.MB.SectionController.OpenedCombatSection( (long)response[ "combat" ] == 1 );
			TPP.MB.SectionController.OpenedBaseDevSection( (long)response[ "base" ] == 1 );
			TPP.MB.SectionController.OpenedSpySection( (long)response[ "spy" ] == 1 );
			TPP.MB.SectionController.OpenedMedicalSection( (long)response[ "medical" ] == 1 );
			TPP.MB.SectionController.OpenedSecuritySection( (long)response[ "security" ] == 1 );
			TPP.MB.SectionController.OpenedHospitalSection( (long)response[ "hospital" ] == 1 );
			TPP.MB.SectionController.OpenedPrisonSection( (long)response[ "prison" ] == 1 );
			TPP.MB.SectionController.OpenedSeparationSection( (long)response[ "separation" ] == 1 );

			yield return	null;

			result( true );
		}
		else
		{
			result( false );
		}
	}

	// I/F: C_S-11 ローカルから運用設定取得要求
	public IEnumerator		CMD_GET_LOCAL_BASE(
		CMD_SYNC_SL_RESULT result,
		CMD_SYNC_SL_UPDATE on_update
		)
	{
		Dictionary<string, object>	dict	= new Dictionary<string, object>();

		dict.Add( "msgid", "CMD_GET_LOCAL_BASE" );

		// The whole reply is passed to SecurityParam.SetMB rather than unpacked here.
		WWW	www	= SendCommand( dict, Compress );

		do
		{
			if( null != on_update ) on_update( www.progress );

			yield return	null;
		}
		while( !www.isDone );

		Dictionary<string, object>	response	= ReceiveDictionary( www, NoCompress );

		if( 0 < response.Count && (string)response[ "result" ] == "NOERR" )
		{
			TPP.MB.Unity.SecurityParam.SetMB( response );

			result( true );
		}
		else
		{
			result( false );
		}
	}

	// I/F: C_S-12 運用設定取得要求
	public IEnumerator		CMD_GET_MOTHER_BASE(
		CMD_SYNC_SL_RESULT result,
		CMD_SYNC_SL_UPDATE on_update
		)
	{
		Dictionary<string, object>	dict	= new Dictionary<string, object>();

		dict.Add( "msgid", "CMD_GET_MOTHER_BASE" );

		WWW	www	= SendCommand( dict, Compress );

		do
		{
			if( null != on_update ) on_update( www.progress );

			yield return	null;
		}
		while( !www.isDone );

		Dictionary<string, object>	response	= ReceiveDictionary( www, NoCompress );

		if( 0 < response.Count && (string)response[ "result" ] == "NOERR" )
		{
			// A frame is yielded after the base data is applied and before success is reported.
			CMD_GET_MOTHER_BASE_RESULT_UPDATE_MB( response );

			yield return	null;

			result( true );
		}
		else
		{
			result( false );
		}
	}
	/// <summary>
	/// One SecurityParamData is built from each dictionary in "mother_base_param". The list is
	/// stored before SetupAfterRestoreFromSVars runs, so the setup sees the new values.
	/// </summary>
	private void	CMD_GET_MOTHER_BASE_RESULT_UPDATE_MB( Dictionary< string, object > result )
	{
		List<TPP.MB.Unity.SecurityParamData>	security_params	= new List<TPP.MB.Unity.SecurityParamData>();

		IList	security_params_dict	= result[ "mother_base_param" ] as IList;

		foreach( IDictionary dict in security_params_dict )
		{
			security_params.Add( new TPP.MB.Unity.SecurityParamData( dict ) );
		}

		TPP.MB.Unity.SecurityParam.Set( security_params );
		TPP.MB.MotherBaseManager.SetupAfterRestoreFromSVars();
	}

	// I/F: C_S-13 資源取得要求
	public IEnumerator		CMD_GET_RESOURCE(
		CMD_SYNC_SL_RESULT result,
		CMD_SYNC_SL_UPDATE on_update
		)
	{
		Dictionary<string, object>	dict	= new Dictionary<string, object>();

		dict.Add( "msgid", "CMD_GET_RESOURCE" );

		WWW	www	= SendCommand( dict, Compress );

		do
		{
			if( null != on_update ) on_update( www.progress );

			yield return	null;
		}
		while( !www.isDone );

		Dictionary<string, object>	response	= ReceiveDictionary( www, NoCompress );

		if( 0 < response.Count && (string)response[ "result" ] == "NOERR" )
		{
			CMD_GET_RESOURCE_RESULT_UPDATE_MB( response );

			result( true );
		}
		else
		{
			result( false );
		}
	}
	/// <summary>
	/// The list index is used as the ResourceId. For example, fix_resource1 [10, 0, 5] sets
	/// usable_count to 10, 0 and 5 for ids 0, 1 and 2, and fix_resource2 sets processing_count the
	/// same way. The setup call runs after both lists are applied.
	/// </summary>
	private void	CMD_GET_RESOURCE_RESULT_UPDATE_MB( Dictionary< string, object > result )
	{
		IList	fix_resources1	= result[ "fix_resource1" ] as IList;

		for( byte resource_id = 0; fix_resources1.Count > resource_id; resource_id++ )
		{
			TPP.MB.Unity.ResourcesData.Get( (TPP.MB.ResourceId)resource_id ).usable_count	= (int)(long)fix_resources1[ resource_id ];
		}

		IList	fix_resources2	= result[ "fix_resource2" ] as IList;

		for( byte resource_id = 0; fix_resources2.Count > resource_id; resource_id++ )
		{
			TPP.MB.Unity.ResourcesData.Get(  (TPP.MB.ResourceId)resource_id ).processing_count	= (int)(long)fix_resources2[ resource_id ];
		}

		TPP.MB.MotherBaseManager.SetupAfterRestoreFromSVars();
	}

	// I/F: C_S-16 対戦リザルト取得要求
	public IEnumerator		CMD_GET_LEAGUE_RESULT(
		CMD_SYNC_SL_RESULT result,
		CMD_SYNC_SL_UPDATE on_update
		)
	{
		Dictionary<string, object>	dict	= new Dictionary<string, object>();

		string	msgid	= "CMD_GET_LEAGUE_RESULT";

		dict.Add( "msgid", msgid );

		WWW	www	= SendCommand( dict, Compress );

		do
		{
			if( null != on_update ) on_update( www.progress );

			yield return	null;
		}
		while( !www.isDone );

		Dictionary<string, object>	response	= ReceiveDictionary( www, NoCompress );

		if( 0 < response.Count && (string)response[ "result" ] == "NOERR" )
		{
			// On success nothing from the reply is stored; only the callback reports the outcome.
			string	log	= string.Empty;

			foreach( KeyValuePair<string, object> param in response )
			{
				log	+= param.Key + "[" + param.Value + "]\n";
			}

			result( true );
		}
		else
		{
			result( false );
		}
	}

	// I/F: C_S-17 配備済みカセット取得要求
	public IEnumerator		CMD_GET_CASSETTE(
		CMD_SYNC_SL_RESULT result,
		CMD_SYNC_SL_UPDATE on_update
		)
	{
		Dictionary<string, object>	dict	= new Dictionary<string, object>();

		string	msgid	= "CMD_GET_CASSETTE";

		dict.Add( "msgid", msgid );

		WWW	www	= SendCommand( dict, Compress );

		do
		{
			if( null != on_update ) on_update( www.progress );

			yield return	null;
		}
		while( !www.isDone );

		Dictionary<string, object>	response	= ReceiveDictionary( www, NoCompress );

		if( 0 < response.Count && (string)response[ "result" ] == "NOERR" )
		{
			// The whole reply is handed to CassetTapeFlag.Set.
			TPP.MB.Unity.CassetTapeFlag.Set( response );

			result( true );
		}
		else
		{
			result( false );
		}
	}


	public delegate void CMD_GET_URLLIST_RESULT( bool b );

	/// <summary>
	/// The callback is optional; a null one is replaced by a no-op so the later calls need no
	/// check.
	/// </summary>
	public IEnumerator      CMD_GET_URLLIST(CMD_GET_URLLIST_RESULT result = null)
	{
		if( null == result ) result = delegate( bool b ){};

		if( Common.Instance().setting.platform_ == TPPSetting.Platform.NONE )
		{
			Debug.Log("CMD_GET_URLLIST Platform.NONE");
			result( false );
			yield break;
		}

		// An existing device address counts as a cached result. The request is skipped and true is
		// reported even if the heatmap address is empty.
		if (!string.IsNullOrEmpty(Common.Instance().setting.device_server_))
		{
			Debug.Log("CMD_GET_URLLIST Skipped.\nDEVICE =" + Common.Instance().setting.device_server_ + "\nHEATMAP=" + Common.Instance().setting.heatmap_server_);
			result( true );
			yield break;
		}

		Dictionary<string, object>  dict    = new Dictionary<string, object>()
		{
			{ "lang", "ANY" },
			{ "msgid", "CMD_GET_URLLIST" },
			{ "region", "REGION_ALL" },
			{ "rqid", "0" },
		};

		string	gate_server	= string.Empty;

		// The gate address depends on the platform setting. A platform without a case leaves it
		// empty, and SendCommand then falls back to device_server_.
		switch( Common.Instance().setting.platform_ )
		{
		case TPPSetting.Platform.PS3:
			gate_server	= "https://gate-app.example/tppps3/gate";
		break;

		case TPPSetting.Platform.PS4:
			gate_server	= "https://gate-app.example/tppps4/gate";
		break;

		case TPPSetting.Platform.XBO:
			gate_server	= "https://gate-app.example/tppone/gate";
		break;
		}

		// This request uses the same envelope layers as other commands, including session
		// encryption if a session already exists.
		WWW www	= SendCommand( dict, false, gate_server );
		yield return www;

		Dictionary<string, object> response = ReceiveDictionary(www);
		
		Debug.Log( "www.text=" + www.text );

		// A reply without "url_list" reports false and leaves the stored addresses unchanged.
		if (!response.ContainsKey("url_list"))
		{
			result( false );
			yield break;
		}
		
		// Only the "DEVICE" and "HEATMAP" entries are kept. A later entry of the same type
		// overwrites an earlier one.
		List<object> url_list = (List<object>)response["url_list"];
		foreach (object item in url_list)
		{
			var url_dict = (Dictionary<string, object>)item;

			if ((string)url_dict["type"] == "DEVICE")
			{
				Common.Instance().setting.device_server_ = (string)((string)url_dict["url"]).Clone();
				Debug.Log("DEVICE=" + Common.Instance().setting.device_server_);
			}
			else if ((string)url_dict["type"] == "HEATMAP")
			{
				Common.Instance().setting.heatmap_server_ = (string)((string)url_dict["url"]).Clone();
				Debug.Log("HEATMAP=" + Common.Instance().setting.heatmap_server_);
			}
		}
		Common.Instance().setting.Save();

		// True only when both addresses are non-empty after the update.
		result( !string.IsNullOrEmpty(Common.Instance().setting.device_server_) && !string.IsNullOrEmpty(Common.Instance().setting.heatmap_server_) );
}

	// コマンド送信
	private WWW		SendCommand( Dictionary<string, object> _dict, bool _compress, string url = "" )
	{
		// With no compression and no session, "data" is the raw JSON text. Otherwise the UTF-8
		// bytes are zlib-framed (if compressing), then session-encrypted (if sessioned), then
		// Base64-encoded. ReceiveCommand relies on this order.
		string json_text = MiniJSON.Json.Serialize(_dict);

		string text_command = json_text;
		if (_compress || session_cryptor_ != null)
		{
			// string => byte[]
			byte[] encode_bytes = System.Text.Encoding.UTF8.GetBytes(text_command);

			// zlib圧縮
			if (_compress)
			{
				encode_bytes	= ZlibStreamCompress(encode_bytes);
			}

			// セッション暗号化
			if (session_cryptor_ != null)
			{
				encode_bytes	= session_cryptor_.Encrypt_ECBPad(encode_bytes);
			}
			// byte[] => base64次に暗号化するのでメッセージ組んでbyte[]=>base64

			text_command = System.Convert.ToBase64String(encode_bytes);
		}

		Dictionary<string, object>	https_dict	= new Dictionary<string, object>();
		https_dict.Add("compress", _compress);										// 圧縮した(true)/していない(false)
		// The value is the UTF-16 character count of the JSON before any compression.
		https_dict.Add("original_size", json_text.Length);							// 圧縮する前の json 文字列の byte 数
		https_dict.Add("session_crypto", session_cryptor_ != null);					// セッションの暗号化に使用した(true)/しなかった(false)
		https_dict.Add("session_key", session_key_);								// セッションキー（初回通信時は空文字）
		https_dict.Add("data", text_command);										// 圧縮＋暗号化されたBase64

		// https_dictをjson化し、base64化し、bytearrayにして、bytearray全体を暗号化し、base64化する
		string https_dict_json_text	= MiniJSON.Json.Serialize(https_dict);

		byte[] encode_https_bytes		= System.Text.Encoding.UTF8.GetBytes(https_dict_json_text);
		     
		// The envelope is always encrypted with the static cryptor, even for the auth request, and
		// then Base64-encoded.
		var https_dict_byte_array	= static_cryptor_.Encrypt_ECBPad( encode_https_bytes );

		string https_dict_base64	= System.Convert.ToBase64String( https_dict_byte_array );

		// put words into form, with form name "httpMsg"
		WWWForm form = new WWWForm();
		form.AddField("httpMsg", https_dict_base64);

		// if no url, then far url
		if (string.IsNullOrEmpty(url))
		{
			// Without an explicit URL the request goes to device_server_, so CMD_GET_URLLIST must
			// have filled it first.
			url = Common.Instance().setting.device_server_;
		}

		// WWW construct with 
		// 1)url 
		// 2)store in Form
		// 3)send (and round in WWW)
		WWW www = new WWW(url, form);

		// return WWW -> get "http.text"(= returned server's response) in Base64
		return www;
	}

	// ユーザーコマンドを受け取る
	private Dictionary<string, object>	ReceiveDictionary( WWW www, bool verbose = false )
	{
		// An empty decoded string becomes an empty dictionary, so callers check Count before
		// reading "result". The "as" cast gives null when the JSON is not an object.
		string	response	= ReceiveCommand( www );

		if( 0 < response.Length )
		{
			return	MiniJSON.Json.Deserialize( response ) as Dictionary<string, object>;
		}
		else
		{
			return	new Dictionary<string, object>();
		}
	}
	/// <summary>
	/// A transport error or an empty body returns an empty string. Otherwise the body is
	/// Base64-decoded, decrypted with the static cryptor, and parsed as ASCII JSON to read the
	/// envelope's flags.
	/// </summary>
	private string     ReceiveCommand( WWW www )
	{
		if (www.error != null)
		{
			return	string.Empty;
		}

		if (www.text.Length <= 0)
		{
			return	string.Empty;
		}

		byte[]	decode_base64_bytes	= System.Convert.FromBase64String(www.text);
		byte[]	decode_https_bytes	= static_cryptor_.Decrypt_ECBPad( decode_base64_bytes );

		string	decode_https_text	= System.Text.Encoding.ASCII.GetString(decode_https_bytes);

		Dictionary<string, object>	https_message	= MiniJSON.Json.Deserialize( decode_https_text ) as Dictionary<string, object>;

		if( https_message.ContainsKey( "data" ) )
		{
			bool	compress_flag	= (bool)https_message[ "compress" ];
			bool	session_crypto	= (bool)https_message[ "session_crypto" ];

			byte[]	decode_command    = null;

			// "data" is Base64 only when either flag is set; otherwise it is the plain JSON text.
			if( compress_flag || session_crypto )
			{
				decode_command = System.Convert.FromBase64String( (string)https_message[ "data" ]);
			}
			else
			{
				decode_command = System.Text.Encoding.ASCII.GetBytes((string)https_message[ "data" ]);
			}

			// 暗号化解除
			if (session_crypto && session_cryptor_ != null)
			{
				 decode_command = session_cryptor_.Decrypt_ECBPad(decode_command);
			}

			// 圧縮解除
			if (compress_flag)
			{
				return	ZlibStreamDecompress( decode_command );
			}
			return	System.Text.Encoding.UTF8.GetString(decode_command);
		}

		// An envelope without "data" gives an empty string, which ReceiveDictionary turns into an
		// empty dictionary.
		return	string.Empty;
	}

	// zlibストリーム解凍処理
	private static string ZlibStreamDecompress(byte[] compressed)
	{
		using (MemoryStream decompressedMemoryStream = new MemoryStream())
		{
			using (MemoryStream compressedMemoryStream = new MemoryStream(compressed))
			{
				// The ZlibStream wraps the output stream, so writing compressed bytes into it
				// produces decompressed bytes in decompressedMemoryStream; leaveOpen keeps that
				// stream readable.
				using (ZlibStream decompressionStream = new ZlibStream( decompressedMemoryStream, CompressionMode.Decompress, true))
				{
					CopyStream(compressedMemoryStream, decompressionStream);
					return MemoryStreamToString(decompressedMemoryStream);
				}
			}
		}
	}

	// zlibストリーム圧縮処理
	private static byte[] ZlibStreamCompress(byte[] src)
	{
		using (MemoryStream compressedMemoryStream = new MemoryStream())
		{
			using (MemoryStream decompressedMemoryStream = new MemoryStream(src))
			{
				// CompressionLevel.None writes zlib framing with the data stored unchanged, so the
				// result is slightly larger than the input.
				using (ZlibStream decompressionStream = new ZlibStream(compressedMemoryStream, CompressionMode.Compress, CompressionLevel.None, true))
				{
					CopyStream(decompressedMemoryStream, decompressionStream);
					// Closing writes the final block and trailer before ToArray. Because leaveOpen
					// is true, the memory stream can still be read after the close.
					decompressionStream.Close();
					return compressedMemoryStream.ToArray();
				}
			}
		}
	}

	// ストリームのデータコピー処理
	private static void CopyStream(System.IO.Stream src, System.IO.Stream dest)
	{
		// Copies in chunks of up to 1024 bytes until Read returns 0, then flushes the destination.
		byte[] copyBuffer = new byte[1024];
		int r;
		while ((r = src.Read(copyBuffer, 0, copyBuffer.Length)) > 0)
		{
			dest.Write(copyBuffer, 0, r);
		}
		dest.Flush();
	}

	// byte配列のStringへの変換処理
	private static string MemoryStreamToString(MemoryStream ms)
	{
		// The decompressed bytes are decoded as UTF-8.
		byte[] byteArray = ms.ToArray();
		return System.Text.Encoding.UTF8.GetString(byteArray);
	}
#endregion
#endregion
#region GZIP
	public void GZipTest()
	{
		// Expands the gzip file from streaming assets into the persistent data path, then reads at
		// most the first 4096 bytes of the result.
		FileStream file	= new FileStream(Application.streamingAssetsPath + "/mb_staff_name.txt.gz", FileMode.Open, FileAccess.Read);
		GZipStream decompress	= new GZipStream(file, CompressionMode.Decompress, true);

		FileStream sw	= new FileStream(Application.persistentDataPath + "/mb_staff_name.txt", FileMode.Create, FileAccess.Write);
		CopyStream( decompress, sw );
		sw.Close();
		file.Close();
		decompress.Close();


		// 展開したやつを読み込む
		FileStream load	= new FileStream(Application.persistentDataPath + "/mb_staff_name.txt", FileMode.Open, FileAccess.Read);
		byte[]	bytes	= new byte[4096];
		load.Read( bytes, 0, bytes.Length );
	}
	#endregion
}
