using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// Start and boot, the gate and the save data against the server stand-in,
// through the Player's start and the app's own NetworkUserData.
[Collection("engine")]
public class ServerTests : UserSteps
{
	// The shipped state's first user, as sign-in leaves it in the settings.
	const string UserName = "stand-in-user";

	// What sign-in leaves (platform, user name, device id) and, when given, what the gate leaves
	// (the device server's address), saved as the settings save themselves.
	static void SignIn(string userName, string deviceServer = "")
	{
		TPPSetting setting = TPPSetting.Load();
		setting.platform_ = TPPSetting.Platform.PS4;
		setting.user_name_ = userName;
		setting.smart_device_id_ = DeviceId;
		setting.device_server_ = deviceServer;
		setting.Save();
	}

	[Fact]
	public void BootDownloadsTheSignedInUsersDataThenGoesThroughSplashToTitle()
	{
		using ServerProcess server = StartServer();
		SignIn(UserName, "http://" + server.Host + "/device");
		new AndroidSaveSystem().DoSave(new GamesData { agreement = true });

		Player.Start("Boot");
		RunUntil(() => Application.loadedLevelName == "Title");

		Assert.Equal("Title", Application.loadedLevelName);
		Assert.False(Common.Instance().GetManager<DialogManager>().isOpen);
		string[] requests = server.Log.Where(l => l.StartsWith("POST /device")).ToArray();
		Assert.Equal(new[] { "CMD_REQAUTH_HTTPS_APR", "CMD_SET_CURRENTPLAYER", "CMD_SYNC_SOLDIER_LIST", "CMD_GET_SECTION_OPEN" },
			requests.Select(l => l.Split("\"msgid\":\"")[1].Split('"')[0]));
		Assert.All(requests, l => Assert.EndsWith("-> NOERR", l));
		var user = JsonNode.Parse(File.ReadAllText(server.StatePath))["users"][0];
		Assert.True(Common.NetworkUserData.IsDownloadedStaff());
		Assert.Equal(user["staff"].AsArray().Count, TPP.MB.Unity.StaffData.GetStaffCount());
		Assert.Equal((string)user["inquiry_id"], Common.Instance().setting.inquiry_id_);
	}

	[Fact]
	public void TheTermsAnswerAndTheSettingsOutlastARestart()
	{
		SignIn(UserName, "http://127.0.0.1:9/device");
		Player.Start("Title");
		EngineHost.Frame();
		Click("TitleSeaneManager/_TitleButton");
		Web("http://www.publisher.example/mgs5/tpp/portal/terms.php?returntoapplication=agree_mgsvgz");
		RunUntil(() => Common.Instance().gamedata.agreement);

		// Quit and start again: Splash loads the save and, the terms agreed, goes on to Title.
		Restart("Splash");
		RunUntil(() => Application.loadedLevelName == "Title" || Application.loadedLevelName == "Agreement");

		Assert.Equal("Title", Application.loadedLevelName);
		Assert.True(Common.Instance().gamedata.agreement);
		TPPSetting setting = Common.Instance().setting;
		Assert.True(setting.agreed_);
		Assert.Equal(UserName, setting.user_name_);
		Assert.Equal(DeviceId, setting.smart_device_id_);
		Assert.Equal("http://127.0.0.1:9/device", setting.device_server_);
	}

	[Fact]
	public void ChoosingAPlatformFetchesAndSavesTheServerAddressesFromTheGate()
	{
		using ServerProcess server = StartServer();
		SceneSettings.platform_select_ = true;
		Player.Start("Settings");
		var window = UnityEngine.Object.FindObjectOfType<PlatformWindow>();
		var platforms = Field<tk2dUIToggleButtonGroup>(window, "_PlatformToggleBtn");
		platforms.SelectedIndex = (int)TPPSetting.Platform.XBO;
		RunUntil(() => Common.Instance().setting.heatmap_server_.Length > 0);

		Assert.Contains(server.Log, l => l.StartsWith("POST /tppone/gate (gate-app.example)") && l.Contains("\"msgid\":\"CMD_GET_URLLIST\""));
		TPPSetting saved = TPPSetting.Load();
		Assert.Equal(TPPSetting.Platform.XBO, saved.platform_);
		Assert.Equal("http://" + server.Host + "/device", saved.device_server_);
		Assert.Equal("http://" + server.Host + "/heatmap", saved.heatmap_server_);
	}

	// Runs one of NetworkUserData's commands as the scenes do, on a MonoBehaviour, and gives its result
	// (null when it never called back).
	static bool? Run(Func<Action<bool>, IEnumerator> command)
	{
		bool? result = null;
		Common.Instance().StartCoroutine(command(b => result = b));
		RunUntil(() => result != null);
		return result;
	}

	[Fact]
	public void EnvelopesWithAndWithoutCompressionAndSessionAreRead()
	{
		using ServerProcess server = StartServer();
		SignIn(UserName, "http://" + server.Host + "/device");
		Player.Start("Void");
		NetworkUserData network = Common.NetworkUserData;

		// Compressed, no session yet: the server reads the request and refuses it.
		Assert.False(Run(r => network.CMD_GET_RESOURCE(b => r(b), null)));
		Assert.EndsWith("{\"msgid\":\"CMD_GET_RESOURCE\"} -> ERR_INVALID_SESSION", server.Log.Last());
		// Plain, no session: the login hands out the session key.
		Assert.True(Run(r => network.CMD_REQAUTH_HTTPS_APR(b => r(b))));
		Assert.True(network.IsSessioned());
		// Session, not compressed.
		Assert.True(Run(r => network.CMD_SET_CURRENTPLAYER(b => r(b))));
		// Session and compressed: the counts come through.
		Assert.True(Run(r => network.CMD_GET_RESOURCE(b => r(b), null)));
		var counts = JsonNode.Parse(File.ReadAllText(server.StatePath))["users"][0]["resource"]["fix_resource1"].AsArray();
		for (int id = 0; id < counts.Count; id++)
			Assert.Equal((int)counts[id], TPP.MB.Unity.ResourcesData.Get((TPP.MB.ResourceId)id).usable_count);
	}

	[Theory]
	[InlineData("www.error", "ERROR CODE: 4000")]          // RESULT_E_NONETWORK, from the login
	[InlineData("not NOERR", "ERROR CODE: 5504")]          // RESULT_E_USER_ABORT: the login refused
	[InlineData("empty reply", "ERROR CODE: 11003")]       // RESULT_E_MBPLAYDATA_NO_PLAYDATA: no staff list
	public void BootStopsAtAFailedStepWithItsErrorCode(string failure, string code)
	{
		using ServerProcess server = StartServer(state => { if (failure == "empty reply") state["users"][0].AsObject().Remove("staff"); });
		SignIn(failure == "not NOERR" ? "nobody" : UserName, "http://" + server.Host + (failure == "www.error" ? "/nowhere" : "/device"));

		Player.Start("Boot");
		RunUntil(() => Common.Instance().GetManager<DialogManager>().isOpen);
		Frames(60);

		Assert.Equal(code, Text("error_code_text"));
		Assert.Equal("Boot", Application.loadedLevelName);
	}
}
