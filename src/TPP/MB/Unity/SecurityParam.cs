/*
 * Parses security data from dictionaries and stores it through BaseFobController, then exposes it
 * again through properties that read and write those stored values. SecurityParam statically holds
 * a list of SecurityParamData and a separate mother base entry built by SetMB. A SecurityParamData
 * is built either for the mother base from a "param" list of build values, or for a FOB from
 * "fob_index", "construct_param" and a "cluster_param" list. Each list item becomes a ClusterParam
 * whose cluster id is its position in the list, and ClusterParam calls
 * MotherBaseManager.SetupAfterRestoreFromSVars after storing its values.
 */
using System.Collections;
using System.Collections.Generic;

namespace TPP.MB.Unity
{
    #region 警備
    public class SecurityParam
    {
        /// <summary>
        /// This stays null until SetMB is called, and MotherBaseParam returns it as it is.
        /// </summary>
        private static SecurityParamData mb_param_ = null;
        private static List<SecurityParamData> sec_param_list_ = new List<SecurityParamData>();
        public static void Set(List<SecurityParamData> list)
        {
            // Keeps the caller's list reference, so later changes to that list show up through Get
            // and Count.
            sec_param_list_ = list;
        }

        public static void SetMB(IDictionary dict)
        {
            mb_param_ =  new SecurityParamData(BaseId.BASE_ID_MOTHER, dict);
        }

        public static SecurityParamData Get(int index)
        {
            // An out-of-range index, negative or too large, returns null instead of throwing. With
            // three entries, Get(3) and Get(-1) both return null.
            if (0 > index || sec_param_list_.Count <= index)
            {
                return null;
            }

            return sec_param_list_[index];
        }

        public static int Count()
        {
            return sec_param_list_.Count;
        }

        public static SecurityParamData MotherBaseParam { get{ return mb_param_;}}
    }

    public class SecurityParamData
    {
        public List<ClusterParam> cluster_param = new List<ClusterParam>();

        private BaseId baseId = BaseId.BASE_ID_INVALID;
        /// <summary>
        /// The mother-base constructor leaves this as FOB_ID_INVALID, so the FOB properties below
        /// then pass that id to BaseFobController.
        /// </summary>
        private FobId fobId = FobId.FOB_ID_INVALID;

        public SecurityParamData(BaseId bId, IDictionary dict)
        {
            this.baseId = bId;

            // Each entry must unbox as a long, or the cast throws InvalidCastException. The
            // unchecked ushort cast then keeps only the low 16 bits.
            IList list = (dict["param"] as IList);

            for (int i = 0; i < list.Count; i++)
            {
                this.cluster_param.Add(new ClusterParam(baseId, (ClusterId)i, (ushort)(long)list[i]));
            }
        }
        // FOBの情報取得用
        public SecurityParamData( IDictionary dict) 
        {
            this.fobId = (FobId)(byte)(uint)(long)dict["fob_index"];
            // The base id value is the FOB index plus one, so FOB index 2 gives base id value 3.
            this.baseId = (BaseId)((byte)this.fobId + 1);

            uint construct_param = (uint)(long)dict["construct_param"];

            // The construct param is stored before any ClusterParam is built, so it is already in
            // place when those constructors trigger SetupAfterRestoreFromSVars.
            BaseFobController.SetFobSvars(fobId, construct_param);

            IList list = (IList)dict["cluster_param"];
            for (int i = 0; i < list.Count; i++)
            {
                IDictionary cluster_param_dict = (IDictionary)list[i];
                this.cluster_param.Add(new ClusterParam(this.baseId, (ClusterId)i, cluster_param_dict));

            }
        }

        /// <summary>
        /// These properties hold no state of their own; each get and set goes straight to
        /// BaseFobController for this fobId.
        /// </summary>
        public TopologyType topology_type
        { 
            get { return BaseFobController.GetFobSvarsTopologyType(this.fobId); }
            set { BaseFobController.SetFobSvarsTopologyType(this.fobId, value); }
        }

        public ColorId color_id
        { 
            get { return BaseFobController.GetFobSvarsColorId(this.fobId); }
            set { BaseFobController.SetFobSvarsColorId(this.fobId, value); }
        }

