// Stand-in for the phone app's own Java plugin: the activity class jp.garvetra.mgsvtppapp.Main that
// CompanionAuthorizer reaches through AndroidJavaClass/AndroidJavaObject (its static context_ is the
// activity). No PSN, Xbox Live or SmartGlass library runs here: the account signed in on the phone is
// a setting, and so is where the console is found. The call-backs go as UnitySendMessage's do, one
// frame later, by SendMessage to the object named in unity_object_name_.
// The SmartGlass channel of the Xbox One is carried over the console stand-in's link, in the frames of
// SmartDevice.SecureProtocol with the keys that sign-in handed to the app.
// Settings (environment): STUB_BROADCAST_ADDRESS, the address that getBroadcastAddress gives and where
// the PS4 and Xbox One discovery finds the console (default 127.0.0.1, the console stand-in);
// STUB_ONLINE_ID, the phone's account, the PSN online id and the Xbox profile id (default
// stand-in-user, a user of the server stand-in's state; set but empty: nobody signs in).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

[AndroidJavaStandIn("jp.garvetra.mgsvtppapp.Main")]
public class JavaMainActivity
{
	const string XboxName = "Xbox One";

	public static JavaMainActivity context_ = new JavaMainActivity();

	public string broadcast_address_;
	public string client_id_;
	public string client_secret_;
	public string unity_object_name_;
	public bool sp_int_;
	public string online_id_ = Environment.GetEnvironmentVariable("STUB_ONLINE_ID") ?? "stand-in-user";

	readonly List<string> title_ids_ = new List<string>();
	TcpClient xbox_;
	SmartDevice.SecureProtocol secure_;
	readonly Queue<byte[]> frames_ = new Queue<byte[]>();

	static string ConsoleAddress
	{
		get { return Environment.GetEnvironmentVariable("STUB_BROADCAST_ADDRESS") ?? "127.0.0.1"; }
	}

	bool SignedIn { get { return !string.IsNullOrEmpty(online_id_); } }

	public void ClearTitleID() { title_ids_.Clear(); }
	public void AddTitleID(string id) { title_ids_.Add(id); }

	// No push notification service: no registration token.
	public string GetToken() { return string.Empty; }

	public string getBroadcastAddress() { return ConsoleAddress; }

	// ---- PSN (PS4) ----

	public void SigninAsAnotherUser()
	{
		if (!SignedIn) Callback("NotificationSigninCanceled", "RESULT_CANCELED");
	}

	// Finds the console and starts the game on it; the app then links to that address itself.
	public void ConnectAndStart()
	{
		if (SignedIn) Callback("REQUEST_CONNECT_AND_START_GAME", ConsoleAddress);
	}

	public void TestDisconnect() { Callback("REQUEST_DISCONNECT", string.Empty); }

	// ---- Xbox One (SmartGlass) ----

	public void SmartglassInitialize() { }

	public void StartAuthenticationActivity()
	{
		Callback("REQUEST_AUTHENTICATION", SignedIn ? "{\"profileUsers\":[{\"id\":\"" + online_id_ + "\"}]}" : string.Empty);
	}

	// The consoles found, "name,host" each.
	public void StartDiscover() { Callback("REQUEST_CONNECT_AND_START_GAME", XboxName + "," + ConsoleAddress); }

	// Opens the channel and answers with Companion.Connect(host), the only start of the app's Xbox One link.
	public void ConnectToXBox(string name)
	{
		CloseConnection();
		try
		{
			xbox_ = new TcpClient(ConsoleAddress, Companion.MGSVGZ_PORT);
		}
		catch (SocketException e)
		{
			Debug.Log("ConnectToXBox(" + name + "): " + e.Message);
			Callback("REQUEST_CONNECT_FAILED", mgappErrorCode.MGSGZ_PS3_NET_ERROR_CONNECT_CONNECT_ERROR.ToString());
			return;
		}
		secure_ = ScriptableObject.CreateInstance<SmartDevice.SecureProtocol>();
		secure_.SetLowerProtocol(ScriptableObject.CreateInstance<SmartDevice.PacketProtocol>());
		TcpClient client = xbox_;
		new Thread(() => ReadFrames(client)) { IsBackground = true }.Start();
		Callback("Connect", ConsoleAddress);
	}

