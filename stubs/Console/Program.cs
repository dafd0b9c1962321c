// Stand-in for the game console's end of the companion link (what Companion.cs, SmartDevice/*.cs and
// CompanionAuthorizer/Authorizer.cs SearchPS3 talk to). Binds 127.0.0.1 only.
//
//   dotnet run --project stubs/Console -- [--script FILE] [--silent]
//
// Discovery (UDP): the app sends the 16-byte HMAC-MD5 of its user name; the reply is that signature
// back (the app takes only the reply to its own request), then one result byte (0 ok, -1 no keys, -2
// wrong signature, -3 wrong size) from the console's own check of it.
// The app then connects by TCP to the address the reply came from.
// Frames (TCP, both ways): [result sbyte][size ushort big-endian][cipher][HMAC-MD5 of cipher, 16 bytes],
// size = cipher + 16, cipher = Blowfish-CBC of the UTF-8 JSON with PKCS5 padding (1 to 8 bytes).
// The keys are the parts of the user's smart_device_id (Blowfish key 56, IV 8, HMAC key 16), read from
// the server stand-in's state at each discovery and link, as sign-in handed them to the app.
// Each command received is printed to standard output, one decrypted JSON a line; the rest is logged to
// standard error. A bad frame is answered by a bare header with result -2 (HMAC) or -3 (size).
//
// Script (default script.txt beside this file), played from the top on each link, one item a line:
//   {...}      one console message (a JSON object), sent as one frame
//   wait N     pause N seconds (N may have a fraction)
//   result N   send a bare header with result byte N (-1, -2, -3: the app's error dialogs)
//   silent     send nothing more on this link
//   # ...      comment; blank lines are skipped
// While the link is open and not silent, {"cmd":"HEARTBEAT"} goes out about once per app frame, as the
// game's stream of updates would: the app counts its silence in frames without data and its own
// heartbeat in frames with data (10 s of them), so it needs data in nearly every frame of the Player's
// --realtime pace. --silent sends nothing at all once the link is made.
//
// Settings (environment): STUB_CONSOLE_UDP_PORT, STUB_CONSOLE_TCP_PORT (default 11573, as
// Companion.MGSVGZ_PORT); STUB_CONSOLE_USER (user_name of the user whose keys are used; default the
// first user); STUB_SERVER_STATE (the server stand-in's state file; default .server-data/state.json in
// the working directory, else the shipped stubs/Server/state.json).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

static class ConsoleStandIn
{
	public const int HEADER_SIZE = 3;
	public const int FOOTER_SIZE = 16;
	public const string HEART_BEAT_CMD = "{\"cmd\":\"HEARTBEAT\"}";
	const int KEEP_ALIVE_MS = 16;

	static bool silent_ = false;
	static List<string> script_ = new List<string>();
	static readonly object print_lock_ = new object();

