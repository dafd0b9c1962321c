using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The radar map, the map actions and the mission info: the scene SkeletonUI,
// signed in and linked to the console stand-in that plays the example script (stubs/Console/script.txt),
// used through the Player's commands; then the rules they rest on.
[Collection("engine")]
public class RadarTests : UserSteps
{

	static string Root
	{
		get
		{
			var output = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
			return output.Parent.Parent.Parent.Parent.FullName;
		}
	}

	static string[] Script { get { return File.ReadAllLines(Path.Combine(Root, "stubs", "Console", "script.txt")); } }

	// Runs frames until done; the console plays its script in real time, so a wall clock only bounds the wait.
	static void Until(Func<bool> done, string what)
	{
		var clock = Stopwatch.StartNew();
		while (!done())
		{
			if (clock.Elapsed > TimeSpan.FromMinutes(2)) throw new Xunit.Sdk.XunitException("not reached: " + what);
			EngineHost.Frame();
		}
	}

	static void Do(string command)
	{
		Assert.True(Player.Execute(command));
	}

	// What sign-in and the gate leave in the settings before: the state's first user, the device server
	// and the heatmap host; then the map download keeps the map bundles (and the mission photos).
	static void DownloadMap(ServerProcess server)
	{
		TPPSetting setting = TPPSetting.Load();
		setting.user_name_ = "stand-in-user";
		setting.smart_device_id_ = DeviceId;
		setting.device_server_ = "http://" + server.Host + "/device";
		setting.heatmap_server_ = "http://" + server.Host + "/heatmap";
		setting.Save();
		Player.Start("DownLoadMap");
		Click("map_only_low_");
		Until(() => Application.loadedLevelName == "Title", "map download");
		EngineHost.Quit();
		EngineHost.Reset();
	}

	// SkeletonUI with PS3 chosen: the sign-in page, then discovery and the link to the console.
	static void Link(ConsoleProcess console)
	{
		Companion.MGSVGZ_PORT = console.Port;
		TPPSetting chosen = TPPSetting.Load();
		chosen.platform_ = TPPSetting.Platform.PS3;
		chosen.Save();
		Player.Start("SkeletonUI");
		Until(() => ShownWebView() != null && ShownWebView().currentUrl != null, "sign-in page");
		Web("https://mgstpp-app.service.example/mgstpp/signin?online_id=stand-in-user");
		Until(() => Common.Instance().GetManager<CompanionManager>().GetCompanion.Connected(), "link");
	}

	// The map icon of that id: the icons are named "kind:id".
	static GameObject Icon(string id)
	{
		return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
			.FirstOrDefault(g => g.name.EndsWith(":" + id) && (g.GetComponent<IconControlBase>() != null || g.GetComponent<PlayerIconControl>() != null));
	}

	// Where PositionConverter puts a game position [x, height, z] on the map.
	static Vector3 MapPosition(long x, long z)
	{
		var converter = GameObject.Find("icon_manager").GetComponent<PositionConverter>();
		return converter.PositionConvert(new Dictionary<string, object> { { "p", new List<object> { x, 0L, z } } });
	}

	static void AssertAt(Vector3 expected, GameObject icon)
	{
		Assert.True(Vector3.Distance(expected, icon.transform.localPosition) < 0.01f, icon.name + " at " + icon.transform.localPosition + ", not " + expected);
	}

	// A touch on the icon at its place on the icon camera's screen, held that long.
	static void Tap(GameObject icon, string seconds = "")
	{
		Vector3 screen = GameObject.Find("IconCamera").GetComponent<Camera>().WorldToScreenPoint(icon.transform.position);
		Do(string.Format(CultureInfo.InvariantCulture, "tap {0} {1} {2}", screen.x, screen.y, seconds));
	}

	static void LongTap(GameObject icon)
	{
		Tap(icon, "1");
	}

	static bool Sent(ConsoleProcess console, string command)
	{
		return console.Commands.Contains(command);
	}

