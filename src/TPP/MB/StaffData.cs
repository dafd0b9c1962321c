/*
 * Lays out a staff member's seed data and a set of placement counts at fixed byte offsets, so each
 * field reads a set position in the struct's bytes. StaffSeedParam keeps raw name codes and six
 * section points, and its properties turn them into display text on each read. Names go through
 * MBMCommon.GetNameID, and points go through SectionController's rank lookup.
 * MbsPlacementCountParam holds counts per weapon type, split into an SP tier and three common
 * tiers, and each getter adds one tier across all weapon types.
 */
using System.Runtime.InteropServices;

namespace TPP.MB {

	[StructLayout(LayoutKind.Explicit)]
	public struct StaffSeedParam {
		/// <summary>
		/// Offsets 0 and 8 hold two 64-bit name codes, the six ushort points follow at 16 to 26 in
		/// two-byte steps, and the skill byte sits at 28. Moving any offset changes which bytes
		/// each field reads.
		/// </summary>
		[FieldOffset(0)]
		private ulong m_firstNameLangMessageCode;
		[FieldOffset(8)]
		private ulong m_lastNameLangMessageCode;
		[FieldOffset(16)]
		public ushort m_combatSectionPoint;			// 戦闘部門
		[FieldOffset(18)]
		public ushort m_developSectionPoint;		// 開発部門
		[FieldOffset(20)]
		public ushort m_baseDevSectionPoint;		// 基地開発部門
		[FieldOffset(22)]
		public ushort m_supportSectionPoint;		// 支援部門
		[FieldOffset(24)]
		public ushort m_spySectionPoint;			// 諜報部門
		[FieldOffset(26)]
		public ushort m_medicalSectionPoint;		// 医療部門
		[FieldOffset(28)]
		private byte m_skillId;						// スキルID

		/// <summary>
		/// Each read calls into native code again; nothing is cached, so repeated reads repeat the
		/// conversion.
		/// </summary>
		public string firstNameId {
			get {
				return MBMCommon.GetNameID(m_firstNameLangMessageCode);
			}
		}

		public string lastNameId {
			get {
				return MBMCommon.GetNameID(m_lastNameLangMessageCode);
			}
		}

		public string combat_rank {
			get {
				return Rank(m_combatSectionPoint);
			}
		}
		public string develop_rank {
			get {
				return Rank(m_developSectionPoint);
			}
		}
		public string base_dev_rank {
			get {
				return Rank(m_baseDevSectionPoint);
			}
		}
		public string support_rank {
			get {
				return Rank(m_supportSectionPoint);
			}
		}
		public string spy_rank {
			get {
				return Rank(m_spySectionPoint);
			}
		}
		public string medical_rank {
			get {
				return Rank(m_medicalSectionPoint);
			}
		}

		/// <summary>
		/// Wraps the private raw byte; a zero byte gives STAFF_SKILL_ID_NONE.
		/// </summary>
		public StaffSkillId skill_id {
			get {
				return new StaffSkillId(m_skillId);
			}
		}

		// 部門ランク名を取得
		public string SectionRank(Section section) {
			// A Section value that matches none of the six cases returns an empty string rather
			// than a rank name.
			switch (section) {
				case Section.SECTION_COMBAT:
					return combat_rank;
				case Section.SECTION_DEVELOP:
					return develop_rank;
				case Section.SECTION_BASE_DEV:
					return base_dev_rank;
				case Section.SECTION_SUPPORT:
					return support_rank;
				case Section.SECTION_SPY:
					return spy_rank;
				case Section.SECTION_MEDICAL:
					return medical_rank;
			}
			return string.Empty;
		}

		// 部門ランク点数取得
		public StaffSectionPoint SectionPoint(Section section) {
			// Unmatched Section values fall back to STAFF_SECTION_POINT_MIN, 5, instead of zero.
			switch (section) {
				case Section.SECTION_COMBAT:
					return (StaffSectionPoint) m_combatSectionPoint;
				case Section.SECTION_DEVELOP:
					return (StaffSectionPoint) m_developSectionPoint;
				case Section.SECTION_BASE_DEV:
					return (StaffSectionPoint) m_baseDevSectionPoint;
				case Section.SECTION_SUPPORT:
					return (StaffSectionPoint) m_supportSectionPoint;
				case Section.SECTION_SPY:
					return (StaffSectionPoint) m_spySectionPoint;
				case Section.SECTION_MEDICAL:
					return (StaffSectionPoint) m_medicalSectionPoint;
			}
			return StaffSectionPoint.STAFF_SECTION_POINT_MIN;
		}

