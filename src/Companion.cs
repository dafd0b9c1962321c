#if UNITY_EDITOR || UNITY_ANDROID
using SmartDevice;
#endif
using UnityEngine;
using System;
using System.Net.Sockets;
using System.Net;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Debug = UnityEngine.Debug;

public class Companion : MonoBehaviour
{
	private float menu_box_size = 1.1f;
	private const string TIME_OUT_TAG = "time_out";
	private const string HEART_BEAT_CMD = "{\"cmd\":\"HEARTBEAT\"}";
	private const int Screen_Cut_Size_Y = 10;
	private const int Screen_Cut_Size_X = 20;
	private const int Cut_Adujst = 17;
	public static int MGSVGZ_PORT = 11573;
	public static int BUFFER_SIZE = 16384;
	public enum MGGZ_LANG : int
	{
		LANGUAGE_ENGLISH=0,
		LANGUAGE_FRENCH,
		LANGUAGE_SPANISH,
		LANGUAGE_PORTUGUESE,
		LANGUAGE_ITALIAN,
		LANGUAGE_GERMAN,
		LANGUAGE_ARABIC,
		LANGUAGE_RUSSIAN,
		LANGUAGE_JAPANESE
	}

	public delegate void JSONReceiver(string JSON);
	public static void AppendReceiver(JSONReceiver r)
	{
		receiver_ += r;
	}
	public static void RemoveReceiver(JSONReceiver r)
	{
		receiver_ -= r;
	}
	[SerializeField] private bool radar_ui = false;
	private TcpClient tcpclient_ = null;
	[NonSerialized]
	public SmartDevice.PacketProtocol packet_=null;
	[NonSerialized]
	public SmartDevice.SecureProtocol secure_=null;

	RadarSystem radar_system_ = null;
	IndicatorManager indicator_manager_;
	DialogManager dialog_manager_;

	float screen_width;
	float screen_height;
	float window_scale_x;
	float window_scale_y;
	private bool menu_active = false;
	bool non_dialog_ = false;
	[SerializeField] PlatformList _PlatformList = null; // ホストIPの選択に使う
	[SerializeField] Offlinewindow _offlinewindow = null;
	public RadarSystem SetRadarSystem { set { radar_system_ = value; } }
	public bool ActiveOffline { set { _offlinewindow.offlineWindowActive( value );} }
	private static JSONReceiver receiver_ = null;

	LoadLevelManager load_level_manager_;
	bool indicator_active = false;

	protected CompanionAuthorizer.Base authorizer_ = new CompanionAuthorizer.Dummy(null);

	void Start()
	{
		CompanionLog("Companion["+this.name+"].Start ()");
		indicator_manager_ = Common.Instance().GetManager<IndicatorManager>();
		dialog_manager_ = Common.Instance().GetManager<DialogManager>();
		load_level_manager_ = Common.Instance().GetManager<LoadLevelManager>();
		screen_width = Screen.width;
		window_scale_x = 85+screen_width/10;
		screen_height = Screen.height*.5f;
		window_scale_y = 30+screen_height/10/5;
		CompanionAuthorizer.Base.Setup(this);
		packet_ = ScriptableObject.CreateInstance<SmartDevice.PacketProtocol>();
		secure_ = ScriptableObject.CreateInstance<SmartDevice.SecureProtocol>();
		secure_.SetLowerProtocol(packet_);
	}
	public void SkeltonUIStartConnect()
	{
		if (!Connected())
		{
			if (!string.IsNullOrEmpty(Common.Instance().HostName))
			{
				switch (Common.Instance().setting.platform_)
				{
				case TPPSetting.Platform.PS3:
					authorizer_ = new CompanionAuthorizer.PS3(this);
					break;
				case TPPSetting.Platform.PS4:
					authorizer_ = new CompanionAuthorizer.PS4(this);
					break;
				case TPPSetting.Platform.XBO:
					authorizer_ = new CompanionAuthorizer.XBoxOne(this);
					break;
				default:
					authorizer_ = new CompanionAuthorizer.Dummy(this);
					break;
				}
				StartCoroutine (DeferredConenectHost());
			} else
				StartCoroutine(DeferredAuthorize());
			}
	}
	void OnDestroy()
	{
		CloseList();
		if (indicator_active) {
			indicator_manager_.IndicatorActive (false, TIME_OUT_TAG);
			indicator_active = false;
		}
		authorizer_.End();
	}

