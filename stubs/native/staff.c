/*
 * Stand-in for the native rules plugin that the DllImport lines of src/TPP/ name (a plain
 * stand-in, not the game's rules): staff, their skills, and the mission database look-ups.
 *
 * Each staff member is kept as the four words the server hands out and gets back (header,
 * seed, status_s, status_n); every field is read from and written into these bits:
 *   header    bits 0-5 StaffType (0 is refused), 6-13 unique type id (for STAFF_TYPE_UNIQUE),
 *             14-17 base rank (StaffSectionRank G..SPP), 18-20 StaffRandomRangeId,
 *             21 female, 22-31 face id
 *   seed      bits 0-29 six 5-bit spreads (0..31) for combat, develop, base dev, support, spy,
 *             medical
 *   status_s  bits 0-3 current Section, 4-10 skill id, 11 special contract, 12 cross medal,
 *             13 honor medal, 14 merit medal, 15 locked (on a mission), 16-20 languages
 *             (English, Russian, Pashto, Kikongo, Afrikaans), 21-22 StaffCondition
 *   status_n  bit 0 check box, bit 1 remove flag
 * A unique staff member's points, skill, name, face and languages come from its registered
 * UniqueStaffParam. Any other member's point in a section is its base rank's mid point
 * (5 + 51 * rank + 25) times the StaffTypePeaks rate of its type times
 * (minRate + offsetRate * spread / 31) of its RandomRange. Medals add the MedalParam powerUpPoint
 * of the highest meritMedalLinePoint up to its medal count. Points stay within 5..512 and the
 * ranks G..SPP split that range into bands of 51 points.
 */
#include <stdlib.h>
#include "native.h"

#define F_SPECIAL (1u << 11)
#define F_CROSS (1u << 12)
#define F_HONOR (1u << 13)
#define F_MERIT (1u << 14)
#define F_LOCKED (1u << 15)
#define N_CHECK 1u
#define N_REMOVE 2u
enum { UNIQUE_OCELOT_ACTIVE = 1, UNIQUE_OCELOT_DEACTIVE, UNIQUE_MILLER_ACTIVE, UNIQUE_MILLER_DEACTIVE,
       UNIQUE_QUIET, UNIQUE_KANTOKU };

typedef struct { uint32_t header, seed, status_s; uint16_t status_n; uint8_t valid; } Staff;
static Staff staff[STAFF_COUNT_MAX];
static int count;
static uint8_t sort_key[256], sort_dir[256];
static uint64_t random_state = 88172645463325252ull;

static const char *const lang_names[] = { "English", "Russian", "Pashto", "Kikongo", "Afrikaans" };
static const char *const point_names[] = { "Combat", "Develop", "Base Dev", "Support", "Spy", "Medical" };

void staff_reset(void)
{
    for (int i = 0; i < STAFF_COUNT_MAX; i++) staff[i] = (Staff){0};
    count = 0;
    for (int i = 0; i < 256; i++) sort_key[i] = sort_dir[i] = 0;
}

static uint32_t next_random(void)
{
    random_state = random_state * 6364136223846793005ull + 1442695040888963407ull;
    return (uint32_t)(random_state >> 33);
}

int staff_count(void) { return count; }
int staff_genuine(int i) { return i >= 0 && i < count && staff[i].valid; }
static Staff *get(int i) { return staff_genuine(i) ? &staff[i] : NULL; }
static int type_of(const Staff *s) { return s->header & 63; }
static int unique_id(const Staff *s) { return (s->header >> 6) & 255; }
static int base_rank(const Staff *s) { return (s->header >> 14) & 15; }
static int face_of(const Staff *s) { return s->header >> 22; }
static int medals(const Staff *s) { return !!(s->status_s & F_CROSS) + !!(s->status_s & F_HONOR) + !!(s->status_s & F_MERIT); }
static const UniqueStaffParam *unique_of(const Staff *s)
{
    return type_of(s) == STAFF_TYPE_UNIQUE && tables.has_unique[unique_id(s)] ? &tables.unique[unique_id(s)] : NULL;
}
static int section_of(const Staff *s) { return s->status_s & 15; }
static int skill_of(const Staff *s)
{
    const UniqueStaffParam *u = unique_of(s);
    return u ? (uint8_t)u->skill_id : (s->status_s >> 4) & 127;
}
int staff_section(int i) { Staff *s = get(i); return s ? section_of(s) : SECTION_INVALID; }
int staff_checked(int i) { Staff *s = get(i); return s && (s->status_n & N_CHECK); }

