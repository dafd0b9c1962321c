/*
 * Signs a companion device in to a game console's online service and then locates and connects to
 * that console, with one authorizer class per console family plus a table of service URLs. Server
 * sign-in follows one pattern. A request JSON is Blowfish-encrypted with ZenerServerBFKey and
 * base64url-encoded into the URL. The reply JSON carries a numeric "result" and a base64 "data"
 * field that decrypts to the user record. Its smart_device_id is sliced into a key, an IV and an
 * HMAC key, saved in settings and handed to SecureProtocol before discovery. Slow steps run as
 * coroutines on companion_, native work goes through main_activity_ calls, and failures open a
 * DialogManager error whose agree action disconnects.
 */
using SmartDevice;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using MiniJSON;

using System.Net;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

namespace CompanionAuthorizer
{
    /// <summary>
    /// Authorizer that signs in through an in-app web view, then finds the console by a UDP
    /// broadcast of a signed user name and connects to the first console that answers with a
    /// matching signature. Sign-in state is kept in the shared setting object, so later runs can
    /// skip the web view.
    /// </summary>
    public class PS3 : Base
    {
        /// <summary>
        /// Obtained lazily from the manager registry on the first sign-in attempt; its event
        /// handlers are swapped as the sign-in page moves between loads.
        /// </summary>
        private WebViewManager wvm_;

        public PS3( Companion parent )
            : base( parent )
        {
            parent.CompanionLog( "new Authorizer.PS3" );
        }
        /// <summary>
        /// A stored sign-in restores the saved keys into SecureProtocol before the search, because
        /// SearchPS3 signs the broadcast with them; otherwise the web sign-in must run first and
        /// installs the keys itself.
        /// </summary>
        public override void Begin()
        {
            var setting = Common.Instance().setting;
            if( !setting.IsSignedIn() )
            {
                companion_.CompanionLog( "Authorizer.PS3.Begin" );
                companion_.StartCoroutine( GarvetraServiceAuthPS3_First() );
            }
            else
            {
                companion_.CompanionLog( "Skipping GarvetraAuth" );
                SecureProtocol.SetSecurityInfo( setting.blow_fish_, setting.initialization_vector_, setting.hmacmd5_ );
                companion_.StartCoroutine( SearchPS3() );                
            }
        }
        /// <summary>
        /// Tears down only the companion connection; the web view is closed elsewhere, in
        /// OnLoadBeginDelegate.
        /// </summary>
        public override void End()
        {
            companion_.Disconnect();
        }
        public override void REQUEST_AUTHENTICATION( string user_profile )
        {
        }
        public override void REQUEST_CONNECT_AND_START_GAME( string host )
        {
        }

        public override void REQUEST_DISCONNECT(string arg)
        {
        }

        public override void REQUEST_CONNECT_FAILED(string arg)
        {
        }

        public override void Select( PlatformList.PlatformData data )
        {
        }
        public override bool IsConnected()
        {
            return false;
        }
        public override int RecvPratform( byte[] buf, int buf_size )
        {
            return 0;
        }
        public override int SendPlatfoem( byte[] buf, int buf_size )
        {
            return 0;
        }
        public override void Connect()
        {
        }

        public override void NotificationSigninFailed( string arg )
        {
        }

        public override void NotificationDiscoveryFailed( string arg )
        {
        }

        public override void NotificationSigninCanceled( string arg )
        {
        }

        /// <summary>
        /// Registered through WebViewSetActive, so it handles the user closing the sign-in view.
        /// The sign-in is reported as canceled, and agreeing to the dialog drops the companion
        /// connection.
        /// </summary>
        private void OnWebViewClose()
        {
            var dialog = Common.Instance().GetManager<DialogManager>();
            dialog.action_agree = ( b ) =>
            {
                companion_.Disconnect();
            };
            dialog.OpenErrorCode(mgappErrorCode.MGSGZ_PS3_NET_ERROR_BROADCAST_CANCELED);
        }

        /// <summary>
        /// Installed only after the first page has finished loading. Each later navigation is
        /// checked: pages on the sign-in host are ignored, and the first URL that IsServiceUrl
        /// accepts ends the web flow. The regex is an unanchored, case-insensitive match in which
        /// each dot matches any character, so any URL containing that host text anywhere is treated
        /// as a sign-in page.
        /// </summary>
        private void OnLoadBeginDelegate( string loadingUrl )
        {
            companion_.CompanionLog( "OnLoadBeginDelegate=" + loadingUrl );

            if( !Regex.IsMatch( loadingUrl, "sonyentertainmentnetwork.com", RegexOptions.IgnoreCase ) )
            {
                companion_.CompanionLog( "!sony" );

                if( IsServiceUrl( loadingUrl ) )
                {
                    companion_.CompanionLog( "service" );

                    // Handlers are detached before Close so that closing the view here does not
                    // run OnWebViewClose and show the canceled dialog on a successful sign-in.
                    wvm_.OnLoadBeginEvent = null;
                    wvm_.OnCloseEvent = null;
                    wvm_.Close();


                    // The same URL the web view was about to load is fetched directly, and its
                    // JSON body is parsed by the coroutine.
                    companion_.StartCoroutine( GarvetraServiceAuthPS3_Second( loadingUrl ) );
                }
            }
        }

        private static bool IsServiceUrl( string url )
        {
            Uri uri;
            if( !Uri.TryCreate( url, UriKind.Absolute, out uri ) )
            {
                return false;
            }
            if( uri.Scheme != Uri.UriSchemeHttps && uri.Scheme != Uri.UriSchemeHttp )
            {
                return false;
            }
            string host = uri.Host;
            return host.Equals( "service.example", StringComparison.OrdinalIgnoreCase )
                || host.EndsWith( ".service.example", StringComparison.OrdinalIgnoreCase );
        }

