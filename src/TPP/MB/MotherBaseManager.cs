/*
 * Gives managed code static access to a native library that holds the base-management state: its
 * lifecycle (begin, end, update, active flag, setup after restoring from SVars), three signed
 * point counters (GMP, heroic points, ogre points), a per-mission skill query, and Register calls
 * that pass parameter tables to the native side. Every public method first checks the inherited
 * usable flag. When usable is false, commands do nothing and queries return 0 or false. The class
 * has no fields of its own, so all state lives in the native library between calls. Arguments
 * mostly pass straight through, with enum ids narrowed to byte where the native signature takes a
 * byte.
 */
using System.Runtime.InteropServices;
using TPP.MB.Regist;

namespace TPP.MB
{
	public class MotherBaseManager : MBMCommon
	{
		/// <summary>
		/// Each extern is bound by exact entry-point name to the native library. Its parameter
		/// types and order must match the native export, or the call corrupts arguments or fails to
		/// resolve when first invoked.
		/// </summary>
		[DllImport("mgsvtppnative", EntryPoint="NtvBeginMotherBase")]
		private static extern void NtvBeginMotherBase();

		[DllImport("mgsvtppnative", EntryPoint="NtvEndMotherBase")]
		private static extern void NtvEndMotherBase();

		[DllImport("mgsvtppnative", EntryPoint="NtvUpdateMotherBase")]
		private static extern void NtvUpdateMotherBase(float delta_time);

		[DllImport("mgsvtppnative", EntryPoint="NtvSetActive")]
		private static extern void NtvSetActive(bool active);

		[DllImport("mgsvtppnative", EntryPoint="NtvIsActive")]
		private static extern bool NtvIsActive();

		[DllImport("mgsvtppnative", EntryPoint="NtvSetupAfterRestoreFromSVars")]
		private static extern void NtvSetupAfterRestoreFromSVars();

		/// <summary>
		/// The caller supplies the buffer. SizeParamIndex = 1 tells the marshaller that
		/// skillIdListSize gives its length, and Out copies the native writes back into the managed
		/// byte array after the call. The return value is how many entries were written.
		/// </summary>
		[DllImport("mgsvtppnative", EntryPoint="NtvGetSkillListInMission")]
		private static extern uint NtvGetSkillListInMission([MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1), Out] byte[] outSkillIdList, uint skillIdListSize, ushort missionId);

		[DllImport("mgsvtppnative", EntryPoint="NtvGetGmp")]
		private static extern int NtvGetGmp();

		[DllImport("mgsvtppnative", EntryPoint="NtvClearTppGmp")]
		private static extern void NtvClearTppGmp();

		[DllImport("mgsvtppnative", EntryPoint="NtvAddTppGmp")]
		private static extern void NtvAddTppGmp(uint amount);

		[DllImport("mgsvtppnative", EntryPoint="NtvSubTppGmp")]
		private static extern void NtvSubTppGmp(uint amount);

		[DllImport("mgsvtppnative", EntryPoint="NtvGetHeroicPoint")]
		private static extern int NtvGetHeroicPoint();

		[DllImport("mgsvtppnative", EntryPoint="NtvClearTppHeroicPoint")]
		private static extern void NtvClearTppHeroicPoint();

		[DllImport("mgsvtppnative", EntryPoint="NtvAddTppHeroicPoint")]
		private static extern void NtvAddTppHeroicPoint(uint amount);

		[DllImport("mgsvtppnative", EntryPoint="NtvSubTppHeroicPoint")]
		private static extern void NtvSubTppHeroicPoint(uint amount);

		[DllImport("mgsvtppnative", EntryPoint="NtvSetTppHeroicPoint")]
		private static extern void NtvSetTppHeroicPoint(uint amount);

		[DllImport("mgsvtppnative", EntryPoint="NtvGetOgrePoint")]
		private static extern int NtvGetOgrePoint();

		[DllImport("mgsvtppnative", EntryPoint="NtvClearTppOgrePoint")]
		private static extern void NtvClearTppOgrePoint();

