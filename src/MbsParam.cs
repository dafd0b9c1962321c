/*
 * Holds the per-cluster build state and security figures for a base. MbsParam keeps seven
 * MbsClusterParam entries, indexed by the byte value of a ClusterCategory, along with a topology
 * type and placement counts. SetClusterParam records a cluster's grade and build status, then
 * walks its platforms and asks MbStage for each view state to decide how many platforms count_
 * lets show. Each MbsClusterParam builds its security totals into a reused MbSecurityParam, taking
 * settings from the special platform's entry in secyrity_param_ and the max values from
 * SecurityParamLimit.
 */
using System.Collections.Generic;
using TPP.MB;
using TPP.MB.Unity;

public class MbsClusterParam
{
    public ClusterGrade m_grade;
    public ClusterBuildStatus m_buildStatus;
    public SpecialPlatformStep m_specialPlatformStep;
    public int count_;

    /// <summary>
    /// Field initializers run before this body, so the list and both total objects already exist
    /// when Reset runs.
    /// </summary>
    public MbsClusterParam()
    {
        Reset();
    }

    public void Reset()
    {
        this.m_grade = ClusterGrade.CLUSTER_GRADE_NONE;
        this.m_buildStatus = ClusterBuildStatus.CLUSTER_BUILD_STATUS_COMPLETED;
        this.m_specialPlatformStep = SpecialPlatformStep.SPECIAL_PLATFORM_STEP1;
        this.security_rank_ = 0;
        this.secyrity_total_param_ = new MbSecurityParam();
        // After Reset the list is empty, and both getters index it by PlatformId, so it must be
        // refilled before they are called or the indexing throws.
        this.secyrity_param_.Clear();
    }

    public byte security_rank_;
    public MbSecurityParam secyrity_total_param_ = new MbSecurityParam();//合計値
    public MbSecurityParam view_total_param_ = new MbSecurityParam();//合計値(できあがっているやつだけ)
    public List<MbSecurityParam> secyrity_param_ = new List<MbSecurityParam>();

    /// <summary>
    /// Returns the shared view_total_param_ object itself, so a later call overwrites values an
    /// earlier caller still holds. Level, mode, rank, grade, range and areas come from the special
    /// platform only. The counts are summed over every entry, so soldier counts of 4, 2, 3 and 1
    /// give 10.
    /// </summary>
    public MbSecurityParam GetViewTotalSecParam()
    {
        view_total_param_.level_ = secyrity_param_[(int)PlatformId.PLATFORM_ID_SPECIAL].level_;
        view_total_param_.is_no_kill_mode_ = secyrity_param_[(int)PlatformId.PLATFORM_ID_SPECIAL].is_no_kill_mode_;
        view_total_param_.soldier_rank_ = secyrity_param_[(int)PlatformId.PLATFORM_ID_SPECIAL].soldier_rank_;
        view_total_param_.equip_grade_ = secyrity_param_[(int)PlatformId.PLATFORM_ID_SPECIAL].equip_grade_;
        view_total_param_.equip_range_ = secyrity_param_[(int)PlatformId.PLATFORM_ID_SPECIAL].equip_range_;
        view_total_param_.soldier_ = 0;
        view_total_param_.ir_sensor_ = 0;
        view_total_param_.antitheft_ = 0;
        view_total_param_.camera_ = 0;
        view_total_param_.decoy_ = 0;
        view_total_param_.mine_ = 0;
        view_total_param_.uav_ = 0;
        view_total_param_.placement_ = 0;

        for (int i = 0; i < secyrity_param_.Count; i++)
        {
            view_total_param_.soldier_ += secyrity_param_[i].soldier_;
            view_total_param_.ir_sensor_ += secyrity_param_[i].ir_sensor_;
            view_total_param_.antitheft_ += secyrity_param_[i].antitheft_;
            view_total_param_.camera_ += secyrity_param_[i].camera_;
            view_total_param_.decoy_ += secyrity_param_[i].decoy_;
            view_total_param_.mine_ += secyrity_param_[i].mine_;
            view_total_param_.uav_ += secyrity_param_[i].uav_;
            view_total_param_.placement_ += secyrity_param_[i].placement_;
        }

        view_total_param_.area_count_ = secyrity_param_[(int)PlatformId.PLATFORM_ID_SPECIAL].area_count_;
        // Exactly eight area slots are copied, so area_ on both objects must hold at least eight
        // elements.
        for (int i = 0; i < 8; i++)
        {
            view_total_param_.area_[i] = secyrity_param_[(int)PlatformId.PLATFORM_ID_SPECIAL].area_[i];
        }


        // The max values come from SecurityParamLimit's top limits, not from any list entry.
        view_total_param_.soldier_max_ = SecurityParamLimit.GetSecurityPlatformSoldierCountLimitTop();
        view_total_param_.ir_sensor_max_ = SecurityParamLimit.GetSecurityPlatformIrSensorCountLimitTop();
        view_total_param_.antitheft_max_ = SecurityParamLimit.GetSecurityPlatformAntitheftCountLimitTop();
        view_total_param_.camera_max_ = SecurityParamLimit.GetSecurityPlatformCameraCountLimitTop();
        view_total_param_.decoy_max_ = SecurityParamLimit.GetSecurityPlatformDecoyCountLimitTop();
        view_total_param_.mine_max_ = SecurityParamLimit.GetSecurityPlatformMineCountLimitTop();
        view_total_param_.uav_max_ = SecurityParamLimit.GetSecurityPlatformUavCountLimitTop();

        return view_total_param_;
    }