        /// <summary>
        /// Second half of the web sign-in. It fetches the service URL, maps a nonzero result to an
        /// error dialog, and otherwise decrypts the user record, stores it, installs the keys and
        /// starts SearchPS3.
        /// </summary>
        IEnumerator GarvetraServiceAuthPS3_Second( string url )
        {
            companion_.CompanionLog("GarvetraServiceAuthPS3_Second -> " + url );

            WWW www = new WWW( url );

            yield return www;

            if (! string.IsNullOrEmpty(www.error))
            {
                companion_.CompanionLog( "WWW.error:" + www.error );

                var dialog = Common.Instance().GetManager<DialogManager>();
                // Transport failures such as DNS, TLS or HTTP status errors all show this one
                // code, separate from the server-reported result codes handled below.
                dialog.OpenErrorCode(5560);
                yield break;
            }

            companion_.CompanionLog( "WWW.text:" + www.text );

            IDictionary first = (IDictionary)Json.Deserialize(www.text);

            // MiniJSON returns integers as long, so the cast is to long; a missing "result" key or
            // a non-integer value would throw here and end the coroutine.
            long rescode = (long)first["result"];
            if (!(rescode == 0))
            {
                // Server results 500 to 504 map one to one onto dialog codes 5500 to 5504; any
                // other nonzero result, for example 700, falls through with the default 5503.
                int errcode = 5503;
                switch (rescode)
                {
                    case 500:
                        errcode = 5500;
                        break;
                    case 501:
                        errcode = 5501;
                        break;
                    case 502:
                        errcode = 5502;
                        break;
                    case 503:
                        errcode = 5503;
                        break;
                    case 504:
                        errcode = 5504;
                        break;
                }

                var dialog = Common.Instance().GetManager<DialogManager>();
                dialog.OpenErrorCode(errcode);
                yield break;
            }

            // Decryption uses the same fixed key as the request side; the payload is standard
            // base64, not the URL-safe form used for outgoing data.
            var blowfish = new BlowFishCS.BlowFishPKCS5( Encoding.ASCII.GetBytes( ZenerServerBFKey ) );
            string data = ( (string)first["data"] );
            companion_.CompanionLog( "data:" + data );
            byte[] bytes = Convert.FromBase64String( data );
            bytes = blowfish.Decrypt_ECBPad( bytes );
            string decoded_data = Encoding.UTF8.GetString( bytes );
            IDictionary response = (IDictionary)Json.Deserialize( decoded_data );

            // An empty decrypted object means the server returned no user; a non-empty one must
            // contain all three keys, since each lookup and cast below throws otherwise.
            if (response.Count > 0) {
                var setting = Common.Instance().setting;
                setting.user_id_ = int.Parse((string)response["user_id"]);
                // The name is trimmed because SearchPS3 signs these exact ASCII bytes, and any
                // stray whitespace would change the signature.
                setting.user_name_ = ((string)response["user_name"]).Trim();
                setting.smart_device_id_ = (string)response["smart_device_id"];
                // smart_device_id must be at least 80 characters: characters 0 to 55 form the
                // Blowfish key, 56 to 63 the IV and 64 to 79 the HMAC key. A shorter value throws
                // ArgumentOutOfRangeException before Save, so nothing is persisted.
                setting.blow_fish_ = setting.smart_device_id_.Substring(0, 56);
                setting.initialization_vector_ = setting.smart_device_id_.Substring(56, 8);
                setting.hmacmd5_ = setting.smart_device_id_.Substring(64, 16);
                setting.Save();

                // Keys are installed before SearchPS3 starts, since its signature is computed by
                // companion_.secure_.
                SecureProtocol.SetSecurityInfo(setting.blow_fish_, setting.initialization_vector_, setting.hmacmd5_);
                companion_.StartCoroutine(SearchPS3());
            } else {
                REQUEST_CONNECT_FAILED(mgappErrorCode.MGSGZ_PS3_NET_ERROR_SIGNIN_FAILED.ToString());
            }
            yield return null;
        }

        /// <summary>
        /// Opens the sign-in page in the web view with the device language appended as a decimal
        /// number. The page's later navigations are observed by OnLoadBeginDelegate.
        /// </summary>
        IEnumerator GarvetraServiceAuthPS3_First()
        {
            companion_.CompanionLog("GarvetraServiceAuthPS3_First");

            var setting = Common.Instance().setting;
            // The "D" format writes the language enum's numeric value, so the URL ends in
            // ".../language/" followed by a number rather than an enum name.
            string signin_url = TPPAPP.Config.GetPS3SignInURL() + Companion.SystemLanguageToMGGZ_LANG().ToString("D");
            if ( wvm_ == null )
            {
                wvm_ = Common.Instance().GetManager<WebViewManager>();
            }
            wvm_.ReturnButtonSet(false);
            // The completion handler is one-shot: it clears itself and installs the load-begin
            // watcher, so the initial load of the sign-in page is never tested as a service URL.
            wvm_.OnLoadCompleteEvent = delegate(bool success, string errorMessage)
            {
                // PlayReadyでの成功時も、このイベントが開始時にコールされるので、OnLoadBeginDelegateを呼ぶように上記以下2行の代入を追加した。
                wvm_.OnLoadBeginEvent = OnLoadBeginDelegate;    //ロード開始
                wvm_.OnLoadCompleteEvent = null;                //ロード終了
            };
            wvm_.WebViewSetActive(OnWebViewClose);

                        wvm_.WebViewUrlLoad(signin_url);
            yield return null;
        }

