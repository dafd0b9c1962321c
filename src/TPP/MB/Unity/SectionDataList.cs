/*
 * Defines per-section view data and a list holding one entry per section. SectionData stores only
 * the section and an icon index; every other property asks SectionController on each read, so
 * values follow the current state. SectionDataList builds entries for section values 0 to 10
 * followed by the invalid section, and GetData finds an entry by the section's byte value.
 */
using System;
using System.Collections.Generic;
using TPP.MB;
using TPP.MB.Unity;
using UnityEngine;

namespace TPP.MB.Unity
{
	/// <summary>
	/// 部隊画面のデータ表示用
	/// </summary>
	[Serializable]
    public class SectionData
    {
		[SerializeField]
		private Section section_;
		[SerializeField]
		private int sprite_icon_index_;

        public Section section { get { return section_; } }
		public int sprite_icon_index { get { return sprite_icon_index_; } }
        public string nameId { get { return SectionController.GetSectionNameID(section_); } }
		public int lv { get { return SectionController.GetSectionLv(section_); } }
		public int count { get { return SectionController.GetSectionStaffCount(section_); } }
		public int limit { get { return SectionController.GetSectionStaffCountLimit(section_); } }
		/// <summary>
		/// Sections outside the seven listed cases, such as wait or invalid, report a zero total.
		/// </summary>
		public SectionTotalPoint total_point { get {
			switch (section_) {
			case Section.SECTION_COMBAT: return SectionController.GetCombatSectionTotalPoint();
			case Section.SECTION_DEVELOP: return SectionController.GetDevelopSectionTotalPoint();
			case Section.SECTION_BASE_DEV: return SectionController.GetBaseDevSectionTotalPoint();
			case Section.SECTION_SUPPORT: return SectionController.GetSupportSectionTotalPoint();
			case Section.SECTION_SPY: return SectionController.GetSpySectionTotalPoint();
			case Section.SECTION_MEDICAL: return SectionController.GetMedicalSectionTotalPoint();
			case Section.SECTION_SECURITY: return SectionController.GetSecuritySectionTotalPoint();
			default: return new SectionTotalPoint(0);
			}
		}}
        public SectionTotalPoint total_point_without_check_box { get { return SectionController.CalcSectionTotalPointWithOutCheckBox(section_); } }
        public SectionTotalPoint total_point_with_check_box { get { return SectionController.CalcSectionTotalPointWithCheckBox(section_); } }
		public bool open_flag {
			get { return SectionController.IsOpenedSection(section_); }
			// The value is passed to the controller only for sections with an opening call; the
			// wait, develop, support and invalid cases ignore it, as does any section not listed.
			set { switch(section_) {
				case Section.SECTION_WAIT:
				case Section.SECTION_DEVELOP:
				case Section.SECTION_SUPPORT:
				case Section.SECTION_INVALID:
					break;
				case Section.SECTION_COMBAT: SectionController.OpenedCombatSection(value); break;
				case Section.SECTION_BASE_DEV: SectionController.OpenedBaseDevSection(value); break;
				case Section.SECTION_SPY: SectionController.OpenedSpySection(value); break;
				case Section.SECTION_MEDICAL: SectionController.OpenedMedicalSection(value); break;
				case Section.SECTION_SECURITY: SectionController.OpenedSecuritySection(value); break;
				case Section.SECTION_HOSPITAL: SectionController.OpenedHospitalSection(value); break;
				case Section.SECTION_PRISON: SectionController.OpenedPrisonSection(value); break;
				case Section.SECTION_SEPARATION: SectionController.OpenedSeparationSection(value); break;
				}
			}
		}

		/// <summary>
		/// Instances are created through New; the icon index starts at 0 unless serialized data
		/// sets it.
		/// </summary>
		private SectionData(Section section)
		{
			section_ = section;
			sprite_icon_index_ = 0;
		}
        public static SectionData New(Section section) { return new SectionData(section); }
		public static int CalcSectionLv(SectionTotalPoint point) { return SectionController.CalcSectionLv(point); }
    }

    public class SectionDataList : ScriptableObject
    {
		[SerializeField]
	    private List<SectionData> sections = new List<SectionData>();        

        public SectionDataList()
        {
			// Entry i holds section (Section)i, which is what lets GetData index by byte value;
			// the invalid entry is last.
			for (int i = 0; i < 11; ++i) sections.Add(SectionData.New((Section)(byte)i));
			sections.Add(SectionData.New(Section.SECTION_INVALID));
        }
		public SectionData GetData(Section section)
		{
			// The invalid section is found at the last slot; every other section needs a byte
			// value of 0 to 10 to land inside the list.
			if (section == Section.SECTION_INVALID) {
				return sections[sections.Count-1];
			}
			return sections[(int)(byte)section];
		}
	}
}
