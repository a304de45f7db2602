/*
 * Creates database connections for TC data extraction and reads the SQL script files that go with
 * them. GetConnection chooses a site definition and, for Oracle, puts a client binary folder on
 * PATH. It then takes a provider factory from a static cache, builds the connection string and
 * returns a connection that has not been opened. For Oracle the connection string comes from a
 * tnsnames.ora lookup through BuildOracleConnectionString; for SQL Server it comes from a template
 * or a configured string. SQLFileRead finds a .sql file named after an enum member under TcSQL_DP
 * and reports failures through the JF_Return_cls it is given.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.Common;
using VALSALOR.Tools;
using JobManager.CmdTools.Controller;
using VALSALOR.Tools.CLA;
using System.IO;
using Tools = JobManager.CmdTools.Controller.Tools;

namespace JobManager.CmdTools.TcExtractData_2013_10
{
    public class TcDatabase
    {
        /// <summary>
        /// Each member name is also a file name: SQLFileRead appends ".sql", so I_IR is looked up
        /// as "I_IR.sql".
        /// </summary>
        public enum SqlFileNames_Enum
        {
            Ir_DataSets,
            DataSet_NamedRef,
            Obj_ReleaseState,
            IR_has_BOM_View,
            BOM_Extract_Precise,
            BOM_Ora_Extract_Precise,
            BOM_Extract_Imprecise,
            BOM_Ora_Extract_Imprecise,
            BOM_Extract_BOML_OcNData,
            BOM_Is_Precise_or_Imprecise,
            I_IR,
            I_IRByItemId,
            IR_DataSetsAll,
            DataSet_NamedRefAll,
            Obj_ReleaseStateListAll,
            PFM_Find_By_IMAN_UG_part_family_link,
            PFIr_IsMasterOrMember,
            PFMaster_Data,
            PFMember_Data,
            DataSet_VersionReleations,
            VolumeRevokeGrandInfo,
            UserDefVolCurSubDirFileCount_SqlFile,
        }
        /// <summary>
        /// This cache and _DbProviderName are static, so they are shared by every caller in the
        /// process and are always replaced together.
        /// </summary>
        private static DbProviderFactory _DbProviderFactory;
        private static string _DbProviderName;
        public static DbProviderFactory GetProviderFactory(VALSALOR.PlmJobManager.JobServer.SiteDef_cls SiteDef_Obj_p)
        {
            // The factory is cached and replaced when a site definition uses another provider;
            // a call without a site definition gets the cached factory.
            if (_DbProviderFactory == null || (SiteDef_Obj_p != null && !string.Equals(_DbProviderName, SiteDef_Obj_p.DBProvider)))
            {
                // When the cache is still empty, SiteDef_Obj_p must not be null here, or this line
                // dereferences null.
                _DbProviderFactory = DbProviderFactories.GetFactory(SiteDef_Obj_p.DBProvider);
                _DbProviderName = SiteDef_Obj_p.DBProvider;
            }
            return _DbProviderFactory;
        }

		/// <summary>
		/// IntPtr.Size is 8 in a 64-bit process. For example, "D:\Ora" becomes "D:\Ora\64Bit" in a
		/// 64-bit process and "D:\Ora\32Bit" in a 32-bit process.
		/// </summary>
		private static string OracleBinDPGet(string oracleClientDP_p)
		{
			string retDP;
			if (IntPtr.Size == 8)
				retDP = Path.Combine(oracleClientDP_p, "64Bit");
			else
				retDP = Path.Combine(oracleClientDP_p, "32Bit");
			return retDP;
		}

		/// <summary>
		/// This is a plain case-sensitive substring test against the whole PATH text, so a longer
		/// PATH entry that contains the folder also counts as present.
		/// </summary>
		private static void EnsureOracleBinIsInPath(string oracleBinDP_p)
		{
			if (!Environment.GetEnvironmentVariable("PATH").Contains(oracleBinDP_p))
				JF_Tools_OS.PathInsertPathPart(oracleBinDP_p, false);
		}


        /// <summary>
        /// Forwarding overloads: one takes only the options, the other only the site definition,
        /// and both call the two-argument form.
        /// </summary>
        public static DbConnection GetConnection(CLAs_cls CLAs_p)
        {
            return GetConnection(CLAs_p, null);
        }
        public static DbConnection GetConnection(VALSALOR.PlmJobManager.JobServer.SiteDef_cls SiteDef_Obj_p)
        {
            return GetConnection(null, SiteDef_Obj_p);
        }
        /// <summary>
        /// The site definition is chosen in this order: an explicit one first, then the site named
        /// by CLAGlobal.Instance.extract_FromSiteID, then the job package's site. CLAs_p only
        /// decides whether extract_FromSiteID is considered; the site id itself does not come from
        /// CLAs_p.
        /// </summary>
        public static DbConnection GetConnection(CLAs_cls CLAs_p = null, VALSALOR.PlmJobManager.JobServer.SiteDef_cls SiteDef_Obj_p = null)
        {
            VALSALOR.PlmJobManager.JobServer.SiteDef_cls siteDefObj;
            if (SiteDef_Obj_p != null)
                siteDefObj = SiteDef_Obj_p;
            else if (CLAs_p != null && !string.IsNullOrEmpty(CLAGlobal.Instance.extract_FromSiteID))
                siteDefObj = CLAGlobal.Instance.GetSiteDefObj(CLAGlobal.Instance.extract_FromSiteID);
            else
                siteDefObj = CLAGlobal.Instance.GetSiteDefObjOfJobPackage();

			#region Oracle Binaries Setup
			// The Oracle binary folder is chosen in this order: OraClient_DP plus a bitness
			// subfolder, then the site's OracleBin used as-is if it exists, then
			// %BinPublic_DP%\OraClient plus a bitness subfolder. The folder is put on PATH even
			// when it does not exist; its existence is only printed.
			if (siteDefObj.DBProvider_enum == VALSALOR.PlmJobManager.JobServer.DBProvider_enum.OracleClient)
			{
				string oracleBinDP = "";
				if (CLAs_p != null && !string.IsNullOrEmpty(CLAs_p.OraClient_DP))
					oracleBinDP = OracleBinDPGet(CLAs_p.OraClient_DP);
				else if (System.IO.Directory.Exists(siteDefObj.OracleBin))
					oracleBinDP = siteDefObj.OracleBin;
				else
					oracleBinDP = OracleBinDPGet(Path.Combine(JF_ToolsString.StringEnvironValuesGet("%BinPublic_DP%"),"OraClient"));
				EnsureOracleBinIsInPath(oracleBinDP);
				if (Directory.Exists(oracleBinDP))
					Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintOK, "OracleBin_DP", oracleBinDP);
				else
					Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "OracleBin_DP", oracleBinDP + " doesn't exist");
			}
			#endregion

			// If this site's provider differs from the cached one, the shared factory is replaced
			// here for every later caller.
			DbProviderFactory dbProviderFactory = GetProviderFactory(siteDefObj);
            Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "DB.Connect", string.Format("Before connection to DB of TC.Site{0} using DBProvider:{1}", siteDefObj.SiteID, siteDefObj.DBProvider.ToString()));
            DbConnection dbconnection = dbProviderFactory.CreateConnection();
            string connectionString = "";
            if (siteDefObj.DBProvider_enum == VALSALOR.PlmJobManager.JobServer.DBProvider_enum.OracleClient)
            {
                string tnsnamesOraFileDPNE = "";
                // When the configured tnsnames.ora file is missing, the Tns_Admin value is used as
                // the file path without any existence check.
                if (File.Exists(siteDefObj.TnsNames_Ora_DPNE))
                    tnsnamesOraFileDPNE = siteDefObj.TnsNames_Ora_DPNE;
                else
                    tnsnamesOraFileDPNE = siteDefObj.Tns_Admin;
                Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "Using Ora Provider", string.Format("with TnsNames.ora:{0}", tnsnamesOraFileDPNE));
                connectionString = BuildOracleConnectionString(tnsnamesOraFileDPNE, siteDefObj.DBNetworkAlias, siteDefObj.UserName, siteDefObj.Password);
            }
            else
            {
                // A configured DBConnectionString takes precedence. Only when it is empty is the
                // string built from the server, instance, credentials and timeout.
                if (string.IsNullOrEmpty(siteDefObj.DBConnectionString))
                {
                    Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "Using MS.SQL Provider", string.Format("Default connections to SQLServer:{0}", siteDefObj.DbServerName));
                    connectionString = 
                        VALSALOR.Tools.JF_ToolsSql.SqlServerDBConnectionStringGetFromTemplate(
                            siteDefObj.DbServerName, 
                            siteDefObj.DbInstanceName, 
                            siteDefObj.UserName, 
                            siteDefObj.Password, 
                            siteDefObj.DbConnectionTimeOut.ToString(), 
                            true);
                }
                else
                {
                    Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "Using MS.SQL Provider", "DBConnectionString");
                    connectionString = siteDefObj.DBConnectionString;
                }
            }
			// The connection is returned unopened, so the caller must open it and dispose of it.
			dbconnection.ConnectionString = connectionString;
            Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "DB.Connect", "After create db connection");
            return dbconnection;
        }

        /// <summary>
        /// The network alias is looked up in the tnsnames file and its entry is copied into
        /// TnsItem_Obj. That entry's TnsConnection becomes the Data Source, and the password passes
        /// through JF_Encryption.DecryptIfEncrypted before it goes into the string.
        /// </summary>
        public static string BuildOracleConnectionString(string tnsnamesOra_p, string dbNetworkAlias_p, string dbUsername_p, string dbPassword_p)
        {

            VALSALOR.Tools.JF_Ora.TnsItem_cls TnsItem_Obj = new VALSALOR.Tools.JF_Ora.TnsItem_cls();
            new VALSALOR.Tools.JF_Ora.TnsNamesOra_cls(tnsnamesOra_p).TnsItemCopy(dbNetworkAlias_p, ref TnsItem_Obj);
            return String.Format("Data Source={0};User id={1};Password={2};", TnsItem_Obj.TnsConnection, dbUsername_p, JF_Encryption.DecryptIfEncrypted(dbPassword_p));
        }

        /// <summary>
        /// Only the first file found under TcSQL_DP or its subfolders is used, and it is read with
        /// code page 1252. Every failure returns "", so callers must test the result. If no file is
        /// found, "fnf:&lt;dir&gt;..&lt;name&gt;" is added to the result messages. The empty-text
        /// check below then overwrites ErrMsg, so the "fnf" text remains only in those messages. A
        /// read exception is kept in Ex. A file that exists but is empty also sets ErrMsg.
        /// </summary>
        public static string SQLFileRead(SqlFileNames_Enum SqlFileNames_Enum_p, ref JF_Return_cls Return_Obj_r)
        {
            string sqlTextA = "";
            string fn = SqlFileNames_Enum_p.ToString() + ".sql";
            string fpn = "";

            fpn = JF_ToolsFile.FileFindFirstFileInSubDir(CLAGlobal.Instance.TcSQL_DP, fn);

            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Read SQl File: " + fpn);

            if (fpn.Equals(""))
            {
                Return_Obj_r.ErrMsg = string.Format("fnf:{0}..{1}", CLAGlobal.Instance.TcSQL_DP, fn);
                Return_Obj_r.ResultMsgAdd(Return_Obj_r.ErrMsg);
            }
            else
            {
                try
                {
                    sqlTextA = System.IO.File.ReadAllText(fpn, Encoding.GetEncoding(1252));
                }
                catch (Exception Ex)
                {
                    sqlTextA = "";
                    Return_Obj_r.Ex = Ex;
                }
            }
            if (sqlTextA.Equals(""))
                Return_Obj_r.ErrMsg = string.Format("Exception: NO SQL Text readed from file: [{0}]. Please Check", fpn);
            return sqlTextA;
        }
    }


}