	[Fact]
	public void TheRadarMapFollowsTheConsolesMessages()
	{
		using (var server = StartServer())
		using (var console = new ConsoleProcess(server.StatePath, Script))
		{
			DownloadMap(server);
			Link(console);

			// The mission moves the map to its area behind a fade: the mission window, the area's tiles
			// from the kept map bundle, its buildings, the mission and safety areas.
			Until(() => Icon("e02") != null && Icon("2") != null && GameObject.Find("ENEMY_ROUTE:route_a") != null, "the script's icons");
			Assert.Equal("Prisoner Extraction", Text("MissionInfoController/_main_text"));
			Assert.Equal("Extract the prisoner", Text("MissionInfoController/_sub_text"));
			Assert.Equal("Afghanistan", Text("MissionInfoController/area_/text_appoint_/text_"));
			Assert.Equal("125000", Text("PlayerInfo/gmp_cnt_text_"));
			Assert.Equal(Color.red, GameObject.Find("Revenge/stealth_").GetComponent<tk2dSprite>().color);
			Assert.Equal(Color.yellow, GameObject.Find("Revenge/head_shot_").GetComponent<tk2dSprite>().color);
			var tiles = GameObject.Find("map_pool_").GetComponentsInChildren<MapLoadingControlHigh>();
			Assert.Equal(16, tiles.Length);
			Assert.Contains(tiles, t => Field<GameObject>(t, "map_obj_").activeSelf
				&& Field<Material>(t, "main_material_").mainTexture.name.StartsWith("map_afgh_height_medium-"));
			Assert.NotNull(Icon("map_afgh_village"));
			Assert.NotNull(Icon("map_afgh_citadel"));
			Assert.Equal(2, GameObject.Find("map_area_manager_").GetComponentsInChildren<MeshFilter>().Count(f => f.name == "MISSION_AREA:1"));

			// The icons where PositionConverter puts the script's positions; the route with its normal
			// material.
			AssertAt(MapPosition(-2000, 3000), Icon("player"));
			AssertAt(MapPosition(-1000, 2000), Icon("e01"));
			AssertAt(MapPosition(0, 3500), Icon("e02"));
			Assert.Equal("A", GameObject.Find("marker_info_my_marker:1/chara_text").GetComponent<TextMesh>().text);
			GameObject route = GameObject.Find("ENEMY_ROUTE:route_a");
			Assert.NotEmpty(route.GetComponent<MeshFilter>().mesh.vertices);
			Assert.Equal("enemy_route_mate_", route.GetComponent<Renderer>().material.name);

			// The later message moves the player and e01, removes e02, marker 2 and the route, and
			// zooms the camera that follows the player to -1440 / 1000 * 42.
			Until(() => Icon("e02") == null, "the later message");
			Until(() => Math.Abs(GameObject.Find("IconCamera").transform.localPosition.z + 1440f / 1000 * 42) < 0.1f, "the console's zoom");
			AssertAt(MapPosition(-500, 1750), Icon("e01"));
			// The player's icon glides to its new place.
			Until(() => Vector3.Distance(MapPosition(-1500, 2500), Icon("player").transform.localPosition) < 0.01f, "the player's new place");
			Assert.Null(Icon("2"));
			Assert.Null(GameObject.Find("ENEMY_ROUTE:route_a"));

			// A tap on an enemy shows its description.
			Tap(Icon("e01"));
			Frames(20);
			Assert.Equal("Soldier", Text("desc_manager/text_transform_"));

			// A drag pans the map and ends the chase of the player.
			Transform camera = GameObject.Find("CameraSystem").transform;
			float x = camera.localPosition.x;
			Do("drag 900 500 700 500");
			Frames(10);
			Assert.True(camera.localPosition.x > x + 0.5f);
			Assert.False(GameObject.Find("CameraSystem").GetComponent<MoveCameraSystem>().GetPlayerChase);
			Click("map_player_chase_ui_");
			Assert.True(GameObject.Find("CameraSystem").GetComponent<MoveCameraSystem>().GetPlayerChase);

			// A double tap steps the zoom: to the nearest view, then to the farthest, where the map
			// tiles follow at low quality.
			Do("tap 900 500");
			Do("tap 900 500");
			Until(() => GameObject.Find("IconCamera").transform.localPosition.z > -45.5f, "the double tap's zoom");
			Do("tap 900 500");
			Do("tap 900 500");
			Until(() => GameObject.Find("IconCamera").transform.localPosition.z < -599f, "the second double tap's zoom");
			Until(() => tiles.Any(t => Field<Material>(t, "main_material_").mainTexture.name.StartsWith("map_afgh_height_low-")), "low quality tiles");

			// A pinch of the gesture library brings it nearer again.
			float z = GameObject.Find("IconCamera").transform.localPosition.z;
			IT_Gesture.RaisePinch(new PinchInfo(new Vector2(500, 300), new Vector2(700, 400), -100f));
			Frames(30);
			Assert.True(GameObject.Find("IconCamera").transform.localPosition.z > z + 1f);

			// The map type button switches to the alert heatmap from the file host.
			Click("map_change_");
			Until(() => GameObject.Find("heat_map_obj") != null, "the heatmap");
			Assert.NotNull(GameObject.Find("heat_map_obj").GetComponent<Renderer>().material.mainTexture);
			Assert.Contains(server.Log, l => l.Contains("/heatmap/10020/alert.png"));
		}
	}

