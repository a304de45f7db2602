using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;
using static VALSALOR.Tools.JF_ToolsFile;
using VALSALOR.Tools.ProcessMonitoring.Results;
using JobManager.CmdTools.Contracts;
using JobManager.CmdTools.Controller;
using JobManager.CmdTools.TcExtractData_2013_10;
using JobManagerResultSections;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using static VALSALOR.PlmJobManager.JobServer.NameMapping;
using JobManager.CmdTools.Controller.CustomCmdTools;

namespace JobManager.CmdTools.RefileTc_2012_01
{
    public class RfEvaluateResult_cls
    {
        public const string JM999004_RCode = "JM-999004";
        public const string JM999004_RMsg = "[Rf:ERR:No refile results in RefileJobLogFile found!]";
        private const string Refile_Kennzeichen_Master = "_Refiling:";
        private const string Refile_Kennzeichen_NonMaster = "|_Refiling:";

        private Refile_cls _Refile_Obj;
        private CLAs_cls CLAs_Obj;
        private ICLAGlobal CLAGlobal_Obj;
        private JobDataObjectsPackage_cls _JobDataObjectsPackage_Obj;
        private string _RefileCmdLine;
        private string _RefileCmdLineOpt;
        private Ir_cls _irCur_Obj;
        private string _ProcessedOnSiteID;
        private string _ResultGeneralReasonCode;
        private string _ResultIrResultGeneralReasonMsg;
        private JF_FileProcessing_cls FileProc;
        private string BranelorConvertReport_DP = "";

        public enum PartVolumeDatFiles
        {
            pre, 
            post
        }

        private Refile_cls Refile_Obj
        {
            get { return _Refile_Obj; }
            set { _Refile_Obj = value; }
        }

        private JobDataObjectsPackage_cls JobDataObjectsPackage_Obj
        {
            get { return _JobDataObjectsPackage_Obj; }
            set { _JobDataObjectsPackage_Obj = value; }
        }

        private string RefileCmdLine
        {
            get { return _RefileCmdLine; }
            set { _RefileCmdLine = value; }
        }

        private string RefileCmdLineOpt
        {
            get { return _RefileCmdLineOpt; }
            set { _RefileCmdLineOpt = value; }
        }

        private Ir_cls irCur_Obj
        {
            get { return _irCur_Obj; }
            set { _irCur_Obj = value; }
        }

        private string ProcessedOnSiteID
        {
            get { return _ProcessedOnSiteID; }
            set { _ProcessedOnSiteID = value; }
        }

        private string ResultGeneralReasonCode
        {
            get { return _ResultGeneralReasonCode; }
            set { _ResultGeneralReasonCode = value; }
        }

        private string ResultIrResultGeneralReasonMsg
        {
            get { return _ResultIrResultGeneralReasonMsg; }
            set { _ResultIrResultGeneralReasonMsg = value; }
        }

        public RfEvaluateResult_cls(CLAs_cls CLAs_p, ICLAGlobal claGlobal)
        {
            _JobDataObjectsPackage_Obj = new JobDataObjectsPackage_cls();
            _RefileCmdLine = "";
            _RefileCmdLineOpt = "";
            _irCur_Obj = new Ir_cls();
            _ProcessedOnSiteID = "";
            _ResultGeneralReasonCode = "";
            _ResultIrResultGeneralReasonMsg = "";
            FileProc = new JF_FileProcessing_cls("");
            this.CLAs_Obj = CLAs_p;
            this.CLAGlobal_Obj = claGlobal;
            this.Refile_Obj = new Refile_cls(this.CLAs_Obj, this.CLAGlobal_Obj);
            this.Refile_Obj.JobDataObjectsPackage_Obj_Read();
            this._JobDataObjectsPackage_Obj = this.Refile_Obj.JobDataObjectsPackage_Obj;
            this.ProcessedOnSiteID = this._JobDataObjectsPackage_Obj.JobData_Obj.ProcessOnSiteID;
        }

        public JF_Return_cls EvaluateResult()
        {
            JF_Return_cls retVal = new JF_Return_cls();
            List<ObjectData_cls> ObjectDataResultList = new List<ObjectData_cls>();
            ReadOnlyCollection<string> RfLogFiles = JF_ToolsFile.FileFindAllFilesInSubDir(CLAGlobal_Obj.JobRoot_DP, CLAs_Obj.RfLogFile_NE, Microsoft.VisualBasic.FileIO.SearchOption.SearchAllSubDirectories);
            if (RfLogFiles != null)
            {
                foreach (string RfLogFile in RfLogFiles)
                {
                    string RfLogFile_DPNE = RfLogFile;
                    try
                    {
                        string RfJobTemp_DP = JF_ToolsFile.ParsePath_DP(RfLogFile_DPNE);
                        CLAs_Obj.JobTemp_DP = RfJobTemp_DP;
                        RfJobLogs_cls RfJobLogs_Obj = RfJobLogs_Get(RfJobTemp_DP, ref RfLogFile_DPNE, CLAs_Obj.RfFailedLog_NE);
                        List<ObjectData_cls> ObjectDataFromRfLogFileParsed = RfEvaluateParse_RfLog(RfJobLogs_Obj);
                        RfEvaluateParse_NxSyslog_cls RfEvaluateParse_NxSyslog_Obj = new RfEvaluateParse_NxSyslog_cls(RfJobLogs_Obj);
                        foreach (ObjectData_cls ObjectData_Obj in JobDataObjectsPackage_Obj.ObjectDataSet_Obj.Values)
                        {
                            ObjectData_cls ObjectData_ObjCur = ObjectData_Obj;
                            RfEvaluateParseForObjectData(ref ObjectData_ObjCur, ObjectDataFromRfLogFileParsed, RfEvaluateParse_NxSyslog_Obj);
                        }
                        if (CLAs_Obj.Custom01LogParsing)
                        {
                            Custom02LogParsing_DRALERIA(CLAs_Obj.PrtPreRf_dat_DPNE, CLAs_Obj.PrtPostRf_dat_DPNE, ref ObjectDataFromRfLogFileParsed);
                        }
                        if (!CLAs_Obj.Custom02Log_DPNE.Equals(""))
                        {
                            Custom02LogParsing_SYTERIA_NctPatternUpdate(ref ObjectDataFromRfLogFileParsed);
                        }
                        ObjectDataResultList.AddRange(ObjectDataFromRfLogFileParsed);
                    }
                    catch (Exception ex)
                    {
                        Controller.Tools.LogFilesWrite_zzTracActionInfo_logV(string.Format("{0}", Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex, "Processing: [" + RfLogFile_DPNE + "]"))));
                    }
                }
            }
            else
            {
                foreach (ObjectData_cls ObjectData_Obj in JobDataObjectsPackage_Obj.ObjectDataSet_Obj.Values)
                {
                    ObjectData_Obj.ProcessData_Obj.ProcessResultMsg = "[Rf:ERR:No RefileJobLogFile found!]";
                    ObjectData_Obj.ProcessData_Obj.ProcessResultCode = "JM-999009";
                }
            }

