using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using UnityEngine;
using Xunit;

// Map download and cassette tapes through their scenes, with the asset bundles of the
// server stand-in's file host, and the rules they rest on.
[Collection("engine")]
public class BundleTests : UserSteps
{
	static readonly string[] High = AssetsBundleDirectory.AdvanceLoadAssetsBundleNameListMapHigh.Select(p => p.name_).ToArray();

	readonly ServerProcess server;

	public BundleTests()
	{
		server = StartServer();
		// What sign-in and the gate leave in the settings: the state's first user and the device server.
		TPPSetting setting = TPPSetting.Load();
		setting.user_name_ = "stand-in-user";
		setting.smart_device_id_ = DeviceId;
		setting.device_server_ = "http://" + server.Host + "/device";
		setting.Save();
		PlayerPrefs.Save();
	}

	public override void Dispose()
	{
		server.Dispose();
		base.Dispose();
	}

	// Starts the map download with that quality button and runs until the scene has gone on.
	static void DownloadMap(string button)
	{
		Restart("DownLoadMap");
		Click(button);
		RunUntil(() => Application.loadedLevelName == "Title" || Common.Instance().GetManager<DialogManager>().isOpen, 3000);
	}

	// The bundles that the app fetched from the file host that it names.
	string[] FetchedBundles()
	{
		return server.Log.Where(l => l.StartsWith("GET ") && l.Contains("/AssetBundles/") && l.Contains("(dl.example)")).Select(l => l.Split('/').Last().Split(' ')[0]).ToArray();
	}

	[Fact]
	public void MapDownloadFetchesExpandsAndKeepsTheBundlesThenFetchesNothingOnTheNextStart()
	{
		DownloadMap("map_only_low_");

		Assert.Equal("Title", Application.loadedLevelName);
		string[] names = AssetsBundleDirectory.AdvanceLoadAssetsBundleNameListMap.Select(p => p.name_).ToArray();
		Assert.Equal(names.Select(n => "android." + n + ".unity3d.gz"), FetchedBundles());
		// Each kept under its name, expanded to the plain bundle that the host serves too.
		using (var http = new HttpClient())
			foreach (var pair in AssetsBundleDirectory.AdvanceLoadAssetsBundleNameListMap)
			{
				var plain = new MemoryStream();
				http.Send(new HttpRequestMessage(HttpMethod.Get, "http://" + server.Host + "/assets/t/AssetBundles/" + pair.directory_ + "/android." + pair.name_ + ".unity3d"))
					.Content.ReadAsStream().CopyTo(plain);
				Assert.Equal(plain.ToArray(), File.ReadAllBytes(Path.Combine(data, pair.name_)));
			}
		var staff = Common.Instance().GetManager<CommonAssetBundleLoadManager>().GetAssetBundle(SavedAssetbundle.staff_image);
		Assert.NotNull(staff.Load("ui_face_001_1", typeof(Texture2D)));
		Assert.Equal(1, Common.Instance().setting.map_);
		Assert.Equal(names.Length * 2, TPPSetting.Load().asset_versions_.Length);

		DownloadMap("map_only_low_");

		Assert.Equal("Title", Application.loadedLevelName);
		Assert.Equal(names.Length, FetchedBundles().Length);
	}

	[Fact]
	public void VersionCheckFetchesAgainOnlyTheBundleWhoseVersionDiffersFromTheList()
	{
		DownloadMap("map_only_low_");
		TPPSetting setting = Common.Instance().setting;
		int at = Array.IndexOf(setting.asset_versions_, "staff_image");
		setting.asset_versions_[at + 1] = "00000000";
		setting.Save();
		int before = FetchedBundles().Length;

		DownloadMap("map_only_low_");

		Assert.Equal(new[] { "android.staff_image.unity3d.gz" }, FetchedBundles().Skip(before));
		Assert.NotEqual("00000000", TPPSetting.Load().asset_versions_[at + 1]);
	}