        public byte ocean_area_id
        {
            get { return (byte)BaseFobController.GetFobSvarsOceanAreaId(this.fobId); }
            set { BaseFobController.SetFobSvarsOceanAreaId(this.fobId, (OceanAreaId)value); }
        }

        public byte ocean_location_index
        {
            get { return BaseFobController.GetFobSvarsOceanLocationIndex(this.fobId); }
            set { BaseFobController.SetFobSvarsOceanLocationIndex(this.fobId, value); }
        }

        public bool got
        {
            get { return BaseFobController.GetFobSvarsGot(this.fobId); }
            set { BaseFobController.SetFobSvarsGot(this.fobId, value);}
        }

    }

    public class ClusterParam
    {
        /// <summary>
        /// Like the FOB properties, these are keyed by the baseId and clusterId set in the
        /// constructor and keep nothing locally.
        /// </summary>
        public ClusterGrade cluster_grade {
            get { return BaseFobController.GetClusterSvarsGrade(this.baseId, this.clusterId); }
            set { BaseFobController.SetClusterSvarsGrade(this.baseId, this.clusterId, value); }
        }


        public ClusterBuildStatus cluster_status { 
            get { return BaseFobController.GetClusterSvarsBuildStatus(this.baseId, this.clusterId); }
            set { BaseFobController.SetClusterSvarsBuildStatus(this.baseId, this.clusterId, value); }
        }

        public bool cluster_new {
            get { return BaseFobController.GetClusterSvarsNew(this.baseId, this.clusterId); }
            set { BaseFobController.SetClusterSvarsNew(this.baseId, this.clusterId, value); }
        }
        

        /// <summary>
        /// Only the dictionary constructor fills this, with four entries in order: special,
        /// COMMON1, COMMON2, COMMON3. The ushort constructor leaves it empty.
        /// </summary>
        public List<ClusterSecurityParam> sec_param = new List<ClusterSecurityParam>();

        private BaseId    baseId    = BaseId.BASE_ID_INVALID;
        private ClusterId clusterId = ClusterId.CLUSTER_ID_INVALID;

        public ClusterParam(BaseId bId, ClusterId cId, ushort build)
        {
            this.baseId = bId;
            this.clusterId = cId;

            // The mother base path supplies only a build value, so the cluster security value is
            // stored as 0.
            BaseFobController.SetSecurityClusterSvars(this.baseId, this.clusterId, build, 0);

            // 建築状態（build)を
            // sec_param の情報を更新するトリガーとして必要なので注意
            MotherBaseManager.SetupAfterRestoreFromSVars();
        }


        public ClusterParam(BaseId bId, ClusterId cId, IDictionary dict)
        {
            this.baseId = bId;
            this.clusterId = cId;

            // Both values must unbox as long before narrowing, as in the other constructors.
            ushort build = (ushort)(long) dict["build"];
            uint   cluster_security = (uint)(long) dict["cluster_security"];

            BaseFobController.SetSecurityClusterSvars(this.baseId, this.clusterId, build, cluster_security);

            // 建築状態（build)を
            // sec_param の情報を更新するトリガーとして必要なので注意
            MotherBaseManager.SetupAfterRestoreFromSVars();

            // スペシャルプレートだけ構築状況が違うので注意
            this.sec_param.Add(new ClusterSecurityParam(bId,
                                                        cId,
                                                        PlatformId.PLATFORM_ID_SPECIAL,
                                                        (IDictionary) dict["unique_security"]));

            this.sec_param.Add(new ClusterSecurityParam(bId,
                                                        cId,
                                                        PlatformId.PLATFORM_ID_COMMON1,
                                                        (IDictionary) dict["common1_security"]));
            this.sec_param.Add(new ClusterSecurityParam(bId, 
                                                        cId, 
                                                        PlatformId.PLATFORM_ID_COMMON2, 
                                                        (IDictionary)dict["common2_security"]));
            this.sec_param.Add(new ClusterSecurityParam(bId, 
                                                        cId, 
                                                        PlatformId.PLATFORM_ID_COMMON3, 
                                                        (IDictionary)dict["common3_security"]));
        }

    }
    #endregion
}
