// Stand-in for the game's device server and its gate: a plain stand-in that lets the app's
// NetworkUserData run here, not the game's server. One HTTP listener on 127.0.0.1 reads the
// `httpMsg` form field exactly as NetworkUserData.SendCommand builds it (static Blowfish-ECB/PKCS5,
// base64, JSON {compress, original_size, session_crypto, session_key, data}, then the session
// Blowfish and zlib where flagged) and answers in the form that ReceiveDictionary reads. The answers
// come from a small JSON state file (users with their staff, open sections, bases, resources, tapes
// and league result), read at start and written back when the app uploads its staff.
// The file host (asset lists, bundles, heatmaps) is Server.Files.cs.
// Settings: port STUB_SERVER_PORT or `--port N` (default 18080); state file STUB_SERVER_STATE
// (default .server-data/state.json under the working directory, made from the shipped state.json).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using BlowFishCS;
using Ionic.Zlib;

static partial class Server
{
	class Session { public string Key; public Dictionary<string, object> User; public BlowFishPKCS5 Cryptor; }
	delegate Dictionary<string, object> Answer(Dictionary<string, object> request, Session session);

	// The static key that NetworkUserData's static_cryptor_ uses.
	static readonly BlowFishPKCS5 static_cryptor = new BlowFishPKCS5(new byte[16]);
	static readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();
	static readonly object state_lock = new object();
	static Dictionary<string, object> state;
	static string state_path;
	static string base_url;

	// Path and handler; a path ending in '/' also takes everything below it.
	static readonly (string Path, Action<HttpListenerContext> Handle)[] routes =
	{
		("/device", c => Envelope(c, Device)),
		("/tppps3/gate", c => Envelope(c, Gate)),
		("/tppps4/gate", c => Envelope(c, Gate)),
		("/tppone/gate", c => Envelope(c, Gate)),
		("/tpp360/gate", c => Envelope(c, Gate)),
		("/assets/", Files),
		("/heatmap/", Heatmap),
		("/mgstpp/", SignInPS3),
		("/mgstpp_ngp/login/index/data/", SignInData("online_id")),
		("/mgstpp_xone/login/index/data/", SignInData("xuid")),
	};

	static void Main(string[] args)
	{
		string port = Environment.GetEnvironmentVariable("STUB_SERVER_PORT");
		int at = Array.IndexOf(args, "--port");
		if (at >= 0 && at + 1 < args.Length) port = args[at + 1];
		base_url = "http://127.0.0.1:" + int.Parse(string.IsNullOrEmpty(port) ? "18080" : port);

		state_path = Path.GetFullPath(Environment.GetEnvironmentVariable("STUB_SERVER_STATE") is string s && s.Length > 0 ? s : Path.Combine(".server-data", "state.json"));
		if (!File.Exists(state_path))
		{
			Directory.CreateDirectory(Path.GetDirectoryName(state_path));
			File.Copy(Path.Combine(AppContext.BaseDirectory, "state.json"), state_path);
		}
		state = (Dictionary<string, object>)MiniJSON.Json.Deserialize(File.ReadAllText(state_path));

		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(base_url + "/");
		listener.Start();
		Console.WriteLine("server stand-in on " + base_url + "/, state " + state_path);
		while (true)
		{
			HttpListenerContext context = listener.GetContext();
			ThreadPool.QueueUserWorkItem(_ => Handle(context));
		}
	}

	static void Handle(HttpListenerContext c)
	{
		string path = c.Request.Url.AbsolutePath;
		try
		{
			var route = routes.FirstOrDefault(r => path == r.Path || (r.Path.EndsWith("/") && path.StartsWith(r.Path)));
			if (route.Handle != null)
			{
				route.Handle(c);
			}
			else
			{
				Log(c, "not found");
				c.Response.StatusCode = 404;
			}
		}
		catch (Exception e)
		{
			Log(c, "failed: " + e.GetType().Name + ": " + e.Message);
			c.Response.StatusCode = 500;
		}
		c.Response.Close();
	}

	static void Log(HttpListenerContext c, string text)
	{
		Console.WriteLine(c.Request.HttpMethod + " " + c.Request.Url.AbsolutePath + " (" + (c.Request.Headers["X-Original-Host"] ?? c.Request.Url.Authority) + ") " + text);
	}

