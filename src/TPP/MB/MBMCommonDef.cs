/*
 * Defines thin value wrappers around raw integers for staff, section, language, ocean area and
 * resource ids. Each wrapper holds one private field and converts implicitly to and from its
 * underlying type, so wrapped and raw numbers mix freely in comparisons and native calls. Named
 * static fields give bounds and reserved values. Several svars wrappers also accept a long and
 * parse it through its decimal text, which throws when the value does not fit.
 */
namespace TPP.MB {
	// スタッフのID
	public struct StaffIndex {
		private ushort buf;
		public StaffIndex(ushort id) {
			buf = id;
		}
		/// <summary>
		/// Both fields are built through the implicit ushort conversion; the invalid marker uses
		/// the largest ushort, 65535, well above the 3500 bound.
		/// </summary>
		static public StaffIndex STAFF_COUNT_MAX = (StaffIndex)(ushort) 3500;	// 人数上限
		static public StaffIndex STAFF_INDEX_INVALID = (StaffIndex)(ushort) 65535;	// 指定無し
		public static implicit operator StaffIndex(ushort id) {
			return new StaffIndex(id);
		}
		public static implicit operator ushort(StaffIndex id) {
			return id.buf;
		}
	}

	public struct StaffUniqueTypeId {
		private byte buf;
		public StaffUniqueTypeId(byte id) {
			buf = id;
		}
		/// <summary>
		/// The invalid marker is the largest byte value, 255.
		/// </summary>
		static public StaffUniqueTypeId STAFF_UNIQUE_TYPE_ID_INVALID = (StaffUniqueTypeId) ( byte )255;
		public static implicit operator StaffUniqueTypeId(byte id) {
			return new StaffUniqueTypeId(id);
		}
		public static implicit operator byte(StaffUniqueTypeId id) {
			return id.buf;
		}
	}

	public struct StaffId {
		private ulong buf;
		public StaffId(ulong id) {
			buf = id;
		}
		/// <summary>
		/// Unlike the index wrappers, the invalid staff id is zero, so a default-initialized
		/// StaffId already equals STAFF_ID_INVALID.
		/// </summary>
		static public StaffId STAFF_ID_INVALID = (StaffId) ( ulong )0;
		public static implicit operator StaffId(ulong id) {
			return new StaffId(id);
		}
		public static implicit operator ulong(StaffId id) {
			return id.buf;
		}
	}

	public struct StaffSvarsHeader {
		private uint buf;
		public StaffSvarsHeader(uint id) {
			buf = id;
		}
		/// <summary>
		/// The long overload goes through decimal text: 4000000000 parses, while -1 or 5000000000
		/// make uint.Parse throw OverflowException instead of wrapping.
		/// </summary>
		public StaffSvarsHeader(long id) {
			buf = uint.Parse(id.ToString());
		}
		public static implicit operator StaffSvarsHeader(uint id) {
			return new StaffSvarsHeader(id);
		}
		public static implicit operator uint(StaffSvarsHeader id) {
			return id.buf;
		}
	}

	public struct StaffSvarsSeed {
		private uint buf;
		public StaffSvarsSeed(uint id) {
			buf = id;
		}
		/// <summary>
		/// Same text round trip as StaffSvarsHeader, so out-of-range longs throw rather than being
		/// truncated.
		/// </summary>
		public StaffSvarsSeed(long id) {
			buf = uint.Parse(id.ToString());
		}
		public static implicit operator StaffSvarsSeed(uint id) {
			return new StaffSvarsSeed(id);
		}
		public static implicit operator uint(StaffSvarsSeed id) {
			return id.buf;
		}
	}

	public struct StaffSvarsStatusSync {
		private uint buf;
		public StaffSvarsStatusSync(uint id) {
			buf = id;
		}
		/// <summary>
		/// Same parse rule: any long outside 0 to 4294967295 throws OverflowException.
		/// </summary>
		public StaffSvarsStatusSync(long id) {
			buf = uint.Parse(id.ToString());
		}
		public static implicit operator StaffSvarsStatusSync(uint id) {
			return new StaffSvarsStatusSync(id);
		}
		public static implicit operator uint(StaffSvarsStatusSync id) {
			return id.buf;
		}
	}

	public struct StaffSvarsStatusNoSync {
		private ushort buf;
		public StaffSvarsStatusNoSync(ushort id) {
			buf = id;
		}
		/// <summary>
		/// Here the target is ushort, so only 0 to 65535 parse; 70000 throws OverflowException.
		/// </summary>
		public StaffSvarsStatusNoSync(long id) {
			buf = ushort.Parse(id.ToString());
		}
		public static implicit operator StaffSvarsStatusNoSync(ushort id) {
			return new StaffSvarsStatusNoSync(id);
		}
		public static implicit operator ushort(StaffSvarsStatusNoSync id) {
			return id.buf;
		}
	}