	public void OnMessageReceived(string text)
	{
		if (receiver_ != null)
		{
			string json = "[";
			json += text;
			json = json.Substring(0, json.LastIndexOf("}") + 1);
			json += "]";
			receiver_(json);
		}
	}
	IEnumerator CoroReadStream()
	{
		int HEADER_SIZE=3;
		int FOOTER_SIZE=16;
		int pre_decode_size=0;
		string decode_json=string.Empty;
		float heart_beat_count=0;
		byte[] in_buffer = new byte[BUFFER_SIZE];
		byte[] out_buffer = new byte[BUFFER_SIZE];
		byte[] tmp_buffer = new byte[BUFFER_SIZE/2];

		TPPSetting.Platform platform=Common.Instance().setting.platform_;

		if (platform==TPPSetting.Platform.XBO)
		{
			while (authorizer_.IsConnected())
			{
				in_buffer.Initialize();
				int readed=0;
				readed = authorizer_.RecvPratform(in_buffer, in_buffer.Length);
				if (0 < readed && receiver_ != null)
				{
					decode_json = "[";
					out_buffer.Initialize();
					Buffer.BlockCopy(in_buffer, 0, out_buffer, 0, readed);
					decode_json += System.Text.Encoding.UTF8.GetString(out_buffer, 0, readed);
					decode_json = decode_json.Substring(0, decode_json.LastIndexOf("}") + 1);
					decode_json += "]";
					receiver_(decode_json);
				}
				HeartBeat(ref heart_beat_count);
				yield return null;
			}
			HeartBeat(ref heart_beat_count);
		}
		else
		{
			NetworkStream ns = tcpclient_.GetStream();
			float time_out_delta=0f;
			while (tcpclient_ != null)
			{
				if (ns.DataAvailable)
				{
					time_out_delta=0f;
					if (indicator_active) {
						indicator_manager_.IndicatorActive (false,TIME_OUT_TAG);
						indicator_active = false;
					}
					int totale_payload_Size = 0;
					in_buffer.Initialize();
					int readed = ns.Read(in_buffer, pre_decode_size, in_buffer.Length - pre_decode_size);
					if (pre_decode_size>0) {
						Buffer.BlockCopy(tmp_buffer, 0, in_buffer, 0, pre_decode_size);
						readed+=pre_decode_size;
					}
					pre_decode_size=0;
					if (readed != 0)
					{
						int decoded_size = 0;
						decode_json="[";
						while (readed > totale_payload_Size)
						{
							out_buffer.Initialize();
							int payload_Size = secure_.Decode(out_buffer, out_buffer.Length, in_buffer, readed, totale_payload_Size, ref decoded_size);
							if (0 < payload_Size)
							{
								totale_payload_Size += payload_Size + HEADER_SIZE + FOOTER_SIZE;
								decode_json += System.Text.Encoding.UTF8.GetString(out_buffer, 0, payload_Size);
								decode_json = decode_json.Substring(0, decode_json.LastIndexOf("}") + 1);
								decode_json+=",";
							}
							else
							{
								if (payload_Size == -256)
								{
									pre_decode_size=decoded_size;
									tmp_buffer.Initialize();
									Buffer.BlockCopy(out_buffer,0,tmp_buffer,0, pre_decode_size);
								}
								else
								{
									dialog_manager_.action_agree = DisconnectAction;
									if (payload_Size ==-1)
									{
										// オフライン
										dialog_manager_.OpenErrorCode(mgappErrorCode.MGSGZ_PS3_NET_ERROR_PROC_OFFLINE_MODE);
									}
									else if (payload_Size ==-2)
									{
										// コンパチ切れ
										dialog_manager_.OpenErrorCode(mgappErrorCode.MGSGZ_PS3_NET_ERROR_PROC_INVALID_USER);
									}
									else if (payload_Size ==-3)
									{
										// 不正電文
										dialog_manager_.OpenErrorCode(mgappErrorCode.MGSGZ_PS3_NET_ERROR_PROC_INVALID_DATA);
									}
									else
										dialog_manager_.OpenErrorCode(mgappErrorCode.MGSGZ_PS3_NET_ERROR_PROC_INVALID_DATA);
									// 切断リクエスト
									RequestDisconnect(true);
									yield break;
								}
								break;
							}
						}
						decode_json+="]";
						if (receiver_ != null) receiver_(decode_json);
					}
					HeartBeat(ref heart_beat_count);
				}
				else
				{
					time_out_delta+=Time.deltaTime;
					if (5 < time_out_delta && !indicator_active)
					{
						indicator_active=true;
						if (radar_system_) {
							indicator_manager_.SetIndicatorViewport (radar_system_.IndicatorViewPort,
						                                        TIME_OUT_TAG);
						}
						indicator_manager_.SetDefaultIndicator ("sys_waiting_ingame", TIME_OUT_TAG);
					}
					if (30 < time_out_delta)
					{
						// TIME OUT
						dialog_manager_.action_agree = DisconnectAction;
						dialog_manager_.OpenErrorCode(mgappErrorCode.MGSGZ_PS3_NET_ERROR_PROC_NO_RESPONCE);
						RequestDisconnect(true);
						yield break;
					}
				}

				yield return null;
			}
		}
		System.GC.Collect ();
	}
	public bool SendJSON(string Json)
	{
		if (!Connected())
			return false;

		byte[] input_buffer = System.Text.Encoding.UTF8.GetBytes(Json);
		byte[] encoded_array = new byte[BUFFER_SIZE];
		byte[] send_array = null;
		if (Common.Instance().setting.platform_!=TPPSetting.Platform.XBO)
		{
			int use_bytes = secure_.Encode(encoded_array, input_buffer, input_buffer.Length);
			send_array = new byte [use_bytes];
			Buffer.BlockCopy (encoded_array, 0, send_array, 0, use_bytes);
		}
		CompanionLog ("SendJson "+Json);
		if (Common.Instance().setting.platform_==TPPSetting.Platform.XBO)
		{
			authorizer_.SendPlatfoem(input_buffer, input_buffer.Length);
		}
		else
		{
			NetworkStream ns = null;
			ns = tcpclient_.GetStream();
			if (ns.CanWrite)
			{
				try{
					ns.Write(send_array, 0, send_array.Length);
					ns.Flush();
					return true;
				}
				catch (Exception e){
					Debug.LogError(e);
					indicator_manager_.IndicatorActive (false,TIME_OUT_TAG);
					dialog_manager_.action_agree = null;
					dialog_manager_.OpenErrorCode(mgappErrorCode.MGSGZ_PS3_NET_ERROR_PROC_INVALID_DATA);
					return false;
				}
			}
		}
		return true;
	}

