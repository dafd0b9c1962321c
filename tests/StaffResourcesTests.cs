using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// Staff management and resources through their scenes as the Player loads them, on
// the server stand-in, and the rules the screens rest on: the sort order, the assign preview, the
// sale limits.
[Collection("engine")]
public class StaffResourcesTests : UserSteps
{

	ServerProcess server;

	public override void Dispose()
	{
		server?.Dispose();
		base.Dispose();
	}

	// The server stand-in with the first user's state changed by `edit`, and that user signed in
	// (what sign-in and the gate leave in the settings).
	void SignedIn(Action<JsonObject> edit)
	{
		server = StartServer(state => edit(state["users"][0].AsObject()));
		TPPSetting setting = TPPSetting.Load();
		setting.user_name_ = "stand-in-user";
		setting.smart_device_id_ = DeviceId;
		setting.device_server_ = "http://" + server.Host + "/device";
		setting.Save();
	}

	// The sections open (all but prison and separation), and the staff words (stubs/native/staff.c):
	// a staff type of base rank D in a section, with the spreads of its combat and spy points (0..31);
	// none checked.
	static void Staff(JsonObject user, params (int type, TPP.MB.Section section, int combat, int spy)[] staff)
	{
		user["section_open"] = new JsonObject { ["combat"] = 1, ["base"] = 1, ["spy"] = 1, ["medical"] = 1, ["security"] = 1,
			["hospital"] = 1, ["prison"] = 0, ["separation"] = 0 };
		user["staff"] = new JsonArray(staff.Select(s => (JsonNode)new JsonObject
		{
			["header"] = s.type | (int)TPP.MB.StaffSectionRank.STAFF_SECTION_RANK_D << 14,
			["seed"] = s.combat | s.spy << 20,
			["status_s"] = (int)s.section,
			["status_n"] = 0,
		}).ToArray());
	}

	static bool Active(string name) { return GameObject.Find(name) != null; }

	// The list's rows from the top (its prefab's copies), by the text of one of their fields.
	static string[] Rows(string field)
	{
		return Enumerable.Range(0, 100).Select(i => GameObject.Find("_ItemPrefab" + i.ToString("D4") + "/" + field))
			.TakeWhile(go => go != null).Select(go => go.GetComponent<TextMesh>().text).ToArray();
	}

	// A tap on a list's rows: it opens the list (or, open, ticks or picks the row); a touch elsewhere
	// closes an open list.
	static void OpenList(string list)
	{
		Click(list + "/_ScrollArea/backgroundUIItem");
		Assert.True(RunUntil(() => GameObject.Find("_ItemPrefab0000/_UIItem").GetComponent<Collider>().enabled));
	}

	static void TouchOutside()
	{
		IT_Gesture.RaiseTouchDown(new Touch { position = new Vector2(-1000, -1000) });
		Assert.True(RunUntil(() => !GameObject.Find("_ItemPrefab0000/_UIItem").GetComponent<Collider>().enabled));
	}

	static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	const string Tab = "PrefabTab(Clone)-";

	void StartStaff(params (int type, TPP.MB.Section section, int combat, int spy)[] staff)
	{
		SignedIn(user => Staff(user, staff));
		Player.Start("StaffManage");
		Assert.True(RunUntil(() => Active(Tab + "SECTION_WAIT") && !Active("SceneStaffs/LoadingBackScreen")));
	}