	[Fact]
	public void TheMapActionsReachTheConsole()
	{
		using (var server = StartServer())
		using (var console = new ConsoleProcess(server.StatePath, Script))
		{
			Link(console);
			Until(() => Icon("e02") != null, "the script's icons");
			Until(() => Icon("e02") == null && GameObject.Find("ENEMY_ROUTE:route_a") == null, "the script's later message");
			Until(() => Vector3.Distance(MapPosition(-1500, 2500), Icon("player").transform.localPosition) < 0.001f, "the player's new place");
			Frames(60);

			// Once the area is shown the app asks for the collection and snipe points.
			Until(() => Sent(console, "{\"cmd\":\"REQ_COLLECTION_SYSTEM\"}") && Sent(console, "{\"cmd\":\"REQ_SNIPE_POINT\"}"), "the requests");

			// A long tap on an enemy opens the action menu: a marker at its place, then a supply drop.
			LongTap(Icon("e01"));
			Click("marker_set_list_[0]");
			Until(() => Sent(console, "{\"cmd\":\"SET_MARKER\",\"p\":[-500,0,1750]}"), "SET_MARKER");
			Frames(30);
			LongTap(Icon("e01"));
			Click("supply_list_[0]");
			Until(() => Sent(console, "{\"cmd\":\"CALL_SUPPLY\",\"p\":[-500,0,1750]}"), "CALL_SUPPLY");

			// A long tap on marker 1 offers its removal.
			Frames(30);
			LongTap(Icon("1"));
			Click("marker_del_list_[0]");
			Until(() => console.Commands.Any(c => c.StartsWith("{\"cmd\":\"SET_MARKER\",\"n\":\"1")), "the marker's removal");

			// The helicopter button shows the landing zones; one of them is the pick-up point.
			Frames(30);
			Click("helicopter_icon_[0]");
			LongTap(Icon("3"));
			Click("pick_up_list_[0]");
			Until(() => Sent(console, "{\"cmd\":\"CALL_HELI\",\"id\":3}"), "CALL_HELI");

			// The buddy button: a snipe point, then the espionage of a base.
			Frames(30);
			Click("quiet_icon_[0]");
			LongTap(GameObject.Find("marker_snipe_point_candidate:1"));
			Click("snipe_list_[0]");
			Until(() => Sent(console, "{\"cmd\":\"BUDDY_QUIET_SNIPE\",\"r\":90,\"p\":[-2000,150,1000]}"), "BUDDY_QUIET_SNIPE");
			Frames(30);
			Click("quiet_icon_[0]");
			LongTap(Icon("map_afgh_village"));
			Click("espionage_list_[0]");
			Until(() => console.Commands.Any(c => c.StartsWith("{\"cmd\":\"BUDDY_QUIET_ESPIONAGE\",\"n\":\"afgh_village_cp\",\"rad\":8,")), "BUDDY_QUIET_ESPIONAGE");
		}
	}

