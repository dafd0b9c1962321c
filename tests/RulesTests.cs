using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using TPP.MB;
using TPP.MB.Unity;
using UnityEngine;
using Xunit;

// The rules plugin keeps global state: every test that touches it joins this collection, so none
// of them run at the same time, and each begins the mother base again as the app's start does.
[Collection("engine")]
public class RulesTests
{
	// Each test starts as Common's start does: MotherBaseSystemManager.OnStart begins the mother base
	// and registers the rules tables, here the shipped ones, handed in as the host hands them in.
	public RulesTests()
	{
		string dir = Path.Combine(AppContext.BaseDirectory, "Data", "MotherBaseSystemManager");
		var zip = new MemoryStream();
		using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
			foreach (string file in Directory.GetFiles(dir, "*.json"))
				archive.CreateEntryFromFile(file, Path.GetFileName(file));
		AssetBundle tables = AssetBundle.CreateFromMemory(zip.ToArray()).assetBundle;

		var manager = new GameObject("MotherBaseSystemManager").AddComponent<MotherBaseSystemManager>();
		var fields = typeof(MotherBaseSystemManager).GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
			.Where(f => f.FieldType == typeof(TextAsset)).ToList();
		foreach (FieldInfo field in fields)
			field.SetValue(manager, tables.Load(field.Name, typeof(TextAsset)));

		// A missing table would be skipped without a word, so each of the 17 must be there.
		Assert.Equal(17, fields.Count);
		Assert.All(fields, f => Assert.NotNull(f.GetValue(manager)));
		Assert.Null(Record.Exception(() => manager.OnStart()));
	}

	// The staff words as the server hands them out (see the stand-in's staff.c for the bits).
	static uint Header(int staffType, StaffSectionRank baseRank) { return (uint)(staffType | (int)baseRank << 14); }
	static uint Seed(int combatSpread, int developSpread) { return (uint)(combatSpread | developSpread << 5); }

	// As NetworkUserData stores a downloaded staff list: the count, then each member's words.
	static bool[] Download(params (uint header, uint seed, Section section, bool check)[] list)
	{
		StaffData.SetStaffCount(list.Length);
		return list.Select((s, i) => StaffData.SetData(i, new TPP.MB.Regist.StaffParams {
			m_header = s.header, m_seed = s.seed, m_stsync = (uint)s.section, m_stnsync = (ushort)(s.check ? 1 : 0),
		})).ToArray();
	}

	[Fact]
	public void DownloadedStaffShowTheirSectionRankAndPoints()
	{
		// A combat type (StaffTypePeaks 2: combat 150%, develop 90%) of base rank D (mid point 183),
		// random range 0 (90% + 20% of the spread), full combat spread; and a word with no staff type.
		bool[] stored = Download(
			(Header(2, StaffSectionRank.STAFF_SECTION_RANK_D), Seed(31, 0), Section.SECTION_COMBAT, false),
			(Header(0, StaffSectionRank.STAFF_SECTION_RANK_D), Seed(31, 0), Section.SECTION_COMBAT, false));

		Assert.Equal(new[] { true, false }, stored);
		Assert.Equal(2, StaffData.GetStaffCount());
		StaffData staff = Assert.Single(StaffData.GetList());
		Assert.Equal(Section.SECTION_COMBAT, staff.section);
		// combat 183 * 1.5 * 1.1 = 301 (rank B), develop 183 * 0.9 * 0.9 = 148 (rank E)
		Assert.Equal(301, (ushort)staff.section_point);
		Assert.Equal(301, (ushort)staff.seed_param.SectionPoint(Section.SECTION_COMBAT));
		Assert.Equal(148, (ushort)staff.seed_param.SectionPoint(Section.SECTION_DEVELOP));
		Assert.Equal("B", staff.seed_param.combat_rank);
		Assert.Equal("E", staff.seed_param.develop_rank);
	}

	[Fact]
	public void CheckedStaffRaiseTheSectionLevelTheyAreAssignedTo()
	{
		// One member of 247 combat points (no spread) in combat, one of 301 checked in the waiting room.
		Download(
			(Header(2, StaffSectionRank.STAFF_SECTION_RANK_D), Seed(0, 0), Section.SECTION_COMBAT, false),
			(Header(2, StaffSectionRank.STAFF_SECTION_RANK_D), Seed(31, 0), Section.SECTION_WAIT, true));
		SectionData combat = SectionData.New(Section.SECTION_COMBAT);

		// The section list's preview (SectionLvLine: 200 points is Lv.2, 500 is Lv.3).
		uint without = combat.total_point_without_check_box;
		uint with = combat.total_point_with_check_box;
		Assert.Equal(2, combat.lv);
		Assert.Equal(2, SectionData.CalcSectionLv(without));
		Assert.Equal(3, SectionData.CalcSectionLv(without + with));

		combat.open_flag = true;
		Assert.Equal(1u, StaffData.AssignSection(Section.SECTION_COMBAT));
		Assert.Equal(2, combat.count);
		Assert.Equal(3, combat.lv);
		Assert.Equal(0, StaffData.GetCountByCheckBoxStaff());
	}