        /// <summary>
        /// Broadcasts a 16-byte signature of the user name and waits up to 10 seconds for a reply
        /// that starts with the same 16 bytes. It records the sender's address as the host and
        /// either connects or shows an error.
        /// </summary>
        IEnumerator SearchPS3()
        {
            companion_.CompanionLog("SearchPS3()");

            // 共通鍵でエンコードした認証子(NPアカウントID)
            var setting = Common.Instance().setting;
            string np_id = setting.user_name_;
            // The signature field is fixed at 16 bytes. A shorter CalcSignature result is left
            // zero-padded, and a longer one would make BlockCopy throw.
            byte[] sig = new byte[16];
            byte[] np_id_byte = Encoding.ASCII.GetBytes(np_id);
            byte[] tmp = companion_.secure_.CalcSignature(np_id_byte, np_id_byte.Length);
            Array.Clear(sig, 0, sig.Length);
            Buffer.BlockCopy(tmp, 0, sig, 0, tmp.Length);
            companion_.CompanionLog("NPID '" + np_id + "' -> " + BitConverter.ToString(sig));

            // 放送アドレスを取得
            string multicast_address = main_activity_.Call<string>("getBroadcastAddress");
            companion_.CompanionLog("Send to " + multicast_address + " : " + BitConverter.ToString(sig));

            // 認証情報とコネクションを送信を一括でやったらだめ
            // security info送信
            UdpClient udpc = new UdpClient();
            // Only the signature is sent; the reply's source address is what identifies the
            // console.
            udpc.Send(sig, sig.Length, multicast_address, Companion.MGSVGZ_PORT);

            // UdpClient の確立
            mgappErrorCode error_code = mgappErrorCode.RESULT_OK;
            Stopwatch sw = new Stopwatch();
            sw.Start();
            long start_time = sw.ElapsedMilliseconds;
            // Polling rather than a blocking Receive keeps the coroutine from stalling the frame.
            // With a 0.5 second wait per empty poll, the window allows about 20 checks before
            // giving up.
            while ((sw.ElapsedMilliseconds-start_time) < 10000 )
            {
                if( udpc.Available <= 0 )
                {
                    companion_.CompanionLog("Udp not available. " + sw.ElapsedMilliseconds);
                    yield return new WaitForSeconds( 0.5f );
                    continue;
                }

                IPEndPoint remoteEP = null;
                byte[] received = udpc.Receive(ref remoteEP);

                // 署名を取り出して署名チェック
                if (!sig.SequenceEqual(received.Take(sig.Length)))
                {
                    continue;
                }

                // Byte 16 is read as a signed status: -3, -1 and -2 select specific errors, and
                // any other value leaves RESULT_OK. The reply must be at least 17 bytes long.
                int received_int = (sbyte)received[16];
                if (received_int == -3)
                {
                    companion_.CompanionLog("mgappErrorCode " + mgappErrorCode.RESULT_INVALID_FORMAT + "(online_idがないので通信できない。)");
                    error_code = mgappErrorCode.RESULT_INVALID_FORMAT;
                }
                else if (received_int == -1)
                {
                    companion_.CompanionLog("mgappErrorCode " + mgappErrorCode.RESULT_NO_SECURITY_INFO + "(各種キーがないので通信できない)");
                    error_code = mgappErrorCode.RESULT_NO_SECURITY_INFO;
                }
                else if (received_int == -2)
                {
                    companion_.CompanionLog("mgappErrorCode " + mgappErrorCode.RESULT_INVALID_SIGNATURE + "(署名が違うので通信できない)");
                    error_code = mgappErrorCode.RESULT_INVALID_SIGNATURE;
                }

                // The host is recorded for every reply whose signature matches, including error
                // replies, and the loop ends on that first match.
                host_name_ = remoteEP.Address.ToString();
                companion_.CompanionLog("Received from " + host_name_ + " = " + BitConverter.ToString(received));
                break;
            }
            sw.Stop();
            udpc.Close();

            // Connecting needs both a success status and a host address; error_code stays
            // RESULT_OK when no reply arrived, so the host check is what catches a timeout.
            if ((error_code == mgappErrorCode.RESULT_OK)
                && (host_name_.Length > 0))
            {
                companion_.Connect(host_name_);
            }
            else
            {
                if (host_name_.Length <= 0)
                {
                    // An empty host means no console answered in time, and this code replaces the
                    // default so the dialog reports that case.
                    error_code = mgappErrorCode.MGSGZ_PS3_NET_ERROR_CONNECT_NOT_RUN_MGSGZ;
                }

                var dialog = Common.Instance().GetManager<DialogManager>();
                dialog.action_agree = ( b ) =>
                {
                    companion_.Disconnect();
                };
                dialog.OpenErrorCode(error_code);
            }

            yield return null;
        }
    }

    /// <summary>
    /// Authorizer that delegates sign-in and discovery to native code through main_activity_. The
    /// native side reports back through REQUEST_CONNECT_AND_START_GAME, REQUEST_CONNECT_FAILED and
    /// NotificationSigninCanceled. A server call then exchanges the online ID for keys before the
    /// connection is made.
    /// </summary>
    public class PS4 : Base
    {
        private bool first_signin_ = true;
        public PS4(Companion parent) : base(parent)
        {
            parent.CompanionLog("new Authorizer.PS4");
        }
        /// <summary>
        /// ConnectAndStart runs whether or not a sign-in is stored; without one,
        /// SigninAsAnotherUser is called first so the native side prompts for an account.
        /// </summary>
        public override void Begin()
        {
            var setting = Common.Instance().setting;
            if ( !setting.IsSignedIn() )
            {
                main_activity_.Call( "SigninAsAnotherUser" );
            }

            main_activity_.Call( "ConnectAndStart" );
        }