	[Fact]
	public void TheMissionInfoScreenShowsTheConsolesMission()
	{
		using (var server = StartServer())
		using (var console = new ConsoleProcess(server.StatePath, Script))
		{
			DownloadMap(server);
			Link(console);
			Until(() => Icon("e02") == null && Icon("e01") != null, "the script's later message");

			Click("to_mission_info_button_");
			Until(() => Application.loadedLevelName == "MissionInfo" && Text("TitleWindow/title_") != "", "the mission info");
			Frames(60);
			Assert.Equal("Prisoner Extraction", Text("TitleWindow/title_"));
			Assert.Equal("Extract the prisoner", Text("TitleWindow/task_"));
			Assert.Equal("Tranquilizer pistol", Text("TitleWindow/recommend_"));
			Assert.Equal("Reinforcements are on alert.", Text("TitleWindow/ex_info_"));
			Assert.Equal("00:03", Text("TitleWindow/mission_time_/time_cnt_text_"));
			// The tasks as the later MISSION_TASK has them: done, cleared, and one still unknown.
			string[] rows = { "Reach the village", "Find the prisoner", "Unknown" };
			string[] states = { "task_completed", "task_clear", "task_unknown" };
			for (int i = 0; i < 3; i++)
			{
				Assert.Equal(rows[i], Text("checkpoint_list_[" + i + "]/text_"));
				Assert.Equal(states[i], GameObject.Find("checkpoint_list_[" + i + "]/sprite_").GetComponent<tk2dSprite>().CurrentSpriteName);
			}
			Assert.Null(GameObject.Find("checkpoint_list_[3]"));
			// The skills of the mission from the rules plugin: here none, and the design it gives.
			Assert.Equal("skill_design", GameObject.Find("Skill00/sprite_").GetComponent<tk2dSprite>().CurrentSpriteName);
			Assert.Equal("Database 104", GameObject.Find("Skill00/text_").GetComponent<LocalizeTextMesh>().Key);
			Assert.Null(GameObject.Find("Skill01"));
			// The mission's photo from the kept photo bundle, with its caption.
			Photo photo = UnityEngine.Object.FindObjectsOfType<Photo>().Single();
			Assert.Equal("mb_photo_10020_001", Field<Material>(photo, "material_").mainTexture.name);
			Assert.Equal("The prisoner", Text("Info_/text"));

			// Back on the map, the radar shows the mission's area again, from what the link has kept.
			Click("BackButton");
			Until(() => Application.loadedLevelName == "SkeletonUI" && Icon("map_afgh_village") != null, "the map again");
			Assert.Equal("Prisoner Extraction", Text("MissionInfoController/_main_text"));
		}
	}

	// ---- the rules, on the map without the link: the console's batches handed to the receiver that
	// CompanionManager registers, in the form Companion delivers them ----

	static void Receive(string json)
	{
		Common.Instance().GetManager<CompanionManager>().GetCompanion.OnMessageReceived(json);
		EngineHost.Frame();
	}

	// SkeletonUI on its own (no console asked for), the mission's area shown.
	static void MapOfTheMission()
	{
		Player.Start("SkeletonUI");
		Common.Instance().setting.standalone_mode_ = true;
		Receive("{\"cmd\":\"MISSION\",\"l\":10,\"la\":0,\"f\":0,\"m\":10020,\"sub\":\"Extract the prisoner\"}");
		Until(() => GameObject.Find("BUILD_icons") != null && !GameObject.Find("map_fade_").GetComponent<MapFadeManager>().is_fade, "the area");
		Frames(10);
	}

