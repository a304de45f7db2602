/*
 * Runs one job package through an SAP-PLM round trip: it checks the site and the SAP web service,
 * gets and checks out the data, runs a configured external program on the job data, and then
 * checks the data back in to SAP or unlocks it. Run drives every step and keeps the job package in
 * the shared CLAGlobal.Instance. Each step copies that package into a local, passes it by ref and
 * writes it back. Outcomes go into four result sections built by the reset methods, and Run copies
 * these into every object at the start. Issue messages recorded in RSec01_PC are copied into the
 * objects at the end. The external program sees the job data only through the JobData3Temp XML
 * file, which is written before it starts and read back after it ends.
 */
using VALSALOR.PlmJobManager.JobServer;
using JobManager.CmdTools.Controller;
using System;
using System.Linq;
using VALSALOR.Tools;
using JobManagerResultSections;
using Scriban;
using Scriban.Syntax;
using System.Diagnostics;

namespace JobManager.CmdTools.DSC_SAPIntegration_2017_12
    {
    /// <summary>
    /// Diese CmdTools Strklasse beihnaltet die Anbindungslogik fr die Intergation zum SAP-PLM.
    /// Es werden Funktionalitten fr den lesenden Zugriff zum SAP-System, ein CheckIn/CheckOut sowie ein DownLoad von Datenstzen und deren Medien realisiert.
    /// </summary>
    public class DSC_SAPIntegration_2017_12_43_CustomProcess_cls
    {
        /// <summary>
        /// Arguments passed into the constructor. They supply the TryRun and check-in flags and the
        /// custom process title, program, arguments and time limit.
        /// </summary>
        private CLAs_cls CLAs_Obj;

        /// <summary>
        /// Static, so all instances share it. Each constructor call replaces it with a Tools_cls
        /// built from that instance's arguments.
        /// </summary>
        private static Tools_cls DSCSAP_Tools;

        private VALSALOR.Tools.JF_ToolsList.INC_cls StepCounter;

        /// <summary>
        /// Holds the four sections in a fixed order. At the start of Run this group is copied into
        /// the process data of every object.
        /// </summary>
        private ResultSecs_cls PResToJobMgr_ResultSecs;

        /// <summary>
        /// Process-control section. It starts as "0"/"OK", and any recorded issue overwrites its
        /// message.
        /// </summary>
        private ResultSec_cls RSec01_PC;

        /// <summary>
        /// Filled by DSC_SAPGetData through its ref parameter.
        /// </summary>
        private ResultSec_cls RSec10_SAPget;

        /// <summary>
        /// Stays at its default code CP-9999 "UNK" unless CustomProcessExecute sets a code and
        /// message.
        /// </summary>
        private ResultSec_cls RSec30_CustomProcessEval;

        /// <summary>
        /// Filled by DSC_SAPsendData through its ref parameter.
        /// </summary>
        private ResultSec_cls RSec40_SAPback;

        /// <summary>
        /// Return value of DSC_SAPGetData; null means no data came back. It is passed by ref to the
        /// send step, and the send step runs even when this is still null.
        /// </summary>
        private VALSALOR.PlmJobManager.JobServer.SAPPLM.DSCData_cls DSC_SAP01JobCheckOutLockYES;

        private VALSALOR.PlmJobManager.JobServer.SAPPLM.DSCData_cls GB_SAP11JobCheckInResult;

        private VALSALOR.PlmJobManager.JobServer.SAPPLM.DSCData_cls GB_SAP21JobUnlockResult;

        /// <summary>
        /// The result group must exist before ResetToDefaultValues runs, because the reset clears
        /// its section list.
        /// </summary>
        public DSC_SAPIntegration_2017_12_43_CustomProcess_cls(ref CLAs_cls CLAs_Obj_p)
        {
            this.StepCounter = new VALSALOR.Tools.JF_ToolsList.INC_cls();
            this.PResToJobMgr_ResultSecs = new ResultSecs_cls("CJob", "CJ-0001");
            this.DSC_SAP01JobCheckOutLockYES = null;
            this.GB_SAP11JobCheckInResult = null;
            this.GB_SAP21JobUnlockResult = null;
            this.CLAs_Obj = CLAs_Obj_p;
            DSC_SAPIntegration_2017_12_43_CustomProcess_cls.DSCSAP_Tools = new Tools_cls(ref this.CLAs_Obj);
            // Builds the four RSec sections. Without this call RSec01_PC would be null, and Run
            // would throw the first time it records an issue.
            this.ResetToDefaultValues();
        }

        /// <summary>
        /// setzt alle eigenen Werte auf OK bzw. Defaultwerte zurck.
        /// </summary>
        /// <remarks></remarks>
        public void ResetToDefaultValues()
        {
            // Delegates through ResultSecs_Obj_ResetToDefaultValues to
            // ProcessResultToJobMgr_ResultSecs_ResetToDefaultValues, so all three reset methods
            // end in the same rebuild.
            this.ResultSecs_Obj_ResetToDefaultValues();
        }

        /// <summary>
        /// setzt die ResultObjectTree-Ergebnisse auf OK bzw. Defaultwerten zurck.
        /// </summary>
        /// <remarks>Muss am Ende des JobStarts eingefgt bzw. angehngt werden</remarks>
        public void ProcessResultToJobMgr_ResultSecs_ResetToDefaultValues()
        {
            // Clearing first means a repeated reset adds a fresh set of four sections instead of
            // appending duplicates.
            this.PResToJobMgr_ResultSecs.ResultSec_Objs.Clear();
            // The combined result starts with an empty code and an empty message.
            this.PResToJobMgr_ResultSecs.EntireResult_Obj = new ResultSec_cls
            {
                ResCode = "",
                ResMsg = ""
            };
            // The control section starts as OK, and the SAP get and send sections start as "np".
            // The custom-process section starts as CP-9999 "UNK", so after a failed site check it
            // still reads CP-9999.
            this.RSec01_PC = new ResultSec_cls("PContr", "0", "OK", false);
            this.RSec10_SAPget = new ResultSec_cls("SAPget", "0", "np", false);
            this.RSec30_CustomProcessEval = new ResultSec_cls("CPRes", "CP-9999", "UNK", false);
            this.RSec40_SAPback = new ResultSec_cls("SAPback", "0", "np", false);
            // The sections are added in this order: control, SAP get, custom process, SAP send.
            this.PResToJobMgr_ResultSecs.AddResultSection(this.RSec01_PC);
            this.PResToJobMgr_ResultSecs.AddResultSection(this.RSec10_SAPget);
            this.PResToJobMgr_ResultSecs.AddResultSection(this.RSec30_CustomProcessEval);
            this.PResToJobMgr_ResultSecs.AddResultSection(this.RSec40_SAPback);
        }

        /// <summary>
        /// setzt die Ergebnisse auf OK bzw. Defaultwerten zurck.
        /// </summary>
        /// <remarks></remarks>
        public void ResultSecs_Obj_ResetToDefaultValues()
        {
            this.ProcessResultToJobMgr_ResultSecs_ResetToDefaultValues();
        }

        /// <summary>
        /// Die gesamte Abarbeitung auf oberster Ebene
        /// </summary>
        /// <param name="DisDataToProcess_DP_p">das Verzeichnis der Daten, die verarbeitet werden sollen.</param>
        /// <returns>Loggt ins CLAGlobal.JobTemp_DP und CLAGlobal.JobTempLog_DP.
        /// das Ergebnis in CLAGlobal.JobResult_XmlDocObjectDataTree und das Report in CLAGlobal.JobReport_DP</returns>
        /// <remarks></remarks>
        public VALSALOR.Tools.JF_Return_cls Run(string DisDataToProcess_DP_p)
        {
            // Run returns this object. It is replaced by the return of JobData2Result_Write, or it
            // receives the exception if one is thrown.
            VALSALOR.Tools.JF_Return_cls Result = new VALSALOR.Tools.JF_Return_cls();
            this.StepCounter.I = 0;
            // Four increments happen on the full path: site check, get data, custom process and
            // send.
            this.StepCounter.N = 4;
            // If no job temp directory is set, the data directory is used instead.
            if (string.IsNullOrEmpty(CLAGlobal.Instance.JobTemp_DP))
            {
                CLAGlobal.Instance.JobTemp_DP = DisDataToProcess_DP_p;
            }
            try
            {
                {
                    // Runs before any step, so each object starts with the default sections. Later
                    // per-object writes go into these copies.
                    var withBlock = CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values;
                    var enumerator1 = withBlock.GetEnumerator();
                    while (enumerator1.MoveNext())
                    {
                        enumerator1.Current.ProcessData_Obj.ResGroupCopyAdd(ref this.PResToJobMgr_ResultSecs, true, true);
                    }
                }
                DSCSAP_Tools.DebugPrintResults("add/set a copy of ResSecGroup", false);
                this.StepCounter.Iincr(1);
                VALSALOR.PlmJobManager.JobServer.SiteDef_cls siteDefOfJob_Obj_Tmp = new VALSALOR.PlmJobManager.JobServer.SiteDef_cls();
                siteDefOfJob_Obj_Tmp = CLAGlobal.Instance.GetSiteDefObjOfJobPackage();
                // There are three outcomes here: no site definition, an inactive site, or proceed.
                // The first two only record an issue and skip the get and custom steps, but the
                // send step further down still runs.
                if (siteDefOfJob_Obj_Tmp.SiteDefFound_bol == false)
                {
                    this.RSec01_PC_SetIssuesMsg("ISSUE:Job.SiteDef data NOT found in JobPacket", this.StepCounter);
                }
                else if (siteDefOfJob_Obj_Tmp.SiteAktive_bol == false)
                {
                    this.RSec01_PC_SetIssuesMsg($"ISSUE:Job.SiteDef '{siteDefOfJob_Obj_Tmp.SiteInfoWith_SiteId_and_pName}' is NOT ative", this.StepCounter);
                }
                else
                {
                    //** CheckCC if WebService is available
                    Tools.PrintLineWithHeaderText(Tools.PrintType_enum.DoPrintMSG, $"#Step:{this.StepCounter.StatMsg()} Chk.WebServices", '-', "");
                    Tools.Pause("", false);
                    // In Test mode the && stops the check early, so no connector is built and the
                    // web service is treated as available.
                    if (!CLAGlobal.Instance.Test && !new VALSALOR.PlmJobManager.JobServer.SAPPLM.SAPDataSourceConnector_cls(siteDefOfJob_Obj_Tmp, null, CLAGlobal.Instance.JobMgr_Settings_Obj).WebServiceIsAvailable())
                    {
                        //Set Computer in Status Inactiv in JobControlStatus
                        JobManager.CmdTools.JobControl_2018_10.CLAs_cls JobCon_CLAs_Obj = new JobManager.CmdTools.JobControl_2018_10.CLAs_cls
                        {
                            Name = My.MyProject.Computer.Name,
                            Type = VALSALOR.PlmJobManager.JobServer.JobControlActivStatusTypeEnum.JobComputer.ToString(),
                            Status = VALSALOR.PlmJobManager.JobServer.JobControlActivStatusEnum.Inactiv.ToString(),
                            Description = string.Format("set C.Activ={0} because WebServices not avilabel", VALSALOR.PlmJobManager.JobServer.JobControlActivStatusEnum.Inactiv.ToString())
                        };
                        this.RSec01_PC_SetIssuesMsg(string.Format("ISSUE:Chk:WebServices not avilabel set:{0} C.Activ={1}", My.MyProject.Computer.Name, VALSALOR.PlmJobManager.JobServer.JobControlActivStatusEnum.Inactiv.ToString()), this.StepCounter);


                        //Update Entry Computer JobControlStatus to NOT activ
                        JobManager.CmdTools.JobControl_2018_10.ControlActivStatus_cls StatusCl = new JobManager.CmdTools.JobControl_2018_10.ControlActivStatus_cls(ref JobCon_CLAs_Obj);
                        // StatusCl.Run writes into Result by ref. The final result write at the
                        // end of Run replaces that value unless an exception is thrown first.
                        StatusCl.Run(ref Result);
                    }
                    else
                    {
                        //**  DSC_SAPGetData 
                        this.StepCounter.Iincr(1);
                        Tools.PrintLineWithHeaderText(Tools.PrintType_enum.DoPrintMSG, $"#Step:{this.StepCounter.StatMsg()} DSC_SAPGetData", '-', "");
                        Tools.Pause("", false);
                        VALSALOR.Tools.JF_Return_cls Retprl = new VALSALOR.Tools.JF_Return_cls();
                        VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls jobDataGet_Tmp = CLAGlobal.Instance.JobData1ToProcess;
                        VALSALOR.PlmJobManager.JobServer.SettingsManager.Settings_cls settingsGet_Tmp = CLAGlobal.Instance.JobMgr_Settings_Obj;
                        // The package and settings go through locals because properties cannot be
                        // passed by ref. The check-out outcome lands in RSec10_SAPget and Retprl.
                        this.DSC_SAP01JobCheckOutLockYES = DSCSAP_Tools.DSC_SAPGetData(ref jobDataGet_Tmp, ref this.RSec10_SAPget, ref settingsGet_Tmp, ref Retprl, DisDataToProcess_DP_p, true);
                        CLAGlobal.Instance.JobData1ToProcess = jobDataGet_Tmp;
                        // The custom process runs only when data came back and Retprl reports
                        // success. Otherwise one of the two issue messages is recorded.
                        if (this.DSC_SAP01JobCheckOutLockYES == null)
                        {
                            this.RSec01_PC_SetIssuesMsg("ISSUE:CO no data", this.StepCounter);
                        }
                        else if (Retprl.ResultIsEverythingOk == false)
                        {
                            this.RSec01_PC_SetIssuesMsg($"ISSUE:CO {Retprl.ErrMsg}", this.StepCounter);
                        }
                        else
                        {
                            //**CustomProcess
                            this.StepCounter.Iincr(1);
                            Tools.PrintLineWithHeaderText(Tools.PrintType_enum.DoPrintMSG, $"#Step:{this.StepCounter.StatMsg()} execute Custom process", '-', "");
                            VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls jobDataCp_Tmp = CLAGlobal.Instance.JobData1ToProcess;
                            // CustomProcessExecute replaces the local package with the one it
                            // reads back from the temp XML, so the write-back on the next line
                            // installs that re-read package.
                            this.CustomProcessExecute(ref jobDataCp_Tmp, this.RSec30_CustomProcessEval, DisDataToProcess_DP_p);
                            CLAGlobal.Instance.JobData1ToProcess = jobDataCp_Tmp;
                        }
                    }
                }

                //**  DSC_SAPsendData 
                this.StepCounter.Iincr(1);
                Tools.PrintLineWithHeaderText(Tools.PrintType_enum.DoPrintMSG, $"#Step:{this.StepCounter.StatMsg()} SAPsendData CheckIn/Unlog", '-', "");
                // TryRun only changes the message printed here. The flag itself is passed on to
                // DSC_SAPsendData.
                if (this.CLAs_Obj.TryRun_isON == true)
                {
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintWRN, $"TryRun = {this.CLAs_Obj.TryRun}", " SAP-DIS will !!-- NOT --!! be checkedin to SAP", true, "");
                }
                else
                {
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, $"TryRun = {this.CLAs_Obj.TryRun}", " SAP-DIS will be checkedin to SAP if 'OK'", true, "");
                }
                Tools.Pause("Befor send data to SAP", false);
                {
                    var withBlock1 = DSCSAP_Tools;
                    // Locals are needed because several of these parameters are ref. Any change
                    // the call makes to the overwrite flag is not read back.
                    bool CiOverwriteNewerSAPVersions_bol_p = this.CLAs_Obj.CiOverwriteNewerSAPVersions_isON;
                    bool TryRun_bol_p = this.CLAs_Obj.TryRun_isON;
                    bool CheckOutStatusSet_bol_p = this.CLAs_Obj.CheckOutStatusSet_isON;
                    VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls jobDataSend_Tmp = CLAGlobal.Instance.JobData1ToProcess;
                    VALSALOR.PlmJobManager.JobServer.SettingsManager.Settings_cls settingsSend_Tmp = CLAGlobal.Instance.JobMgr_Settings_Obj;
                    // DisDataToProcess_DP_p is passed by ref in two argument positions.
                    VALSALOR.Tools.JF_Return_cls sendDataReturnJFRtr = withBlock1.DSC_SAPsendData(ref CiOverwriteNewerSAPVersions_bol_p, TryRun_bol_p, CheckOutStatusSet_bol_p, ref jobDataSend_Tmp, ref this.RSec40_SAPback, ref settingsSend_Tmp, ref this.DSC_SAP01JobCheckOutLockYES, ref DisDataToProcess_DP_p, ref DisDataToProcess_DP_p, null, null);
                    CLAGlobal.Instance.JobData1ToProcess = jobDataSend_Tmp;
                    // A send failure overwrites any earlier issue message. For example, after
                    // "ISSUE:CO no data" at step 2, a failed send leaves "ISSUE:send data to SAP"
                    // with step "003".
                    if (sendDataReturnJFRtr.ResultIsEverythingOk == false)
                    {
                        this.RSec01_PC_SetIssuesMsg("ISSUE:send data to SAP", this.StepCounter);
                    }
                }
                DSCSAP_Tools.DebugPrintResults(Tools.PrintMsgLastHeaderText, false);
                Tools.Pause("After send data to SAP", false);

                //*********** evaluate results
                foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectData_cur in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectData_obj = objectData_cur;
                    //Ev. bisherige Resultate 'OK' einkopieren.
                    if (this.RSec01_PC.ResOk == false)
                    {
                        //evtl. ResultSectgroup einkopieren.
                        objectData_obj.ProcessData_Obj.ResGroups.Default.ResSecGet(this.RSec01_PC).CopyResultData(this.RSec01_PC);
                    }
                    // The combined message, codes, extended data and warning flag are derived from
                    // each object's default group, not from this class's group.
                    ResultSecs_cls SecGp = objectData_obj.ProcessData_Obj.ResGroups.Default;
                    objectData_obj.ProcessData_Obj.ProcessResultMsg = SecGp.EntireResMsg();
                    objectData_obj.ProcessData_Obj.ProcessResultCode = SecGp.EntireResCodes();
                    objectData_obj.ProcessData_Obj.ProcessResultExtendedData = SecGp.EntireResMsgExt();
                    objectData_obj.ProcessData_Obj.ProcessResultHasWarning = SecGp.EntireResHasWRN();
                    SecGp = null;
                    objectData_obj.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                    // Computed from the object and the job data after the process-state column has
                    // been assigned on the line above.
                    objectData_obj.ObjectProcStateColStatusCur = Tools.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref objectData_obj, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);
                    objectData_obj.ProcessData_Obj.ProcessOnComputer = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessOnComputer;
                    // Every object gets the current time as its end time and the job-wide start
                    // time as its start time.
                    objectData_obj.ProcessData_Obj.ProcessTimeEnd = DateTime.Now;
                    objectData_obj.ProcessData_Obj.ProcessTimeStart = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeStart;
                }
                CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateTime.Now;

                //Jobdaten und Ergebnisdaten speichern
                Result = CLAGlobal.Instance.JobData2Result_Write();
            }
            catch (Exception ex)
            {
                // A caught exception skips every later step, including the result write, and is
                // returned inside Result.
                Result.Ex = ex;
            }
            return Result;
        }

        private void EnvironmentJTGenSet(VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectData_obj_p)
        {
            this.DSCWorkingDirecotryGet(objectData_obj_p);
        }

        /// <summary>
        /// setzt das Ergebnis fr RSec01_PC auf ISSUE:Message.
        /// </summary>
        private void RSec01_PC_SetIssuesMsg(string IssueMessage_p, VALSALOR.Tools.JF_ToolsList.INC_cls StepCounter_p)
        {
            //In Objektdaten zum ausgeben schreiben
            ResultSec_cls w = this.RSec01_PC;
            w.ResMsg = IssueMessage_p;
            // Stores the current step under the key "-", padded to three digits. For example, I =
            // 2 gives "002".
            w["-"] = StepCounter_p.I.ToString($"000");
            Tools.PrintLine(Tools.PrintType_enum.DoPrintERR, '#', "");
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "ISSUE R.Msg", this.RSec01_PC.ResMsgEvaluated, true, "");
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "ISSUE R.MsgExtendet", this.RSec01_PC.ResMsgExtendet, true, "");
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, $"ISSUE ResultSec {this.RSec01_PC.KeyOut}", this.RSec01_PC.ToString(), true, "");
            // Pauses after printing the issue, whatever the caller's state.
            Tools.Pause("ISSUE happend please check settings", false);
            Tools.PrintLine(Tools.PrintType_enum.DoPrintERR, '#', "");
        }
        private string DSCWorkingDirecotryGet(VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataObj_p)
        {
            // Reads the environment variable from the process scope only.
            string PlmProcessExtensions_DPNList_Tmp = JF_Tools_OS.GetEnvironmentVariable("PLM_ADD_DIR_CUT_EXTENSIONS", EnvironmentVariableTarget.Process);
            string ObjectFsDP_Full_Tmp;
            // The check is case-insensitive. If the variable mentions "prt", the parsed path of
            // the object file is returned as it is; otherwise ",prt" is appended to it.
            if (!string.IsNullOrEmpty(PlmProcessExtensions_DPNList_Tmp) && PlmProcessExtensions_DPNList_Tmp.ToLower().Contains("prt"))
            {
                ObjectFsDP_Full_Tmp = JF_ToolsFile.ParsePath_DPN(ObjectDataObj_p.ObjectFs_DPNE);
            }
            else
            {
                ObjectFsDP_Full_Tmp = JF_ToolsFile.ParsePath_DPN(ObjectDataObj_p.ObjectFs_DPNE) + ",prt";
            }
            return ObjectFsDP_Full_Tmp;
        }
        /// <summary>
        /// Executes the configured custom process.
        /// </summary>
        /// <param name="JobDataObjectsPackage_Obj_pr">The job data objects package object p r.</param>
        /// <param name="RSec_CustomJobExecuteRes_p">The r sec custom job execute res p.</param>
        /// <remarks>
        /// Arbeitsablauf CustomProcess (JobData3Temp_xml)
        ///     a)  write local in JobTemp (JobData3Temp_xml)
        ///     b)  start CustomProcess (an .exe or script)
        ///     c)  read back from JobTemp (JobData3Temp_xml)
        /// </remarks>
        private void CustomProcessExecute(ref VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls JobDataObjectsPackage_Obj_pr, ResultSec_cls RSec_CustomJobExecuteRes_p, string DisDataToProcess_DP_p)
        {
            VALSALOR.Tools.JF_Return_cls Result = new VALSALOR.Tools.JF_Return_cls();
            ResultSec_cls RsecDefault = RSec_CustomJobExecuteRes_p;
            try
            {
                //write JobPackage locaclly
                JobDataObjectsPackage_Obj_pr.WriteToXml(CLAGlobal.Instance.JobRoot_DP, VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls.JobDataXmlFileType.JobData3Temp_xml);
                
                // The console window is shown only in Verbose mode.
                bool ConsolWindowIsVisible = CLAGlobal.Instance.Verbose ? true : false;
                string StdError_Tmp = "";
                string StdOutput_Tmp = "";
                if (true)
                {
                    string ScriptTitel = CLAs_Obj.CustomProcessTitel;
                    string Process_DPNE = CLAs_Obj.CustomProcessProgram_DPNE;
                    string Process_Args = CLAs_Obj.CustomProcessProgram_Args;
                    int JobMaxTimeInMsec = CLAs_Obj.CustomProcessDurationMaxInMsec;
                    // The time limit is given in milliseconds from the arguments. Standard output
                    // and error are collected by ref, and the data directory is passed as the last
                    // argument.
                    Result = JobManager.CmdTools.Controller.Tools.ShellExecute(ScriptTitel, Process_DPNE, Process_Args, ref ConsolWindowIsVisible, ref StdOutput_Tmp, ref StdError_Tmp, JobMaxTimeInMsec, null, null, "", "", DisDataToProcess_DP_p);

                    // The numeric code is stored as a string. Exit code 0 sets the message "OK";
                    // any other code sets "ERR:" followed by the returned message.
                    RsecDefault.ResCode = Result.ResultCodeAsString;
                    if (Result.ResultCode == 0)
                    {
                        RsecDefault.ResMsg = "OK";
                    }
                    else
                    {
                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "Error", $"R.Code:{Result.ResultCode} RMsg:{Result.ResultMsg}", true, "");
                        RsecDefault.ResMsg = $"ERR:{Result.ResultMsg}";
                    }
                }

            }
            catch (Exception ex)
            {
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "Exception executing", CLAs_Obj.CustomProcessProgram_DPNE, true, "");
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "with comand args", CLAs_Obj.CustomProcessProgram_Args, true, "");
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "Exception Message", ex.Message, true, "");

                // When an exception is thrown, its HResult becomes the section code and "EX:" is
                // put before its message.
                RsecDefault.ResCode = ex.HResult.ToString();
                RsecDefault.ResMsg = $"EX:{ex.Message}";
            }
            //Read From TempXml
            JobDataObjectsPackage_Obj_pr = VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls.ReadFromXml(CLAGlobal.Instance.JobRoot_DP, VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls.JobDataXmlFileType.JobData3Temp_xml);
            // A failed custom process is copied into each object's own section, so none is checked in.
            if (!RsecDefault.ResOk)
            {
                // This loop runs after the re-read, so it updates the objects in the package
                // handed back to the caller.
                foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectData_obj in JobDataObjectsPackage_Obj_pr.ObjectDataSet_Obj.Values)
                {
                    objectData_obj.ProcessData_Obj.ResGroups.Default.ResSecGet(RsecDefault).CopyResultData(RsecDefault);
                }
            }
        }

        private void CustomProcessEvaluate(ref VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls JobDataObjectsPackage_Obj_pr, ResultSec_cls CustomProcessResSecObj_p)
        {
            foreach(VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectData_obj in JobDataObjectsPackage_Obj_pr.ObjectDataSet_Obj.Values)
            {
            }
        }
    }
}