	[Fact]
	public void StaffAreListedBySectionAssignedAndSyncedOnTheNextVisit()
	{
		var progress = new List<float>();
		SignedIn(user => Staff(user,
			(2, TPP.MB.Section.SECTION_COMBAT, 10, 0),
			(1, TPP.MB.Section.SECTION_DEVELOP, 0, 0),
			(1, TPP.MB.Section.SECTION_SPY, 31, 0)));
		Player.Start("StaffManage");
		Assert.True(RunUntil(() =>
		{
			var number = GameObject.Find("indicator_obj_/_numText");
			if (number != null && float.TryParse(number.GetComponent<TextMesh>().text, NumberStyles.Float, CultureInfo.InvariantCulture, out float p))
				progress.Add(p);
			return Active(Tab + "SECTION_WAIT") && !Active("SceneStaffs/LoadingBackScreen");
		}));

		// The progress bar only moves forward across the section query and the download.
		Assert.Equal(progress.OrderBy(p => p), progress);
		Assert.Contains(50f, progress);
		// One tab for each open section.
		Assert.Equal(new[] { "WAIT", "COMBAT", "DEVELOP", "BASE_DEV", "SUPPORT", "SPY", "MEDICAL", "SECURITY", "HOSPITAL" },
			GameObject.Find("TabManage_").GetComponentsInChildren<Tab>().Where(t => t.name.StartsWith(Tab)).Select(t => t.name.Substring(Tab.Length + "SECTION_".Length)));
		Assert.Equal(" 3\n/140", Text("StaffCounter_/TextStaffCount"));

		// Tick the combat and the develop members, assign both to the spy section.
		foreach (string section in new[] { "SECTION_COMBAT", "SECTION_DEVELOP" })
		{
			Click(Tab + section);
			Assert.Equal(new[] { "Staff No." + (section == "SECTION_COMBAT" ? 1 : 2) }, Rows("TextFirstName"));
			OpenList("StaffList_");
			Click("_ItemPrefab0000");
			TouchOutside();
		}
		Assert.Equal("2", Text("SelectCounter_/TextStaffCount"));
		Assert.Equal("Lv.2", Text(Tab + "SECTION_COMBAT/TextLv_"));
		var sections = Find<SectionList>();
		Click("ArrangementIcon_");
		Assert.True(RunUntil(() => sections.is_open));
		Click("PrefabItem(Clone)-SECTION_SPY");
		Click("PrefabItem(Clone)-SECTION_SPY");
		Assert.True(Common.Instance().GetManager<DialogManager>().isOpen);
		Click("OkButton");
		Assert.True(RunUntil(() => !sections.gameObject.activeSelf));

		Assert.Equal("Lv.1", Text(Tab + "SECTION_COMBAT/TextLv_"));
		Assert.Equal("Lv.2", Text(Tab + "SECTION_SPY/TextLv_"));
		Click(Tab + "SECTION_SPY");
		Assert.Equal(new[] { "Staff No.1", "Staff No.2", "Staff No.3" }, Rows("TextFirstName"));
		Assert.Equal("003/020", Text("TopTextBoard_/TextSectionCount"));
		Assert.Equal("0", Text("SelectCounter_/TextStaffCount"));

		// The next visit syncs the list, and the server keeps the new sections.
		Application.LoadLevelAsync("StaffManage");
		EngineHost.Frame();
		Assert.True(RunUntil(() => Active(Tab + "SECTION_WAIT") && !Active("SceneStaffs/LoadingBackScreen")));
		Assert.Contains(server.Log, l => l.Contains("\"flag\":\"SYNC\"") && l.EndsWith("-> NOERR"));
		var kept = JsonNode.Parse(File.ReadAllText(server.StatePath))["users"][0]["staff"].AsArray();
		Assert.Equal(new[] { 5, 5, 5 }, kept.Select(s => (int)(long)s["status_s"] & 15));
	}

