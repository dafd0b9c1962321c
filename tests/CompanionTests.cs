using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

// The companion link: sign-in, discovery and the link through Companion, and the rules of the
// link's frames and silence that CoroReadStream keeps.
[Collection("engine")]
public class CompanionTests
{
	const string OtherInfo2 = "{\"cmd\":\"OTHER_INFO2\",\"gmp\":125000,\"hero\":3000,\"isHero\":true,\"fulton\":12,\"isOkbBlock\":false}";

	// Runs frames until the value is there (at most max frames) and hands it back.
	static T RunUntil<T>(Func<T> value, int max = 3000)
	{
		for (int i = 0; i < max; i++)
		{
			T found = value();
			if (found != null && !found.Equals(false)) return found;
			EngineHost.Frame();
		}
		throw new Xunit.Sdk.XunitException("not reached in " + max + " frames");
	}

	[Fact]
	public void SkeletonUISignsInOnPS3FindsTheConsoleAndLinks()
	{
		using (var server = new ServerProcess())
		using (var console = new ConsoleProcess(server.StatePath, OtherInfo2))
		{
			string redirect = Environment.GetEnvironmentVariable("UNITY_HOST_REDIRECT");
			Environment.SetEnvironmentVariable("UNITY_HOST_REDIRECT", server.Host);
			try
			{
				Companion.MGSVGZ_PORT = console.Port;
				EngineHost.Reset();
				PlayerPrefs.DeleteKey(string.Empty);
				var chosen = new TPPSetting();	// PS3 chosen in Settings, nobody signed in yet
				chosen.platform_ = TPPSetting.Platform.PS3;
				chosen.Save();
				Player.Start("SkeletonUI");

				// The sign-in page opens; its return link brings the keys, which discovery and the link use.
				UniWebView page = RunUntil(() => UnityEngine.Object.FindObjectsOfType<UniWebView>().FirstOrDefault(v => v.IsShown && v.currentUrl != null));
				page.Navigate("https://mgstpp-app.service.example/mgstpp/signin?online_id=stand-in-user");
				Companion companion = Common.Instance().GetManager<CompanionManager>().GetCompanion;
				RunUntil(() => companion.Connected());
				Assert.Equal("stand-in-user", Common.Instance().setting.user_name_);
				Assert.True(Common.Instance().setting.IsSignedIn());

				Assert.True(console.WaitForLog("[console] sent " + OtherInfo2));
				RunUntil(() => Common.Instance().GetManager<CompanionManager>().GetOtherInfo2.Gmp_ == 125000);

				// A command longer than one small buffer reaches the console whole.
				string command = "{\"cmd\":\"SET_MARKER\",\"data\":[" + string.Join(",", Enumerable.Range(0, 12).Select(i => "{\"id\":\"m" + i + "\",\"p\":[" + i * 100 + ",0," + i * 50 + "]}")) + "]}";
				Assert.True(command.Length > 256);
				Assert.True(companion.SendJSON(command));
				Assert.True(SpinWait.SpinUntil(() => console.Commands.Contains(command), TimeSpan.FromMinutes(1)));
			}
			finally
			{
				Environment.SetEnvironmentVariable("UNITY_HOST_REDIRECT", redirect);
			}
		}
	}

	// ---- against a console played by the test on loopback: the exact bytes and their timing in frames ----

	sealed class Link : IDisposable
	{
		public readonly Companion companion;
		public readonly List<string> received = new List<string>();
		readonly Companion.JSONReceiver receiver;
		readonly TcpListener listener;
		readonly UdpClient discovery;
		readonly TcpClient app_socket;
		public readonly NetworkStream console;