            if (CLAs_Obj.TCDataCheck_ON)
            {
                Controller.Tools.PrintLine(Controller.Tools.PrintType_enum.DoPrintMSG, '-');
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintMSG, "BOM comp for P.Type", string.Format("{0}", CLAGlobal.Instance.BOMCompairForProcess_Enum.ToString()));
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintMSG, "BOM ref find methode", string.Format("{0}", CLAGlobal.Instance.BOMCompairBOMRefFindMethode_Enum.ToString()));
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintMSG, "Occurrence notes compair", string.Format("{0}", CLAGlobal.Instance.BOMCompairDoCompairOCN_do.ToString()));
            }

            foreach (ObjectData_cls ObjectData_Obj in JobDataObjectsPackage_Obj.ObjectDataSet_Obj.Values)
            {
                ObjectData_cls ObjectData_ObjCur = ObjectData_Obj;
                try
                {
                    ObjectCliName_cls.Parse(ObjectData_ObjCur.ObjectCliName);
                    ResultEvaluationOfCurrentObjectData(ref ObjectData_ObjCur, ref ObjectDataResultList);
                    if (CLAs_Obj.TCDataCheck_ON)
                    {
                        if (CLAs_Obj.BOMCompair_ON & ObjectData_ObjCur.ObjectType.Equals(UgDataSetTypeNamesTc_Enum.UGMASTER.ToString()))
                        {
                            BOMCompairExecute(ref ObjectData_ObjCur);
                        }
                        if (CLAs_Obj.UGPartCheck_ON | CLAs_Obj.TSOCheck_ON)
                        {
                            ResultSecs_cls resultSecs = new ResultSecs_cls();
                            ResultSec_cls ugPartCheckSec = resultSecs.AddNewResultSection("Tc.UgPart.Chk", "0", "OK", false);
                            ResultSec_cls tsoCheckSec = resultSecs.AddNewResultSection("TSO", "0", "WRN", true);
                            bool ugPartCheckOn = CLAs_Obj.UGPartCheck_ON;
                            bool tsoCheckOn = CLAs_Obj.TSOCheck_ON;
                            TCDataExtract_cls.NamedRefCompairExecute(ref ObjectData_ObjCur, ref ugPartCheckOn, ref tsoCheckOn, ref ugPartCheckSec, ref tsoCheckSec);
                            if (resultSecs.EntireResOK())
                            {
                                if (resultSecs.EntireResHasWRN())
                                {
                                    ObjectData_ObjCur.ProcessData_Obj.ProcessResultHasWarning = resultSecs.EntireResHasWRN();
                                }
                            }
                            else
                            {
                                ObjectData_ObjCur.ProcessData_Obj.ProcessResultHasWarning = false;
                                string procRetVal = ObjectData_ObjCur.ProcessData_Obj.ProcessResultCode;
                                ObjectData_ObjCur.ProcessData_Obj.ProcessResultCode = ((!procRetVal.Equals("0")) ? string.Format("{0},{1}", procRetVal, resultSecs.EntireResCodes(false, ':')) : resultSecs.EntireResCodes(false, ':'));
                            }
                            ObjectData_ObjCur.ProcessData_Obj.ProcessResultMsg += resultSecs.EntireResMsg(false);
                            ObjectData_ObjCur.ProcessData_Obj.ProcessResultExtendedData += resultSecs.EntireResMsgExt(false);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Controller.Tools.LogFilesWrite_zzTracActionInfo_logV(string.Format("{0}", Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex, ""))));
                }
            }

            if (ObjectDataResultList.Count > 0)
            {
                foreach (ObjectData_cls ObjectData_Obj in ObjectDataResultList)
                {
                    try
                    {
                        ObjectDataUniqueIdentifier_cls objectDataUniqueIdentifier = new ObjectDataUniqueIdentifier_cls();
                        objectDataUniqueIdentifier.CLIName = ObjectData_Obj.ObjectCliNameParse_Obj;
                        if (!JobDataObjectsPackage_Obj.ObjectDataSet_Obj.ContainsKey(objectDataUniqueIdentifier))
                        {
                            JobDataObjectsPackage_Obj.ObjectDataSet_Obj.Add(objectDataUniqueIdentifier, ObjectData_Obj);
                        }
                    }
                    catch (Exception ex)
                    {
                        retVal.Ex = ex;
                    }
                }
            }

            ProcessStateInterpreted_cls processStateInterpreted = new ProcessStateInterpreted_cls();
            foreach (ObjectData_cls ObjectData_Obj in JobDataObjectsPackage_Obj.ObjectDataSet_Obj.Values)
            {
                ObjectData_cls ObjectData_ObjCur = ObjectData_Obj;
                try
                {
                    ObjectData_ObjCur.ObjectDataTableProcStateCol = JobDataObjectsPackage_Obj.JobData_Obj.ProcessProcStateCol;
                    ObjectData_ObjCur.ObjectProcStateColStatusCur = processStateInterpreted.ProcessStateInterpreted(ref ObjectData_ObjCur, JobDataObjectsPackage_Obj.JobData_Obj);
                    ObjectData_ObjCur.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
                }
                catch (Exception ex)
                {
                    ObjectData_ObjCur.ProcessData_Obj.ProcessResultMsg += string.Format("[EX:{0}]", ex.GetType().ToString());
                    ObjectData_ObjCur.ProcessData_Obj.ProcessResultExtendedData += string.Format("[EX:{0}]", ex.Message);
                    retVal.Ex = ex;
                }
            }

            JobDataObjectsPackage_Obj.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;
            retVal = Refile_Obj.JobDataObjectsPackage_Obj_Write();
            return retVal;
        }

        public void RfEvaluateParseForObjectData(ref ObjectData_cls ObjectData_ObjCur_p, List<ObjectData_cls> ObjectDataFromRfLogFileParsed_p, RfEvaluateParse_NxSyslog_cls RfEvaluateParse_NxSyslog_Obj_p)
        {
            if (ObjectDataFromRfLogFileParsed_p.Count == 0)
            {
                ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultCode = JM999004_RCode;
                ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultMsg = JM999004_RMsg;
                RfEvaluateParse_NxSyslog_Obj_p.forObjectData(ref ObjectData_ObjCur_p, CLAs_Obj, false);
                if (ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultMsg.Contains("Rf.NX.Syslog:LoadUp:OK,LoadDisp:OK,Save:OK,SecEnd:OK"))
                {
                    ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultMsg = ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultMsg.Replace(":ERR:", ":WRN:");
                    ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultCode = "0";
                    ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultHasWarning = true;
                }
            }
            else
            {
                bool ObjectDataWithinParsedFromRfLog = false;
                foreach (ObjectData_cls ObjectDataParsed in ObjectDataFromRfLogFileParsed_p)
                {
                    ObjectData_cls ObjectData__Obj = ObjectDataParsed;
                    if (ObjectData_ObjCur_p.ObjectIr.ItemName.Equals(ObjectData__Obj.ObjectIr.ItemName) && ObjectData_ObjCur_p.ObjectIr.Rev.Equals(ObjectData__Obj.ObjectIr.Rev) && ObjectData_ObjCur_p.ObjectType.Equals(ObjectData__Obj.ObjectType))
                    {
                        if (ObjectData_ObjCur_p.ObjectType.Equals("UGMASTER"))
                        {
                            ObjectData__Obj.ObjectFromSiteID = ObjectData_ObjCur_p.ObjectFromSiteID;
                            ObjectData__Obj.ObjectCliName = ObjectData_ObjCur_p.ObjectCliName;
                            ObjectData__Obj.ObjectUgMaster_APLevels = ObjectData_ObjCur_p.ObjectUgMaster_APLevels;
                            ObjectData__Obj.ObjectUgMaster_Lev1CompN = ObjectData_ObjCur_p.ObjectUgMaster_Lev1CompN;
                            ObjectData__Obj.ObjectUgMaster_Lev1CompUniqueN = ObjectData_ObjCur_p.ObjectUgMaster_Lev1CompUniqueN;
                            ObjectData__Obj.ObjectUgMaster_Type = ObjectData_ObjCur_p.ObjectUgMaster_Type;
                            ObjectData__Obj.ObjectName = ObjectData_ObjCur_p.ObjectName;
                            RfEvaluateParse_NxSyslog_Obj_p.forObjectData(ref ObjectData__Obj, CLAs_Obj, false);
                            ObjectDataWithinParsedFromRfLog = true;
                            break;
                        }
                        else if (ObjectData_ObjCur_p.ObjectId.Equals(ObjectData__Obj.ObjectId))
                        {
                            ObjectData__Obj.ObjectFromSiteID = ObjectData_ObjCur_p.ObjectFromSiteID;
                            ObjectData__Obj.ObjectCliName = ObjectData_ObjCur_p.ObjectCliName;
                            ObjectData__Obj.ObjectUgMaster_APLevels = ObjectData_ObjCur_p.ObjectUgMaster_APLevels;
                            ObjectData__Obj.ObjectUgMaster_Lev1CompN = ObjectData_ObjCur_p.ObjectUgMaster_Lev1CompN;
                            ObjectData__Obj.ObjectUgMaster_Lev1CompUniqueN = ObjectData_ObjCur_p.ObjectUgMaster_Lev1CompUniqueN;
                            ObjectData__Obj.ObjectUgMaster_Type = ObjectData_ObjCur_p.ObjectUgMaster_Type;
                            ObjectData__Obj.ObjectName = ObjectData_ObjCur_p.ObjectName;
                            RfEvaluateParse_NxSyslog_Obj_p.forObjectData(ref ObjectData__Obj, CLAs_Obj, false);
                            ObjectDataWithinParsedFromRfLog = true;
                            break;
                        }
                    }
                }
                if (!ObjectDataWithinParsedFromRfLog)
                {
                    ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultCode = JM999004_RCode;
                    ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultMsg = JM999004_RMsg;
                    RfEvaluateParse_NxSyslog_Obj_p.forObjectData(ref ObjectData_ObjCur_p, CLAs_Obj, false);
                }
            }
            if (ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultMsg.Contains(JM999004_RMsg) & ObjectData_ObjCur_p.ProcessData_Obj.ProcessResultMsg.Contains(RfEvaluateParse_NxSyslog_cls.RfNXSyslogNoSectionMsg))
            {
                PMonLogResultAnalyse(ref ObjectData_ObjCur_p, CLAs_Obj.PMonLog_DPNE);
            }
        }

        private void PMonLogResultAnalyse(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectData_obj_p, string pMonLogFile_DPNE_p)
        {
            if (string.IsNullOrEmpty(pMonLogFile_DPNE_p))
            {
                pMonLogFile_DPNE_p = Path.Combine(CLAs_Obj.JobTemp_DP, "zzJFProcessMonitor_log.xml");
                if (!File.Exists(pMonLogFile_DPNE_p))
                {
                    string tempEnv_DP = Environment.GetEnvironmentVariable("temp");
                    pMonLogFile_DPNE_p = tempEnv_DP == null ? "" : Path.Combine(tempEnv_DP, "zzJFProcessMonitor_log.xml");
                    if (!File.Exists(pMonLogFile_DPNE_p))
                    {
                        string jobTempEnv_DP = Environment.GetEnvironmentVariable("JobTemp_DP");
                        pMonLogFile_DPNE_p = jobTempEnv_DP == null ? "" : Path.Combine(jobTempEnv_DP, "zzJFProcessMonitor_log.xml");
                    }
                }
            }

            if (File.Exists(pMonLogFile_DPNE_p))
            {
                ProcessMonitoringResults processMonitorResult = null;

                processMonitorResult = VALSALOR.Tools.ProcessMonitoring.Results.ProcessMonitoringResults.FromFile(pMonLogFile_DPNE_p);

                if (processMonitorResult != null)
                {
                    if (objectData_obj_p.ProcessData_Obj.ProcessResultMsg.ToUpper().StartsWith("P."))
                    {
                        objectData_obj_p.ProcessData_Obj.ProcessResultMsg = "";
                    }
                    switch (processMonitorResult.EndType)
                    {
                        case VALSALOR.Tools.ProcessMonitoring.Results.ProcessEndType.Normal:
                            {
                                break;
                            }

                        default:
                            {
                                if (processMonitorResult.EndType == VALSALOR.Tools.ProcessMonitoring.Results.ProcessEndType.Terminated)
                                {
                                    string monitorEndMessage = string.Format("[Rf:ERR:PM {0}:{1}]", processMonitorResult.EndType.ToString(),
                                        processMonitorResult.TerminateReason);
                                    objectData_obj_p.ProcessData_Obj.ProcessResultMsg = objectData_obj_p.ProcessData_Obj.ProcessResultMsg.Replace(JM999004_RMsg, monitorEndMessage);
                                    objectData_obj_p.ProcessData_Obj.ProcessResultCode = "JM-999070";
                                }
                                break;
                            }
                    }
                }
                else
                {
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, $"Could not load Process Monitor Results from file [{pMonLogFile_DPNE_p}]");
                }
            }
            else
            {
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, $"Process Monitor Analyse skipped, PMonLog_DPNE [{pMonLogFile_DPNE_p}] does not exist");

            }


        }

        // '##############################################################
        // ' Get and interpret refile log
        // '##############################################################
        public List<ObjectData_cls> RfEvaluateParse_RfLog(RfJobLogs_cls RfJobLogs_Obj_p)
        {

            List<ObjectData_cls> ObjectDataFromRfLogFileParsed = new List<ObjectData_cls>();
            if (RfJobLogs_Obj_p.RfJobLogTxt.Count < 1)
            {
                this.ResultGeneralReasonCode = "JM-999003";
                this.ResultIrResultGeneralReasonMsg = "[Rf:ERR: no lines in RefileJobLogFile]";
            }
            else
            {
                foreach (string s in RfJobLogs_Obj_p.RfJobLogTxt)
                {
                    string refileLogZeile = s;
                    refileLogZeile = refileLogZeile.Trim();
                    refileLogZeile.Trim();
                    string refileLogZeilePointRemoved = refileLogZeile.TrimEnd('.');
                    string RfTypeParsed = "";
                    string RfPStateParsed = "";
                    if (refileLogZeile.StartsWith(Refile_Kennzeichen_Master) | refileLogZeile.StartsWith(Refile_Kennzeichen_NonMaster))
                    {
                        ObjectData_cls ObjectData_Obj = new ObjectData_cls();
                        if (refileLogZeilePointRemoved.EndsWith("Done"))
                        {
                            RfPStateParsed = "Done";
                        }
                        else if (refileLogZeilePointRemoved.EndsWith("Failed"))
                        {
                            RfPStateParsed = "Failed";
                        }
                        else
                        {
                            RfPStateParsed = Strings.StrReverse(JF_ToolsString.StringFindNextWordBetweenWord(Strings.StrReverse(refileLogZeile.TrimEnd('.')), "", "."));
                            RfTypeParsed = JF_ToolsString.StringFindNextWordBetweenWord(refileLogZeile, " Type: ", ".");
                        }
                        if (Operators.CompareString(RfTypeParsed, "", false) == 0)
                        {
                            RfTypeParsed = JF_ToolsString.StringFindNextWordBetweenWord(refileLogZeilePointRemoved.Substring(0, refileLogZeilePointRemoved.Length - RfPStateParsed.Length) + ".", " Type: ", ".");
                        }
                        string RfTypeMappend = DataSetTypes_MapTcCliName(RfTypeParsed, UGDataSetTypes_MapTcCli_Enum.Cli_To_Tc);
                        if (refileLogZeile.StartsWith(Refile_Kennzeichen_Master))
                        {
                            irCur_Obj.Item_and_Rev_Parse_from_ItemNameRev(JF_ToolsString.StringFindNextWordBetweenWord(refileLogZeile, "_Refiling: ", ", Type:"));
                            ObjectData_Obj.ObjectFromSiteID = ProcessedOnSiteID;
                            ObjectData_Obj.ObjectId = irCur_Obj.ItemName;
                            ObjectData_Obj.ObjectClass = ObjectClass_enum.IR.ToString();
                            ObjectData_Obj.ObjectCliName = ObjectCliName_cls.ObjectCliName_RebuildRefile_gen(irCur_Obj.ItemNameRev);
                            ObjectData_Obj.ObjectType = RfTypeMappend;
                        }
                        else
                        {
                            ObjectData_Obj.ObjectFromSiteID = ProcessedOnSiteID;
                            ObjectData_Obj.ObjectId = JF_ToolsString.StringFindNextWordBetweenWord(refileLogZeile, "|_Refiling: ", ", Type:");
                            ObjectData_Obj.ObjectClass = ObjectClass_enum.DS.ToString();
                            ObjectData_Obj.ObjectCliName = ObjectCliName_cls.ObjectCliName_gen(irCur_Obj.ItemName, irCur_Obj.Rev, ObjectData_Obj.ObjectId, RfTypeMappend);
                            ObjectData_Obj.ObjectType = RfTypeMappend;
                        }
                        JobResult_RefileTcResult_GenericV1_RefileJobLogFailedInfo_Parse(ref ObjectData_Obj, RfJobLogs_Obj_p, RfPStateParsed);
                        ObjectDataFromRfLogFileParsed.Add(ObjectData_Obj);
                    }
                }
            }
            return ObjectDataFromRfLogFileParsed;
        }

        private void JobResult_RefileTcResult_GenericV1_RefileJobLogFailedInfo_Parse(ref ObjectData_cls ObjectData_Obj_p, RfJobLogs_cls RfJobLogs_Obj_p, string RfPStateParsed_p)
        {
            ObjectData_cls ObjectData_Obj_p_ = ObjectData_Obj_p;
            ObjectData_Obj_p_.ProcessData_Obj.ProcessCMDLine = RefileCmdLineOpt;
            ObjectData_Obj_p_.ProcessData_Obj.ProcessResultLink = "";
            if (Operators.CompareString(RfPStateParsed_p.ToUpper(), "DONE", false) == 0)
            {
                ObjectData_Obj_p_.ProcessData_Obj.ProcessResultCode = "0";
                ObjectData_Obj_p_.ProcessData_Obj.ProcessResultMsg += "[Rf:OK]";
                ObjectData_Obj_p_.ProcessData_Obj.ProcessResultHasWarning = false;
                //#########################################################
                //# Read syslog information and fill it into to datafield
                //#########################################################
                ObjectData_Obj_p_.ProcessData_Obj.ProcessObjectSaveVersion = RfJobLogs_Obj_p.NxSyslogFile_Obj.NxSyslogData_Obj.NxSyslogHeaderData_Obj.NXVersion;
                //#########################################################
                //# Read convert branelor report information and fill it into to datafield
                //#########################################################
                string RefileBRANELORRepLogFile_DPNE = "";
                RefileBRANELORRepLogFile_DPNE = JF_ToolsFile.FileFindFirstFileInSubDir(RfJobLogs_Obj_p.JobTemp_DP, "*convert_branelor_report.txt");
                List<string> RefilePaket_convert_branelor_report_Arry = new List<string>();
                if (Operators.CompareString(RefileBRANELORRepLogFile_DPNE, "", false) != 0)
                {
                    RefilePaket_convert_branelor_report_Arry.AddRange(JF_Tools.FileToStringArray(RefileBRANELORRepLogFile_DPNE, Encoding.GetEncoding(1252)));
                }
                JobResult_RefileFile_Convert_branelor_report_Parse(RefilePaket_convert_branelor_report_Arry, ref ObjectData_Obj_p, RfJobLogs_Obj_p.JobTemp_DP);

            }
            else
            {
                if (!(RfJobLogs_Obj_p.RfJobLogfailedTxt == null))
                {
                    int to_ = checked(RfJobLogs_Obj_p.RfJobLogfailedTxt.Count - 1);
                    int i = 0;
                    while (i < to_)
                    {
                        if (Operators.CompareString(RfJobLogs_Obj_p.RfJobLogfailedTxt[i].ToUpper(), ObjectData_Obj_p.ObjectCliName.ToUpper(), false) == 0)
                        {
                            ObjectData_Obj_p_.ProcessData_Obj.ProcessResultCode = JF_ToolsString.StringFindNextWordBetweenWord(RfJobLogs_Obj_p.RfJobLogfailedTxt[checked(i + 1)], "ERR.Code: ", " ").Trim();
                            if (Operators.CompareString(ObjectData_Obj_p_.ProcessData_Obj.ProcessResultCode, "", false) == 0)
                            {
                                ObjectData_Obj_p_.ProcessData_Obj.ProcessResultCode = JF_ToolsString.StringFindNextWordBetweenWord(RfJobLogs_Obj_p.RfJobLogfailedTxt[checked(i + 1)], "error-code: ", " ").Trim();
                            }
                            if (Operators.CompareString(ObjectData_Obj_p_.ProcessData_Obj.ProcessResultCode, "", false) == 0)
                            {
                                string resultCodeParsed = JF_ToolsString.StringFilterNumBeginnL(JF_ToolsString.StringTrimOnWordL(RfJobLogs_Obj_p.RfJobLogfailedTxt[checked(i + 1)], ":", "").Trim(), "");
                                string resultCodeDefault = "JM-999007";
                                ObjectData_Obj_p_.ProcessData_Obj.ProcessResultCode = JF_Tools.CTypeTryDefault<string>(resultCodeParsed, ref resultCodeDefault).Trim();
                            }

                            ObjectData_Obj_p_.ProcessData_Obj.ProcessResultMsg = ObjectData_Obj_p_.ProcessData_Obj.ProcessResultMsg + JF_ToolsString.StringFindNextWordBetweenWord(RfJobLogs_Obj_p.RfJobLogfailedTxt[checked(i + 1)], ObjectData_Obj_p_.ProcessData_Obj.ProcessResultCode, "");
                            int hm2 = checked(RfJobLogs_Obj_p.RfJobLogfailedTxt.Count - 1);
                            int l2 = i + 2;
                            while (l2 <= hm2)
                            {
                                if (Operators.CompareString(RfJobLogs_Obj_p.RfJobLogfailedTxt[l2].Trim(), "", false) == 0)
                                {
                                    break;
                                }
                                ObjectData_Obj_p_.ProcessData_Obj.ProcessResultMsg = ObjectData_Obj_p_.ProcessData_Obj.ProcessResultMsg + " " + RfJobLogs_Obj_p.RfJobLogfailedTxt[l2];
                                l2++;
                            }
                            ObjectData_Obj_p_.ProcessData_Obj.ProcessResultMsg = "[Rf:" + JF_ToolsString.StringTrimLIfWordIstOnFirstPos(ObjectData_Obj_p_.ProcessData_Obj.ProcessResultMsg, " - ").Trim() + "]";
                            break;
                        }
                        i += 1;
                    }
                }
                if (Operators.CompareString(ObjectData_Obj_p_.ProcessData_Obj.ProcessResultCode.Trim(), "", false) == 0)
                {
                    if (Operators.CompareString(RfPStateParsed_p, "", false) == 0)
                    {
                        ObjectData_Obj_p_.ProcessData_Obj.ProcessResultCode = "JM-999001";
                        ObjectData_Obj_p_.ProcessData_Obj.ProcessResultMsg += string.Format("[Rf:{0}: in Rf.log no results found]", RfPStateParsed_p);
                    }
                    else
                    {
                        ObjectData_Obj_p_.ProcessData_Obj.ProcessResultCode = "JM-999008";
                        ObjectData_Obj_p_.ProcessData_Obj.ProcessResultMsg += string.Format("[Rf:{0}: But NO error MSG found in RfFailed.log.]", RfPStateParsed_p);
                    }
                }
            }

            ObjectData_Obj_p_ = null;
        }

        private void ResultEvaluationOfCurrentObjectData(ref ObjectData_cls ObjectData_obj_p, ref List<ObjectData_cls> ObjectDataResultList_p)
        {
            if (ObjectDataResultList_p != null)
            {
                int i = -1;
                int zaehler = 0;
                foreach (ObjectData_cls ObjectData_Obj in ObjectDataResultList_p)
                {
                    if (ObjectData_obj_p.ObjectIr.ItemName.Equals(ObjectData_Obj.ObjectIr.ItemName) && ObjectData_obj_p.ObjectIr.Rev.Equals(ObjectData_Obj.ObjectIr.Rev) && ObjectData_obj_p.ObjectType.Equals(ObjectData_Obj.ObjectType))
                    {
                        if (ObjectData_obj_p.ObjectType.Equals("UGMASTER"))
                        {
                            ObjectData_obj_p.ProcessData_Obj.ProcessResultCode = ObjectData_Obj.ProcessData_Obj.ProcessResultCode;
                            ObjectData_obj_p.ProcessData_Obj.ProcessResultMsg = ObjectData_Obj.ProcessData_Obj.ProcessResultMsg;
                            ObjectData_obj_p.ProcessData_Obj.ProcessResultLink = ObjectData_Obj.ProcessData_Obj.ProcessResultLink;
                            if (!ObjectData_obj_p.ProcessData_Obj.ProcessResultHasWarning)
                            {
                                ObjectData_obj_p.ProcessData_Obj.ProcessResultHasWarning = ObjectData_Obj.ProcessData_Obj.ProcessResultHasWarning;
                            }

                            ObjectData_obj_p.ProcessData_Obj.ProcessResultExtendedData = ObjectData_Obj.ProcessData_Obj.ProcessResultExtendedData;
                            ObjectData_obj_p.ProcessData_Obj.ProcessCMDLine = ObjectData_Obj.ProcessData_Obj.ProcessCMDLine;
                            i = zaehler;
                        }
                        else if (ObjectData_obj_p.ObjectId.Equals(ObjectData_Obj.ObjectId))
                        {
                            ObjectData_obj_p.ProcessData_Obj.ProcessResultCode = ObjectData_Obj.ProcessData_Obj.ProcessResultCode;
                            ObjectData_obj_p.ProcessData_Obj.ProcessResultMsg = ObjectData_Obj.ProcessData_Obj.ProcessResultMsg;
                            ObjectData_obj_p.ProcessData_Obj.ProcessResultLink = ObjectData_Obj.ProcessData_Obj.ProcessResultLink;
                            if (!ObjectData_obj_p.ProcessData_Obj.ProcessResultHasWarning)
                            {
                                ObjectData_obj_p.ProcessData_Obj.ProcessResultHasWarning = ObjectData_Obj.ProcessData_Obj.ProcessResultHasWarning;
                            }

                            ObjectData_obj_p.ProcessData_Obj.ProcessResultExtendedData = ObjectData_Obj.ProcessData_Obj.ProcessResultExtendedData;
                            ObjectData_obj_p.ProcessData_Obj.ProcessCMDLine = ObjectData_Obj.ProcessData_Obj.ProcessCMDLine;
                            i = zaehler;
                        }
                    }
                    zaehler = checked(zaehler + 1);
                }
                if (i > -1)
                {
                    ObjectDataResultList_p.RemoveAt(i);
                }
            }
        }

        private void JobResult_RefileFile_Convert_branelor_report_Parse(List<string> RefilePaket_convert_branelor_report_Arry_p, ref ObjectData_cls ObjectData_Obj_p, string JobTemp_DP_p)
        {
            if (RefilePaket_convert_branelor_report_Arry_p.Count == 0)
            {
                return;
            }
            string converterCheckLogDir = "BRANELORConvertReport";
            string branelorConvertReport_DP = Path.Combine(JobTemp_DP_p, converterCheckLogDir);
            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.Verbose, "BranelorConvertReport_DP", branelorConvertReport_DP);
            if (!string.Equals(this.BranelorConvertReport_DP, branelorConvertReport_DP))
            {
                JF_ToolsFile.DirCreate(branelorConvertReport_DP);
                this.BranelorConvertReport_DP = branelorConvertReport_DP;
            }
            
            bool ObjectConvert_branelor_data_found = false;
            int summaryZLine_found = 0;
            List<string> ObjectConvert_branelor_LogP_ArryZ = new List<string>();
            int nrOfLinesOfTextBranelorData = checked(RefilePaket_convert_branelor_report_Arry_p.Count - 1);
            string ObjectTypeMarker = "";
            int NrLastMessageAdded = 0;
            List<string> mtsSearchMessages = new List<string> { "Validation failed after constraint conversion", "All converted constraints in this part were suppressed as they could not solve", "Validation was skipped during conversion because referenced data was not loaded", "Warning: " };
            if (ObjectData_Obj_p.ObjectIsTcObject)
            {
                ObjectTypeMarker = ObjectData_Obj_p.ObjectIr.ItemNameRev;
                if (Operators.CompareString(ObjectData_Obj_p.ObjectType, UgDataSetTypeNamesCLI_Enum.master.ToString(), false) != 0)
                {
                    ObjectTypeMarker = ObjectTypeMarker + " (" + ObjectData_Obj_p.ObjectType.ToString() + ": " + ObjectData_Obj_p.ObjectId + ")";
                }
            }
            else
            {
                ObjectTypeMarker = ObjectData_Obj_p.ObjectId;
                ObjectTypeMarker += ".prt:";
            }
            try
            {
                int to_ = nrOfLinesOfTextBranelorData;
                for (int i = 0, loopTo = to_; i <= loopTo; i++)
                {
                    string Word_PreviousL = RefilePaket_convert_branelor_report_Arry_p[Math.Max((checked(i - 1)), 0)].ToUpper();
                    string Word_Line = RefilePaket_convert_branelor_report_Arry_p[i];
                    string WordUpper_Line = Word_Line.ToUpper();
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, string.Format("Line:[{0:  #}/{1}]:Line:{2}", (i + 1), RefilePaket_convert_branelor_report_Arry_p.Count, Word_Line));
                    if (ObjectData_Obj_p.ObjectIsTcObject)
                    {
                        if (WordUpper_Line.StartsWith("CONVERTING MATING CONDITIONS IN PART") & WordUpper_Line.Contains(" PN=" + ObjectData_Obj_p.ObjectIr.ItemName.ToUpper()) & WordUpper_Line.Contains(" PRN=" + ObjectData_Obj_p.ObjectIr.Rev.ToUpper()))
                        {
                            if (Operators.CompareString(ObjectData_Obj_p.ObjectType, UgDataSetTypeNamesTc_Enum.UGMASTER.ToString(), false) == 0)
                            {
                                ObjectConvert_branelor_data_found = true;
                            }
                            else if (WordUpper_Line.Contains(" AN=" + ObjectData_Obj_p.ObjectId.ToUpper()))
                            {
                                ObjectConvert_branelor_data_found = true;
                            }

                            if (ObjectConvert_branelor_data_found)
                            {
                                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, string.Format("ObjectIsTcObject: ObjectConvert_branelor_data_found:[{0}] In TextLine:[{1}]", ObjectConvert_branelor_data_found, (checked(i + 1))));
                            }
                        }
                    }
                    else if (Word_Line.ToUpper().EndsWith(ObjectTypeMarker.ToUpper()))
                    {
                        ObjectConvert_branelor_data_found = true;
                        Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, string.Format("ObjectIsNativeObject:Convert_branelor_data_found:[{0}]", ObjectConvert_branelor_data_found));
                    }
                    if (ObjectConvert_branelor_data_found)
                    {
                        int WarningFoundCounter = 0;
                        foreach (var mtsSearchMessage in mtsSearchMessages)
                        {
                            WarningFoundCounter = checked(WarningFoundCounter + 1);
                            if (Word_Line.Contains(mtsSearchMessage))
                            {
                                ObjectData_Obj_p.ProcessData_Obj.ProcessResultHasWarning = true;
                                {
                                    var withBlock = ObjectData_Obj_p.ProcessData_Obj;
                                    if (withBlock.ProcessResultMsg.Contains("Rf.BRANELOR:WRN") == false && withBlock.ProcessResultMsg.Length <= 1000)
                                    {
                                        withBlock.ProcessResultMsg += string.Format("[Rf.BRANELOR:WRN:{0:d2}:{1}]", WarningFoundCounter, Word_Line.Replace("Warning:", "").Trim());
                                    }
                                }
                                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, string.Format(ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg));
                                break;
                            }
                        }
                        if (Word_Line.StartsWith("    Warning:"))
                        {
                            if (i > NrLastMessageAdded)
                            {
                                for (int j = i, loopTo1 = 0; j >= loopTo1; j += -1)
                                {
                                    string TextToCheckForAssConst = RefilePaket_convert_branelor_report_Arry_p[j];
                                    if (TextToCheckForAssConst.StartsWith("Assembly Constraint:"))
                                    {
                                        if (j <= 0)
                                        {
                                            break;
                                        }

                                        var withBlock1 = ObjectData_Obj_p.ProcessData_Obj;
                                        if (withBlock1.ProcessResultMsg.Length <= 1000)
                                        {
                                            withBlock1.ProcessResultMsg = JF_ToolsString.StringAddWithSepIfElementNotEmpty(withBlock1.ProcessResultMsg, TextToCheckForAssConst, "\r\n");
                                        }
                                        int to_1 = checked(RefilePaket_convert_branelor_report_Arry_p.Count - 1);
                                        for (int j1 = checked(j + 1); j1 <= to_1; j1++)
                                        {
                                            TextToCheckForAssConst = RefilePaket_convert_branelor_report_Arry_p[j1];
                                            if (TextToCheckForAssConst.StartsWith("Assembly Constraint:") | Operators.CompareString(TextToCheckForAssConst.Trim(), "", false) == 0)
                                            {
                                                NrLastMessageAdded = j1;
                                                break;
                                            }

                                            var withBlock2 = ObjectData_Obj_p.ProcessData_Obj;
                                            if (withBlock2.ProcessResultMsg.Length <= 1000)
                                            {
                                                withBlock2.ProcessResultMsg = JF_ToolsString.StringAddWithSepIfElementNotEmpty(withBlock2.ProcessResultMsg, " |-> " + TextToCheckForAssConst.Trim(), "\r\n");
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                        if (Word_Line.StartsWith("======================================================================") & Operators.CompareString(Word_PreviousL.Trim(), "", false) == 0)
                        {
                            summaryZLine_found = checked(summaryZLine_found + 1);
                        }

                        if ((summaryZLine_found == 2))
                        {
                            bool ZLine_Summary_Found = false, xPartConverted = false, NrPartsWasConvertedOK = false, NrPartsWasConvertedERROR = false;
                            string convTotal = "";
                            foreach (string ObjectConvert_branelor_Line_Element in ObjectConvert_branelor_LogP_ArryZ)
                            {
                                Word_Line = ObjectConvert_branelor_Line_Element;
                                if (ZLine_Summary_Found)
                                {
                                    if (Word_Line.Trim().ToLower().Contains("1 part was converted"))
                                    {
                                        xPartConverted = true;
                                    }

                                    if (Word_Line.Trim().ToLower().Contains("No parts failed validation checks".ToLower()))
                                    {
                                        NrPartsWasConvertedOK = true;
                                    }

                                    if (Word_Line.Trim().ToLower().Contains("No parts had errors during conversion".ToLower()))
                                    {
                                        NrPartsWasConvertedERROR = true;
                                    }

                                    if (Word_Line.Trim().ToLower().Contains("constraints were converted".ToLower()))
                                    {
                                        convTotal = JF_ToolsString.StringTrimOnWordR(Word_Line.Trim(), "constraints", "0").Trim();
                                    }
                                }
                                if (Word_Line.Trim().StartsWith("Summary:"))
                                {
                                    ZLine_Summary_Found = true;
                                }

                                if (ZLine_Summary_Found & xPartConverted & NrPartsWasConvertedOK & NrPartsWasConvertedERROR & Operators.CompareString(convTotal, "", false) != 0)
                                {
                                    var withBlock3 = ObjectData_Obj_p.ProcessData_Obj;
                                    withBlock3.ProcessResultMsg += string.Format("[Rf.BRANELOR:OK:{0,4}n]", convTotal);
                                    break;
                                }
                            }

                            string RefileBRANELORFile = JF_ToolsFile.FileNameRemoveForbiddenChars(ObjectData_Obj_p.ObjectIr.ItemNameRev + "_" + ObjectData_Obj_p.ObjectType + "_" + ObjectData_Obj_p.ObjectId + ".txt", "_");
                            string RefileBRANELORFile_DPNE = Path.Combine(branelorConvertReport_DP, RefileBRANELORFile);
                            JF_ToolsFile.StringListWriteToFile(ObjectConvert_branelor_LogP_ArryZ, RefileBRANELORFile_DPNE, false, Encoding.GetEncoding(1252));
                            ObjectData_Obj_p.ProcessData_Obj.ProcessResultLink = string.Format("{0}\\{1}\\{2}\\{3}", JobControlNamesGlobal.JobLog_lnk, JF_ToolsFile.ParsePath_PTop(branelorConvertReport_DP), converterCheckLogDir, RefileBRANELORFile);
                            break;
                        }
                        ObjectConvert_branelor_LogP_ArryZ.Add(Word_Line);
                    }
                }
            }
            catch (Exception ex)
            {
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, ex.Message);
            }
        }

        public RfJobLogs_cls RfJobLogs_Get(string RfJobTemp_DP_p, ref string RfJobLog_DPNE_pr, string RfFailedLog_NE_p)
        {
            RfJobLogs_cls retVal = new RfJobLogs_cls();
            retVal.JobTemp_DP = RfJobTemp_DP_p;
            string RfFailedLog_DPNE = JF_ToolsFile.FileFindFirstFileInSubDir(RfJobTemp_DP_p, RfFailedLog_NE_p);
            try
            {
                    FileProc.FileDef.File_DPNE = RfJobLog_DPNE_pr;
                    FileProc.FileReadAllText();
                if (FileProc.ListOfString.Count < 2)
                {
                    string test = JF_ToolsFile.ParsePath_NExtendAtEnd(RfJobLog_DPNE_pr, "_2");
                    if (File.Exists(test))
                    {
                        RfJobLog_DPNE_pr = test;
                        FileProc.FileDef.File_DPNE = RfJobLog_DPNE_pr;
                        FileProc.FileReadAllText();
                    }
                }
                    retVal.RfJobLogTxt.AddRange(FileProc.ListOfString);
                    this.ParseRefileCMDLine(retVal.RfJobLogTxt[0]);
            }
            catch (Exception)
            {
            }
            if (File.Exists(RfFailedLog_DPNE))
            {
                try
                {
                    FileProc.FileDef.File_DPNE = RfFailedLog_DPNE;
                    FileProc.FileReadAllText();
                    retVal.RfJobLogfailedTxt.AddRange(FileProc.ListOfString);
                }
                catch (Exception)
                {
                }
            }
            retVal.NxSyslogFile_Obj = new NxSyslogAnalyse_cls(RfJobTemp_DP_p, "*.syslog");
            if (Operators.CompareString(retVal.NxSyslogFile_Obj.NxSyslog_DPNE, "", false) != 0)
            {
                retVal.NxSyslogFile_Obj.NXSysLogAnlyseRun("");
            }

            return retVal;
        }

        private void ParseRefileCMDLine(string RefileCmdLine_p)
        {
            RefileCmdLine = JF_ToolsString.StringTrimOnWordL(RefileCmdLine_p, ".exe", "");
            if (Operators.CompareString(RefileCmdLine, "", false) == 0)
            {
                RefileCmdLine = JF_ToolsString.StringTrimOnWordL(RefileCmdLine_p, "ugmanager_refile_program ", "");
            }

            if (Operators.CompareString(RefileCmdLine, "", false) == 0)
            {
                RefileCmdLine = " -" + JF_ToolsString.StringTrimOnWordL(RefileCmdLine_p, " -", "");
            }

            RefileCmdLine_p = RefileCmdLine.Trim().Replace("  ", " ");
            string[] Refile_CMD_Array = RefileCmdLine_p.Split(' ');
            for (int i = 0, loopTo = checked(Refile_CMD_Array.Length - 1); i <= loopTo; i++)
            {
                if (Operators.CompareString(Strings.Left(Strings.UCase(Refile_CMD_Array[i]), 3), "-P=", false) != 0 & Operators.CompareString(Strings.Left(Strings.UCase(Refile_CMD_Array[i]), 3), "-I=", false) != 0 & Operators.CompareString(Strings.Left(Strings.UCase(Refile_CMD_Array[i]), 5), "-LOG=", false) != 0 & Operators.CompareString(Strings.Left(Strings.UCase(Refile_CMD_Array[i]), 5), "-OUT=", false) != 0 & Operators.CompareString(Strings.Left(Strings.UCase(Refile_CMD_Array[i]), 3), "-U=", false) != 0)
                {
                    if (Refile_CMD_Array[i].ToLower().StartsWith("-convert_branelor="))
                    {
                        Refile_CMD_Array[i] = Refile_CMD_Array[i].Split('=')[0] + "=..";
                    }

                    RefileCmdLineOpt = RefileCmdLineOpt + Refile_CMD_Array[i] + " ";
                }
            }

            RefileCmdLineOpt = Strings.Trim(RefileCmdLineOpt);
            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.Verbose, "RefileCmdLineOpt", RefileCmdLineOpt);
        }

        private void BOMCompairExecute(ref ObjectData_cls ObjectData_obj_p)
        {
            string Xml_PreI_DPNE_p, Xml_PstI_DPNE_p;
            bool BOMDataFilesAreOk = true;
            Ir_cls objectIr = ObjectData_obj_p.ObjectIr;
            Xml_PreI_DPNE_p = SubAction_BOMs_eXtract_for_JobData1ToProcess.XmlFileJob_DPNE_Get(ref objectIr, TcExtractData_2013_10.CLAs_cls.ExtractMethodEnum.pre);
            ObjectData_obj_p.ObjectIr = objectIr;
            if (!System.IO.File.Exists(Xml_PreI_DPNE_p))
            {
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "fnf for BOM extract pre", Xml_PreI_DPNE_p);
                BOMDataFilesAreOk = false;
            }
            
            objectIr = ObjectData_obj_p.ObjectIr;
            Xml_PstI_DPNE_p = SubAction_BOMs_eXtract_for_JobData1ToProcess.XmlFileJob_DPNE_Get(ref objectIr, TcExtractData_2013_10.CLAs_cls.ExtractMethodEnum.post);
            ObjectData_obj_p.ObjectIr = objectIr;
            if (!System.IO.File.Exists(Xml_PstI_DPNE_p))
            {
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "fnf for BOM extract post", Xml_PstI_DPNE_p);
                BOMDataFilesAreOk = false;
            }
            
            if (BOMDataFilesAreOk)
            {
                BOMData_cls BOMData_Pre_doc = BOMData_cls.ReadFromXml(Xml_PreI_DPNE_p);
                BOMData_cls BOMData_Post_doc = BOMData_cls.ReadFromXml(Xml_PstI_DPNE_p);
                
                BOMCompairResults_cls bomCompairResults = new BOMCompairResults_cls();
                bomCompairResults = BOMCompair_cls.BOMCompairRun(ref BOMData_Pre_doc, ref BOMData_Post_doc, ref bomCompairResults, true);
                
                ResultSec_cls bomResultSec = new ResultSec_cls("Tc.BOM.Comp");
                if (bomCompairResults.BOMResultSecs_All_Obj.EntireResOK())
                {
                    if (bomCompairResults.BOMResultSecs_All_Obj.EntireResHasWRN())
                    {
                        bomResultSec.ResMsg = "WRN";
                        ObjectData_obj_p.ProcessData_Obj.ProcessResultHasWarning = bomCompairResults.BOMResultSecs_All_Obj.EntireResHasWRN();
                    }
                    else
                    {
                        bomResultSec.ResMsg = "OK";
                    }
                    ObjectData_obj_p.ProcessData_Obj.ProcessResultMsg += bomResultSec.ResMsgEvaluated;
                }
                else
                {

                    bomResultSec.ResMsg = $"ERR:{bomCompairResults.BOMResultSecs_All_Obj.EntireResCodes(false, ':').Replace("BOM-", "")}";
                    ObjectData_obj_p.ProcessData_Obj.ProcessResultMsg += bomResultSec.ResMsgEvaluated;
                    ObjectData_obj_p.ProcessData_Obj.ProcessResultExtendedData += bomCompairResults.BOMResultSecs_All_Obj.EntireResMsg(false);
                    string procRetVal = ObjectData_obj_p.ProcessData_Obj.ProcessResultCode;
                    ObjectData_obj_p.ProcessData_Obj.ProcessResultCode = ((!procRetVal.Equals("0")) ? $"{procRetVal},{bomCompairResults.BOMResultSecs_All_Obj.EntireResCodes(false, ':')}" : bomCompairResults.BOMResultSecs_All_Obj.EntireResCodes(false, ':'));
                }
                string resultFile_DPNE = Xml_PreI_DPNE_p.Replace("_1pre.xml", "_3result.txt");
                bomCompairResults.ResultFileGen(resultFile_DPNE, ref ObjectData_obj_p, string.Format("Rf-Ver: {0}", RefileTc_2012_01_Main_VersionStamp.VersionStampStatic));
            }
        }

        /// <summary>
        /// Adds the pre and post refile part data to each parsed result object.
        /// </summary>
        private void Custom02LogParsing_DRALERIA(string prtPreRfDat_DPNE_p, string prtPostRfDat_DPNE_p, ref List<ObjectData_cls> resultObjListFromLogFileParsed_p)
        {
            foreach (var resultObject in resultObjListFromLogFileParsed_p)
            {
                resultObject.ProcessData_Obj.ProcessResultExtendedData += ParsePreAndPostRfDataFile(prtPreRfDat_DPNE_p, resultObject, PartVolumeDatFiles.pre);
                resultObject.ProcessData_Obj.ProcessResultExtendedData += ParsePreAndPostRfDataFile(prtPostRfDat_DPNE_p, resultObject, PartVolumeDatFiles.post);
            }
        }

        private string ParsePreAndPostRfDataFile(string prtRfDat_DPNE_p, ObjectData_cls objectData_obj_p, PartVolumeDatFiles PartVolumeDatFile_p)
        {
            string retVal = "";

            string fileTyp = "";
            string kennZSize = "";
            switch (PartVolumeDatFile_p)
            {
                case PartVolumeDatFiles.pre:
                    fileTyp = "PrtPreRf_DPNE";
                    kennZSize = "PrtPreRf_Size";
                    break;
                case PartVolumeDatFiles.post:
                    fileTyp = "PrtPostRf_DPNE";
                    kennZSize = "PrtPostRf_Size";
                    break;
            }

            string ObjId = "";
            if (objectData_obj_p.ObjectType.ToUpper().Equals("UGMASTER".ToUpper()))
            {
                ObjId = ObjectCliName_cls.Parse(objectData_obj_p.ObjectCliName).IrNameCLI;
            }
            else
            {
                ObjId = objectData_obj_p.ObjectCliName;
            }

            if (File.Exists(prtRfDat_DPNE_p))
            {

                string[] prtArray = new string[] { };
                try
                {
                    prtArray = File.ReadAllLines(prtRfDat_DPNE_p);
                    for (int xPrt = 0; xPrt < prtArray.Length; xPrt++)
                    {
                        string[] prtPartData = prtArray[xPrt].Split(';');
                        if (prtPartData[0].Equals(ObjId))
                        {
                            if (prtPartData.Length > 1)
                            {
                                retVal += $"[{fileTyp}:{prtPartData[1]}]";
                            }

                            if (prtPartData.Length > 2)
                            {
                                retVal += $"[{kennZSize}:{prtPartData[2]}]";
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    retVal = $"[{fileTyp}:Err: {ex.Message}]";
                }
            }
            return retVal;
        }

        /// <summary>
        /// Evaluates log output file from CmdTool SYTERIA's Net pattern update.
        /// </summary>
        private void Custom02LogParsing_SYTERIA_NctPatternUpdate(ref List<ObjectData_cls> ObjectDatas_Obj_p)
        {
            try
            {
                Controller.Tools.PrintLine(Controller.Tools.PrintType_enum.DoPrint, '-');
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "SYTERIA NCT PatUpdate Log search", CLAs_Obj.Custom02Log_DPNE);
                JF_FileProcessing_cls PatUpdate_fp = new JF_FileProcessing_cls(JF_ToolsFile.FileFindFirstFileInSubDir(JF_ToolsFile.ParsePath_DP(CLAs_Obj.Custom02Log_DPNE), JF_ToolsFile.ParsePath_NE(CLAs_Obj.Custom02Log_DPNE)));

                if (!PatUpdate_fp.FileDef.File_Exists)
                {
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "SYTERIA NCT PatUpdate Log", "ERR:fnf");
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "File", CLAs_Obj.Custom02Log_DPNE);
                    return;
                }

                PatUpdate_fp.csv_SplitChar = '|';
                PatUpdate_fp.FileReadAllText();
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintOK, "SYTERIA NCT PatUpdate Log", "OK file found");
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintOK, "File", PatUpdate_fp.FileDef.File_DPNE);
                if (!PatUpdate_fp.Result.ResultIsEverythingOk)
                {
                    return;
                }

                foreach (var ObjectData_Obj in ObjectDatas_Obj_p)
                {
                    Custom02LogParsingSYTERIANctPatternUpdateEval(ObjectData_Obj, PatUpdate_fp);
                }
            }
            catch (Exception)
            {
            }
        }

        private void Custom02LogParsingSYTERIANctPatternUpdateEval(ObjectData_cls ObjectData_Obj, JF_FileProcessing_cls PatUpdate_fp_p)
        {
            try
            {
                foreach (var PatUpdate_Line in PatUpdate_fp_p.csv_Obj.csvLines)
                {
                    if (PatUpdate_Line.csvRowCell.Count > 1 && Operators.CompareString(ObjectData_Obj.ObjectCliName, PatUpdate_Line.csvRowCell[0], false) == 0)
                    {
                        ObjectData_Obj.ProcessData_Obj.ProcessResultMsg += string.Format("[PatUpd:{0}]", PatUpdate_Line.csvRowCell[1]);
                        break;
                    }
                }
                if (!ObjectData_Obj.ProcessData_Obj.ProcessResultMsg.Contains("[PatUpd:"))
                {
                    ObjectData_Obj.ProcessData_Obj.ProcessResultMsg += string.Format("[PatUpd:{0}]", "No.Result");
                }
            }
            catch (Exception patUpdLineEx)
            {
                ObjectData_Obj.ProcessData_Obj.ProcessResultMsg += string.Format("[PatUpd:EXP:{0}]", patUpdLineEx.Message);
            }
        }
    }
}
