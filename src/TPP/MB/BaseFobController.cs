/*
 * Wraps a native library that holds base and forward-operating-base save variables, exposing them
 * as static getters, setters and lookups keyed by base, cluster, platform and ocean-area
 * identifiers. Every public method first checks the inherited MB.MBMCommon.usable flag; when it is
 * false, no native call is made and a fixed fallback value is returned instead (zero, false, an
 * INVALID member, an empty string or a default struct). Per-cluster calls turn a (BaseId,
 * ClusterId) pair into one flat byte with CalcClusterId before crossing into native code. The
 * class itself keeps no state, so call order matters only as far as the native side does.
 */
namespace TPP.MB {
  /// <summary>
  /// All members are static, so the class is used as a namespace of helpers. It derives from
  /// MBMCommon to reach the usable flag and GetNameID without qualification.
  /// </summary>
  public class BaseFobController : MB.MBMCommon {

    /// <summary>
    /// The native exports are resolved by name from mgsvtppnative on the first call that reaches
    /// them. A missing library or entry point throws at that call, not when the class loads. The
    /// usable guard in each wrapper keeps these calls from running while the flag is false.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvSetFobSvars")]
    private static extern void NtvSetFobSvars(FobId fobId, uint fobSvars);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvSetSecurityClusterSvars")]
    private static extern void NtvSetSecurityClusterSvars(byte clusterId, ushort clusterSvars, uint securityClusterSvars);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvSetSpecialPlatformSvars")]
    private static extern void NtvSetSpecialPlatformSvars(byte clusterId, PlatformId platformId, SpecialPlatformParams param);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetBaseCount")]
    private static extern byte NtvGetBaseCount();
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetFobCount")]
    private static extern byte NtvGetFobCount();
    /// <summary>
    /// The caller provides the StringBuilder and its size, and the native side writes the text into
    /// that buffer. With default DllImport marshalling the builder goes through as a character
    /// buffer in both directions.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetMbsDevelopedEquipGradeName")]
    private static extern void NtvGetMbsDevelopedEquipGradeName(System.Text.StringBuilder buf, uint bufSize, uint developedEquipGradeType);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvIsLockedMbBuildComplete")]
    private static extern bool NtvIsLockedMbBuildComplete();
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvSetLockedMbBuildComplete")]
    private static extern void NtvSetLockedMbBuildComplete(bool locked);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvTimeRefresh")]
    private static extern void NtvTimeRefresh();
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvRefreshSvarsSecurityRank")]
    private static extern void NtvRefreshSvarsSecurityRank();
    /// <summary>
    /// These identifier conversions return the enum types directly. Nothing in this class checks
    /// the values they return.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvClusterCategoryToSection")]
    private static extern Section NtvClusterCategoryToSection(ClusterCategory clusterCategory);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetClusterId")]
    private static extern ClusterId NtvGetClusterId(BaseId baseId, ClusterCategory category);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvClusterIdToClusterCategory")]
    private static extern ClusterCategory NtvClusterIdToClusterCategory(ClusterId clusterId);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvClusterIdToBaseId")]
    private static extern BaseId NtvClusterIdToBaseId(ClusterId clusterId);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvIsFobBaseId")]
    private static extern bool NtvIsFobBaseId(BaseId baseId);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvBaseIdToFobId")]
    private static extern FobId NtvBaseIdToFobId(BaseId baseId);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvFobIdToBaseId")]
    private static extern BaseId NtvFobIdToBaseId(FobId fobId);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetFobSvarsTopologyType")]
    private static extern TopologyType NtvGetFobSvarsTopologyType(FobId fobId);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvSetFobSvarsTopologyType")]
    private static extern void NtvSetFobSvarsTopologyType(FobId fobId, TopologyType topologyType);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetFobSvarsColorId")]
    private static extern ColorId NtvGetFobSvarsColorId(FobId fobId);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvSetFobSvarsColorId")]
    private static extern void NtvSetFobSvarsColorId(FobId fobId, ColorId colorId);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetFobSvarsOceanAreaId")]
    private static extern byte NtvGetFobSvarsOceanAreaId(FobId fobId);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvSetFobSvarsOceanAreaId")]
    private static extern void NtvSetFobSvarsOceanAreaId(FobId fobId, byte oceanAreaId);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetFobSvarsOceanLocationIndex")]
    private static extern byte NtvGetFobSvarsOceanLocationIndex(FobId fobId);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvSetFobSvarsOceanLocationIndex")]
    private static extern void NtvSetFobSvarsOceanLocationIndex(FobId fobId, byte oceanLocationIndex);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetFobSvarsGot")]
    private static extern bool NtvGetFobSvarsGot(FobId fobId);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvSetFobSvarsGot")]
    private static extern void NtvSetFobSvarsGot(FobId fobId, bool on);
    /// <summary>
    /// Cluster and security-cluster entry points take the single byte made by CalcClusterId, not
    /// the separate BaseId and ClusterId the public wrappers accept.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetClusterSvarsGrade")]
    private static extern ClusterGrade NtvGetClusterSvarsGrade(byte clusterId);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvSetClusterSvarsGrade")]
    private static extern void NtvSetClusterSvarsGrade(byte clusterId, ClusterGrade grade);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetClusterSvarsBuildStatus")]
    private static extern ClusterBuildStatus NtvGetClusterSvarsBuildStatus(byte clusterId);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvSetClusterSvarsBuildStatus")]
    private static extern void NtvSetClusterSvarsBuildStatus(byte clusterId, ClusterBuildStatus buildStatus);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetClusterSvarsNew")]
    private static extern bool NtvGetClusterSvarsNew(byte clusterId);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvSetClusterSvarsNew")]
    private static extern void NtvSetClusterSvarsNew(byte clusterId, bool on);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetSecurityClusterSvarsSecurityRank")]
    private static extern byte NtvGetSecurityClusterSvarsSecurityRank(byte clusterId);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvSetSecurityClusterSvarsSecurityRank")]
    private static extern void NtvSetSecurityClusterSvarsSecurityRank(byte clusterId, byte securityRank);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetSecurityClusterSvarsIsDetailSetting")]
    private static extern bool NtvGetSecurityClusterSvarsIsDetailSetting(byte clusterId);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvSetSecurityClusterSvarsIsDetailSetting")]
    private static extern void NtvSetSecurityClusterSvarsIsDetailSetting(byte clusterId, bool on);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetSecurityClusterSvarsIsNoKillMode")]
    private static extern bool NtvGetSecurityClusterSvarsIsNoKillMode(byte clusterId);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvSetSecurityClusterSvarsIsNoKillMode")]
    private static extern void NtvSetSecurityClusterSvarsIsNoKillMode(byte clusterId, bool on);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetSecurityClusterSvarsSecuritySoldierRank")]
    private static extern StaffSectionRank NtvGetSecurityClusterSvarsSecuritySoldierRank(byte clusterId);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvSetSecurityClusterSvarsSecuritySoldierRank")]
    private static extern void NtvSetSecurityClusterSvarsSecuritySoldierRank(byte clusterId, StaffSectionRank securitySoldierRank);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetSecurityClusterSvarsSecuritySoldierEquipGrade")]
    private static extern byte NtvGetSecurityClusterSvarsSecuritySoldierEquipGrade(byte clusterId);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvSetSecurityClusterSvarsSecuritySoldierEquipGrade")]
    private static extern void NtvSetSecurityClusterSvarsSecuritySoldierEquipGrade(byte clusterId, byte securitySoldierEquipGrade);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetSecurityClusterSvarsSecuritySoldierEquipRange")]
    private static extern SecuritySoldierEquipRange NtvGetSecurityClusterSvarsSecuritySoldierEquipRange(byte clusterId);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvSetSecurityClusterSvarsSecuritySoldierEquipRange")]
    private static extern void NtvSetSecurityClusterSvarsSecuritySoldierEquipRange(byte clusterId, SecuritySoldierEquipRange securitySoldierEquipRange);
    /// <summary>
    /// slotId is passed through unchecked. GetSettableCautionAreaSlotCount reports how many slots
    /// the native side allows.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetSecurityPlatformCautionAreaSlot")]
    private static extern ImportantCautionArea NtvGetSecurityPlatformCautionAreaSlot(byte clusterId, byte slotId);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvSetSecurityPlatformCautionAreaSlot")]
    private static extern void NtvSetSecurityPlatformCautionAreaSlot(byte clusterId, byte slotId, ImportantCautionArea area);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetSettableCautionAreaSlotCount")]
    private static extern byte NtvGetSettableCautionAreaSlotCount();
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetSecurityPlatformSoldierCount")]
    private static extern byte NtvGetSecurityPlatformSoldierCount(byte clusterId, PlatformId platformId);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetSecurityPlatformIrSensorCount")]
    private static extern byte NtvGetSecurityPlatformIrSensorCount(byte clusterId, PlatformId platformId);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetSecurityPlatformAntitheftCount")]
    private static extern byte NtvGetSecurityPlatformAntitheftCount(byte clusterId, PlatformId platformId);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetSecurityPlatformCameraCount")]
    private static extern byte NtvGetSecurityPlatformCameraCount(byte clusterId, PlatformId platformId);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetSecurityPlatformDecoyCount")]
    private static extern byte NtvGetSecurityPlatformDecoyCount(byte clusterId, PlatformId platformId);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetSecurityPlatformMineCount")]
    private static extern byte NtvGetSecurityPlatformMineCount(byte clusterId, PlatformId platformId);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetSecurityPlatformUavCount")]
    private static extern byte NtvGetSecurityPlatformUavCount(byte clusterId, PlatformId platformId);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvSetSecurityPlatformSoldierCount")]
    private static extern void NtvSetSecurityPlatformSoldierCount(byte clusterId, PlatformId platformId, byte count);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvSetSecurityPlatformIrSensorCount")]
    private static extern void NtvSetSecurityPlatformIrSensorCount(byte clusterId, PlatformId platformId, byte count);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvSetSecurityPlatformAntitheftCount")]
    private static extern void NtvSetSecurityPlatformAntitheftCount(byte clusterId, PlatformId platformId, byte count);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvSetSecurityPlatformCameraCount")]
    private static extern void NtvSetSecurityPlatformCameraCount(byte clusterId, PlatformId platformId, byte count);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvSetSecurityPlatformDecoyCount")]
    private static extern void NtvSetSecurityPlatformDecoyCount(byte clusterId, PlatformId platformId, byte count);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvSetSecurityPlatformMineCount")]
    private static extern void NtvSetSecurityPlatformMineCount(byte clusterId, PlatformId platformId, byte count);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvSetSecurityPlatformUavCount")]
    private static extern void NtvSetSecurityPlatformUavCount(byte clusterId, PlatformId platformId, byte count);
    /// <summary>
    /// The limit queries take the special-platform flag as a byte, not a bool. The wrappers convert
    /// it to 1 or 0 themselves.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetSecurityPlatformSoldierCountLimit")]
    private static extern byte NtvGetSecurityPlatformSoldierCountLimit(byte isSpecial);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetSecurityPlatformIrSensorCountLimit")]
    private static extern byte NtvGetSecurityPlatformIrSensorCountLimit(byte isSpecial);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetSecurityPlatformAntitheftCountLimit")]
    private static extern byte NtvGetSecurityPlatformAntitheftCountLimit(byte isSpecial, ClusterCategory category);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetSecurityPlatformCameraCountLimit")]
    private static extern byte NtvGetSecurityPlatformCameraCountLimit(byte isSpecial);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetSecurityPlatformDecoyCountLimit")]
    private static extern byte NtvGetSecurityPlatformDecoyCountLimit(byte isSpecial);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetSecurityPlatformMineCountLimit")]
    private static extern byte NtvGetSecurityPlatformMineCountLimit(byte isSpecial);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetSecurityPlatformUavCountLimit")]
    private static extern byte NtvGetSecurityPlatformUavCountLimit(byte isSpecial);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvIsGotOceanArea")]
    private static extern bool NtvIsGotOceanArea(byte oceanAreaId, byte oceanLocationIndex);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvCanAddFob")]
    private static extern bool NtvCanAddFob();
    /// <summary>
    /// The FobId this export returns is handed straight back by the public BuyOceanArea wrapper.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvSellOceanArea")]
    private static extern FobId NtvSellOceanArea(byte oceanAreaId, byte oceanLocationIndex);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvRelocateOceanArea")]
    private static extern void NtvRelocateOceanArea(FobId fobId, byte oceanAreaId, byte oceanLocationIndex);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetOceanAreaNameCode")]
    private static extern ulong NtvGetOceanAreaNameCode(byte oceanAreaId);
    /// <summary>
    /// These exports fill a LongitudeLatitude through an out parameter and report success with
    /// their bool return.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetFobIdToOceanAreaLatitudeLongitude")]
    private static extern bool NtvGetFobIdToOceanAreaLatitudeLongitude(FobId fobId, out LongitudeLatitude outParam);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvGetOceanParamToOceanAreaLatitudeLongitude")]
    private static extern bool NtvGetOceanParamToOceanAreaLatitudeLongitude(byte oceanAreaId, byte oceanLocationIndex, out LongitudeLatitude outParam);
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvRamdomOceanLocationIndex")]
    private static extern byte NtvRamdomOceanLocationIndex(byte oceanAreaId);
    /// <summary>
    /// equipGrade arrives here already shifted up by one, because the public CalcSecurityCost
    /// overload adds that offset before calling.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvCalcSecurityCost")]
    private static extern int NtvCalcSecurityCost(byte equipGrade, bool isNoKillMode, SpecialPlatformParams param);
    /// <summary>
    /// Turns a cost figure into a rank byte for a given cluster category. It does not depend on
    /// CalcSecurityCost having been called first.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("mgsvtppnative", EntryPoint = "NtvSecurityCostToSecurityRank")]
    private static extern byte NtvSecurityCostToSecurityRank(int costGmp, ClusterCategory clusterCategory);
    /// <summary>
    /// fobSvars is a packed 32-bit value passed through as-is. Nothing here checks or splits it,
    /// and the call does nothing while usable is false.
    /// </summary>
    public static void SetFobSvars(FobId fobId, uint fobSvars) {
      if (MB.MBMCommon.usable) {
        NtvSetFobSvars(fobId, fobSvars);
      }
    }
    /// <summary>
    /// The two packed values go to the native side unchanged, addressed by the flat id. For
    /// example, base 1 with cluster 2 goes out as 1*7+2 = 9.
    /// </summary>
    public static void SetSecurityClusterSvars(BaseId baseId, ClusterId clusterId, ushort clusterSvars, uint securityClusterSvars) {
      if (MB.MBMCommon.usable) {
        NtvSetSecurityClusterSvars(CalcClusterId(baseId, clusterId), clusterSvars, securityClusterSvars);
      }
    }
    /// <summary>
    /// param is passed by value as a struct. CalcSecurityCost can build the same struct type from
    /// an MbSecurityParam.
    /// </summary>
    public static void SetSpecialPlatformSvars(BaseId baseId, ClusterId clusterId, PlatformId platformId, SpecialPlatformParams param) {
      if (MB.MBMCommon.usable) {
        NtvSetSpecialPlatformSvars(CalcClusterId(baseId, clusterId), platformId, param);
      }
    }
    /// <summary>
    /// The native byte is widened to int, so the result is in 0..255, or 0 when the native layer is
    /// unusable.
    /// </summary>
    public static int GetBaseCount() {
      if (MB.MBMCommon.usable) {
        return NtvGetBaseCount();
      }
      return 0;
    }
    public static int GetFobCount() {
      if (MB.MBMCommon.usable) {
        return NtvGetFobCount();
      }
      return 0;
    }
    /// <summary>
    /// This overload shares its name with the count query but returns a text name for a developed
    /// equipment grade type. The int argument is reinterpreted as uint, so a negative value such as
    /// -1 reaches native code as 4294967295.
    /// </summary>
    public static string GetFobCount(int developedEquipGradeType) {
      if (MB.MBMCommon.usable) {
        System.Text.StringBuilder stringBuilder;
        // A 512-character buffer caps the returned name. If the native side writes nothing, the
        // result is an empty string.
        stringBuilder = new System.Text.StringBuilder(512);
        // The builder's own Capacity is passed as the size limit, so the native writer learns how
        // much space it may use.
        NtvGetMbsDevelopedEquipGradeName(stringBuilder, (uint)stringBuilder.Capacity, (uint)developedEquipGradeType);
        return stringBuilder.ToString();
      }
      return string.Empty;
    }
    /// <summary>
    /// Returns false while unusable, so callers see "not locked" in that state.
    /// </summary>
    public static bool IsLockedMbBuildComplete() {
      if (MB.MBMCommon.usable) {
        return NtvIsLockedMbBuildComplete();
      }
      return false;
    }
    public static void SetLockedMbBuildComplete(bool locked) {
      if (MB.MBMCommon.usable) {
        NtvSetLockedMbBuildComplete(locked);
      }
    }
    /// <summary>
    /// A one-way trigger with no result. When usable is false the call is silently skipped.
    /// </summary>
    public static void TimeRefresh() {
      if (MB.MBMCommon.usable) {
        NtvTimeRefresh();
      }
    }
    /// <summary>
    /// Asks the native side to recompute the stored security ranks. Reads of
    /// GetSecurityClusterSvarsSecurityRank after this call see whatever the native side produced.
    /// </summary>
    public static void RefreshSvarsSecurityRank() {
      if (MB.MBMCommon.usable) {
        NtvRefreshSvarsSecurityRank();
      }
    }
    /// <summary>
    /// Falls back to SECTION_INVALID, which callers can test for to tell the unusable case apart.
    /// </summary>
    public static Section ClusterCategoryToSection(ClusterCategory clusterCategory) {
      if (MB.MBMCommon.usable) {
        return NtvClusterCategoryToSection(clusterCategory);
      }
      return Section.SECTION_INVALID;
    }
    /// <summary>
    /// This is the native cluster lookup by category. It is separate from CalcClusterId, which only
    /// does arithmetic on ids the caller already has.
    /// </summary>
    public static ClusterId GetClusterId(BaseId baseId, ClusterCategory category) {
      if (MB.MBMCommon.usable) {
        return NtvGetClusterId(baseId, category);
      }
      return ClusterId.CLUSTER_ID_INVALID;
    }
    public static ClusterCategory ClusterIdToClusterCategory(ClusterId clusterId) {
      if (MB.MBMCommon.usable) {
        return NtvClusterIdToClusterCategory(clusterId);
      }
      return ClusterCategory.CLUSTER_CATEGORY_INVALID;
    }
    public static BaseId ClusterIdToBaseId(ClusterId clusterId) {
      if (MB.MBMCommon.usable) {
        return NtvClusterIdToBaseId(clusterId);
      }
      return BaseId.BASE_ID_INVALID;
    }
    /// <summary>
    /// Returns false while unusable, so any base looks like a non-FOB base in that state.
    /// </summary>
    public static bool IsFobBaseId(BaseId baseId) {
      if (MB.MBMCommon.usable) {
        return NtvIsFobBaseId(baseId);
      }
      return false;
    }
    /// <summary>
    /// BaseIdToFobId and FobIdToBaseId are native lookups in opposite directions. Each falls back
    /// to its own INVALID member.
    /// </summary>
    public static FobId BaseIdToFobId(BaseId baseId) {
      if (MB.MBMCommon.usable) {
        return NtvBaseIdToFobId(baseId);
      }
      return FobId.FOB_ID_INVALID;
    }
    public static BaseId FobIdToBaseId(FobId fobId) {
      if (MB.MBMCommon.usable) {
        return NtvFobIdToBaseId(fobId);
      }
      return BaseId.BASE_ID_INVALID;
    }
    /// <summary>
    /// The FOB svars getter and setter pairs below address the FOB by FobId directly, with no
    /// flat-id arithmetic.
    /// </summary>
    public static TopologyType GetFobSvarsTopologyType(FobId fobId) {
      if (MB.MBMCommon.usable) {
        return NtvGetFobSvarsTopologyType(fobId);
      }
      return TopologyType.TOPOLOGY_TYPE_INVALID;
    }
    public static void SetFobSvarsTopologyType(FobId fobId, TopologyType topologyType) {
      if (MB.MBMCommon.usable) {
        NtvSetFobSvarsTopologyType(fobId, topologyType);
      }
    }
    /// <summary>
    /// The fallback here is COLOR_ID_ORANGE, a real colour rather than an invalid marker. A caller
    /// cannot tell an unusable layer from a FOB that really stores that colour.
    /// </summary>
    public static ColorId GetFobSvarsColorId(FobId fobId) {
      if (MB.MBMCommon.usable) {
        return NtvGetFobSvarsColorId(fobId);
      }
      return ColorId.COLOR_ID_ORANGE;
    }
    public static void SetFobSvarsColorId(FobId fobId, ColorId colorId) {
      if (MB.MBMCommon.usable) {
        NtvSetFobSvarsColorId(fobId, colorId);
      }
    }
    /// <summary>
    /// The native side stores the ocean area as a byte. This getter wraps it in a new OceanAreaId,
    /// and the setter below narrows it back with an explicit byte conversion.
    /// </summary>
    public static OceanAreaId GetFobSvarsOceanAreaId(FobId fobId) {
      if (MB.MBMCommon.usable) {
        // Each call builds a fresh OceanAreaId from the byte read from native code.
        return new OceanAreaId(NtvGetFobSvarsOceanAreaId(fobId));
      }
      return OceanAreaId.OCEAN_AREA_ID_INVALID;
    }
    /// <summary>
    /// Uses the explicit byte conversion of OceanAreaId, so the native side receives only the byte
    /// form.
    /// </summary>
    public static void SetFobSvarsOceanAreaId(FobId fobId, OceanAreaId oceanAreaId) {
      if (MB.MBMCommon.usable) {
        NtvSetFobSvarsOceanAreaId(fobId, (byte)oceanAreaId);
      }
    }
    /// <summary>
    /// The fallback 0 is also a possible real location index, so it does not mark failure.
    /// </summary>
    public static byte GetFobSvarsOceanLocationIndex(FobId fobId) {
      if (MB.MBMCommon.usable) {
        return NtvGetFobSvarsOceanLocationIndex(fobId);
      }
      return 0;
    }
    public static void SetFobSvarsOceanLocationIndex(FobId fobId, byte oceanLocationIndex) {
      if (MB.MBMCommon.usable) {
        NtvSetFobSvarsOceanLocationIndex(fobId, oceanLocationIndex);
      }
    }
    /// <summary>
    /// The FOB acquired flag reads false while unusable, the same as a FOB that is not owned.
    /// </summary>
    public static bool GetFobSvarsGot(FobId fobId) {
      if (MB.MBMCommon.usable) {
        return NtvGetFobSvarsGot(fobId);
      }
      return false;
    }
    public static void SetFobSvarsGot(FobId fobId, bool on) {
      if (MB.MBMCommon.usable) {
        NtvSetFobSvarsGot(fobId, on);
      }
    }
    /// <summary>
    /// Each per-cluster wrapper from here onward calls CalcClusterId on its two ids before the
    /// native call. Both ids must therefore stay small enough for the flat byte to stay unique.
    /// </summary>
    public static ClusterGrade GetClusterSvarsGrade(BaseId baseId, ClusterId clusterId) {
      if (MB.MBMCommon.usable) {
        return NtvGetClusterSvarsGrade(CalcClusterId(baseId, clusterId));
      }
      return ClusterGrade.CLUSTER_GRADE_NONE;
    }
    public static void SetClusterSvarsGrade(BaseId baseId, ClusterId clusterId, ClusterGrade grade) {
      if (MB.MBMCommon.usable) {
        NtvSetClusterSvarsGrade(CalcClusterId(baseId, clusterId), grade);
      }
    }
    /// <summary>
    /// Falls back to CLUSTER_BUILD_STATUS_COMPLETED. While unusable, every cluster reads as
    /// finished building rather than invalid.
    /// </summary>
    public static ClusterBuildStatus GetClusterSvarsBuildStatus(BaseId baseId, ClusterId clusterId) {
      if (MB.MBMCommon.usable) {
        return NtvGetClusterSvarsBuildStatus(CalcClusterId(baseId, clusterId));
      }
      // This fallback is a real status value, so callers cannot use it to detect the unusable
      // case.
      return ClusterBuildStatus.CLUSTER_BUILD_STATUS_COMPLETED;
    }
    public static void SetClusterSvarsBuildStatus(BaseId baseId, ClusterId clusterId, ClusterBuildStatus buildStatus) {
      if (MB.MBMCommon.usable) {
        NtvSetClusterSvarsBuildStatus(CalcClusterId(baseId, clusterId), buildStatus);
      }
    }
    public static bool GetClusterSvarsNew(BaseId baseId, ClusterId clusterId) {
      if (MB.MBMCommon.usable) {
        return NtvGetClusterSvarsNew(CalcClusterId(baseId, clusterId));
      }
      return false;
    }
    public static void SetClusterSvarsNew(BaseId baseId, ClusterId clusterId, bool on) {
      if (MB.MBMCommon.usable) {
        NtvSetClusterSvarsNew(CalcClusterId(baseId, clusterId), on);
      }
    }
    /// <summary>
    /// A fallback of 0 cannot be told apart from a stored rank of 0.
    /// </summary>
    public static byte GetSecurityClusterSvarsSecurityRank(BaseId baseId, ClusterId clusterId) {
      if (MB.MBMCommon.usable) {
        return NtvGetSecurityClusterSvarsSecurityRank(CalcClusterId(baseId, clusterId));
      }
      return 0;
    }
    public static void SetSecurityClusterSvarsSecurityRank(BaseId baseId, ClusterId clusterId, byte securityRank) {
      if (MB.MBMCommon.usable) {
        NtvSetSecurityClusterSvarsSecurityRank(CalcClusterId(baseId, clusterId), securityRank);
      }
    }
    public static bool GetSecurityClusterSvarsIsDetailSetting(BaseId baseId, ClusterId clusterId) {
      if (MB.MBMCommon.usable) {
        return NtvGetSecurityClusterSvarsIsDetailSetting(CalcClusterId(baseId, clusterId));
      }
      return false;
    }
    public static void SetSecurityClusterSvarsIsDetailSetting(BaseId baseId, ClusterId clusterId, bool on) {
      if (MB.MBMCommon.usable) {
        NtvSetSecurityClusterSvarsIsDetailSetting(CalcClusterId(baseId, clusterId), on);
      }
    }
    public static bool GetSecurityClusterSvarsIsNoKillMode(BaseId baseId, ClusterId clusterId) {
      if (MB.MBMCommon.usable) {
        return NtvGetSecurityClusterSvarsIsNoKillMode(CalcClusterId(baseId, clusterId));
      }
      return false;
    }
    public static void SetSecurityClusterSvarsIsNoKillMode(BaseId baseId, ClusterId clusterId, bool on) {
      if (MB.MBMCommon.usable) {
        NtvSetSecurityClusterSvarsIsNoKillMode(CalcClusterId(baseId, clusterId), on);
      }
    }
    /// <summary>
    /// Unlike the byte-valued security getters, this one falls back to STAFF_SECTION_RANK_INVALID,
    /// which marks the unusable case.
    /// </summary>
    public static StaffSectionRank GetSecurityClusterSvarsSecuritySoldierRank(BaseId baseId, ClusterId clusterId) {
      if (MB.MBMCommon.usable) {
        return NtvGetSecurityClusterSvarsSecuritySoldierRank(CalcClusterId(baseId, clusterId));
      }
      return StaffSectionRank.STAFF_SECTION_RANK_INVALID;
    }
    public static void SetSecurityClusterSvarsSecuritySoldierRank(BaseId baseId, ClusterId clusterId, StaffSectionRank securitySoldierRank) {
      if (MB.MBMCommon.usable) {
        NtvSetSecurityClusterSvarsSecuritySoldierRank(CalcClusterId(baseId, clusterId), securitySoldierRank);
      }
    }
    public static byte GetSecurityClusterSvarsSecuritySoldierEquipGrade(BaseId baseId, ClusterId clusterId) {
      if (MB.MBMCommon.usable) {
        return NtvGetSecurityClusterSvarsSecuritySoldierEquipGrade(CalcClusterId(baseId, clusterId));
      }
      return 0;
    }
    public static void SetSecurityClusterSvarsSecuritySoldierEquipGrade(BaseId baseId, ClusterId clusterId, byte securitySoldierEquipGrade) {
      if (MB.MBMCommon.usable) {
        NtvSetSecurityClusterSvarsSecuritySoldierEquipGrade(CalcClusterId(baseId, clusterId), securitySoldierEquipGrade);
      }
    }
    /// <summary>
    /// The fallback is SECURITY_SOLDIER_EQUIP_CLOSE_RANGE, a real range value, not an invalid
    /// marker.
    /// </summary>
    public static SecuritySoldierEquipRange GetSecurityClusterSvarsSecuritySoldierEquipRange(BaseId baseId, ClusterId clusterId) {
      if (MB.MBMCommon.usable) {
        return NtvGetSecurityClusterSvarsSecuritySoldierEquipRange(CalcClusterId(baseId, clusterId));
      }
      // Returned only when the native layer is unusable.
      return SecuritySoldierEquipRange.SECURITY_SOLDIER_EQUIP_CLOSE_RANGE;
    }
    public static void SetSecurityClusterSvarsSecuritySoldierEquipRange(BaseId baseId, ClusterId clusterId, SecuritySoldierEquipRange securitySoldierEquipRange) {
      if (MB.MBMCommon.usable) {
        NtvSetSecurityClusterSvarsSecuritySoldierEquipRange(CalcClusterId(baseId, clusterId), securitySoldierEquipRange);
      }
    }
    /// <summary>
    /// Reads one caution-area slot of the cluster. IMPORTANT_CAUTION_AREA_NONE is returned while
    /// unusable.
    /// </summary>
    public static ImportantCautionArea GetSecurityPlatformCautionAreaSlot(BaseId baseId, ClusterId clusterId, byte slotId) {
      if (MB.MBMCommon.usable) {
        return NtvGetSecurityPlatformCautionAreaSlot(CalcClusterId(baseId, clusterId), slotId);
      }
      return ImportantCautionArea.IMPORTANT_CAUTION_AREA_NONE;
    }
    public static void SetSecurityPlatformCautionAreaSlot(BaseId baseId, ClusterId clusterId, byte slotId, ImportantCautionArea area) {
      if (MB.MBMCommon.usable) {
        NtvSetSecurityPlatformCautionAreaSlot(CalcClusterId(baseId, clusterId), slotId, area);
      }
    }
    /// <summary>
    /// Gives the number of settable caution-area slots, or 0 when unusable. A 0 result means no
    /// slot ids are valid to pass.
    /// </summary>
    public static byte GetSettableCautionAreaSlotCount() {
      if (MB.MBMCommon.usable) {
        return NtvGetSettableCautionAreaSlotCount();
      }
      return 0;
    }
    /// <summary>
    /// The platform getters and setters for soldiers, IR sensors, antitheft devices, cameras,
    /// decoys, mines and UAVs all follow one pattern: flat cluster id plus PlatformId, and byte
    /// counts. Getters fall back to 0.
    /// </summary>
    public static byte GetSecurityPlatformSoldierCount(BaseId baseId, ClusterId clusterId, PlatformId platformId) {
      if (MB.MBMCommon.usable) {
        return NtvGetSecurityPlatformSoldierCount(CalcClusterId(baseId, clusterId), platformId);
      }
      return 0;
    }
    /// <summary>
    /// count is sent as given. Nothing in the wrapper compares it against the matching CountLimit
    /// query.
    /// </summary>
    public static void SetSecurityPlatformSoldierCount(BaseId baseId, ClusterId clusterId, PlatformId platformId, byte count) {
      if (MB.MBMCommon.usable) {
        NtvSetSecurityPlatformSoldierCount(CalcClusterId(baseId, clusterId), platformId, count);
      }
    }
    public static byte GetSecurityPlatformIrSensorCount(BaseId baseId, ClusterId clusterId, PlatformId platformId) {
      if (MB.MBMCommon.usable) {
        return NtvGetSecurityPlatformIrSensorCount(CalcClusterId(baseId, clusterId), platformId);
      }
      return 0;
    }
    public static void SetSecurityPlatformIrSensorCount(BaseId baseId, ClusterId clusterId, PlatformId platformId, byte count) {
      if (MB.MBMCommon.usable) {
        NtvSetSecurityPlatformIrSensorCount(CalcClusterId(baseId, clusterId), platformId, count);
      }
    }
    public static byte GetSecurityPlatformAntitheftCount(BaseId baseId, ClusterId clusterId, PlatformId platformId) {
      if (MB.MBMCommon.usable) {
        return NtvGetSecurityPlatformAntitheftCount(CalcClusterId(baseId, clusterId), platformId);
      }
      return 0;
    }
    public static void SetSecurityPlatformAntitheftCount(BaseId baseId, ClusterId clusterId, PlatformId platformId, byte count) {
      if (MB.MBMCommon.usable) {
        NtvSetSecurityPlatformAntitheftCount(CalcClusterId(baseId, clusterId), platformId, count);
      }
    }
    public static byte GetSecurityPlatformCameraCount(BaseId baseId, ClusterId clusterId, PlatformId platformId) {
      if (MB.MBMCommon.usable) {
        return NtvGetSecurityPlatformCameraCount(CalcClusterId(baseId, clusterId), platformId);
      }
      return 0;
    }
    public static void SetSecurityPlatformCameraCount(BaseId baseId, ClusterId clusterId, PlatformId platformId, byte count) {
      if (MB.MBMCommon.usable) {
        NtvSetSecurityPlatformCameraCount(CalcClusterId(baseId, clusterId), platformId, count);
      }
    }
    public static byte GetSecurityPlatformDecoyCount(BaseId baseId, ClusterId clusterId, PlatformId platformId) {
      if (MB.MBMCommon.usable) {
        return NtvGetSecurityPlatformDecoyCount(CalcClusterId(baseId, clusterId), platformId);
      }
      return 0;
    }
    public static void SetSecurityPlatformDecoyCount(BaseId baseId, ClusterId clusterId, PlatformId platformId, byte count) {
      if (MB.MBMCommon.usable) {
        NtvSetSecurityPlatformDecoyCount(CalcClusterId(baseId, clusterId), platformId, count);
      }
    }
    public static byte GetSecurityPlatformMineCount(BaseId baseId, ClusterId clusterId, PlatformId platformId) {
      if (MB.MBMCommon.usable) {
        return NtvGetSecurityPlatformMineCount(CalcClusterId(baseId, clusterId), platformId);
      }
      return 0;
    }
    public static void SetSecurityPlatformMineCount(BaseId baseId, ClusterId clusterId, PlatformId platformId, byte count) {
      if (MB.MBMCommon.usable) {
        NtvSetSecurityPlatformMineCount(CalcClusterId(baseId, clusterId), platformId, count);
      }
    }
    public static byte GetSecurityPlatformUavCount(BaseId baseId, ClusterId clusterId, PlatformId platformId) {
      if (MB.MBMCommon.usable) {
        return NtvGetSecurityPlatformUavCount(CalcClusterId(baseId, clusterId), platformId);
      }
      return 0;
    }
    public static void SetSecurityPlatformUavCount(BaseId baseId, ClusterId clusterId, PlatformId platformId, byte count) {
      if (MB.MBMCommon.usable) {
        NtvSetSecurityPlatformUavCount(CalcClusterId(baseId, clusterId), platformId, count);
      }
    }
    /// <summary>
    /// The limit depends only on whether the platform is special, not on which platform it is. The
    /// antitheft limit is the one exception, because it also takes a category.
    /// </summary>
    public static byte GetSecurityPlatformSoldierCountLimit(bool isSpecial) {
      if (MB.MBMCommon.usable) {
        // The bool is mapped to byte 1 for true and 0 for false, which is the form the native
        // signature expects.
        return NtvGetSecurityPlatformSoldierCountLimit((byte)(isSpecial ? 1 : 0));
      }
      return 0;
    }
    public static byte GetSecurityPlatformIrSensorCountLimit(bool isSpecial) {
      if (MB.MBMCommon.usable) {
        return NtvGetSecurityPlatformIrSensorCountLimit((byte)(isSpecial ? 1 : 0));
      }
      return 0;
    }
    /// <summary>
    /// The only limit that also depends on ClusterCategory. The category passes through unchanged
    /// next to the 1/0 flag.
    /// </summary>
    public static byte GetSecurityPlatformAntitheftCountLimit(bool isSpecial, ClusterCategory category) {
      if (MB.MBMCommon.usable) {
        return NtvGetSecurityPlatformAntitheftCountLimit((byte)(isSpecial ? 1 : 0), category);
      }
      return 0;
    }
    public static byte GetSecurityPlatformCameraCountLimit(bool isSpecial) {
      if (MB.MBMCommon.usable) {
        return NtvGetSecurityPlatformCameraCountLimit((byte)(isSpecial ? 1 : 0));
      }
      return 0;
    }
    public static byte GetSecurityPlatformDecoyCountLimit(bool isSpecial) {
      if (MB.MBMCommon.usable) {
        return NtvGetSecurityPlatformDecoyCountLimit((byte)(isSpecial ? 1 : 0));
      }
      return 0;
    }
    public static byte GetSecurityPlatformMineCountLimit(bool isSpecial) {
      if (MB.MBMCommon.usable) {
        return NtvGetSecurityPlatformMineCountLimit((byte)(isSpecial ? 1 : 0));
      }
      return 0;
    }
    public static byte GetSecurityPlatformUavCountLimit(bool isSpecial) {
      if (MB.MBMCommon.usable) {
        return NtvGetSecurityPlatformUavCountLimit((byte)(isSpecial ? 1 : 0));
      }
      return 0;
    }
    /// <summary>
    /// The area id is narrowed to a byte while the location index goes through unchanged. Returns
    /// false while unusable.
    /// </summary>
    public static bool IsGotOceanArea(OceanAreaId oceanAreaId, byte oceanLocationIndex) {
      if (MB.MBMCommon.usable) {
        return NtvIsGotOceanArea((byte)oceanAreaId, oceanLocationIndex);
      }
      return false;
    }
    /// <summary>
    /// Returns false while unusable, so the "cannot add" answer also covers the unusable case.
    /// </summary>
    public static bool CanAddFob() {
      if (MB.MBMCommon.usable) {
        return NtvCanAddFob();
      }
      return false;
    }
    /// <summary>
    /// Returns the FobId produced by the native NtvSellOceanArea export, or FOB_ID_INVALID while
    /// unusable. Callers should check for that value before using the id.
    /// </summary>
    public static FobId BuyOceanArea(OceanAreaId oceanAreaId, byte oceanLocationIndex) {
      if (MB.MBMCommon.usable) {
        return NtvSellOceanArea((byte)oceanAreaId, oceanLocationIndex);
      }
      return FobId.FOB_ID_INVALID;
    }
    /// <summary>
    /// Unlike the other ocean-area methods, this one takes the area id as a raw byte rather than an
    /// OceanAreaId, so no conversion happens.
    /// </summary>
    public static void RelocateOceanArea(FobId fobId, byte oceanAreaId, byte oceanLocationIndex) {
      if (MB.MBMCommon.usable) {
        NtvRelocateOceanArea(fobId, oceanAreaId, oceanLocationIndex);
      }
    }
    /// <summary>
    /// The native side returns a 64-bit name code, not text. GetNameID turns it into the string
    /// returned here.
    /// </summary>
    public static string GetOceanAreaNameCode(OceanAreaId oceanAreaId) {
      if (MB.MBMCommon.usable) {
        // The ulong code from native code goes straight to GetNameID with no check in between.
        return GetNameID(NtvGetOceanAreaNameCode((byte)oceanAreaId));
      }
      return string.Empty;
    }
    /// <summary>
    /// The bool result reports native success, and outParam holds whatever the native call wrote.
    /// </summary>
    public static bool GetFobIdToOceanAreaLatitudeLongitude(FobId fobId, out LongitudeLatitude outParam) {
      if (MB.MBMCommon.usable) {
        LongitudeLatitude __out_LongitudeLatitude_outParam;
        // The local is initialised before the call. The native export then fills it through the
        // out parameter.
        __out_LongitudeLatitude_outParam = new LongitudeLatitude();
        bool rt = NtvGetFobIdToOceanAreaLatitudeLongitude(fobId, out __out_LongitudeLatitude_outParam);
        // The local is copied into the caller's out parameter only after the native call returns.
        outParam = __out_LongitudeLatitude_outParam;
        return rt;
      }

      // C# requires an out parameter to be assigned on every path, so the unusable branch hands
      // back a default-constructed LongitudeLatitude with false.
      outParam = new LongitudeLatitude();
      return false;
    }
    /// <summary>
    /// Works the same way as the FobId-based lookup above, but addresses the location by area id
    /// plus location index instead of by an owned FOB.
    /// </summary>
    public static bool GetOceanParamToOceanAreaLatitudeLongitude(OceanAreaId oceanAreaId, byte oceanLocationIndex, out LongitudeLatitude outParam) {
      if (MB.MBMCommon.usable) {
        LongitudeLatitude __out_LongitudeLatitude_outParam;
        __out_LongitudeLatitude_outParam = new LongitudeLatitude();
        bool rt = NtvGetOceanParamToOceanAreaLatitudeLongitude((byte)oceanAreaId, oceanLocationIndex, out __out_LongitudeLatitude_outParam);
        outParam = __out_LongitudeLatitude_outParam;
        return rt;
      }

      outParam = new LongitudeLatitude();
      return false;
    }
    /// <summary>
    /// Returns a location index chosen by the native side for the area, or 0 while unusable. 0 is
    /// also a valid index, so it does not mark failure.
    /// </summary>
    public static byte RamdomOceanLocationIndex(OceanAreaId oceanAreaId) {
      if (MB.MBMCommon.usable) {
        return NtvRamdomOceanLocationIndex((byte)oceanAreaId);
      }
      return 0;
    }
    /// <summary>
    /// Copies the seven platform counts from the MbSecurityParam into a SpecialPlatformParams and
    /// forwards it to the struct-based overload. That overload applies the grade offset, so this
    /// one must not add it.
    /// </summary>
    public static int CalcSecurityCost(byte equipGrade, bool isNoKillMode, MbSecurityParam mb_sec_param) {
      if (MB.MBMCommon.usable) {
        SpecialPlatformParams newParam;
        newParam = new SpecialPlatformParams();
        // The caution-area field is cleared to 0, so costs computed through this overload never
        // include caution-area settings.
        newParam.m_mbmSecurityPlatformCautionAreaSvar = 0;
        // Each count is narrowed with a byte cast. A source value above 255 therefore wraps modulo
        // 256; for example, 300 would become 44.
        newParam.m_mbmSecurityPlatformSoldierCount = (byte)(mb_sec_param.soldier_);
        newParam.m_mbmSecurityPlatformIrSensorCount = (byte)(mb_sec_param.ir_sensor_);
        newParam.m_mbmSecurityPlatformAntitheftCount = (byte)(mb_sec_param.antitheft_);
        newParam.m_mbmSecurityPlatformCameraCount = (byte)(mb_sec_param.camera_);
        newParam.m_mbmSecurityPlatformDecoyCount = (byte)(mb_sec_param.decoy_);
        newParam.m_mbmSecurityPlatformMineCount = (byte)(mb_sec_param.mine_);
        newParam.m_mbmSecurityPlatformUavCount = (byte)(mb_sec_param.uav_);
        // The struct-based overload checks usable again, then calls native code with the adjusted
        // grade.
        return CalcSecurityCost(equipGrade, isNoKillMode, newParam);
      } else {
        return 0;
      }
    }
    /// <summary>
    /// Computes the security cost in native code for one equipment grade, no-kill setting and
    /// platform parameter set. Returns 0 while unusable.
    /// </summary>
    public static int CalcSecurityCost(byte equipGrade, bool isNoKillMode, SpecialPlatformParams param) {
      if (MB.MBMCommon.usable) {
        // Native code expects the grade one higher than the caller's value, so 0 goes out as 1 and
        // 4 as 5. The sum is cast to byte, so a grade of 255 wraps to 0.
        return NtvCalcSecurityCost((byte)(equipGrade + 1), isNoKillMode, param);
      }
      return 0;
    }
    /// <summary>
    /// Can be fed the result of CalcSecurityCost directly, because both use int for the cost.
    /// Returns 0 while unusable.
    /// </summary>
    public static byte SecurityCostToSecurityRank(int costGmp, ClusterCategory clusterCategory) {
      if (MB.MBMCommon.usable) {
        return NtvSecurityCostToSecurityRank(costGmp, clusterCategory);
      }
      return 0;
    }
    /// <summary>
    /// Flattens a base id and a per-base cluster id into the single byte the native cluster svars
    /// use. It has no usable guard, because it is pure arithmetic.
    /// </summary>
    private static byte CalcClusterId(BaseId baseId, ClusterId clusterId) {
      // Consecutive base ids are seven apart: base 0 maps clusters 0–6 to 0–6, and base 2 with
      // cluster 3 gives 17. The sum is worked out as int and then cast to byte, so results of 256
      // or more wrap. For example, base 37 with cluster 0 gives 259, which becomes 3.
      return (byte)((byte)(baseId) * 7 + (byte)(clusterId));
    }
  }
}
