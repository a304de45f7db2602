/*
 * Plain data holders for the job server, each kept at known defaults by a reset method that its
 * constructor calls. Ir_cls describes one item revision: item name, revision, puids, rank, site
 * and creation date. It can split or join an "item/rev" string and build log text. EditValues_cls
 * pairs an old and a new string. TaskParameterPacket carries a parameter string and upper-cased
 * environment variables to and from XML through JF_Tools, and ImportControlSettings_cls holds
 * import flags and a date range in which 1900-01-01 means "not set".
 */
using System;
using System.Collections.Generic;
using System.Transactions;
using System.Linq;
using VALSALOR.PlmJobManager.JobServer;

namespace VALSALOR.PlmJobManager.JobServer
{
    #region class IrTracer_JobMgrCmdTools
    #region class IrItemObj
    /// <summary>
    /// Marked [Serializable] so instances can go through runtime serialization; every property is a
    /// plain get/set over its backing field except the three computed strings below.
    /// </summary>
    [Serializable]
    public class Ir_cls
    {
        private string _IrName;
        private string _ItemName;        
        private string _i_puid;
        private string _Rev;
        private string _ir_puid;
        /// <summary>
        /// Nullable so that "no rank" can be told apart from rank 0; ResetToDefaultData puts it
        /// back to null.
        /// </summary>
        private int? _ir_Rank;
        private string _ObjectFromSiteID;
        /// <summary>
        /// ResetToDefaultData sets this to 1900-01-01, which therefore stands for a date that was
        /// never set.
        /// </summary>
        private DateTime _IrCreateDate;

        public string IrName
        {
            get
            {
                return _IrName;
            }
            set
            {
                _IrName = value;
            }
        }

        /// <summary>
        /// Joins with a slash without checking for empty parts, so a freshly reset object gives
        /// "/"; Item_and_Rev_Parse_from_ItemNameRev splits such a string back at its last slash.
        /// </summary>
        public string ItemNameRev
        {
            get
            {
                return ItemName + "/" + Rev;
            }
        }
        public string ItemName
        {
            get
            {
                return _ItemName;
            }
            set
            {
                _ItemName = value;
            }
        }
        public string i_puid
        {
            get
                {
                    return _i_puid;
                }
            set
                {
                    _i_puid = value;
            }
        }
        public string Rev
        {
            get
                {
                    return _Rev;
                }
            set
                {
                    _Rev = value;
            }
        }
        public string ir_puid
        {
            get
                {
                    return _ir_puid;
                }
            set
                {
                    _ir_puid = value;
            }
        }
        public int? ir_Rank
        {
            get
                {
                    return _ir_Rank;
                }
            set
                {
                    _ir_Rank = value;
            }
        }
        public string ObjectFromSiteID
        {
            get
            {
                return _ObjectFromSiteID;
            }
            set
            {
                _ObjectFromSiteID = value;
            }
        }
        public DateTime IrCreateDate
        {
            get
            {
                return _IrCreateDate;
            }
            set { _IrCreateDate = value; }
        }

        /// <summary>
        /// Builds a log-friendly id from whichever parts are present, and marks missing ones with
        /// "?".
        /// </summary>
        public string ItemIdIrId_forOutput
        {
            get
            {
                string retVal;
                // Cases: both empty gives "ItemId?/IrId?"; only Rev empty gives just the item,
                // e.g. "A100"; only ItemName empty gives e.g. "ItemId?/B"; both set gives
                // "A100/B".
                if (string.IsNullOrEmpty(ItemName) & string.IsNullOrEmpty(Rev))
                {
                    retVal = "ItemId?/IrId?";
                }
                else if (string.IsNullOrEmpty(Rev))
                {
                    retVal = this.ItemName;
                }
                else if (string.IsNullOrEmpty(ItemName))
                {
                    retVal = "ItemId?/" + this.Rev;
                }
                else
                {
                    retVal = ItemName + "/" + Rev;
                }
                return retVal;
            }
        }

