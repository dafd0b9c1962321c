using System;
using System.Linq;
using TPP.MB;
using TPP.MB.Unity;
using UnityEngine;
using Xunit;

// The mother base view and base security: scene MyBases as the Player loads it,
// against the server stand-in's shipped state (the mother base, FOB 1 with a skipped cluster, FOB 2).
[Collection("engine")]
public class MyBasesTests : UserSteps
{
	readonly ServerProcess server;

	// Signed in as the shipped state's first user, the scene loaded and its login chain done.
	public MyBasesTests()
	{
		server = StartServer();
		TPPSetting setting = TPPSetting.Load();
		setting.platform_ = TPPSetting.Platform.PS4;
		setting.user_name_ = "stand-in-user";
		setting.smart_device_id_ = DeviceId;
		setting.device_server_ = "http://" + server.Host + "/device";
		setting.Save();
		Player.Start("MyBases");
		RunUntil(() => GameObject.Find("_ItemPrefab0000") != null, 600);
		Frames(30);
	}

	public override void Dispose()
	{
		server.Dispose();
		base.Dispose();
	}

	// As the Player's click, then the dialogs' animations.
	static new void Click(string path)
	{
		UserSteps.Click(path);
		Frames(59);
	}

	// As the Player's tap: down one frame, up the next with the short tap.
	static void Tap(Vector2 position)
	{
		Input.SetTouches(new Touch { position = position, phase = TouchPhase.Began });
		IT_Gesture.RaiseTouchDown(new Touch { position = position, phase = TouchPhase.Began });
		EngineHost.Frame();
		Input.SetTouches(new Touch { position = position, phase = TouchPhase.Ended });
		IT_Gesture.RaiseShortTap(position);
		Frames(60);
	}

	// The cluster list as shown: name, platform count and level of each item.
	static string[] List()
	{
		var items = GameObject.Find("_List/_ScrollArea/contentContainer").transform;
		return Enumerable.Range(0, items.childCount).Select(i => items.GetChild(i))
			.Where(t => t.Find("_Name").GetComponent<Renderer>().enabled)
			.Select(t => t.Find("_Name").GetComponent<TextMesh>().text + " " + t.Find("_Num").GetComponent<TextMesh>().text + " " + t.Find("_Level").GetComponent<TextMesh>().text)
			.ToArray();
	}

	static ClusterSecurityParam Platform(int fob, ClusterCategory cluster, int platform)
	{
		return SecurityParam.Get(fob).cluster_param[(int)cluster].sec_param[platform];
	}

	// Opens the FOB's security setting, then the simple levels.
	static void OpenSimple()
	{
		Click("_SecurityButton");
		Click("_SecurityDialog/_Simple");
	}

	[Fact]
	public void MotherBaseViewShowsEachBaseFromTheServerAndACluster()
	{
		Assert.Equal("Mother Base", Text("_BaseName"));
		Assert.Equal(new[] { "Command 2 Lv.0", "Combat Unit 1 Lv.0", "R&D 1 Lv.0" }, List());
		// The layout of topology 1 (grade 2 of the command cluster, less one) built on the pool: its
		// seven plants, the command cluster's headquarters under construction to its next step.
		var plants = UnityEngine.Object.FindObjectsOfType<MbPlantData>();
		Assert.Equal(7, plants.Length);
		Assert.Contains(plants, p => p.transform.Find("Texture/_Sprite").GetComponent<tk2dSprite>().CurrentSpriteName == "uq_0000_bd10_alp");
		// The command cluster's staff (one row a section) and resources (with the nuclear row).
		Assert.Equal("MyBases_PF_select_group_icon2", GameObject.Find("_MbStaff/_StaffView[0]/_Icon").GetComponent<tk2dSprite>().CurrentSpriteName);
		Assert.True(int.Parse(Text("_MbResource/_ResourceData[2]/_Count")) > 0);
		Assert.NotNull(GameObject.Find("_MbResource/_ResourceData[5]"));

		Click("_BaseSwitchButton");
		Assert.Equal("FOB 1", Text("_BaseName"));
		Assert.Equal(new[] { "Command 4 Lv.1", "Combat Unit 1 Lv.1", "Base Development 1 Lv.1" }, List());
		Assert.Equal(8, UnityEngine.Object.FindObjectsOfType<MbPlantData>().Length);

		// The list opens; Base Development chosen moves the camera there and shows its security and staff.
		Vector3 camera = GameObject.Find("MbCameraBase").transform.localPosition;
		Click("_List/_ScrollArea/backgroundUIItem");
		Click("_ItemPrefab0002");
		Assert.NotEqual(camera, GameObject.Find("MbCameraBase").transform.localPosition);
		Assert.Equal("Base Development", Text("_MbSecurity/_View/_ClusterName"));
		Assert.Equal("Lv.1", Text("_MbSecurity/_View/_SecLevel"));
		Assert.Equal("MyBases_PF_select_group_icon4", GameObject.Find("_MbStaff/_StaffView[0]/_Icon").GetComponent<tk2dSprite>().CurrentSpriteName);
		Assert.Null(GameObject.Find("_MbResource/_ResourceData[5]"));

		Click("_BaseSwitchButton");
		Assert.Equal("FOB 2", Text("_BaseName"));
		Assert.Equal(new[] { "Command 1 Lv.1", "Combat Unit 1 Lv.1" }, List());
		Click("_BaseSwitchButton");
		Assert.Equal("Mother Base", Text("_BaseName"));
	}