	[Fact]
	public void TheSortKeyAndDirectionChosenOrderOnlyTheirSection()
	{
		// Combat points by index: spy section 176, 164, 201; combat section 201, 164.
		StartStaff(
			(1, TPP.MB.Section.SECTION_SPY, 10, 0), (1, TPP.MB.Section.SECTION_SPY, 0, 0), (1, TPP.MB.Section.SECTION_SPY, 31, 0),
			(1, TPP.MB.Section.SECTION_COMBAT, 31, 0), (1, TPP.MB.Section.SECTION_COMBAT, 0, 0));
		Click(Tab + "SECTION_SPY");
		Assert.Equal(new[] { "Staff No.1", "Staff No.2", "Staff No.3" }, Rows("TextFirstName"));

		var sort = Find<StaffSortList>();
		Action<bool> sortByCombat = flip =>
		{
			Click("StaffSortIcon");
			Assert.True(RunUntil(() => sort.is_open));
			Click("SortCombat");
			if (flip) Click("StaffSortListOrder_");
			Click("StaffSortList_");
			Assert.True(RunUntil(() => !sort.gameObject.activeSelf));
		};
		sortByCombat(false);
		Assert.Equal(new[] { "Staff No.2", "Staff No.1", "Staff No.3" }, Rows("TextFirstName"));
		sortByCombat(true);
		Assert.Equal(new[] { "Staff No.3", "Staff No.1", "Staff No.2" }, Rows("TextFirstName"));

		Click(Tab + "SECTION_COMBAT");
		Assert.Equal(new[] { "Staff No.4", "Staff No.5" }, Rows("TextFirstName"));
	}

	[Fact]
	public void TheSectionListPreviewsTheCountAndLevelOfTheTickedStaff()
	{
		// Combat 264 (Lv.2) in combat; spy points 164 each.
		StartStaff((2, TPP.MB.Section.SECTION_COMBAT, 10, 0), (1, TPP.MB.Section.SECTION_DEVELOP, 0, 0), (1, TPP.MB.Section.SECTION_SPY, 0, 0));
		foreach (string section in new[] { "SECTION_COMBAT", "SECTION_DEVELOP" })
		{
			Click(Tab + section);
			OpenList("StaffList_");
			Click("_ItemPrefab0000");
			TouchOutside();
		}
		Click("ArrangementIcon_");
		Assert.True(RunUntil(() => Find<SectionList>().is_open));
		const string Combat = "PrefabItem(Clone)-SECTION_COMBAT/", Spy = "PrefabItem(Clone)-SECTION_SPY/";
		Func<string, bool> arrow = path => GameObject.Find(path).GetComponent<MeshRenderer>().enabled;

		// The ticked member leaves combat: one less, and its level falls.
		Assert.Equal("-1", Text(Combat + "TextCountAdd"));
		Assert.Equal("Lv.1", Text(Combat + "TextLv"));
		Assert.True(arrow(Combat + "RendererLvDowner"));
		Assert.Equal(" ", Text(Spy + "TextCountAdd"));

		// The spy row picked: two more, and the level with their points (164 + 148 + 164).
		Click("PrefabItem(Clone)-SECTION_SPY");
		Assert.Equal("+2", Text(Spy + "TextCountAdd"));
		Assert.Equal("Lv.2", Text(Spy + "TextLv"));
		Assert.True(arrow(Spy + "RendererLvUpper"));

		// Another row picked: the spy row shows its own again.
		Click("PrefabItem(Clone)-SECTION_MEDICAL");
		Assert.Equal(" ", Text(Spy + "TextCountAdd"));
		Assert.Equal("Lv.1", Text(Spy + "TextLv"));
		Assert.False(arrow(Spy + "RendererLvUpper"));
	}

	void StartResources(Action<JsonObject> edit = null)
	{
		SignedIn(user =>
		{
			var counts = new JsonArray(Enumerable.Range(0, 40).Select(id => (JsonNode)0).ToArray());
			counts[0] = 500; counts[1] = 400; counts[2] = 300; counts[3] = 200; counts[4] = 100; counts[5] = 3;
			user["resource"] = new JsonObject { ["fix_resource1"] = counts, ["fix_resource2"] = new JsonArray(50, 40, 30, 20, 10) };
			edit?.Invoke(user);
		});
		Player.Start("Resources");
	}