        /// <summary>
        /// The site prefix is written only when ObjectFromSiteID is non-empty, e.g.
        /// "S1:A100/B//[iPuid:x][irPuid:y][irCrDate:...]". Without a site the second format leaves
        /// out placeholder {0}, and the line starts at the id.
        /// </summary>
        public override string ToString()
        {
            string retVal;
            if (!string.IsNullOrEmpty(ObjectFromSiteID))
                retVal = String.Format("{0}:{1}//[iPuid:{2}][irPuid:{3}][irCrDate:{4}]", ObjectFromSiteID, ItemIdIrId_forOutput, i_puid, ir_puid, IrCreateDate);
            else
                retVal = String.Format("{1}//[iPuid:{2}][irPuid:{3}][irCrDate:{4}]", ObjectFromSiteID, ItemIdIrId_forOutput, i_puid, ir_puid, IrCreateDate);

            return retVal;
        }

        #region Methods

        /// <summary>
        /// The ItemName/Rev assignments are repeated by ResetToDefaultData. i_puid is set by
        /// neither and so stays null after construction.
        /// </summary>
        public Ir_cls()
        {
            this.ItemName = "";
            this.Rev = "";
            ResetToDefaultData();
        }
        /// <summary>
        /// Sets Daten
        /// </summary>
        /// <param name="Ir_Obj_p"></param>
        public void SetMyData(Ir_cls Ir_Obj_p)
        {
            // Copies only ItemName, Rev, ir_puid and ir_Rank. i_puid, IrName, ObjectFromSiteID and
            // IrCreateDate keep their current values, and a null argument throws
            // NullReferenceException.
            this.ItemName = Ir_Obj_p.ItemName;
            this.Rev = Ir_Obj_p.Rev;
            this.ir_puid = Ir_Obj_p.ir_puid;
            this.ir_Rank = Ir_Obj_p.ir_Rank;
        }

        /// <summary>
        /// Loescht alle Values
        /// </summary>
        public void ResetToDefaultData()
        {
            // Does not touch i_puid, so a reset leaves whatever puid was set earlier.
            this.ItemName = "";
            this.Rev = "";
            this.ir_puid = "";
            this.ObjectFromSiteID = "";
            this.IrCreateDate = new DateTime(1900, 1, 1);
            this.IrName = "";
            this.ir_Rank = null;
        }
        /// <summary>
        /// Splits "item/rev" at its last slash, so item names that contain slashes survive. "A/B/C"
        /// gives ItemName "A/B" and Rev "C" with OK. "A100/" gives Rev "" and ItemName "A100" with
        /// OK. "A100" has no slash, so it sets ItemName only, leaves Rev unchanged and returns WRN.
        /// A null argument throws.
        /// </summary>
        public VALSALOR.Tools.JF_Tools.ResState_Enum Item_and_Rev_Parse_from_ItemNameRev(string ItemNameRev_p)
        {
            VALSALOR.Tools.JF_Tools.ResState_Enum RetVal = VALSALOR.Tools.JF_Tools.ResState_Enum.ERR;
            
            string[] Tmp = ItemNameRev_p.ToString().Split(new char[] {'/'});
            if (Tmp.Length >= 2)
            {
                this.Rev = Tmp[Tmp.Length - 1];
                // The item part is the input minus the revision and its separating slash: "A/B/C"
                // has length 5, minus 1 for Rev, minus 1 for the slash, leaves "A/B".
                this.ItemName = ItemNameRev_p.Substring(0,ItemNameRev_p.Length - this.Rev.Length-1);
                RetVal = VALSALOR.Tools.JF_Tools.ResState_Enum.OK;
            }
            else
            {
                this.ItemName = ItemNameRev_p;
                RetVal = VALSALOR.Tools.JF_Tools.ResState_Enum.WRN;
            }

            return RetVal;
        }
        #endregion Methods        
    }
    #endregion class IrItemObj

    #region GUI (JobManager_TaskSelector.frmMain) RelatedObj (2014/05/15)
    #region class EditValues_cls
    /// <summary>
    /// Holds a before/after pair of string values; both start as "" rather than null.
    /// </summary>
    public class EditValues_cls
    {
        private string ValueOld_lp;
        private string ValueNew_lp;

        #region Methodes
        public EditValues_cls()
        {
            ResetToDefaultData();
        }
        public void ResetToDefaultData()
        {
            this.ValueNew = "";
            this.ValueOld = "";
        }
        #endregion Methodes