	// スタッフ部門点数
	public struct StaffSectionPoint {
		private ushort buf;
		public StaffSectionPoint(ushort id) {
			buf = id;
		}
		/// <summary>
		/// StaffSeedParam.SectionPoint returns this minimum, 5, when the section it is given is not
		/// matched.
		/// </summary>
		static public StaffSectionPoint STAFF_SECTION_POINT_MIN = (StaffSectionPoint) (ushort) 5;	// １部門の最小点数
		static public StaffSectionPoint STAFF_SECTION_POINT_MAX = (StaffSectionPoint) (ushort) 512;	// １部門の最大点数
		public static implicit operator StaffSectionPoint(ushort id) {
			return new StaffSectionPoint(id);
		}
		public static implicit operator ushort(StaffSectionPoint id) {
			return id.buf;
		}
	}

	/// <summary>
	/// Held as uint, so a sum of several ushort section points fits, for example six sections at
	/// 512 giving 3072.
	/// </summary>
	public struct SectionTotalPoint {
		private uint buf;
		public SectionTotalPoint(uint id) {
			buf = id;
		}
		public static implicit operator SectionTotalPoint(uint id) {
			return new SectionTotalPoint(id);
		}
		public static implicit operator uint(SectionTotalPoint id) {
			return id.buf;
		}
	}
	
	public struct StaffSkillId {
		private byte buf;
		public StaffSkillId(byte id) {
			buf = id;
		}
		/// <summary>
		/// Zero is also the default value, so an uninitialized StaffSkillId reads as
		/// STAFF_SKILL_ID_NONE.
		/// </summary>
		static public StaffSkillId STAFF_SKILL_ID_NONE = (StaffSkillId) ( byte )0;
		static public StaffSkillId STAFF_SKILL_ID_COUNT_MAX = (StaffSkillId) (byte)69;
		public static implicit operator StaffSkillId(byte id) {
			return new StaffSkillId(id);
		}
		public static implicit operator byte(StaffSkillId id) {
			return id.buf;
		}
	}
	
	public struct StaffLanguage {
		private byte buf;
		public StaffLanguage(byte id) {
			buf = id;
		}
		/// <summary>
		/// As with skills, zero is both the default and the none value.
		/// </summary>
		static public StaffLanguage STAFF_LANGUAGE_NONE = (StaffLanguage) ( byte )0;
		static public StaffLanguage STAFF_LANGUAGE_COUNT_MAX = (StaffLanguage) (byte)34;
		public static implicit operator StaffLanguage(byte id) {
			return new StaffLanguage(id);
		}
		public static implicit operator byte(StaffLanguage id) {
			return id.buf;
		}
	}
	
	// 言語コード
	public struct NameCode {
		/// <summary>
		/// Converts implicitly to ulong, so it can be passed straight to MBMCommon.GetNameID.
		/// </summary>
		private ulong buf;
		public NameCode(ulong id) {
			buf = id;
		}
		public static implicit operator NameCode(ulong id) {
			return new NameCode(id);
		}
		public static implicit operator ulong(NameCode id) {
			return id.buf;
		}
	}
	
	// 部門機能ID
	public struct SectionFuncId {
		private ushort buf;
		public SectionFuncId(ushort id) {
			buf = id;
		}
		/// <summary>
		/// The invalid id is the largest ushort, 65535.
		/// </summary>
		static public SectionFuncId SECTION_FUNC_ID_INVALID = ( SectionFuncId) ( ushort ) 65535;	// 部門機能ID無し
		public static implicit operator SectionFuncId(ushort id) {
			return new SectionFuncId(id);
		}
		public static implicit operator ushort(SectionFuncId id) {
			return id.buf;
		}
	}
	
	public struct OceanAreaId {
		private byte buf;
		public OceanAreaId(byte id) {
			buf = id;
		}
		/// <summary>
		/// Here the invalid value is zero, the default, unlike ResourceId, which uses 255.
		/// </summary>
		static public OceanAreaId OCEAN_AREA_ID_INVALID = ( OceanAreaId) ( byte ) 0;	// 指定無し
		public static implicit operator OceanAreaId(byte id) {
			return new OceanAreaId(id);
		}
		public static implicit operator byte(OceanAreaId id) {
			return id.buf;
		}
	}
	
	public struct ResourceId {
		private byte buf;
		public ResourceId(byte id) {
			buf = id;
		}
		static public ResourceId RESOURCE_ID_INVALID = ( ResourceId) ( byte ) 255;	// 指定無し
		public static implicit operator ResourceId(byte id) {
			return new ResourceId(id);
		}
		public static implicit operator byte(ResourceId id) {
			return id.buf;
		}
	}
}
