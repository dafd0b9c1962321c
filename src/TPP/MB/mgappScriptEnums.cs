/*
 * Declares shared constants and fixed-layout records for mother base and FOB data: numeric result
 * codes, UI icon indexes, and cluster, section, staff, resource and league enums, plus structs
 * whose fields sit at explicit byte offsets. None of it has behaviour of its own. Most enums rely
 * on implicit numbering, and several line up by value with one another: ClusterCategory with
 * ClusterArrayIndex, Section with StaffSortTarget, and FobId with BaseId. Inserting or reordering
 * a member therefore shifts every later value. The structs use LayoutKind.Explicit, so each
 * field's offset is fixed by its FieldOffset attribute and not chosen by the runtime.
 */
using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// mgappステータスコード
/// </summary>
public enum mgappErrorCode {
    /// <summary>
    /// Sentinel below every code in the enum; the lowest named code is -701. A value strictly
    /// between this and mgappErrorCode_end falls in the declared range, though that range also
    /// holds unnamed integers.
    /// </summary>
    mgappErrorCode_start = -1000,

    /// <summary>
    /// The network codes come in blocks, one per operation. Each block starts at a multiple of -100
    /// minus one and counts upward by one from there. For example, broadcast runs from -101 to -94
    /// and connect from -201 to -194.
    /// </summary>
    MGSGZ_PS3_NET_ERROR_BROADCAST_PLATFORM_ERROR = -101,
    MGSGZ_PS3_NET_ERROR_BROADCAST_NOT_FOUND = -100,
    MGSGZ_PS3_NET_ERROR_BROADCAST_INVALID_DATA = -99,
    MGSGZ_PS3_NET_ERROR_BROADCAST_CONNECTED = -98,
    MGSGZ_PS3_NET_ERROR_BROADCAST_INVALID_SIGNATURE = -97,
    MGSGZ_PS3_NET_ERROR_BROADCAST_XONE_NOT_FOUND = -96,
    MGSGZ_PS3_NET_ERROR_BROADCAST_PS4_FAILED = -95,
    MGSGZ_PS3_NET_ERROR_BROADCAST_CANCELED = -94,
    MGSGZ_PS3_NET_ERROR_CONNECT_PLATFORM_ERROR = -201,
    MGSGZ_PS3_NET_ERROR_CONNECT_NO_HOST = -200,
    MGSGZ_PS3_NET_ERROR_CONNECT_INVALID_HOST = -199,
    MGSGZ_PS3_NET_ERROR_CONNECT_CONNECTED = -198,
    MGSGZ_PS3_NET_ERROR_CONNECT_CONNECT_ERROR = -197,
    MGSGZ_PS3_NET_ERROR_CONNECT_INVALID_LIVEID = -196,
    MGSGZ_PS3_NET_ERROR_CONNECT_NOT_RUN_MGSGZ = -195,
    MGSGZ_PS3_NET_ERROR_CONNECT_XONE_NOT_RUN_MGSGZ = -194,
    MGSGZ_PS3_NET_ERROR_PROC_INVALID_DATA = -301,
    MGSGZ_PS3_NET_ERROR_PROC_NO_RESPONCE = -300,
    MGSGZ_PS3_NET_ERROR_PROC_INVALID_DATA_CIPHER = -299,
    MGSGZ_PS3_NET_ERROR_PROC_INVALID_HARD = -298,
    MGSGZ_PS3_NET_ERROR_PROC_NO_ONLINE_ACCOUNT = -297,
    MGSGZ_PS3_NET_ERROR_PROC_OFFLINE_MODE = -296,
    MGSGZ_PS3_NET_ERROR_PROC_INVALID_USER = -295,
    MGSGZ_PS3_NET_ERROR_PROC_XONE_TITLE_INACTIVE = -294,
    MGSGZ_PS3_NET_ERROR_PROC_PS4_DISCONNECT = -293,
    MGSGZ_PS3_NET_ERROR_RECV_PLATFORM_ERROR = -401,
    MGSGZ_PS3_NET_ERROR_RECV_CLOSE = -400,
    MGSGZ_PS3_NET_ERROR_RECV_RECV_ERROR = -399,
    MGSGZ_PS3_NET_ERROR_RECV_TOO_LARGE = -398,
    MGSGZ_PS3_NET_ERROR_SEND_PLATFORM_ERROR = -501,
    MGSGZ_PS3_NET_ERROR_SEND_CLOSE = -500,
    MGSGZ_PS3_NET_ERROR_SEND_SEND_ERROR = -499,
    MGSGZ_PS3_NET_ERROR_SEND_TOO_LARGE = -498,
    MGSGZ_PS3_NET_ERROR_CLOSE_CLOSE = -601,
    MGSGZ_PS3_NET_ERROR_SIGNIN_FAILED = -701,
    MGSGZ_PS3_NET_ERROR_SIGNIN_CANCELED = -700,