        #region Properties
        public string ValueOld
        {
            get
            {
                return ValueOld_lp;
            }
            set { ValueOld_lp = value; }
        }
        public string ValueNew
        {
            get
            {
                return ValueNew_lp;
            }
            set { ValueNew_lp = value; }
        }
        #endregion Properties
    }
    #endregion class EditValues_cls
    #endregion GUI (JobManager_TaskSelector.frmMain) RelatedObj (2014/05/15)

    #endregion class IrTracer_JobMgrCmdTools

    #region class TaskParameterPacket
    /// <summary>
    /// Bundles a command parameter string with a string-to-string map of environment variables, in
    /// a form that can be written to XML and read back.
    /// </summary>
    public class TaskParameterPacket
    {
        string _ParameterString;
        Dictionary<string, string> _EnvironVars;

        #region public Methodes
        public TaskParameterPacket()
        {
            this.ParameterString = "";
            this.EnvironVars = new Dictionary<string, string>();
        }
        /// <summary>
        /// Chains to the parameterless constructor first, so EnvironVars already exists before
        /// anything else runs.
        /// </summary>
        public TaskParameterPacket(string CmdParams)
            : this()
        {
            this.ParameterString = CmdParams;
        }
        public TaskParameterPacket(System.Collections.IDictionary EnvironmentVariables)
            : this()
        {
            this.SetEnvironVars(EnvironmentVariables);
        }
        /// <summary>
        /// Chains through the string constructor, which in turn runs this(), so the dictionary
        /// exists before SetEnvironVars replaces it.
        /// </summary>
        public TaskParameterPacket(string CmdParams, System.Collections.IDictionary EnvironmentVariables)
            : this(CmdParams)
        {
            this.SetEnvironVars(EnvironmentVariables);
        }
        public string Serialize()
        {
            return VALSALOR.Tools.JF_Tools.ObjectToXml<TaskParameterPacket>(this);
        }
        /// <summary>
        /// Whatever JF_Tools returns, callers never get null: a null result is swapped for an empty
        /// packet with "" parameters and no variables.
        /// </summary>
        public static TaskParameterPacket DeSerialize(string TaskParametersXmlString)
        {
            TaskParameterPacket retVal = VALSALOR.Tools.JF_Tools.ObjectFromXml<TaskParameterPacket>(TaskParametersXmlString);

            if (retVal == null)
                retVal = new TaskParameterPacket();
            
            return retVal;
        }
        #endregion public Methodes

        #region Properties
        public string ParameterString
        {
            get
            {
                return _ParameterString;
            }
            set
            {
                _ParameterString = value;
            }
        }

        /// <summary>
        /// XmlSerializer cannot handle Dictionary, so the map is left out of XML here and written
        /// through _xml_EnvironVars instead.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public Dictionary<string, string> EnvironVars
        {
            get
            {
                return _EnvironVars;
            }
            set
            {
                _EnvironVars = value;
            }
        }

        /// <summary>
        /// Serialization-only view of EnvironVars, written as an "EnvironVars" element that holds
        /// one "EnvironVar" entry per key/value pair.
        /// </summary>
        [System.Xml.Serialization.XmlArray("EnvironVars")]
        [System.Xml.Serialization.XmlArrayItem("EnvironVar", Type = typeof(System.Collections.DictionaryEntry))]
        public System.Collections.DictionaryEntry[] _xml_EnvironVars
        {
            get
            {
                // Count - 1 + 1 is simply Count, so an empty map gives an empty array rather than
                // null.
                System.Collections.DictionaryEntry[] retVal = new System.Collections.DictionaryEntry[EnvironVars.Count - 1 + 1];

                int i = 0;
                foreach (System.Collections.Generic.KeyValuePair<string, string> de in this.EnvironVars)
                {
                    retVal[i] = new System.Collections.DictionaryEntry();
                    retVal[i].Key = de.Key;
                    retVal[i].Value = de.Value;
                    i += 1;
                }
                return retVal;
            }
            set
            {
                // Replaces the current contents in place, so EnvironVars must not be null. A
                // duplicate key throws ArgumentException, and a null Key or Value throws on
                // ToString.
                EnvironVars.Clear();
                int Cnt = value.Length - 1;
                for (int i = 0; i <= Cnt; i++)
                {
                    EnvironVars.Add(value[i].Key.ToString(), value[i].Value.ToString());
                }
            }
        }