	[Fact]
	public void ChoosingLowAfterHighOffersTheHighBundlesForDeletion()
	{
		DownloadMap("map_only_high_");
		Assert.All(High, n => Assert.True(File.Exists(Path.Combine(data, n))));

		DownloadMap("map_only_low_");
		Assert.Equal("The download is complete. Delete the map data that is no longer used?", Text("main_info_text"));
		Click("OkButton");
		Assert.Equal("The map data that is no longer used was deleted.", Text("main_info_text"));
		Click("OkButton");
		RunUntil(() => Application.loadedLevelName == "Title", 3000);

		Assert.All(High, n => Assert.False(File.Exists(Path.Combine(data, n))));
		Assert.True(File.Exists(Path.Combine(data, "map_afgh_height")));
	}

	// With no list from the host, the bundles kept before still serve, after a notice.
	[Fact]
	public void WithNoListTheKeptBundlesStillServeAfterANotice()
	{
		DownloadMap("map_only_low_");
		Environment.SetEnvironmentVariable("UNITY_HOST_REDIRECT", "127.0.0.1:9");

		DownloadMap("map_only_low_");
		Assert.Equal("The download list could not be fetched.", Text("main_info_text"));
		Click("OkButton");
		RunUntil(() => Application.loadedLevelName == "Title", 3000);
		Assert.Equal("Title", Application.loadedLevelName);
	}

	// The tapes scene after its login chain, the first tape's tracks listed.
	static void StartTapes()
	{
		Restart("CassetteTape");
		RunUntil(() => GameObject.Find("_TrackList/_ScrollArea/contentContainer/_ItemPrefab0001") != null, 3000);
	}

	// A tap on the list, which opens it, then on its item at that index, which closes it.
	static void Choose(string list, int index)
	{
		Click(list + "/_ScrollArea/backgroundUIItem");
		Frames(120);
		Click(list + "/_ScrollArea/contentContainer/_ItemPrefab" + index.ToString("D4"));
	}

	static string[] Items(string list)
	{
		return GameObject.Find(list + "/_ScrollArea/contentContainer").GetComponentsInChildren<LocalizeTextMesh>()
			.Where(t => t.name == "_OnText").Select(t => t.GetComponent<TextMesh>().text).ToArray();
	}

	[Fact]
	public void CassetteTapesListOnlyUnlockedTracksAndPlayOnesEncryptedBundleWithItsSubtitles()
	{
		StartTapes();
		// The state unlocks flags 0-41: the tape whose tracks are all locked (60, "#61") is not listed, nor the
		// first tape's locked third track (50).
		Assert.Equal(new[] { "Recordings I", "Recordings III" }, Items("_TapeList"));
		Assert.Equal(new[] { "Play all", "Recording one", "Recording two" }, Items("_TrackList"));

		Choose("_TrackList", 1);
		RunUntil(() => Text("_CassettePlayer/_TrackName") == "Recording one" && Text("_CassettePlayer/_PlayTime") == "00:01/00:10", 3000);

		// Fetched under its encrypted name, and the decrypted body is the bundle with the clip and subtitles.
		string fetched = FetchedBundles().Single();
		Assert.Matches("^[0-9A-F]+$", fetched);
		Assert.Equal("Recording one. The first line of the first tape.", Text("_CassettePlayer/_Subtitles/_LocalizeText"));
		RunUntil(() => Text("_CassettePlayer/_PlayTime") == "00:04/00:10", 3000);
		Assert.Equal("The second line follows after a short pause.", Text("_CassettePlayer/_Subtitles/_LocalizeText"));
	}

	[Fact]
	public void ATrackWhoseBundleTheHostLacksEndsInTheErrorDialog()
	{
		StartTapes();
		Choose("_TapeList", 1);
		Frames(120);
		Assert.Equal(new[] { "Recording six" }, Items("_TrackList"));
		Choose("_TrackList", 0);
		RunUntil(() => Common.Instance().GetManager<DialogManager>().isOpen, 3000);

		Assert.Equal("ERROR CODE: 4000", Text("error_code_text"));
		Click("OkButton");
		Frames(2);
		Assert.False(Common.Instance().GetManager<DialogManager>().isOpen);
		Assert.Equal("", Text("_CassettePlayer/_TrackName"));
	}
}