	static int Main(string[] args)
	{
		string script_path = Path.Combine(SourceDir(), "script.txt");
		for (int i = 0; i < args.Length; ++i)
		{
			if (args[i] == "--silent") silent_ = true;
			else if (args[i] == "--script" && i + 1 < args.Length) script_path = args[++i];
			else
			{
				Console.Error.WriteLine("usage: Console [--script FILE] [--silent]");
				return 2;
			}
		}
		if (!LoadScript(script_path))
		{
			return 2;
		}

		int udp_port = PortSetting("STUB_CONSOLE_UDP_PORT");
		int tcp_port = PortSetting("STUB_CONSOLE_TCP_PORT");
		var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, udp_port));
		var listener = new TcpListener(IPAddress.Loopback, tcp_port);
		listener.Start();
		Log("listening on 127.0.0.1: discovery udp " + udp_port + ", link tcp " + tcp_port
			+ ", script " + script_path + (silent_ ? ", silent" : "") + ", state " + StatePath());

		new Thread(() => Discovery(udp)) { IsBackground = true }.Start();
		while (true)
		{
			TcpClient client = listener.AcceptTcpClient();
			new Thread(() => new Link(client).Run()) { IsBackground = true }.Start();
		}
	}

	// ---- discovery ----

	static void Discovery(UdpClient udp)
	{
		while (true)
		{
			IPEndPoint from = null;
			byte[] request = udp.Receive(ref from);
			Keys keys = Keys.Load();
			byte[] reply = new byte[17];
			Buffer.BlockCopy(request, 0, reply, 0, Math.Min(request.Length, 16));
			sbyte result = 0;
			if (keys == null)
			{
				result = -1;
			}
			else
			{
				byte[] sig = keys.Sign(Encoding.ASCII.GetBytes(keys.user_name_));
				if (request.Length != sig.Length) result = -3;
				else if (!CryptographicOperations.FixedTimeEquals(request, sig)) result = -2;
			}
			reply[16] = unchecked((byte)result);
			udp.Send(reply, reply.Length, from);
			Log("discovery from " + from + " [" + BitConverter.ToString(request) + "] user "
				+ (keys == null ? "(none)" : keys.user_name_) + " -> result " + result);
		}
	}

	// ---- the keys, from the server stand-in's state ----

	public class Keys
	{
		public string user_name_;
		public string bf_key_;
		public string cbc_iv_;
		public string md5_key_;

		public static Keys Load()
		{
			try
			{
				JsonNode users = JsonNode.Parse(File.ReadAllText(StatePath()))["users"];
				string want = Environment.GetEnvironmentVariable("STUB_CONSOLE_USER");
				foreach (JsonNode user in (JsonArray)users)
				{
					string name = ((string)user["user_name"] ?? "").Trim();
					if (!string.IsNullOrEmpty(want) && name != want) continue;
					string id = (string)user["smart_device_id"];
					if (id == null || id.Length < 80) return null;
					return new Keys { user_name_ = name, bf_key_ = id.Substring(0, 56), cbc_iv_ = id.Substring(56, 8), md5_key_ = id.Substring(64, 16) };
				}
			}
			catch (Exception e)
			{
				Log("state " + StatePath() + ": " + e.Message);
			}
			return null;
		}

		public byte[] Sign(byte[] data)
		{
			return HMACMD5.HashData(Encoding.ASCII.GetBytes(md5_key_), data);
		}

		// As SecureProtocol.SetSecurityInfo builds it.
		public BlowFishCS.BlowFish NewBlowFish()
		{
			var blowfish = new BlowFishCS.BlowFish(Convert.ToHexString(Encoding.ASCII.GetBytes(bf_key_)));
			blowfish.IV = Encoding.ASCII.GetBytes(cbc_iv_);
			return blowfish;
		}
	}

	// ---- one TCP link ----

	class Link
	{
		TcpClient client_;
		NetworkStream stream_;
		Keys keys_;
		BlowFishCS.BlowFish blowfish_;
		volatile bool quiet_ = silent_;
		volatile bool open_ = true;
		readonly object send_lock_ = new object();

		public Link(TcpClient client)
		{
			client_ = client;
		}

		public void Run()
		{
			Log("link from " + client_.Client.RemoteEndPoint);
			keys_ = Keys.Load();
			if (keys_ == null)
			{
				Log("no keys for the link; closed");
				client_.Close();
				return;
			}
			blowfish_ = keys_.NewBlowFish();
			stream_ = client_.GetStream();
			if (!quiet_)
			{
				new Thread(Play) { IsBackground = true }.Start();
				new Thread(KeepAlive) { IsBackground = true }.Start();
			}
			try
			{
				Receive();
			}
			catch (IOException) { }
			catch (ObjectDisposedException) { }
			open_ = false;
			client_.Close();
			Log("link closed");
		}

		void Receive()
		{
			var pending = new List<byte>();
			byte[] chunk = new byte[16384];
			int read;
			while ((read = stream_.Read(chunk, 0, chunk.Length)) > 0)
			{
				pending.AddRange(new ArraySegment<byte>(chunk, 0, read));
				while (pending.Count >= HEADER_SIZE)
				{
					int size = pending[1] << 8 | pending[2];
					if (pending.Count < HEADER_SIZE + size) break;
					byte[] body = pending.GetRange(HEADER_SIZE, size).ToArray();
					pending.RemoveRange(0, HEADER_SIZE + size);
					string json;
					sbyte result = Decode(body, out json);
					if (result != 0)
					{
						Log("bad frame (" + (result == -2 ? "HMAC" : "size") + "), answered result " + result);
						Send(new byte[] { unchecked((byte)result), 0, 0 });
						continue;
					}
					lock (print_lock_)
					{
						Console.WriteLine(json);
					}
				}
			}
		}

		void Play()
		{
			foreach (string line in script_)
			{
				if (!open_ || quiet_) return;
				if (line == "silent")
				{
					quiet_ = true;
					Log("silent");
				}
				else if (line.StartsWith("wait "))
				{
					Thread.Sleep(TimeSpan.FromSeconds(double.Parse(line.Substring(5), CultureInfo.InvariantCulture)));
				}
				else if (line.StartsWith("result "))
				{
					Send(new byte[] { unchecked((byte)sbyte.Parse(line.Substring(7))), 0, 0 });
					Log("sent " + line);
				}
				else
				{
					Send(Encode(line));
					Log("sent " + line);
				}
			}
		}

		void KeepAlive()
		{
			while (open_ && !quiet_)
			{
				Send(Encode(HEART_BEAT_CMD));
				Thread.Sleep(KEEP_ALIVE_MS);
			}
		}

		void Send(byte[] frame)
		{
			lock (send_lock_)
			{
				try
				{
					stream_.Write(frame, 0, frame.Length);
				}
				catch (IOException) { open_ = false; }
				catch (ObjectDisposedException) { open_ = false; }
			}
		}

		// As SecureProtocol.DoEncode and then PacketProtocol.DoEncode write it.
		byte[] Encode(string json)
		{
			byte[] src = Encoding.UTF8.GetBytes(json);
			int pad = 8 - src.Length % 8;
			byte[] padded = new byte[src.Length + pad];
			Buffer.BlockCopy(src, 0, padded, 0, src.Length);
			for (int i = src.Length; i < padded.Length; ++i) padded[i] = (byte)pad;
			byte[] cipher;
			lock (blowfish_) cipher = blowfish_.Encrypt_CBC(padded);
			byte[] sig = keys_.Sign(cipher);
			int size = cipher.Length + sig.Length;
			byte[] frame = new byte[HEADER_SIZE + size];
			frame[0] = 0;
			frame[1] = (byte)(size >> 8);
			frame[2] = (byte)size;
			Buffer.BlockCopy(cipher, 0, frame, HEADER_SIZE, cipher.Length);
			Buffer.BlockCopy(sig, 0, frame, HEADER_SIZE + cipher.Length, sig.Length);
			return frame;
		}

		// The body after the header, checked as SecureProtocol.DoDecode checks it.
		sbyte Decode(byte[] body, out string json)
		{
			json = null;
			int message_len = body.Length - FOOTER_SIZE;
			if (message_len < 0 || message_len % 8 != 0) return -3;
			byte[] cipher = new byte[message_len];
			Buffer.BlockCopy(body, 0, cipher, 0, message_len);
			byte[] sig = new byte[FOOTER_SIZE];
			Buffer.BlockCopy(body, message_len, sig, 0, FOOTER_SIZE);
			if (!CryptographicOperations.FixedTimeEquals(keys_.Sign(cipher), sig)) return -2;
			byte[] plain;
			lock (blowfish_) plain = blowfish_.Decrypt_CBC(cipher);
			int pad = plain.Length > 0 ? plain[plain.Length - 1] : 0;
			if (pad < 1 || pad > 8) return -3;
			json = Encoding.UTF8.GetString(plain, 0, plain.Length - pad);
			return 0;
		}
	}

	// ---- settings and script ----

	static bool LoadScript(string path)
	{
		string[] lines;
		try
		{
			lines = File.ReadAllLines(path);
		}
		catch (Exception e)
		{
			Console.Error.WriteLine("script " + path + ": " + e.Message);
			return false;
		}
		for (int i = 0; i < lines.Length; ++i)
		{
			string line = lines[i].Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			try
			{
				if (line.StartsWith("wait ")) double.Parse(line.Substring(5), CultureInfo.InvariantCulture);
				else if (line.StartsWith("result ")) sbyte.Parse(line.Substring(7));
				else if (line != "silent" && !(JsonNode.Parse(line) is JsonObject)) throw new FormatException("not a JSON object");
			}
			catch (Exception e) when (e is FormatException || e is OverflowException || e is JsonException)
			{
				Console.Error.WriteLine(path + ":" + (i + 1) + ": " + e.Message);
				return false;
			}
			script_.Add(line);
		}
		return true;
	}

	static int PortSetting(string name)
	{
		string value = Environment.GetEnvironmentVariable(name);
		return string.IsNullOrEmpty(value) ? 11573 : int.Parse(value);
	}

	static string StatePath()
	{
		string path = Environment.GetEnvironmentVariable("STUB_SERVER_STATE");
		if (!string.IsNullOrEmpty(path)) return path;
		path = Path.Combine(".server-data", "state.json");
		if (File.Exists(path)) return path;
		return Path.GetFullPath(Path.Combine(SourceDir(), "..", "Server", "state.json"));
	}

	static string SourceDir([CallerFilePath] string file = "")
	{
		return Path.GetDirectoryName(file);
	}

	static void Log(string text)
	{
		lock (print_lock_)
		{
			Console.Error.WriteLine("[console] " + text);
		}
	}
}