    /// <summary>
    /// Zero means success. The security and format results below it are small negatives, and the
    /// internal data-size results start at -256 and count downward.
    /// </summary>
    RESULT_OK = 0x00,
    RESULT_NO_SECURITY_INFO = -1,
    RESULT_INVALID_SIGNATURE = -2,
    RESULT_INVALID_FORMAT = -3,
    RESULT_INTERNAL_ERROR_NOT_ENOUGH_DATA = -256,
    RESULT_INTERNAL_ERROR_BUFFER_SIZE = -257,
    RESULT_INTERNAL_ERROR_dst_SIZE = -258,

    RESULT_E_SAVE_IMAGE = 2001,
    RESULT_E_POST_IMAGE = 2002,

    
    RESULT_E_NONETWORK = 4000,
    RESULT_E_NOWIFI = 4001,
    RESULT_E_INTERNET = 4002,
    RESULT_E_PSN_CERTIFY = 5000,
    RESULT_E_PSN_TICKET = 5500,
    RESULT_E_TCM_SERVER = 5501,
    RESULT_E_TCM_CERTIFY = 5502,
    RESULT_E_NOT_FOUND_IN_DB = 5503, /// DBない
    RESULT_E_USER_ABORT = 5504,/// ユーザによるタグ消去
    RESULT_E_TMS = 5505,/// TMSエラー
    RESULT_E_XUID = 5506,
    RESULT_E_JSON_FORMAT = 5550,
    RESULT_E_JSON_NO_ITEM = 5551,
    RESULT_E_NOT_FOUND = 5560,
    
    /// <summary>
    /// Shares the value 5000 with RESULT_E_PSN_CERTIFY, so the two compare equal and a switch can
    /// carry a case label for only one of them. Formatting 5000 as text may yield either name.
    /// </summary>
    RESULT_E_X1_CERTIFY = 5000,
    RESULT_E_X1_NO_USER = 5700,
    RESULT_E_X1_INVALID_KEY = 5701,
    RESULT_E_PS4_NO_USER = 5800,

    RESULT_E_TAPE_NO_NETWORK = 7001,
    RESULT_W_TAPE_MUTE = 7002,
    RESULT_E_TAPE_NO_PLATFORM = 7003,
    RESULT_E_TAPE_NO_AUTH = 7004,
    RESULT_E_TAPE_TAPEFLAG_SERVER = 7005,
    RESULT_E_TAPE_TAPEFLAG_FAILED = 7006,
    RESULT_E_TAPE_TAPEFLAG_BROKEN = 7007,
    RESULT_E_TAPE_NO_DB = 7008,
    RESULT_E_TAPE_DL_SERVER = 7009,
    RESULT_E_TAPE_DL_FAILED = 7010,
    RESULT_E_TAPE_DL_BROKEN = 7011,
    RESULT_E_TAPE_PLAY_FAILED = 7012,
    RESULT_E_TAPE_DL_MEMORY = 7013,

    RESULT_E_360DATALINK_JSON_FORMAT = 8000,
    RESULT_E_360DATALINK_NOT_FOUND = 8001,
    
    RESULT_E_MBLOGIN_DATALINK_NETWORK = 10000,
    RESULT_E_MBLOGIN_DATALINK_JSON_FORMAT = 10001,
    RESULT_E_MBLOGIN_DATA_FORMAT = 10002,
    RESULT_E_MBLOGIN_INPUT_ERROR = 10003,
    RESULT_E_MBLOGIN_INPUT_ERROR_EMPTY = 10004,
    RESULT_E_MBLOGIN_INPUT_ERROR_INVALID = 10005,
    RESULT_E_MBLOGIN_INPUT_ERROR_LONG = 10006,

    RESULT_E_MBPLAYDATA_NETWORK = 11000,
    RESULT_E_MBPLAYDATA_JSON_FORMAT = 11001,
    RESULT_E_MBPLAYDATA_NO_USER = 11002,
    RESULT_E_MBPLAYDATA_NO_PLAYDATA = 11003,
    RESULT_E_MBPLAYDATA_SERVER = 11004,

    /// <summary>
    /// Takes the value after RESULT_E_MBPLAYDATA_SERVER, so it is 11004 + 1 = 11005. It stays one
    /// past the highest code only while no code above 11004 is added.
    /// </summary>
    mgappErrorCode_end,
}

/// <summary>
/// skeletonLocatorStaticsのアイコン種類
/// </summary>
public enum mgappIconColor {
	/// <summary>
	/// Implicitly numbered 0 to 15 in declaration order, so the variant members are indexes of
	/// their own, such as FRIEND_COLOR_a (2) and ENEMY_COLOR_a (11). Adding a member anywhere but
	/// the end renumbers every member after it.
	/// </summary>
	PLAYER_COLOR,
	FRIEND_COLOR,
	FRIEND_COLOR_a,
	NEUTRAL_COLOR,
	SLEEP_COLOR,
	ENEMY_COLOR,
	TARGET_COLOR,
	IMPORTANT_COLOR,
	DANGER_L_COLOR,
	DANGER_M_COLOR,
	DANGER_H_COLOR,
    ENEMY_COLOR_a,
	IMPORTANT_QUEST_COLOR,
	ENEMY_COLOR_a2,
	NEUTRAL_COLOR_a,
	MB_PRACTICE_COLOR,
}