        public override void End()
        {
            main_activity_.Call( "TestDisconnect" );
        }

        public override void REQUEST_AUTHENTICATION( string user_profile )
        {
        }

        /// <summary>
        /// Called with the host chosen on the native side, or the text RESULT_CANCELED. It releases
        /// the busy indicator and input pause before the server exchange.
        /// </summary>
        public override void REQUEST_CONNECT_AND_START_GAME(string host_name)
        {
            var ind = Common.Instance().GetManager<IndicatorManager>();
            ind.IndicatorActive(false);
            var pause = Common.Instance().GetManager<CommonUIManager>();
            pause.InputPauseService.InputPause(false, InputPauseService.GesturePause.All);

            companion_.CompanionLog("Companion.REQUEST_CONNECT_AND_START_GAME(" + host_name + ")");

            // StartCoroutine runs the coroutine only until its first yield, the web request, so
            // host_name_ is set below before BeginConnect can read it.
            companion_.StartCoroutine( GarvetraServiceAuth() );

            host_name_ = host_name;
        }

        public void BeginConnect()
        {
            companion_.StartCoroutine( _BeginConnect() );
        }
        /// <summary>
        /// A canceled selection shows the canceled dialog. Otherwise the connection goes ahead only
        /// if the settings now report a sign-in; if not, the coroutine ends without any message.
        /// </summary>
        IEnumerator _BeginConnect()
        {
            if( host_name_ == "RESULT_CANCELED" )   // RESULT_CANCELED
            {
                var dialog = Common.Instance().GetManager<DialogManager>();
                dialog.action_agree = ( b ) =>
                {
                    companion_.Disconnect();
                };
                dialog.OpenErrorCode(mgappErrorCode.MGSGZ_PS3_NET_ERROR_BROADCAST_CANCELED);
                yield break;
            }


            if (Common.Instance().setting.IsSignedIn())
            {
                companion_.Connect(host_name_);
            }

            yield break;
        }

        public override void NotificationSigninFailed( string msg )
        {
        }

        public override void NotificationDiscoveryFailed( string msg )
        {
        }

        public override void NotificationSigninCanceled( string msg )
        {
            var errcode = mgappErrorCode.MGSGZ_PS3_NET_ERROR_BROADCAST_CANCELED;

            var dialog = Common.Instance().GetManager<DialogManager>();
            dialog.action_agree = ( b ) =>
            {
                companion_.Disconnect();
            };
            dialog.OpenErrorCode(errcode);
        }

        public override void REQUEST_DISCONNECT(string arg)
        {
            companion_.Disconnect();
        }

        /// <summary>
        /// The native side reports failures as text: exactly RESULT_CANCELED is shown as a cancel,
        /// and any other text is shown as the generic console failure.
        /// </summary>
        public override void REQUEST_CONNECT_FAILED( string error )
        {
            var errcode = mgappErrorCode.MGSGZ_PS3_NET_ERROR_BROADCAST_CANCELED;
            Debug.Log("+++++ " + error);

            if ("RESULT_CANCELED" != error)
            {
                errcode = mgappErrorCode.MGSGZ_PS3_NET_ERROR_BROADCAST_PS4_FAILED;
            }

            var dialog = Common.Instance().GetManager<DialogManager>();
            dialog.action_agree = ( b ) =>
            {
                companion_.Disconnect();
            };
            dialog.OpenErrorCode(errcode);
        }

        /// <summary>
        /// Shared failure path for the server exchange. It undoes the indicator and input pause set
        /// up around the request, then shows the given code with a disconnect on agree.
        /// </summary>
        public void ConnectFailed( mgappErrorCode error_code )
        {
            var ind = Common.Instance().GetManager<IndicatorManager>();
            ind.IndicatorActive(false);
            var pause = Common.Instance().GetManager<CommonUIManager>();
            pause.InputPauseService.InputPause(false, InputPauseService.GesturePause.All);

            var dialog = Common.Instance().GetManager<DialogManager>();
            dialog.action_agree = ( b ) =>
            {
                companion_.Disconnect();
            };
            dialog.OpenErrorCode(error_code);
        }

        public override void Select( PlatformList.PlatformData data )
        {
        }
        public override bool IsConnected()
        {
            return false;
        }
        public override int RecvPratform( byte[] buf, int buf_size )
        {
            return 0;
        }
        public override int SendPlatfoem( byte[] buf, int buf_size )
        {
            return 0;
        }
        public override void Connect()
        {
        }

