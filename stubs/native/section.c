/*
 * Stand-in for the native rules plugin that the DllImport lines of src/TPP/ name (a plain
 * stand-in, not the game's rules): sections.
 *
 * A section's total is the sum of its members' points in that section; its level is the highest
 * registered SectionLvLine whose lineSectionPoint the total reaches. The staff limit of a section
 * with a cluster (combat .. security) adds up the CommandClusterBuildParam rows of each base from
 * grade 0 up to the grade of that base's command cluster; the wait room, hospital, prison and
 * separation take up to the whole staff limit, the sum of those seven. A section function's rank
 * is the highest of F..S in the SectionFuncRankLines row keyed by the Section value that the
 * section's level reaches (a line of 0 is no rank).
 */
#include "native.h"

static uint8_t opened[SECTION_COUNT_MAX];

void section_reset(void)
{
    for (int s = 0; s < SECTION_COUNT_MAX; s++) opened[s] = 0;
}

/* The wait room, develop and support have no open flag of their own: they are always open, and so
 * is the dismiss row (SECTION_INVALID). */
int section_open(int s)
{
    if (s == SECTION_WAIT || s == SECTION_DEVELOP || s == SECTION_SUPPORT || s == SECTION_INVALID) return 1;
    return s < SECTION_COUNT_MAX && opened[s];
}

uint32_t section_total(int section, int checked_only, int unchecked_only)
{
    uint32_t total = 0;
    for (int i = 0; i < staff_count(); i++) {
        if (!staff_genuine(i)) continue;
        int checked = staff_checked(i);
        if (checked_only ? !checked : (staff_section(i) != section || (unchecked_only && checked))) continue;
        total += staff_section_point(i, section);
    }
    return total;
}

static uint8_t calc_lv(uint32_t total)
{
    int lv = 0;
    for (int l = 0; l < 256; l++)
        if (tables.has_lv_line[l] && tables.lv_line[l] <= total) lv = l;
    return (uint8_t)lv;
}

uint8_t section_lv(int section) { return calc_lv(section_total(section, 0, 0)); }

uint8_t section_func_rank(int section)
{
    uint8_t rank = 0, lv = section_lv(section);
    const SectionFuncRankLines *row = &tables.func_lines[section & 255];
    for (int r = 0; r < 7 && tables.has_func_lines[section & 255]; r++)
        if (row->line[r] && row->line[r] <= lv) rank = (uint8_t)(r + 1);
    return rank;
}

static uint32_t cluster_limit(int section)
{
    uint32_t limit = 0;
    for (int base = 0; base < 5; base++)
        for (int g = 0; g <= cluster_grade(base * 7) && g < 8; g++)
            if (tables.has_build[base][g]) limit += tables.build[base][g].add_limit[section - 1];
    return limit;
}

uint32_t staff_limit_total(void)
{
    uint32_t limit = 0;
    for (int s = SECTION_COMBAT; s <= SECTION_SECURITY; s++) limit += cluster_limit(s);
    return limit > STAFF_COUNT_MAX ? STAFF_COUNT_MAX : limit;
}

uint16_t section_limit(int section)
{
    if (section >= SECTION_COMBAT && section <= SECTION_SECURITY) return (uint16_t)cluster_limit(section);
    return section < SECTION_COUNT_MAX ? (uint16_t)staff_limit_total() : 0;
}

EXPORT uint64_t NtvGetSectionNameCode(uint8_t section)
{
    static const char *const names[] = { "Wait", "Combat", "Develop", "Base Dev", "Support", "Spy", "Medical",
                                         "Security", "Hospital", "Prison", "Separation" };
    if (section < SECTION_COUNT_MAX) return text_code(names[section]);
    return section == SECTION_INVALID ? text_code("Dismiss") : text_codef("Section %u", section);
}

EXPORT uint8_t NtvCalcSectionLv(uint32_t total) { return calc_lv(total); }
EXPORT uint8_t NtvGetSectionLv(uint8_t section) { return section_lv(section); }
/* the section's members that are not checked, that is the total once the checked ones leave */
EXPORT uint32_t NtvCalcSectionTotalPointWithOutCheckBox(uint8_t section) { return section_total(section, 0, 1); }
/* every checked member's point in that section, that is what they bring when assigned there */
EXPORT uint32_t NtvCalcSectionTotalPointWithCheckBox(uint8_t section) { return section_total(section, 1, 0); }
EXPORT uint32_t NtvGetCombatSectionTotalPoint(void) { return section_total(SECTION_COMBAT, 0, 0); }
EXPORT uint32_t NtvGetDevelopSectionTotalPoint(void) { return section_total(SECTION_DEVELOP, 0, 0); }
EXPORT uint32_t NtvGetBaseDevSectionTotalPoint(void) { return section_total(SECTION_BASE_DEV, 0, 0); }
EXPORT uint32_t NtvGetSupportSectionTotalPoint(void) { return section_total(SECTION_SUPPORT, 0, 0); }
EXPORT uint32_t NtvGetSpySectionTotalPoint(void) { return section_total(SECTION_SPY, 0, 0); }
EXPORT uint32_t NtvGetMedicalSectionTotalPoint(void) { return section_total(SECTION_MEDICAL, 0, 0); }
EXPORT uint32_t NtvGetSecuritySectionTotalPoint(void) { return section_total(SECTION_SECURITY, 0, 0); }

EXPORT uint16_t NtvGetSectionStaffCount(uint8_t section)
{
    uint16_t n = 0;
    for (int i = 0; i < staff_count(); i++) n += staff_genuine(i) && staff_section(i) == section;
    return n;
}
EXPORT uint16_t NtvGetSectionStaffCountLimit(uint8_t section) { return section_limit(section); }

EXPORT BOOL NtvIsOpenedSection(uint8_t section) { return section_open(section); }
EXPORT BOOL NtvIsOpenedCombatSection(void) { return section_open(SECTION_COMBAT); }
EXPORT BOOL NtvIsOpenedBaseDevSection(void) { return section_open(SECTION_BASE_DEV); }
EXPORT BOOL NtvIsOpenedSpySection(void) { return section_open(SECTION_SPY); }
EXPORT BOOL NtvIsOpenedMedicalSection(void) { return section_open(SECTION_MEDICAL); }
EXPORT void NtvOpenedCombatSection(BOOL on) { opened[SECTION_COMBAT] = on != 0; }
EXPORT void NtvOpenedBaseDevSection(BOOL on) { opened[SECTION_BASE_DEV] = on != 0; }
EXPORT void NtvOpenedSpySection(BOOL on) { opened[SECTION_SPY] = on != 0; }
EXPORT void NtvOpenedMedicalSection(BOOL on) { opened[SECTION_MEDICAL] = on != 0; }
EXPORT void NtvOpenedSecuritySection(BOOL on) { opened[SECTION_SECURITY] = on != 0; }
EXPORT void NtvOpenedHospitalSection(BOOL on) { opened[SECTION_HOSPITAL] = on != 0; }
EXPORT void NtvOpenedPrisonSection(BOOL on) { opened[SECTION_PRISON] = on != 0; }
EXPORT void NtvOpenedSeparationSection(BOOL on) { opened[SECTION_SEPARATION] = on != 0; }

EXPORT uint8_t NtvSectionPointToSectionRank(uint16_t point) { return point_to_rank(point); }

EXPORT void NtvGetStaffRankName(char *buf, uint32_t size, uint8_t rank)
{
    static const char *const names[] = { "G", "F", "E", "D", "C", "B", "A", "S", "S+", "S++" };
    copy_text(buf, size, rank <= RANK_SPP ? names[rank] : "-");
}