public enum skeletonUIIconTogglIndex {
    /// <summary>
    /// Non is pinned to 0 and the toggles follow as 1 to 7, so a zero-initialised field of this
    /// type reads as Non.
    /// </summary>
    Non=0x0,
    Follow,
    Call,
    MapMenu,
    SwitchCompass,
    MissionInfo,
    Exit,
    Spread,
}

namespace TPP.MB {
///<summary>クラスター</summary>
public enum ClusterId : byte {
    /// <summary>
    /// The seven named ids take 0 to 6. CLUSTER_ID_COUNT_MAX is set explicitly to 35 and does not
    /// follow from them, and INVALID uses 255, the top of the byte range.
    /// </summary>
    CLUSTER_ID_COMMAND,
    CLUSTER_ID_COMBAT,
    CLUSTER_ID_DEVELOP,
    CLUSTER_ID_BASE_DEV,
    CLUSTER_ID_SUPPORT,
    CLUSTER_ID_SPY,
    CLUSTER_ID_MEDICAL,
    CLUSTER_ID_COUNT_MAX = 35,
    CLUSTER_ID_INVALID = 255
}
///<summary>クラスター区分</summary>
public enum ClusterCategory : byte {
    /// <summary>
    /// Numbered 0 to 6 in the same order as ClusterId, with COUNT_MAX at 7. The aliases below reuse
    /// existing values: MAIN is 0, SPECIAL is 3 (BASE_DEV) and SPARE is 5 (SPY).
    /// </summary>
    CLUSTER_CATEGORY_COMMAND = 0,
    CLUSTER_CATEGORY_COMBAT,
    CLUSTER_CATEGORY_DEVELOP,
    CLUSTER_CATEGORY_BASE_DEV,
    CLUSTER_CATEGORY_SUPPORT,
    CLUSTER_CATEGORY_SPY,
    CLUSTER_CATEGORY_MEDICAL,
    CLUSTER_CATEGORY_COUNT_MAX,
    CLUSTER_CATEGORY_INVALID = 255,
    CLUSTER_CATEGORY_MAX = CLUSTER_CATEGORY_COUNT_MAX,
    MAIN = CLUSTER_CATEGORY_COMMAND,
    CLUSTER_CATEGORY_SPECIAL = CLUSTER_CATEGORY_BASE_DEV,
    CLUSTER_CATEGORY_SPARE = CLUSTER_CATEGORY_SPY
}
///<summary>cluster_param の並び (ClusterCategory と同じ)</summary>
public enum ClusterArrayIndex {
    /// <summary>
    /// Values match ClusterCategory one to one, including index 3 named SPECIAL and index 5 named
    /// SPARE like the category aliases, so a cast between the two keeps its meaning. This enum is
    /// int-based, while ClusterCategory is byte-based.
    /// </summary>
    CLUSTER_ARRAY_INDEX_COMMAND,
    CLUSTER_ARRAY_INDEX_COMBAT,
    CLUSTER_ARRAY_INDEX_DEVELOP,
    CLUSTER_ARRAY_INDEX_SPECIAL,
    CLUSTER_ARRAY_INDEX_SUPPORT,
    CLUSTER_ARRAY_INDEX_SPARE,
    CLUSTER_ARRAY_INDEX_MEDICAL
}
///<summary>クラスターランク</summary>
public enum ClusterGrade : byte {
    /// <summary>
    /// NONE takes 0, so SPECIAL is 1, COMMON1 to COMMON3 are 2 to 4, and COUNT_MAX is 5.
    /// </summary>
    CLUSTER_GRADE_NONE,
    CLUSTER_GRADE_SPECIAL,
    CLUSTER_GRADE_COMMON1,
    CLUSTER_GRADE_COMMON2,
    CLUSTER_GRADE_COMMON3,
    CLUSTER_GRADE_COUNT_MAX
}
///<summary>クラスター構築ステータス</summary>
public enum ClusterBuildStatus : byte {
    CLUSTER_BUILD_STATUS_COMPLETED,
    CLUSTER_BUILD_STATUS_BUILDING,
    CLUSTER_BUILD_STATUS_REPAIR,
    CLUSTER_BUILD_STATUS_COUNT_MAX
}
///<summary>プラットフォームランク</summary>
public enum PlatformId : byte {
    /// <summary>
    /// Holds the same grades as ClusterGrade without NONE, so each platform id is one below the
    /// grade of the same name. For example, COMMON2 is 2 here and 3 in ClusterGrade. NUM aliases
    /// COUNT_MAX, which is 4.
    /// </summary>
    PLATFORM_ID_SPECIAL,
    PLATFORM_ID_COMMON1,
    PLATFORM_ID_COMMON2,
    PLATFORM_ID_COMMON3,
    PLATFORM_ID_COUNT_MAX,
    PLATFORM_ID_INVALID = 255,
    PLATFORM_ID_NUM = PLATFORM_ID_COUNT_MAX
}
///<summary>FOBセクションランク</summary>
public enum SectionFuncRank : byte {
    /// <summary>
    /// NONE is 0 and F through S are 1 to 7, the same values StaffSectionRank gives to F through S.
    /// </summary>
    SECTION_FUNC_RANK_NONE,
    SECTION_FUNC_RANK_F,
    SECTION_FUNC_RANK_E,
    SECTION_FUNC_RANK_D,
    SECTION_FUNC_RANK_C,
    SECTION_FUNC_RANK_B,
    SECTION_FUNC_RANK_A,
    SECTION_FUNC_RANK_S
}
///<summary>セクション</summary>
public enum Section : byte {
    /// <summary>
    /// WAIT to SEPARATION are 0 to 10 and COUNT_MAX is 11. INVALID is 15, not 255, and MOTHER
    /// aliases WAIT at 0.
    /// </summary>
    SECTION_WAIT,
    SECTION_COMBAT,
    SECTION_DEVELOP,
    SECTION_BASE_DEV,
    SECTION_SUPPORT,
    SECTION_SPY,
    SECTION_MEDICAL,
    SECTION_SECURITY,
    SECTION_HOSPITAL,
    SECTION_PRISON,
    SECTION_SEPARATION,
    SECTION_COUNT_MAX,
    SECTION_INVALID = 15,
    SECTION_MOTHER = SECTION_WAIT,
}
///<summary>mother/fobBaseフロア拡張id</summary>
public enum SpecialPlatformStep : byte {
    /// <summary>
    /// Steps 1 to 4 are stored as 0 to 3, so a step number is the value plus one. COUNT_MAX is 4.
    /// </summary>
    SPECIAL_PLATFORM_STEP1,
    SPECIAL_PLATFORM_STEP2,
    SPECIAL_PLATFORM_STEP3,
    SPECIAL_PLATFORM_STEP4,
    SPECIAL_PLATFORM_COUNT_MAX
}

/// <summary>
/// A 32-bit value fills offsets 0 to 3, followed by seven one-byte counts at offsets 4 to 10, with
/// no field overlapping another.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
public struct SpecialPlatformParams {
    [FieldOffset(0)]
    public uint m_mbmSecurityPlatformCautionAreaSvar;
    [FieldOffset(4)]
    public byte m_mbmSecurityPlatformSoldierCount;
    [FieldOffset(5)]
    public byte m_mbmSecurityPlatformIrSensorCount;
    [FieldOffset(6)]
    public byte m_mbmSecurityPlatformAntitheftCount;
    [FieldOffset(7)]
    public byte m_mbmSecurityPlatformCameraCount;
    [FieldOffset(8)]
    public byte m_mbmSecurityPlatformDecoyCount;
    [FieldOffset(9)]
    public byte m_mbmSecurityPlatformMineCount;
    [FieldOffset(10)]
    public byte m_mbmSecurityPlatformUavCount;
}

} // End of namespace TPP.MB