	[Fact]
	public void SimplePresetAppliedToAllFobsChangesEachFobsCostAndRank()
	{
		Click("_BaseSwitchButton");
		OpenSimple();
		Assert.Equal("1300", Text("_SimpleSetting/_Cost"));
		string best = Text("_SimpleLevel[4]/_Cost");
		Click("_SimpleLevel[4]");
		Click("_ReflectDialog/_FOB");

		// FOB 1's four platforms and FOB 2's one took the preset: what the level showed it would cost.
		Assert.Equal("Command 4 Lv.7", List()[0]);
		Assert.Equal("Lv.7", Text("_MbSecurity/_View/_SecLevel"));
		OpenSimple();
		Assert.Equal(best, Text("_SimpleSetting/_Cost"));
		Tap(Vector2.zero);
		Tap(Vector2.zero);

		Click("_BaseSwitchButton");
		Assert.StartsWith("Command 1 Lv.", List()[0]);
		Assert.NotEqual("Command 1 Lv.1", List()[0]);
		OpenSimple();
		Assert.NotEqual("640", Text("_SimpleSetting/_Cost"));
		Assert.Equal(Platform(0, ClusterCategory.CLUSTER_CATEGORY_COMMAND, 0).soldier, Platform(1, ClusterCategory.CLUSTER_CATEGORY_COMMAND, 0).soldier);
	}

	[Fact]
	public void DetailOfOnePlatformAppliedChangesThatPlatformOnly()
	{
		Click("_BaseSwitchButton");
		Click("_SecurityButton");
		Click("_SecurityDialog/_Detail");
		Click("_PFSelect/_ItemList[2]");
		Assert.Equal("1/6", Text("_OneSetting/_Staff/_Text"));
		Click("_OneSetting/_Staff/_Button");
		Click("_OneSetting/_Staff/_RightItem");
		Tap(Vector2.zero);
		Click("_ReflectDialog/_PF");

		Assert.Equal(new byte[] { 2, 2, 1, 1 }, Enumerable.Range(0, 4).Select(p => Platform(0, ClusterCategory.CLUSTER_CATEGORY_COMMAND, p).soldier));
		Assert.Equal(2, Platform(1, ClusterCategory.CLUSTER_CATEGORY_COMMAND, 0).soldier);
		Assert.Equal("6", Text("_MbSecurity/_View/_StaffCount"));
		// The cluster's own settings, which the one platform's dialog shows but doesn't change, stay.
		Assert.True(Platform(0, ClusterCategory.CLUSTER_CATEGORY_COMMAND, 0).is_no_kill_mode);
		Assert.Equal("Non-lethal", Text("_MbSecurity/_View/_NonKillMode"));
	}

	[Fact]
	public void CancelRestoresTheEditedPlatform()
	{
		Click("_BaseSwitchButton");
		Click("_SecurityButton");
		Click("_SecurityDialog/_Detail");
		Click("_PFSelect/_ItemList[2]");
		Click("_OneSetting/_Staff/_Button");
		Click("_OneSetting/_Staff/_RightItem");
		Tap(Vector2.zero);
		Click("_ReflectDialog/_Cancel");

		// Back at the platform choice; the platform shows what is stored again.
		Click("_PFSelect/_ItemList[2]");
		Assert.Equal("1/6", Text("_OneSetting/_Staff/_Text"));
		Assert.Equal(1, Platform(0, ClusterCategory.CLUSTER_CATEGORY_COMMAND, 1).soldier);
		Assert.Equal("5", Text("_MbSecurity/_View/_StaffCount"));
	}

