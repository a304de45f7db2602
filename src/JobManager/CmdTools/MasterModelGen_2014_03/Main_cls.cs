using System;
using System.Linq;
using System.Collections.Generic;

using Microsoft.VisualBasic;

using JobManager.CmdTools.Contracts;
using JobManager.CmdTools.DomainModel; 
using JobManager.CmdTools.Controller;

using VALSALOR.Tools.CLA;
using static VALSALOR.Tools.JF_ToolsFile;
using VALSALOR.PlmJobManager;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;




namespace JobManager.CmdTools.MasterModelGen_2014_03
{
    public class Main_cls : ICmdTool
    {




        CLAs_cls CLAs_Obj;


        JF_Return_cls MasterModelGen_PROCESS_and_EVALUATE()
        {
            JF_Return_cls JF_Return_Obj = new JF_Return_cls();

            JF_FileProcessing_cls MQLRun_stdOut_log = new JF_FileProcessing_cls("");
            JF_FileProcessing_cls MQLRun_stdErr_log = new JF_FileProcessing_cls("");
            JF_FileProcessing_cls Result_log = new JF_FileProcessing_cls("");
            JF_FileProcessing_cls ProcesState_log = new JF_FileProcessing_cls("");
            
            string ResMsg = "";
            string ResCode = "";

            Controller.Tools.JobData1ToProcessReadUpdateResults_and_WriteToNewTarget(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);

            JobDataObjectsPackage_cls JobDataObjectsPackage_Result_Obj = CLAGlobal.Instance.JobData2Result;

            foreach (ObjectData_cls ObjectData_Obj_it in JobDataObjectsPackage_Result_Obj.ObjectDataSet_Obj.Values)
            {
                ObjectData_cls ObjectData_Obj = ObjectData_Obj_it;
                try
                {
                    ResCode = "JM-999001";
                    ResMsg = "ERR:NO Process results found in Result Log";
                    ObjectData_Obj.ProcessData_Obj.ProcessTimeStart = DateAndTime.Now;

                    string TempDirPart = JF_ToolsFile.FileNameRemoveForbiddenChars(ObjectData_Obj.ObjectName);
                    string Part_TempDPNE = System.IO.Path.Combine(CLAs_Obj.Globals.JobTemp_DP, TempDirPart);

                    JF_Return_Obj = JF_ToolsFile.DirCreate(Part_TempDPNE);
                    if (JF_Return_Obj.ResultIsEverythingOk == false)
                    {
                        ResCode = "JM-999002";
                        ResMsg = JF_Return_Obj.ResultMsgEvaluate;
                    }
                    else
                    {
                        // Files
                        MQLRun_stdOut_log.FileDef.File_DPNE = System.IO.Path.Combine(Part_TempDPNE, "01-MQLRun_stdOut_log.txt");
                        MQLRun_stdErr_log.FileDef.File_DPNE = System.IO.Path.Combine(Part_TempDPNE, "02-MQLRun_stdErr_log.txt");
                        Result_log.FileDef.File_DPNE = System.IO.Path.Combine(Part_TempDPNE, "03-Result_log.txt");
                        ProcesState_log.FileDef.File_DPNE = System.IO.Path.Combine(Part_TempDPNE, "04-ProcessERR_log.txt");

                        string ShellCmdP = JF_ToolsString.StringEnvironValuesGet(CLAs_Obj.mql_exe_DPNE);
                        string ShellCmd_Parameter = JF_ToolsString.StringEnvironValuesGet(string.Format(@"-b {0} -t -v -c {1} -stdout:{2} -stderr:{3}", CLAs_Obj.MatrixSiteId, ResetOwningSite_cls.QuoteArg(string.Format("exec prog SYS_RefileMasterModel {0} {1} {2} {3}", ResetOwningSite_cls.MqlQuote(ObjectData_Obj.ObjectName), ResetOwningSite_cls.MqlQuote(Part_TempDPNE), ResetOwningSite_cls.MqlQuote(Result_log.FileDef.File_DPNE), ResetOwningSite_cls.MqlQuote(ProcesState_log.FileDef.File_DPNE))), ResetOwningSite_cls.QuoteArg(MQLRun_stdOut_log.FileDef.File_DPNE), ResetOwningSite_cls.QuoteArg(MQLRun_stdErr_log.FileDef.File_DPNE)));

                        // Trace Info
                        Controller.Tools.LogFilesWrite_zzTracActionInfo_logS(string.Format("Processing.: {0}", "- - - - Next Part - - - - - - -"));
                        Controller.Tools.LogFilesWrite_zzTracActionInfo_logS(string.Format("Part Name..: {0}", ObjectData_Obj.ObjectName));
                        Controller.Tools.LogFilesWrite_zzTracActionInfo_logS(string.Format("In WorkDir.: {0}", Part_TempDPNE));
                        Controller.Tools.LogFilesWrite_zzTracActionInfo_logS(string.Format("MqlPrg.....: {0}", ShellCmdP));
                        Controller.Tools.LogFilesWrite_zzTracActionInfo_logS(string.Format("MqlCmdArgs.: {0}", ShellCmd_Parameter));
                        Controller.Tools.LogFilesWrite_zzTracActionInfo_logS(string.Format("Result.log.: {0}", Result_log.FileDef.File_DPNE));
                        Controller.Tools.LogFilesWrite_zzTracActionInfo_logS(string.Format("Process.log: {0}", ProcesState_log.FileDef.File_DPNE));

                        // Set Environments --> start ---
                        // WorkDIr
                        Environment.SetEnvironmentVariable("TEMP", Part_TempDPNE, EnvironmentVariableTarget.Process);
                        Environment.SetEnvironmentVariable("TMP", Part_TempDPNE, EnvironmentVariableTarget.Process);
                        // Must be set to get MQL to his WorkDir
                        Environment.SetEnvironmentVariable("UGII_TMP_DIR", Part_TempDPNE, EnvironmentVariableTarget.Process);
                        // Must be set then the UGII_LOGFILE env. variable is set to keep the specific
                        Environment.SetEnvironmentVariable("UGII_KEEP_SYSTEM_LOG", "YES", EnvironmentVariableTarget.Process);
                        // Set Environments <-- end  ---

                        if ( CLAGlobal.Instance.Test == false)
                        { 
                            // Run the MQL-Tool
                            bool ShellCmd_Flag = false;
                            string ShellCmd_StdOut = "";
                            string ShellCmd_StdErr = "";
                            JF_Return_Obj = Controller.Tools.ShellExecute(
                                "MQL 'Master - Model Gen'",
                                ShellCmdP,
                                ShellCmd_Parameter,
                                ref ShellCmd_Flag, ref ShellCmd_StdOut, ref ShellCmd_StdErr,
                                checked(CLAs_Obj.MQLProcessMaxDuration * 60 * 1000)); // MQL process max. duration, factor to change from minutes to ms
                        }
                        else
                        {
                            Result_log.ListOfString.Clear();
                            Result_log.ListOfString_AddString(string.Format("{0};{1};{2}",ObjectData_Obj.ObjectName, "0", "#DebugResMsg - TEST"));
                            Result_log.FileWriteAllText(false);
                        }
                        
                        // Get Results from Result_log.FileDef.File_DPNE to Variables ResCode and ResMsg --
                        Result_log.FileReadAllText();
                        foreach (csv_cls.csvLine_cls csvLine in Result_log.csv_Obj.csvLines)
                        {
                            if (csvLine.csvRowCell.Count >= 3 &&
                                ParsePath_N(csvLine.csvRowCell[0]).ToUpper() == ObjectData_Obj.ObjectName.ToUpper())
                            { // check line cells an sitch to it of processed part
                                ResCode = csvLine.csvRowCell[1];
                                ResMsg = csvLine.csvRowCell[2];
                                break;
                            }
                        }
                        // Get Results from Result_log.FileDef.File_DPNE to Variables ResCode and ResMsg <--

                        // Set Log into Result if log file exist
                        if (ProcesState_log.FileDef.File_Exists == true)
                        {
                            ObjectData_Obj.ProcessData_Obj.ProcessResultLink = Controller.Tools.JobLog_lnkGen(ProcesState_log.FileDef.File_DPNE);
                        }
                        else
                        {
                            ObjectData_Obj.ProcessData_Obj.ProcessResultLink = Controller.Tools.JobLog_lnkGen(MQLRun_stdOut_log.FileDef.File_DPNE);
                        }
                    }

                    // Set Process State and continue next part
                    // -----------------------------------------

                }
                catch (Exception ex)
                {
                    ResCode = "JM-999003";
                    ResMsg = String.Format("EXP:happend EXP.MSG:{0}",
                                            ex.Message);
                }

                ObjectData_Obj.ProcessData_Obj.ProcessResultCode = ResCode;
                ObjectData_Obj.ProcessData_Obj.ProcessResultMsg = ResMsg;
                

                Controller.Tools.LogFilesWrite_zzTracActionInfo_logS(string.Format("P.ResCode..: {0}", ObjectData_Obj.ProcessData_Obj.ProcessResultCode));
                Controller.Tools.LogFilesWrite_zzTracActionInfo_logS(string.Format("P.ResMsg...: {0}", ObjectData_Obj.ProcessData_Obj.ProcessResultMsg));
                Controller.Tools.LogFilesWrite_zzTracActionInfo_logS(string.Format("P.ResLnk...: {0}", ObjectData_Obj.ProcessData_Obj.ProcessResultLink));

                ObjectData_Obj.ObjectProcStateColStatusCur = Controller.Tools.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref ObjectData_Obj, JobDataObjectsPackage_Result_Obj.JobData_Obj);
                ObjectData_Obj.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;


                JobDataObjectsPackage_Result_Obj.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;
                JobDataObjectsPackage_Result_Obj.WriteToXml(CLAGlobal.Instance.JobRoot_DP, JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
            } // Process foreach - loop (part processing)

            return JF_Return_Obj;
        }

