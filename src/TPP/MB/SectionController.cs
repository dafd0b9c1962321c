/*
 * Reads and writes section data held by the native mgsvtppnative library: section name IDs,
 * levels, point totals, staff counts and limits, opened flags, and staff rank names. Every public
 * method checks the inherited usable flag first. When the flag is set, the method calls the
 * matching DllImport entry point. When it is false, the method returns a fixed fallback (empty
 * string, 1, 0, false, an invalid rank or "-"), and setters do nothing. Most values can be read
 * either through one entry point per named section or through a generic one keyed by a Section
 * value. Nothing is cached here, so each read reflects the native state at the moment of the call.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace TPP.MB
{
	/// <summary>
	/// Declares no fields of its own and relies on usable and GetNameID inherited from MBMCommon,
	/// so all state lives on the native side.
	/// </summary>
	public class SectionController : MBMCommon
	{
		/// <summary>
		/// Name code getters return a 64-bit code, which the wrappers in this class only ever hand
		/// to GetNameID. Eleven named sections have one of these, including wait, hospital, prison
		/// and separation.
		/// </summary>
		[DllImport("mgsvtppnative")]
		private static extern ulong NtvGetWaitSectionNameCode();

		[DllImport("mgsvtppnative")]
		private static extern ulong NtvGetCombatSectionNameCode();

		[DllImport("mgsvtppnative")]
		private static extern ulong NtvGetDevelopSectionNameCode();

		[DllImport("mgsvtppnative")]
		private static extern ulong NtvGetSupportSectionNameCode();

		[DllImport("mgsvtppnative")]
		private static extern ulong NtvGetMedicalSectionNameCode();

		[DllImport("mgsvtppnative")]
		private static extern ulong NtvGetSpySectionNameCode();

		[DllImport("mgsvtppnative")]
		private static extern ulong NtvGetBaseDevSectionNameCode();

		[DllImport("mgsvtppnative")]
		private static extern ulong NtvGetSecuritySectionNameCode();

		[DllImport("mgsvtppnative")]
		private static extern ulong NtvGetHospitalSectionNameCode();

		[DllImport("mgsvtppnative")]
		private static extern ulong NtvGetPrisonSectionNameCode();

		[DllImport("mgsvtppnative")]
		private static extern ulong NtvGetSeparationSectionNameCode();

		/// <summary>
		/// Generic name lookup keyed by a Section value, for callers that hold the section as data
		/// instead of calling a fixed per-section method.
		/// </summary>
		[DllImport("mgsvtppnative")]
		private static extern ulong NtvGetSectionNameCode(Section section);

		/// <summary>
		/// Levels cross the boundary as a single byte, which the wrappers widen to int. Per-section
		/// level entry points exist for seven sections only: combat, develop, support, medical,
		/// spy, BaseDev and security.
		/// </summary>
		[DllImport("mgsvtppnative")]
		private static extern byte NtvGetCombatSectionLv();

		[DllImport("mgsvtppnative")]
		private static extern byte NtvGetDevelopSectionLv();

		[DllImport("mgsvtppnative")]
		private static extern byte NtvGetSupportSectionLv();

		[DllImport("mgsvtppnative")]
		private static extern byte NtvGetMedicalSectionLv();

		[DllImport("mgsvtppnative")]
		private static extern byte NtvGetSpySectionLv();

		[DllImport("mgsvtppnative")]
		private static extern byte NtvGetBaseDevSectionLv();

		[DllImport("mgsvtppnative")]
		private static extern byte NtvGetSecuritySectionLv();

		[DllImport("mgsvtppnative")]
		private static extern byte NtvGetSectionLv(Section section);

		/// <summary>
		/// Totals are unsigned 32-bit. The wrappers cast them to SectionTotalPoint, and
		/// CalcSectionLv casts that type back to uint, so the two must stay convertible both ways.
		/// </summary>
		[DllImport("mgsvtppnative")]
		private static extern uint NtvGetCombatSectionTotalPoint();

		[DllImport("mgsvtppnative")]
		private static extern uint NtvGetDevelopSectionTotalPoint();

		[DllImport("mgsvtppnative")]
		private static extern uint NtvGetSupportSectionTotalPoint();

		[DllImport("mgsvtppnative")]
		private static extern uint NtvGetMedicalSectionTotalPoint();

		[DllImport("mgsvtppnative")]
		private static extern uint NtvGetSpySectionTotalPoint();

		[DllImport("mgsvtppnative")]
		private static extern uint NtvGetBaseDevSectionTotalPoint();

		[DllImport("mgsvtppnative")]
		private static extern uint NtvGetSecuritySectionTotalPoint();

		/// <summary>
		/// Derives a level from a total the caller supplies, rather than reading the stored level,
		/// so a level can be obtained for any total.
		/// </summary>
		[DllImport("mgsvtppnative")]
		private static extern byte NtvCalcSectionLv(uint sectionTotalPoint);

		/// <summary>
		/// Paired point calculations for one section that differ only in the WithOutCheckBox /
		/// WithCheckBox entry point. The managed wrappers handle both results the same way.
		/// </summary>
		[DllImport("mgsvtppnative")]
		private static extern uint NtvCalcSectionTotalPointWithOutCheckBox(Section section);

		[DllImport("mgsvtppnative")]
		private static extern uint NtvCalcSectionTotalPointWithCheckBox(Section section);

		/// <summary>
		/// Staff counts are unsigned 16-bit, so a count returned here is never above 65535. The
		/// wrappers widen it to int.
		/// </summary>
		[DllImport("mgsvtppnative")]
		private static extern ushort NtvGetWaitSectionStaffCount();

		[DllImport("mgsvtppnative")]
		private static extern ushort NtvGetCombatSectionStaffCount();

		[DllImport("mgsvtppnative")]
		private static extern ushort NtvGetDevelopSectionStaffCount();

		[DllImport("mgsvtppnative")]
		private static extern ushort NtvGetSupportSectionStaffCount();

		[DllImport("mgsvtppnative")]
		private static extern ushort NtvGetMedicalSectionStaffCount();

		[DllImport("mgsvtppnative")]
		private static extern ushort NtvGetSpySectionStaffCount();

		[DllImport("mgsvtppnative")]
		private static extern ushort NtvGetBaseDevSectionStaffCount();

		[DllImport("mgsvtppnative")]
		private static extern ushort NtvGetSecuritySectionStaffCount();

		[DllImport("mgsvtppnative")]
		private static extern ushort NtvGetHospitalSectionStaffCount();

		[DllImport("mgsvtppnative")]
		private static extern ushort NtvGetPrisonSectionStaffCount();

		[DllImport("mgsvtppnative")]
		private static extern ushort NtvGetSeparationSectionStaffCount();

		[DllImport("mgsvtppnative")]
		private static extern ushort NtvGetSectionStaffCount(Section section);

		/// <summary>
		/// Limits exist only for the same seven sections that have level getters. Wait, hospital,
		/// prison and separation have a count entry point but no limit entry point.
		/// </summary>
		[DllImport("mgsvtppnative")]
		private static extern ushort NtvGetCombatSectionStaffCountLimit();

		[DllImport("mgsvtppnative")]
		private static extern ushort NtvGetDevelopSectionStaffCountLimit();

		[DllImport("mgsvtppnative")]
		private static extern ushort NtvGetBaseDevSectionStaffCountLimit();

		[DllImport("mgsvtppnative")]
		private static extern ushort NtvGetSupportSectionStaffCountLimit();

		[DllImport("mgsvtppnative")]
		private static extern ushort NtvGetSpySectionStaffCountLimit();

		[DllImport("mgsvtppnative")]
		private static extern ushort NtvGetMedicalSectionStaffCountLimit();

		[DllImport("mgsvtppnative")]
		private static extern ushort NtvGetSecuritySectionStaffCountLimit();

		[DllImport("mgsvtppnative")]
		private static extern ushort NtvGetSectionStaffCountLimit(Section section);

		/// <summary>
		/// Opened queries and setters cover eight sections, with none for wait, develop or support.
		/// With no MarshalAs attribute, these bool values cross the boundary as 4-byte Win32 BOOLs.
		/// </summary>
		[DllImport("mgsvtppnative")]
		private static extern bool NtvIsOpenedCombatSection();

		[DllImport("mgsvtppnative")]
		private static extern bool NtvIsOpenedBaseDevSection();

		[DllImport("mgsvtppnative")]
		private static extern bool NtvIsOpenedSpySection();

		[DllImport("mgsvtppnative")]
		private static extern bool NtvIsOpenedMedicalSection();

		[DllImport("mgsvtppnative")]
		private static extern bool NtvIsOpenedSecuritySection();

		[DllImport("mgsvtppnative")]
		private static extern bool NtvIsOpenedHospitalSection();

		[DllImport("mgsvtppnative")]
		private static extern bool NtvIsOpenedPrisonSection();

		[DllImport("mgsvtppnative")]
		private static extern bool NtvIsOpenedSeparationSection();

		[DllImport("mgsvtppnative")]
		private static extern bool NtvIsOpenedSection(Section section);

		/// <summary>
		/// These setters return nothing, so the only way to observe the new flag is to read it back
		/// through the matching IsOpened entry point.
		/// </summary>
		[DllImport("mgsvtppnative")]
		private static extern void NtvOpenedCombatSection(bool opened);

		[DllImport("mgsvtppnative")]
		private static extern void NtvOpenedBaseDevSection(bool opened);

		[DllImport("mgsvtppnative")]
		private static extern void NtvOpenedSpySection(bool opened);

		[DllImport("mgsvtppnative")]
		private static extern void NtvOpenedMedicalSection(bool opened);

		[DllImport("mgsvtppnative")]
		private static extern void NtvOpenedSecuritySection(bool opened);

		[DllImport("mgsvtppnative")]
		private static extern void NtvOpenedHospitalSection(bool opened);

		[DllImport("mgsvtppnative")]
		private static extern void NtvOpenedPrisonSection(bool opened);

		[DllImport("mgsvtppnative")]
		private static extern void NtvOpenedSeparationSection(bool opened);

		/// <summary>
		/// Maps a 16-bit section point value to a StaffSectionRank, entirely on the native side.
		/// </summary>
		[DllImport("mgsvtppnative")]
		private static extern StaffSectionRank NtvSectionPointToSectionRank(ushort sectionPoint);

		/// <summary>
		/// The native side writes the rank name into a caller-allocated StringBuilder; bufSize
		/// tells it how many characters the buffer holds.
		/// </summary>
		[DllImport("mgsvtppnative")]
		private static extern void NtvGetStaffRankName(StringBuilder buf, uint bufSize, StaffSectionRank sectionRank);

		/// <summary>
		/// Every name-ID getter follows this pattern: when usable is false, no native call is made
		/// and string.Empty is returned.
		/// </summary>
		public static string GetWaitSectionNameID()
		{
			if (usable)
			{
				return GetNameID(NtvGetWaitSectionNameCode());
			}
			return string.Empty;
		}

		public static string GetCombatSectionNameID()
		{
			if (usable)
			{
				return GetNameID(NtvGetCombatSectionNameCode());
			}
			return string.Empty;
		}

		public static string GetDevelopSectionNameID()
		{
			if (usable)
			{
				return GetNameID(NtvGetDevelopSectionNameCode());
			}
			return string.Empty;
		}

		public static string GetSupportSectionNameID()
		{
			if (usable)
			{
				return GetNameID(NtvGetSupportSectionNameCode());
			}
			return string.Empty;
		}

		public static string GetMedicalSectionNameID()
		{
			if (usable)
			{
				return GetNameID(NtvGetMedicalSectionNameCode());
			}
			return string.Empty;
		}

		public static string GetSpySectionNameID()
		{
			if (usable)
			{
				return GetNameID(NtvGetSpySectionNameCode());
			}
			return string.Empty;
		}

		public static string GetBaseDevSectionNameID()
		{
			if (usable)
			{
				return GetNameID(NtvGetBaseDevSectionNameCode());
			}
			return string.Empty;
		}

		public static string GetSecuritySectionNameID()
		{
			if (usable)
			{
				return GetNameID(NtvGetSecuritySectionNameCode());
			}
			return string.Empty;
		}

		public static string GetHospitalSectionNameID()
		{
			if (usable)
			{
				return GetNameID(NtvGetHospitalSectionNameCode());
			}
			return string.Empty;
		}

		public static string GetPrisonSectionNameID()
		{
			if (usable)
			{
				return GetNameID(NtvGetPrisonSectionNameCode());
			}
			return string.Empty;
		}

		public static string GetSeparationSectionNameID()
		{
			if (usable)
			{
				return GetNameID(NtvGetSeparationSectionNameCode());
			}
			return string.Empty;
		}

		/// <summary>
		/// The section argument goes straight to native code with no check on this side; the
		/// fallback matches the fixed-section getters.
		/// </summary>
		public static string GetSectionNameID(Section section)
		{
			if (usable)
			{
				return GetNameID(NtvGetSectionNameCode(section));
			}
			return string.Empty;
		}

		/// <summary>
		/// Level getters fall back to 1, not 0, when usable is false. For example, with usable
		/// false, GetCombatSectionLv returns 1, while CalcSectionLv(GetCombatSectionTotalPoint())
		/// returns 0, because the total falls back to 1 and CalcSectionLv falls back to 0.
		/// </summary>
		public static int GetCombatSectionLv()
		{
			if (usable)
			{
				return NtvGetCombatSectionLv();
			}
			return 1;
		}

		public static int GetDevelopSectionLv()
		{
			if (usable)
			{
				return NtvGetDevelopSectionLv();
			}
			return 1;
		}

		public static int GetSupportSectionLv()
		{
			if (usable)
			{
				return NtvGetSupportSectionLv();
			}
			return 1;
		}

		public static int GetMedicalSectionLv()
		{
			if (usable)
			{
				return NtvGetMedicalSectionLv();
			}
			return 1;
		}

		public static int GetSpySectionLv()
		{
			if (usable)
			{
				return NtvGetSpySectionLv();
			}
			return 1;
		}

		public static int GetBaseDevSectionLv()
		{
			if (usable)
			{
				return NtvGetBaseDevSectionLv();
			}
			return 1;
		}

		public static int GetSecuritySectionLv()
		{
			if (usable)
			{
				return NtvGetSecuritySectionLv();
			}
			return 1;
		}

		/// <summary>
		/// Generic level lookup. The native byte widens implicitly to int, so results fall in 0 to
		/// 255, with the same fallback of 1.
		/// </summary>
		public static int GetSectionLv(Section section)
		{
			if (usable)
			{
				return NtvGetSectionLv(section);
			}
			return 1;
		}

		/// <summary>
		/// Stored-total getters fall back to a total of 1 when usable is false. Otherwise the
		/// native uint is cast to SectionTotalPoint.
		/// </summary>
		public static SectionTotalPoint GetCombatSectionTotalPoint()
		{
			if (usable)
			{
				return (SectionTotalPoint)NtvGetCombatSectionTotalPoint();
			}
			return (SectionTotalPoint)1u;
		}

		public static SectionTotalPoint GetDevelopSectionTotalPoint()
		{
			if (usable)
			{
				return (SectionTotalPoint)NtvGetDevelopSectionTotalPoint();
			}
			return (SectionTotalPoint)1u;
		}

		public static SectionTotalPoint GetSupportSectionTotalPoint()
		{
			if (usable)
			{
				return (SectionTotalPoint)NtvGetSupportSectionTotalPoint();
			}
			return (SectionTotalPoint)1u;
		}

		public static SectionTotalPoint GetMedicalSectionTotalPoint()
		{
			if (usable)
			{
				return (SectionTotalPoint)NtvGetMedicalSectionTotalPoint();
			}
			return (SectionTotalPoint)1u;
		}

		public static SectionTotalPoint GetSpySectionTotalPoint()
		{
			if (usable)
			{
				return (SectionTotalPoint)NtvGetSpySectionTotalPoint();
			}
			return (SectionTotalPoint)1u;
		}

		public static SectionTotalPoint GetBaseDevSectionTotalPoint()
		{
			if (usable)
			{
				return (SectionTotalPoint)NtvGetBaseDevSectionTotalPoint();
			}
			return (SectionTotalPoint)1u;
		}

		public static SectionTotalPoint GetSecuritySectionTotalPoint()
		{
			if (usable)
			{
				return (SectionTotalPoint)NtvGetSecuritySectionTotalPoint();
			}
			return (SectionTotalPoint)1u;
		}

		/// <summary>
		/// Returns byte, unlike the int-returning level getters, and falls back to 0 rather than 1.
		/// The total is cast to uint before the call, matching the native parameter.
		/// </summary>
		public static byte CalcSectionLv(SectionTotalPoint sectionTotalPoint)
		{
			if (usable)
			{
				return NtvCalcSectionLv((uint)sectionTotalPoint);
			}
			return 0;
		}

		/// <summary>
		/// Both Calc total methods fall back to a total of 0, unlike the stored-total getters
		/// above, which fall back to 1.
		/// </summary>
		public static SectionTotalPoint CalcSectionTotalPointWithOutCheckBox(Section section)
		{
			if (usable)
			{
				return (SectionTotalPoint)NtvCalcSectionTotalPointWithOutCheckBox(section);
			}
			return (SectionTotalPoint)0u;
		}

		/// <summary>
		/// Only the native entry point differs from CalcSectionTotalPointWithOutCheckBox; the cast
		/// and the fallback are the same.
		/// </summary>
		public static SectionTotalPoint CalcSectionTotalPointWithCheckBox(Section section)
		{
			if (usable)
			{
				return (SectionTotalPoint)NtvCalcSectionTotalPointWithCheckBox(section);
			}
			return (SectionTotalPoint)0u;
		}

		/// <summary>
		/// Count getters return 0 when usable is false. The native ushort widens to int, so values
		/// range from 0 to 65535.
		/// </summary>
		public static int GetWaitSectionStaffCount()
		{
			if (usable)
			{
				return NtvGetWaitSectionStaffCount();
			}
			return 0;
		}

		public static int GetCombatSectionStaffCount()
		{
			if (usable)
			{
				return NtvGetCombatSectionStaffCount();
			}
			return 0;
		}

		public static int GetDevelopSectionStaffCount()
		{
			if (usable)
			{
				return NtvGetDevelopSectionStaffCount();
			}
			return 0;
		}

		public static int GetSupportSectionStaffCount()
		{
			if (usable)
			{
				return NtvGetSupportSectionStaffCount();
			}
			return 0;
		}

		public static int GetMedicalSectionStaffCount()
		{
			if (usable)
			{
				return NtvGetMedicalSectionStaffCount();
			}
			return 0;
		}

		public static int GetSpySectionStaffCount()
		{
			if (usable)
			{
				return NtvGetSpySectionStaffCount();
			}
			return 0;
		}

		public static int GetBaseDevSectionStaffCount()
		{
			if (usable)
			{
				return NtvGetBaseDevSectionStaffCount();
			}
			return 0;
		}

		public static int GetSecuritySectionStaffCount()
		{
			if (usable)
			{
				return NtvGetSecuritySectionStaffCount();
			}
			return 0;
		}

		public static int GetHospitalSectionStaffCount()
		{
			if (usable)
			{
				return NtvGetHospitalSectionStaffCount();
			}
			return 0;
		}

		public static int GetPrisonSectionStaffCount()
		{
			if (usable)
			{
				return NtvGetPrisonSectionStaffCount();
			}
			return 0;
		}

		public static int GetSeparationSectionStaffCount()
		{
			if (usable)
			{
				return NtvGetSeparationSectionStaffCount();
			}
			return 0;
		}

		/// <summary>
		/// Generic count lookup. Counts have fixed getters for all eleven named sections, more than
		/// the levels or limits have.
		/// </summary>
		public static int GetSectionStaffCount(Section section)
		{
			if (usable)
			{
				return NtvGetSectionStaffCount(section);
			}
			return 0;
		}

		/// <summary>
		/// Limit getters also fall back to 0. With usable false, count and limit both read 0, so a
		/// test such as count &lt; limit is false (0 &lt; 0).
		/// </summary>
		public static int GetCombatSectionStaffCountLimit()
		{
			if (usable)
			{
				return NtvGetCombatSectionStaffCountLimit();
			}
			return 0;
		}

		public static int GetDevelopSectionStaffCountLimit()
		{
			if (usable)
			{
				return NtvGetDevelopSectionStaffCountLimit();
			}
			return 0;
		}

		public static int GetBaseDevSectionStaffCountLimit()
		{
			if (usable)
			{
				return NtvGetBaseDevSectionStaffCountLimit();
			}
			return 0;
		}

		public static int GetSupportSectionStaffCountLimit()
		{
			if (usable)
			{
				return NtvGetSupportSectionStaffCountLimit();
			}
			return 0;
		}

		public static int GetSpySectionStaffCountLimit()
		{
			if (usable)
			{
				return NtvGetSpySectionStaffCountLimit();
			}
			return 0;
		}

		public static int GetMedicalSectionStaffCountLimit()
		{
			if (usable)
			{
				return NtvGetMedicalSectionStaffCountLimit();
			}
			return 0;
		}

		public static int GetSecuritySectionStaffCountLimit()
		{
			if (usable)
			{
				return NtvGetSecuritySectionStaffCountLimit();
			}
			return 0;
		}

		/// <summary>
		/// Generic limit lookup keyed by Section, with the same 0 fallback as the fixed-section
		/// limit getters.
		/// </summary>
		public static int GetSectionStaffCountLimit(Section section)
		{
			if (usable)
			{
				return NtvGetSectionStaffCountLimit(section);
			}
			return 0;
		}

		/// <summary>
		/// The &amp;&amp; short-circuits, so when usable is false the native function is never
		/// called and every section reads as not opened.
		/// </summary>
		public static bool IsOpenedCombatSection()
		{
			return usable && NtvIsOpenedCombatSection();
		}

		public static bool IsOpenedBaseDevSection()
		{
			return usable && NtvIsOpenedBaseDevSection();
		}

		public static bool IsOpenedSpySection()
		{
			return usable && NtvIsOpenedSpySection();
		}

		public static bool IsOpenedMedicalSection()
		{
			return usable && NtvIsOpenedMedicalSection();
		}

		public static bool IsOpenedSecuritySection()
		{
			return usable && NtvIsOpenedSecuritySection();
		}

		public static bool IsOpenedHospitalSection()
		{
			return usable && NtvIsOpenedHospitalSection();
		}

		public static bool IsOpenedPrisonSection()
		{
			return usable && NtvIsOpenedPrisonSection();
		}

		public static bool IsOpenedSeparationSection()
		{
			return usable && NtvIsOpenedSeparationSection();
		}

		/// <summary>
		/// Generic opened query, with the same short-circuit as the fixed-section forms.
		/// </summary>
		public static bool IsOpenedSection(Section section)
		{
			return usable && NtvIsOpenedSection(section);
		}

		/// <summary>
		/// Setters do nothing when usable is false. No error is raised and nothing is stored here,
		/// so a flag set while usable is false is not applied later.
		/// </summary>
		public static void OpenedCombatSection(bool opened)
		{
			if (usable)
			{
				NtvOpenedCombatSection(opened);
			}
		}

		public static void OpenedBaseDevSection(bool opened)
		{
			if (usable)
			{
				NtvOpenedBaseDevSection(opened);
			}
		}

		public static void OpenedSpySection(bool opened)
		{
			if (usable)
			{
				NtvOpenedSpySection(opened);
			}
		}

		public static void OpenedMedicalSection(bool opened)
		{
			if (usable)
			{
				NtvOpenedMedicalSection(opened);
			}
		}

		public static void OpenedSecuritySection(bool opened)
		{
			if (usable)
			{
				NtvOpenedSecuritySection(opened);
			}
		}

		public static void OpenedHospitalSection(bool opened)
		{
			if (usable)
			{
				NtvOpenedHospitalSection(opened);
			}
		}

		public static void OpenedPrisonSection(bool opened)
		{
			if (usable)
			{
				NtvOpenedPrisonSection(opened);
			}
		}

		public static void OpenedSeparationSection(bool opened)
		{
			if (usable)
			{
				NtvOpenedSeparationSection(opened);
			}
		}

		/// <summary>
		/// Returns STAFF_SECTION_RANK_INVALID when usable is false, rather than any ordinary rank.
		/// </summary>
		public static StaffSectionRank SectionPointToSectionRank(ushort sectionPoint)
		{
			if (usable)
			{
				return NtvSectionPointToSectionRank(sectionPoint);
			}
			return StaffSectionRank.STAFF_SECTION_RANK_INVALID;
		}

		/// <summary>
		/// Returns "-" as display text when usable is false.
		/// </summary>
		public static string GetStaffRankNameText(StaffSectionRank sectionRank)
		{
			if (usable)
			{
				// The buffer is created with a capacity of 8 characters. bufSize is read from
				// Capacity, so the two stay in step if the initial size is changed.
				StringBuilder stringBuilder = new StringBuilder(8);
				NtvGetStaffRankName(stringBuilder, (uint)stringBuilder.Capacity, sectionRank);
				// The text written by the native call is copied back into the StringBuilder on
				// return, and ToString yields it.
				return stringBuilder.ToString();
			}
			return "-";
		}
	}
}
