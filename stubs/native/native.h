/*
 * Stand-in for the native rules plugin that the DllImport lines of src/TPP/ name (a plain
 * stand-in, not the game's rules): shared declarations.
 *
 * Marshalling, as the DllImport lines of src/TPP/ declare it (Cdecl, the default on Linux):
 * C# bool is the 4-byte BOOL (int32_t), enums pass as their underlying type (byte, TopologyType
 * as ushort), StringBuilder is an ANSI (UTF-8) buffer with the capacity the caller passes,
 * out/ref are pointers, arrays are the caller's buffer. The Regist structs below repeat the
 * FieldOffset layouts of src/TPP/MB/Regist/, src/TPP/MB/StaffData.cs and mgappScriptEnums.cs.
 */
#ifndef RULES_NATIVE_H
#define RULES_NATIVE_H

#include <stddef.h>
#include <stdint.h>

#define EXPORT __attribute__((visibility("default")))
#define BOOL int32_t

typedef struct { float rate[6]; } StaffTypePeaks;   /* combat, develop, base dev, support, spy, medical */
typedef struct { float min_rate, offset_rate; } RandomRange;
typedef struct {
    uint16_t total_section_lv;
    uint8_t rate[10];                       /* G, F, E, D, C, B, A, S, SP, SPP */
} BaseRankRange;
typedef struct {
    uint64_t name_code;
    uint32_t face_id;
    uint16_t mission_id, skill_id;
    uint16_t point[6];                      /* combat, develop, base dev, support, spy, medical */
    uint8_t morale_enmity, condition, bad_condition_weight, use_face_id, is_enmity;
    uint8_t lang[5];                        /* English, Russian, Pashto, Kikongo, Afrikaans */
} UniqueStaffParam;
typedef struct { uint8_t spread_rate[4], spread_time_minute, kikongo[7]; } LanguageParam;
typedef struct {
    int32_t heroic_points[4];
    uint8_t defection_rate[16], power_up_point[16];
    uint8_t morale_time_minute, defection_count_limit, defection_line_staff_count;
    uint8_t base_move_rate, red_move_rate;
    int8_t red_move_value;
} MoraleParam;
typedef struct {
    int32_t per_container[5][3];            /* rows fuel, biotic, common, minor, precious; white, red, yellow */
    uint8_t usable_rate, red_rate, yellow_rate;
} ContainerParam;
typedef struct { int32_t base_sale_price; } ResourceParam;
typedef struct { int32_t count; uint8_t rate[5]; } AutoResourceParam;
typedef struct {
    int32_t gmp, resource_a_count, resource_b_count;
    uint16_t time_minute;
    uint8_t resource_a, resource_b, enabled_a, enabled_b;
    uint8_t add_limit[7];                   /* combat, develop, base dev, support, spy, medical, security */
} CommandClusterBuildParam;
typedef struct { int32_t soldier_basic_gmp, equip_grade_gmp[10]; } FobSecurityCostParam;
typedef struct { uint8_t rate[7]; } PlatformExtentionParam;   /* ranks F..S */
typedef struct { uint8_t line[7]; } SectionFuncRankLines;     /* ranks F..S */
typedef struct {
    uint32_t caution_area;
    uint8_t count[7];                       /* soldier, IR sensor, antitheft, camera, decoy, mine, UAV */
} SpecialPlatformParams;
typedef struct {
    uint64_t first_name, last_name;
    uint16_t point[6];
    uint8_t skill_id;
} StaffSeedParam;
typedef struct { uint8_t lang, profic; } StaffViewLangParam;
typedef struct {
    int32_t total;
    uint8_t count[5][3];                    /* common, minor, precious, fuel, biotic; white, red, yellow */
    uint8_t nuclear;
} MbsContainerCountParam;
typedef struct {
    uint32_t total;
    uint8_t count[5][4];                    /* gun east, gun west, mortar, AA east, AA west; SP, common 1-3 */
} MbsPlacementCountParam;

/* enum values of src/TPP/MB/mgappScriptEnums.cs */
enum { SECTION_WAIT, SECTION_COMBAT, SECTION_DEVELOP, SECTION_BASE_DEV, SECTION_SUPPORT, SECTION_SPY,
       SECTION_MEDICAL, SECTION_SECURITY, SECTION_HOSPITAL, SECTION_PRISON, SECTION_SEPARATION,
       SECTION_COUNT_MAX, SECTION_INVALID = 15 };
enum { STAFF_TYPE_NORMAL = 1, STAFF_TYPE_UNIQUE = 63 };
enum { RANK_G, RANK_SPP = 9, RANK_INVALID = 10 };
#define STAFF_COUNT_MAX 3500
#define POINT_MIN 5
#define POINT_MAX 512
#define CLUSTER_SLOTS 256                   /* the packed byte base * 7 + cluster, as BaseFobController packs it */
#define GMP_MAX 999999990                   /* the cap that ResourcesSaleWindow shows */

/* the registered tables (state.c) */
struct Tables {
    StaffTypePeaks peaks[256]; uint8_t has_peaks[256];
    RandomRange range[256]; uint8_t has_range[256];
    BaseRankRange rank_range[64]; int rank_range_count;
    uint32_t lv_line[256]; uint8_t has_lv_line[256];
    UniqueStaffParam unique[256]; uint8_t has_unique[256];
    uint16_t medal_power[256]; uint8_t has_medal[256];
    LanguageParam language; MoraleParam morale;
    uint8_t race[1024];
    ContainerParam container;
    ResourceParam resource[256]; uint8_t has_resource[256];
    AutoResourceParam auto_resource[256][8];
    CommandClusterBuildParam build[256][8]; uint8_t has_build[256][8];
    FobSecurityCostParam security_cost;
    PlatformExtentionParam extention; int has_extention;
    uint16_t mission_design[65536]; uint8_t has_mission_design[65536];
    SectionFuncRankLines func_lines[256]; uint8_t has_func_lines[256];
};
extern struct Tables tables;

/* state.c */
void gmp_add(int64_t amount);

/* text.c */
uint64_t text_code(const char *text);
uint64_t text_codef(const char *fmt, ...) __attribute__((format(printf, 1, 2)));
void copy_text(char *buf, uint32_t size, const char *text);

/* staff.c */
void staff_reset(void);
int staff_count(void);
int staff_genuine(int i);
int staff_section(int i);
int staff_checked(int i);
uint16_t staff_section_point(int i, int section);
uint8_t point_to_rank(uint32_t point);

/* section.c */
void section_reset(void);
uint32_t section_total(int section, int checked_only, int unchecked_only);
uint8_t section_lv(int section);
uint16_t section_limit(int section);
uint32_t staff_limit_total(void);
int section_open(int section);
uint8_t section_func_rank(int section);

/* resource.c */
void resource_reset(void);

/* security.c */
void security_reset(void);
uint8_t cluster_grade(int cluster_slot);

#endif