	void HeartBeat(ref float time_) {
		time_ += Time.deltaTime;
		if (10 <= time_) {
			time_ = 0;
			SendJSON (HEART_BEAT_CMD);
		}
	}
	void DisconnectAction(bool dummy) {
		dialog_manager_.action_agree = SeaneChageAction;
		dialog_manager_.OpenTextKey ("SSMSG_300", DialogMenuKind.kDialogNotice, DialogButtonKind.kDialogButtonOk);
	}
	void SeaneChageAction(bool dummy) {
		load_level_manager_.CallLevel ("Title");
	}
	void Reconnection(bool connect_) {
		if (connect_) {
			if (!string.IsNullOrEmpty(Common.Instance().HostName))
				StartCoroutine (DeferredConenectHost());
			else
				StartCoroutine (DeferredAuthorize());
		}
	}

	public void Connect(string hostname)
	{
		CompanionLog ("Connect to "+hostname);
		Common.Instance().HostName=hostname;
		if (Common.Instance().setting.platform_==TPPSetting.Platform.XBO)
		{
			Screen.sleepTimeout=-1;
			StartCoroutine(CoroReadStream());
		}
		else
		{
			IPAddress ipv4 = IPAddress.Parse(hostname);
			try
			{
				tcpclient_ = new TcpClient(hostname, MGSVGZ_PORT);
				tcpclient_.ReceiveBufferSize = BUFFER_SIZE;
				Screen.sleepTimeout=-1;
				StartCoroutine(CoroReadStream());
			}
			catch (ArgumentNullException e)
			{
				Common.Instance().HostName=null;
				CompanionLog("ArgumentNullException: " + e);
			}
			catch (SocketException e)
			{
				Common.Instance().HostName=null;
				CompanionLog("SocketException: " + e);
			}
		}
	}
	public void Disconnect()
	{
		authorizer_ = new CompanionAuthorizer.Dummy(null);
		if (indicator_active) {
			indicator_manager_.IndicatorActive (false,TIME_OUT_TAG);
			indicator_active = false;
		}
		if (radar_system_) {
			radar_system_.DeleatMapIcon ();
		}
		Screen.sleepTimeout=SleepTimeout.SystemSetting;
		if (tcpclient_ != null)
		{
			tcpclient_.Close();
			tcpclient_ = null;
		}
		if (!non_dialog_) {
			DisconnectAction (true);
		}
		non_dialog_ = false;
		CompanionLog ("Companion.Disconnect()");
	}
	public void SeaneChangeDisconnect() {
		non_dialog_ = true;
		load_level_manager_.start_load_actions_ -= SeaneChangeDisconnect;
		Disconnect ();
	}
	public void RequestDisconnect(bool non_dialog) {
		Common.Instance().HostName=null;
		non_dialog_ = non_dialog;
		authorizer_.End ();
	}