		[DllImport("mgsvtppnative", EntryPoint="NtvAddTppOgrePoint")]
		private static extern void NtvAddTppOgrePoint(uint amount);

		[DllImport("mgsvtppnative", EntryPoint="NtvSubTppOgrePoint")]
		private static extern void NtvSubTppOgrePoint(uint amount);

		[DllImport("mgsvtppnative", EntryPoint="NtvSetTppOgrePoint")]
		private static extern void NtvSetTppOgrePoint(uint amount);

		/// <summary>
		/// The Register externs take their parameter structs by value, so the managed layout of
		/// each Regist type must match the native struct layout field for field.
		/// </summary>
		[DllImport("mgsvtppnative", EntryPoint="NtvRegisterStaffTypePeaks")]
		private static extern void NtvRegisterStaffTypePeaks(StaffType type, Regist.StaffTypePeaks ntv_peaks);

		[DllImport("mgsvtppnative", EntryPoint="NtvRegisterRandomRange")]
		private static extern void NtvRegisterRandomRange(StaffRandomRangeId id, Regist.RandomRange randomRange);

		[DllImport("mgsvtppnative", EntryPoint="NtvRegisterStaffBaseRankRange")]
		private static extern void NtvRegisterStaffBaseRankRange(Regist.BaseRankRange baseRankRange);

		[DllImport("mgsvtppnative", EntryPoint="NtvRegisterUniqueStaffParam")]
		private static extern void NtvRegisterUniqueStaffParam(byte id, Regist.UniqueStaffParam uniqueParam);

		[DllImport("mgsvtppnative", EntryPoint="NtvRegisterLanguageParam")]
		private static extern void NtvRegisterLanguageParam(Regist.LanguageParam param);

		[DllImport("mgsvtppnative", EntryPoint="NtvRegisterMoraleParam")]
		private static extern void NtvRegisterMoraleParam(Regist.MoraleParam param);

		[DllImport("mgsvtppnative", EntryPoint="NtvRegisterSectionLvLine")]
		private static extern void NtvRegisterSectionLvLine(byte lv, uint linePoint);

		[DllImport("mgsvtppnative", EntryPoint="NtvRegisterMedalParam")]
		private static extern void NtvRegisterMedalParam(byte meritMedalLinePoint, ushort powerUpPoint);

		[DllImport("mgsvtppnative", EntryPoint="NtvRegisterStaffRace")]
		private static extern void NtvRegisterStaffRace(uint faceId, byte race);

		[DllImport("mgsvtppnative", EntryPoint="NtvRegisterContainerParam")]
		private static extern void NtvRegisterContainerParam(Regist.ContainerParam param);

		[DllImport("mgsvtppnative", EntryPoint="NtvRegisterResourceParam")]
		private static extern void NtvRegisterResourceParam(byte resourceId, Regist.ResourceParam param);

		[DllImport("mgsvtppnative", EntryPoint="NtvRegisterAutoResourceParam")]
		private static extern void NtvRegisterAutoResourceParam(byte oceanAreaId, SectionFuncRank sectionFuncRank, Regist.AutoResourceParam param);

		[DllImport("mgsvtppnative", EntryPoint="NtvRegisterStageGimmickParam")]
		private static extern void NtvRegisterStageGimmickParam(Regist.StageGimmickParam param);

		[DllImport("mgsvtppnative", EntryPoint="NtvRegisterBaseExtractingTimeMinute")]
		private static extern void NtvRegisterBaseExtractingTimeMinute(byte timeMinute);

		[DllImport("mgsvtppnative", EntryPoint="NtvRegisterContainerProcessingParam")]
		private static extern void NtvRegisterContainerProcessingParam(SectionFuncRank sectionFuncRank, Regist.ContainerProcessingParam param);

		[DllImport("mgsvtppnative", EntryPoint="NtvRegisterCommandClusterBuildParam")]
		private static extern void NtvRegisterCommandClusterBuildParam(BaseId baseId, byte grade, Regist.CommandClusterBuildParam param);

