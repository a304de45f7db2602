/*
 * Entry point of the TcExtractData_2013_10 command tool. The constructor takes the parsed
 * command-line arguments and a global context, and MainExecute picks a handler from the sub-action
 * and returns that handler's JF_Return_cls. Several sub-actions have an empty branch and return a
 * fresh, untouched result object. The global context is kept in a static field, so
 * JobDataObjectsPackage_Obj_Read and _Write, which use its job root folder, only work after an
 * instance has been constructed. The static ConnectToDB creates and opens a connection and command
 * on demand for callers that share them by ref, and records a missing or unopened connection in
 * the result object.
 */
using System;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;
using JobManager.CmdTools.Controller;
using JobManager.CmdTools.Contracts;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;

namespace JobManager.CmdTools.TcExtractData_2013_10
{
    public class Main_cls : JobManager.CmdTools.Contracts.ICmdTool
    {


        private CLAs_cls CLAs_Obj;
        /// <summary>
        /// Static, so the last constructed instance sets it for every instance and for the static
        /// members below that read JobRoot_DP.
        /// </summary>
        private static ICLAGlobal CLAGlobal_Obj;

        /// <summary>
        /// Vesorion stamp of the Tasks. Use this, because of the logging!
        /// </summary>
        public string VersionStamp
        {
            get
            {
                return "(V2020-01-13.1/J.Doe)";
            }
        }

        /// <summary>
        /// NonLocalizable Name of the Task
        /// </summary>
        public string CmdToolName
        {
            get
            {
                return "TcExtractData_2013_10";
            }
        }

        public VALSALOR.Tools.CLA.CLA_Base_cls get_LocalCLAs()
        {
            return CLAs_Obj;
        }

        /// <summary>
        /// One package shared by all instances. It starts empty and is replaced by
        /// JobDataObjectsPackage_Obj_Read or by the setter.
        /// </summary>
        private static JobDataObjectsPackage_cls _JobDataObjectsPackage_Obj = new JobDataObjectsPackage_cls();

        /// <summary>
        /// JobDataPackage of CmdToll
        /// </summary>
        /// <returns>JobDataPackage</returns>

        public static JobDataObjectsPackage_cls JobDataObjectsPackage_Obj
        {
            get
            {
                return _JobDataObjectsPackage_Obj;
            }
            set
            {
                _JobDataObjectsPackage_Obj = value;
            }
        }

        /// <summary>
        /// Replaces the shared package with the JobData1ToProcess XML from the job root. It needs
        /// CLAGlobal_Obj, so it must be called after the constructor.
        /// </summary>
        public static void JobDataObjectsPackage_Obj_Read()
        {
            JobDataObjectsPackage_Obj = JobDataObjectsPackage_cls.ReadFromXml(CLAGlobal_Obj.JobRoot_DP, JobDataObjectsPackage_cls.JobDataXmlFileType.JobData1ToProcess_xml);
        }

