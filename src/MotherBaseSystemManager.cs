/*
 * Loads a set of JSON parameter tables from serialized text assets and registers every row with
 * the static MotherBaseManager. On start, MotherBaseManager.Initialize runs first and the
 * registration pass runs after it, so Initialize precedes every Register call. On exit the manager
 * is disposed, and each update forwards to its Update. Every table goes through JsonDataListParse,
 * which deserializes a top-level JSON array and hands each object to a per-table lambda. That
 * lambda converts the row's numeric fields and makes one Register call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TPP.MB;
using TPP.MB.Regist;

public class MotherBaseSystemManager : BaseManager
{
	/// <summary>
	/// Each TextAsset holds a JSON array of row objects. An asset left unassigned in the inspector
	/// is skipped, so its table is never registered.
	/// </summary>
	[SerializeField]
	TextAsset StaffTypePeaks;
	[SerializeField]
	TextAsset RandomRange;
	[SerializeField]
	TextAsset StaffBaseRankRange;
	[SerializeField]
	TextAsset SectionLvLine;
	[SerializeField]
	TextAsset UniqueStaffParam;
	[SerializeField]
	TextAsset MedalParam;
	[SerializeField]
	TextAsset LanguageParam;
	[SerializeField]
	TextAsset MoraleParam;
	[SerializeField]
	TextAsset StaffRace;
	[SerializeField]
	TextAsset ContainerParam;
	[SerializeField]
	TextAsset ResourceParam;
	[SerializeField]
	TextAsset AutoResourceParam;
	[SerializeField]
	TextAsset CommandClusterBuildParam;
	[SerializeField]
	TextAsset FobSecurityCostParam;
    [SerializeField]
    private TextAsset BaseDevSectionFuncPlatformExtentionParam;
	[SerializeField]
	TextAsset MissionGettableDesign;
	[SerializeField]
	TextAsset SectionFuncRankLines;

	/// <summary>
	/// Runs the tables in a fixed order, one JsonDataListParse pass each. A missing key, a wrong
	/// value type or an out-of-range number throws from inside a lambda and stops every later
	/// table. The only failures caught are inside the three morale array loops.
	/// </summary>
	void RegistStaffParam()
	{
		JsonDataListParse(StaffTypePeaks, (data)=> {
			// MiniJSON yields integers as long. The long is turned to text and parsed, so a value
			// outside 0 to 255 throws OverflowException instead of wrapping. For example, 300
			// throws here, while a direct byte cast would give 44.
			byte key = byte.Parse(((long)data["staffTypeId"]).ToString());
			StaffTypePeaks val;
			// Rates are stored as percentages in the table and become fractions here, using float
			// division: 150 becomes 1.5f and 25 becomes 0.25f.
			val.m_combatRate = (long)data["combatRate"] / 100f;
			val.m_developRate = (long)data["developRate"] / 100f;
			val.m_baseDevRate = (long)data["baseDevRate"] / 100f;
			val.m_supportRate = (long)data["supportRate"] / 100f;
			val.m_spyRate = (long)data["spyRate"] / 100f;
			val.m_medicalRate = (long)data["medicalRate"] / 100f;

			MotherBaseManager.RegisterStaffTypePeaks((StaffType)key, val);
		} );

		JsonDataListParse(RandomRange, (data) =>{
			byte key = byte.Parse(((long)data["randomRangeId"]).ToString());
			RandomRange val;
			val.m_minRate = (long)data["minRate"] / 100f;
			// The table's maxRate column fills m_offsetRate, scaled by 100 in the same way as
			// minRate.
			val.m_offsetRate = (long)data["maxRate"] / 100f;

			MotherBaseManager.RegisterRandomRange((StaffRandomRangeId)key, val);
		} );

		// Rows carry no id field. Each one goes to the register call in file order, with
		// totalSectionLv stored inside the value.
		JsonDataListParse(StaffBaseRankRange, (data) => {
			BaseRankRange val;
			val.m_totalSectionLv = ushort.Parse(((long)data["totalSectionLv"]).ToString());
			val.m_gRate = byte.Parse(((long)data["g"]).ToString());
			val.m_fRate = byte.Parse(((long)data["f"]).ToString());
			val.m_eRate = byte.Parse(((long)data["e"]).ToString());
			val.m_dRate = byte.Parse(((long)data["d"]).ToString());
			val.m_cRate = byte.Parse(((long)data["c"]).ToString());
			val.m_bRate = byte.Parse(((long)data["b"]).ToString());
			val.m_aRate = byte.Parse(((long)data["a"]).ToString());
			val.m_sRate = byte.Parse(((long)data["s"]).ToString());
			val.m_spRate = byte.Parse(((long)data["sp"]).ToString());
			val.m_sppRate = byte.Parse(((long)data["spp"]).ToString());

			MotherBaseManager.RegisterStaffBaseRankRange(val);
		} );


		JsonDataListParse(SectionLvLine, (data) => {
			long key = (long)data["lv"]; // Lv
			long val = (long)data["lineSectionPoint"]; // 部門値

			// Both values are cast directly rather than parsed, so out-of-range numbers wrap
			// instead of throwing: lv 256 becomes 0.
			MotherBaseManager.RegisterSectionLvLine((byte)key, (uint)val);
		} );

		JsonDataListParse(UniqueStaffParam, (data) => {
			byte key = byte.Parse(((long)data["uniqueTypeId"]).ToString());
			UniqueStaffParam val = new UniqueStaffParam();
			// Through the non-generic IDictionary indexer, a missing key yields null. That null
			// passes this string cast silently, but it throws at any of the (long) unboxings.
			val.name = (string)data["nameLangMessageId"];
			val.face = (long)data["faceId"];
			val.m_missionId = ushort.Parse(((long)data["missionId"]).ToString()); // ミッションID
			val.m_skillId = ushort.Parse(((long)data["skill"]).ToString()); // スキルID

			val.m_combatSectionPoint = ushort.Parse(((long)data["combatSectionPoint"]).ToString());
			val.m_developSectionPoint = ushort.Parse(((long)data["developSectionPoint"]).ToString());
			val.m_baseDevSectionPoint = ushort.Parse(((long)data["baseDevSectionPoint"]).ToString());
			val.m_supportSectionPoint = ushort.Parse(((long)data["supportSectionPoint"]).ToString());
			val.m_spySectionPoint = ushort.Parse(((long)data["spySectionPoint"]).ToString());
			val.m_medicalSectionPoint = ushort.Parse(((long)data["medicalSectionPoint"]).ToString());

			val.m_moraleEnmity = byte.Parse(((long)data["moraleEnmity"]).ToString()); // 敵対値
			val.m_condition = byte.Parse(((long)data["condition"]).ToString());
			val.m_badConditionWeight = byte.Parse(((long)data["badConditionWeight"]).ToString()); 
			// JSON booleans become byte flags, 1 for true and 0 for false. The five language
			// fields below use the same mapping.
			val.m_isEnmity = (bool)data["isEnmity"] ? (byte)1 : (byte)0; 

			val.m_langProficEnglish = (bool)data["langProficEnglish"] ? (byte)1 : (byte)0;
			val.m_langProficRussian = (bool)data["langProficRussian"] ? (byte)1 : (byte)0;
			val.m_langProficPashto = (bool)data["langProficPashto"] ? (byte)1 : (byte)0;
			val.m_langProficKikongo = (bool)data["langProficKikongo"] ? (byte)1 : (byte)0;
			val.m_langProficAfrikaans = (bool)data["langProficAfrikaans"] ? (byte)1 : (byte)0;

			MotherBaseManager.RegisterUniqueStaffParam(new StaffUniqueTypeId(key), val);
		});

		JsonDataListParse(MedalParam, (data) => {
			// The line point itself is the key, and each row maps it to a power-up point. Both
			// values must fit their types or the parse throws.
			byte key = byte.Parse(((long)data["meritMedalLinePoint"]).ToString());
			ushort val = ushort.Parse(((long)data["powerUpPoint"]).ToString());

			MotherBaseManager.RegisterMedalParam(key, val);
		} );
		
		JsonDataListParse(LanguageParam, (data) => {
			LanguageParam val;
			val = new LanguageParam();
			// The array length comes from sizeofSpreadRates, not from the JSON. Keys are read
			// one-based, so a size of 3 reads count1, count2 and count3, and any absent key
			// throws.
			byte[] arr = new byte[val.sizeofSpreadRates];

			//自然増加率.
			IDictionary spreadData = (IDictionary)data["spreadRates"];
			for(int i=0; i<arr.Length; i++) {
			    arr[i] = byte.Parse(((long)spreadData["count" + (i + 1)]).ToString());
			}
			val.spreadRates = arr;

			val.m_spreadTimeMinute = byte.Parse(((long)data["spreadTimeMinute"]).ToString()); // 増加間隔
			val.m_kikongoBoostWhiteLang1Rate = byte.Parse(((long)data["kikongoBoostWhiteLang1Rate"]).ToString()); // 「キコング語」言語認識率増加倍数。白人１
			val.m_kikongoBoostWhiteLang2Rate = byte.Parse(((long)data["kikongoBoostWhiteLang2Rate"]).ToString()); // 「キコング語」言語認識率増加倍数。白人２
			val.m_kikongoBoostWhiteLang3Rate = byte.Parse(((long)data["kikongoBoostWhiteLang3Rate"]).ToString()); // 「キコング語」言語認識率増加倍数。白人３
			val.m_kikongoBoostBlackLang1Rate = byte.Parse(((long)data["kikongoBoostBlackLang1Rate"]).ToString()); // 「キコング語」言語認識率増加倍数。黒人１
			val.m_kikongoBoostBlackLang2Rate = byte.Parse(((long)data["kikongoBoostBlackLang2Rate"]).ToString()); // 「キコング語」言語認識率増加倍数。黒人２
			val.m_kikongoBoostBlackLang3Rate = byte.Parse(((long)data["kikongoBoostBlackLang3Rate"]).ToString()); // 「キコング語」言語認識率増加倍数。黒人３
			val.m_kikongoBoostSpreadCount = byte.Parse(((long)data["kikongoBoostSpreadCount"]).ToString()); // 「キコング語」判定回数増加倍率

			MotherBaseManager.RegisterLanguageParam(val);
		} );

		JsonDataListParse(MoraleParam, (data) => {
			MoraleParam val;
			val = new MoraleParam();
			
			// All three arrays take their lengths from the MoraleParam instance. Their keys are
			// zero-based (add0, morale0), unlike the one-based keys of the language table.
			int[] heroicpt = new int[val.sizeofHeroicPointsForInitMorale];
			byte[] defection = new byte[val.sizeofDefectionRates];
			byte[] pwpt = new byte[val.sizeofPowerUpPoints];

			IDictionary heroicData = (IDictionary)data["heroicPointsForInitMorale"];
			for(int i=0; i<heroicpt.Length; i++) {
			    int r = 0;
			    // Any failure here stores 0 instead of aborting, whether a missing key, a value
			    // out of int range, or even a missing heroicPointsForInitMorale object (indexing
			    // the null throws inside the try). A shorter JSON list therefore leaves the
			    // trailing entries at zero.
			    try { r = int.Parse(((long)heroicData["add"+i]).ToString()); } catch { r = 0;}

			    heroicpt[i] = r;
			}

			//デフェクション率.
			IDictionary defectionData = (IDictionary)data["defectionRates"];
			for(int i = 0; i < defection.Length; i ++) {
			    byte r = 0;
			    // The same zero-on-failure rule applies to defection rates, so a value over 255
			    // becomes 0 rather than stopping the load.
			    try { r = byte.Parse(((long)defectionData["morale"+i]).ToString()); } catch { r = 0;}

			    defection[i] = r;
			}

			IDictionary paData = (IDictionary)data["powerUpPoints"];
			for(int i = 0; i < pwpt.Length; i ++) {
			    byte r = 0;
			    try { r = byte.Parse(((long)paData["morale"+i]).ToString()); } catch { r = 0;}

			    pwpt[i] = r;
			}

			val.heroicPointsForInitMorale = heroicpt;
			val.defectionRates = defection;
			val.powerUpPoints = pwpt;

			// 兵士の疲労度回復値増加周期（分単位）.
			val.m_moraleTimeMinute = byte.Parse(((long)data["moraleTimeMinute"]).ToString());
			// 兵士のデフェクション回数.
			val.m_defectionCountLimit = byte.Parse(((long)data["defectionCountLimit"]).ToString());
			// デフェクション発動人数.
			val.m_defectionLineStaffCount = byte.Parse(((long)data["defectionLineStaffCount"]).ToString());
			// 兵士が移動を開始する基準値（移動判定におけるベース値）.
			val.m_baseMoveRate = byte.Parse(((long)data["baseMoveRate"]).ToString());
			// 疲労度回復値が赤いマーカーが付与されている場合の移動位置増加倍率.
			val.m_redMoveRate = byte.Parse(((long)data["redMoveRate"]).ToString());
			// sbyte accepts -128 to 127, so this is the one morale scalar that may be negative.
			val.m_redMoveValue = sbyte.Parse(((long)data["redMoveValue"]).ToString());

			MotherBaseManager.RegisterMoraleParam(val);
		} );

		JsonDataListParse(StaffRace, (data) => {
			uint key = uint.Parse(((long)data["Id"]).ToString());
			byte val = byte.Parse(((long)data["Race"]).ToString());

			MotherBaseManager.RegisterStaffRace(key, val);
		} );

		JsonDataListParse(ContainerParam, (data) => {
			ContainerParam val;
			val = new ContainerParam();

			// 利用可能なALLコンテナの割合
			val.m_usableResourceContainerRate = byte.Parse(((long)data["usableResourceContainerRate"]).ToString());
			// 危険コンテナの割合
			val.m_redContainerCountRate = byte.Parse(((long)data["redContainerCountRate"]).ToString());
			// 要確認コンテナの割合
			val.m_yellowContainerCountRate = byte.Parse(((long)data["yellowContainerCountRate"]).ToString());

			// resources must deserialize as Dictionary<string, object>. It is an object keyed "0",
			// "1" and so on, each holding another object keyed the same way. Together they form a
			// grid of sizeofResourceCounts01 rows by sizeofResourceCounts02 columns.
			Dictionary<string, object> dict = (Dictionary<string, object>)data["resources"];

			for (int i = 0; i < val.sizeofResourceCounts01; i++) {
				Dictionary<string, object> dict2 = (Dictionary<string, object>)dict[i.ToString()];
				int[] arr = new int[val.sizeofResourceCounts02];

				for (int j = 0; j < arr.Length; j++) {
					arr[j] = int.Parse(((long)dict2[j.ToString()]).ToString());
				}

				// Rows are handed over one index at a time. For i = 1, the values come from
				// resources["1"]["0"] up to the last column key.
				val.SetResourceCounts(i, arr);
			}

			MotherBaseManager.RegisterContainerParam(val);
		} );

		JsonDataListParse(ResourceParam, (data) => {
			ResourceParam val;
			val = new ResourceParam();

			// Only baseSalePrice is taken from each row, and the resource id becomes the
			// registration key.
			val.m_baseSalePrice = int.Parse(((long)data["baseSalePrice"]).ToString());

			byte key = byte.Parse(((long)data["resource"]).ToString());
			MotherBaseManager.RegisterResourceParam(key, val);
		} );

		JsonDataListParse(AutoResourceParam, (data) => {
			AutoResourceParam val;
			val = new AutoResourceParam();

			byte key = byte.Parse(((long)data["oceanAreaId"]).ToString());
			// No parse here: the long is narrowed to byte with wrapping and no range check, then
			// reinterpreted as SectionFuncRank.
			SectionFuncRank val2 = (SectionFuncRank)(byte)(long)data["sectionFuncRank"];

			// 一度の納品で納体されるコンテナの総数
			val.m_resourceCount = int.Parse(((long)data["count"]).ToString());
			// 一般金属の割合
			val.m_commonMetalRate = byte.Parse(((long)data["commonMetalRate"]).ToString());
			val.m_minorMetalRate = byte.Parse(((long)data["minorMetalRate"]).ToString());
			// 希少金属の割合
			val.m_preciousMetalRate = byte.Parse(((long)data["preciousMetalRate"]).ToString());
			// 燃料類の割合
			val.m_fuelResourceRate = byte.Parse(((long)data["fuelResourceRate"]).ToString());
			// 生物類の割合
			val.m_bioticResourceRate = byte.Parse(((long)data["bioticResourceRate"]).ToString());

			// Rows are keyed by the pair of ocean area id and section function rank.
			MotherBaseManager.RegisterAutoResourceParam(key, val2, val);
		} );

		JsonDataListParse(CommandClusterBuildParam, (data) => {
			CommandClusterBuildParam val;
			val = new CommandClusterBuildParam();

			byte key = byte.Parse(((long)data["base"]).ToString());
			byte key2 = byte.Parse(((long)data["grade"]).ToString());

			val.m_addCombatLimit = byte.Parse(((long)data["addCombatLimit"]).ToString()); // 戦闘部門追加値
			val.m_addDevelopLimit = byte.Parse(((long)data["addDevelopLimit"]).ToString()); // 開発部門追加値
			val.m_addBaseDevLimit = byte.Parse(((long)data["addBaseDevLimit"]).ToString()); // 基地開発部門追加値
			val.m_addSupportLimit = byte.Parse(((long)data["addSupportLimit"]).ToString()); // 支援部門追加値
			val.m_addSpyLimit = byte.Parse(((long)data["addSpyLimit"]).ToString()); // 諜報部門追加値
			val.m_addMedicalLimit = byte.Parse(((long)data["addMedicalLimit"]).ToString()); // 医療部門追加値
			val.m_addSecurityLimit = byte.Parse(((long)data["addSecurityLimit"]).ToString()); // 警備システム追加値

			val.m_gmp = int.Parse(((long)data["gmp"]).ToString()); // 必要GMP.
			val.m_resourceACount = int.Parse(((long)data["resourceACount"]).ToString()); //AとBの数.
			val.m_resourceBCount = int.Parse(((long)data["resourceBCount"]).ToString());

			val.m_timeMinute = ushort.Parse(((long)data["timeMinute"]).ToString());

			// A negative resource id marks the slot as unused. Its enabled flag becomes 0 and its
			// id is stored as 0 without parsing, since byte.Parse would throw on "-1". For
			// example, resourceA = -1 gives enabled 0 and id 0, while resourceA = 5 gives enabled
			// 1 and id 5.
			long a_id = (long)data["resourceA"];
			long b_id = (long)data["resourceB"];
			val.m_enabled_resourceAId = a_id < 0 ? (byte)(0x00) : (byte)(0x01); //IDマイナス値なし = false.
			val.m_enabled_resourceBId = b_id < 0 ? (byte)(0x00) : (byte)(0x01);

			val.m_resourceAId = (val.m_enabled_resourceAId == 1 ? byte.Parse(a_id.ToString()) : (byte)0); // 消費資源A
			val.m_resourceBId = (val.m_enabled_resourceBId == 1 ? byte.Parse(b_id.ToString()) : (byte)0); // 消費資源B

			// Registered under the base id and grade pair.
			MotherBaseManager.RegisterCommandClusterBuildParam((BaseId)key, key2, val);
		} );

		JsonDataListParse(FobSecurityCostParam, (data) => {
			FobSecurityCostParam val;
			val = new FobSecurityCostParam();

			int[] ki = new int[val.sizeofEquipGradeGmp];

			IDictionary ikeyval = (IDictionary)data["equipGrade"];
			for (int i = 0; i < ki.Length; i++) {
				// Values are unboxed and cast straight to int with no parse. equipGrade must
				// therefore hold keys "0" up to size minus 1 with integer values. A decimal value
				// deserializes as double and fails the (long) unboxing.
				ki[i] = (int)(long)ikeyval[i.ToString()];
			}

			val.m_soldierBasicGmp = (int)(long)data["soldierBasicGmp"];
			val.m_equipGradeGmp = ki;

			MotherBaseManager.RegisterFobSecurityCostParam(val);
		} );
        
        JsonDataListParse(BaseDevSectionFuncPlatformExtentionParam, (data) =>
        {
            // Rows carry no id. Unlike the staff rank table, only the f to s rates are read.
            BaseDevSectionFuncPlatformExtentionParam val = new BaseDevSectionFuncPlatformExtentionParam();
            val.m_fRate = byte.Parse(((long)data["f"]).ToString());
            val.m_eRate = byte.Parse(((long)data["e"]).ToString());
            val.m_dRate = byte.Parse(((long)data["d"]).ToString());
            val.m_cRate = byte.Parse(((long)data["c"]).ToString());
            val.m_bRate = byte.Parse(((long)data["b"]).ToString());
            val.m_aRate = byte.Parse(((long)data["a"]).ToString());
            val.m_sRate = byte.Parse(((long)data["s"]).ToString());

            MotherBaseManager.RegisterBaseDevSectionFuncPlatformExtentionParam(val);
        });

        JsonDataListParse(MissionGettableDesign, (data) => {
			ushort key = ushort.Parse(((long)data["missionId"]).ToString()); // ミッションID
			ushort val = ushort.Parse(((long)data["dataBaseId"]).ToString()); // DB ID

			MotherBaseManager.RegisterMissionGettableDesign(key, val);
		} );

		JsonDataListParse(SectionFuncRankLines, (data) => {
			SectionFuncRankLines val;
			val = new SectionFuncRankLines();

			byte key = byte.Parse(((long)data["sectionFuncId"]).ToString());

			// Each rank level is optional, and a row without, say, sLv stores 0 for it. The
			// Contains check avoids the null unboxing that would otherwise throw.
			val.m_fLv = data.Contains("fLv") ? byte.Parse(((long)data["fLv"]).ToString()) : (byte)0;
			val.m_eLv = data.Contains("eLv") ? byte.Parse(((long)data["eLv"]).ToString()) : (byte)0;
			val.m_dLv = data.Contains("dLv") ? byte.Parse(((long)data["dLv"]).ToString()) : (byte)0;
			val.m_cLv = data.Contains("cLv") ? byte.Parse(((long)data["cLv"]).ToString()) : (byte)0;
			val.m_bLv = data.Contains("bLv") ? byte.Parse(((long)data["bLv"]).ToString()) : (byte)0;
			val.m_aLv = data.Contains("aLv") ? byte.Parse(((long)data["aLv"]).ToString()) : (byte)0;
			val.m_sLv = data.Contains("sLv") ? byte.Parse(((long)data["sLv"]).ToString()) : (byte)0;
			
			MotherBaseManager.RegisterSectionFuncRankLines(key, val);
		} );
	}

	/// <summary>
	/// 指定されたテキストをもとにコールバックを発行します.
	/// </summary>
	void JsonDataListParse(TextAsset text, System.Action<IDictionary> callback)
	{
		if (text == null)
			return;

		IList jsonlist = null;
		IDictionary keyval = null;

		// The text must be a top-level JSON array whose elements are objects. Each element is cast
		// to IDictionary and passed to the callback in file order.
		jsonlist = MiniJSON.Json.Deserialize(text.text) as IList;

		for (int i = 0; i < jsonlist.Count; i++) {
			keyval = (IDictionary)jsonlist[i];
			callback(keyval);
		}

		// Once every row has been handled, only the top-level list is emptied; the row
		// dictionaries themselves are left as they are.
		jsonlist.Clear();
		jsonlist = null;
		keyval = null;
	}

	public override void OnStart ()
	{
		MotherBaseManager.Initialize();
		RegistStaffParam();
	}

	public override void OnExit ()
	{
		MotherBaseManager.Dispose();
	}

	public override void OnUpdate ()
	{
		MotherBaseManager.Update();
	}
}
