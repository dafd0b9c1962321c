/*
 * Reads and writes native section-function data: the maximum function ID, name IDs, rank name
 * text, and per-function opened, new, highest-rank and current-rank values. Every method checks
 * the inherited usable flag. When it is false, the method skips the native call and returns 0, an
 * empty string, "-", false or SECTION_FUNC_RANK_NONE, and setters do nothing. Methods that take a
 * SectionFuncId cast it to the ushort the native side expects. GetSectionFuncNameID takes a raw
 * ushort instead.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace TPP.MB
{
	public class SectionFuncController : MBMCommon
	{
		[DllImport("mgsvtppnative")]
		private static extern byte NtvGetSectionFuncIdMaxValue();

		[DllImport("mgsvtppnative")]
		private static extern ulong NtvGetSectionFuncNameCode(ushort id);

		[DllImport("mgsvtppnative")]
		private static extern void NtvGetSectionFuncRankNameText(StringBuilder buf, uint bufSize, SectionFuncRank rank);

		[DllImport("mgsvtppnative")]
		private static extern bool NtvIsOpenedSectionFunc(ushort id);

		[DllImport("mgsvtppnative")]
		private static extern void NtvOpenedSectionFunc(ushort id, bool enable);

		[DllImport("mgsvtppnative")]
		private static extern bool NtvIsNewSectionFunc(ushort id);

		[DllImport("mgsvtppnative")]
		private static extern void NtvSetSectionFuncNew(ushort id, bool enable);

		/// <summary>
		/// Highest rank and current rank come back as bytes and are cast to SectionFuncRank. The
		/// highest-rank setter passes a SectionFuncRank directly.
		/// </summary>
		[DllImport("mgsvtppnative")]
		private static extern byte NtvGetSectionFuncHighestRank(ushort id);

		[DllImport("mgsvtppnative")]
		private static extern void NtvSetSectionFuncHighestRank(ushort id, SectionFuncRank enable);

		[DllImport("mgsvtppnative")]
		private static extern byte NtvGetSectionFuncRank(ushort id);

		/// <summary>
		/// Widens the native byte maximum to int and falls back to 0 when usable is false.
		/// </summary>
		public static int GetMaxValue()
		{
			if (usable)
			{
				return NtvGetSectionFuncIdMaxValue();
			}
			return 0;
		}

		public static string GetSectionFuncNameID(ushort id)
		{
			if (usable)
			{
				return GetNameID(NtvGetSectionFuncNameCode(id));
			}
			return string.Empty;
		}

		public static string GetSectionFuncRankNameText(SectionFuncRank rank)
		{
			if (usable)
			{
				// Same 8-character buffer pattern as the staff rank name text, with bufSize taken
				// from Capacity.
				StringBuilder stringBuilder = new StringBuilder(8);
				NtvGetSectionFuncRankNameText(stringBuilder, (uint)stringBuilder.Capacity, rank);
				return stringBuilder.ToString();
			}
			return "-";
		}

		public static bool IsOpenedSectionFunc(SectionFuncId id)
		{
			return usable && NtvIsOpenedSectionFunc((ushort)id);
		}

		public static void SetOpenedSectionFunc(SectionFuncId id, bool enable)
		{
			if (usable)
			{
				NtvOpenedSectionFunc((ushort)id, enable);
			}
		}

		public static bool IsNewSectionFunc(SectionFuncId id)
		{
			return usable && NtvIsNewSectionFunc((ushort)id);
		}

		public static void SetSectionFuncNew(SectionFuncId id, bool enable)
		{
			if (usable)
			{
				NtvSetSectionFuncNew((ushort)id, enable);
			}
		}

		/// <summary>
		/// The highest rank comes from a separate native entry point from the current rank read by
		/// GetSectionFuncRank. Both fall back to SECTION_FUNC_RANK_NONE.
		/// </summary>
		public static SectionFuncRank GetSectionFuncHighestRank(SectionFuncId id)
		{
			if (usable)
			{
				return (SectionFuncRank)NtvGetSectionFuncHighestRank((ushort)id);
			}
			return SectionFuncRank.SECTION_FUNC_RANK_NONE;
		}

		public static void SetSectionFuncHighestRank(SectionFuncId id, SectionFuncRank highestRank)
		{
			if (usable)
			{
				NtvSetSectionFuncHighestRank((ushort)id, highestRank);
			}
		}

		public static SectionFuncRank GetSectionFuncRank(SectionFuncId id)
		{
			if (usable)
			{
				return (SectionFuncRank)NtvGetSectionFuncRank((ushort)id);
			}
			return SectionFuncRank.SECTION_FUNC_RANK_NONE;
		}
	}
}
