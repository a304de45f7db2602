using System;
using System.Xml.Serialization;
using VALSALOR.Tools;

namespace VALSALOR.PlmJobManager.JobServer
{
    /// <summary>
    /// One object of a job package (item, item revision or dataset) with its process data, as it is
    /// written to and read from JobData1ToProcess.xml, JobData2Result.xml and JobData3Temp.xml.
    /// The object columns follow Datasets_and_Irs_cls (the Objects_tbl row); the results of the
    /// current process step are held in ProcessData_Obj.
    /// </summary>
    [Serializable()]
    public class ObjectData_cls
    {
        private ObjectProcessData_cls _ProcessData_Obj;
        private Ir_cls _ObjectIr;
        [NonSerialized()]
        private ObjectCliName_cls ObjectCliNameParse_Obj_lp = null;
        [NonSerialized()]
        private string ObjectCliNameParse_LastCliName_lp = "";

        public ObjectData_cls()
        {
            ResetToDefaultValues();
        }

        /// <summary>
        /// Empties every column and starts fresh process data and item revision data.
        /// </summary>
        public void ResetToDefaultValues()
        {
            ProcessData_Obj = new ObjectProcessData_cls();
            ObjectIr = new Ir_cls();
            NXVersionInfo_Obj = null;

            Objects_tbl_ID = Guid.Empty;
            ObjectFromSiteID = "";
            ObjectOwningSiteID = "";
            ObjectCliName = "";
            ObjectClass = "";
            ObjectType = "";
            ObjectId = "";
            ObjectName = "";
            ObjectPuid = "";
            ObjectDescription = "";
            ObjectPrjIds = "";
            ObjectOwner = "";
            ObjectGroup = "";
            ObjectLastModUser = "";
            ObjectReleaseState = "";
            ObjectSaveVersion = "";
            ObjectFs_DPNE = "";
            ObjectFs_NE = "";
            ObjectFs_Vol = "";
            ObjectCreateDate = new DateTime(1900, 1, 1);
            ObjectLastModDate = new DateTime(1900, 1, 1);
            ObjectReleaseDate = new DateTime(1900, 1, 1);
            ObjectFs_LastModDate = new DateTime(1900, 1, 1);
            ObjectIsTcObject = true;

            ObjectUgMaster_Type = "";
            ObjectUgMaster_PartFamMemName = "";
            ObjectUgMaster_APLevels = 0;
            ObjectUgMaster_CompCount = 0;
            ObjectUgMaster_CompCountUnique = 0;
            ObjectUgMaster_Lev1CompN = 0;
            ObjectUgMaster_Lev1CompUniqueN = 0;

            ObjectAttr01 = ""; ObjectAttr02 = ""; ObjectAttr03 = ""; ObjectAttr04 = ""; ObjectAttr05 = "";
            ObjectAttr06 = ""; ObjectAttr07 = ""; ObjectAttr08 = ""; ObjectAttr09 = ""; ObjectAttr10 = "";

            ProcStateCol01 = ""; ProcStateCol02 = ""; ProcStateCol03 = ""; ProcStateCol04 = ""; ProcStateCol05 = "";
            ProcStateCol06 = ""; ProcStateCol07 = ""; ProcStateCol08 = ""; ProcStateCol09 = ""; ProcStateCol10 = "";
            ProcStateCol11 = ""; ProcStateCol12 = ""; ProcStateCol13 = ""; ProcStateCol14 = ""; ProcStateCol15 = "";
            ProcStateCol16 = ""; ProcStateCol17 = ""; ProcStateCol18 = ""; ProcStateCol19 = ""; ProcStateCol20 = "";
            ProcStateColRf = ""; ProcStateColMc = "";

            ObjectDataTableProcStateCol = "";
            ObjectProcStateColStatusCur = "";
            ImportObjectErr = "";
        }

        #region "Process data"
        /// <summary>
        /// Results of the current process step for this object.
        /// </summary>
        public ObjectProcessData_cls ProcessData_Obj
        {
            get { return _ProcessData_Obj; }
            set { _ProcessData_Obj = value; }
        }

        /// <summary>
        /// Name of the process state column (ProcStateCol01..20/Rf/Mc) the job writes its state to.
        /// </summary>
        public string ObjectDataTableProcStateCol { get; set; }

        /// <summary>
        /// The process state interpreted for this object after the step (ProcessStateInterpreted_cls).
        /// </summary>
        public string ObjectProcStateColStatusCur { get; set; }

        public string ImportObjectErr { get; set; }

        /// <summary>
        /// How the job server finds the object row of this result when it imports it (e.g. by site, class and
        /// name for a part a tool added to the job).
        /// </summary>
        public ObjectSpecialEditRule_enum ObjectSpecialEditRuleSet { get; set; }
        #endregion

