/*
 * Stand-in for the native rules plugin that the DllImport lines of src/TPP/ name (a plain
 * stand-in, not the game's rules): FOBs, clusters and base security.
 *
 * Clusters are addressed by the byte that BaseFobController packs, base * 7 + cluster. The
 * words the app sets are kept as they come and each field is read from and written into them:
 *   FOB svars          bits 0-9 TopologyType, 10-13 ColorId, 14-21 ocean area id,
 *                      22-29 ocean location index, 30 got
 *   cluster svars      bits 0-2 ClusterGrade, 3-4 ClusterBuildStatus, 5 new
 *   security svars     bits 0-7 security rank, 8-15 soldier StaffSectionRank, 16-23 soldier equip
 *                      grade (as stored, one above the shown grade), 24-25 SecuritySoldierEquipRange,
 *                      26 detail setting, 27 no-kill mode
 *   caution area svar  slot n (1..8) in bits 4(n-1)..4n-1, an ImportantCautionArea each; a cluster
 *                      keeps the one its special platform's SpecialPlatformParams brings
 * A platform's cost is, by FobSecurityCostParam, each soldier at soldierBasicGmp plus the
 * equipGrade GMP of the grade, and each other device at soldierBasicGmp. A cluster's security
 * rank is 0..10: ten times its built platforms' cost over the cost of all four platforms at
 * their limits and the top grade, rounded up. The count limits are a base count per device, the
 * special platform's higher, scaled by the BaseDevSectionFuncPlatformExtentionParam rate
 * (percent) of the base development section's function rank; the caution areas that can be set
 * are one more than the security section's function rank.
 */
#include "native.h"

enum { SOLDIER, IR_SENSOR, ANTITHEFT, CAMERA, DECOY, MINE, UAV };

static uint32_t fob_word[4];
static uint16_t cluster_word[CLUSTER_SLOTS];
static uint32_t security_word[CLUSTER_SLOTS], caution_word[CLUSTER_SLOTS];
static uint8_t counts[CLUSTER_SLOTS][4][7];

void security_reset(void)
{
    for (int f = 0; f < 4; f++) fob_word[f] = 0;
    for (int c = 0; c < CLUSTER_SLOTS; c++) {
        cluster_word[c] = 0;
        security_word[c] = caution_word[c] = 0;
        for (int p = 0; p < 4; p++) for (int k = 0; k < 7; k++) counts[c][p][k] = 0;
    }
}

static uint32_t field(uint32_t word, int shift, int bits) { return word >> shift & ((1u << bits) - 1); }
static void set_field(uint32_t *word, int shift, int bits, uint32_t value)
{
    uint32_t mask = ((1u << bits) - 1) << shift;
    *word = (*word & ~mask) | (value << shift & mask);
}
static void set_field16(uint16_t *word, int shift, int bits, uint32_t value)
{
    uint32_t w = *word;
    set_field(&w, shift, bits, value);
    *word = (uint16_t)w;
}

uint8_t cluster_grade(int slot) { return (uint8_t)field(cluster_word[slot & 255], 0, 3); }