	public bool IsConnectedXboxOne() { return xbox_ != null && xbox_.Connected; }

	// The messages come in, joined by commas, into buf; the answer is their byte count (or an error name).
	public string RecvPlatfoem(byte[] buf, int buf_size)
	{
		var text = new StringBuilder();
		var plain = new byte[Companion.BUFFER_SIZE];
		lock (frames_)
		{
			while (frames_.Count > 0 && text.Length + frames_.Peek().Length < buf_size)
			{
				byte[] frame = frames_.Dequeue();
				int decoded = 0;
				int size = secure_.Decode(plain, plain.Length, frame, frame.Length, 0, ref decoded);
				if (size <= 0) return mgappErrorCode.MGSGZ_PS3_NET_ERROR_RECV_RECV_ERROR.ToString();
				text.Append(text.Length > 0 ? "," : "").Append(Encoding.UTF8.GetString(plain, 0, size - plain[size - 1]));
			}
		}
		byte[] bytes = Encoding.UTF8.GetBytes(text.ToString());
		Buffer.BlockCopy(bytes, 0, buf, 0, bytes.Length);
		return bytes.Length.ToString();
	}

	public string SendPlatform(string cmd)
	{
		if (!IsConnectedXboxOne()) return mgappErrorCode.MGSGZ_PS3_NET_ERROR_SEND_CLOSE.ToString();
		byte[] src = Encoding.UTF8.GetBytes(cmd);
		var frame = new byte[src.Length + 32];
		int size = secure_.Encode(frame, src, src.Length);
		try
		{
			xbox_.GetStream().Write(frame, 0, size);
		}
		catch (IOException)
		{
			return mgappErrorCode.MGSGZ_PS3_NET_ERROR_SEND_SEND_ERROR.ToString();
		}
		return string.Empty;
	}

	public void CloseConnection()
	{
		if (xbox_ != null) xbox_.Close();
		xbox_ = null;
		lock (frames_) frames_.Clear();
	}

	// Whole frames off the link ([result][size, 2 bytes][size bytes]), kept for RecvPlatfoem.
	void ReadFrames(TcpClient client)
	{
		try
		{
			Stream stream = client.GetStream();
			var header = new byte[3];
			while (true)
			{
				stream.ReadExactly(header, 0, 3);
				var frame = new byte[3 + (header[1] << 8 | header[2])];
				Buffer.BlockCopy(header, 0, frame, 0, 3);
				stream.ReadExactly(frame, 3, frame.Length - 3);
				lock (frames_) frames_.Enqueue(frame);
			}
		}
		catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
		{
		}
		client.Close();
	}

	// ---- call-backs ----

	void Callback(string method, string arg)
	{
		GameObject target = GameObject.Find(unity_object_name_);
		if (target == null)
		{
			Debug.LogError("UnitySendMessage: no object " + unity_object_name_);
			return;
		}
		target.GetComponent<MonoBehaviour>().StartCoroutine(Deliver(target, method, arg));
	}

	static IEnumerator Deliver(GameObject target, string method, string arg)
	{
		yield return null;
		target.SendMessage(method, arg, SendMessageOptions.RequireReceiver);
	}
}

// Stand-ins for the SmartGlass library's settings classes that CompanionAuthorizer.Base.Setup fills.
[AndroidJavaStandIn("com.microsoft.xbox.smartglass.ApplicationContext")]
public static class JavaSmartglassApplicationContext
{
	public static string sgConsoleTitleId;
	public static string SandboxId;
	public static string Config;
}

[AndroidJavaStandIn("com.microsoft.xbox.smartglass.AuthenticationActivity")]
public static class JavaSmartglassAuthenticationActivity
{
	public static string ClientId;
}