uint8_t point_to_rank(uint32_t point)
{
    uint32_t r = point < POINT_MIN ? 0 : (point - POINT_MIN) / 51;
    return r > RANK_SPP ? RANK_SPP : (uint8_t)r;
}

/* point in one of the six sections that have their own point (0 combat .. 5 medical) */
static uint16_t point6(const Staff *s, int k)
{
    double p;
    const UniqueStaffParam *u = unique_of(s);
    if (u) {
        p = u->point[k];
    } else {
        int type = type_of(s), range = (s->header >> 18) & 7;
        double peak_rate = tables.has_peaks[type] ? tables.peaks[type].rate[k] : 1.0;
        double min = tables.has_range[range] ? tables.range[range].min_rate : 1.0;
        double offset = tables.has_range[range] ? tables.range[range].offset_rate : 0.0;
        p = (POINT_MIN + 51 * base_rank(s) + 25) * peak_rate * (min + offset * ((s->seed >> (5 * k)) & 31) / 31.0);
    }
    for (int line = medals(s); line >= 1; line--)
        if (tables.has_medal[line]) { p += tables.medal_power[line]; break; }
    return p < POINT_MIN ? POINT_MIN : p > POINT_MAX ? POINT_MAX : (uint16_t)p;
}

/* Security counts the combat point; sections without a point of their own count the best one. */
static uint16_t section_point(const Staff *s, int section)
{
    if (section >= SECTION_COMBAT && section <= SECTION_MEDICAL) return point6(s, section - 1);
    if (section == SECTION_SECURITY) return point6(s, 0);
    uint16_t best = POINT_MIN;
    for (int k = 0; k < 6; k++) if (point6(s, k) > best) best = point6(s, k);
    return best;
}
uint16_t staff_section_point(int i, int section) { Staff *s = get(i); return s ? section_point(s, section) : 0; }

EXPORT BOOL NtvDataToSetStaff(uint16_t index, uint32_t header, uint32_t seed, uint32_t status_s, uint16_t status_n)
{
    Staff s = { header, seed, status_s, status_n, 1 };
    int type = type_of(&s);
    if (index >= count || (!(type >= 1 && type <= 7) && type != 17 && type != STAFF_TYPE_UNIQUE)) return 0;
    if (type == STAFF_TYPE_UNIQUE && !tables.has_unique[unique_id(&s)]) return 0;
    if (base_rank(&s) > RANK_SPP || section_of(&s) >= SECTION_COUNT_MAX) return 0;
    staff[index] = s;
    return 1;
}

EXPORT uint16_t NtvAddDefaultStaff(BOOL *success)
{
    uint32_t limit = staff_limit_total();
    *success = 0;
    if (count >= (int)limit || count >= STAFF_COUNT_MAX) return 0;
    /* the base rank is drawn with the rates of the StaffBaseRankRange row for the sections' total level */
    uint32_t total_lv = 0;
    for (int sec = SECTION_COMBAT; sec <= SECTION_SECURITY; sec++) total_lv += section_lv(sec);
    const BaseRankRange *row = NULL;
    for (int r = 0; r < tables.rank_range_count; r++)
        if (tables.rank_range[r].total_section_lv <= total_lv && (!row || tables.rank_range[r].total_section_lv >= row->total_section_lv))
            row = &tables.rank_range[r];
    uint32_t rank = 0, sum = 0;
    for (int k = 0; row && k < 10; k++) sum += row->rate[k];
    if (sum) {
        uint32_t pick = next_random() % sum;
        while (pick >= row->rate[rank]) pick -= row->rate[rank++];
    }
    uint32_t r = next_random();
    staff[count] = (Staff){ STAFF_TYPE_NORMAL | 255u << 6 | rank << 14 | (r & 1) << 21 | (r >> 1) % 1024 << 22,
                            next_random() & 0x3fffffff, SECTION_WAIT, 0, 1 };
    *success = 1;
    return (uint16_t)count++;
}

EXPORT void NtvRemoveStaffAll(void) { staff_reset(); }

EXPORT void NtvSetStaffCount(uint16_t n)
{
    if (n > STAFF_COUNT_MAX) n = STAFF_COUNT_MAX;
    for (int i = count < n ? count : n; i < STAFF_COUNT_MAX; i++) staff[i] = (Staff){0};
    count = n;
}

EXPORT uint16_t NtvGetStaffCount(void) { return (uint16_t)count; }
EXPORT uint16_t NtvGetStaffCountLimit(void) { return (uint16_t)staff_limit_total(); }

