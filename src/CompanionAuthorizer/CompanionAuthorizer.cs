#if !UNITY_WINRT_8_0 && !UNITY_WI2
using System.Diagnostics;

#endif
using UnityEngine;
using Debug = UnityEngine.Debug;
using Ionic.Zip;

namespace CompanionAuthorizer
{
	public abstract class Base
	{
		[SerializeField] protected static string broadcast_address_ = "192.168.0.255";
		[SerializeField] protected static string[] title_id_list_ = {
									       "CUSA01099_00","CUSA01140_00","CUSA01154_00","CUSA03579_00"
								       };

		private const string kAndroidClientID		= "YOUR_ANDROID_CLIENT_ID";
		private const string kAndroidClientSecret = "YOUR_ANDROID_CLIENT_SECRET";
		private const string kiOSClientID			= "YOUR_IOS_CLIENT_ID";
		private const string kiOSClientSecret		= "YOUR_IOS_CLIENT_SECRET";
		
		static protected UnityEngine.AndroidJavaClass main_java_ = null;
		static protected UnityEngine.AndroidJavaObject main_activity_ = null;


		protected const string ZenerServerBFKey = "YOUR_SERVER_KEY";
		protected Companion companion_;
		public static void Setup(Companion owner)
		{
			UnityEngine.AndroidJNIHelper.debug = Debug.isDebugBuild;
			main_java_ = new UnityEngine.AndroidJavaClass("jp.garvetra.mgsvtppapp.Main");
			if (main_java_ != null) {
				main_activity_ = main_java_.GetStatic<UnityEngine.AndroidJavaObject>("context_");
			}


			main_activity_.Set<string>("broadcast_address_", broadcast_address_);
			main_activity_.Set<string>("client_id_", kAndroidClientID);
			main_activity_.Set<string>("client_secret_", kAndroidClientSecret);
			main_activity_.Set<string>("unity_object_name_", owner.name);
			main_activity_.Set<bool>("sp_int_",TPPAPP.Config.sp_int);
			main_activity_.Call("ClearTitleID");

			foreach(string id in title_id_list_) {
				main_activity_.Call("AddTitleID", id);
			}
			Common.Instance().setting.regid_ = main_activity_.Call<string>("GetToken");

			using (var config = new UnityEngine.AndroidJavaClass("com.microsoft.xbox.smartglass.ApplicationContext"))
			{
				config.SetStatic("sgConsoleTitleId", "0x08D29C82");
				config.SetStatic("SandboxId", "RETAIL");
				config.SetStatic("Config", "{" +
				         "    \"name\": \"MGSV:TPPAPP\"," +
				         "    \"allowedTitleIds\": [" +
				         "        0x08D29C82" +
				         "    ]" +
				         "}");
			}
			using (var activity = new UnityEngine.AndroidJavaClass("com.microsoft.xbox.smartglass.AuthenticationActivity"))
			{
				activity.SetStatic("ClientId", "YOUR_XBOX_CLIENT_ID");
			}
		}
		public abstract void Begin();
		public abstract void End();
		public abstract void REQUEST_AUTHENTICATION(string user_profile);
		public abstract void REQUEST_CONNECT_AND_START_GAME(string host);
		public abstract void REQUEST_DISCONNECT(string arg);
		public abstract void REQUEST_CONNECT_FAILED(string arg);
		public abstract void Select(PlatformList.PlatformData data);
		public abstract bool IsConnected();
		public abstract int RecvPratform(byte[] buf, int buf_size);
		public abstract int SendPlatfoem(byte[] buf, int buf_size);
		public abstract void Connect();
		public abstract void NotificationSigninFailed(string arg);
		public abstract void NotificationDiscoveryFailed(string arg);
		public abstract void NotificationSigninCanceled(string arg);
		protected string host_name_ = string.Empty;
		protected Base(Companion parent) {
			companion_ = parent;
		}
	}
	public class Dummy : Base
	{
		public Dummy(Companion parent) : base(parent) {
		}
		public override void Begin(){}
		public override void End(){}
		public override void REQUEST_AUTHENTICATION(string host){}
		public override void REQUEST_CONNECT_AND_START_GAME(string host){}
		public override void REQUEST_DISCONNECT(string arg){}
		public override void REQUEST_CONNECT_FAILED(string arg){}
		public override void Select(PlatformList.PlatformData data){}
		public override bool IsConnected(){ return false;}
		public override int RecvPratform(byte[] buf, int buf_size){ return 0;}
		public override int SendPlatfoem(byte[] buf, int buf_size){ return 0;}
		public override void Connect(){}
		public override void NotificationSigninFailed(string arg){}
		public override void NotificationDiscoveryFailed(string arg){}
		public override void NotificationSigninCanceled(string arg){}
	}
}