		[DllImport("mgsvtppnative", EntryPoint="NtvRegisterFobSecurityCostParam")]
		private static extern void NtvRegisterFobSecurityCostParam(Regist.FobSecurityCostParam param);

		[DllImport("mgsvtppnative", EntryPoint="NtvRegisterBaseDevSectionFuncPlatformExtentionParam")]
		private static extern void NtvRegisterBaseDevSectionFuncPlatformExtentionParam(Regist.BaseDevSectionFuncPlatformExtentionParam param);

		[DllImport("mgsvtppnative", EntryPoint="NtvRegisterMissionGettableDesign")]
		private static extern void NtvRegisterMissionGettableDesign(ushort missionId, ushort dataBaseId);

		[DllImport("mgsvtppnative", EntryPoint="NtvRegisterSectionFuncRankLines")]
		private static extern void NtvRegisterSectionFuncRankLines(byte sectionFuncId, Regist.SectionFuncRankLines param);

		/// <summary>
		/// Opens the native base session. Dispose closes it with NtvEndMotherBase.
		/// </summary>
		public static void Initialize()
		{
			if (usable)
			{
				NtvBeginMotherBase();
			}
		}

		/// <summary>
		/// Ends the session opened by Initialize. Neither method tracks whether the other was
		/// called, so pairing them is left to the caller.
		/// </summary>
		public static void Dispose()
		{
			if (usable)
			{
				NtvEndMotherBase();
			}
		}

		public static void Update()
		{
			if (usable)
			{
				// Advances the native state by UnityEngine.Time.deltaTime, the seconds Unity
				// reports since the previous frame. For example, at 60 frames per second this
				// passes about 0.0167.
				NtvUpdateMotherBase(UnityEngine.Time.deltaTime);
			}
		}

		public static void SetActive(bool active)
		{
			if (usable)
			{
				NtvSetActive(active);
			}
		}

		/// <summary>
		/// Returns false both when the native side is inactive and when usable is false, so a
		/// caller cannot tell those two cases apart.
		/// </summary>
		public static bool IsActive()
		{
			return usable ? NtvIsActive() : false;
		}

		/// <summary>
		/// Only forwards the request. The native side does the work of rebuilding its state from
		/// the restored save variables.
		/// </summary>
		public static void SetupAfterRestoreFromSVars()
		{
			if (usable)
			{
				NtvSetupAfterRestoreFromSVars();
			}
		}

		/// <summary>
		/// Fills outSkillIdList in place with the mission's skills and returns how many were
		/// written. Slots past that count keep their earlier values. When usable is false, the list
		/// is untouched and 0 is returned.
		/// </summary>
		public static int GetSkillListInMission(StaffSkillId[] outSkillIdList, ushort missionId)
		{
			if (usable)
			{
				// The caller's array length sets the buffer size. For example, a 10-element list
				// allows at most 10 ids back.
				uint size = (uint)outSkillIdList.Length;
				// The native call takes raw bytes, so the StaffSkillId values are staged in a byte
				// buffer of the same length.
				byte[] skillIds = new byte[size];
				for (int i = 0; i < size; i++)
				{
					skillIds[i] = (byte)outSkillIdList[i];
				}
				// The native side overwrites the buffer in place and returns the number of ids it
				// wrote.
				uint count = NtvGetSkillListInMission(skillIds, size, missionId);
				// Only the first count entries are rebuilt as StaffSkillId objects. With count 3
				// and a 10-slot list, entries 0 to 2 are replaced and entries 3 to 9 stay as they
				// were.
				for (int j = 0; j < count; j++)
				{
					outSkillIdList[j] = new StaffSkillId(skillIds[j]);
				}
				return (int)count;
			}
			return 0;
		}

		public static int GetGmp()
		{
			return usable ? NtvGetGmp() : 0;
		}

		public static void ClearTppGmp()
		{
			if (usable)
			{
				NtvClearTppGmp();
			}
		}