        /// <summary>
        /// Exchanges the console online ID for a user record and keys. It builds the encrypted
        /// request, maps server errors to dialogs, stores the record and continues with
        /// BeginConnect.
        /// </summary>
        IEnumerator GarvetraServiceAuth()
        {
            companion_.CompanionLog( "GarvetraServiceAuth" );

            // The online ID is read from a field of the native activity, which the native sign-in
            // is expected to have filled before this callback.
            string online_id = main_activity_.Get<string>("online_id_");
            var dict = new Dictionary<string, object>();
            dict.Add("online_id", online_id);
            string send_json = Json.Serialize( dict );
            Debug.Log( "send_json:" + send_json );

            var blowfish = new BlowFishCS.BlowFishPKCS5( Encoding.ASCII.GetBytes( ZenerServerBFKey ) );
            byte[] send_json_bytes = Encoding.UTF8.GetBytes( send_json );
            byte[] send_encrypted = blowfish.Encrypt_ECBPad( send_json_bytes );

            string tmp = Convert.ToBase64String( send_encrypted );
            // Converts standard base64 to a URL-safe form for the path: '+' becomes '-', '/'
            // becomes '_' and '=' padding is dropped. For example, "ab+/==" becomes "ab-_".
            tmp = tmp.Replace("/", "_").Replace("+", "-").Replace("=", string.Empty);
            string ps4SininUrl = TPPAPP.Config.GetPS4SignInURL() + tmp;
            WWW www = new WWW( ps4SininUrl );

            yield return www;

            if( !string.IsNullOrEmpty( www.error ) )
            {
                ConnectFailed(mgappErrorCode.RESULT_E_INTERNET);
                www.Dispose();
                yield break;
            }

            // Here the parsed reply is cast to the concrete Dictionary type; MiniJSON builds
            // objects as that type, so the cast holds for a JSON object.
            Dictionary<string, object> first = (Dictionary<string, object>)Json.Deserialize( www.text );

            www.Dispose();

            long result = (long)first[ "result" ];
            if( !( result == 0 ) )
            {
                // ERROR CODEはmgappErrorCode上のものに+5000している。
                if( result == 500 || result == 700 || result == 800 )
                {
                    ConnectFailed(mgappErrorCode.RESULT_E_NOT_FOUND_IN_DB);
                }
                else
                {
                    string error = Enum.GetName( typeof( mgappErrorCode ), ( int )( result + 5000 ) );
                    if( error == null )
                    {
                        error = string.Empty;
                    }

                    ConnectFailed(mgappErrorCode.RESULT_E_INTERNET);
                }

                yield break;
            }


            string data = ( (string)first[ "data" ] );
            byte[] bytes = Convert.FromBase64String( data );
            bytes = blowfish.Decrypt_ECBPad( bytes );

            string decoded_data = Encoding.UTF8.GetString( bytes );

            IDictionary response = (IDictionary)Json.Deserialize( decoded_data );

            // As in the web sign-in, the record must hold user_id as a numeric string and a
            // smart_device_id of at least 80 characters. Unlike that path, the name is stored
            // without trimming.
            if (response.Count > 0)
            {
                var setting = Common.Instance().setting;
                setting.user_id_ = int.Parse((string)response["user_id"]);
                setting.user_name_ = (string)response["user_name"];
                setting.smart_device_id_ = (string)response["smart_device_id"];
                setting.blow_fish_ = setting.smart_device_id_.Substring(0, 56);
                setting.initialization_vector_ = setting.smart_device_id_.Substring(56, 8);
                setting.hmacmd5_ = setting.smart_device_id_.Substring(64, 16);
                setting.Save();


                SecureProtocol.SetSecurityInfo(setting.blow_fish_, setting.initialization_vector_, setting.hmacmd5_);
                BeginConnect();
            }
            else
            {
                ConnectFailed(mgappErrorCode.MGSGZ_PS3_NET_ERROR_SIGNIN_FAILED);
            }
        }
    }


    /// <summary>
    /// Authorizer that drives a native console-discovery library through main_activity_. Sign-in
    /// yields a profile whose user ID is exchanged with the server for keys. Discovery then returns
    /// console name and host pairs, the user picks one from a list, and data moves through native
    /// send and receive calls.
    /// </summary>
    public class XBoxOne : Base
    {
        /// <summary>
        /// Never assigned or read in this class as shown.
        /// </summary>
        WebViewManager wvm_;
        /// <summary>
        /// Set once the native library has been initialized in Begin. It gates the host-list
        /// handling and the native CloseConnection in End.
        /// </summary>
        bool initialized_ = false;
        /// <summary>
        /// Consoles offered for selection, appended from discovery results and cleared in Begin and
        /// End.
        /// </summary>
        List<PlatformList.PlatformData> host_list_ = new List<PlatformList.PlatformData>();

        public XBoxOne( Companion parent )
            : base( parent )
        {
            parent.CompanionLog( "new Authorizer.XBoxOne" );
        }

        /// <summary>
        /// Initialization precedes both branches because sign-in and discovery both use the native
        /// library. A stored sign-in restores keys and starts discovery at once; otherwise the
        /// authentication activity runs, and the profile is then handled by REQUEST_AUTHENTICATION.
        /// </summary>
        public override void Begin()
        {
            host_list_.Clear();

            companion_.CompanionLog( "Authorizer.XBoxOne.Begin" );

            main_activity_.Call( "SmartglassInitialize" );

            initialized_ = true;

            if (!Common.Instance().setting.IsSignedIn())
            {
                main_activity_.Call("SigninAsAnotherUser");
                main_activity_.Call("StartAuthenticationActivity");
            }
            else
            {
                var setting = Common.Instance().setting;
                SecureProtocol.SetSecurityInfo(setting.blow_fish_, setting.initialization_vector_, setting.hmacmd5_);
                main_activity_.Call("StartDiscover");
            }
        }

        /// <summary>
        /// Closes the selection list and the companion link first, then releases the native
        /// connection only if Begin ran, so calling End twice is harmless.
        /// </summary>
        public override void End()
        {
            companion_.CloseList();
            host_list_.Clear();

            companion_.Disconnect();
            if( initialized_ )
            {
                main_activity_.Call( "CloseConnection" );
            }
            initialized_ = false;
        }

        public override void REQUEST_DISCONNECT(string arg)
        {
        }