		/// <summary>
		/// Two steps: the raw point becomes a StaffSectionRank through SectionController, then that
		/// rank becomes its display text. All six rank properties share this path.
		/// </summary>
		private string Rank(ushort seed_param_point) {
			StaffSectionRank sectionRank = SectionController.SectionPointToSectionRank(seed_param_point);
			return SectionController.GetStaffRankNameText(sectionRank);
		}
	}

	/// <summary>
	/// A 4-byte total at offset 0 is followed by twenty single-byte counts at offsets 4 to 23.
	/// There are four per weapon type (east and west emplacement guns, mortar, east and west
	/// anti-air gatling guns), in the order SP, Common1, Common2, Common3.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	public struct MbsPlacementCountParam {
		[FieldOffset(0)]
		public uint m_totalCount;
		[FieldOffset(4)]
		public byte m_emplacementGunEastSP;
		[FieldOffset(5)]
		public byte m_emplacementGunEastCommon1;
		[FieldOffset(6)]
		public byte m_emplacementGunEastCommon2;
		[FieldOffset(7)]
		public byte m_emplacementGunEastCommon3;
		[FieldOffset(8)]
		public byte m_emplacementGunWestSP;
		[FieldOffset(9)]
		public byte m_emplacementGunWestCommon1;
		[FieldOffset(10)]
		public byte m_emplacementGunWestCommon2;
		[FieldOffset(11)]
		public byte m_emplacementGunWestCommon3;
		[FieldOffset(12)]
		public byte m_mortarSP;
		[FieldOffset(13)]
		public byte m_mortarCommon1;
		[FieldOffset(14)]
		public byte m_mortarCommon2;
		[FieldOffset(15)]
		public byte m_mortarCommon3;
		[FieldOffset(16)]
		public byte m_antiAirGatlingGunEastSP;
		[FieldOffset(17)]
		public byte m_antiAirGatlingGunEastCommon1;
		[FieldOffset(18)]
		public byte m_antiAirGatlingGunEastCommon2;
		[FieldOffset(19)]
		public byte m_antiAirGatlingGunEastCommon3;
		[FieldOffset(20)]
		public byte m_antiAirGatlingGunWestSP;
		[FieldOffset(21)]
		public byte m_antiAirGatlingGunWestCommon1;
		[FieldOffset(22)]
		public byte m_antiAirGatlingGunWestCommon2;
		[FieldOffset(23)]
		public byte m_antiAirGatlingGunWestCommon3;

		/// <summary>
		/// Adds the SP counts of all five weapon types in an int, so the byte values cannot wrap;
		/// the largest sum is 5 × 255 = 1275. For example, counts of 2, 1, 0, 3 and 0 give 6.
		/// m_totalCount is not part of the sum.
		/// </summary>
		public int GetSPCount() {
			int num = 0;
			num += m_emplacementGunEastSP;
			num += m_emplacementGunWestSP;
			num += m_mortarSP;
			num += m_antiAirGatlingGunEastSP;
			return num + m_antiAirGatlingGunWestSP;
		}

		/// <summary>
		/// Same pattern for the Common1 tier; the other tier getters differ only in which byte of
		/// each four-byte group they read.
		/// </summary>
		public int GetCommon1Count() {
			int num = 0;
			num += m_emplacementGunEastCommon1;
			num += m_emplacementGunWestCommon1;
			num += m_mortarCommon1;
			num += m_antiAirGatlingGunEastCommon1;
			return num + m_antiAirGatlingGunWestCommon1;
		}

		public int GetCommon2Count() {
			int num = 0;
			num += m_emplacementGunEastCommon2;
			num += m_emplacementGunWestCommon2;
			num += m_mortarCommon2;
			num += m_antiAirGatlingGunEastCommon2;
			return num + m_antiAirGatlingGunWestCommon2;
		}

		/// <summary>
		/// Common3 is the last byte of each group, at offsets 7, 11, 15, 19 and 23.
		/// </summary>
		public int GetCommon3Count() {
			int num = 0;
			num += m_emplacementGunEastCommon3;
			num += m_emplacementGunWestCommon3;
			num += m_mortarCommon3;
			num += m_antiAirGatlingGunEastCommon3;
			return num + m_antiAirGatlingGunWestCommon3;
		}
	}
}