EXPORT uint16_t NtvGetSpecialContractStaffCount(void)
{
    uint16_t n = 0;
    for (int i = 0; i < count; i++) n += staff[i].valid && (staff[i].status_s & F_SPECIAL);
    return n;
}
/* a tenth of the staff limit */
EXPORT uint16_t NtvGetSpecialContractStaffCountLimit(void) { return (uint16_t)(staff_limit_total() / 10); }

EXPORT uint32_t NtvGetHeader(uint16_t i) { Staff *s = get(i); return s ? s->header : 0; }
EXPORT uint32_t NtvGetSeed(uint16_t i) { Staff *s = get(i); return s ? s->seed : 0; }
EXPORT uint32_t NtvGetStatusSync(uint16_t i) { Staff *s = get(i); return s ? s->status_s : 0; }
EXPORT uint16_t NtvGetStatusNoSync(uint16_t i) { Staff *s = get(i); return s ? s->status_n : 0; }
EXPORT BOOL NtvCheckGenuineStaff(uint16_t i) { return staff_genuine(i); }
EXPORT uint8_t NtvGetStaffStaffType(uint16_t i) { Staff *s = get(i); return s ? type_of(s) : 0; }

/* The staff id is the header and seed words side by side (never 0: a genuine header has a type). */
EXPORT uint64_t NtvStaffIndexToStaffId(uint16_t i)
{
    Staff *s = get(i);
    return s ? (uint64_t)s->header << 32 | s->seed : 0;
}

static void face_of_id(uint64_t staff_id, uint32_t *face, uint32_t *type)
{
    Staff s = { (uint32_t)(staff_id >> 32), (uint32_t)staff_id, 0, 0, 1 };
    const UniqueStaffParam *u = unique_of(&s);
    *face = u && u->use_face_id ? u->face_id : (uint32_t)face_of(&s);
    *type = tables.race[*face % 1024];          /* the face's registered StaffRace */
}

EXPORT void NtvStaffIdToFaceId(uint64_t staff_id, uint32_t *out_face_id, uint32_t *out_face_type)
{
    face_of_id(staff_id, out_face_id, out_face_type);
}

EXPORT uint64_t NtvStaffIdToFaceFileNameCode(uint64_t staff_id)
{
    uint32_t face, type;
    if (!staff_id) return 0;
    face_of_id(staff_id, &face, &type);
    return text_codef("ui/face/ui_face_%03u_%u.ftex", face, type);
}

/* skills 1-12 combat, 13-24 develop, 25-36 base dev, 37-48 support, 49-60 spy, 61-72 medical */
static int skill_group(uint8_t skill) { return skill ? (skill - 1) / 12 : -1; }
EXPORT BOOL NtvIsCombatSkill(uint8_t skill) { return skill_group(skill) == 0; }
EXPORT BOOL NtvIsDevelopSkill(uint8_t skill) { return skill_group(skill) == 1; }
EXPORT BOOL NtvIsBaseDevSkill(uint8_t skill) { return skill_group(skill) == 2; }
EXPORT BOOL NtvIsSupportSkill(uint8_t skill) { return skill_group(skill) == 3; }
EXPORT BOOL NtvIsSpySkill(uint8_t skill) { return skill_group(skill) == 4; }
EXPORT BOOL NtvIsMedicalSkill(uint8_t skill) { return skill_group(skill) == 5; }

EXPORT uint64_t NtvGetSkillNameCode(uint8_t skill)
{
    int g = skill_group(skill);
    return g >= 0 && g < 6 ? text_codef("%s Skill %u", point_names[g], (skill - 1) % 12 + 1) : 0;
}

EXPORT uint64_t NtvGetLangNameCode(uint8_t lang)
{
    return lang >= 1 && lang <= 5 ? text_code(lang_names[lang - 1]) : lang ? text_codef("Language %u", lang) : 0;
}

EXPORT void NtvGetStaffSeedParam(StaffSeedParam *out, uint16_t i)
{
    Staff *s = get(i);
    *out = (StaffSeedParam){0};
    if (!s) return;
    const UniqueStaffParam *u = unique_of(s);
    out->first_name = u ? u->name_code : text_code("Staff");
    out->last_name = u ? 0 : text_codef("No.%u", i + 1);
    for (int k = 0; k < 6; k++) out->point[k] = point6(s, k);
    out->skill_id = (uint8_t)skill_of(s);
}

