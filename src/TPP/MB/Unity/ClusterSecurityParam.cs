/*
 * Exposes one platform's security settings as properties that hold no values of their own. Every
 * get and set goes to BaseFobController with the stored base and cluster ids, plus the platform id
 * for equipment counts. The constructor reads eight values from a dictionary, writes them into a
 * special platform's svars through BaseFobController, and then runs
 * MotherBaseManager.SetupAfterRestoreFromSVars. SecurityParamLimit gives static count limits,
 * asking BaseFobController with true for special platforms and false for common ones, and it also
 * gives the larger of each pair.
 */
namespace TPP.MB.Unity {
  public class ClusterSecurityParam {
    /// <summary>
    /// The only constructor overwrites these INVALID defaults, and every property call passes them
    /// on.
    /// </summary>
    private BaseId   baseId       = BaseId.BASE_ID_INVALID;
    private ClusterId clusterId    = ClusterId.CLUSTER_ID_INVALID;
    private PlatformId platformId   = PlatformId.PLATFORM_ID_INVALID;

    /// <summary>
    /// Each of the eight keys must be present and hold an integer boxed as long; a missing key or
    /// another boxed type throws before anything is written.
    /// </summary>
    public ClusterSecurityParam( BaseId bId, ClusterId cId, PlatformId pId, System.Collections.IDictionary dict ) {
      baseId = bId;
      clusterId    = cId;
      platformId   = pId;

      SpecialPlatformParams sp = new SpecialPlatformParams();
      // Values are unboxed to long first because a boxed value can only be unboxed to its exact
      // type, and only then narrowed to uint.
      uint soldier    = (uint)(long)dict["soldier"];
      uint ir_sensor  = (uint)(long)dict["ir_sensor"];
      uint antitheft  = (uint)(long)dict["antitheft"];
      uint camera     = (uint)(long)dict["camera"];
      uint decoy      = (uint)(long)dict["decoy"];
      uint mine       = (uint)(long)dict["mine"];
      uint uav        = (uint)(long)dict["uav"];
      uint caution_area = (uint)(long)dict["caution_area"];
      // In the default unchecked context, the byte casts keep only the low eight bits, so a
      // soldier value of 300 is stored as 44.
      sp.m_mbmSecurityPlatformSoldierCount   = (byte)soldier;
      sp.m_mbmSecurityPlatformIrSensorCount  = (byte)ir_sensor;
      sp.m_mbmSecurityPlatformAntitheftCount = (byte)antitheft;
      sp.m_mbmSecurityPlatformCameraCount    = (byte)camera;
      sp.m_mbmSecurityPlatformDecoyCount     = (byte)decoy;
      sp.m_mbmSecurityPlatformMineCount      = (byte)mine;
      sp.m_mbmSecurityPlatformUavCount       = (byte)uav;
      // The caution area value is passed on as the full uint, not narrowed like the counts.
      sp.m_mbmSecurityPlatformCautionAreaSvar = caution_area;
      // Constructing the object therefore changes shared svars. The manager setup runs after this
      // write, so it sees the new values.
      BaseFobController.SetSpecialPlatformSvars( bId, cId, pId, sp );
      MotherBaseManager.SetupAfterRestoreFromSVars();
      
    }

    /// <summary>
    /// Cluster-level settings pass only the base and cluster ids, so all platforms of a cluster
    /// share them, and two objects with the same ids read and write the same values.
    /// </summary>
    public byte security_rank {
      get { return BaseFobController.GetSecurityClusterSvarsSecurityRank( baseId, clusterId ); }
      set { BaseFobController.SetSecurityClusterSvarsSecurityRank( baseId, clusterId, value ); }
    }

    public bool is_detail_setting {
      get { return BaseFobController.GetSecurityClusterSvarsIsDetailSetting( baseId, clusterId ); }
      set { BaseFobController.SetSecurityClusterSvarsIsDetailSetting( baseId, clusterId, value ); }
    }

    public bool is_no_kill_mode {
      get { return BaseFobController.GetSecurityClusterSvarsIsNoKillMode( baseId, clusterId ); }
      set { BaseFobController.SetSecurityClusterSvarsIsNoKillMode( baseId, clusterId, value ); }
    }