		// A signed-in PS3 user on the map: discovery answered with the app's own signature and result 0,
		// then the link.
		public Link()
		{
			int port = ConsoleProcess.FreePort();
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			discovery = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
			Companion.MGSVGZ_PORT = port;

			EngineHost.Reset();
			PlayerPrefs.DeleteKey(string.Empty);
			Player.Start("Void");
			TPPSetting setting = Common.Instance().setting;
			setting.platform_ = TPPSetting.Platform.PS3;
			setting.user_name_ = "tester";
			setting.blow_fish_ = new string('k', 56);
			setting.initialization_vector_ = "iv-bytes";
			setting.hmacmd5_ = "hmac-md5-key-16b";
			companion = Common.Instance().GetManager<CompanionManager>().GetCompanion;
			EngineHost.Frame();
			receiver = json => received.Add(json);
			Companion.AppendReceiver(receiver);

			companion.SkeltonUIStartConnect();
			RunUntil(() => discovery.Available > 0);
			IPEndPoint from = null;
			byte[] request = discovery.Receive(ref from);
			// First a reply to another phone's request (another signature), which the app passes over.
			byte[] other = request.Select(b => (byte)~b).Concat(new byte[] { 0xFE }).ToArray();
			discovery.Send(other, other.Length, from);
			discovery.Send(request.Concat(new byte[] { 0 }).ToArray(), request.Length + 1, from);
			RunUntil(() => companion.Connected());
			console = listener.AcceptTcpClient().GetStream();
			app_socket = (TcpClient)typeof(Companion).GetField("tcpclient_", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(companion);
		}

		// A message as the console sends it: header, Blowfish-CBC and HMAC-MD5, by the app's own protocol.
		public byte[] Frame(string json)
		{
			byte[] src = Encoding.UTF8.GetBytes(json);
			var frame = new byte[src.Length + 32];
			return frame.Take(companion.secure_.Encode(frame, src, src.Length)).ToArray();
		}

		// Writes the bytes and runs one frame once the app can read them all.
		public void Send(byte[] bytes)
		{
			int before = app_socket.Available;
			console.Write(bytes, 0, bytes.Length);
			SpinWait.SpinUntil(() => !companion.Connected() || app_socket.Available >= before + bytes.Length, TimeSpan.FromMinutes(1));
			EngineHost.Frame();
		}

		public string DialogErrorCode
		{
			get
			{
				GameObject text = GameObject.Find("error_code_text");
				return Common.Instance().GetManager<DialogManager>().isOpen && text != null ? text.GetComponent<TextMesh>().text : null;
			}
		}

		public void Dispose()
		{
			Companion.RemoveReceiver(receiver);
			console.Dispose();
			listener.Stop();
			discovery.Dispose();
		}
	}

	[Fact]
	public void FramesSplitAcrossReadsAreJoined()
	{
		using (var link = new Link())
		{
			byte[] first = link.Frame("{\"cmd\":\"A\",\"n\":1}"), second = link.Frame("{\"cmd\":\"B\",\"n\":2}");
			// The first frame and all of the second but its last two bytes, then the rest.
			link.Send(first.Concat(second.Take(second.Length - 2)).ToArray());
			link.Send(second.Skip(second.Length - 2).ToArray());

			Assert.Null(link.DialogErrorCode);
			Assert.Equal(new[] { "[{\"cmd\":\"A\",\"n\":1},]", "[{\"cmd\":\"B\",\"n\":2},]" }, link.received);
			Assert.True(link.companion.Connected());
		}
	}

	[Fact]
	public void AFrameWhoseSignatureFailsEndsTheLinkWithItsError()
	{
		using (var link = new Link())
		{
			byte[] frame = link.Frame("{\"cmd\":\"A\",\"n\":1}");
			frame[frame.Length - 1] ^= 0x01;
			link.Send(frame);

			Assert.Equal("ERROR CODE: 0295", link.DialogErrorCode);	// MGSGZ_PS3_NET_ERROR_PROC_INVALID_USER
			Assert.False(link.companion.Connected());
			Assert.Empty(link.received);
		}
	}

	[Fact]
	public void AResultCodeAfterAFrameOpensItsError()
	{
		using (var link = new Link())
		{
			// A whole message, then a bare header whose result byte is -1 (the console is offline).
			link.Send(link.Frame("{\"cmd\":\"A\",\"n\":1}").Concat(new byte[] { 0xFF, 0, 0 }).ToArray());

			Assert.Equal("ERROR CODE: 0296", link.DialogErrorCode);	// MGSGZ_PS3_NET_ERROR_PROC_OFFLINE_MODE
			Assert.False(link.companion.Connected());
		}
	}

	[Fact]
	public void ASilentConsoleGivesTheWaitingSignAfter5sOfFramesAndEndsTheLinkAfter30s()
	{
		using (var link = new Link())
		{
			// The frame in which the link was made counts as the first of silence.
			for (int i = 0; i < 290; i++) EngineHost.Frame();
			Assert.Null(GameObject.Find("indicator_obj_"));
			for (int i = 0; i < 20; i++) EngineHost.Frame();
			Assert.Equal("Waiting for the console", GameObject.Find("indicator_obj_/_stateText").GetComponent<TextMesh>().text);

			for (int i = 310; i < 1790; i++) EngineHost.Frame();
			Assert.Null(link.DialogErrorCode);
			Assert.True(link.companion.Connected());
			for (int i = 0; i < 20; i++) EngineHost.Frame();
			Assert.Equal("ERROR CODE: 0300", link.DialogErrorCode);	// MGSGZ_PS3_NET_ERROR_PROC_NO_RESPONCE
			Assert.False(link.companion.Connected());
			Assert.Equal(0, link.console.Read(new byte[1], 0, 1));	// closed by the app
		}
	}
}