namespace TPP.MB.Regist {

/// <summary>
/// Three 32-bit values fill offsets 0 to 11, the 16-bit minute count takes 12 and 13, and single
/// bytes run from 14 to 24. The seven add*Limit bytes follow the order of Section COMBAT to
/// SECURITY (1 to 7).
/// </summary>
[StructLayout(LayoutKind.Explicit)]
public struct CommandClusterBuildParam {
    [FieldOffset(0)]
    public int m_gmp;
    [FieldOffset(4)]
    public int m_resourceACount;
    [FieldOffset(8)]
    public int m_resourceBCount;
    [FieldOffset(12)]
    public ushort m_timeMinute;
    [FieldOffset(14)]
    public byte m_resourceAId;
    [FieldOffset(15)]
    public byte m_resourceBId;
    [FieldOffset(16)]
    public byte m_enabled_resourceAId;
    [FieldOffset(17)]
    public byte m_enabled_resourceBId;
    [FieldOffset(18)]
    public byte m_addCombatLimit;
    [FieldOffset(19)]
    public byte m_addDevelopLimit;
    [FieldOffset(20)]
    public byte m_addBaseDevLimit;
    [FieldOffset(21)]
    public byte m_addSupportLimit;
    [FieldOffset(22)]
    public byte m_addSpyLimit;
    [FieldOffset(23)]
    public byte m_addMedicalLimit;
    [FieldOffset(24)]
    public byte m_addSecurityLimit;
}


/// <summary>
/// Seven one-byte rates sit at offsets 0 to 6, ordered F to S like SectionFuncRank F (1) to S (7).
/// A rank's rate therefore sits at offset rank minus one.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
public struct BaseDevSectionFuncPlatformExtentionParam {
    [FieldOffset(0)]
    public byte m_fRate;
    [FieldOffset(1)]
    public byte m_eRate;
    [FieldOffset(2)]
    public byte m_dRate;
    [FieldOffset(3)]
    public byte m_cRate;
    [FieldOffset(4)]
    public byte m_bRate;
    [FieldOffset(5)]
    public byte m_aRate;
    [FieldOffset(6)]
    public byte m_sRate;
}

/// <summary>
/// A 16-bit level total takes offsets 0 and 1, then ten one-byte rates follow in StaffSectionRank
/// order, G (0) to SPP (9). The rate for rank r therefore sits at offset 2 + r; for C (4) that is
/// offset 6.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
public struct BaseRankRange {
    [FieldOffset(0)]
    public ushort m_totalSectionLv;
    [FieldOffset(2)]
    public byte m_gRate;
    [FieldOffset(3)]
    public byte m_fRate;
    [FieldOffset(4)]
    public byte m_eRate;
    [FieldOffset(5)]
    public byte m_dRate;
    [FieldOffset(6)]
    public byte m_cRate;
    [FieldOffset(7)]
    public byte m_bRate;
    [FieldOffset(8)]
    public byte m_aRate;
    [FieldOffset(9)]
    public byte m_sRate;
    [FieldOffset(10)]
    public byte m_spRate;
    [FieldOffset(11)]
    public byte m_sppRate;
}

/// <summary>
/// A 32-bit count sits at offset 0, then one rate byte for each of five resource kinds at offsets 4
/// to 8. The kinds come in the same order as in MbsContainerCountParam.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
public struct AutoResourceParam {
    [FieldOffset(0)]
    public int m_resourceCount;
    [FieldOffset(4)]
    public byte m_commonMetalRate;
    [FieldOffset(5)]
    public byte m_minorMetalRate;
    [FieldOffset(6)]
    public byte m_preciousMetalRate;
    [FieldOffset(7)]
    public byte m_fuelResourceRate;
    [FieldOffset(8)]
    public byte m_bioticResourceRate;
}
} // End of namespace TPP.MB.Regist