	// Reads the envelope, hands the request to the answer and sends the reply back in the same
	// envelope: compressed if the request was, session-encrypted if the request was and its session
	// is known. A null answer is an empty reply.
	static void Envelope(HttpListenerContext c, Answer answer)
	{
		string http_msg = FormField(c.Request, "httpMsg");
		if (http_msg == null)
		{
			Log(c, "no httpMsg");
			c.Response.StatusCode = 400;
			return;
		}
		lock (state_lock)
		{
			var https = (Dictionary<string, object>)MiniJSON.Json.Deserialize(Encoding.UTF8.GetString(static_cryptor.Decrypt_ECBPad(Convert.FromBase64String(http_msg))));
			bool compress = (bool)https["compress"];
			bool session_crypto = (bool)https["session_crypto"];
			Session session = null;
			Dictionary<string, object> reply;
			string text = "";
			if (session_crypto && !sessions.TryGetValue((string)https["session_key"], out session))
			{
				reply = Error("ERR_INVALID_SESSION");
				text = "session " + https["session_key"] + " unknown";
			}
			else
			{
				byte[] data = compress || session_crypto ? Convert.FromBase64String((string)https["data"]) : Encoding.UTF8.GetBytes((string)https["data"]);
				if (session_crypto) data = session.Cryptor.Decrypt_ECBPad(data);
				if (compress) data = ZlibStream.UncompressBuffer(data);
				text = Encoding.UTF8.GetString(data);
				reply = answer((Dictionary<string, object>)MiniJSON.Json.Deserialize(text), session);
			}
			Log(c, text + " -> " + (reply == null ? "(empty)" : reply["result"]));

			string body = reply == null ? "" : Seal(reply, compress, session);
			byte[] bytes = Encoding.ASCII.GetBytes(body);
			c.Response.ContentType = "text/plain";
			c.Response.OutputStream.Write(bytes, 0, bytes.Length);
		}
	}