EXPORT void NtvSetFobSvars(uint8_t fob, uint32_t word) { if (fob < 4) fob_word[fob] = word; }
static uint32_t fob_field(uint8_t fob, int shift, int bits) { return fob < 4 ? field(fob_word[fob], shift, bits) : 0; }
static void set_fob_field(uint8_t fob, int shift, int bits, uint32_t v) { if (fob < 4) set_field(&fob_word[fob], shift, bits, v); }
EXPORT uint16_t NtvGetFobSvarsTopologyType(uint8_t fob) { return fob < 4 ? (uint16_t)fob_field(fob, 0, 10) : 1023; }
EXPORT void NtvSetFobSvarsTopologyType(uint8_t fob, uint16_t type) { set_fob_field(fob, 0, 10, type); }
EXPORT uint8_t NtvGetFobSvarsColorId(uint8_t fob) { return (uint8_t)fob_field(fob, 10, 4); }
EXPORT void NtvSetFobSvarsColorId(uint8_t fob, uint8_t color) { set_fob_field(fob, 10, 4, color); }
EXPORT uint8_t NtvGetFobSvarsOceanAreaId(uint8_t fob) { return (uint8_t)fob_field(fob, 14, 8); }
EXPORT void NtvSetFobSvarsOceanAreaId(uint8_t fob, uint8_t area) { set_fob_field(fob, 14, 8, area); }
EXPORT uint8_t NtvGetFobSvarsOceanLocationIndex(uint8_t fob) { return (uint8_t)fob_field(fob, 22, 8); }
EXPORT void NtvSetFobSvarsOceanLocationIndex(uint8_t fob, uint8_t index) { set_fob_field(fob, 22, 8, index); }
EXPORT BOOL NtvGetFobSvarsGot(uint8_t fob) { return (BOOL)fob_field(fob, 30, 1); }
EXPORT void NtvSetFobSvarsGot(uint8_t fob, BOOL on) { set_fob_field(fob, 30, 1, on != 0); }

EXPORT void NtvSetSecurityClusterSvars(uint8_t cluster, uint16_t cluster_svars, uint32_t security_svars)
{
    cluster_word[cluster] = cluster_svars;
    security_word[cluster] = security_svars;
}

EXPORT void NtvSetSpecialPlatformSvars(uint8_t cluster, uint8_t platform, SpecialPlatformParams param)
{
    if (platform >= 4) return;
    for (int k = 0; k < 7; k++) counts[cluster][platform][k] = param.count[k];
    if (platform == 0) caution_word[cluster] = param.caution_area;
}

EXPORT uint8_t NtvGetClusterSvarsGrade(uint8_t c) { return cluster_grade(c); }
EXPORT void NtvSetClusterSvarsGrade(uint8_t c, uint8_t grade) { set_field16(&cluster_word[c], 0, 3, grade); }
EXPORT uint8_t NtvGetClusterSvarsBuildStatus(uint8_t c) { return (uint8_t)field(cluster_word[c], 3, 2); }
EXPORT void NtvSetClusterSvarsBuildStatus(uint8_t c, uint8_t status) { set_field16(&cluster_word[c], 3, 2, status); }
EXPORT BOOL NtvGetClusterSvarsNew(uint8_t c) { return (BOOL)field(cluster_word[c], 5, 1); }
EXPORT void NtvSetClusterSvarsNew(uint8_t c, BOOL on) { set_field16(&cluster_word[c], 5, 1, on != 0); }

EXPORT uint8_t NtvGetSecurityClusterSvarsSecurityRank(uint8_t c) { return (uint8_t)field(security_word[c], 0, 8); }
EXPORT void NtvSetSecurityClusterSvarsSecurityRank(uint8_t c, uint8_t rank) { set_field(&security_word[c], 0, 8, rank); }
EXPORT uint8_t NtvGetSecurityClusterSvarsSecuritySoldierRank(uint8_t c) { return (uint8_t)field(security_word[c], 8, 8); }
EXPORT void NtvSetSecurityClusterSvarsSecuritySoldierRank(uint8_t c, uint8_t rank) { set_field(&security_word[c], 8, 8, rank); }
EXPORT uint8_t NtvGetSecurityClusterSvarsSecuritySoldierEquipGrade(uint8_t c) { return (uint8_t)field(security_word[c], 16, 8); }
EXPORT void NtvSetSecurityClusterSvarsSecuritySoldierEquipGrade(uint8_t c, uint8_t grade) { set_field(&security_word[c], 16, 8, grade); }
EXPORT uint8_t NtvGetSecurityClusterSvarsSecuritySoldierEquipRange(uint8_t c) { return (uint8_t)field(security_word[c], 24, 2); }
EXPORT void NtvSetSecurityClusterSvarsSecuritySoldierEquipRange(uint8_t c, uint8_t range) { set_field(&security_word[c], 24, 2, range); }
EXPORT BOOL NtvGetSecurityClusterSvarsIsDetailSetting(uint8_t c) { return (BOOL)field(security_word[c], 26, 1); }
EXPORT void NtvSetSecurityClusterSvarsIsDetailSetting(uint8_t c, BOOL on) { set_field(&security_word[c], 26, 1, on != 0); }
EXPORT BOOL NtvGetSecurityClusterSvarsIsNoKillMode(uint8_t c) { return (BOOL)field(security_word[c], 27, 1); }
EXPORT void NtvSetSecurityClusterSvarsIsNoKillMode(uint8_t c, BOOL on) { set_field(&security_word[c], 27, 1, on != 0); }