	[Fact]
	public void IconsAreAddedMovedAndRemovedByIdAndEnemyListsComeInPages()
	{
		MapOfTheMission();
		Receive("{\"cmd\":\"HOSTAGE\",\"data\":[{\"id\":\"h1\",\"p\":[800,0,0]},{\"id\":\"h2\",\"p\":[1600,0,0]}]}");
		GameObject h1 = Icon("h1");
		AssertAt(MapPosition(800, 0), h1);
		AssertAt(MapPosition(1600, 0), Icon("h2"));
		// The same id moves its icon; an id missing from the batch loses its icon; a new one gets one.
		Receive("{\"cmd\":\"HOSTAGE\",\"data\":[{\"id\":\"h3\",\"p\":[0,0,800]},{\"id\":\"h1\",\"p\":[2400,0,0]}]}");
		Assert.Same(h1, Icon("h1"));
		AssertAt(MapPosition(2400, 0), h1);
		Assert.Null(Icon("h2"));
		AssertAt(MapPosition(0, 800), Icon("h3"));
		Receive("{\"cmd\":\"HOSTAGE\",\"data\":null}");
		Assert.Null(Icon("h1"));
		Assert.Null(Icon("h3"));

		// A marker without "n" is kept by its id.
		Receive("{\"cmd\":\"MARKER\",\"data\":[{\"id\":\"m1\",\"p\":[800,0,0]}]}");
		Receive("{\"cmd\":\"MARKER\",\"data\":[{\"id\":\"m1\",\"p\":[1600,0,0]}]}");
		AssertAt(MapPosition(1600, 0), Icon("m1"));

		// A player of another id or type replaces the icon: one player on the map.
		Receive("{\"cmd\":\"PLAYER\",\"data\":{\"id\":\"p1\",\"t\":1,\"p\":[0,0,0],\"r\":0,\"camera\":0}}");
		Receive("{\"cmd\":\"PLAYER\",\"data\":{\"id\":\"p2\",\"t\":4,\"p\":[800,0,0],\"r\":0,\"camera\":0}}");
		Assert.Null(Icon("p1"));
		Assert.Equal("kNavigation:p2", UnityEngine.Object.FindObjectsOfType<PlayerIconControl>().Single().name);

		// Enemies come in pages of one list id: none is shown until all "num" pages are there, a page
		// sent twice counts once, and a new list id starts over.
		Receive("{\"cmd\":\"ENEMY\",\"lid\":7,\"idx\":0,\"num\":2,\"data\":[{\"id\":\"e1\",\"n\":1,\"p\":[0,0,0],\"h\":\"h\"}]}");
		Receive("{\"cmd\":\"ENEMY\",\"lid\":7,\"idx\":0,\"num\":2,\"data\":[{\"id\":\"e1\",\"n\":1,\"p\":[0,0,0],\"h\":\"h\"}]}");
		Assert.Null(Icon("e1"));
		Receive("{\"cmd\":\"ENEMY\",\"lid\":7,\"idx\":1,\"num\":2,\"data\":[{\"id\":\"e2\",\"n\":1,\"p\":[800,0,0],\"h\":\"h\"}]}");
		Assert.NotNull(Icon("e1"));
		Assert.NotNull(Icon("e2"));
		Receive("{\"cmd\":\"ENEMY\",\"lid\":8,\"idx\":0,\"num\":2,\"data\":[{\"id\":\"e3\",\"n\":1,\"p\":[0,0,0],\"h\":\"h\"}]}");
		Receive("{\"cmd\":\"ENEMY\",\"lid\":9,\"idx\":1,\"num\":2,\"data\":[{\"id\":\"e4\",\"n\":1,\"p\":[0,0,0],\"h\":\"h\"}]}");
		Receive("{\"cmd\":\"ENEMY\",\"lid\":9,\"idx\":0,\"num\":2,\"data\":[{\"id\":\"e5\",\"n\":1,\"p\":[0,0,0],\"h\":\"h\"}]}");
		Assert.Null(Icon("e1"));
		Assert.Null(Icon("e3"));
		Assert.NotNull(Icon("e4"));
		Assert.NotNull(Icon("e5"));

		// Each icon type is drawn in its own order: a hostage over an enemy.
		Receive("{\"cmd\":\"HOSTAGE\",\"data\":[{\"id\":\"h4\",\"p\":[0,0,0]}]}");
		Assert.True(Icon("h4").GetComponent<IconControl>().sprite_.SortingOrder > Icon("e4").GetComponent<IconControl>().sprite_.SortingOrder);
	}