	static string Seal(Dictionary<string, object> reply, bool compress, Session session)
	{
		// ReceiveCommand reads the envelope, and a plain data field, as ASCII.
		string json = Ascii(MiniJSON.Json.Serialize(reply));
		string data = json;
		if (compress || session != null)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(json);
			if (compress) bytes = ZlibStream.CompressBuffer(bytes);
			if (session != null) bytes = session.Cryptor.Encrypt_ECBPad(bytes);
			data = Convert.ToBase64String(bytes);
		}
		var https = new Dictionary<string, object>
		{
			{ "compress", compress },
			{ "original_size", json.Length },
			{ "session_crypto", session != null },
			{ "session_key", session == null ? "" : session.Key },
			{ "data", data },
		};
		return Convert.ToBase64String(static_cryptor.Encrypt_ECBPad(Encoding.ASCII.GetBytes(Ascii(MiniJSON.Json.Serialize(https)))));
	}

	static string Ascii(string json)
	{
		return string.Concat(json.Select(ch => ch < 0x7f ? ch.ToString() : "\\u" + ((int)ch).ToString("x4")));
	}

	// The form field from the url-encoded body that WWWForm posts.
	static string FormField(HttpListenerRequest request, string name)
	{
		string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
		foreach (string pair in body.Split('&'))
		{
			int eq = pair.IndexOf('=');
			if (eq > 0 && WebUtility.UrlDecode(pair.Substring(0, eq)) == name) return WebUtility.UrlDecode(pair.Substring(eq + 1));
		}
		return null;
	}

	static Dictionary<string, object> Error(string result)
	{
		return new Dictionary<string, object> { { "result", result } };
	}

	// NOERR with the fields of the user's state entry `key`; no such entry is an empty reply.
	static Dictionary<string, object> Fields(Dictionary<string, object> user, string key, params string[] names)
	{
		if (!(user.GetValueOrDefault(key) is Dictionary<string, object> entry)) return null;
		var reply = new Dictionary<string, object> { { "result", "NOERR" } };
		foreach (var field in entry)
		{
			if (names.Length == 0 || names.Contains(field.Key)) reply[field.Key] = field.Value;
		}
		return reply;
	}

	// The gate: the server addresses, which are this stand-in's own.
	static Dictionary<string, object> Gate(Dictionary<string, object> request, Session session)
	{
		if ((string)request["msgid"] != "CMD_GET_URLLIST") return Error("ERR_INVALID_MSGID");
		return new Dictionary<string, object>
		{
			{ "result", "NOERR" },
			{ "url_list", new List<object>
				{
					new Dictionary<string, object> { { "type", "DEVICE" }, { "url", base_url + "/device" } },
					new Dictionary<string, object> { { "type", "HEATMAP" }, { "url", base_url + "/heatmap" } },
				} },
		};
	}

	// The device server.
	static Dictionary<string, object> Device(Dictionary<string, object> request, Session session)
	{
		string msgid = (string)request["msgid"];
		if (msgid == "CMD_REQAUTH_HTTPS_APR") return Login(request);
		if (session == null) return Error("ERR_INVALID_SESSION");

		Dictionary<string, object> user = session.User;
		switch (msgid)
		{
		case "CMD_SET_CURRENTPLAYER":
			if (!user.ContainsKey("player_id")) return null;
			return new Dictionary<string, object> { { "result", "NOERR" }, { "player_id", user["player_id"] } };
		case "CMD_SYNC_SOLDIER_LIST":
			return SoldierList(request, user);
		case "CMD_GET_SECTION_OPEN":
			return Fields(user, "section_open");
		case "CMD_GET_LOCAL_BASE":
			return Fields(user, "mother_base", "param");
		case "CMD_GET_MOTHER_BASE":
			return Fields(user, "mother_base", "mother_base_param");
		case "CMD_GET_RESOURCE":
			return Fields(user, "resource");
		case "CMD_GET_LEAGUE_RESULT":
			return Fields(user, "league");
		case "CMD_GET_CASSETTE":
			return Fields(user, "cassette");
		}
		return Error("ERR_INVALID_MSGID");
	}

	// A user whose name and device id are in the state gets a new session and its key.
	static Dictionary<string, object> Login(Dictionary<string, object> request)
	{
		string name = (string)request["user_name"];
		string device_id = Encoding.UTF8.GetString(Convert.FromBase64String((string)request["smart_device_id"]));
		var user = ((IList)state["users"]).Cast<Dictionary<string, object>>().FirstOrDefault(u => (string)u["user_name"] == name && (string)u["smart_device_id"] == device_id);
		if (user == null) return Error("ERR_INVALID_USER");

		byte[] key = RandomNumberGenerator.GetBytes(16);
		var session = new Session { Key = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant(), User = user, Cryptor = new BlowFishPKCS5(key) };
		sessions[session.Key] = session;
		return new Dictionary<string, object>
		{
			{ "result", "NOERR" },
			{ "crypto_key", Convert.ToBase64String(key) },
			{ "session", session.Key },
			{ "inquiry_id", user.GetValueOrDefault("inquiry_id") },
		};
	}

	// DOWNLOAD hands out the staff words; SYNC keeps the words of the uploaded list (each entry
	// [section, section point, header, seed, status_s, status_n]) and hands them back.
	static Dictionary<string, object> SoldierList(Dictionary<string, object> request, Dictionary<string, object> user)
	{
		if ((string)request["flag"] == "SYNC")
		{
			user["staff"] = ((IList)request["soldier_param"]).Cast<Dictionary<string, object>>().Select(p => (IList)p["param"]).Select(p => (object)new Dictionary<string, object>
			{
				{ "header", p[2] }, { "seed", p[3] }, { "status_s", p[4] }, { "status_n", p[5] },
			}).ToList();
			File.WriteAllText(state_path, System.Text.Json.Nodes.JsonNode.Parse(MiniJSON.Json.Serialize(state)).ToJsonString(new System.Text.Json.JsonSerializerOptions { WriteIndented = true }));
		}
		if (!(user.GetValueOrDefault("staff") is IList staff)) return null;
		return new Dictionary<string, object>
		{
			{ "result", "NOERR" },
			{ "soldier_num", (long)staff.Count },
			{ "soldier_param", staff.Cast<Dictionary<string, object>>().Select(s => (object)new Dictionary<string, object>
				{
					{ "param", new List<object> { s["header"], s["seed"], s["status_s"], s["status_n"] } },
				}).ToList() },
		};
	}
}