        #endregion Properties

        #region Methodes
        /// <summary>
        /// Captures the current process environment at the moment of the call; later changes to the
        /// environment are not reflected.
        /// </summary>
        public void SetEnvironVars()
        {
            SetEnvironVars(System.Environment.GetEnvironmentVariables());
        }

        /// <summary>
        /// Always builds a new dictionary, discarding earlier entries. Keys are upper-cased, so
        /// "Path" is stored as "PATH". Two source keys that differ only in case collide on Add and
        /// throw ArgumentException.
        /// </summary>
        public void SetEnvironVars(System.Collections.IDictionary EnvironmentVariables)
        {
            EnvironVars = new Dictionary<string, string>();
            foreach (System.Collections.DictionaryEntry de in EnvironmentVariables)
            {
                EnvironVars.Add(de.Key.ToString().ToUpper(), de.Value.ToString());
            }
        }
        #endregion Methodes
    }
    #endregion class TaskParameterPacket

    #region class ImportControlSettings_cls
    /// <summary>
    /// Option set for a site import: which sites, which sync steps, the import method, the update
    /// condition and the date window.
    /// </summary>
    public class ImportControlSettings_cls
    {
        // Members
        Sites_ImportType_enum _Sites_ImportType;
        bool _ImportControlSettingsDialogShow;
        bool _SiteDefDataUpdate;
        bool _SyncSiteData;
        bool _SyncSiteData_Items;
        bool _SyncSiteData_IR;
        bool _ImportUpdate_SiteData;
        bool _SyncSiteData_NeedUpdateRun;
        bool _SyncSiteData_NeedUpdateRunAndStop;
        ImpUpdCond_enum _ImpUpdCond;
        TimeSpan _ImpUpdStartDeltaTime;
        /// <summary>
        /// Like the other DateTime fields here, 1900-01-01 after reset means "no limit";
        /// SettingsInfoDateBegin tests for exactly that value.
        /// </summary>
        DateTime _ImportDateBegin;
        DateTime _ImportIrLastReleaseDateBegin;
        DateTime _ImportDsLastModDateBegin;
        DateTime _ImportDateEnd;
        ImportMethode_enum _ImportMethode;

        // Properties
        public Sites_ImportType_enum Sites_ImportType { get { return _Sites_ImportType; } set { _Sites_ImportType = value; } }
        public bool ImportControlSettingsDialogShow { get { return _ImportControlSettingsDialogShow; } set { _ImportControlSettingsDialogShow = value; } }
        public bool SiteDefDataUpdate { get { return _SiteDefDataUpdate; } set { _SiteDefDataUpdate = value; } }
        public bool SyncSiteData { get { return _SyncSiteData; } set { _SyncSiteData = value; } }
        public bool SyncSiteData_Items { get { return _SyncSiteData_Items; } set { _SyncSiteData_Items = value; } }
        public bool SyncSiteData_IR { get { return _SyncSiteData_IR; } set { _SyncSiteData_IR = value; } }
        public bool ImportUpdate_SiteData { get { return _ImportUpdate_SiteData; } set { _ImportUpdate_SiteData = value; } }
        public bool SyncSiteData_NeedUpdateRun { get { return _SyncSiteData_NeedUpdateRun; } set { _SyncSiteData_NeedUpdateRun = value; } }
        public bool SyncSiteData_NeedUpdateRunAndStop { get { return _SyncSiteData_NeedUpdateRunAndStop; } set { _SyncSiteData_NeedUpdateRunAndStop = value; } }
        public ImpUpdCond_enum ImpUpdCond { get { return _ImpUpdCond; } set { _ImpUpdCond = value; } }
        public TimeSpan ImpUpdStartDeltaTime { get { return _ImpUpdStartDeltaTime; } set { _ImpUpdStartDeltaTime = value; } }
        public DateTime ImportDateBegin { get { return _ImportDateBegin; } set { _ImportDateBegin = value; } }
        public DateTime ImportIrLastReleaseDateBegin { get { return _ImportIrLastReleaseDateBegin; } set { _ImportIrLastReleaseDateBegin = value; } }
        public DateTime ImportDsLastModDateBegin { get { return _ImportDsLastModDateBegin; } set { _ImportDsLastModDateBegin = value; } }
        public DateTime ImportDateEnd { get { return _ImportDateEnd; } set { _ImportDateEnd = value; } }
        public ImportMethode_enum ImportMethode { get { return _ImportMethode; } set { _ImportMethode = value; } }