namespace TPP.MB {

///<summary>FOB ID</summary>
public enum FobId : byte {
    /// <summary>
    /// FOB1 to FOB4 are 0 to 3, each one below the BaseId of the same name, because BaseId puts the
    /// mother base at 0.
    /// </summary>
    FOB_ID_FOB1,
    FOB_ID_FOB2,
    FOB_ID_FOB3,
    FOB_ID_FOB4,
    FOB_ID_COUNT_MAX,
    FOB_ID_INVALID = 255,
}
/// <summary>
/// Four tiers of three levels each, so a rank's value is tier × 3 + level. For example, SILVER
/// (tier 2) HIGH (level 2) gives 8. COUNT_MAX is 12 and NONE is 255.
/// </summary>
public enum FobSneakRatingRank : byte {
    FOB_SNEAK_RATING_RANK_WHITE_LOW,
    FOB_SNEAK_RATING_RANK_WHITE_MIDDLE,
    FOB_SNEAK_RATING_RANK_WHITE_HIGH,
    FOB_SNEAK_RATING_RANK_COPPER_LOW,
    FOB_SNEAK_RATING_RANK_COPPER_MIDDLE,
    FOB_SNEAK_RATING_RANK_COPPER_HIGH,
    FOB_SNEAK_RATING_RANK_SILVER_LOW,
    FOB_SNEAK_RATING_RANK_SILVER_MIDDLE,
    FOB_SNEAK_RATING_RANK_SILVER_HIGH,
    FOB_SNEAK_RATING_RANK_GOLD_LOW,
    FOB_SNEAK_RATING_RANK_GOLD_MIDDLE,
    FOB_SNEAK_RATING_RANK_GOLD_HIGH,
    FOB_SNEAK_RATING_RANK_COUNT_MAX,
    FOB_SNEAK_RATING_RANK_NONE = 255,
}
public enum StaffCondition : byte {
    STAFF_CONDITION_NORMAL,
    STAFF_CONDITION_DAMAGED,
    STAFF_CONDITION_SICK,
    STAFF_CONDITION_PTSD,
    STAFF_CONDITION_COUNT_MAX
}

//固有スタッフ定数
public enum TempStaffStatus : byte {
    TEMP_STAFF_STATUS_NORMAL,
    TEMP_STAFF_STATUS_DYING,
    TEMP_STAFF_STATUS_HOLDUP
}

//v_stfLangProfic
public enum StaffLangProfic : byte {
    STAFF_LANG_PROFIC_NONE,
    STAFF_LANG_PROFIC_LEARNING,
    STAFF_LANG_PROFIC_MASTER,
    STAFF_LANG_PROFIC_NATIVE
}
///<summary>力の有無</summary>
public enum StaffVirus : byte {
    STAFF_VIRUS_NEGATIVE,
    STAFF_VIRUS_POSITIVE,
    STAFF_VIRUS_ATTACK
}
///<summary>比較対象のビット</summary>
public enum StaffSortTarget : byte {
    /// <summary>
    /// The first eleven values line up with Section, WAIT (0) to SEPARATION (10), so a Section cast
    /// to this enum names the same group. ALL, REMOVER and BASE_TOP follow at 11 to 13, and
    /// COUNT_MAX is 14.
    /// </summary>
    STAFF_SORT_TARGET_WAIT,
    STAFF_SORT_TARGET_COMBAT,
    STAFF_SORT_TARGET_DEVELOP,
    STAFF_SORT_TARGET_BASE_DEV,
    STAFF_SORT_TARGET_SUPPORT,
    STAFF_SORT_TARGET_SPY,
    STAFF_SORT_TARGET_MEDICAL,
    STAFF_SORT_TARGET_SECURITY,
    STAFF_SORT_TARGET_HOSPITAL,
    STAFF_SORT_TARGET_PRISON,
    STAFF_SORT_TARGET_SEPARATION,
    STAFF_SORT_TARGET_ALL,
    STAFF_SORT_TARGET_REMOVER,
    STAFF_SORT_KEY_BASE_TOP,
    STAFF_SORT_TARGET_COUNT_MAX,
}
///<summary>比較対象の項目</summary>
public enum StaffSortKey : byte {
    /// <summary>
    /// COMBAT to MEDICAL take 1 to 6, the same values as the matching Section members, with NEW at
    /// 0 ahead of them. COUNT_MAX is 13.
    /// </summary>
    STAFF_SORT_KEY_NEW,
    STAFF_SORT_KEY_COMBAT,
    STAFF_SORT_KEY_DEVELOP,
    STAFF_SORT_KEY_BASE_DEV,
    STAFF_SORT_KEY_SUPPORT,
    STAFF_SORT_KEY_SPY,
    STAFF_SORT_KEY_MEDICAL,
    STAFF_SORT_KEY_SKILL,
    STAFF_SORT_KEY_SPECIAL,
    STAFF_SORT_KEY_DEPLOY,
    STAFF_SORT_KEY_MEDAL,
    STAFF_SORT_KEY_ENMITY,
    STAFF_SORT_KEY_CONDITION,
    STAFF_SORT_KEY_COUNT_MAX
}
///<summary>並び順</summary>
public enum StaffSortDir : byte {
    STAFF_SORT_DIR_ASCEND,
    STAFF_SORT_DIR_DESCEND,
    STAFF_SORT_DIR_COUNT_MAX,
}
///<summary>スタッフランク</summary>
public enum StaffSectionRank : byte {
    /// <summary>
    /// G is 0 and SPP is 9. INVALID is 10, and WITH_COMMISSION and BLANK share that value, so all
    /// three names compare equal.
    /// </summary>
    STAFF_SECTION_RANK_G,
    STAFF_SECTION_RANK_F,
    STAFF_SECTION_RANK_E,
    STAFF_SECTION_RANK_D,
    STAFF_SECTION_RANK_C,
    STAFF_SECTION_RANK_B,
    STAFF_SECTION_RANK_A,
    STAFF_SECTION_RANK_S,
    STAFF_SECTION_RANK_SP,
    STAFF_SECTION_RANK_SPP,
    STAFF_SECTION_RANK_INVALID,
    STAFF_SECTION_RANK_WITH_COMMISSION = STAFF_SECTION_RANK_INVALID,
    BLANK = STAFF_SECTION_RANK_INVALID,
    /// <summary>The lowest rank the staff view counts down to; its byte loops stop here.</summary>
    STAFF_SECTION_RANK_NOPLAN = STAFF_SECTION_RANK_F
}

///<summary>カラーID</summary>
public enum ColorId : byte {
    COLOR_ID_ORANGE,
    COLOR_ID_BLUE,
    COLOR_ID_BLACK,
    COLOR_ID_BLICK,
    COLOR_ID_GRAY,
    COLOR_ID_OD,
    COLOR_ID_PINK,
    COLOR_ID_SAND,
    COLOR_ID_DLC1,
    COLOR_ID_DLC2,
    COLOR_ID_DLC3,
    COLOR_ID_DLC4,
    COLOR_ID_DLC5,
    COLOR_ID_DLC6,
    COLOR_ID_DLC7,
    COLOR_ID_DLC8,
    COLOR_ID_COUNT_MAX
}

//コンテナ刻印色バージョン
public enum ContainerVisual : byte {
    /// <summary>
    /// Values are fixed explicitly. White, Red and Yellow at 0 to 2 match the order of each
    /// resource kind's three bytes in MbsContainerCountParam.
    /// </summary>
    CONTAINER_VISUAL_WHITE = 0,
    CONTAINER_VISUAL_RED = 1,
    CONTAINER_VISUAL_YELLOW = 2,