	public bool Connected()
	{
		if (Common.Instance().setting.platform_==TPPSetting.Platform.XBO)
		{
			return authorizer_.IsConnected();
		}
		if (tcpclient_ != null)
			return tcpclient_.Connected;
		return false;
	}
	public void SelectList(List<PlatformList.PlatformData> name_list)
	{
		InputPauseService input = Common.Instance().GetManager<CommonUIManager>().InputPauseService;
		input.InputPause (true, InputPauseService.GesturePause.All);
		input.InputLayerSet ("ExList");
		_PlatformList.Init (name_list, ListSelectEvent);
	}
	void ListSelectEvent(PlatformList.PlatformData data) {
		authorizer_.Select (data);
		CloseList ();
	}
	public void CloseList()
	{
		_PlatformList.Exit ();
		InputPauseService input = Common.Instance().GetManager<CommonUIManager>().InputPauseService;
		input.InputPause (false, InputPauseService.GesturePause.All);
	}

	void REQUEST_AUTHENTICATION(string host_name)
	{
		CompanionLog("Companion.REQUEST_AUTHENTICATION("+host_name+")");
		authorizer_.REQUEST_AUTHENTICATION(host_name);
	}
	void REQUEST_CONNECT_AND_START_GAME(string host_name)
	{
		CompanionLog("Companion.REQUEST_CONNECT_AND_START_GAME("+host_name+")");
		authorizer_.REQUEST_CONNECT_AND_START_GAME(host_name);
	}
	void NotificationSigninFailed(string arg)
	{
		authorizer_.NotificationSigninFailed(arg);
	}
	void NotificationDiscoveryFailed(string arg)
	{
		authorizer_.NotificationDiscoveryFailed(arg);
	}
	void NotificationSigninCanceled(string arg)
	{
		authorizer_.NotificationSigninCanceled(arg);
	}
	private void REQUEST_DISCONNECT(string arg)
	{
		CompanionLog("REQUEST_DISCONNECT(" + arg + ")");
		authorizer_.REQUEST_DISCONNECT(arg);
	}
	private void REQUEST_CONNECT_FAILED(string arg)
	{
		CompanionLog("REQUEST_CONNECT_FAILED(" + arg + ")");
		authorizer_.REQUEST_CONNECT_FAILED(arg);
	}