        // Methodes
        public ImportControlSettings_cls()
        {
            // Overwritten at once by ResetToDefaultValues, which sets the span to zero.
            this.ImpUpdStartDeltaTime = new TimeSpan();
            this.ResetToDefaultValues();        
        }
        public void ResetToDefaultValues()
        {
            this.Sites_ImportType = Sites_ImportType_enum.Undefined;
            this.ImportControlSettingsDialogShow = false;
            this.SiteDefDataUpdate = true;
            this.SyncSiteData = false;
            this.SyncSiteData_Items = false;
            this.SyncSiteData_IR = false;
            this.ImportUpdate_SiteData = false;
            this.SyncSiteData_NeedUpdateRun = true;
            this.SyncSiteData_NeedUpdateRunAndStop = false;
            this.ImportMethode = ImportMethode_enum.ImportUpdate;
            this.ImpUpdCond = ImpUpdCond_enum.LastModDate;
            // "0" parses as zero days, giving a zero-length span.
            this.ImpUpdStartDeltaTime = TimeSpan.Parse("0");
            this.ImportDateBegin = new DateTime(1900, 1, 1);
            this.ImportIrLastReleaseDateBegin = new DateTime(1900, 1, 1);
            this.ImportDsLastModDateBegin = new DateTime(1900, 1, 1);
            this.ImportDateEnd = new DateTime(1900, 1, 1);
        }
        /// <summary>
        /// SingelLine String with some info about setting times
        /// </summary>
        public string SettingsInfoDateBegin
        {
            // Reads only ImportDateBegin and ImportDateEnd; the IR-release and dataset-modified
            // begin dates do not show up here. With both at the sentinel the result is
            // "[begin->to:newest]".
            get
            {
                string retVal = "";
                // A begin date other than 1900-01-01 is shown in DDMMYY form after "lmod. from:".
                if (DateTime.Compare(ImportDateBegin, new DateTime(1900, 1, 1)) != 0)
                {
                    retVal += String.Format("[lmod. from:{0}", VALSALOR.Tools.JF_ToolsFile.DateTimeFormat(ImportDateBegin, VALSALOR.Tools.JF_ToolsFile.DateTimeFormat2_enum.DDMMYY, 2));
                }
                else
                {
                    retVal += "[begin";
                }

                // An unset end date reads as "newest"; a set one is shown in DDMMYY form after
                // "->to:".
                if (DateTime.Compare(ImportDateEnd, new DateTime(1900, 1, 1)) != 0)
                {
                    retVal += String.Format("->to:{0}", VALSALOR.Tools.JF_ToolsFile.DateTimeFormat(ImportDateEnd, VALSALOR.Tools.JF_ToolsFile.DateTimeFormat2_enum.DDMMYY, 2));
                }
                else
                {
                    retVal += "->to:newest]";
                }
                return retVal;
            }
        }
        public string SettingsInfoFull
        {
            get
            {
                // After ResetToDefaultValues this gives "Type:Undefined // Methode:ImportUpdate //
                // Cond:by.LastModDate // [begin->to:newest]".
                string retVal = String.Format("Type:{0} // Methode:{1} // Cond:by.{2} // {3}",
                        Sites_ImportType.ToString(),
                        ImportMethode,
                        ImpUpdCond,
                        SettingsInfoDateBegin);

                return retVal;
            }
        }
        public override string ToString()
        {
            // Reuses SettingsInfoFull, so logging the object prints its whole one-line summary.
            return SettingsInfoFull;
        }
    }
    #endregion class ImportControlSettings_cls
}