    public StaffSectionRank     soldier_rank {
      get { return BaseFobController.GetSecurityClusterSvarsSecuritySoldierRank( baseId, clusterId ); }
      set { BaseFobController.SetSecurityClusterSvarsSecuritySoldierRank( baseId, clusterId, value ); }
    }
    /// <summary>
    /// The stored grade is one above the exposed one: setting 0 stores 1 and a stored 3 reads as 2,
    /// while a stored 0 reads back as 255 after the byte cast.
    /// </summary>
    public byte soldier_equip_grade {
      get { return (byte)( BaseFobController.GetSecurityClusterSvarsSecuritySoldierEquipGrade( baseId, clusterId ) - 1 ); }
      set { BaseFobController.SetSecurityClusterSvarsSecuritySoldierEquipGrade( baseId, clusterId, (byte)( value + 1 ) ); }
    }
    public SecuritySoldierEquipRange soldier_equip_range {
      get { return BaseFobController.GetSecurityClusterSvarsSecuritySoldierEquipRange( baseId, clusterId ); }
      set { BaseFobController.SetSecurityClusterSvarsSecuritySoldierEquipRange( baseId, clusterId, value ); }
    }
    /// <summary>
    /// Slots are numbered 1 to 8 here, and GetSettableCautionAreaSlotCount reports how many of them
    /// may be set.
    /// </summary>
    public ImportantCautionArea caution_area_slot1 {
      get { return BaseFobController.GetSecurityPlatformCautionAreaSlot( baseId, clusterId, 1 ); }
      set { BaseFobController.SetSecurityPlatformCautionAreaSlot( baseId, clusterId, 1, value ); }
    }
    public ImportantCautionArea caution_area_slot2 {
      get { return BaseFobController.GetSecurityPlatformCautionAreaSlot( baseId, clusterId, 2 ); }
      set { BaseFobController.SetSecurityPlatformCautionAreaSlot( baseId, clusterId, 2, value ); }
    }
    public ImportantCautionArea caution_area_slot3 {
      get { return BaseFobController.GetSecurityPlatformCautionAreaSlot( baseId, clusterId, 3 ); }
      set { BaseFobController.SetSecurityPlatformCautionAreaSlot( baseId, clusterId, 3, value ); }
    }
    public ImportantCautionArea caution_area_slot4 {
      get { return BaseFobController.GetSecurityPlatformCautionAreaSlot( baseId, clusterId, 4 ); }
      set { BaseFobController.SetSecurityPlatformCautionAreaSlot( baseId, clusterId, 4, value ); }
    }
    public ImportantCautionArea caution_area_slot5 {
      get { return BaseFobController.GetSecurityPlatformCautionAreaSlot( baseId, clusterId, 5 ); }
      set { BaseFobController.SetSecurityPlatformCautionAreaSlot( baseId, clusterId, 5, value ); }
    }
    public ImportantCautionArea caution_area_slot6 {
      get { return BaseFobController.GetSecurityPlatformCautionAreaSlot( baseId, clusterId, 6 ); }
      set { BaseFobController.SetSecurityPlatformCautionAreaSlot( baseId, clusterId, 6, value ); }
    }
    public ImportantCautionArea caution_area_slot7 {
      get { return BaseFobController.GetSecurityPlatformCautionAreaSlot( baseId, clusterId, 7 ); }
      set { BaseFobController.SetSecurityPlatformCautionAreaSlot( baseId, clusterId, 7, value ); }
    }
    public ImportantCautionArea caution_area_slot8 {
      get { return BaseFobController.GetSecurityPlatformCautionAreaSlot( baseId, clusterId, 8 ); }
      set { BaseFobController.SetSecurityPlatformCautionAreaSlot( baseId, clusterId, 8, value ); }
    }