	static void ToSaleOf(int tab, int row)
	{
		Click("tab_manage_/Tab" + tab);
		OpenList("res_list_");
		Click("_ItemPrefab" + row.ToString("D4"));
		Click("sale_icon_");
		// The window fades in; its picture shows at the end.
		Assert.True(RunUntil(() => Active("SaleWindow") && GameObject.Find("SaleWindow/TexRender").GetComponent<MeshRenderer>().enabled));
	}

	[Fact]
	public void ResourcesAreListedByTabAndASaleLowersTheCountAndRaisesGmp()
	{
		StartResources();
		Common.Instance().GetManager<CompanionManager>().GetTabBlockInfo.parasite_ = true;
		Assert.True(RunUntil(() => Active("_ItemPrefab0001")));

		// The parasite tab is blocked: the tabs after it move up, the last stays hidden.
		Assert.Equal(new[] { "Metal", "RawMetal", "Plants", "Vehicle", "WalkerGiar", "WeaponPlaced", "Nucleus" },
			Enumerable.Range(0, 8).Select(i => GameObject.Find("tab_manage_/Tab" + i)).Where(t => t != null)
				.Select(t => t.GetComponentInChildren<tk2dSprite>().CurrentSpriteName));
		Assert.Equal(new[] { "Common Metal", "Minor Metal", "Precious Metal", "Fuel Resource", "Biotic Resource" }, Rows("text_name_"));
		Assert.Equal(new[] { "500", "400", "300", "200", "100" }, Rows("text_inventory_"));
		Click("tab_manage_/Tab1");
		Assert.Equal(new[] { "50", "40", "30", "20", "10" }, Rows("text_inventory_"));

		// Two of the precious metal (100 GMP each) sold.
		ToSaleOf(0, 2);
		Click("count_up_button_");
		Assert.Equal("2", Text("SaleWindow/text_count_"));
		Assert.Equal("200", Text("SaleWindow/text_finalprice_"));
		Click("ok_button_");
		Assert.True(RunUntil(() => !Active("SaleWindow")));
		Assert.Equal("298", Rows("text_inventory_")[2]);
		Assert.Equal(200, TPP.MB.MotherBaseManager.GetGmp());
		Click("sale_icon_");
		Assert.Equal("300", Text("SaleWindow/text_allgmp_"));
	}

	[Fact]
	public void TheSaleWindowKeepsTheCountWithinTheStockAndTheGmpUnderItsCap()
	{
		StartResources(user => user["resource"]["fix_resource1"][36] = 60000);
		Assert.True(RunUntil(() => Active("_ItemPrefab0001")));

		// Plant 5: three in stock.
		ToSaleOf(2, 0);
		for (int i = 0; i < 4; i++) Click("count_up_button_");
		Assert.Equal("3", Text("SaleWindow/text_count_"));
		for (int i = 0; i < 4; i++) Click("count_down_button_");
		Assert.Equal("1", Text("SaleWindow/text_count_"));
		Assert.True(GameObject.Find("ok_button_").GetComponent<tk2dUIItem>().enabled);
		Click("cancel_button_");
		Assert.True(RunUntil(() => !Active("SaleWindow")));

		// Plant 6: none in stock, so the sale can't be made.
		ToSaleOf(2, 1);
		Assert.False(GameObject.Find("ok_button_").GetComponent<tk2dUIItem>().SimulateClick(Vector2.zero));
		EngineHost.Frame();
		Click("cancel_button_");
		Assert.True(RunUntil(() => !Active("SaleWindow")));

		// The GMP after a sale shows at most 999999990.
		TPP.MB.Unity.ResourcesData.Get((TPP.MB.ResourceId)36).Sale(49999);
		ToSaleOf(6, 0);
		Assert.Equal("20000", Text("SaleWindow/text_finalprice_"));
		Assert.Equal("999999990", Text("SaleWindow/text_allgmp_"));
	}
}