    /// <summary>
    /// Follows the same shared-object pattern as the view total, but each count is copied from the
    /// special platform's entry alone instead of summed. placement_ is not written here.
    /// </summary>
    public MbSecurityParam GetTotalSecParam()
    {
        secyrity_total_param_.level_ = secyrity_param_[(int)PlatformId.PLATFORM_ID_SPECIAL].level_;
        secyrity_total_param_.is_no_kill_mode_ = secyrity_param_[(int)PlatformId.PLATFORM_ID_SPECIAL].is_no_kill_mode_;
        secyrity_total_param_.soldier_rank_ = secyrity_param_[(int)PlatformId.PLATFORM_ID_SPECIAL].soldier_rank_;
        secyrity_total_param_.equip_grade_ = secyrity_param_[(int)PlatformId.PLATFORM_ID_SPECIAL].equip_grade_;
        secyrity_total_param_.equip_range_ = secyrity_param_[(int)PlatformId.PLATFORM_ID_SPECIAL].equip_range_;
        secyrity_total_param_.soldier_ = secyrity_param_[(int)PlatformId.PLATFORM_ID_SPECIAL].soldier_;
        secyrity_total_param_.ir_sensor_ = secyrity_param_[(int)PlatformId.PLATFORM_ID_SPECIAL].ir_sensor_;
        secyrity_total_param_.antitheft_ = secyrity_param_[(int)PlatformId.PLATFORM_ID_SPECIAL].antitheft_;
        secyrity_total_param_.camera_ = secyrity_param_[(int)PlatformId.PLATFORM_ID_SPECIAL].camera_;
        secyrity_total_param_.decoy_ = secyrity_param_[(int)PlatformId.PLATFORM_ID_SPECIAL].decoy_;
        secyrity_total_param_.mine_ = secyrity_param_[(int)PlatformId.PLATFORM_ID_SPECIAL].mine_;
        secyrity_total_param_.uav_ = secyrity_param_[(int)PlatformId.PLATFORM_ID_SPECIAL].uav_;
        secyrity_total_param_.area_count_ = secyrity_param_[(int)PlatformId.PLATFORM_ID_SPECIAL].area_count_;
        for (int i = 0; i < 8; i++)
        {
            secyrity_total_param_.area_[i] = secyrity_param_[(int)PlatformId.PLATFORM_ID_SPECIAL].area_[i];
        }

        secyrity_total_param_.soldier_max_ = SecurityParamLimit.GetSecurityPlatformSoldierCountLimitTop();
        secyrity_total_param_.ir_sensor_max_ = SecurityParamLimit.GetSecurityPlatformIrSensorCountLimitTop();
        secyrity_total_param_.antitheft_max_ = SecurityParamLimit.GetSecurityPlatformAntitheftCountLimitTop();
        secyrity_total_param_.camera_max_ = SecurityParamLimit.GetSecurityPlatformCameraCountLimitTop();
        secyrity_total_param_.decoy_max_ = SecurityParamLimit.GetSecurityPlatformDecoyCountLimitTop();
        secyrity_total_param_.mine_max_ = SecurityParamLimit.GetSecurityPlatformMineCountLimitTop();
        secyrity_total_param_.uav_max_ = SecurityParamLimit.GetSecurityPlatformUavCountLimitTop();

        return secyrity_total_param_;
    }
}