    /// <summary>
    /// Unlike the cluster settings above, the equipment counts below also pass platformId, so each
    /// belongs to a single platform.
    /// </summary>
    public byte soldier {
      get { return BaseFobController.GetSecurityPlatformSoldierCount( baseId, clusterId, platformId ); }
      set { BaseFobController.SetSecurityPlatformSoldierCount( baseId, clusterId, platformId, value ); }
    }
    public byte ir_sensor {
      get { return BaseFobController.GetSecurityPlatformIrSensorCount( baseId, clusterId, platformId ); }
      set { BaseFobController.SetSecurityPlatformIrSensorCount( baseId, clusterId, platformId, value ); }
    }
    public byte antitheft {
      get { return BaseFobController.GetSecurityPlatformAntitheftCount( baseId, clusterId, platformId ); }
      set { BaseFobController.SetSecurityPlatformAntitheftCount( baseId, clusterId, platformId, value ); }
    }
    public byte camera {
      get { return BaseFobController.GetSecurityPlatformCameraCount( baseId, clusterId, platformId ); }
      set { BaseFobController.SetSecurityPlatformCameraCount( baseId, clusterId, platformId, value ); }
    }
    public byte decoy {
      get { return BaseFobController.GetSecurityPlatformDecoyCount( baseId, clusterId, platformId ); }
      set { BaseFobController.SetSecurityPlatformDecoyCount( baseId, clusterId, platformId, value ); }
    }
    public byte mine {
      get { return BaseFobController.GetSecurityPlatformMineCount( baseId, clusterId, platformId ); }
      set { BaseFobController.SetSecurityPlatformMineCount( baseId, clusterId, platformId, value ); }
    }
    public byte uav {
      get { return BaseFobController.GetSecurityPlatformUavCount( baseId, clusterId, platformId ); }
      set { BaseFobController.SetSecurityPlatformUavCount( baseId, clusterId, platformId, value ); }
    }
  }