        /// <summary>
        /// Enum-typed failure path used by this class's own code. Agreeing calls
        /// RequestDisconnect(true) rather than Disconnect.
        /// </summary>
        public void REQUEST_CONNECT_FAILED(mgappErrorCode error)
        {
            companion_.CloseList();

            var dialog = Common.Instance().GetManager<DialogManager>();
            dialog.action_agree = ( b ) =>
            {
                companion_.RequestDisconnect(true);
            };
            dialog.OpenErrorCode(error);
        }

        /// <summary>
        /// Text-typed failure from the native side. The text may be an enum member name or a
        /// numeric string, both of which Enum.Parse accepts case-sensitively. Anything else,
        /// including an empty string, falls back to the generic console failure.
        /// </summary>
        public override void REQUEST_CONNECT_FAILED( string error )
        {
            companion_.CloseList();

            mgappErrorCode mgappError = mgappErrorCode.MGSGZ_PS3_NET_ERROR_BROADCAST_PS4_FAILED;

            // Enum.TryParseは、IL2CPPのバックエンドで許可していない命令らしい・・・
            // あたらしいEnum.Parseを使うと良さそう。
            try {
                mgappError = (mgappErrorCode)Enum.Parse(typeof(mgappErrorCode), error);
            }
            catch( Exception e ) {
                companion_.CompanionLog( e.Message );
                mgappError = mgappErrorCode.MGSGZ_PS3_NET_ERROR_BROADCAST_PS4_FAILED;
            }

            var dialog = Common.Instance().GetManager<DialogManager>();
            dialog.action_agree = ( b ) =>
            {
                companion_.RequestDisconnect(true);
            };
            dialog.OpenErrorCode(mgappError);
        }

        /// <summary>
        /// The native side passes either an error code name or the profile JSON in this one
        /// argument. A parsable code name is shown as-is, an empty string is reported as a
        /// certification failure, and a profile without profileUsers[0].id as a string is reported
        /// as an invalid key.
        /// </summary>
        public override void REQUEST_AUTHENTICATION( string user_profile )
        {
            // ここの引数がprofile情報

            // Error Check
            var dialog = Common.Instance().GetManager<DialogManager>();

            mgappErrorCode mgappError = mgappErrorCode.MGSGZ_PS3_NET_ERROR_BROADCAST_PS4_FAILED;

            bool is_mgsAppError = false;

            try {
                // Enum.Parse also accepts numeric text, so a profile string that is a bare number
                // would be treated as an error code here.
                mgappError = (mgappErrorCode)Enum.Parse(typeof(mgappErrorCode), user_profile);
                is_mgsAppError = true;

            }
            catch( Exception e ) {
                companion_.CompanionLog( e.Message );
                mgappError = mgappErrorCode.MGSGZ_PS3_NET_ERROR_BROADCAST_PS4_FAILED;
            }

            if (is_mgsAppError)
            {
                dialog.OpenErrorCode( mgappError );
                return;
            }


            if( user_profile.Length <= 0 )
            {
                dialog.OpenErrorCode( mgappErrorCode.RESULT_E_PSN_CERTIFY );
                return;
            }


            IDictionary response = (IDictionary)Json.Deserialize( user_profile );



            IList profileUsers = null;
            if( (profileUsers = response[ "profileUsers" ] as IList) != null )
            {
                IDictionary userAccount = null;
                if ((userAccount = profileUsers[0] as IDictionary) != null)
                {
                    string id = null;
                    if ((id = userAccount["id"] as string) != null)   // XUIDだね・・・。
                    {
                        // Only the first profile user's id is used; it is sent to the server as
                        // "xuid".
                        companion_.StartCoroutine( GarvetraServiceAuth( id ) );
                        return;
                    }
                }
            }

            dialog.OpenErrorCode( mgappErrorCode.RESULT_E_X1_INVALID_KEY );
        }

        /// <summary>
        /// Same request and reply handling as the PS4 exchange, sent to the XOne sign-in URL.
        /// Failures go through the enum REQUEST_CONNECT_FAILED, and success ends by starting
        /// discovery, now with the new keys installed.
        /// </summary>
        IEnumerator GarvetraServiceAuth(string xuid)
        {
            companion_.CompanionLog( "GarvetraServiceAuth" );

            var dict = new Dictionary<string, object>();
            dict.Add("xuid", xuid);
            string send_json = Json.Serialize( dict );

            var blowfish = new BlowFishCS.BlowFishPKCS5( Encoding.ASCII.GetBytes( ZenerServerBFKey ) );
            byte[] send_json_bytes = Encoding.UTF8.GetBytes( send_json );
            byte[] send_encrypted = blowfish.Encrypt_ECBPad( send_json_bytes );

            string tmp = Convert.ToBase64String( send_encrypted );
            // URL-safe base64 as in the PS4 request: '+' becomes '-', '/' becomes '_' and padding
            // is removed.
            tmp = tmp.Replace("/", "_").Replace("+", "-").Replace("=", string.Empty);
            string x1SininUrl = TPPAPP.Config.GetXOneSignInURL() + tmp;
            WWW www = new WWW(x1SininUrl);

            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                companion_.CompanionLog("WWW.error:" + www.error);
                REQUEST_CONNECT_FAILED(mgappErrorCode.RESULT_E_INTERNET);
                www.Dispose();
                yield break;
            }

            companion_.CompanionLog("WWW.text:" + www.text);

            Dictionary<string, object> first = (Dictionary<string, object>)Json.Deserialize(www.text);

            www.Dispose();