        #region "Object columns"
        public Guid Objects_tbl_ID { get; set; }
        public string ObjectFromSiteID { get; set; }
        public string ObjectOwningSiteID { get; set; }
        /// <summary>
        /// Setting the name fills the derived values at once (ObjectIr, an empty ObjectName or ObjectType, see
        /// ObjectCliNameParse_Obj): the refile evaluation matches objects it builds from a log by ObjectIr.
        /// </summary>
        public string ObjectCliName
        {
            get { return _ObjectCliName; }
            set
            {
                _ObjectCliName = value;
                if (!string.IsNullOrEmpty(value))
                {
                    ObjectCliName_cls parsed_l = ObjectCliNameParse_Obj;
                }
            }
        }
        private string _ObjectCliName;
        /// <summary>
        /// I, IR or DS (ObjectClass_enum as text).
        /// </summary>
        public string ObjectClass { get; set; }
        public string ObjectType { get; set; }
        public string ObjectId { get; set; }
        public string ObjectName { get; set; }
        public string ObjectPuid { get; set; }
        public string ObjectDescription { get; set; }
        public string ObjectPrjIds { get; set; }
        public string ObjectOwner { get; set; }
        public string ObjectGroup { get; set; }
        public DateTime ObjectCreateDate { get; set; }
        public DateTime ObjectLastModDate { get; set; }
        public string ObjectLastModUser { get; set; }
        public string ObjectReleaseState { get; set; }
        public DateTime ObjectReleaseDate { get; set; }
        public string ObjectSaveVersion { get; set; }
        public string ObjectFs_DPNE { get; set; }
        public string ObjectFs_NE { get; set; }
        public string ObjectFs_Vol { get; set; }
        public DateTime ObjectFs_LastModDate { get; set; }
        /// <summary>
        /// Dataset version, its keep limit and the number of versions kept (columns of Objects_tbl); null when not read.
        /// </summary>
        public int? ObjectDs_Ver { get; set; }
        public int? ObjectDs_VerKeepLimt { get; set; }
        public int? ObjectDs_VersN { get; set; }
        public bool ObjectIsTcObject { get; set; }

        /// <summary>
        /// Item and item revision of the object.
        /// </summary>
        public Ir_cls ObjectIr
        {
            get { return _ObjectIr; }
            set { _ObjectIr = value; }
        }

        public NXVersionInfo_cls NXVersionInfo_Obj { get; set; }

        public string ObjectAttr01 { get; set; }
        public string ObjectAttr02 { get; set; }
        public string ObjectAttr03 { get; set; }
        public string ObjectAttr04 { get; set; }
        public string ObjectAttr05 { get; set; }
        public string ObjectAttr06 { get; set; }
        public string ObjectAttr07 { get; set; }
        public string ObjectAttr08 { get; set; }
        public string ObjectAttr09 { get; set; }
        public string ObjectAttr10 { get; set; }
        #endregion

        #region "UGMaster Dataset"
        public string ObjectUgMaster_Type { get; set; }
        public string ObjectUgMaster_PartFamMemName { get; set; }
        public int ObjectUgMaster_APLevels { get; set; }
        public int ObjectUgMaster_CompCount { get; set; }
        public int ObjectUgMaster_CompCountUnique { get; set; }
        public int ObjectUgMaster_Lev1CompN { get; set; }
        public int ObjectUgMaster_Lev1CompUniqueN { get; set; }
        #endregion

        #region "Process state columns"
        public string ProcStateCol01 { get; set; }
        public string ProcStateCol02 { get; set; }
        public string ProcStateCol03 { get; set; }
        public string ProcStateCol04 { get; set; }
        public string ProcStateCol05 { get; set; }
        public string ProcStateCol06 { get; set; }
        public string ProcStateCol07 { get; set; }
        public string ProcStateCol08 { get; set; }
        public string ProcStateCol09 { get; set; }
        public string ProcStateCol10 { get; set; }
        public string ProcStateCol11 { get; set; }
        public string ProcStateCol12 { get; set; }
        public string ProcStateCol13 { get; set; }
        public string ProcStateCol14 { get; set; }
        public string ProcStateCol15 { get; set; }
        public string ProcStateCol16 { get; set; }
        public string ProcStateCol17 { get; set; }
        public string ProcStateCol18 { get; set; }
        public string ProcStateCol19 { get; set; }
        public string ProcStateCol20 { get; set; }
        public string ProcStateColRf { get; set; }
        public string ProcStateColMc { get; set; }
        #endregion