  /// <summary>
  /// Each limit is looked up again on every call; the bool picks special (true) or common (false)
  /// platforms.
  /// </summary>
  public class SecurityParamLimit {
    //特殊兵員 ==============================
    public static byte GetSecuritySpecialPlatformSoldierCountLimit() {
      return BaseFobController.GetSecurityPlatformSoldierCountLimit( true );
    }
    public static byte GetSecuritySpecialPlatformIrSensorCountLimit() {
      return BaseFobController.GetSecurityPlatformIrSensorCountLimit( true );
    }
    /// <summary>
    /// The antitheft limit also depends on the cluster category, so callers must pass one.
    /// </summary>
    public static byte GetSecuritySpecialPlatformAntitheftCountLimit( ClusterCategory clusterCategory ) {
      return BaseFobController.GetSecurityPlatformAntitheftCountLimit(
        true, clusterCategory );
    }
    public static byte GetSecuritySpecialPlatformCameraCountLimit() {
      return BaseFobController.GetSecurityPlatformCameraCountLimit( true );
    }
    public static byte GetSecuritySpecialPlatformDecoyCountLimit() {
      return BaseFobController.GetSecurityPlatformDecoyCountLimit( true );
    }
    public static byte GetSecuritySpecialPlatformMineCountLimit() {
      return BaseFobController.GetSecurityPlatformMineCountLimit( true );
    }
    public static byte GetSecuritySpecialPlatformUavCountLimit() {
      return BaseFobController.GetSecurityPlatformUavCountLimit( true );
    }
    //共通兵員 ==============================
    public static byte GetSecurityCommonPlatformSoldierCountLimit() {
      return BaseFobController.GetSecurityPlatformSoldierCountLimit( false );
    }
    public static byte GetSecurityCommonPlatformIrSensorCountLimit() {
      return BaseFobController.GetSecurityPlatformIrSensorCountLimit( false );
    }
    public static byte GetSecurityCommonPlatformAntitheftCountLimit( ClusterCategory clusterCategory ) {
      return BaseFobController.GetSecurityPlatformAntitheftCountLimit(
        false, clusterCategory );
    }
    public static byte GetSecurityCommonPlatformCameraCountLimit() {
      return BaseFobController.GetSecurityPlatformCameraCountLimit( false );
    }
    public static byte GetSecurityCommonPlatformDecoyCountLimit() {
      return BaseFobController.GetSecurityPlatformDecoyCountLimit( false );
    }
    public static byte GetSecurityCommonPlatformMineCountLimit() {
      return BaseFobController.GetSecurityPlatformMineCountLimit( false );
    }
    public static byte GetSecurityCommonPlatformUavCountLimit() {
      return BaseFobController.GetSecurityPlatformUavCountLimit( false );
    }
    //兵員上限トップ ==============================
    //何をするか：クラスタについている最大の兵員数を取得する。
    //理由：各セキュリティのスライダーの上限を全体の兵員数上限に合わせる必要があるから。
    public static byte GetSecurityPlatformSoldierCountLimitTop() {
      // Starts from 0 and keeps the larger value. For example, a special limit of 6 and a common
      // limit of 4 give 6, and two zeros give 0. The other Top methods work the same way for their
      // own equipment kind.
      byte mx = 0;
      byte tmp;
      tmp = GetSecuritySpecialPlatformSoldierCountLimit();
      if(tmp > mx) mx = tmp;
      tmp = GetSecurityCommonPlatformSoldierCountLimit();
      if(tmp > mx) mx = tmp;
      return mx;
    }
    public static byte GetSecurityPlatformIrSensorCountLimitTop() {
      byte mx = 0;
      byte tmp;
      tmp = GetSecuritySpecialPlatformIrSensorCountLimit();
      if(tmp > mx) mx = tmp;
      tmp = GetSecurityCommonPlatformIrSensorCountLimit();
      if(tmp > mx) mx = tmp;
      return mx;
    }
    public static byte GetSecurityPlatformAntitheftCountLimitTop() {
      byte mx = 0;
      byte tmp;
      //種類があるからfor文
      for( int i = 0; i < (int)ClusterCategory.CLUSTER_CATEGORY_COUNT_MAX; ++i ) {
        tmp = GetSecuritySpecialPlatformAntitheftCountLimit( (ClusterCategory)i );
        if( tmp > mx ) mx = tmp;
      }
      // This step compares against the common antitheft limit of each cluster category.
      for( int i = 0; i < (int)ClusterCategory.CLUSTER_CATEGORY_COUNT_MAX; ++i ) {
        tmp = GetSecurityCommonPlatformAntitheftCountLimit( (ClusterCategory)i );
        if( tmp > mx ) mx = tmp;
      }
      // The result is the largest antitheft limit over both platform kinds and all categories.
      return mx;
    }
    public static byte GetSecurityPlatformCameraCountLimitTop() {
      byte mx = 0;
      byte tmp;
      tmp = GetSecuritySpecialPlatformCameraCountLimit();
      if(tmp > mx) mx = tmp;
      tmp = GetSecurityCommonPlatformCameraCountLimit();
      if(tmp > mx) mx = tmp;
      return mx;
    }
    public static byte GetSecurityPlatformDecoyCountLimitTop() {
      byte mx = 0;
      byte tmp;
      tmp = GetSecuritySpecialPlatformDecoyCountLimit();
      if(tmp > mx) mx = tmp;
      tmp = GetSecurityCommonPlatformDecoyCountLimit();
      if(tmp > mx) mx = tmp;
      return mx;
    }
    public static byte GetSecurityPlatformMineCountLimitTop() {
      byte mx = 0;
      byte tmp;
      tmp = GetSecuritySpecialPlatformMineCountLimit();
      if(tmp > mx) mx = tmp;
      tmp = GetSecurityCommonPlatformMineCountLimit();
      if(tmp > mx) mx = tmp;
      return mx;
    }
    public static byte GetSecurityPlatformUavCountLimitTop() {
      byte mx = 0;
      byte tmp;
      tmp = GetSecuritySpecialPlatformUavCountLimit();
      if(tmp > mx) mx = tmp;
      tmp = GetSecurityCommonPlatformUavCountLimit();
      if(tmp > mx) mx = tmp;
      return mx;
    }
    /// <summary>
    /// Passes straight through to BaseFobController; compare the result with the slot numbers 1 to
    /// 8 used by ClusterSecurityParam.
    /// </summary>
    public static byte GetSettableCautionAreaSlotCount() {
      return BaseFobController.GetSettableCautionAreaSlotCount();
    }
  }
}