EXPORT uint8_t NtvGetSecurityPlatformCautionAreaSlot(uint8_t c, uint8_t slot)
{
    return slot >= 1 && slot <= 8 ? (uint8_t)field(caution_word[c], 4 * (slot - 1), 4) : 0;
}
EXPORT void NtvSetSecurityPlatformCautionAreaSlot(uint8_t c, uint8_t slot, uint8_t area)
{
    if (slot >= 1 && slot <= 8) set_field(&caution_word[c], 4 * (slot - 1), 4, area);
}
EXPORT uint8_t NtvGetSettableCautionAreaSlotCount(void)
{
    uint8_t n = section_func_rank(SECTION_SECURITY) + 1;
    return n > 8 ? 8 : n;
}

static uint8_t get_count(uint8_t c, uint8_t p, int k) { return p < 4 ? counts[c][p][k] : 0; }
static void set_count(uint8_t c, uint8_t p, int k, uint8_t n) { if (p < 4) counts[c][p][k] = n; }
EXPORT uint8_t NtvGetSecurityPlatformSoldierCount(uint8_t c, uint8_t p) { return get_count(c, p, SOLDIER); }
EXPORT uint8_t NtvGetSecurityPlatformIrSensorCount(uint8_t c, uint8_t p) { return get_count(c, p, IR_SENSOR); }
EXPORT uint8_t NtvGetSecurityPlatformAntitheftCount(uint8_t c, uint8_t p) { return get_count(c, p, ANTITHEFT); }
EXPORT uint8_t NtvGetSecurityPlatformCameraCount(uint8_t c, uint8_t p) { return get_count(c, p, CAMERA); }
EXPORT uint8_t NtvGetSecurityPlatformDecoyCount(uint8_t c, uint8_t p) { return get_count(c, p, DECOY); }
EXPORT uint8_t NtvGetSecurityPlatformMineCount(uint8_t c, uint8_t p) { return get_count(c, p, MINE); }
EXPORT uint8_t NtvGetSecurityPlatformUavCount(uint8_t c, uint8_t p) { return get_count(c, p, UAV); }
EXPORT void NtvSetSecurityPlatformSoldierCount(uint8_t c, uint8_t p, uint8_t n) { set_count(c, p, SOLDIER, n); }
EXPORT void NtvSetSecurityPlatformIrSensorCount(uint8_t c, uint8_t p, uint8_t n) { set_count(c, p, IR_SENSOR, n); }
EXPORT void NtvSetSecurityPlatformAntitheftCount(uint8_t c, uint8_t p, uint8_t n) { set_count(c, p, ANTITHEFT, n); }
EXPORT void NtvSetSecurityPlatformCameraCount(uint8_t c, uint8_t p, uint8_t n) { set_count(c, p, CAMERA, n); }
EXPORT void NtvSetSecurityPlatformDecoyCount(uint8_t c, uint8_t p, uint8_t n) { set_count(c, p, DECOY, n); }
EXPORT void NtvSetSecurityPlatformMineCount(uint8_t c, uint8_t p, uint8_t n) { set_count(c, p, MINE, n); }
EXPORT void NtvSetSecurityPlatformUavCount(uint8_t c, uint8_t p, uint8_t n) { set_count(c, p, UAV, n); }

