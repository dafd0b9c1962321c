/*
 * Plain value structs whose fields sit at fixed byte offsets set by explicit layout, so each
 * struct's memory layout is spelled out field by field. None of them has methods; they only hold
 * minute counts, rate pairs, a price, per-rank levels, staff values and gimmick data.
 */
using System.Runtime.InteropServices;
using UnityEngine;

namespace TPP.MB.Regist
{
	/// <summary>
	/// Five one-byte minute counts at offsets 0 through 4, so each value ranges from 0 to 255.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	public struct ContainerProcessingParam
	{
		[FieldOffset(0)]
		public byte m_commonMetalTimeMinute;

		[FieldOffset(1)]
		public byte m_minorMetalTimeMinute;

		[FieldOffset(2)]
		public byte m_preciousMetalTimeMinute;

		[FieldOffset(3)]
		public byte m_fuelResourceTimeMinute;

		[FieldOffset(4)]
		public byte m_bioticResourceTimeMinute;
	}
	[StructLayout(LayoutKind.Explicit)]
	public struct RandomRange
	{
		[FieldOffset(0)]
		public float m_minRate;

		[FieldOffset(4)]
		public float m_offsetRate;
	}
	[StructLayout(LayoutKind.Explicit)]
	public struct ResourceParam
	{
		[FieldOffset(0)]
		public int m_baseSalePrice;
	}
	/// <summary>
	/// One byte per rank, from F at offset 0 up to S at offset 6, each limited to 0–255.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	public struct SectionFuncRankLines
	{
		[FieldOffset(0)]
		public byte m_fLv;

		[FieldOffset(1)]
		public byte m_eLv;

		[FieldOffset(2)]
		public byte m_dLv;

		[FieldOffset(3)]
		public byte m_cLv;

		[FieldOffset(4)]
		public byte m_bLv;

		[FieldOffset(5)]
		public byte m_aLv;

		[FieldOffset(6)]
		public byte m_sLv;
	}
	[StructLayout(LayoutKind.Explicit)]
	public struct StaffParams
	{
		[FieldOffset(0)]
		public uint m_header;

		[FieldOffset(4)]
		public uint m_seed;

		[FieldOffset(8)]
		public uint m_stsync;

		/// <summary>
		/// Two-byte field at offset 12, after three four-byte fields, so it spans bytes 12 and 13.
		/// </summary>
		[FieldOffset(12)]
		public ushort m_stnsync;
	}
	[StructLayout(LayoutKind.Explicit)]
	public struct StaffTypePeaks
	{
		[FieldOffset(0)]
		public float m_combatRate;

		[FieldOffset(4)]
		public float m_developRate;

		[FieldOffset(8)]
		public float m_baseDevRate;

		[FieldOffset(12)]
		public float m_supportRate;

		[FieldOffset(16)]
		public float m_spyRate;

		[FieldOffset(20)]
		public float m_medicalRate;
	}
	/// <summary>
	/// An eight-byte code at offset 0, followed by single bytes at offsets 8 and 9.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	public struct StageGimmickParam
	{
		[FieldOffset(0)]
		public ulong m_gimmickNameCode;

		[FieldOffset(8)]
		public byte m_resourceId;

		[FieldOffset(9)]
		public byte m_containerVisual;
	}
}