	private IEnumerator DeferredConenectHost()
	{
		yield return new WaitForSeconds(.1f);
		REQUEST_CONNECT_AND_START_GAME(Common.Instance().HostName);
	}
	private IEnumerator DeferredAuthorize()
	{
		yield return new WaitForSeconds(.1f);
		Authorize();
	}

	void Authorize()
	{
		if (Common.Instance().setting.standalone_mode_)
		{
			return;
		}
		if ((tcpclient_ != null)&&(tcpclient_.Connected))
		{

			return;
		}
		if (Common.Instance().setting.IsInvalidPlatform())
		{
			// INVALID PLATFORM TYPE. MUST BE CHANGE STRING. GO TO SETTING
			SceneSettings.platform_select_=true;
			Common.Instance().GetManager<LoadLevelManager>().CallLevel("Settings");
		}
		else
		{
			switch (Common.Instance().setting.platform_)
			{
			case TPPSetting.Platform.PS3:
				authorizer_ = new CompanionAuthorizer.PS3(this);
				break;
			case TPPSetting.Platform.PS4:
				authorizer_ = new CompanionAuthorizer.PS4(this);
				break;
			case TPPSetting.Platform.XBO:
				authorizer_ = new CompanionAuthorizer.XBoxOne(this);
				break;
			default:
				authorizer_ = new CompanionAuthorizer.Dummy(this);
				break;
			}
			authorizer_.Begin();
		}
	}
	void AuthorizeBegin()
	{
		authorizer_.Connect();
	}
	public void CompanionLog(string str)
	{
#if UNITY_EDITOR
		Debug.Log(str);
#elif UNITY_IOS
		Debug.Log(str);
#endif
	}

	public static Companion.MGGZ_LANG SystemLanguageToMGGZ_LANG()
	{
		switch (Application.systemLanguage)
		{
		case SystemLanguage.English: return Companion.MGGZ_LANG.LANGUAGE_ENGLISH;
		case SystemLanguage.French: return Companion.MGGZ_LANG.LANGUAGE_FRENCH;
		case SystemLanguage.Spanish: return Companion.MGGZ_LANG.LANGUAGE_SPANISH;
		case SystemLanguage.Portuguese: return Companion.MGGZ_LANG.LANGUAGE_PORTUGUESE;
		case SystemLanguage.Italian: return Companion.MGGZ_LANG.LANGUAGE_ITALIAN;
		case SystemLanguage.German: return Companion.MGGZ_LANG.LANGUAGE_GERMAN;
		case SystemLanguage.Arabic: return Companion.MGGZ_LANG.LANGUAGE_ARABIC;
		case SystemLanguage.Russian: return Companion.MGGZ_LANG.LANGUAGE_RUSSIAN;
		case SystemLanguage.Japanese: return Companion.MGGZ_LANG.LANGUAGE_JAPANESE;
		default: return Companion.MGGZ_LANG.LANGUAGE_ENGLISH;
		}
	}
	private enum ps4NetStatus : int
	{
		PS4NET_STATUS_WAITING,
		PS4NET_STATUS_SUCCESS
	}
}