            long result = (long)first["result"];
            if (!(result == 0))
            {
                // ERROR CODEはmgappErrorCode上のものに+5000している。
                if (result == 500 || result == 700 || result == 800)
                {
                    REQUEST_CONNECT_FAILED(mgappErrorCode.RESULT_E_NOT_FOUND_IN_DB);
                }
                else
                {
                    string error = Enum.GetName(typeof(mgappErrorCode), (int)(result + 5000));
                    if (error == null)
                    {
                        error = string.Empty;
                    }

                    REQUEST_CONNECT_FAILED(mgappErrorCode.RESULT_E_INTERNET);
                }

                yield break;
            }


            string data = ((string)first["data"]);
            byte[] bytes = Convert.FromBase64String(data);
            bytes = blowfish.Decrypt_ECBPad(bytes);

            string decoded_data = Encoding.UTF8.GetString(bytes);

            IDictionary response = (IDictionary)Json.Deserialize(decoded_data);

            if (response.Count > 0)
            {
                var setting = Common.Instance().setting;
                setting.user_id_ = int.Parse((string)response["user_id"]);
                setting.user_name_ = (string)response["user_name"];
                setting.smart_device_id_ = (string)response["smart_device_id"];
                // The smart_device_id slicing needs at least 80 characters, as in the other two
                // sign-in paths.
                setting.blow_fish_ = setting.smart_device_id_.Substring(0, 56);
                setting.initialization_vector_ = setting.smart_device_id_.Substring(56, 8);
                setting.hmacmd5_ = setting.smart_device_id_.Substring(64, 16);
                setting.Save();

                SecureProtocol.SetSecurityInfo(setting.blow_fish_, setting.initialization_vector_, setting.hmacmd5_);
            }
            else
            {
                REQUEST_CONNECT_FAILED(mgappErrorCode.MGSGZ_PS3_NET_ERROR_SIGNIN_FAILED);
                yield break;
            }

            // Discovery starts only after the keys are saved and installed; the sign-in failure
            // branch above leaves it unstarted.
            main_activity_.Call( "StartDiscover" );
        }


        // Get Platform List

        public override void REQUEST_CONNECT_AND_START_GAME( string hosts )
        {
            // Results arriving before Begin or after End are ignored.
            if( !initialized_ )
            {
                return;
            }

            string[] data = hosts.Split(new char[] { ',' });
            int num = data.Length / 2;
            for (int i = 0; i < num; i++)
            {
                var list = new PlatformList.PlatformData();
                list.Name = data[i * 2];
                list.Host = data[i * 2 + 1];
                list.Index = i;
                host_list_.Add( list );
            }

            Debug.Log( "host_list_.Count=" + host_list_.Count );

            // The count includes entries kept from earlier calls since the last Begin, because the
            // list is appended to and not reset here.
            if( host_list_.Count <= 0 )
            {
                Debug.Log( "!!!!!!!" );
                REQUEST_CONNECT_FAILED(mgappErrorCode.MGSGZ_PS3_NET_ERROR_BROADCAST_XONE_NOT_FOUND);
                return;
            }

            companion_.SelectList( host_list_ );
        }
        /// <summary>
        /// The selected console is addressed by its Name, not its Host. The index check stops a
        /// stale selection beyond the current list.
        /// </summary>
        public override void Select(PlatformList.PlatformData data )
        {
            if( host_list_.Count > data.Index )
            {
                main_activity_.Call( "ConnectToXBox", data.Name );
            }
        }
        /// <summary>
        /// Connection state is queried from the native side on each call rather than cached.
        /// </summary>
        public override bool IsConnected()
        {
            return main_activity_.Call<bool>( "IsConnectedXboxOne" );
        }
        /// <summary>
        /// Returns 0 when the native call reports no error. A non-empty result that names an error
        /// code returns that code's value; otherwise the text is parsed as a decimal integer, which
        /// throws if it is not numeric.
        /// </summary>
        public override int RecvPratform( byte[] buf, int buf_size )
        {
            int error = 0;
            string error_str = main_activity_.Call<string>( "RecvPlatfoem", buf, buf_size );
            if( !string.IsNullOrEmpty( error_str ) )
            {
                try
                {
                    mgappErrorCode mgappError = (mgappErrorCode)Enum.Parse(typeof(mgappErrorCode), error_str);
                    error = (int)mgappError;
                }
                catch (Exception e)
                {
                    companion_.CompanionLog(e.Message);
                    error = Convert.ToInt32( error_str );
                }
            }

            return error;
        }

        /// <summary>
        /// The buffer is decoded as UTF-8 text and sent as a string. A native error name returns
        /// its code, and unparsable error text is logged and returns 0, the same as success.
        /// </summary>
        public override int SendPlatfoem( byte[] buf, int buf_size )
        {
            int error = 0;
            string cmd = Encoding.UTF8.GetString( buf );
            Debug.LogWarning( cmd );
            string error_str = main_activity_.Call<string>( "SendPlatform", cmd );
            if( !string.IsNullOrEmpty( error_str ) )
            {
                try
                {
                    mgappErrorCode mgappError = (mgappErrorCode)Enum.Parse(typeof(mgappErrorCode), error_str);
                    error = (int)mgappError;
                }
                catch (Exception e)
                {
                    companion_.CompanionLog(e.Message);
                    error = 0;
                }
            }
            return error;
        }
        public override void Connect()
        {
        }

        public override void NotificationSigninFailed( string arg )
        {
        }

        public override void NotificationDiscoveryFailed( string arg )
        {
        }

        public override void NotificationSigninCanceled( string arg )
        {
        }

        void ConnectPlatform(int index)
        {
        }
    }

}