	[Fact]
	public void PositionsConvertToTheMapAndBack()
	{
		Player.Start("Void");
		var converter = new GameObject("converter").AddComponent<PositionConverter>();
		float height = 0;
		// [x, height, z] in game units: 800 to a map unit, z to -y, turned by the area's angle (-45).
		Vector3 map = converter.PositionConvert(new Dictionary<string, object> { { "p", new List<object> { 800L, 50L, -800L } } }, ref height);
		Assert.Equal(50f, height);
		Assert.Equal(Mathf.Sqrt(2f), map.x, 4);
		Assert.Equal(0f, map.y, 4);
		Assert.Equal(0f, map.z);
		map = converter.PositionConvert(new Dictionary<string, object> { { "p", new List<object> { -1600L, 0L, 0L } } });
		Assert.Equal(-Mathf.Sqrt(2f), map.x, 4);
		Assert.Equal(Mathf.Sqrt(2f), map.y, 4);
		// Back: the angle undone, 800 to a unit, rounded; z is the height, as it is.
		Assert.Equal("\"p\":[800,7,-800]", converter.PositionConvert(new Vector3(Mathf.Sqrt(2f), 0f, 7f)));
		Assert.Equal("\"p\":[-1600,0,0]", converter.PositionConvert(map));
		converter.IconAdjustRotate = 0f;
		Assert.Equal("\"p\":[400,0,-1200]", converter.PositionConvert(new Vector3(0.5f, 1.5f, 0f)));
	}

	[Fact]
	public void TheActionMenuEnablesTheButtonsTheConsoleAllows()
	{
		MapOfTheMission();
		// Entry 0 (markers) is allowed but not visible, 1 (supply) and 5 (remove all) are on; an entry
		// past the menu's end is passed over.
		Receive("{\"cmd\":\"MAP_ACTION_MENU\",\"data\":[{\"n\":0,\"a\":true,\"v\":false},{\"n\":1,\"a\":true,\"v\":true},{\"n\":5,\"a\":true,\"v\":true},{\"n\":40,\"a\":true,\"v\":true}]}");
		Receive("{\"cmd\":\"HOSTAGE\",\"data\":[{\"id\":\"h1\",\"p\":[800,0,800]}]}");
		Receive("{\"cmd\":\"MARKER\",\"data\":[{\"id\":\"m1\",\"n\":1,\"p\":[-1600,0,-1600]}]}");
		Frames(10);

		LongTap(Icon("h1"));
		Assert.False(GameObject.Find("marker_set_list_[0]").GetComponent<UIButtonSwitch>().Switch);
		Assert.True(GameObject.Find("supply_list_[0]").GetComponent<UIButtonSwitch>().Switch);
		Assert.True(GameObject.Find("marker_all_del_list_[0]").GetComponent<UIButtonSwitch>().Switch);
		// A long tap closes the open menu; on a marker the next opens its removal, under entry 0 too.
		LongTap(Icon("1"));
		Frames(30);
		Assert.Null(GameObject.Find("mission_suport_"));
		LongTap(Icon("1"));
		Assert.False(GameObject.Find("marker_del_list_[0]").GetComponent<UIButtonSwitch>().Switch);
		Assert.False(GameObject.Find("marker_del_list_[0]").GetComponent<Collider>().enabled);

		// A change of the menu: the helicopter button with entry 4 and a landing zone.
		Receive("{\"cmd\":\"LANDING_ZONE\",\"data\":[{\"n\":3,\"p\":[0,0,0],\"lv\":0}]}");
		Receive("{\"cmd\":\"MAP_ACTION_MENU\",\"data\":[{\"n\":4,\"a\":true,\"v\":true}]}");
		Assert.NotNull(GameObject.Find("helicopter_icon_[0]"));
		Receive("{\"cmd\":\"MAP_ACTION_MENU\",\"data\":[{\"n\":4,\"a\":false,\"v\":true}]}");
		Assert.Null(GameObject.Find("helicopter_icon_[0]"));
	}
}