        public string VersionStamp
        {
            get { return "(V2014-10-22.04/A.Smith)"; }
        }

        public string CmdToolName
        {
            get
            {
                return "MasterModelGen_2014_03";
            }
        }

        public VALSALOR.Tools.CLA.CLA_Base_cls LocalCLAs
        {
            get { return CLAs_Obj; }
        }


        public Main_cls(CLAs_cls CLAs_Obj_p)
        {
            this.CLAs_Obj = CLAs_Obj_p;
        }

        public JF_Return_cls MainExecute()
        {

            JF_Return_cls JF_Return_Obj = new JF_Return_cls();


            switch (CLAs_Obj.SubAction_Enum)
            {
                case CLAs_cls.SubAction_Enums.PROCESS_and_EVALUATE:
                    JF_Return_Obj = MasterModelGen_PROCESS_and_EVALUATE();
                    break;
                default:
                    JF_Return_Obj.ErrMsg = string.Format(@"No valid value vor SubAction found. Please check value of parameter: -SubAction
#Debug Info: Value was [-SubAction {0}]",
                                                        CLAs_Obj.SubAction);
                    break;
            }


            return JF_Return_Obj;
        }

    }


    public class CLAs_cls : CLAGlobals
    {

        // ###########-###########-###########-###########-###########-
        // ###########-###########-###########-###########-###########-
        public enum SubAction_Enums
        {
            UnKown,
            PROCESS_and_EVALUATE
        }