	[Fact]
	public void SaleIsRefusedPastTheCountAndItsGmpIsCapped()
	{
		ResourcesData parasite = ResourcesData.Get((byte)36);   // ResourceParam: 20000 GMP each
		parasite.usable_count = 60000;

		Assert.False(parasite.CanSale(60001));
		parasite.Sale(60001);
		Assert.Equal(60000, parasite.usable_count);
		Assert.Equal(0, MotherBaseManager.GetGmp());

		Assert.True(parasite.CanSale(10));
		parasite.Sale(10);
		Assert.Equal(59990, parasite.usable_count);
		Assert.Equal(200000, MotherBaseManager.GetGmp());

		parasite.Sale(50000);   // another 1000000000 GMP, past the cap
		Assert.Equal(9990, parasite.usable_count);
		Assert.Equal(999999990, MotherBaseManager.GetGmp());
	}

	[Fact]
	public void SecurityCostFollowsTheCountsSet()
	{
		// A platform as the server's FOB data brings it, then edited as the security screens do.
		var platform = new ClusterSecurityParam(BaseId.BASE_ID_MOTHER, ClusterId.CLUSTER_ID_COMMAND, PlatformId.PLATFORM_ID_SPECIAL,
			new Dictionary<string, object> { { "soldier", 4L }, { "ir_sensor", 0L }, { "antitheft", 0L }, { "camera", 2L },
				{ "decoy", 0L }, { "mine", 0L }, { "uav", 0L }, { "caution_area", 0L } });
		platform.soldier_equip_grade = 2;
		Func<int> cost = () => BaseFobController.CalcSecurityCost(platform.soldier_equip_grade, platform.is_no_kill_mode,
			new MbSecurityParam { soldier_ = platform.soldier, ir_sensor_ = platform.ir_sensor, antitheft_ = platform.antitheft,
				camera_ = platform.camera, decoy_ = platform.decoy, mine_ = platform.mine, uav_ = platform.uav });

		// FobSecurityCostParam: 100 GMP a soldier or device, plus 40 a soldier at equip grade 2
		Assert.Equal(4 * 140 + 2 * 100, cost());
		platform.soldier = 6;
		Assert.Equal(6 * 140 + 2 * 100, cost());
		platform.camera = 0;
		Assert.Equal(6 * 140, cost());
	}

	[Fact]
	public void StaffListSortsByTheChosenKeyBothWays()
	{
		// Combat points rise 1 < 0 < 2 by index while develop points rise 0 < 1 < 2.
		Download(
			(Header(1, StaffSectionRank.STAFF_SECTION_RANK_D), Seed(10, 0), Section.SECTION_COMBAT, false),
			(Header(1, StaffSectionRank.STAFF_SECTION_RANK_D), Seed(0, 10), Section.SECTION_COMBAT, false),
			(Header(1, StaffSectionRank.STAFF_SECTION_RANK_D), Seed(31, 31), Section.SECTION_COMBAT, false));
		var target = StaffSortTarget.STAFF_SORT_TARGET_COMBAT;
		StaffController.SetStaffSortKey(target, StaffSortKey.STAFF_SORT_KEY_COMBAT);

		// As the staff list orders a section's members.
		Func<int[]> sorted = () => {
			StaffIndex[] indexes = StaffData.GetListByOnlySection(Section.SECTION_COMBAT).ConvertAll(d => d.staff_index).ToArray();
			StaffController.SortStaffList(indexes, StaffController.GetStaffSortKey(target), target, StaffController.GetStaffSortDir(target));
			return indexes.Select(i => (int)(ushort)i).ToArray();
		};

		StaffController.SetStaffSortDir(target, StaffSortDir.STAFF_SORT_DIR_ASCEND);
		Assert.Equal(new[] { 1, 0, 2 }, sorted());
		StaffController.SetStaffSortDir(target, StaffSortDir.STAFF_SORT_DIR_DESCEND);
		Assert.Equal(new[] { 2, 0, 1 }, sorted());
	}
}