        #region "Derived values"
        /// <summary>
        /// Parses ObjectCliName (e.g. "@DB/4711/A/4711-A/UGMASTER"); item id and revision go to
        /// ObjectIr, and an empty ObjectName or ObjectType is taken from the name.
        /// </summary>
        [XmlIgnore()]
        public ObjectCliName_cls ObjectCliNameParse_Obj
        {
            get
            {
                if (ObjectCliNameParse_Obj_lp == null)
                {
                    ObjectCliNameParse_Obj_lp = new ObjectCliName_cls();
                    ObjectCliNameParse_LastCliName_lp = "";
                }
                if (!string.Equals(ObjectCliNameParse_LastCliName_lp, ObjectCliName, StringComparison.CurrentCultureIgnoreCase) && !string.IsNullOrEmpty(ObjectCliName) && ObjectCliName_cls.TryParse(ObjectCliName, ref ObjectCliNameParse_Obj_lp))
                {
                    ObjectCliNameParse_LastCliName_lp = ObjectCliName;
                    if (ObjectIr == null)
                    {
                        ObjectIr = new Ir_cls();
                    }
                    if (string.IsNullOrEmpty(ObjectIr.ItemName))
                    {
                        ObjectIr.ItemName = ObjectCliNameParse_Obj_lp.Item;
                    }
                    if (string.IsNullOrEmpty(ObjectIr.Rev))
                    {
                        ObjectIr.Rev = ObjectCliNameParse_Obj_lp.Rev;
                    }
                    if (string.IsNullOrEmpty(ObjectName))
                    {
                        ObjectName = ObjectCliNameParse_Obj_lp.ObjectName;
                    }
                    if (string.IsNullOrEmpty(ObjectType))
                    {
                        ObjectType = ObjectCliNameParse_Obj_lp.ObjectTypeTC;
                    }
                }
                return ObjectCliNameParse_Obj_lp;
            }
        }

        /// <summary>
        /// True when the object belongs to the site it is processed from (no owning site or the same).
        /// </summary>
        [XmlIgnore()]
        public bool ObjectIsOwingSiteObject
        {
            get
            {
                return string.IsNullOrEmpty(ObjectOwningSiteID) || string.Equals(ObjectFromSiteID, ObjectOwningSiteID, StringComparison.CurrentCultureIgnoreCase);
            }
        }

        /// <summary>
        /// True when the object is a replica of an object owned by another site.
        /// </summary>
        [XmlIgnore()]
        public bool ObjectIsReplicaObject
        {
            get { return !ObjectIsOwingSiteObject; }
        }

        [XmlIgnore()]
        public IntegrationType_enum IsIntegrationType
        {
            get { return MyAppl_Standards.ObjectData.Prop.IsIntegrationType(this.ObjectCliName); }
        }

        /// <summary>
        /// The CLI name without its "@DB/" prefix; item/revision when there is no CLI name.
        /// </summary>
        [XmlIgnore()]
        public string ObjectCliNameForOutput
        {
            get
            {
                if (string.IsNullOrEmpty(ObjectCliName))
                {
                    return ObjectIr == null ? "" : ObjectIr.ItemNameRev;
                }
                return ObjectCliName.Substring(Math.Min(4, ObjectCliName.Length));
            }
        }

        [XmlIgnore()]
        public string ObjectCliNameFromSiteIdForOutput
        {
            get { return string.Format("{0}:{1}", ObjectFromSiteID, ObjectCliNameForOutput); }
        }

        /// <summary>
        /// Site, CLI name and class/type on one line, e.g. "tc10:4711/A/4711-A/UGMASTER [DS/UGMASTER]".
        /// </summary>
        [XmlIgnore()]
        public string ObjectCliNameCompactInfoForOutput
        {
            get { return string.Format("{0} [{1}/{2}]", ObjectCliNameFromSiteIdForOutput, ObjectClass, ObjectType); }
        }

        /// <summary>
        /// Structure of an assembly part: "AP:levels/components/unique components", or "SP:NO BOM".
        /// </summary>
        [XmlIgnore()]
        public string ObjectStrucCompactInfoForOutput
        {
            get
            {
                if (ObjectUgMaster_APLevels > 0 & ObjectUgMaster_CompCount > 0)
                {
                    return string.Format("AP:{0}/{1}/{2}", ObjectUgMaster_APLevels, ObjectUgMaster_CompCount, ObjectUgMaster_CompCountUnique);
                }
                return "SP:NO BOM";
            }
        }

        /// <summary>
        /// The SAP document info record: site, item/revision and object name.
        /// </summary>
        [XmlIgnore()]
        public string ObjectSAPForOutput01_Dis
        {
            get { return string.Format("{0}:{1}/{2}", ObjectFromSiteID, ObjectIr == null ? "" : ObjectIr.ItemNameRev, ObjectName); }
        }

        /// <summary>
        /// The SAP document info record with its SAP key (the object PUID).
        /// </summary>
        [XmlIgnore()]
        public string ObjectSAPForOutput03_DisSAPKey
        {
            get { return string.Format("{0} [SAPKey:{1}]", ObjectSAPForOutput01_Dis, ObjectPuid); }
        }
        #endregion

        public override string ToString()
        {
            if (string.Equals(ObjectFromSiteID, ObjectOwningSiteID, StringComparison.CurrentCultureIgnoreCase) | string.IsNullOrEmpty(ObjectOwningSiteID))
            {
                return ObjectCliNameFromSiteIdForOutput;
            }
            return string.Format("{0}/{1}", ObjectOwningSiteID, ObjectCliNameFromSiteIdForOutput);
        }
    }
}
