/*
 * Holds one site's configuration for the job server: database connection data, import filters,
 * native file-system options and nested settings objects for each kind of data source. The class
 * is built to be filled by the XML serializer, whose `XmlIgnore` and `XmlEnum` attributes show up
 * here, and then read by the import code. Several string properties have setters that also derive
 * a matching enum. So `DataSourceType`, `DBProvider` and `TCArchitecture` keep their text and
 * their enum in step only when the string property is assigned. `ResetToDefaultData` and
 * `ResetToImportReadNew` share the import filter fields, and the first one calls the second before
 * overriding some of its values. `ObjectTypes_Get` picks between two nested settings objects based
 * on the derived data source enum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.VisualBasic;

namespace VALSALOR.PlmJobManager.JobServer
{
    /// <summary>
    /// Settings of a single site. Every nested settings object is created in the constructor, so
    /// code that reads them after construction does not have to check for null first.
    /// </summary>
    public class SiteDef_cls
    {
        /// <summary>
        /// The order matters: the nested objects must exist before `ResetToDefaultData` runs,
        /// because that method calls `TcImportSettings.ResetToDefaultValue` and
        /// `Import_Settings3_Obj.ResetToDefaultValues`. After construction `DBProvider_enum` is
        /// `OracleClient`, not `NotSetUntilNow`. The reset assigns `DBProvider = ""`, and that
        /// setter maps the empty string to `System.Data.OracleClient`.
        /// </summary>
        public SiteDef_cls()
        {
            DataSourceType_AsEnum = DataSourceType_Enum.NotSet;

            DBProvider_enum = DBProvider_enum.NotSetUntilNow;
            TCArchitecture_enum = TCArchitecture_enum.TCUA;
            ImportDBReconnetRetrysMax = 0;
            ImportDBReconnetWaitTime_mSec = 0;

            // `IrAndBOMSettings`, `SAPSystemSettings` and `GenericSystemSettings` are created here
            // only; `ResetToDefaultData` does not touch them, so they keep their state across a
            // reset.
            Import_Settings3_Obj = new Import_Settings3_cls();
            IrAndBOMSettings = new IrAndBOMSettings_cls();
            TcImportSettings = new TcImportSettings_cls();
            SAPSystemSettings = new SAPSystemSettings_cls();
            GenericSystemSettings = new GenericSystemSettings_cls();
            // `TCArchitecture_enum` stays `TCUA` after this call because the reset never assigns
            // it, while the `TCArchitecture` string stays null.
            ResetToDefaultData();
        }
        /// <summary>
        /// Clears the search-name filters and all four date filters, then sets the import level and
        /// read-new flag from the arguments. It also switches `ImportDataCleanup` on, so each call
        /// from outside requests a cleanup.
        /// </summary>
        public void ResetToImportReadNew(ImportLevelType_enum ImportLevelType_p,bool ImportReadNew_p)
        {
            this.ImportItemSearchNames = "";
            this.ImportGroupSearchNames = "";

            // The date 1899-12-31 00:00 is the "not set" marker: each `...IsSet` property compares
            // its date against exactly this value. A real filter date must therefore differ from
            // it.
            this.ImportIrLastModDateBegin = (new DateTime(1899, 12, 31, 0, 0, 0));
            this.ImportIrLastModDateEnd = (new DateTime(1899, 12, 31, 0, 0, 0));
            this.ImportDsLastModDateBegin = (new DateTime(1899, 12, 31, 0, 0, 0));
            this.ImportIrLastReleaseDateBegin = (new DateTime(1899, 12, 31, 0, 0, 0));

            // The enum is stored as its integer value, because `ImportLevelType` is an `int`
            // property.
            this.ImportLevelType = (int)ImportLevelType_p;
            this.ImportReadNew = ImportReadNew_p;
            // `ResetToDefaultData` relies on this method and then sets the flag back to false, so
            // only direct callers keep `true`.
            this.ImportDataCleanup = true;


        }

        /// <summary>
        /// Returns the scalar fields to their empty defaults and resets `TcImportSettings` and
        /// `Import_Settings3_Obj` in place. It keeps these members as they are:
        /// `ImportAssembMaxTimeSec`, `ImportMsgAfterNImports`, `DataSyncStartDateTime`,
        /// `DbServerName`, `DbInstanceName`, `NativAltNxBomFilesDir`, `DataSourceType` and
        /// `TCArchitecture`.
        /// </summary>
        public void ResetToDefaultData()
        {
            Id = "";

            pSite_ID = "";
            SiteAktive_bol = false;
            SiteID = "";
            pName = "";
            OracleHome = ""; 
            OracleBin = "";
            OracleTblNameInfodbaReplace = ""; 
            Tns_Admin = "";
            
            DBNetworkAlias = "";
            UserName = "";
            Password = "";
            DBProvider = "";
            DBConnectionString = "";
            // These timeouts keep their non-zero defaults through a reset, unlike the reconnect
            // retry values below, which go back to 0.
            DbCommandTimeout = 120;
            DbConnectionTimeOut = 60;

            // It reuses the filter reset for the dates and search names and sets the level to
            // `full`. The next lines undo its `ImportReadNew = true` and `ImportDataCleanup =
            // true`, so the net default is both flags false.
            ResetToImportReadNew(ImportLevelType_enum.full,true);
            this.ImportReadNew = false;
            this.ImportDBReconnetRetrysMax = 0;
            this.ImportDBReconnetWaitTime_mSec = 0;
            ImportDataCleanup = false;

            ImportObjectNewProcStateMask = "";
            ImportObjectUpdProcStateMask = "";

            ImportAssembMaxComp = 0;
            ImportAssembMaxLev = 0;
             

            JobControlActivInfo = "";

            NativeFileMaskExclude = "";
            NativeFileMaskInclude = "";
            NativeMaskAp = "";

            NativeRoot_DP = ""; 

            NativeNxBOMAnalyse_WriteFile = false;
            NativBomReadFromCache = true;


            SiteDefFound_bol = false;

            ImportPrjData = false;
            ImportItemDataAll = false;
            ImportMultiSiteData = false;
            ImportFs_Properties = false;

            // A fresh `ObjectAttrDefs_cls` replaces the old instance rather than clearing it. Code
            // that kept a reference to the previous object does not see the reset.
            ObjectAttrDefs_Obj = new ObjectAttrDefs_cls();


            // These two calls need the objects built in the constructor; if either property had
            // been set to null, they would throw a `NullReferenceException`.
            TcImportSettings.ResetToDefaultValue();
            Import_Settings3_Obj.ResetToDefaultValues();

            
        }

        private string _Id;
        public string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        /// <summary>
        /// The enum view of `DataSourceType`. It is updated by that string setter but can also be
        /// set on its own, in which case the string is left unchanged.
        /// </summary>
        public DataSourceType_Enum DataSourceType_AsEnum
        {
            get { return _DataSourceType_AsEnum; }
            set { _DataSourceType_AsEnum = value; }
        }
        #region DataSourceType
        string DataSourceType_lp;
        private DataSourceType_Enum _DataSourceType_AsEnum;
        /// <summary>
        /// Stores the text of the source type and parses it into `DataSourceType_AsEnum`. The parse
        /// accepts either a member name such as "SAP" or a numeric string such as "3".
        /// </summary>
        public string DataSourceType
        {
            get 
            {
                return DataSourceType_lp;
            }
            set 
            {
                try
                {
                    // An empty or null value does not clear the type; it is replaced by a default
                    // chosen from the native file-system setting.
                    if (!string.IsNullOrEmpty(value))
                    {
                        DataSourceType_lp = value;
                    }
                    else
                    {
                        // The fallback reads `NativeRoot_DP` as it is at the moment of assignment.
                        // If the root is assigned later, for example further down in the XML, the
                        // fallback still chose 1 (`TC`) instead of 2 (`NativFileSys`).
                        if (NativeFileSysUsing_bol)
                        {
                            DataSourceType_lp = Convert.ToString(2);
                        }
                        else
                        {
                            DataSourceType_lp = Convert.ToString(1);
                        }
                    }
                    // `Enum.Parse` is case-sensitive here, so "sap" throws and falls into the
                    // catch, while "SAP" gives `SAP` and "2" gives `NativFileSys`.
                    DataSourceType_AsEnum = (DataSourceType_Enum)Enum.Parse(typeof(DataSourceType_Enum), DataSourceType_lp);
                }
                catch (System.Exception excep)
                {
                    // On a parse failure, only the enum falls back to `NotSet`; `DataSourceType`
                    // still returns the text that was assigned.
                    DataSourceType_AsEnum = DataSourceType_Enum.NotSet;
                }
            }
        }
        #endregion
        private string _SiteID;
        public string SiteID
        {
            get { return _SiteID; }
            set { _SiteID = value; }
        }
        private string _pName;
        public string pName
        {
            get { return _pName; }
            set { _pName = value; }
        }

        private string _pSite_ID;
        public string pSite_ID
        {
            get { return _pSite_ID; }
            set { _pSite_ID = value; }
        }

        private bool _SiteDefFound_bol;
        public bool SiteDefFound_bol
        {
            get { return _SiteDefFound_bol; }
            set { _SiteDefFound_bol = value; }
        }
        private bool _SiteAktive_bol;
        public bool SiteAktive_bol
        {
            get { return _SiteAktive_bol; }
            set { _SiteAktive_bol = value; }
        }
        private string _OracleHome;
        public string OracleHome
        {
            get { return _OracleHome; }
            set { _OracleHome = value; }
        }
        private ObjectAttrDefs_cls _ObjectAttrDefs_Obj;
        public ObjectAttrDefs_cls ObjectAttrDefs_Obj
        {
            get 
            { 
                return _ObjectAttrDefs_Obj;
            }
            set 
            { 
                _ObjectAttrDefs_Obj = value;
            }
        }


        private string _OracleBin;
        public string OracleBin
        {
            get { return _OracleBin; }
            set { _OracleBin = value; }
        }
        private string _OracleTblNameInfodbaReplace;
        public string OracleTblNameInfodbaReplace
        {
            get { return _OracleTblNameInfodbaReplace; }
            set { _OracleTblNameInfodbaReplace = value; }
        }
        private string _Tns_Admin;
        public string Tns_Admin
        {
            get { return _Tns_Admin; }
            set { _Tns_Admin = value; }
        }
        /// <summary>
        /// This is a read-only alias of `Tns_Admin`. Because it has no setter, the XML serializer
        /// does not write it.
        /// </summary>
        public string TnsNames_Ora_DPNE
        {
            get
            {
                return Tns_Admin;
            }
        }
        private string _DBNetworkAlias;
        public string DBNetworkAlias
        {
            get { return _DBNetworkAlias; }
            set { _DBNetworkAlias = value; }
        }
        private string _UserName;
        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }
        private string _Password;
        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }


        private string _ImportItemSearchNames; 
        public string ImportItemSearchNames
        {
            get
            {
                return _ImportItemSearchNames; 
            }
            set
            {
                _ImportItemSearchNames = value;
            }
        }

        private string _ImportGroupSearchNames; 
        public string ImportGroupSearchNames
        {
            get
            {
                return _ImportGroupSearchNames; 
            }
            set
            {
                _ImportGroupSearchNames = value;
            }
        }
        private DateTime _ImportIrLastModDateBegin;
        public DateTime ImportIrLastModDateBegin
        {
            get
            {
                return _ImportIrLastModDateBegin;
            }
            set
            {
                _ImportIrLastModDateBegin = value;
            }
        }
        /// <summary>
        /// Each `...IsSet` property reports whether its date differs from the 1899-12-31 marker
        /// that `ResetToImportReadNew` writes. A default `DateTime` (year 1) therefore counts as
        /// set.
        /// </summary>
        public bool ImportIrLastModDateBeginIsSet
        {
            get
            {
                bool var_L;
                var_L = (DateTime.Compare(ImportIrLastModDateBegin, (new DateTime(1899, 12, 31, 0, 0, 0))) != 0);
                return var_L;
            }

        }
        private DateTime _ImportIrLastModDateEnd;
        public DateTime ImportIrLastModDateEnd
        {
            get
            {
                return _ImportIrLastModDateEnd;
            }
            set
            {
                _ImportIrLastModDateEnd = value;
            }
        }
        public bool ImportIrLastModDateEndIsSet
        {
            get
            {
                bool var_L;
                var_L = (DateTime.Compare(ImportIrLastModDateEnd, (new DateTime(1899, 12, 31, 0, 0, 0))) != 0);
                return var_L;
            }

        }
        private DateTime _ImportIrLastReleaseDateBegin;
        public DateTime ImportIrLastReleaseDateBegin
        {
            get
            {
                return _ImportIrLastReleaseDateBegin;
            }
            set
            {
                _ImportIrLastReleaseDateBegin = value;
            }
        }
        public bool ImportIrLastReleaseDateBeginIsSet
        {
            get
            {
                bool var_L;
                var_L = (DateTime.Compare(ImportIrLastReleaseDateBegin, (new DateTime(1899, 12, 31, 0, 0, 0))) != 0);
                return var_L;
            }

        }
        private DateTime _ImportDsLastModDateBegin;
        public DateTime ImportDsLastModDateBegin
        {
            get
            {
                return _ImportDsLastModDateBegin;
            }
            set
            {
                _ImportDsLastModDateBegin = value;
            }
        }
        public bool ImportDsLastModDateBeginIsSet
        {
            get
            {
                bool var_L;
                var_L = (DateTime.Compare(ImportDsLastModDateBegin, (new DateTime(1899, 12, 31, 0, 0, 0))) != 0);
                return var_L;
            }

        }
        /// <summary>
        /// Builds a one-line summary of the import date range for logging. With SiteID "S1" and no
        /// dates set, the result is "[S1][from:begin-&gt;to:newest]".
        /// </summary>
        public string ImportInfoShort
        {
            get
            {
                string ret_str = "";

                // The `ImportDsLastModDateBegin` part is added only inside this branch, so a set
                // DS date is not shown when the IR start date is unset.
                if (ImportIrLastModDateBeginIsSet)
                {
                    ret_str += string.Format("IR's from:{0}", VALSALOR.Tools.JF_ToolsFile.DateTimeFormat(ImportIrLastModDateBegin, VALSALOR.Tools.JF_ToolsFile.DateTimeFormat2_enum.DDMMYYHM, 2));
                    if (ImportDsLastModDateBeginIsSet)
                    {
                        ret_str += string.Format(" +DS's from:{0}", VALSALOR.Tools.JF_ToolsFile.DateTimeFormat(ImportDsLastModDateBegin, VALSALOR.Tools.JF_ToolsFile.DateTimeFormat2_enum.DDMMYYHM, 2));
                    }
                }
                else
                {
                    ret_str += "from:begin";
                }

                // The end of the range depends only on `ImportIrLastModDateEnd`. When it is unset,
                // the text reads "newest".
                if (ImportIrLastModDateEndIsSet)
                {
                    ret_str += string.Format("->to:{0}]", VALSALOR.Tools.JF_ToolsFile.DateTimeFormat(ImportIrLastModDateEnd, VALSALOR.Tools.JF_ToolsFile.DateTimeFormat2_enum.DDMMYYHM, 2));
                }
                else
                {
                     ret_str += "->to:newest";
                }

                // `Trim` removes only outer whitespace; the parts are joined with no separators
                // other than those in the format strings.
                return string.Format("[{0}][{1}]", SiteID, ret_str.Trim());

            }
        }

        private DateTime _DataSyncStartDateTime;
        public DateTime DataSyncStartDateTime
        {
            get
            {
                return _DataSyncStartDateTime;
            }
            set
            {
                _DataSyncStartDateTime = value;
            }
        }
        private int _ImportAssembMaxComp;
        public int ImportAssembMaxComp
        {
            get
            {
                return _ImportAssembMaxComp;
            }
            set
            {
                _ImportAssembMaxComp = value;
            }
        }
        private int _ImportAssembMaxLev;
        public int ImportAssembMaxLev
        {
            get
            {
                return _ImportAssembMaxLev;
            }
            set
            {
                _ImportAssembMaxLev = value;
            }
        }

        private int _ImportAssembMaxTimeSec;
        public int ImportAssembMaxTimeSec
        {
            get
            {
                return _ImportAssembMaxTimeSec;
            }
            set
            {
                _ImportAssembMaxTimeSec = value;
            }
        }
        private int _ImportMsgAfterNImports;
        public int ImportMsgAfterNImports
        {
            get
            {
                return _ImportMsgAfterNImports;
            }
            set
            {
                _ImportMsgAfterNImports = value;
            }
        }

        #region NativeFileSys
        /// <summary>
        /// Derived value: the native file system counts as used whenever `NativeRoot_DP` is
        /// non-empty. It has no setter of its own, so changing `NativeRoot_DP` is the only way to
        /// switch it.
        /// </summary>
        public bool NativeFileSysUsing_bol
        {
            get
            {
                return !string.IsNullOrEmpty(NativeRoot_DP);
            }
        }
        private string _NativeRoot_DP;
        public string NativeRoot_DP
        {
            get
            {
                return _NativeRoot_DP;
            }
            set
            {
                _NativeRoot_DP = value;
            }
        }
        private string _NativeFileMaskInclude;
        public string NativeFileMaskInclude
        {
            get
            {
                return _NativeFileMaskInclude;
            }
            set
            {
                _NativeFileMaskInclude = value;
            }
        }
        private string _NativeFileMaskExclude;
        public string NativeFileMaskExclude
        {
            get
            {
                return _NativeFileMaskExclude;
            }
            set
            {
                _NativeFileMaskExclude = value;
            }
        }
        private string _NativeMaskAp;
        public string NativeMaskAp
        {
            get
            {
                return _NativeMaskAp;
            }
            set
            {
                _NativeMaskAp = value;
            }
        }
        public bool NativeNxBOMAnalyse_WriteFile
        {
            get
            {
                return _NativeNxBOMAnalyse_WriteFile;
            }
            set
            {
                _NativeNxBOMAnalyse_WriteFile = value;
            }
        }
        private bool _NativeNxBOMAnalyse_WriteFile;

        private string _NativAltNxBomFilesDir;
        public string NativAltNxBomFilesDir
        {
            get
            {
                return _NativAltNxBomFilesDir;
            }
            set
            {
                _NativAltNxBomFilesDir = value;
            }
        }

        private bool _NativBomReadFromCache;
        public bool NativBomReadFromCache
        {
            get
            {
                return _NativBomReadFromCache;
            }
            set
            {
                _NativBomReadFromCache = value;
            }
        }
        #endregion
        private bool _ImportReadNew;
        public bool ImportReadNew
        {
            get
            {
                return _ImportReadNew;
            }
            set
            {
                _ImportReadNew = value;
            }
        }
        private bool _ImportDataCleanup;
        public bool ImportDataCleanup
        {
            get
            {
                return _ImportDataCleanup;
            }
            set
            {
                _ImportDataCleanup = value;
            }
        }
        private int _ImportLevelType;
        public int ImportLevelType
        {
            get
            {
                return _ImportLevelType;
            }
            set
            {
                _ImportLevelType = value;
            }
        }
        private bool _ImportPrjData;
        public bool ImportPrjData
        {
            get
            {
                return _ImportPrjData;
            }
            set
            {
                _ImportPrjData = value;
            }
        }
        private bool _ImportItemDataAll;
        public bool ImportItemDataAll
        {
            get
            {
                return _ImportItemDataAll;
            }
            set
            {
                _ImportItemDataAll = value;
            }
        }
        private string _ImportObjectNewProcStateMask;
        public string ImportObjectNewProcStateMask
        {
            get
            {
                return _ImportObjectNewProcStateMask;
            }
            set
            {
                _ImportObjectNewProcStateMask = value;
            }
        }
        private string _ImportObjectUpdProcStateMask;
        public string ImportObjectUpdProcStateMask
        {
            get
            {
                return _ImportObjectUpdProcStateMask;
            }
            set
            {
                _ImportObjectUpdProcStateMask = value;
            }
        }

        private string _JobControlActivInfo;
        public string JobControlActivInfo
        {
            get
            {
                return _JobControlActivInfo;
            }
            set
            {
                _JobControlActivInfo = value;
            }
        }

        #region DBProvider
        string DBProvider_lp;
        private DBProvider_enum _DBProvider_enum;

        /// <summary>
        /// Stores the provider name and derives `DBProvider_enum` by case-sensitive substring
        /// tests.
        /// </summary>
        public string DBProvider
        {
            get
            {
                return DBProvider_lp;
            }
            set
            {

                // An empty or null value becomes "System.Data.OracleClient", so the string read
                // back is never empty after any assignment.
                if (string.IsNullOrEmpty(value))
                {
                    DBProvider_lp = "System.Data.OracleClient";
                }
                else
                {
                    DBProvider_lp = value;
                }
                // The cases are tested in order and the first match wins.
                // "System.Data.OracleClient" gives `OracleClient`, "System.Data.SqlClient" gives
                // `SqlClient`, a value containing "FileSys" gives `FileSys`, and any other text
                // gives `OtherDBProvider`.
                switch (true)
                {
                    case bool BraÜberprüfung when DBProvider_lp.Contains("OracleClient"):
                        DBProvider_enum = DBProvider_enum.OracleClient;
                        break;
                    case bool BraÜberprüfung when DBProvider_lp.Contains("SqlClient"):
                        DBProvider_enum = DBProvider_enum.SqlClient;
                        break;
                    case bool BraÜberprüfung when DBProvider_lp.Contains("FileSys"):
                        DBProvider_enum = DBProvider_enum.FileSys;
                        break;
                    case bool BraÜberprüfung when string.IsNullOrEmpty(DBProvider_lp):
                        DBProvider_enum = DBProvider_enum.NotSetUntilNow;
                        break;
                    default:
                        DBProvider_enum = DBProvider_enum.OtherDBProvider;
                        break;
                }
            }
        }
        public DBProvider_enum DBProvider_enum
        {
            get { return _DBProvider_enum; }
            set { _DBProvider_enum = value; }
        }

        #endregion
        #region TCArchitecture
        string TCArchitecture_lp;
        private TCArchitecture_enum _TCArchitecture_enum;
        /// <summary>
        /// Same pattern as `DataSourceType`: it keeps the text and derives `TCArchitecture_enum` by
        /// parsing the member name.
        /// </summary>
        public string TCArchitecture
        {
            get
            {
                return TCArchitecture_lp;
            }
            set
            {
                try
                {
                    // Empty input is stored as the literal text "NotSet", so the following parse
                    // yields `TCArchitecture_enum.NotSet` without throwing.
                    if (string.IsNullOrEmpty(value))
                    {
                        TCArchitecture_lp = TCArchitecture_enum.NotSet.ToString();
                    }
                    else
                    {
                        TCArchitecture_lp = value;
                    }
                    // The parse is case-sensitive; "TCUA" maps to `TCUA`.
                    TCArchitecture_enum = (TCArchitecture_enum)Enum.Parse(typeof(TCArchitecture_enum), TCArchitecture_lp);
                }
                catch (System.Exception excep)
                {
                    // Text that does not match a member leaves the string as given but sets the
                    // enum to `NotSet`.
                    TCArchitecture_enum = TCArchitecture_enum.NotSet;
                }
            }
        }
        public TCArchitecture_enum TCArchitecture_enum
        {
            get { return _TCArchitecture_enum; }
            set { _TCArchitecture_enum = value; }
        }
        #endregion
        public bool ImportFs_Properties
        {
            get
            {
                return _ImportFs_Properties;
            }
            set
            {
                _ImportFs_Properties = value;
            }
        }
        private bool _ImportFs_Properties;

        private bool _ImportMultiSiteData;
        public bool ImportMultiSiteData
        {
            get
            {
                return _ImportMultiSiteData;
            }
            set
            {
                _ImportMultiSiteData = value;
            }
        }
        private string _DbServerName;
        public string DbServerName
        {
            get
            {
                return _DbServerName;
            }
            set
            {
                _DbServerName = value;
            }
        }
        private string _DbInstanceName;
        public string DbInstanceName
        {
            get
            {
                return _DbInstanceName;
            }
            set
            {
                _DbInstanceName = value;
            }
        }
        private string _DBConnectionString;
        public string DBConnectionString
        {
            get
            {
                return _DBConnectionString;
            }
            set
            {
                _DBConnectionString = value;
            }
        }
        /// <summary>
        /// Returns connection text for display. When a connection string exists, it is shown with
        /// the password masked; otherwise the server and instance names are shown instead.
        /// </summary>
        public string DBConnectionInfo
        {
            get
            {
                string retStr = "";
                // `Strings.Trim` treats a connection string made only of blanks as absent, so such
                // a string falls through to the server/instance form.
                if (!(Strings.Trim(DBConnectionString).Length == 0))
                {
                    // Masking works by exact text match on "word=" followed by the `Password`
                    // property. For example, with `Password` "abc", "User Id=u;Password=abc"
                    // becomes "User Id=u;Password=**********". A password written in a different
                    // form or case inside the string stays visible.
                    retStr = DBConnectionString.Replace("word=" + Password, "word=**********");
                }
                else
                {
                    // Server and instance may be null, which `string.Format` prints as empty text.
                    retStr = string.Format("DbServerName:{0} DbInstanceName:{1}", DbServerName, DbInstanceName);
                }
                return retStr;
            }

        }

        private int _ImportDBReconnetRetrysMax; 
        /// <summary>
        /// ob nach einer Ftm-Exception noch ein DB Reconnect erfolgen soll
        /// und wenn ja, wie oft(Anzahl)
        /// </summary>
        public int ImportDBReconnetRetrysMax
        {
            get
            {
                return _ImportDBReconnetRetrysMax; 
            }
            set
            {
                _ImportDBReconnetRetrysMax = value;
            }
        }

        private int _ImportDBReconnetWaitTime_mSec; 
        /// <summary>
        /// ob nach einem DB Reconnect(Wiederverbindungsversuch) mit dem 
        /// DB Server um wie viel mSec gewartet werden soll.
        /// </summary>
        public int ImportDBReconnetWaitTime_mSec
        {
            get
            {
                return _ImportDBReconnetWaitTime_mSec; 
            }
            set
            {
                _ImportDBReconnetWaitTime_mSec = value;
            }
        }

        private int _DbConnectionTimeOut;
        public int DbConnectionTimeOut
        {
            get
            {
                return _DbConnectionTimeOut;
            }
            set
            {
                _DbConnectionTimeOut = value;
            }
        }

        private int _DbCommandTimeout;
        public int DbCommandTimeout
        {
            get
            {
                return _DbCommandTimeout;
            }
            set
            {
                _DbCommandTimeout = value;
            }
        }


        /// <summary>
        /// Because of `XmlIgnore`, this object is not read from XML. After deserialization it holds
        /// whatever the parameterless constructor created, with its own default values.
        /// </summary>
        private Import_Settings3_cls _Import_Settings3_Obj;
        [XmlIgnore]
        public Import_Settings3_cls Import_Settings3_Obj
        {
            get
            {
                return _Import_Settings3_Obj;
            }
            set
            {
                _Import_Settings3_Obj = value;
            }
        }

        private IrAndBOMSettings_cls _IrAndBOMSettings;
        public IrAndBOMSettings_cls IrAndBOMSettings
        {
            get
            {
                return _IrAndBOMSettings;
            }
            set
            {
                _IrAndBOMSettings = value;
            }
        }

        private TcImportSettings_cls _TcImportSettings;
        public TcImportSettings_cls TcImportSettings
        {
            get 
            {
                return _TcImportSettings;
            }
            set 
            {
                _TcImportSettings = value;
            }
        }

        private SAPSystemSettings_cls _SAPSystemSettings;
        public SAPSystemSettings_cls SAPSystemSettings
        {
            get 
            {
               return _SAPSystemSettings;
            }
            set
            {
                _SAPSystemSettings = value;
            }
        }

        private GenericSystemSettings_cls _GenericSystemSettings;
        public GenericSystemSettings_cls GenericSystemSettings
        {
            get 
            {
               return _GenericSystemSettings;
            }
            set
            {
                _GenericSystemSettings = value;
            }
        }

        /// <summary>
        /// Returns the object types to process for this site. The choice depends on
        /// `DataSourceType_AsEnum`, so `DataSourceType` must already be set for the SAP branch to
        /// be chosen.
        /// </summary>
        public IEnumerable<IDatsetObjectTyp> ObjectTypes_Get()
        {
            IEnumerable<IDatsetObjectTyp> ret =  new List<IDatsetObjectTyp>();
            // Only `SAP` selects the SAP list; `NotSet`, `TC`, `NativFileSys` and `Generic` all
            // use the TC object types.
            switch (this.DataSourceType_AsEnum)
            {
                case DataSourceType_Enum.SAP:
                    ret =   this.SAPSystemSettings.ObjectTypeLists.Items;
                    break;
                default:
                    // The `Where` is lazy: the `isActive` filter is applied each time the result
                    // is enumerated. A type activated after the call is therefore still included.
                    ret =  this.Import_Settings3_Obj.ObjectTypeLists.TC_Objecttypes.Where(x => x.isActive == true);
                    break;
            }
            return ret;


        }

        public string SiteInfoWith_SiteId_and_pName
        {
            get
            {
                return string.Format("{0} [{1}]", SiteID, pName);
            }

        }
        /// <summary>
        /// The date is formatted with the default `DateTime.ToString`, so an unset filter shows as
        /// 1899-12-31 in the current culture's format.
        /// </summary>
        public string SiteInfoWith_SiteId_and_pName_and_IrLupDate
        {
            get
            {
                return string.Format("{0} [Imp.Ir.Last.Up.Date.Start:{1}]", SiteInfoWith_SiteId_and_pName, ImportIrLastModDateBegin);
            }
        }
        /// <summary>
        /// Gives lists and debugger views the site ID, the name and the IR start date instead of
        /// the type name.
        /// </summary>
        public override string ToString()
        {
            return SiteInfoWith_SiteId_and_pName_and_IrLupDate;
        }

        /// <summary>
        /// The `XmlEnum` names make the serializer write member names rather than numbers. The
        /// numeric values 1 and 2 are the ones the `DataSourceType` setter falls back to for empty
        /// input.
        /// </summary>
        public enum DataSourceType_Enum : int
        {
            [XmlEnum("NotSet")]
            NotSet = 0,
            [XmlEnum("TC")]
            TC = 1,
            [XmlEnum("NativFileSys")]
            NativFileSys = 2,
            [XmlEnum("SAP")]
            SAP = 3,
            [XmlEnum("Generic")]
            Generic = 4,
        }
    }
}