		/// <summary>
		/// Splits a signed amount into the two unsigned native calls. Positive amounts are added
		/// and anything else is subtracted by its magnitude. For example, 500 calls
		/// NtvAddTppGmp(500), -120 calls NtvSubTppGmp(120), and 0 goes to the subtract branch as
		/// NtvSubTppGmp(0).
		/// </summary>
		public static void AddTppGmp(int amount)
		{
			if (usable)
			{
				if (amount > 0)
				{
					NtvAddTppGmp((uint)amount);
				}
				else
				{
					// Negating the amount gives the positive magnitude that the unsigned subtract
					// call expects.
					NtvSubTppGmp((uint)(amount * -1));
				}
			}
		}

		public static int GetHeroicPoint()
		{
			return usable ? NtvGetHeroicPoint() : 0;
		}

		public static void ClearTppHeroicPoint()
		{
			if (usable)
			{
				NtvClearTppHeroicPoint();
			}
		}

		/// <summary>
		/// Uses the same sign split as AddTppGmp, with heroic points. For example, -40 becomes
		/// NtvSubTppHeroicPoint(40).
		/// </summary>
		public static void AddTppHeroicPoint(int amount)
		{
			if (usable)
			{
				if (amount > 0)
				{
					NtvAddTppHeroicPoint((uint)amount);
				}
				else
				{
					NtvSubTppHeroicPoint((uint)(amount * -1));
				}
			}
		}

		/// <summary>
		/// Unlike AddTppHeroicPoint, this does no sign split: the int is cast straight to uint and
		/// passed as the new value.
		/// </summary>
		public static void SetTppHeroicPoint(int amount)
		{
			if (usable)
			{
				NtvSetTppHeroicPoint((uint)amount);
			}
		}

		public static int GetOgrePoint()
		{
			return usable ? NtvGetOgrePoint() : 0;
		}

		public static void ClearTppOgrePoint()
		{
			if (usable)
			{
				NtvClearTppOgrePoint();
			}
		}

		/// <summary>
		/// Uses the same sign split as the other Add methods, here for ogre points: positive values
		/// add, and zero or negative values subtract their magnitude.
		/// </summary>
		public static void AddTppOgrePoint(int amount)
		{
			if (usable)
			{
				if (amount > 0)
				{
					NtvAddTppOgrePoint((uint)amount);
				}
				else
				{
					NtvSubTppOgrePoint((uint)(amount * -1));
				}
			}
		}

		/// <summary>
		/// Like SetTppHeroicPoint, this casts the int directly to uint, with no sign handling.
		/// </summary>
		public static void SetTppOgrePoint(int amount)
		{
			if (usable)
			{
				NtvSetTppOgrePoint((uint)amount);
			}
		}

		/// <summary>
		/// The Register methods each forward one parameter entry to the native side. They do no
		/// checking of their own, so values arrive exactly as the caller built them.
		/// </summary>
		public static void RegisterStaffTypePeaks(StaffType type, Regist.StaffTypePeaks ntv_peaks)
		{
			if (usable)
			{
				NtvRegisterStaffTypePeaks(type, ntv_peaks);
			}
		}

		public static void RegisterRandomRange(StaffRandomRangeId id, RandomRange randomRange)
		{
			if (usable)
			{
				NtvRegisterRandomRange(id, randomRange);
			}
		}

		public static void RegisterStaffBaseRankRange(BaseRankRange baseRankRange)
		{
			if (usable)
			{
				NtvRegisterStaffBaseRankRange(baseRankRange);
			}
		}

		/// <summary>
		/// The native export takes a byte id, so the StaffUniqueTypeId is narrowed before the call.
		/// </summary>
		public static void RegisterUniqueStaffParam(StaffUniqueTypeId id, UniqueStaffParam uniqueParam)
		{
			if (usable)
			{
				NtvRegisterUniqueStaffParam((byte)id, uniqueParam);
			}
		}

		public static void RegisterLanguageParam(LanguageParam param)
		{
			if (usable)
			{
				NtvRegisterLanguageParam(param);
			}
		}