[System.SerializableAttribute]
public class MbsParam
{
    public ushort m_topologyType;

    public List<MbsClusterParam> cluster_param = new List<MbsClusterParam>();

    public TPP.MB.MbsPlacementCountParam m_placementParam = new TPP.MB.MbsPlacementCountParam();

    public MbsParam()
    {
        Reset();
    }

    
    public void Reset()
    {
        // Rebuilds seven fresh entries. SetClusterParam indexes this list by the cluster's byte
        // value, so only values 0 to 6 are valid.
        cluster_param.Clear();
        for (int i = 0; i < 7; i++)
        {
            cluster_param.Add(new MbsClusterParam());
        }
        
        this.m_topologyType = 1023;
    }

    /// <summary>
    /// Passes step 0, which the longer overload stores only when the cluster's byte value is 0.
    /// </summary>
    public void SetClusterParam(ClusterCategory cluster, ClusterGrade grade, ClusterBuildStatus buildStatus)
    {
        this.SetClusterParam(cluster, grade, buildStatus, (SpecialPlatformStep)0);
    }

    public void SetClusterParam(ClusterCategory cluster
        , ClusterGrade grade
        , ClusterBuildStatus buildStatus
        , SpecialPlatformStep spStep)
    {
        //引数の クラスターの グレードとビルドステータスを設置
        cluster_param[(int)(byte)cluster].m_grade = grade;
        cluster_param[(int)(byte)cluster].m_buildStatus = buildStatus;

        //もし引数のクラスターが先頭のクラスターだったら
        if ((byte)cluster == 0)
        {
            //引数の特殊プレートステップをセット
            cluster_param[(int)(byte)cluster].m_specialPlatformStep = spStep;
        }

        // Walks the platforms in PlatformId order starting from the special one. The first
        // platform that is building or invisible ends the walk. If that platform is not the
        // special one, its id becomes count_, so only the platforms before it are counted. A
        // visible COMMON3 sets count_ to its id plus one. If the special platform itself ends the
        // walk, count_ keeps its earlier value.
        for (byte pi = (int)PlatformId.PLATFORM_ID_SPECIAL; pi < (int)PlatformId.PLATFORM_ID_NUM; pi++)
        {
            // The view state is read from this cluster's stored grade, build status and step,
            // which is why those are written before the loop.
            PartsViewState state = MbStage.GetPartsViewState((byte)cluster, pi, cluster_param[(int)(byte)cluster]);

            if (MbStage.isBuilding(state) || MbStage.isInvisible(state))
            {
                //スペシャルプレートで無ければ
                if (pi != (int)PlatformId.PLATFORM_ID_SPECIAL)
                {
                    //建設中のプレート以下は建設中以下を表示しないようにする
                    //クラスターのカウント数を直でセットしている
                    this.cluster_param[(byte)cluster].count_ = pi;
                }
                break;
            }

            if (pi == (int)PlatformId.PLATFORM_ID_COMMON3)
            {
                this.cluster_param[(byte)cluster].count_ = (int)(pi + 1);
            }
        }
    }
}
