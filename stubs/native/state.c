/*
 * Stand-in for the native rules plugin that the DllImport lines of src/TPP/ name (a plain
 * stand-in, not the game's rules): the mother base's life cycle, the registered rules tables
 * (MotherBaseSystemManager registers them at start) and the GMP.
 *
 * NtvBeginMotherBase clears every table and all state, so each start begins empty.
 */
#include <string.h>
#include "native.h"

_Static_assert(sizeof(StaffTypePeaks) == 24 && sizeof(RandomRange) == 8, "layout");
_Static_assert(sizeof(BaseRankRange) == 12 && offsetof(BaseRankRange, rate) == 2, "layout");
_Static_assert(sizeof(UniqueStaffParam) == 40 && offsetof(UniqueStaffParam, point) == 16 &&
               offsetof(UniqueStaffParam, morale_enmity) == 28 && offsetof(UniqueStaffParam, lang) == 33, "layout");
_Static_assert(sizeof(LanguageParam) == 12 && sizeof(MoraleParam) == 56 &&
               offsetof(MoraleParam, morale_time_minute) == 48 && offsetof(MoraleParam, red_move_value) == 53, "layout");
_Static_assert(sizeof(ContainerParam) == 64 && offsetof(ContainerParam, usable_rate) == 60, "layout");
_Static_assert(sizeof(AutoResourceParam) == 12 && sizeof(CommandClusterBuildParam) == 28 &&
               offsetof(CommandClusterBuildParam, resource_a) == 14 && offsetof(CommandClusterBuildParam, add_limit) == 18, "layout");
_Static_assert(sizeof(FobSecurityCostParam) == 44 && sizeof(SpecialPlatformParams) == 12 &&
               offsetof(SpecialPlatformParams, count) == 4, "layout");
_Static_assert(sizeof(StaffSeedParam) == 32 && offsetof(StaffSeedParam, skill_id) == 28, "layout");
_Static_assert(sizeof(MbsContainerCountParam) == 20 && offsetof(MbsContainerCountParam, nuclear) == 19, "layout");
_Static_assert(sizeof(MbsPlacementCountParam) == 24, "layout");

struct Tables tables;
static int active;
static float elapsed;
static int32_t gmp;

EXPORT void NtvBeginMotherBase(void)
{
    memset(&tables, 0, sizeof tables);
    active = 1;
    elapsed = 0;
    gmp = 0;
    staff_reset();
    section_reset();
    resource_reset();
    security_reset();
}

EXPORT void NtvEndMotherBase(void) { active = 0; }
EXPORT void NtvUpdateMotherBase(float delta_time) { if (active) elapsed += delta_time; }
EXPORT void NtvSetActive(BOOL on) { active = on != 0; }
EXPORT BOOL NtvIsActive(void) { return active; }
/* Everything is worked out from the stored words when it is read, so there is nothing to rebuild. */
EXPORT void NtvSetupAfterRestoreFromSVars(void) {}

EXPORT int32_t NtvGetGmp(void) { return gmp; }

void gmp_add(int64_t amount)
{
    int64_t v = (int64_t)gmp + amount;
    gmp = v > GMP_MAX ? GMP_MAX : v < 0 ? 0 : (int32_t)v;
}

EXPORT void NtvRegisterStaffTypePeaks(uint8_t type, StaffTypePeaks peaks)
{
    tables.peaks[type] = peaks;
    tables.has_peaks[type] = 1;
}

EXPORT void NtvRegisterRandomRange(uint8_t id, RandomRange range)
{
    tables.range[id] = range;
    tables.has_range[id] = 1;
}

EXPORT void NtvRegisterStaffBaseRankRange(BaseRankRange range)
{
    if (tables.rank_range_count < 64) tables.rank_range[tables.rank_range_count++] = range;
}

EXPORT void NtvRegisterSectionLvLine(uint8_t lv, uint32_t line_point)
{
    tables.lv_line[lv] = line_point;
    tables.has_lv_line[lv] = 1;
}

EXPORT void NtvRegisterUniqueStaffParam(uint8_t id, UniqueStaffParam param)
{
    tables.unique[id] = param;
    tables.has_unique[id] = 1;
}

EXPORT void NtvRegisterMedalParam(uint8_t merit_medal_line_point, uint16_t power_up_point)
{
    tables.medal_power[merit_medal_line_point] = power_up_point;
    tables.has_medal[merit_medal_line_point] = 1;
}

EXPORT void NtvRegisterLanguageParam(LanguageParam param) { tables.language = param; }
EXPORT void NtvRegisterMoraleParam(MoraleParam param) { tables.morale = param; }
EXPORT void NtvRegisterStaffRace(uint32_t face_id, uint8_t race) { if (face_id < 1024) tables.race[face_id] = race; }
EXPORT void NtvRegisterContainerParam(ContainerParam param) { tables.container = param; }

EXPORT void NtvRegisterResourceParam(uint8_t id, ResourceParam param)
{
    tables.resource[id] = param;
    tables.has_resource[id] = 1;
}

EXPORT void NtvRegisterAutoResourceParam(uint8_t ocean_area_id, uint8_t rank, AutoResourceParam param)
{
    if (rank < 8) tables.auto_resource[ocean_area_id][rank] = param;
}

EXPORT void NtvRegisterCommandClusterBuildParam(uint8_t base_id, uint8_t grade, CommandClusterBuildParam param)
{
    if (grade >= 8) return;
    tables.build[base_id][grade] = param;
    tables.has_build[base_id][grade] = 1;
}

EXPORT void NtvRegisterFobSecurityCostParam(FobSecurityCostParam param) { tables.security_cost = param; }

EXPORT void NtvRegisterBaseDevSectionFuncPlatformExtentionParam(PlatformExtentionParam param)
{
    tables.extention = param;
    tables.has_extention = 1;
}

EXPORT void NtvRegisterMissionGettableDesign(uint16_t mission_id, uint16_t data_base_id)
{
    tables.mission_design[mission_id] = data_base_id;
    tables.has_mission_design[mission_id] = 1;
}

EXPORT void NtvRegisterSectionFuncRankLines(uint8_t section_func_id, SectionFuncRankLines lines)
{
    tables.func_lines[section_func_id] = lines;
    tables.has_func_lines[section_func_id] = 1;
}