    CONTAINER_VISUAL_INVALID = 255
};

///<summary>基地ID</summary>
public enum BaseId : byte {
    /// <summary>
    /// MOTHER_BASE is 0 and FOB1 to FOB4 are 1 to 4, so a FobId converts by adding one: FOB_ID_FOB3
    /// (2) becomes BASE_ID_FOB3 (3). FOB_MAX equals COUNT_MAX at 5, and NONE aliases INVALID at
    /// 255.
    /// </summary>
    BASE_ID_MOTHER_BASE,
    BASE_ID_FOB1,
    BASE_ID_FOB2,
    BASE_ID_FOB3,
    BASE_ID_FOB4,
    BASE_ID_COUNT_MAX,
    BASE_ID_INVALID = 255,
    BASE_ID_MOTHER = BASE_ID_MOTHER_BASE,
    BASE_ID_FOB_MAX = BASE_ID_COUNT_MAX,
    BASE_ID_NONE = BASE_ID_INVALID,
}

///<summary>リソースカテゴリー</summary>
public enum ResourceCategory : byte {
    RESOURCE_CATEGORY_MATERIAL,
    RESOURCE_CATEGORY_PLANT,
    RESOURCE_CATEGORY_VEHICLE,
    RESOURCE_CATEGORY_WALKER_GEAR,
    RESOURCE_CATEGORY_PLACEMENT,
    RESOURCE_CATEGORY_PARASITE,
    RESOURCE_CATEGORY_NUCLEAR,
    RESOURCE_CATEGORY_COUNT_MAX,
    RESOURCE_CATEGORY_INVALID = 255
}

//だれの戦力データか
public enum OwnerType : byte {
    OWNER_TYPE_MINE,
    OWNER_TYPE_OTHER,
}

//スタッフ定数
public enum StaffType : byte {
    /// <summary>
    /// INVALID takes 0 and NORMAL takes 1, so each *_MAXIMUM type is one above the Section for the
    /// same work. For example, COMBAT is section 1 and type 2, and MEDICAL is section 6 and type 7.
    /// Values 8 to 16 and 18 to 62 have no name.
    /// </summary>
    STAFF_TYPE_INVALID,
    STAFF_TYPE_NORMAL, //: 一般ボランティア
    STAFF_TYPE_COMBAT_MAXIMUM, //: 戦闘
    STAFF_TYPE_DEVELOP_MAXIMUM, //: 開発
    STAFF_TYPE_BASE_DEV_MAXIMUM, //: 基盤
    STAFF_TYPE_SUPPORT_MAXIMUM, //: 支援
    STAFF_TYPE_SPY_MAXIMUM, //: スパイ 
    STAFF_TYPE_MEDICAL_MAXIMUM, //: 医療 