        /// <summary>
        /// Writes the shared package as the JobData2Result XML file in the job root, which differs
        /// from the file the read method uses. Any error comes back in the returned object.
        /// </summary>
        public JF_Return_cls JobDataObjectsPackage_Obj_Write()
        {
            return JobDataObjectsPackage_Obj.WriteToXml(CLAGlobal_Obj.JobRoot_DP, JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
        }

        public Main_cls(JobManager.CmdTools.TcExtractData_2013_10.CLAs_cls cla_p, ICLAGlobal claGlobal_p)
        {
            CLAs_Obj = cla_p;
            CLAGlobal_Obj = claGlobal_p;
        }


        /// <summary>
        /// Execute. Main(). Without Return Code
        /// </summary>
        public JF_Return_cls MainExecute()
        {
            JF_Return_cls Return_Obj = new JF_Return_cls();

            // Each case either hands the whole run to one handler or leaves Return_Obj as created.
            // The default return is used for DS_eXtract, BOM_eXtract,
            // DataBaseQueryTool_yet_under_development and exportObjetcDSs, and for any value
            // without a case.
            switch (CLAs_Obj.SubAction_Enum)
            {
                case JobManager.CmdTools.TcExtractData_2013_10.CLAs_cls.SubAction_Enums.UnKown:
                    // The comparison ignores case, so "analysebomtest" also matches. The analyser
                    // runs from its constructor, and the error message below is still set
                    // afterwards.
                    if (CLAs_Obj.SubAction.ToUpper().Equals("AnalyseBomTest".ToUpper()))
                    {
                        var apBomAnalyser = new APBomAnalyse_test(CLAGlobal_Obj.JobRoot_DP);
                    }
                    Return_Obj.ErrMsg = $"No valid value vor SubAction found. Please check value of parameter: -SubAction\r\n#Debug Info: Value was [-SubAction {CLAs_Obj.SubAction}]";
                    break;

                case JobManager.CmdTools.TcExtractData_2013_10.CLAs_cls.SubAction_Enums.DS_of_IR:
                    Return_Obj = SubAction_DS_of_IR.Run(CLAs_Obj);
                    break;

                case JobManager.CmdTools.TcExtractData_2013_10.CLAs_cls.SubAction_Enums.UsersDefVolCurSubDirFileCount:

                    if (!string.IsNullOrEmpty(CLAs_Obj.RevokeGrand_cmd_DPNE))
                    {
                        Return_Obj = SubAction_UsersDefVolCurSubDirFileCount.RunCheckRevokeGrand(CLAs_Obj);
                    }
                    else
                    {
                        Return_Obj = SubAction_UsersDefVolCurSubDirFileCount.Run(CLAs_Obj);
                    }
                    break;

                case JobManager.CmdTools.TcExtractData_2013_10.CLAs_cls.SubAction_Enums.DS_eXtract:
                    break;

                case JobManager.CmdTools.TcExtractData_2013_10.CLAs_cls.SubAction_Enums.BOM_eXtract:
                    break;

                case JobManager.CmdTools.TcExtractData_2013_10.CLAs_cls.SubAction_Enums.CompareTCExtractedData:
                    Return_Obj = new JobManager.CmdTools.TcExtractData_2013_10.TcExtractData_07_SubAction_CompareTCExtractedData(this.CLAs_Obj).Run();
                    break;

                case JobManager.CmdTools.TcExtractData_2013_10.CLAs_cls.SubAction_Enums.DataBaseQueryTool_yet_under_development:
                    break;

                case JobManager.CmdTools.TcExtractData_2013_10.CLAs_cls.SubAction_Enums.exportObjetcDSs:
                    break;

                case JobManager.CmdTools.TcExtractData_2013_10.CLAs_cls.SubAction_Enums.BOMs_eXtract_for_JobData1ToProcess:

                    CLAs_cls CLAs = CLAs_Obj;
                    DbConnection dbConnection = null;
                    DbCommand dbCommand = null;

                    // Connection and command start as null and are passed by ref, so anything the
                    // callee creates is handed back here. They are not disposed in this method.
                    Return_Obj = SubAction_BOMs_eXtract_for_JobData1ToProcess.Run(CLAs, ref CLAGlobal_Obj, true, ref dbConnection, ref dbCommand);
                    break;

                case JobManager.CmdTools.TcExtractData_2013_10.CLAs_cls.SubAction_Enums.I_IR_BOM_DS_extract:

                    // The using block disposes the exporter after Run, even if Run throws.
                    using (I_IR_BOM_DS_extract_cls anExport = new I_IR_BOM_DS_extract_cls(CLAs_Obj))
                    {
                        Return_Obj = anExport.Run();
                    }
                    break;

                case JobManager.CmdTools.TcExtractData_2013_10.CLAs_cls.SubAction_Enums.TCDataExtract:

                    using (TCDataExtract_cls TCDataExtract_Obj = new TCDataExtract_cls(CLAs_Obj))
                    {
                        Return_Obj = TCDataExtract_Obj.Run();
                    }

                    break;
            }

            return Return_Obj;
        }
        #region file: TC_DataSets_of_IR_cls.vb
		/// <summary>
        /// Creates and opens the database connection and command, if not yet done.
        /// </summary>
        /// <param name="SiteDef_Obj_p">site definition of the database</param>

        public static void ConnectToDB(SiteDef_cls SiteDef_Obj_p, ref JF_Return_cls Return_Obj_r, ref CLAs_cls CLAs_Obj_p, ref DbConnection dbConnection_p, ref DbCommand cmd_p)
        {
            // Creates objects only when the caller has none, so a connection and command passed in
            // by ref are reused across calls.
            if (dbConnection_p == null)
            {
                dbConnection_p = TcDatabase.GetConnection(CLAs_Obj_p, SiteDef_Obj_p);
            }

            if (cmd_p == null)
            {
                cmd_p = TcDatabase.GetProviderFactory(SiteDef_Obj_p).CreateCommand();
                // A new command is bound to dbConnection_p. A command supplied by the caller keeps
                // whatever connection it already had.
                cmd_p.Connection = dbConnection_p;
            }
            
            // The failure is only recorded and does not return early. Callers must check
            // Return_Obj_r.
            if (dbConnection_p == null)
            {
                Return_Obj_r.ErrMsg = string.Format("ERR: dbConnection_p Is Nothing");
                Return_Obj_r.ResultMsgAdd(Return_Obj_r.ErrMsg);
            }

            // The state checked is the command's connection, while dbConnection_p is the one
            // opened. They are the same object when the command was created above.
            if (cmd_p.Connection.State != ConnectionState.Open)
            {
                dbConnection_p.Open();
            }
            
            // Example: a connection left closed after Open records "ERR
            // Connetion.State:Closed<>Open" as both the error and a result message.
            if (cmd_p.Connection.State != ConnectionState.Open)
            {
                Return_Obj_r.ErrMsg = string.Format("ERR Connetion.State:{0}<>{1}", cmd_p.Connection.State, ConnectionState.Open);
                Return_Obj_r.ResultMsgAdd(Return_Obj_r.ErrMsg);
            }
        }

        #endregion
    }
}