        // ###########-###########-###########-###########-###########-
        // ###########-###########-###########-###########-###########-
        private string _SubAction;
        [VALSALOR.Tools.CLA.Tools.Param("", "Process_And_Eval", "defines the sub action of 'MasterModelGen_2014_03'", null)]
        public string SubAction
        {
            get { return _SubAction; }
            set { _SubAction = value; }
        }
        public SubAction_Enums SubAction_Enum
        {
            get
            {
                SubAction_Enums SubAction_Enum_loc;
                try
                {
                    SubAction_Enum_loc = (SubAction_Enums)System.Enum.Parse(typeof(SubAction_Enums), SubAction);
                }
                catch (Exception ex)
                {
                    SubAction_Enum_loc = SubAction_Enums.UnKown;
                }
                return SubAction_Enum_loc;
            }
        }


        private int _MQLProcessMaxDuration;
        [VALSALOR.Tools.CLA.Tools.Param(-1, "10", @"Max duration (in min)
 to excute MQL Program for process Master - Modell generation
Value <=0 no Limit
Value >0 Max duration in minutes", null)]
        public int MQLProcessMaxDuration
        {
            get { return _MQLProcessMaxDuration; }
            set { _MQLProcessMaxDuration = value; }
        }

        // ###########-###########-###########-###########-###########-
        private string _MatrixSiteId;
        [VALSALOR.Tools.CLA.Tools.Param("", "MATRIX-R.prod", "matrix SiteId. for test use:MATRIX-R.test for Prod use:MATRIX-R.prod", null)]
        public string MatrixSiteId
        {
            get { return _MatrixSiteId; }
            set { _MatrixSiteId = value; }
        }

        // ###########-###########-###########-###########-###########-
        private string mql_exe_DPNE_lp;
        [VALSALOR.Tools.CLA.Tools.Param("", @"C:\MQL\bin\Mql.exe", @"full path to MQL.exe. Hint all required environments must be set bevor executing MQL.", null)]
        public string mql_exe_DPNE
        {
            get { return mql_exe_DPNE_lp; }
            set { mql_exe_DPNE_lp = CLAGlobal.Instance.GitterVarReplace(ref value); }
        }
        // #
        // ###########-###########-###########-###########-###########-
        // ###########-###########-###########-###########-###########-

        // ---
        public CLAs_cls(CommandLineArguments commandlineArguments)
        {
            bool ApplCLAs_ParseRes = false;
            object CLAs_Obj_loc = this;

            ApplCLAs_ParseRes = VALSALOR.Tools.CLA.Tools.ApplCLAs_Parse(commandlineArguments, ref CLAs_Obj_loc);

            this.hasAnyValideArguments = ApplCLAs_ParseRes;
        }

        public static CLAs_cls GetByXml(string SubActionSettingsXml_p)
        {
            VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls SubActionSettings_Obj = VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls.ReadFromXml(
                VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls.SettingsXmlFileDPNEGet(
                                                                    SubActionSettingsXml_p,
                                                                    CLAGlobal.Instance.JobRoot_DP));


            CommandLineArguments CmdexecArgs = new CommandLineArguments(SubActionSettings_Obj.ParamListOfStringGet().AsReadOnly());
            return new CLAs_cls(CmdexecArgs);
        }


    }


}