    STAFF_TYPE_DEAFNESS = 17, //: 聴覚障害者

    STAFF_TYPE_UNIQUE = 63,
}

public enum SecuritySoldierEquipRange : byte {
    /// <summary>
    /// CLOSE, MIDDLE and LONG are 0 to 2, with COUNT_MAX at 3. NORMAL aliases MIDDLE at 1.
    /// </summary>
    SECURITY_SOLDIER_EQUIP_CLOSE_RANGE,
    SECURITY_SOLDIER_EQUIP_MIDDLE_RANGE,
    SECURITY_SOLDIER_EQUIP_LONG_RANGE,
    SECURITY_SOLDIER_EQUIP_RANGE_COUNT_MAX,
    SECURITY_SOLDIER_EQUIP_NORMAL_RANGE = SECURITY_SOLDIER_EQUIP_MIDDLE_RANGE,
}
public enum ImportantCautionArea : byte {
    /// <summary>
    /// NONE is 0, so areas A to H are 1 to 8 and COUNT_MAX is 9.
    /// </summary>
    IMPORTANT_CAUTION_AREA_NONE,
    IMPORTANT_CAUTION_AREA_A,
    IMPORTANT_CAUTION_AREA_B,
    IMPORTANT_CAUTION_AREA_C,
    IMPORTANT_CAUTION_AREA_D,
    IMPORTANT_CAUTION_AREA_E,
    IMPORTANT_CAUTION_AREA_F,
    IMPORTANT_CAUTION_AREA_G,
    IMPORTANT_CAUTION_AREA_H,
    IMPORTANT_CAUTION_AREA_COUNT_MAX,
}
///<summary>リーグランク</summary>
public enum LeagueRank : byte {
    /// <summary>
    /// E is 0 and D is 1. From C on, each of nine tiers (C, CC, CCC, B, BB, BBB, A, AA, AAA) has
    /// DOWN, plain and UP steps, so a value is 2 + 3 × tier + step. For example, BB is tier 4,
    /// plain is step 1, giving 15. AAA_UP is 28, so COUNT_MAX is 29.
    /// </summary>
    LEAGUE_RANK_E,
    LEAGUE_RANK_D,
    LEAGUE_RANK_C_DOWN,
    LEAGUE_RANK_C,
    LEAGUE_RANK_C_UP,
    LEAGUE_RANK_CC_DOWN,
    LEAGUE_RANK_CC,
    LEAGUE_RANK_CC_UP,
    LEAGUE_RANK_CCC_DOWN,
    LEAGUE_RANK_CCC,
    LEAGUE_RANK_CCC_UP,
    LEAGUE_RANK_B_DOWN,
    LEAGUE_RANK_B,
    LEAGUE_RANK_B_UP,
    LEAGUE_RANK_BB_DOWN,
    LEAGUE_RANK_BB,
    LEAGUE_RANK_BB_UP,
    LEAGUE_RANK_BBB_DOWN,
    LEAGUE_RANK_BBB,
    LEAGUE_RANK_BBB_UP,
    LEAGUE_RANK_A_DOWN,
    LEAGUE_RANK_A,
    LEAGUE_RANK_A_UP,
    LEAGUE_RANK_AA_DOWN,
    LEAGUE_RANK_AA,
    LEAGUE_RANK_AA_UP,
    LEAGUE_RANK_AAA_DOWN,
    LEAGUE_RANK_AAA,
    LEAGUE_RANK_AAA_UP,
    LEAGUE_RANK_COUNT_MAX,
    LEAGUE_RANK_NONE = 255,

}
///<summary>スタッフソートランダム</summary>
public enum StaffRandomRangeId : byte {
    STAFF_RANDOM_RANGE_ID_A,
    STAFF_RANDOM_RANGE_ID_B,
    STAFF_RANDOM_RANGE_ID_C,
    STAFF_RANDOM_RANGE_ID_D,
    STAFF_RANDOM_RANGE_ID_E,
    STAFF_RANDOM_RANGE_ID_F,
    STAFF_RANDOM_RANGE_ID_G,
    STAFF_RANDOM_RANGE_ID_RESERVE,
    STAFF_RANDOM_RANGE_COUNT_MAX,

