// Part of the server stand-in: the sign-in services that CompanionAuthorizer's PS3, PS4 and Xbox One
// authorizers ask (a plain stand-in, no PSN or Xbox Live behind it). The account is named by the
// request: the PS3 page's return link carries `online_id` in its query; the PS4 and Xbox One requests
// carry {"online_id"} or {"xuid"} as the last path part (Blowfish-ECB/PKCS5 with the key constant that
// the authorizers name, base64 with '-', '_' and no '='). The reply is what the authorizers read:
// {"result": 0, "data": base64 of Blowfish-ECB/PKCS5 of {"user_id", "user_name", "smart_device_id"}}
// for the user of that user_name in the state, and {"result": 500} for an account the state lacks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using BlowFishCS;

static partial class Server
{
	// CompanionAuthorizer.Base.ZenerServerBFKey.
	static readonly BlowFishPKCS5 sign_in_cryptor = new BlowFishPKCS5(Encoding.ASCII.GetBytes("YOUR_SERVER_KEY"));

	static void SignInPS3(HttpListenerContext c)
	{
		SignIn(c, c.Request.QueryString["online_id"]);
	}

	// The PS4's and the Xbox One's: the account is the value of `key` in the request's data.
	static Action<HttpListenerContext> SignInData(string key)
	{
		return c =>
		{
			string data = c.Request.Url.AbsolutePath.Split('/').Last().Replace('-', '+').Replace('_', '/');
			data = data.PadRight(data.Length + (4 - data.Length % 4) % 4, '=');
			var request = (Dictionary<string, object>)MiniJSON.Json.Deserialize(Encoding.UTF8.GetString(sign_in_cryptor.Decrypt_ECBPad(Convert.FromBase64String(data))));
			SignIn(c, request.GetValueOrDefault(key) as string);
		};
	}

	static void SignIn(HttpListenerContext c, string account)
	{
		var reply = new Dictionary<string, object> { { "result", 500L } };
		lock (state_lock)
		{
			var user = ((IList)state["users"]).Cast<Dictionary<string, object>>().FirstOrDefault(u => (string)u["user_name"] == account);
			if (user != null)
			{
				var data = new Dictionary<string, object>
				{
					{ "user_id", user["user_id"] }, { "user_name", user["user_name"] }, { "smart_device_id", user["smart_device_id"] },
				};
				reply["result"] = 0L;
				reply["data"] = Convert.ToBase64String(sign_in_cryptor.Encrypt_ECBPad(Encoding.UTF8.GetBytes(MiniJSON.Json.Serialize(data))));
			}
		}
		Log(c, "sign-in of " + (account ?? "(no account)") + " -> " + reply["result"]);
		byte[] bytes = Encoding.UTF8.GetBytes(MiniJSON.Json.Serialize(reply));
		c.Response.ContentType = "application/json";
		c.Response.OutputStream.Write(bytes, 0, bytes.Length);
	}
}