/* The caller's buffer holds 15 entries. */
EXPORT uint32_t NtvGetStaffViewLangParams(StaffViewLangParam *out, uint16_t i)
{
    Staff *s = get(i);
    uint32_t n = 0;
    if (!s) return 0;
    const UniqueStaffParam *u = unique_of(s);
    for (int k = 0; k < 5; k++)
        if (u ? u->lang[k] : s->status_s >> (16 + k) & 1) out[n++] = (StaffViewLangParam){ (uint8_t)(k + 1), 2 };
    return n;
}

EXPORT uint16_t NtvGetStaffSectionPoint(uint16_t i) { Staff *s = get(i); return s ? section_point(s, section_of(s)) : POINT_MIN; }
EXPORT BOOL NtvIsFemaleStaff(uint16_t i) { Staff *s = get(i); return s && (s->header >> 21 & 1); }
EXPORT BOOL NtvGetStaffCrossMedal(uint16_t i) { Staff *s = get(i); return s && (s->status_s & F_CROSS); }
EXPORT BOOL NtvGetStaffHonorMedal(uint16_t i) { Staff *s = get(i); return s && (s->status_s & F_HONOR); }
EXPORT BOOL NtvGetStaffMeritMedal(uint16_t i) { Staff *s = get(i); return s && (s->status_s & F_MERIT); }
EXPORT BOOL NtvIsLockedStaff(uint16_t i) { Staff *s = get(i); return s && (s->status_s & F_LOCKED); }
EXPORT BOOL NtvCanSpecialContract(uint16_t i) { Staff *s = get(i); return s && !unique_of(s) && !(s->status_n & N_REMOVE); }
EXPORT BOOL NtvIsCheckableStaffCheckBox(uint16_t i) { Staff *s = get(i); return s && !(s->status_s & F_LOCKED) && !(s->status_n & N_REMOVE); }
EXPORT BOOL NtvCanFireStaff(uint16_t i) { Staff *s = get(i); return s && !unique_of(s) && !(s->status_s & F_LOCKED); }

/* up mark: the rank in that section is above the member's base rank */
EXPORT BOOL NtvIsUpperSectionRank(uint16_t i, uint8_t section)
{
    Staff *s = get(i);
    return s && point_to_rank(section_point(s, section)) > base_rank(s);
}

static void set_bits(uint32_t *word, uint32_t mask, uint32_t value) { *word = (*word & ~mask) | (value & mask); }

EXPORT uint8_t NtvGetStaffCurrentSection(uint16_t i) { return (uint8_t)staff_section(i); }
EXPORT void NtvSetStaffCurrentSection(uint16_t i, uint8_t section)
{
    Staff *s = get(i);
    if (s && section < SECTION_COUNT_MAX) set_bits(&s->status_s, 15, section);
}
EXPORT BOOL NtvGetStaffSpecialContract(uint16_t i) { Staff *s = get(i); return s && (s->status_s & F_SPECIAL); }
EXPORT void NtvSetStaffSpecialContract(uint16_t i, BOOL on) { Staff *s = get(i); if (s) set_bits(&s->status_s, F_SPECIAL, on ? F_SPECIAL : 0); }
EXPORT BOOL NtvGetStaffCheckBox(uint16_t i) { return staff_checked(i); }
EXPORT void NtvSetStaffCheckBox(uint16_t i, BOOL on) { Staff *s = get(i); if (s) s->status_n = on ? s->status_n | N_CHECK : s->status_n & ~N_CHECK; }
EXPORT BOOL NtvGetStaffRemoveFlag(uint16_t i) { Staff *s = get(i); return s && (s->status_n & N_REMOVE); }
EXPORT void NtvSetStaffRemoveFlag(uint16_t i, BOOL on) { Staff *s = get(i); if (s) s->status_n = on ? s->status_n | N_REMOVE : s->status_n & ~N_REMOVE; }

static BOOL is_unique(uint16_t i, int id) { Staff *s = get(i); return s && unique_of(s) && unique_id(s) == id; }
EXPORT BOOL NtvIsActiveOcelot(uint16_t i) { return is_unique(i, UNIQUE_OCELOT_ACTIVE); }
EXPORT BOOL NtvIsDeactiveOcelot(uint16_t i) { return is_unique(i, UNIQUE_OCELOT_DEACTIVE); }
EXPORT BOOL NtvIsActiveMiller(uint16_t i) { return is_unique(i, UNIQUE_MILLER_ACTIVE); }
EXPORT BOOL NtvIsDeactiveMiller(uint16_t i) { return is_unique(i, UNIQUE_MILLER_DEACTIVE); }
EXPORT BOOL NtvIsQuiet(uint16_t i) { return is_unique(i, UNIQUE_QUIET); }
EXPORT BOOL NtvIsKantoku(uint16_t i) { return is_unique(i, UNIQUE_KANTOKU); }