	[Fact]
	public void SimplePresetAppliedToAllShowsEachClustersOwnRank()
	{
		Click("_BaseSwitchButton");
		Click("_List/_ScrollArea/backgroundUIItem");
		Click("_ItemPrefab0002");
		OpenSimple();
		Click("_SimpleLevel[4]");
		Click("_ReflectDialog/_ALL");

		// Every FOB's every built cluster took the preset, and each item shows its own cluster's rank:
		// FOB 1 skips R&D, which has no platform.
		Func<ClusterCategory, string> rank = cluster => " Lv." + Platform(0, cluster, 0).security_rank;
		Assert.Equal(new[] { "Command 4" + rank(ClusterCategory.CLUSTER_CATEGORY_COMMAND), "Combat Unit 1" + rank(ClusterCategory.CLUSTER_CATEGORY_COMBAT),
			"Base Development 1" + rank(ClusterCategory.CLUSTER_CATEGORY_BASE_DEV) }, List());
		Assert.True(Platform(0, ClusterCategory.CLUSTER_CATEGORY_BASE_DEV, 0).security_rank > 1);
		Assert.True(Platform(1, ClusterCategory.CLUSTER_CATEGORY_COMBAT, 0).security_rank > 1);
	}

	[Fact]
	public void KillModeRoundTripsThroughTheDetailSetting()
	{
		var total = GameObject.Find("_MbSecurity").transform.Find("_DetailSetting/_TotalSetting").GetComponent<SecurityDetailTotalSetting>();
		foreach (bool no_kill in new[] { true, false })
		{
			total.Init(new MbSecurityParam { is_no_kill_mode_ = no_kill, soldier_rank_ = StaffSectionRank.STAFF_SECTION_RANK_D, equip_grade_ = 2 }, ClusterCategory.CLUSTER_CATEGORY_COMMAND);
			var read = new MbSecurityParam { is_no_kill_mode_ = !no_kill };
			total.SetParam(read);
			Assert.Equal(no_kill, read.is_no_kill_mode_);
			Assert.Equal(StaffSectionRank.STAFF_SECTION_RANK_D, read.soldier_rank_);
			Assert.Equal(2, read.equip_grade_);
		}
	}

	[Fact]
	public void TappingAPlantOfTheMotherBaseMarksIt()
	{
		var camera = GameObject.Find("MbCamera").GetComponent<Camera>();
		var plant = UnityEngine.Object.FindObjectsOfType<MbPlantData>().First(p => p.cluster_id == 0 && p.plant_id == 1);
		Tap(camera.WorldToScreenPoint(plant.transform.position));

		// The marker with the cluster's name sits on the plant, whose view shows no security, as the
		// mother base's cluster does.
		Assert.Equal("COMMAND", plant.transform.Find("_Maker/_NameText").GetComponent<TextMesh>().text);
		Assert.Equal("Lv.0", Text("_MbSecurity/_View/_SecLevel"));
	}

	[Fact]
	public void LayoutParserReadsAShippedLayout()
	{
		// FOB 1 of the shipped state: topology 10 with a command cluster of grade 4, so layout 13.
		var layout = new _MotherBase.Layout();
		Assert.True(layout.LoadSampleData("mbl/mtbs_layout00013.mbl"));
		Assert.Equal(1, layout.format_header_.majorVersion);
		var plants = layout.object_data_list_.Select(o => new MbObjectData { SetTypeIndex = o.type_index, SetClusterPlant = o.cluster_plant })
			.Where(o => o.GetConstructDataType <= ConstructDataType.PLANT_COMMON).ToArray();
		Assert.Equal(new[] { "0:0", "0:1", "0:2", "0:3", "1:0", "1:1", "3:0", "3:1" }, plants.Select(o => o.GetClusterID + ":" + o.GetPlantID));
		Assert.Equal(ConstructDataType.PLANT_HQ, plants[0].GetConstructDataType);
		Assert.Equal(ConstructDataType.PLANT_UNIQUE, plants[4].GetConstructDataType);
		// Each connection joins two objects of the layout by their index.
		Assert.NotEmpty(layout.connection_data_list_);
		Assert.All(layout.connection_data_list_, c => Assert.True((c.firstpoint_index & 0x0fff) < layout.object_data_list_.Count && (c.secondpoint_index & 0x0fff) < layout.object_data_list_.Count));
	}
}