/* base counts: special platform, common platform; the antitheft locks by cluster category */
static uint8_t limit(int kind, uint8_t is_special, uint8_t category)
{
    static const uint8_t base[7][2] = { {8, 6}, {4, 3}, {0, 0}, {4, 3}, {4, 3}, {8, 6}, {2, 1} };
    static const uint8_t antitheft[7][2] = { {4, 2}, {2, 1}, {3, 2}, {3, 2}, {2, 1}, {2, 1}, {2, 1} };
    uint8_t rank = section_func_rank(SECTION_BASE_DEV);
    uint32_t rate = rank && tables.has_extention ? tables.extention.rate[rank - 1] : 100;
    uint32_t n = (kind == ANTITHEFT ? (category < 7 ? antitheft[category][!is_special] : 0) : base[kind][!is_special]) * rate / 100;
    return n > 255 ? 255 : (uint8_t)n;
}
EXPORT uint8_t NtvGetSecurityPlatformSoldierCountLimit(uint8_t s) { return limit(SOLDIER, s, 0); }
EXPORT uint8_t NtvGetSecurityPlatformIrSensorCountLimit(uint8_t s) { return limit(IR_SENSOR, s, 0); }
EXPORT uint8_t NtvGetSecurityPlatformAntitheftCountLimit(uint8_t s, uint8_t category) { return limit(ANTITHEFT, s, category); }
EXPORT uint8_t NtvGetSecurityPlatformCameraCountLimit(uint8_t s) { return limit(CAMERA, s, 0); }
EXPORT uint8_t NtvGetSecurityPlatformDecoyCountLimit(uint8_t s) { return limit(DECOY, s, 0); }
EXPORT uint8_t NtvGetSecurityPlatformMineCountLimit(uint8_t s) { return limit(MINE, s, 0); }
EXPORT uint8_t NtvGetSecurityPlatformUavCountLimit(uint8_t s) { return limit(UAV, s, 0); }

/* equip_grade is the stored grade, 1 for the first of the ten registered grades */
static int64_t cost(uint8_t equip_grade, const uint8_t *count)
{
    const FobSecurityCostParam *p = &tables.security_cost;
    int g = equip_grade < 1 ? 0 : equip_grade > 10 ? 9 : equip_grade - 1;
    int64_t total = (int64_t)count[SOLDIER] * (p->soldier_basic_gmp + p->equip_grade_gmp[g]);
    for (int k = IR_SENSOR; k <= UAV; k++) total += (int64_t)count[k] * p->soldier_basic_gmp;
    return total;
}

EXPORT int32_t NtvCalcSecurityCost(uint8_t equip_grade, BOOL is_no_kill_mode, SpecialPlatformParams param)
{
    (void)is_no_kill_mode;
    int64_t c = cost(equip_grade, param.count);
    return c > INT32_MAX ? INT32_MAX : c < INT32_MIN ? INT32_MIN : (int32_t)c;
}

static uint8_t cost_to_rank(int64_t c, uint8_t category)
{
    int64_t top = 0;
    for (int p = 0; p < 4; p++) {
        uint8_t full[7];
        for (int k = 0; k < 7; k++) full[k] = limit(k, p == 0, category);
        top += cost(10, full);
    }
    if (top <= 0 || c <= 0) return 0;
    return c >= top ? 10 : (uint8_t)((c * 10 + top - 1) / top);
}

EXPORT void NtvRefreshSvarsSecurityRank(void)
{
    for (int c = 0; c < 35; c++) {
        int64_t total = 0;
        for (int p = 0; p < cluster_grade(c) && p < 4; p++)
            total += cost((uint8_t)field(security_word[c], 16, 8), counts[c][p]);
        set_field(&security_word[c], 0, 8, cost_to_rank(total, c % 7));
    }
}