namespace TPPAPP
{
    /// <summary>
    /// Fixed service endpoints and static builders for the per-language and per-console sign-in
    /// URLs used by the authorizers.
    /// </summary>
    public class Config
    {
        public const string GATE_PS3_URL = "https://mgstpp-app.service.example/tppps3/gate";
        public const string GATE_PS4_URL = "https://mgstpp-app.service.example/tppps4/gate";
        public const string GATE_360_URL = "https://mgstpp-app.service.example/tpp360/gate";
        public const string GATE_ONE_URL = "https://mgstpp-app.service.example/tppone/gate";

        /// <summary>
        /// Base for the language-specific portal pages; the Get*URL builders insert a language code
        /// and then a page path after it.
        /// </summary>
        public const string DATAPORTAL_URL = "http://www.portal.example/mgs5/tpp/PORTAL_KEY/"; // dataportal設計書 MGSVGZのDP URL

        public const string MYBASE_SITE_URL = "http://www.portal.example/mgs5/mybase";

        public const string CREDITS_URL = "http://www.portal.example/mgs5/mybase";

        public const string AGREEMENT_URL = "http://www.portal.example/mgs5/tpp/PORTAL_KEY/terms.php?";
        
        public const string AGREEMENT_URL_OPTIONAL = "http://www.portal.example/mgs5/tpp/PORTAL_KEY/terms.php?";
        
        public const string HOW_TO_CONNECT = "http://www.portal.example/mgs5/mybase";

        /// <summary>
        /// Query fragments that mark a return from the agreement pages to the application.
        /// </summary>
        public const string AGREE_KEYWORD           = "returntoapplication=agree_mgsvgz";
        public const string AGREE_EXIT_KEYWORD      = "returntoapplication=mgsvgz";
        
        public const string X360DATALINK_URL = "xbox360.php?language=";

        public const string CDN_URL = "http://dl.mgstpp.service.example/mgstpp/CDN_KEY/";

        public const string PS3_HOST = "http://mgstpp-app.service.example";
        public const string PS4_HOST = "http://mgstpp-app.service.example";
        public const string X360_HOST = "http://mgstpp-app.service.example";
        public const string XONE_HOST = "http://mgstpp-app.service.example";

        public const string PS3_BASE_URL = "mgsgz";
        public const string X360_BASE_URL = "mgsgz";
        public const string XONE_BASE_URL = "mgsgz_ngp";
        public const string PS4_BASE_URL = "mgstpp_data";
        
        /// <summary>
        /// Configuration strings handed to the console-discovery library: a client description JSON
        /// text and the title, sandbox and client identifiers.
        /// </summary>
        public class Smartglass
        {
            public const string clinet_info_config =
                "{" +
                        "    \"name\": \"MGSV:TPPAPP\"," +
                        "    \"allowedTitleIds\": [" +
                            "        YOUR_TITLE_ID" +
                        "    ]" +
                    "}"; // client infomation
            public const string console_title_id = "YOUR_TITLE_ID"; // APP GUID
            public const string sandbox_id = "RETAIL"; //serivce config id
            public const string client_id = "YOUR_CLIENT_ID"; // client ID
        }

        /// <summary>
        /// Chooses the first URL in each sign-in builder. Only the PS3 builder returns a different
        /// URL; the other three return the same string in both branches.
        /// </summary>
        static public bool sp_int = false;
        //	Static Fanction
        static public string GetCreditsURL()
        {
            // For example, a language code of "en" gives DATAPORTAL_URL + "en/credit/"; the page
            // is built from DATAPORTAL_URL, not from CREDITS_URL.
            return DATAPORTAL_URL + ToSystemLanguageInt.SystemLanguageToCode( Application.systemLanguage ) + "/credit/";
        }

        static public string GetHowToConnectURL()
        {
            return DATAPORTAL_URL + ToSystemLanguageInt.SystemLanguageToCode( Application.systemLanguage ) + "/connect/";
        }

        static public string GetAgreementsURL()
        {
          return DATAPORTAL_URL + ToSystemLanguageInt.SystemLanguageToCode( Application.systemLanguage ) + "/terms_of_service_android_nobtn.html";
        }

        /// <summary>
        /// The result ends in "language/", and the caller appends the numeric language value.
        /// </summary>
        static public string GetPS3SignInURL()
        {
            if( sp_int )
            {
                return "https://mgstpp-app.service.example/mgstpp/index/index/np/0/language/";
            }

            return "https://mgstpp-app.service.example/mgstpp/index/index/np/1/language/";
        }

        /// <summary>
        /// The caller appends the URL-safe base64 request, so the trailing slash is required.
        /// </summary>
        static public string GetPS4SignInURL()
        {
            if( sp_int )
            {
                return "https://mgstpp-app.service.example/mgstpp_ngp/login/index/data/";
            }

            return "https://mgstpp-app.service.example/mgstpp_ngp/login/index/data/";
        }

        static public string GetX360SignInURL()
        {
            if( sp_int )
            {
                return "https://mgstpp-app.service.example/mgstpp_x360/user/datalink?language=";
            }

            return "https://mgstpp-app.service.example/mgstpp_x360/user/datalink?language=";
        }

        /// <summary>
        /// Used by the XBoxOne exchange, which appends URL-safe base64 data after the trailing
        /// slash.
        /// </summary>
        static public string GetXOneSignInURL()
        {
            if( sp_int )
            {
                return "https://mgstpp-app.service.example/mgstpp_xone/login/index/data/";
            }

            return "https://mgstpp-app.service.example/mgstpp_xone/login/index/data/";
        }
    }
}

/// <summary>
/// Holds the bundle version as a static readonly field, so other assemblies read it at run time
/// instead of compiling in a copy as they would with a const.
/// </summary>
public static class CurrentBundleVersion
{
    public static readonly string version = "1.0.9";
}