    //追加定義
    STAFF_RANDOM_RANGE_ID_MIN = 0,
    /// <summary>
    /// MIN (0) and MAX (6) bound A to G inclusive and leave RESERVE (7) out. MIN and DEFAULT reuse
    /// A's value of 0, so all three names compare equal.
    /// </summary>
    STAFF_RANDOM_RANGE_ID_MAX = 6, //※リザーブは除く

    STAFF_RANDOM_RANGE_DEFAULT = 0,

    STAFF_RANDOM_RANGE_ID_INVALID=0xFF,
}

[StructLayout(LayoutKind.Explicit)]
public struct StaffViewLangParam {
    [FieldOffset(0)]
    public byte m_lang;
    [FieldOffset(1)]
    public byte m_profic;
}

[StructLayout(LayoutKind.Explicit)]
public struct LongitudeLatitude {
    /// <summary>
    /// Latitude comes first at offset 0 and longitude second at offset 2. Each is a 16-bit signed
    /// value, four bytes in all.
    /// </summary>
    [FieldOffset(0)]
    public short latitude;
    [FieldOffset(2)]
    public short longitude;
}

//コンテナ統合パラム
[StructLayout(LayoutKind.Explicit)]
public struct MbsContainerCountParam {
    /// <summary>
    /// A 32-bit total sits at offset 0, then three bytes per resource kind in White, Red, Yellow
    /// order. Kind k and colour v therefore sit at offset 4 + 3k + v; for example, precious metal
    /// (k = 2) red (v = 1) is offset 11. The nuclear count closes the record at offset 19.
    /// </summary>
    [FieldOffset(0)]
    public int m_totalContainerCount;
    [FieldOffset(4)]
    public byte m_commonMetalWhite;
    [FieldOffset(5)]
    public byte m_commonMetalRed;
    [FieldOffset(6)]
    public byte m_commonMetalYellow;
    [FieldOffset(7)]
    public byte m_minorMetalWhite;
    [FieldOffset(8)]
    public byte m_minorMetalRed;
    [FieldOffset(9)]
    public byte m_minorMetalYellow;
    [FieldOffset(10)]
    public byte m_preciousMetalWhite;
    [FieldOffset(11)]
    public byte m_preciousMetalRed;
    [FieldOffset(12)]
    public byte m_preciousMetalYellow;
    [FieldOffset(13)]
    public byte m_fuelResourceWhite;
    [FieldOffset(14)]
    public byte m_fuelResourceRed;
    [FieldOffset(15)]
    public byte m_fuelResourceYellow;
    [FieldOffset(16)]
    public byte m_bioticResourceWhite;
    [FieldOffset(17)]
    public byte m_bioticResourceRed;
    [FieldOffset(18)]
    public byte m_bioticResourceYellow;
    [FieldOffset(19)]
    public byte m_nuclearWeapon;
}

///<summary>トポロジータイプ</summary>
public enum TopologyType : ushort {
    /// <summary>
    /// FOB_A to FOB_D step by 10 from 10 to 40, but E jumps to 70 before F and G at 80 and 90, so a
    /// value can't be computed from a letter index. DEFAULT aliases FOB_A at 10. INVALID is 1023,
    /// which needs the 16-bit base type.
    /// </summary>
    TOPOLOGY_TYPE_MB = 0,
    TOPOLOGY_TYPE_FOB_A = 10,
    TOPOLOGY_TYPE_FOB_B = 20,
    TOPOLOGY_TYPE_FOB_C = 30,
    TOPOLOGY_TYPE_FOB_D = 40,
    TOPOLOGY_TYPE_FOB_E = 70,
    TOPOLOGY_TYPE_FOB_F = 80,
    TOPOLOGY_TYPE_FOB_G = 90,

    TOPOLOGY_TYPE_FOB_DEFAULT = 10,
    TOPOLOGY_TYPE_INVALID = 1023,
}
} // End of namespace TPP.MB