		public static void RegisterMoraleParam(MoraleParam param)
		{
			if (usable)
			{
				NtvRegisterMoraleParam(param);
			}
		}

		/// <summary>
		/// Registers one level threshold per call: lv identifies the level and linePoint its point
		/// value. Filling a whole table takes one call per level.
		/// </summary>
		public static void RegisterSectionLvLine(byte lv, uint linePoint)
		{
			if (usable)
			{
				NtvRegisterSectionLvLine(lv, linePoint);
			}
		}

		/// <summary>
		/// meritMedalLinePoint is a byte and powerUpPoint a ushort, so callers must keep the values
		/// within 0 to 255 and 0 to 65535 respectively.
		/// </summary>
		public static void RegisterMedalParam(byte meritMedalLinePoint, ushort powerUpPoint)
		{
			if (usable)
			{
				NtvRegisterMedalParam(meritMedalLinePoint, powerUpPoint);
			}
		}

		public static void RegisterStaffRace(uint faceId, byte race)
		{
			if (usable)
			{
				NtvRegisterStaffRace(faceId, race);
			}
		}

		public static void RegisterContainerParam(ContainerParam param)
		{
			if (usable)
			{
				NtvRegisterContainerParam(param);
			}
		}

		public static void RegisterResourceParam(byte resourceId, ResourceParam param)
		{
			if (usable)
			{
				NtvRegisterResourceParam(resourceId, param);
			}
		}

		/// <summary>
		/// Entries are keyed by both ocean area and section function rank, so each combination
		/// takes its own call.
		/// </summary>
		public static void RegisterAutoResourceParam(byte oceanAreaId, SectionFuncRank sectionFuncRank, AutoResourceParam param)
		{
			if (usable)
			{
				NtvRegisterAutoResourceParam(oceanAreaId, sectionFuncRank, param);
			}
		}

		public static void RegisterStageGimmickParam(StageGimmickParam param)
		{
			if (usable)
			{
				NtvRegisterStageGimmickParam(param);
			}
		}

		public static void RegisterBaseExtractingTimeMinute(byte timeMinute)
		{
			if (usable)
			{
				NtvRegisterBaseExtractingTimeMinute(timeMinute);
			}
		}

		public static void RegisterContainerProcessingParam(SectionFuncRank sectionFuncRank, ContainerProcessingParam param)
		{
			if (usable)
			{
				NtvRegisterContainerProcessingParam(sectionFuncRank, param);
			}
		}

		/// <summary>
		/// Entries are keyed by base id and grade. Registering the same pair twice passes both
		/// calls through, and how the native side treats that is decided there.
		/// </summary>
		public static void RegisterCommandClusterBuildParam(BaseId baseId, byte grade, CommandClusterBuildParam param)
		{
			if (usable)
			{
				NtvRegisterCommandClusterBuildParam(baseId, grade, param);
			}
		}

		public static void RegisterFobSecurityCostParam(FobSecurityCostParam param)
		{
			if (usable)
			{
				NtvRegisterFobSecurityCostParam(param);
			}
		}

		public static void RegisterBaseDevSectionFuncPlatformExtentionParam(BaseDevSectionFuncPlatformExtentionParam param)
		{
			if (usable)
			{
				NtvRegisterBaseDevSectionFuncPlatformExtentionParam(param);
			}
		}

		public static void RegisterMissionGettableDesign(ushort missionId, ushort dataBaseId)
		{
			if (usable)
			{
				NtvRegisterMissionGettableDesign(missionId, dataBaseId);
			}
		}

		/// <summary>
		/// sectionFuncId is a raw byte here rather than an enum, and it is passed unchanged with
		/// its rank-line table.
		/// </summary>
		public static void RegisterSectionFuncRankLines(byte sectionFuncId, SectionFuncRankLines param)
		{
			if (usable)
			{
				NtvRegisterSectionFuncRankLines(sectionFuncId, param);
			}
		}
	}
}