/* Moves the checked staff into the section while it has room (staff already there stay), clears
 * their check boxes and returns how many are now assigned there. */
EXPORT uint32_t NtvAssignSectionCheckBoxStaff(uint8_t to)
{
    uint32_t assigned = 0;
    if (to >= SECTION_COUNT_MAX || !section_open(to)) return 0;
    int in_section = 0, limit = section_limit(to);
    for (int i = 0; i < count; i++) in_section += staff[i].valid && section_of(&staff[i]) == to;
    for (int i = 0; i < count; i++) {
        Staff *s = &staff[i];
        if (!s->valid || !(s->status_n & N_CHECK)) continue;
        if (section_of(s) != to) {
            if (in_section >= limit) continue;
            set_bits(&s->status_s, 15, to);
            in_section++;
        }
        s->status_n &= ~N_CHECK;
        assigned++;
    }
    return assigned;
}

/* SECTION_COUNT_MAX counts the checked staff of every section */
EXPORT uint32_t NtvGetCountByCheckBoxStaffInSection(uint8_t section)
{
    uint32_t n = 0;
    for (int i = 0; i < count; i++)
        n += staff[i].valid && (staff[i].status_n & N_CHECK) && (section == SECTION_COUNT_MAX || section_of(&staff[i]) == section);
    return n;
}

EXPORT uint8_t NtvGetStaffSortKey(uint8_t target) { return sort_key[target]; }
EXPORT void NtvSetStaffSortKey(uint8_t target, uint8_t key) { sort_key[target] = key; }
EXPORT uint8_t NtvGetStaffSortDir(uint8_t target) { return sort_dir[target]; }
EXPORT void NtvSetStaffSortDir(uint8_t target, uint8_t dir) { sort_dir[target] = dir; }

/* StaffSortKey: NEW, COMBAT..MEDICAL, SKILL, SPECIAL, DEPLOY, MEDAL, ENMITY, CONDITION */
static int64_t sort_value(int i, int key)
{
    Staff *s = get(i);
    if (!s) return -1;
    const UniqueStaffParam *u = unique_of(s);
    switch (key) {
    case 0: return i;
    case 1: case 2: case 3: case 4: case 5: case 6: return point6(s, key - 1);
    case 7: return skill_of(s);
    case 8: return !!(s->status_s & F_SPECIAL);
    case 9: return !!(s->status_s & F_LOCKED);
    case 10: return medals(s);
    case 11: return u ? u->morale_enmity : 0;
    case 12: return u ? u->condition : (s->status_s >> 21) & 3;
    }
    return 0;
}

static int sorting_key, sorting_dir;
static int compare(const void *a, const void *b)
{
    int i = *(const uint16_t *)a, j = *(const uint16_t *)b;
    int64_t x = sort_value(i, sorting_key), y = sort_value(j, sorting_key);
    if (x != y) return (x < y) == (sorting_dir == 0) ? -1 : 1;
    return i - j;
}

/* Orders the caller's indexes by the key, ascending or descending; equal values keep index order. */
EXPORT void NtvSortStaffList(uint16_t *indexes, uint16_t n, uint8_t key, uint8_t target, uint8_t dir)
{
    (void)target;
    sorting_key = key;
    sorting_dir = dir;
    qsort(indexes, n, sizeof *indexes, compare);
}

/* the skills of the registered unique staff who come with that mission */
EXPORT uint32_t NtvGetSkillListInMission(uint8_t *out, uint32_t size, uint16_t mission_id)
{
    uint32_t n = 0;
    for (int id = 0; id < 256 && n < size; id++)
        if (tables.has_unique[id] && tables.unique[id].mission_id == mission_id && tables.unique[id].skill_id)
            out[n++] = (uint8_t)tables.unique[id].skill_id;
    return n;
}

EXPORT uint16_t NtvGetMissionGettableDesign(uint16_t mission_id)
{
    return tables.has_mission_design[mission_id] ? tables.mission_design[mission_id] : 0xFFFF;
}
EXPORT uint64_t NtvGetDataBaseNameLangMessageId(uint16_t id) { return text_codef("Database %u", id); }
EXPORT uint64_t NtvGetDataBaseIconTexturePathId(uint16_t id) { return text_codef("ui/database/db_icon_%05u.ftex", id); }
