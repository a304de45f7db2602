/*
 * Evaluates a Part Utility run for a job. It loads the job's object data package, finds the Part
 * Utility job logs under the job root, turns the log lines into per-object results and writes the
 * updated package back. EvaluateResult drives the flow: for each log, PUJobLogs_Get reads the log,
 * its failed log and a syslog, PUEvaluateParse_Logs builds one ObjectData_cls per operation line,
 * and PUEvaluateParseForObjectData adds syslog and process monitor findings. The parsed results
 * from all logs are then copied onto the matching job objects, optional BOM and named reference
 * checks add their verdicts, unmatched parsed objects join the package, and process states are
 * computed before the write. PUJobLogs_Get must run before PUEvaluateParse_Logs, because the
 * options it stores in PUCmdLineOpt are copied into each parsed object, and irCur_Obj keeps the
 * last master line's item so that the dataset lines after it are named from it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using Microsoft.VisualBasic;
using VALSALOR.Tools;
using static VALSALOR.Tools.JF_ToolsString;
using static VALSALOR.Tools.JF_ToolsFile;
using VALSALOR.PlmJobManager.JobServer;
using static VALSALOR.PlmJobManager.JobServer.NameMapping;
using JobManager.CmdTools.Contracts;

namespace JobManager.CmdTools.PartUtility_2018_04
{
    /// <summary>
    /// Eval Result Class
    /// </summary>
    public class EvalResult_cls
    {
        /// <summary>
        /// Code and message given to an object when no parsed log entry matches it.
        /// PUEvaluateParseForObjectData tests for this exact message text, and PMonLogResultAnalyse
        /// replaces it, so changing the text changes both of those checks.
        /// </summary>
        public const String JM999004_RCode = "JM-999004";
        public const String JM999004_RMsg = "[PU:ERR:No results in JobLogFile found!]";
        /// <summary>
        /// Start of an item revision line in the Part Utility job log, checked after trimming. A
        /// line starting with the non-master key below begins with "|", so it never also starts
        /// with this key and the two kinds of line stay apart.
        /// </summary>
        private const string PULogKey_UGMaster = "_Part Utility operation:";
        private const string PULogKey_UGNonMaster = "|_Part Utility operation:";

        /// <summary>
        /// Default result group. The constructor adds two sections to it, and EvaluateResult then
        /// copies it into each object's process data before any parsing, so the sections must exist
        /// before that copy.
        /// </summary>
        JobManagerResultSections.ResultSecs_cls ResGroupDefault = new JobManagerResultSections.ResultSecs_cls("GrDef", "0");
        JobManagerResultSections.ResultSec_cls PULogResSec;
        JobManagerResultSections.ResultSec_cls PUSysLogResSec;

        /// <summary>
        /// One file reader shared by every read in PUJobLogs_Get. Its ListOfString holds the lines
        /// of the file read last, so each read's lines must be taken before the next file is read.
        /// </summary>
        private VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls FileProc = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls("");
        /// <summary>
        /// Remembers the last report directory created by the convert report parser, so DirCreate
        /// runs only when the job temp directory differs from the previous call. It starts as null
        /// and is set to "" on first use.
        /// </summary>
        private String ConvertBranelorDP_Static;

        #region enums
        /// <summary>
        /// Chooses which pair of key names ParsePreAndPostRfDataFile writes into an object's
        /// extended data.
        /// </summary>
        public enum PartVolumeDatFiles
        {
            pre,
            post
        }
        #endregion enums

        #region properties
        private PartUtility_cls PartUtility_Obj
        {
            get { return _PartUtility_Obj; }
            set { _PartUtility_Obj = value; }
        }

        private PartUtility_cls _PartUtility_Obj;
        private CLAs_cls CLAs_Obj;
        private JobManager.CmdTools.Contracts.ICLAGlobal CLAGlobal_Obj;
        private JobDataObjectsPackage_cls _JobDataObjectsPackage_Obj = new JobDataObjectsPackage_cls();
        private JobDataObjectsPackage_cls JobDataObjectsPackage_Obj
        {
            get { return _JobDataObjectsPackage_Obj; }
            set { _JobDataObjectsPackage_Obj = value; }
        }

        private String _PUCmdLine = "";
        private String PUCmdLine
        {
            get { return _PUCmdLine; }
            set { _PUCmdLine = value; }
        }

        /// <summary>
        /// Options from the Part Utility command line, with path and user options left out.
        /// ParsePartUtilityCMDLine fills it from the first line of a job log, and the failed-info
        /// parser copies it into each parsed object's ProcessCMDLine.
        /// </summary>
        private String _PUCmdLineOpt = "";
        private String PUCmdLineOpt
        {
            get { return _PUCmdLineOpt; }
            set { _PUCmdLineOpt = value; }
        }

        /// <summary>
        /// Item and revision of the latest master line seen in a job log. Dataset lines that follow
        /// a master line build their CLI name from it. Because it is a field, it keeps its value
        /// from one log to the next.
        /// </summary>
        private Ir_cls _irCur_Obj = new Ir_cls();
        private Ir_cls irCur_Obj
        {
            get { return _irCur_Obj; }
            set { _irCur_Obj = value; }
        }

        /// <summary>
        /// Site ID read from the job data in the constructor. It is stamped as ObjectFromSiteID on
        /// every object parsed from the logs.
        /// </summary>
        private String _ProcessedOnSiteID = "";
        private String ProcessedOnSiteID
        {
            get { return _ProcessedOnSiteID; }
            set { _ProcessedOnSiteID = value; }
        }

        private String _ResultGeneralReasonCode = "";
        private String ResultGeneralReasonCode
        {
            get { return _ResultGeneralReasonCode; }
            set { _ResultGeneralReasonCode = value; }
        }

        private String _ResultIrResultGeneralReasonMsg = "";
        private String ResultIrResultGeneralReasonMsg
        {
            get { return _ResultIrResultGeneralReasonMsg; }
            set { _ResultIrResultGeneralReasonMsg = value; }
        }

        #endregion properties
        #region Core
        /// <summary>ctor</summary>
        public EvalResult_cls(CLAs_cls CLAs_p, JobManager.CmdTools.Contracts.ICLAGlobal CLAGlobal_p)
        {
            // The two sections are added here, before EvaluateResult copies the group into each
            // object's process data.
            PULogResSec = ResGroupDefault.AddNewResultSection("PU");
            PUSysLogResSec = ResGroupDefault.AddNewResultSection("PU.NX.Syslog");

            CLAs_Obj = CLAs_p;
            CLAGlobal_Obj = CLAGlobal_p;

            // Creates the PartUtility_cls helper and has it read the job data package.
            // EvaluateResult changes the objects in that package and later asks the same helper to
            // write it, so the read must happen here first.
            PartUtility_Obj = new PartUtility_cls(CLAs_Obj, CLAGlobal_Obj);
            PartUtility_Obj.JobDataObjectsPackage_Obj_Read();
            JobDataObjectsPackage_Obj = PartUtility_Obj.JobDataObjectsPackage_Obj;
            ProcessedOnSiteID = JobDataObjectsPackage_Obj.JobData_Obj.ProcessOnSiteID;
        }

        /// <summary>EvaluateResult</summary>
        public VALSALOR.Tools.JF_Return_cls EvaluateResult()
        {

            // The return value. It picks up exceptions from the merge and state steps, but at the
            // end it is replaced by the result of the package write.
            VALSALOR.Tools.JF_Return_cls JF_Return_Write_Obj = new VALSALOR.Tools.JF_Return_cls();
            // Collects the parsed objects from all job logs. ResultEvaluationOfCurrentObjectData
            // removes each entry it copies onto a job object, so after that loop only entries
            // without a job counterpart remain, and these are added to the package as new objects.
            List<ObjectData_cls> ObjectDataFromRfLogFileParsed = new List<ObjectData_cls>();

            foreach (ObjectData_cls _ObjectData_Obj in JobDataObjectsPackage_Obj.ObjectDataSet_Obj.Values)
            {
                _ObjectData_Obj.ProcessData_Obj.ResGroupCopyAdd(ref ResGroupDefault, true, false);
            }

            ReadOnlyCollection<string> FilesPUJobLogFounded;
            // Looks for the job log file name in the job root and all its subdirectories. A null
            // result sends every object to the JM-999009 branch below.
            FilesPUJobLogFounded = FileFindAllFilesInSubDir(CLAGlobal_Obj.JobRoot_DP, CLAs_Obj.PULogFile_NE, Microsoft.VisualBasic.FileIO.SearchOption.SearchAllSubDirectories);
            if (FilesPUJobLogFounded != null)
            {
                string RfLogFile_DPNE;
                PUJobLogs_cls RfJobLogs_Obj;
                List<ObjectData_cls> RfRresultList;
                PUEvaluateParse_NxSyslog_cls PUEvaluateParse_NxSyslog_Obj;
                RfLogFile_DPNE = "";
                // Each log found is processed on its own. If a log throws, the exception is logged
                // and the objects parsed from that log are not added, while the other logs still
                // count.
                foreach (var FullNameLog_p_itm in FilesPUJobLogFounded)
                {
                    RfLogFile_DPNE = FullNameLog_p_itm;
                    try
                    {

                        // The log's own directory becomes CLAs_Obj.JobTemp_DP. The failed log,
                        // syslog, convert report and process monitor lookups use it, and after the
                        // loop it holds the directory of the last log.
                        CLAs_Obj.JobTemp_DP = ParsePath_DP(RfLogFile_DPNE);

                        // read status
                        RfJobLogs_Obj = new PUJobLogs_cls();
                        // RfLogFile_DPNE is passed by ref, because PUJobLogs_Get may switch to the
                        // "_2" variant of the log. The catch message below then names the file
                        // that was actually read.
                        RfJobLogs_Obj  = PUJobLogs_Get(CLAs_Obj.JobTemp_DP, ref RfLogFile_DPNE, CLAs_Obj.PUFailedLog_NE);
                        // eval

                        RfRresultList = new List<ObjectData_cls>();
                        RfRresultList = PUEvaluateParse_Logs(RfJobLogs_Obj);

                        // add info from syslog
                        PUEvaluateParse_NxSyslog_Obj = new PUEvaluateParse_NxSyslog_cls(RfJobLogs_Obj);
                        // Every job object is checked against this log's parsed list. An object
                        // that is missing from this log gets JM-999004 here, but the per-object
                        // loop further down overwrites that result if a later log, or the combined
                        // list, holds a match.
                        foreach (var ObjectData_Itm in JobDataObjectsPackage_Obj.ObjectDataSet_Obj.Values)
                        {
                            ObjectData_cls ObjectData_ = ObjectData_Itm;
                            PUEvaluateParseForObjectData(ref ObjectData_, RfRresultList, PUEvaluateParse_NxSyslog_Obj);
                        }

                        // The Custom01LogParsing flag enables the Custom02LogParsing_DRALERIA
                        // step. It adds the pre and post data file fields only to the objects
                        // parsed from this log.
                        if (CLAs_Obj.Custom01LogParsing == true)
                        {
                            Custom02LogParsing_DRALERIA(CLAs_Obj.PrtPreRf_dat_DPNE, CLAs_Obj.PrtPostProcess_dat_DPNE, ref RfRresultList);
                        }

                        // add to job
                        ObjectDataFromRfLogFileParsed.AddRange(RfRresultList);
                    }
                    catch (Exception RfLogFile_DPNE_PrsEX)
                    {
                        JobManager.CmdTools.Controller.Tools.LogFilesWrite_zzTracActionInfo_logV(string.Format("{0}", JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, VALSALOR.Tools.JF_ErrHandler_cls.MyAppl_ExToStr(VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, RfLogFile_DPNE_PrsEX, "Processing: [" + RfLogFile_DPNE + "]"), true)));
                    }
                }
            }
            else
            {

                // No job log was found at all, so every object gets the JM-999009 result and
                // nothing is parsed.
                foreach (ObjectData_cls ObjectData_ in JobDataObjectsPackage_Obj.ObjectDataSet_Obj.Values)
                {
                    ObjectData_.ProcessData_Obj.ProcessResultMsg = "[PU:ERR:No JobLogFile found!]";
                    ObjectData_.ProcessData_Obj.ProcessResultCode = "JM-999009";
                }
            }

            // BomCompair part
            if (CLAs_Obj.TCDataCheck_ON)
            {
                // When TC data checks are on, the BOM compare settings are printed once, before
                // the per-object checks.
                Controller.Tools.PrintLine(Controller.Tools.PrintType_enum.DoPrintMSG, '-');
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintMSG, "BOM comp for P.Type", string.Format("{0}", CLAGlobal.Instance.BOMCompairForProcess_Enum.ToString()));
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintMSG, "BOM ref find methode", string.Format("{0}", CLAGlobal.Instance.BOMCompairBOMRefFindMethode_Enum.ToString()));
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintMSG, "Occurrence notes compair", string.Format("{0}", CLAGlobal.Instance.BOMCompairDoCompairOCN_do.ToString()));
            }
            // For each job object, the CLI name is validated first, then the log result is copied
            // onto it, then the optional BOM and named reference checks append their results. An
            // exception skips the rest of that object's steps, and the loop moves on.
            foreach (ObjectData_cls ObjectData_Itm in JobDataObjectsPackage_Obj.ObjectDataSet_Obj.Values)
            {
                ObjectData_cls ObjectData_ = ObjectData_Itm;
                try
                {
                    // Parse throws on an invalid CLI name. That skips the result evaluation and
                    // checks for this object, and the exception is logged.
                    ObjectCliName_cls.Parse(ObjectData_.ObjectCliName); // check Cli Name Valid

                    ResultEvaluationOfCurrentObjectData(ref ObjectData_, ref ObjectDataFromRfLogFileParsed);
                    if (CLAs_Obj.TCDataCheck_ON)
                    {
                        // The BOM compare runs only for UGMASTER objects. Named reference checks
                        // run for any object type when the UG part or TSO check is on.
                        if (CLAs_Obj.BOMCompair_ON & ObjectData_.ObjectType.Equals(UgDataSetTypeNamesTc_Enum.UGMASTER.ToString()))
                        {
                            BOMCompairExecute(ref ObjectData_);
                        }

                        if (CLAs_Obj.UGPartCheck_ON | CLAs_Obj.TSOCheck_ON)
                        {
                            NamedRefCompairExecute(ref ObjectData_);
                        }
                    }
                }
                catch (Exception Result_Err)
                {
                    JobManager.CmdTools.Controller.Tools.LogFilesWrite_zzTracActionInfo_logV(string.Format("{0}", JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, VALSALOR.Tools.JF_ErrHandler_cls.MyAppl_ExToStr(VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, Result_Err, ""), true)));
                }
            }


            // Parsed objects left unmatched are added under their CLI name. An entry is added only
            // if that key is not already in the set, so the first of several parsed objects with
            // the same name wins.
            if (ObjectDataFromRfLogFileParsed.Count > 0)
            {
                foreach (ObjectData_cls _ObjectDataFromRfLogFileParsed_Obj in ObjectDataFromRfLogFileParsed)
                {
                    try
                    {
                        // The identifier is built from the parsed CLI name alone, which makes it
                        // the dictionary key here.
                        ObjectDataUniqueIdentifier_cls _JobIdentifier_Obj = new ObjectDataUniqueIdentifier_cls();
                        _JobIdentifier_Obj.CLIName = _ObjectDataFromRfLogFileParsed_Obj.ObjectCliNameParse_Obj;

                        if (JobDataObjectsPackage_Obj.ObjectDataSet_Obj.ContainsKey(_JobIdentifier_Obj) == false)
                        {
                            JobDataObjectsPackage_Obj.ObjectDataSet_Obj.Add(_JobIdentifier_Obj, _ObjectDataFromRfLogFileParsed_Obj);
                        }
                    }
                    catch (Exception ex)
                    {
                        JF_Return_Write_Obj.Ex = ex;
                    }
                }
            }

            // Every object in the package, including objects just added from the logs, gets the
            // job's state column, an interpreted state and an end time. If one object throws, the
            // exception type is appended to its message and the exception text to its extended
            // data.
            ProcessStateInterpreted_cls _ProcessStateInterpreted_Obj = new ProcessStateInterpreted_cls();
            foreach (ObjectData_cls _ObjectData_Itm in JobDataObjectsPackage_Obj.ObjectDataSet_Obj.Values)
            {
                ObjectData_cls _ObjectData_Obj = _ObjectData_Itm;
                try
                {
                    _ObjectData_Obj.ObjectDataTableProcStateCol = JobDataObjectsPackage_Obj.JobData_Obj.ProcessProcStateCol;
                    _ObjectData_Obj.ObjectProcStateColStatusCur = _ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref _ObjectData_Obj, JobDataObjectsPackage_Obj.JobData_Obj);
                    _ObjectData_Obj.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
                }
                catch (Exception Ex)
                {
                    _ObjectData_Obj.ProcessData_Obj.ProcessResultMsg = _ObjectData_Obj.ProcessData_Obj.ProcessResultMsg + String.Format("[EX:{0}]", Ex.GetType().ToString());
                    _ObjectData_Obj.ProcessData_Obj.ProcessResultExtendedData = _ObjectData_Obj.ProcessData_Obj.ProcessResultExtendedData + String.Format("[EX:{0}]", Ex.Message);
                    JF_Return_Write_Obj.Ex = Ex;
                }
            }
            // The job's overall end time is set after the per-object end times, just before the
            // package is written.
            JobDataObjectsPackage_Obj.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;

            JF_Return_Write_Obj = PartUtility_Obj.JobDataObjectsPackage_Obj_Write();

            return JF_Return_Write_Obj;
        }

        /// <summary>PUEvaluateParseForObjectData</summary>
        public void PUEvaluateParseForObjectData(ref ObjectData_cls ObjectData_p, List<ObjectData_cls> ObjectDataFromRfLogFileParsed_p, PUEvaluateParse_NxSyslog_cls PUEvaluateParse_NxSyslog_Obj_p)
        {
            // With an empty parsed list the object is marked JM-999004 and then run through the
            // syslog check. If the syslog shows load, display, save and section end all OK, every
            // ":ERR:" in the message becomes ":WRN:", the code is set to "0" and a warning is
            // flagged. For example "[PU:ERR:No results in JobLogFile found!]" becomes "[PU:WRN:No
            // results in JobLogFile found!]".
            if (ObjectDataFromRfLogFileParsed_p.Count < 1)
            {
                ObjectData_p.ProcessData_Obj.ProcessResultCode = EvalResult_cls.JM999004_RCode;
                ObjectData_p.ProcessData_Obj.ProcessResultMsg = EvalResult_cls.JM999004_RMsg;

                PUEvaluateParse_NxSyslog_Obj_p.forObjectData(ref ObjectData_p, CLAs_Obj, false);
                if (ObjectData_p.ProcessData_Obj.ProcessResultMsg.Contains("Rf.NX.Syslog:LoadUp:OK,LoadDisp:OK,Save:OK,SecEnd:OK"))
                {
                    ObjectData_p.ProcessData_Obj.ProcessResultMsg = ObjectData_p.ProcessData_Obj.ProcessResultMsg.Replace(":ERR:", ":WRN:");
                    ObjectData_p.ProcessData_Obj.ProcessResultCode = "0";
                    ObjectData_p.ProcessData_Obj.ProcessResultHasWarning = true;
                }
            }
            else
            {
                // Looks for the parsed entry with the same item name, revision and type. A
                // UGMASTER entry matches on those three; any other type must also have the same
                // ObjectId. The first match wins.
                Boolean _SearchOk = false;
                foreach (ObjectData_cls _ObjectDataParsed_Itm in ObjectDataFromRfLogFileParsed_p)
                {
                    ObjectData_cls _ObjectDataParsed_Obj = _ObjectDataParsed_Itm;
                    if (ObjectData_p.ObjectIr.ItemName.Equals(_ObjectDataParsed_Obj.ObjectIr.ItemName)
                    &&
                    ObjectData_p.ObjectIr.Rev.Equals(_ObjectDataParsed_Obj.ObjectIr.Rev)
                    &&
                    ObjectData_p.ObjectType.Equals(_ObjectDataParsed_Obj.ObjectType))
                    {
                        // On a match, the job object's site, CLI name, assembly counts, UG master
                        // type and name are copied onto the parsed entry. The syslog check then
                        // runs on that parsed entry, not on ObjectData_p, because the parsed entry
                        // is what later supplies the result.
                        if (ObjectData_p.ObjectType.Equals("UGMASTER"))
                        {
                            _ObjectDataParsed_Obj.ObjectFromSiteID = ObjectData_p.ObjectFromSiteID;
                            _ObjectDataParsed_Obj.ObjectCliName = ObjectData_p.ObjectCliName;
                            _ObjectDataParsed_Obj.ObjectUgMaster_APLevels = ObjectData_p.ObjectUgMaster_APLevels;
                            _ObjectDataParsed_Obj.ObjectUgMaster_Lev1CompN = ObjectData_p.ObjectUgMaster_Lev1CompN;
                            _ObjectDataParsed_Obj.ObjectUgMaster_Lev1CompUniqueN = ObjectData_p.ObjectUgMaster_Lev1CompUniqueN;
                            _ObjectDataParsed_Obj.ObjectUgMaster_Type = ObjectData_p.ObjectUgMaster_Type;
                            _ObjectDataParsed_Obj.ObjectName = ObjectData_p.ObjectName;
                            PUEvaluateParse_NxSyslog_Obj_p.forObjectData(ref _ObjectDataParsed_Obj, CLAs_Obj, false);
                            _SearchOk = true;
                            break;
                        }
                        else if (ObjectData_p.ObjectId.Equals(_ObjectDataParsed_Obj.ObjectId))
                        {
                            _ObjectDataParsed_Obj.ObjectFromSiteID = ObjectData_p.ObjectFromSiteID;
                            _ObjectDataParsed_Obj.ObjectCliName = ObjectData_p.ObjectCliName;
                            _ObjectDataParsed_Obj.ObjectUgMaster_APLevels = ObjectData_p.ObjectUgMaster_APLevels;
                            _ObjectDataParsed_Obj.ObjectUgMaster_Lev1CompN = ObjectData_p.ObjectUgMaster_Lev1CompN;
                            _ObjectDataParsed_Obj.ObjectUgMaster_Lev1CompUniqueN = ObjectData_p.ObjectUgMaster_Lev1CompUniqueN;
                            _ObjectDataParsed_Obj.ObjectUgMaster_Type = ObjectData_p.ObjectUgMaster_Type;
                            _ObjectDataParsed_Obj.ObjectName = ObjectData_p.ObjectName;
                            PUEvaluateParse_NxSyslog_Obj_p.forObjectData(ref _ObjectDataParsed_Obj, CLAs_Obj, false);
                            _SearchOk = true;
                            break;
                        }
                    }
                }

                // No parsed entry matched, so the job object itself gets JM-999004 and the syslog
                // check.
                if (_SearchOk == false)
                {
                    ObjectData_p.ProcessData_Obj.ProcessResultCode = EvalResult_cls.JM999004_RCode;
                    ObjectData_p.ProcessData_Obj.ProcessResultMsg = EvalResult_cls.JM999004_RMsg;

                    PUEvaluateParse_NxSyslog_Obj_p.forObjectData(ref ObjectData_p, CLAs_Obj, false);
                }
            }
            // The process monitor log is read only when both the JM-999004 message and the syslog
            // no-section message are in the result. That is the case where neither the job log nor
            // the syslog gave an answer.
            if (ObjectData_p.ProcessData_Obj.ProcessResultMsg.Contains(JM999004_RMsg) & ObjectData_p.ProcessData_Obj.ProcessResultMsg.Contains(PUEvaluateParse_NxSyslog_cls.PUNXSyslogNoSectionMsg))
            {
                PMonLogResultAnalyse(ref ObjectData_p, CLAs_Obj.PMonLog_DPNE);
            }
        }

        private void PMonLogResultAnalyse(ref ObjectData_cls objectData_obj_p, String pMonLogFile_DPNE_p)
        {

            // Without a given path, the monitor log is looked for in the job temp directory, then
            // in the directory named by the "temp" environment variable, then in the one named by
            // "JobTemp_DP". The last candidate is kept even if it does not exist, and the skip
            // message below then shows it.
            if (String.IsNullOrEmpty(pMonLogFile_DPNE_p))
            {
                pMonLogFile_DPNE_p = Path.Combine(CLAs_Obj.JobTemp_DP, "zzJFProcessMonitor_log.xml");
                if (System.IO.File.Exists(pMonLogFile_DPNE_p) == false)
                {
                    pMonLogFile_DPNE_p = Path.Combine(Environment.GetEnvironmentVariable("temp") ?? String.Empty, "zzJFProcessMonitor_log.xml");
                    if (System.IO.File.Exists(pMonLogFile_DPNE_p) == false)
                    {
                        pMonLogFile_DPNE_p = Path.Combine(Environment.GetEnvironmentVariable("JobTemp_DP") ?? String.Empty, "zzJFProcessMonitor_log.xml");
                    }

                }
            }
            if (File.Exists(pMonLogFile_DPNE_p))
            {
                VALSALOR.Tools.ProcessMonitoring.Results.ProcessMonitoringResults _pMonResults = null;
                // FromFile returning null means the results could not be loaded. An error is
                // printed and the object's result stays as it is.
                _pMonResults = VALSALOR.Tools.ProcessMonitoring.Results.ProcessMonitoringResults.FromFile(pMonLogFile_DPNE_p);
                if (_pMonResults == null)
                {
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, "Could not load Process Monitor Results from file [" + pMonLogFile_DPNE_p + "]");
                }
                else
                {
                    // A message that starts with "P.", in any case, is cleared before the end type
                    // is evaluated.
                    if (objectData_obj_p.ProcessData_Obj.ProcessResultMsg.ToUpper().StartsWith("P."))
                    {
                        objectData_obj_p.ProcessData_Obj.ProcessResultMsg = "";
                    }
                    // Only a terminated process changes the result; a normal end and any other end
                    // type leave it as it is.
                    switch (_pMonResults.EndType)
                    {
                        case VALSALOR.Tools.ProcessMonitoring.Results.ProcessEndType.Normal:
                            break;
                        case VALSALOR.Tools.ProcessMonitoring.Results.ProcessEndType.Terminated:
                            // The JM-999004 text is replaced by the monitor verdict and the code
                            // becomes JM-999070. For example, a termination reason R gives
                            // "[PU:ERR:PM Terminated:R]". If the message no longer holds the
                            // JM-999004 text, only the code changes.
                            String PmrMsg = string.Format("[PU:ERR:PM {0}:{1}]", _pMonResults.EndType.ToString(), _pMonResults.TerminateReason);
                            objectData_obj_p.ProcessData_Obj.ProcessResultMsg = objectData_obj_p.ProcessData_Obj.ProcessResultMsg.Replace(EvalResult_cls.JM999004_RMsg, PmrMsg);
                            objectData_obj_p.ProcessData_Obj.ProcessResultCode = "JM-999070";
                            break;
                        default:
                            break;
                    }

                }
            }
            else
            {
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "Process Monitor Analyse skipped, PMonLog_DPNE [" + pMonLogFile_DPNE_p + "] does not exist");
            }
        }

        /// <summary>PUEvaluateParse_Logs</summary>
        public List<ObjectData_cls> PUEvaluateParse_Logs(PUJobLogs_cls PUJobLogs_Obj_p)
        {
            // Builds one ObjectData_cls per operation line in the job log, in log order. Each
            // entry gets its identity from the line and its result from the failed-info parser.
            List<ObjectData_cls> RefilePaketList = new List<ObjectData_cls>();
            // An empty log sets the general reason code and message fields and returns an empty
            // list. PUEvaluateParseForObjectData then marks every object JM-999004.
            if (PUJobLogs_Obj_p.PUJobLogTxt.Count < 1)
            {
                ResultGeneralReasonCode = "JM-999003";
                ResultIrResultGeneralReasonMsg = "[PU:ERR: no lines in PUJobLogFile]";
            }
            else
            {
                foreach (string RfLog_Row_El in PUJobLogs_Obj_p.PUJobLogTxt)
                {
                    string _RfLogClean = RfLog_Row_El.Trim();
                    _RfLogClean.Trim();
                    // Trailing periods are removed, so the Done and Failed tests below also match
                    // lines that end in "Done." or "Failed.".
                    string HelpStr1 = _RfLogClean.TrimEnd(new char[] { '.' });    // trim the last .
                    string PULog_objectType_Cli = "";
                    string PULog_Pstate = "";
                    // Only lines that start with one of the two operation keys are used; all other
                    // lines are skipped.
                    if (_RfLogClean.StartsWith(PULogKey_UGMaster) | _RfLogClean.StartsWith(PULogKey_UGNonMaster))
                    {
                        ObjectData_cls _RefilePaket = new ObjectData_cls();

                        // A line ending in Done or Failed takes that word as its state. Any other
                        // line takes as its state the word read from the reversed line up to the
                        // first ".", reversed back. In that case the type is read between " Type:
                        // " and "." on the full line.
                        if (HelpStr1.EndsWith("Done"))
                        {
                            PULog_Pstate = "Done";
                        }
                        else if (HelpStr1.EndsWith("Failed"))
                        {
                            PULog_Pstate = "Failed";
                        }
                        else
                        {
                            PULog_Pstate = Strings.StrReverse(StringFindNextWordBetweenWord(Strings.StrReverse(HelpStr1), "", ".", 1, 0, ""));
                            PULog_objectType_Cli = StringFindNextWordBetweenWord(_RfLogClean, " Type: ", ".", 1, 0, "");
                        }
                        // If no type was found yet, the state text is cut from the end of the line
                        // and a "." is added, so that the type between " Type: " and "." can still
                        // be read. For example, a line ending in "Type: X. Done" is searched as
                        // "…Type: X. ." and gives X.
                        if (PULog_objectType_Cli == "")
                        {
                            PULog_objectType_Cli = StringFindNextWordBetweenWord(HelpStr1.Substring(0, HelpStr1.Length - PULog_Pstate.Length) + ".", " Type: ", ".", 1, 0, "");
                        }
                        // The log names types the CLI way, and the job objects use the Tc names,
                        // so the type is mapped before the matching in the other methods.
                        string PULog_objectType_Tc = DataSetTypes_MapTcCliName(PULog_objectType_Cli, UGDataSetTypes_MapTcCli_Enum.Cli_To_Tc);


                        // A master line sets irCur_Obj from the text between the key and ",
                        // Type:". That item becomes the ObjectId, and the CLI name is rebuilt from
                        // ItemNameRev.
                        if (_RfLogClean.StartsWith(PULogKey_UGMaster))
                        {
                            irCur_Obj.Item_and_Rev_Parse_from_ItemNameRev(StringFindNextWordBetweenWord(_RfLogClean, "_Part Utility operation: ", ", Type:", 1, 0, ""));
                            _RefilePaket.ObjectFromSiteID = ProcessedOnSiteID;
                            _RefilePaket.ObjectId = irCur_Obj.ItemName;
                            _RefilePaket.ObjectClass = ObjectClass_enum.IR.ToString();
                            _RefilePaket.ObjectCliName = ObjectCliName_cls.ObjectCliName_RebuildRefile_gen(irCur_Obj.ItemNameRev, "", "");
                            _RefilePaket.ObjectType = PULog_objectType_Tc;
                        }
                        else
                        {
                            _RefilePaket.ObjectFromSiteID = ProcessedOnSiteID;
                            // On a dataset line, the text between the key and ", Type:" is the
                            // dataset ID. Its CLI name is formed from irCur_Obj, so it belongs to
                            // the master line read before it.
                            _RefilePaket.ObjectId = StringFindNextWordBetweenWord(_RfLogClean, "|_Part Utility operation: ", ", Type:", 1, 0, "");
                            _RefilePaket.ObjectClass = ObjectClass_enum.DS.ToString();
                            _RefilePaket.ObjectCliName = ObjectCliName_cls.ObjectCliName_gen(irCur_Obj.ItemName, irCur_Obj.Rev, _RefilePaket.ObjectId, PULog_objectType_Tc);
                            _RefilePaket.ObjectType = PULog_objectType_Tc;
                        }
                        // The state parsed from the line decides whether the result comes from the
                        // convert report (Done) or from the failed log (any other state).
                        JobResult_RefileTcResult_GenericV1_RefileJobLogFailedInfo_Parse(ref _RefilePaket, PUJobLogs_Obj_p, PULog_Pstate);
                        RefilePaketList.Add(_RefilePaket);
                    }
                }
            }
            return RefilePaketList;
        }

        /// <summary>JobResult_RefileTcResult_GenericV1_RefileJobLogFailedInfo_Parse</summary>
        private void JobResult_RefileTcResult_GenericV1_RefileJobLogFailedInfo_Parse(ref ObjectData_cls ObjectData_Obj_p, PUJobLogs_cls RfJobLogs_Obj_p, String RfPStateParsed_p)
        {
            ObjectData_cls _RefilePaket = ObjectData_Obj_p;

            // Every parsed object gets the filtered command line options, and its result link
            // starts empty. The convert report parser may set the link later.
            _RefilePaket.ProcessData_Obj.ProcessCMDLine = PUCmdLineOpt;
            _RefilePaket.ProcessData_Obj.ProcessResultLink = "";

            // Compares the state ignoring case. Only "DONE" counts as success.
            if (RfPStateParsed_p.ToUpper().CompareTo("DONE") == 0)
            {


                _RefilePaket.ProcessData_Obj.ProcessResultCode = "0";
                _RefilePaket.ProcessData_Obj.ProcessResultMsg = _RefilePaket.ProcessData_Obj.ProcessResultMsg + "[PU:OK]";
                _RefilePaket.ProcessData_Obj.ProcessResultHasWarning = false;
                // The save version comes from the header of the syslog that PUJobLogs_Get
                // analysed.
                _RefilePaket.ProcessData_Obj.ProcessObjectSaveVersion = RfJobLogs_Obj_p.NxSyslogFile_Obj.NxSyslogData_Obj.NxSyslogHeaderData_Obj.NXVersion;

                string ConvBRANELORReportFilePath = "";
                // Uses the first file ending in "convert_branelor_report.txt" found under the
                // log's temp directory, read with code page 1252. If no file is found, the list
                // stays empty and the report parser does nothing.
                ConvBRANELORReportFilePath = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(RfJobLogs_Obj_p.JobTemp_DP, "*convert_branelor_report.txt");
                List<string> _RefileFile_convert_branelor_report = new List<string>();
                if (ConvBRANELORReportFilePath.CompareTo("") != 0)
                {
                    _RefileFile_convert_branelor_report.AddRange(VALSALOR.Tools.JF_Tools.FileToStringArray(ConvBRANELORReportFilePath, Encoding.GetEncoding(1252)));
                }


                JobResult_RefileFile_Convert_branelor_report_Parse(_RefileFile_convert_branelor_report, ref ObjectData_Obj_p, RfJobLogs_Obj_p.JobTemp_DP);
            }
            else
            {
                // The failed log is scanned for a line equal to the object's CLI name, ignoring
                // case. The line after it holds the error. A name on the last line is not matched,
                // since no error line follows it.
                if (RfJobLogs_Obj_p.PUJobLogfailedTxt != null)
                {
                    for (int i = 0; i < (RfJobLogs_Obj_p.PUJobLogfailedTxt.Count - 1); i++)
                    {
                        if (RfJobLogs_Obj_p.PUJobLogfailedTxt[i].ToUpper().CompareTo(ObjectData_Obj_p.ObjectCliName.ToUpper()) == 0)
                        {
                            // The error code is looked for after "ERR.Code: ", then after
                            // "error-code: ", each up to the next space. If both are empty, the
                            // text before ":" is filtered to its leading number, with JM-999007 as
                            // the default.
                            _RefilePaket.ProcessData_Obj.ProcessResultCode = StringFindNextWordBetweenWord(RfJobLogs_Obj_p.PUJobLogfailedTxt[i + 1], "ERR.Code: ", " ", 1, 0, "").Trim();
                            if (_RefilePaket.ProcessData_Obj.ProcessResultCode.CompareTo("") == 0)
                            {
                                _RefilePaket.ProcessData_Obj.ProcessResultCode = StringFindNextWordBetweenWord(RfJobLogs_Obj_p.PUJobLogfailedTxt[i + 1], "error-code: ", " ", 1, 0, "").Trim();
                            }
                            if (_RefilePaket.ProcessData_Obj.ProcessResultCode.CompareTo("") == 0)
                            {
                                String DefaultResultCode = "JM-999007";
                                _RefilePaket.ProcessData_Obj.ProcessResultCode = VALSALOR.Tools.JF_Tools.CTypeTryDefault<string>(StringFilterNumBeginnL(StringTrimOnWordL(RfJobLogs_Obj_p.PUJobLogfailedTxt[i + 1], ":", "").Trim(), ""), ref DefaultResultCode).Trim();
                            }

                            // The text after the code on the error line is appended. Then each
                            // following line up to the first blank line is added after a space.
                            _RefilePaket.ProcessData_Obj.ProcessResultMsg = _RefilePaket.ProcessData_Obj.ProcessResultMsg + StringFindNextWordBetweenWord(RfJobLogs_Obj_p.PUJobLogfailedTxt[i + 1], _RefilePaket.ProcessData_Obj.ProcessResultCode, "", 1, 0, "");
                            for (int ii = i + 2; ii <= (RfJobLogs_Obj_p.PUJobLogfailedTxt.Count - 1); ii++)
                            {
                                if (RfJobLogs_Obj_p.PUJobLogfailedTxt[ii].Trim().CompareTo("") == 0)
                                {
                                    break;
                                }
                                _RefilePaket.ProcessData_Obj.ProcessResultMsg = _RefilePaket.ProcessData_Obj.ProcessResultMsg + " " + RfJobLogs_Obj_p.PUJobLogfailedTxt[ii];
                            }
                            // A leading " - " is removed and the whole message is wrapped as
                            // "[PU:…]". Any text already in ProcessResultMsg before this block is
                            // part of what gets wrapped.
                            _RefilePaket.ProcessData_Obj.ProcessResultMsg = "[PU:" + StringTrimLIfWordIstOnFirstPos(_RefilePaket.ProcessData_Obj.ProcessResultMsg, " - ").Trim() + "]";
                            break;
                        }
                    }
                }


                // A non-Done state with no error code found gets a fallback. An empty state gives
                // JM-999001 with "[PU:: in Rf.log no results found]". Any other state, for example
                // Failed, gives JM-999008 with "[PU:Failed: But NO error MSG found in
                // RfFailed.log.]".
                if (_RefilePaket.ProcessData_Obj.ProcessResultCode.Trim().CompareTo("") == 0)
                {
                    if (RfPStateParsed_p.CompareTo("") == 0)
                    {
                        _RefilePaket.ProcessData_Obj.ProcessResultCode = "JM-999001";
                        _RefilePaket.ProcessData_Obj.ProcessResultMsg = _RefilePaket.ProcessData_Obj.ProcessResultMsg + string.Format("[PU:{0}: in Rf.log no results found]", RfPStateParsed_p);
                    }
                    else
                    {
                        _RefilePaket.ProcessData_Obj.ProcessResultCode = "JM-999008";
                        _RefilePaket.ProcessData_Obj.ProcessResultMsg = _RefilePaket.ProcessData_Obj.ProcessResultMsg + string.Format("[PU:{0}: But NO error MSG found in RfFailed.log.]", RfPStateParsed_p);
                    }
                }
            }
            _RefilePaket = null;
        }

        public PUJobLogs_cls PUJobLogs_Get(String PUJobTemp_DP_p, ref String PUJobLog_DPNE_pr, String PUFailedLog_NE_p)
        {
            // Collects the job log lines, the failed log lines and a syslog analysis for one log
            // directory. The returned object is the input to PUEvaluateParse_Logs and the syslog
            // checks.
            PUJobLogs_cls PUJobLogs_Obj = new PUJobLogs_cls();
            PUJobLogs_Obj.JobTemp_DP = PUJobTemp_DP_p;

            string ErrFileNameAndPath;
            // The failed log is the first file with the given name found under the temp directory.
            // The File.Exists check below decides whether it is read.
            ErrFileNameAndPath = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(PUJobTemp_DP_p, PUFailedLog_NE_p);


            try
            {
                // A log with fewer than two lines is swapped for a path that
                // ParsePath_NExtendAtEnd builds with "_2", if that file exists. The ref parameter
                // gives the swapped path back to the caller.
                FileProc.FileDef.File_DPNE = PUJobLog_DPNE_pr;
                FileProc.FileReadAllText();
                if (FileProc.ListOfString.Count < 2)
                {
                    String Helpstr = ParsePath_NExtendAtEnd(PUJobLog_DPNE_pr, "_2");
                    if (System.IO.File.Exists(Helpstr))
                    {
                        PUJobLog_DPNE_pr = Helpstr;
                        FileProc.FileDef.File_DPNE = PUJobLog_DPNE_pr;
                        FileProc.FileReadAllText();
                    }
                }

                // The first log line is taken as the Part Utility command line. For an empty log,
                // the index throws and the empty catch swallows it, so PUJobLogTxt stays empty and
                // the parser takes its empty branch.
                PUJobLogs_Obj.PUJobLogTxt.AddRange(FileProc.ListOfString);
                ParsePartUtilityCMDLine(PUJobLogs_Obj.PUJobLogTxt[0]);
            }
            catch (Exception)
            {
            }


            // Read errors on the failed log are swallowed. The failed text is then whatever
            // PUJobLogs_cls holds, and the parser checks it for null.
            if (System.IO.File.Exists(ErrFileNameAndPath))
            {
                try
                {
                    FileProc.FileDef.File_DPNE = ErrFileNameAndPath;
                    FileProc.FileReadAllText();
                    PUJobLogs_Obj.PUJobLogfailedTxt.AddRange(FileProc.ListOfString);
                }
                catch (Exception)
                {
                }
            }



            // Looks for a "*.syslog" file in the temp directory. The analysis runs only when a
            // syslog path was found; otherwise the object exists but holds no analysis data.
            PUJobLogs_Obj.NxSyslogFile_Obj = new NxSyslogAnalyse_cls(PUJobTemp_DP_p, "*.syslog");
            if (PUJobLogs_Obj.NxSyslogFile_Obj.NxSyslog_DPNE != "")
            {
                PUJobLogs_Obj.NxSyslogFile_Obj.NXSysLogAnlyseRun("");
            }

            return PUJobLogs_Obj;
        }

        private void ResultEvaluationOfCurrentObjectData(ref ObjectData_cls ObjectData_obj_p, ref List<ObjectData_cls> ObjectDataResultList_p)
        {
            // Copies the result of the matching parsed entry onto the job object and removes that
            // entry from the list. The matching rules are the same as in
            // PUEvaluateParseForObjectData.
            if (ObjectDataResultList_p != null)
            {
                // The loop does not stop at a match. If several entries match, the last one's
                // values win and only that one is removed. For example, with matches at indexes 1
                // and 3, index 3 is copied and removed, and index 1 stays in the list to be added
                // later as a new object.
                int _FoundedItemIndex = -1;
                int _LoopIndex = 0;
                foreach (ObjectData_cls _ObjectDataResult_Obj in ObjectDataResultList_p)
                {
                    if (ObjectData_obj_p.ObjectIr.ItemName.Equals(_ObjectDataResult_Obj.ObjectIr.ItemName)
                    &&
                    ObjectData_obj_p.ObjectIr.Rev.Equals(_ObjectDataResult_Obj.ObjectIr.Rev)
                    &&
                    ObjectData_obj_p.ObjectType.Equals(_ObjectDataResult_Obj.ObjectType))
                    {
                        if (ObjectData_obj_p.ObjectType.Equals("UGMASTER"))
                        {//There may only be one UGMASTER
                            ObjectData_obj_p.ProcessData_Obj.ProcessResultCode = _ObjectDataResult_Obj.ProcessData_Obj.ProcessResultCode;
                            ObjectData_obj_p.ProcessData_Obj.ProcessResultMsg = _ObjectDataResult_Obj.ProcessData_Obj.ProcessResultMsg;
                            ObjectData_obj_p.ProcessData_Obj.ProcessResultLink = _ObjectDataResult_Obj.ProcessData_Obj.ProcessResultLink;
                            // The warning flag can only be raised here, never cleared. A warning
                            // set earlier, for example by the syslog check, survives a parsed
                            // result without one.
                            if (ObjectData_obj_p.ProcessData_Obj.ProcessResultHasWarning == false)
                            {
                                ObjectData_obj_p.ProcessData_Obj.ProcessResultHasWarning = _ObjectDataResult_Obj.ProcessData_Obj.ProcessResultHasWarning;
                            }
                            ObjectData_obj_p.ProcessData_Obj.ProcessResultExtendedData = _ObjectDataResult_Obj.ProcessData_Obj.ProcessResultExtendedData;
                            ObjectData_obj_p.ProcessData_Obj.ProcessCMDLine = _ObjectDataResult_Obj.ProcessData_Obj.ProcessCMDLine;
                            _FoundedItemIndex = _LoopIndex;
                        }
                        else
                        {
                            if (ObjectData_obj_p.ObjectId.Equals(_ObjectDataResult_Obj.ObjectId))
                            {
                                ObjectData_obj_p.ProcessData_Obj.ProcessResultCode = _ObjectDataResult_Obj.ProcessData_Obj.ProcessResultCode;
                                ObjectData_obj_p.ProcessData_Obj.ProcessResultMsg = _ObjectDataResult_Obj.ProcessData_Obj.ProcessResultMsg;
                                ObjectData_obj_p.ProcessData_Obj.ProcessResultLink = _ObjectDataResult_Obj.ProcessData_Obj.ProcessResultLink;
                                if (ObjectData_obj_p.ProcessData_Obj.ProcessResultHasWarning == false)
                                {
                                    ObjectData_obj_p.ProcessData_Obj.ProcessResultHasWarning = _ObjectDataResult_Obj.ProcessData_Obj.ProcessResultHasWarning;
                                }
                                ObjectData_obj_p.ProcessData_Obj.ProcessResultExtendedData = _ObjectDataResult_Obj.ProcessData_Obj.ProcessResultExtendedData;
                                ObjectData_obj_p.ProcessData_Obj.ProcessCMDLine = _ObjectDataResult_Obj.ProcessData_Obj.ProcessCMDLine;
                                _FoundedItemIndex = _LoopIndex;
                            }
                        }

                    }
                    _LoopIndex = _LoopIndex + 1;
                }
                if (_FoundedItemIndex > -1)
                {
                    ObjectDataResultList_p.RemoveAt(_FoundedItemIndex);
                }
            }
        }
        #endregion Core
        #region Subroutines
        /// <summary>JobResult_RefileFile_Convert_branelor_report_Parse</summary>
        private void JobResult_RefileFile_Convert_branelor_report_Parse(List<String> RefilePaket_convert_branelor_report_Arry_p, ref ObjectData_cls ObjectData_Obj_p, String JobTemp_DP_p)
        {
            // An empty report list, for example when no convert report file was found, leaves the
            // object unchanged.
            if (RefilePaket_convert_branelor_report_Arry_p.Count != 0)
            {
                String strConvertResFile = "BRANELORConvertReport";
                // Copies of each object's report section go into a "BRANELORConvertReport" folder
                // under the job temp directory. The result link built below points into this
                // folder.
                String BranelorConvertReport_DP = Path.Combine(JobTemp_DP_p, strConvertResFile);


                if (ConvertBranelorDP_Static == null)
                {
                    ConvertBranelorDP_Static = "";
                }

                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "BranelorConvertReport_DP", BranelorConvertReport_DP);
                if (ConvertBranelorDP_Static.CompareTo(BranelorConvertReport_DP) != 0)
                {
                    VALSALOR.Tools.JF_ToolsFile.DirCreate(BranelorConvertReport_DP);
                    ConvertBranelorDP_Static = BranelorConvertReport_DP;
                }

                Boolean has_convert_branelor_data = false;
                Int32 _Status_Founded = 0;
                List<String> _RefilePaket_convert_branelor_report_AL = new List<String>();
                // Index of the last report line. Both loops below run up to and including it.
                Int32 _RefilePaket_convert_branelor_report_ALCount = RefilePaket_convert_branelor_report_Arry_p.Count - 1;

                String ObjString;
                Int32 ConstraintWarningsCountStartLine = 0;

                //For string check
                List<String> ConstraintConversionMsg2CheckAL = new List<String>();
                // Phrases whose presence marks a line as a warning. Their order sets the two-digit
                // number in the message tag.
                ConstraintConversionMsg2CheckAL.Add("Validation failed after constraint conversion");
                ConstraintConversionMsg2CheckAL.Add("All converted constraints in this part were suppressed as they could not solve");
                ConstraintConversionMsg2CheckAL.Add("Validation was skipped during conversion because referenced data was not loaded");
                ConstraintConversionMsg2CheckAL.Add("Warning: ");

                // ObjString is used only for non-Tc objects, as the ending that marks their
                // section: the ObjectId followed by ".prt:".
                if (ObjectData_Obj_p.ObjectIsTcObject)
                {
                    ObjString = ObjectData_Obj_p.ObjectIr.ItemNameRev;
                    if (ObjectData_Obj_p.ObjectType.CompareTo(UgDataSetTypeNamesCLI_Enum.master.ToString()) != 0)
                    {
                        ObjString = ObjString + " (" + ObjectData_Obj_p.ObjectType.ToString() + ": " + ObjectData_Obj_p.ObjectId + ")";
                    }
                }
                else
                {
                    ObjString = ObjectData_Obj_p.ObjectId;
                    ObjString = ObjString + ".prt" + ":";
                }


                try
                {
                    // Each line is first tested for the start of this object's section. From then
                    // on, lines are checked for warnings and copied into the section list until
                    // the second separator.
                    for (int RowPos = 0; RowPos <= _RefilePaket_convert_branelor_report_ALCount; RowPos++)
                    {
                        // On the first row, PrevLine is that row itself, so a separator on row 0
                        // never counts as preceded by a blank line.
                        String PrevLine = RefilePaket_convert_branelor_report_Arry_p[Math.Max(RowPos - 1, 0)];
                        PrevLine = PrevLine.ToUpper();
                        String ConvBranelorTxtLine = RefilePaket_convert_branelor_report_Arry_p[RowPos];
                        String ConvBranelorTxtLine_UC = ConvBranelorTxtLine.ToUpper();
                        JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, string.Format("Line:[{0:  #}/{1}]:Line:{2}", (RowPos + 1), RefilePaket_convert_branelor_report_Arry_p.Count, ConvBranelorTxtLine));
                        if (ObjectData_Obj_p.ObjectIsTcObject)
                        {

                            // A Tc object's section starts at a line that begins with "CONVERTING
                            // MATING CONDITIONS IN PART" and holds " PN=" with the item name and "
                            // PRN=" with the revision, compared in upper case.
                            if (ConvBranelorTxtLine_UC.StartsWith("CONVERTING MATING CONDITIONS IN PART") &
                            ConvBranelorTxtLine_UC.Contains(" PN=" + ObjectData_Obj_p.ObjectIr.ItemName.ToUpper()) &
                            ConvBranelorTxtLine_UC.Contains(" PRN=" + ObjectData_Obj_p.ObjectIr.Rev.ToUpper()))
                            {
                                if (ObjectData_Obj_p.ObjectType.CompareTo(UgDataSetTypeNamesTc_Enum.UGMASTER.ToString()) == 0)
                                {
                                    // has_convert_branelor_data is never reset. Once the object's
                                    // section starts, every later line is treated as belonging to
                                    // it until the break at the second separator.
                                    has_convert_branelor_data = true; // There may only be one UGMASTER
                                }
                                else
                                {
                                    // A dataset also needs " AN=" with its ObjectId on that line,
                                    // so a dataset line under the same item revision does not open
                                    // another object's section.
                                    if (ConvBranelorTxtLine_UC.Contains(" AN=" + ObjectData_Obj_p.ObjectId.ToUpper()))
                                    {
                                        has_convert_branelor_data = true; // BO must contains an part with the BO  name
                                    }
                                }
                                if (has_convert_branelor_data)
                                {
                                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, string.Format("ObjectIsTcObject: ObjectConvert_branelor_data_found:[{0}] In TextLine:[{1}]", has_convert_branelor_data, RowPos + 1));
                                }
                            }
                        }
                        else if (ConvBranelorTxtLine.ToUpper().EndsWith(ObjString.ToUpper()))
                        {
                            has_convert_branelor_data = true;
                            JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, string.Format("ObjectIsNativeObject:Convert_branelor_data_found:[{0}]", has_convert_branelor_data));
                        }


                        if (has_convert_branelor_data)
                        {
                            Int32 ErrorLog_ConstraintConversionMsg2CheckCount = 0;
                            // Only the first matching phrase counts per line. Its 1-based position
                            // becomes the two-digit tag number, for example "Warning: " gives
                            // "[Rf.BRANELOR:WRN:04:…]". The message gets only the first such tag and
                            // stops growing past 1000 characters.
                            foreach (var ErrMsg2CheckItem in ConstraintConversionMsg2CheckAL)
                            {
                                ErrorLog_ConstraintConversionMsg2CheckCount++;
                                if (ConvBranelorTxtLine.Contains(ErrMsg2CheckItem))
                                {
                                    ObjectData_Obj_p.ProcessData_Obj.ProcessResultHasWarning = true;
                                    if (ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg.Contains("Rf.BRANELOR:WRN") == false && ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg.Length <= 1000)
                                    {
                                        ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg = ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg + "[Rf.BRANELOR:WRN:" + ErrorLog_ConstraintConversionMsg2CheckCount.ToString("00") + ":" + ConvBranelorTxtLine.Replace("Warning:", "").Trim() + "]";
                                    }
                                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, String.Format(ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg));
                                    break;
                                }
                            }
                            // A line starting with four spaces and "Warning:" pulls in the block
                            // it belongs to. The method walks back to the nearest "Assembly
                            // Constraint:" line, then adds that line and each following line,
                            // prefixed " |-> ", up to the next constraint header or a blank line.
                            if (ConvBranelorTxtLine.StartsWith("    Warning:"))
                            {

                                // ConstraintWarningsCountStartLine holds where the last copied
                                // block ended. A warning at or before that row is skipped, so the
                                // same block is not added twice.
                                Int32 ErrorLog_BackPos = RowPos;
                                if (ErrorLog_BackPos > ConstraintWarningsCountStartLine)
                                {
                                    ErrorLog_BackPos = RowPos;
                                    // The post-decrement lets the walk test row 0 and then stop. A
                                    // constraint header found on row 0 is not used, because of the
                                    // check just below.
                                    do
                                    {
                                        String ErrPrevLine = RefilePaket_convert_branelor_report_Arry_p[ErrorLog_BackPos];
                                        if (ErrPrevLine.StartsWith("Assembly Constraint:"))
                                        {
                                            if (ErrorLog_BackPos <= 0)
                                            {
                                                break;
                                            }

                                            if (ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg.Length <= 1000)
                                            {
                                                ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg = StringAddWithSepIfElementNotEmpty(ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg, ErrPrevLine);
                                            }
                                            // The 1000-character limit is checked before each
                                            // append, so the message can end up a little longer
                                            // than 1000.
                                            Int32 ErrorLog_LookFwdPos = ErrorLog_BackPos + 1;
                                            Int32 ErrorLog_LookFwdPosCount = RefilePaket_convert_branelor_report_Arry_p.Count - 1;
                                            for (Int32 i = ErrorLog_LookFwdPos; i <= ErrorLog_LookFwdPosCount; i++)
                                            {
                                                ErrPrevLine = RefilePaket_convert_branelor_report_Arry_p[i];
                                                if (ErrPrevLine.StartsWith("Assembly Constraint:") | ErrPrevLine.Trim().CompareTo("") == 0)
                                                {
                                                    ConstraintWarningsCountStartLine = i;
                                                    break;
                                                }
                                                else
                                                {
                                                    if (ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg.Length <= 1000)
                                                    {
                                                        ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg = StringAddWithSepIfElementNotEmpty(ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg, " |-> " + ErrPrevLine.Trim());
                                                    }
                                                }

                                            }
                                            break;
                                        }
                                    } while (ErrorLog_BackPos-- != 0);
                                }
                            }
                            // A separator line counts only when the line before it is blank. The
                            // second counted separator ends this object's section.
                            if (ConvBranelorTxtLine.StartsWith("======================================================================") & PrevLine.Trim().CompareTo("") == 0)
                            {

                                _Status_Founded++;
                            }

                            // At the second separator, the collected lines are checked after
                            // "Summary:". OK is reported only if exactly one part was converted,
                            // none failed, none had errors and a constraint count was found. For
                            // example, "1372 constraints were converted" gives
                            // "[Rf.BRANELOR:OK:1372n]".
                            if (_Status_Founded == 2)
                            {

                                // The four flags and the count are set only from lines after
                                // "Summary:". The Summary line itself is not tested for the
                                // phrases, because the flag is set after those tests.
                                Boolean found_One_part_converted = false;
                                Boolean found_No_parts_failed = false;
                                Boolean found_No_errors = false;
                                Boolean found_constraint_converted = false;
                                String _strConverted_Constraints = "";
                                foreach (String ConvBranelorTxtLineItem in _RefilePaket_convert_branelor_report_AL)
                                {
                                    ConvBranelorTxtLine = ConvBranelorTxtLineItem;
                                    if (found_constraint_converted)
                                    {
                                        if (ConvBranelorTxtLine.Trim().ToLower().Contains("1 part was converted"))
                                        {
                                            found_One_part_converted = true;
                                        }
                                        if (ConvBranelorTxtLine.Trim().ToLower().Contains("No parts failed validation checks".ToLower()))
                                        {
                                            found_No_parts_failed = true;
                                        }
                                        if (ConvBranelorTxtLine.Trim().ToLower().Contains("No parts had errors during conversion".ToLower()))
                                        {
                                            found_No_errors = true;
                                        }
                                        if (ConvBranelorTxtLine.Trim().ToLower().Contains("constraints were converted".ToLower()))
                                        {
                                            // The count is the text before "constraints" on that
                                            // line.
                                            _strConverted_Constraints = StringTrimOnWordR(ConvBranelorTxtLine.Trim(), "constraints", "0").Trim();//1372 constraints were converted
                                        }


                                    }
                                    if (ConvBranelorTxtLine.Trim().StartsWith("Summary:"))
                                    {

                                        found_constraint_converted = true;
                                    }



                                    // Once all four conditions hold, the OK tag is added once and
                                    // the scan stops. The {0,4} format pads the count to four
                                    // characters, so "12" gives "[Rf.BRANELOR:OK:  12n]".
                                    if (found_constraint_converted & found_One_part_converted & found_No_parts_failed & found_No_errors & _strConverted_Constraints.CompareTo("") != 0)
                                    {
                                        ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg = ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg + String.Format("[Rf.BRANELOR:OK:{0,4}n]", _strConverted_Constraints);
                                        break;
                                    }
                                }


                                // The copy is named ItemNameRev_Type_ObjectId.txt, with characters
                                // not allowed in file names replaced by "_".
                                String DelChrLinksBackslash;
                                DelChrLinksBackslash = ObjectData_Obj_p.ObjectIr.ItemNameRev + "_" + ObjectData_Obj_p.ObjectType + "_" + ObjectData_Obj_p.ObjectId + ".txt";
                                DelChrLinksBackslash = FileNameRemoveForbiddenChars(DelChrLinksBackslash, "_");


                                String strStoreFileDPNE = "";
                                strStoreFileDPNE = System.IO.Path.Combine(BranelorConvertReport_DP, DelChrLinksBackslash);

                                // Writes the collected section, from the start line up to but not
                                // including the second separator, in code page 1252.
                                VALSALOR.Tools.JF_ToolsFile.StringListWriteToFile(_RefilePaket_convert_branelor_report_AL, strStoreFileDPNE, false, System.Text.Encoding.GetEncoding(1252));
                                // The link is JobLog_lnk, then what ParsePath_PTop returns for the
                                // report folder, then the folder name and the file name, joined
                                // with backslashes.
                                ObjectData_Obj_p.ProcessData_Obj.ProcessResultLink = VALSALOR.PlmJobManager.JobServer.JobControlNamesGlobal.JobLog_lnk + "\\" + VALSALOR.Tools.JF_ToolsFile.ParsePath_PTop(BranelorConvertReport_DP) + "\\" + strConvertResFile + "\\" + DelChrLinksBackslash;
                                // Processing ends at the second separator, so any lines after it
                                // are not read for this object.
                                break;
                            }
                            else
                            {
                                _RefilePaket_convert_branelor_report_AL.Add(ConvBranelorTxtLine); //to save the adition info, starting at 2 pos until parth start.
                            }
                        }

                    }
                }
                catch (Exception ex)
                {
                    // An exception only prints its message. Warnings and text added before it stay
                    // in the result.
                    JobManager.CmdTools.Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, ex.Message);
                }
            }
        }

        private void ParsePartUtilityCMDLine(String CmdLine_p)
        {
            // Takes the part of the command line that StringTrimOnWordL gives after ".exe". If
            // that is empty, it tries after "ugmanager_refile_program ", and if that is empty too,
            // it takes the part after " -" with " -" put back in front.
            PUCmdLine = StringTrimOnWordL(CmdLine_p, ".exe", "");
            if (PUCmdLine.CompareTo("") == 0)
            {
                PUCmdLine = StringTrimOnWordL(CmdLine_p, "ugmanager_refile_program ", "");
            }
            if (PUCmdLine.CompareTo("") == 0)
            {
                PUCmdLine = " -" + StringTrimOnWordL(CmdLine_p, " -", "");
            }
            // Double spaces are replaced in one pass before splitting on single spaces.
            CmdLine_p = PUCmdLine.Trim().Replace("  ", " ");

            String[] CmdLineSplited = CmdLine_p.Split(new Char[] { ' ' });

            for (int i = 0; i < CmdLineSplited.Length; i++)
            {
                String helpstr = CmdLineSplited[i];
                // Options with a path or user (-p=, -i=, -log=, -out=, -u=) are left out of the
                // stored options, in any case. The -convert_branelor value is shortened to "=..".
                if (Strings.Left(Strings.UCase(helpstr), 3).CompareTo("-P=") != 0 &
                    Strings.Left(Strings.UCase(helpstr), 3).CompareTo("-I=") != 0 &
                    Strings.Left(Strings.UCase(helpstr), 5).CompareTo("-LOG=") != 0 &
                    Strings.Left(Strings.UCase(helpstr), 5).CompareTo("-OUT=") != 0 &
                    Strings.Left(Strings.UCase(helpstr), 3).CompareTo("-U=") != 0)
                {
                    // The value of -convert_branelor is cut off. For example "-convert_branelor=X"
                    // is stored as "-convert_branelor=..".
                    if (helpstr.ToLower().StartsWith("-convert_branelor="))
                    {
                        helpstr = helpstr.Split(new char[] { '=' })[0] + "=..";
                    }
                    // Options that are kept are joined with single spaces, and the trailing space
                    // is trimmed after the loop.
                    PUCmdLineOpt += helpstr + " ";
                }
            }
            PUCmdLineOpt = Strings.Trim(PUCmdLineOpt);
            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "RefileCmdLineOpt", PUCmdLineOpt);
        }

        private void BOMCompairExecute(ref ObjectData_cls ObjectData_obj_p)
        {


            // Compares the BOM extracts taken before and after the run for one UGMASTER object. It
            // appends the verdict to the result and writes a result file next to the pre extract.
            Boolean _SuccessFilesFound = true;

            Ir_cls ObjectIr_Cur = ObjectData_obj_p.ObjectIr;
            // XmlFileJob_DPNE_Get takes the Ir by ref, so the possibly updated Ir is written back
            // to the object before the post path is fetched.
            String BomCompairFnfPre_DPNE = JobManager.CmdTools.TcExtractData_2013_10.SubAction_BOMs_eXtract_for_JobData1ToProcess.XmlFileJob_DPNE_Get(ref ObjectIr_Cur, JobManager.CmdTools.TcExtractData_2013_10.CLAs_cls.ExtractMethodEnum.pre);
            ObjectData_obj_p.ObjectIr = ObjectIr_Cur;
            // Both files are checked before either is used, so a missing pre file and a missing
            // post file are both reported.
            if (File.Exists(BomCompairFnfPre_DPNE) == false) { _SuccessFilesFound = false; JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "fnf for BOM extract pre", BomCompairFnfPre_DPNE); }

            ObjectIr_Cur = ObjectData_obj_p.ObjectIr;
            String BomCompairFnfPost_DPNE = JobManager.CmdTools.TcExtractData_2013_10.SubAction_BOMs_eXtract_for_JobData1ToProcess.XmlFileJob_DPNE_Get(ref ObjectIr_Cur, JobManager.CmdTools.TcExtractData_2013_10.CLAs_cls.ExtractMethodEnum.post);
            ObjectData_obj_p.ObjectIr = ObjectIr_Cur;
            if (File.Exists(BomCompairFnfPost_DPNE) == false) { _SuccessFilesFound = false; JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "fnf for BOM extract post", BomCompairFnfPost_DPNE); }

            // If either extract is missing, the object's result is left without a BOM verdict.
            if (_SuccessFilesFound)
            {
                BOMData_cls BomPre_Data_pr = BOMData_cls.ReadFromXml(BomCompairFnfPre_DPNE);
                BOMData_cls BomPost_Data_pr = BOMData_cls.ReadFromXml(BomCompairFnfPost_DPNE);

                BOMCompairResults_cls Compare_BOMCompairResults_Obj = new BOMCompairResults_cls();
                Compare_BOMCompairResults_Obj = BOMCompair_cls.BOMCompairRun(ref BomPre_Data_pr, ref BomPost_Data_pr, ref Compare_BOMCompairResults_Obj, true);
                JobManagerResultSections.ResultSec_cls ResultBomCompair = new JobManagerResultSections.ResultSec_cls("Tc.BOM.Comp");
                // An OK comparison appends "OK" or "WRN" through the section's evaluated message
                // and raises the warning flag on WRN. A failed one appends "ERR:" and the group
                // codes with "BOM-" removed, plus the group messages to the extended data.
                if (Compare_BOMCompairResults_Obj.BOMResultSecs_All_Obj.EntireResOK())
                {
                    if (Compare_BOMCompairResults_Obj.BOMResultSecs_All_Obj.EntireResHasWRN())
                    {
                        ResultBomCompair.ResMsg = "WRN";
                        ObjectData_obj_p.ProcessData_Obj.ProcessResultHasWarning = Compare_BOMCompairResults_Obj.BOMResultSecs_All_Obj.EntireResHasWRN();
                    }
                    else
                    {
                        ResultBomCompair.ResMsg = "OK";
                    }

                    ObjectData_obj_p.ProcessData_Obj.ProcessResultMsg = ObjectData_obj_p.ProcessData_Obj.ProcessResultMsg + ResultBomCompair.ResMsgEvaluated;
                }
                else
                {
                    ResultBomCompair.ResMsg = String.Format("ERR:{0}", Compare_BOMCompairResults_Obj.BOMResultSecs_All_Obj.EntireResCodes(false, ':').Replace("BOM-", ""));

                    ObjectData_obj_p.ProcessData_Obj.ProcessResultMsg = ObjectData_obj_p.ProcessData_Obj.ProcessResultMsg + ResultBomCompair.ResMsgEvaluated;
                    ObjectData_obj_p.ProcessData_Obj.ProcessResultExtendedData = ObjectData_obj_p.ProcessData_Obj.ProcessResultExtendedData + Compare_BOMCompairResults_Obj.BOMResultSecs_All_Obj.EntireResMsg(false);
                    string HelpCode = ObjectData_obj_p.ProcessData_Obj.ProcessResultCode;
                    // A code of "0" is replaced by the BOM codes. Any other code is kept and the
                    // BOM codes are appended after a comma, so for a current code C and group
                    // codes B the result is "C,B".
                    ObjectData_obj_p.ProcessData_Obj.ProcessResultCode = HelpCode.Equals("0") ? Compare_BOMCompairResults_Obj.BOMResultSecs_All_Obj.EntireResCodes(false, ':') : String.Format("{0},{1}", HelpCode, Compare_BOMCompairResults_Obj.BOMResultSecs_All_Obj.EntireResCodes(false, ':'));
                }
                // The result file path is the pre extract path with "_1pre.xml" replaced by
                // "_3result.txt".
                String ResultFileDPNE = BomCompairFnfPre_DPNE.Replace("_1pre.xml", "_3result.txt");
                Compare_BOMCompairResults_Obj.ResultFileGen(ResultFileDPNE, ref ObjectData_obj_p, String.Format("Rf-Ver: {0}", PartUtility_2018_04_Main_VersionStamp.VersionStampStatic));
            }
        }


        private void NamedRefCompairExecute(ref ObjectData_cls ObjectData_obj_p)
        {

            // All named reference checks for the object go into this group, and the group's
            // overall state is folded into the object's result at the end.
            JobManagerResultSections.ResultSecs_cls Resuly_ResSecGroup_Obj = new JobManagerResultSections.ResultSecs_cls("Tc.NaRef.Chk", "NR-001");
            String NaRefFnfPre_DPNE = JobManager.CmdTools.TcExtractData_2013_10.TCDataExtract_cls.NamedRefsFileNameGet(ref ObjectData_obj_p, CLAGlobal.Instance.NamedRefsExtractDir_DP, JobManager.CmdTools.TcExtractData_2013_10.TCDataExtract_cls.NamedRefsFileSuffix._1pre);
            String NaRefFnfPost_DPNE = JobManager.CmdTools.TcExtractData_2013_10.TCDataExtract_cls.NamedRefsFileNameGet(ref ObjectData_obj_p, CLAGlobal.Instance.NamedRefsExtractDir_DP, JobManager.CmdTools.TcExtractData_2013_10.TCDataExtract_cls.NamedRefsFileSuffix._2post);
            // The checks run only when both the pre and post named reference files exist.
            // Otherwise an NR-002 "fnf" section lists each missing path.
            if (File.Exists(NaRefFnfPre_DPNE) & File.Exists(NaRefFnfPost_DPNE))
            {
                List<NamedRef_Info_cls> NaRefPre_List = TcExtractData_2013_10.TCDataExtract_cls.LoadNamedRefsFromFile(NaRefFnfPre_DPNE);
                List<NamedRef_Info_cls> NaRefPost_List = TcExtractData_2013_10.TCDataExtract_cls.LoadNamedRefsFromFile(NaRefFnfPost_DPNE);
                // UGPART decision: missing in both gives a warning, and new in post gives a
                // warning. Deleted gives UGP-01, and an older post date gives UGP-02. An equal
                // date warns on the owning site and is OK on a replica, while a newer post date is
                // OK on the owning site and UGP-03 on a replica.
                if (CLAs_Obj.UGPartCheck_ON)
                {
                    JobManagerResultSections.ResultSec_cls Result_Obj = Resuly_ResSecGroup_Obj.AddNewResultSection("Tc.UgPart.Chk", "0", "OK", false);
                    // Only the first named reference with exactly this name, compared by case, is
                    // used from each list.
                    NamedRef_Info_cls nrPre = NaRefPre_List.Where(x => x.NamedReference.Equals("UGPART")).FirstOrDefault();
                    NamedRef_Info_cls nrPost = NaRefPost_List.Where(x => x.NamedReference.Equals("UGPART")).FirstOrDefault();
                    if (nrPre == null && nrPost == null)
                    {
                        Result_Obj.ResCode = "0";
                        Result_Obj.ResMsg = "WRN:Not in Pre/Post";
                        Result_Obj.ResMsgExtendet.Append("WRN:Not in Pre/Post");
                        Result_Obj.ResHasWRN = true;
                    }
                    else if (nrPre == null && nrPost != null)
                    {
                        Result_Obj.ResCode = "0";
                        Result_Obj.ResMsg = "WRN:New";
                        Result_Obj.ResMsgExtendet.Append("WRN:is new created need");
                        Result_Obj.ResHasWRN = true;
                    }
                    else if (nrPre != null && nrPost == null)
                    {
                        Result_Obj.ResCode = "UGP-01";
                        Result_Obj.ResMsg = "ERR:Deleted";
                        Result_Obj.ResMsgExtendet.Append("ERR: exists in pre, but do not exist in post");
                    }

                    else if (DateTime.Compare(nrPre.NamedRefLastModDate, nrPost.NamedRefLastModDate) > 0)
                    {
                        Result_Obj.ResCode = "UGP-02";
                        Result_Obj.ResMsg = "ERR:Upd:pre.lmod>post.lmod";
                        Result_Obj.ResMsgExtendet.Append(String.Format("ERR: 'pre.lmod:{0}'>'post.lmod:{1}'", nrPre.NamedRefLastModDate.ToString(), nrPost.NamedRefLastModDate.ToString()));
                    }
                    else if (DateTime.Compare(nrPre.NamedRefLastModDate, nrPost.NamedRefLastModDate) == 0)
                    {
                        if (ObjectData_obj_p.ObjectIsOwingSiteObject == true)
                        {
                            Result_Obj.ResCode = "0";
                            Result_Obj.ResMsg = "WRN:Upd:No";
                            Result_Obj.ResMsgExtendet.Append(String.Format("WRN: 'pre.lmod:{0}'='post.lmod:{1}'", nrPre.NamedRefLastModDate.ToString(), nrPost.NamedRefLastModDate.ToString()));
                            Result_Obj.ResHasWRN = true;
                        }
                        else
                        {
                            Result_Obj.ResCode = "0";
                            Result_Obj.ResMsg = "OK:Replica l.mod no change";
                        }
                    }
                    else
                    {
                        if (ObjectData_obj_p.ObjectIsOwingSiteObject == true)
                        {
                            Result_Obj.ResCode = "0";
                            Result_Obj.ResMsg = "OK:Upd:Yes";
                        }
                        else
                        {
                            Result_Obj.ResCode = "UGP-03";
                            Result_Obj.ResMsg = "ERR:Replica.lmod changed";
                            Result_Obj.ResMsgExtendet.Append(String.Format("ERR:Replica.lmod may not change 'pre.lmod:{0}'<'post.lmod:{1}'", nrPre.NamedRefLastModDate.ToString(), nrPost.NamedRefLastModDate.ToString()));
                        }
                    }
                }
                if (CLAs_Obj.TSOCheck_ON)
                {
                    // TSO decision on "Trushape-Data": missing in both warns, and new in post is
                    // OK. Deleted gives TSO-01. A newer post date is OK, an equal date warns, and
                    // an older post date gives TSO-02. The owning site plays no part here.
                    JobManagerResultSections.ResultSec_cls Result_Obj = Resuly_ResSecGroup_Obj.AddNewResultSection("TSO", "0", "WRN", true);
                    NamedRef_Info_cls nrPre = NaRefPre_List.Where(x => x.NamedReference.Equals("Trushape-Data")).FirstOrDefault();
                    NamedRef_Info_cls nrPost = NaRefPost_List.Where(x => x.NamedReference.Equals("Trushape-Data")).FirstOrDefault();
                    if (nrPre == null && nrPost == null)
                    {
                        Result_Obj.ResCode = "0";
                        Result_Obj.ResMsg = "WRN:TSO:No";
                        Result_Obj.ResMsgExtendet.Append(String.Format("WRN:Not in Pre/Post"));
                        Result_Obj.ResHasWRN = true;
                    }
                    else if (nrPre == null && nrPost != null)
                    {
                        Result_Obj.ResCode = "0";
                        Result_Obj.ResMsg = "OK:New";
                        Result_Obj.ResHasWRN = false;
                    }
                    else if (nrPre != null && nrPost == null)
                    {
                        Result_Obj.ResCode = "TSO-01";
                        Result_Obj.ResMsg = "ERR:Deleted";
                        Result_Obj.ResMsgExtendet.Append(String.Format("ERR:Deletd inPre:YES inPost:NO"));
                        Result_Obj.ResHasWRN = true;
                    }
                    else if (DateTime.Compare(nrPre.NamedRefLastModDate, nrPost.NamedRefLastModDate) < 0)
                    {
                        Result_Obj.ResCode = "0";
                        Result_Obj.ResMsg = "OK:Upd:Yes";
                        Result_Obj.ResHasWRN = false;
                    }
                    else if (DateTime.Compare(nrPre.NamedRefLastModDate, nrPost.NamedRefLastModDate) == 0)
                    {
                        Result_Obj.ResCode = "0";
                        Result_Obj.ResMsg = "WRN:Upd:N0";
                        Result_Obj.ResMsgExtendet.Append(String.Format("WRN:Update:No pre.TSO.LastModDat=post.TSO.LastModDate ISSUE:lmod.Date not changed."));
                        Result_Obj.ResHasWRN = true;
                    }
                    else if (DateTime.Compare(nrPre.NamedRefLastModDate, nrPost.NamedRefLastModDate) > 0)
                    {
                        Result_Obj.ResCode = "TSO-02";
                        Result_Obj.ResMsg = "ERR:Upd:pre.lmod>post.lmod";
                        Result_Obj.ResMsgExtendet.Append(String.Format("WRN:Update:ERR pre.TSO.LastModDat>post.TSO.LastModDate ISSUE:Date confused because pre.lmod>post.lmod."));
                        Result_Obj.ResHasWRN = true;
                    }
                }
            }
            else
            {
                // A second section is added to the same group in the fnf case, so the group's
                // codes and messages below include NR-002.
                JobManagerResultSections.ResultSec_cls Result_Obj = Resuly_ResSecGroup_Obj.AddNewResultSection("NaRef", "NR-002");
                Result_Obj.ResMsg = "fnf";

                if (File.Exists(NaRefFnfPre_DPNE) == false)
                {
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "fnf for named ref extr pre", NaRefFnfPre_DPNE);
                    Result_Obj.ResMsgExtendet.Append(String.Format("fnf {0}", NaRefFnfPre_DPNE));
                }
                if (File.Exists(NaRefFnfPost_DPNE) == false)
                {
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "fnf for named ref extr post", NaRefFnfPost_DPNE);
                    Result_Obj.ResMsgExtendet.Append(String.Format("fnf {0}", NaRefFnfPost_DPNE));
                }
            }

            // If the group is OK, the warning flag is only raised, never cleared. If it is not OK,
            // the flag is cleared and the group codes are merged into the result code as in the
            // BOM compare: "0" is replaced and any other code gets ",codes" appended.
            if (Resuly_ResSecGroup_Obj.EntireResOK())
            {
                if (Resuly_ResSecGroup_Obj.EntireResHasWRN())
                {
                    ObjectData_obj_p.ProcessData_Obj.ProcessResultHasWarning = Resuly_ResSecGroup_Obj.EntireResHasWRN();
                }
            }
            else
            {
                ObjectData_obj_p.ProcessData_Obj.ProcessResultHasWarning = false;
                string HelpCode = ObjectData_obj_p.ProcessData_Obj.ProcessResultCode;
                ObjectData_obj_p.ProcessData_Obj.ProcessResultCode = HelpCode.Equals("0") ?
                    Resuly_ResSecGroup_Obj.EntireResCodes(false, ':') :
                    String.Format("{0},{1}", HelpCode, Resuly_ResSecGroup_Obj.EntireResCodes(false, ':'));
            }
            // The group's messages and extended messages are appended in every case, OK or not.
            ObjectData_obj_p.ProcessData_Obj.ProcessResultMsg = ObjectData_obj_p.ProcessData_Obj.ProcessResultMsg + Resuly_ResSecGroup_Obj.EntireResMsg(false);
            ObjectData_obj_p.ProcessData_Obj.ProcessResultExtendedData = ObjectData_obj_p.ProcessData_Obj.ProcessResultExtendedData + Resuly_ResSecGroup_Obj.EntireResMsgExt(false);

        }

        private void Custom02LogParsing_DRALERIA(String prtPreRfDat_DPNE_p, String prtPostRfDat_DPNE_p, ref List<ObjectData_cls> resultObjListFromLogFileParsed_p)
        {
            // Appends the pre file fields and then the post file fields to the extended data of
            // each object parsed from the current log.
            foreach (ObjectData_cls ResulFromLogFileObjData_Obj_El in resultObjListFromLogFileParsed_p)
            {
                ResulFromLogFileObjData_Obj_El.ProcessData_Obj.ProcessResultExtendedData = ResulFromLogFileObjData_Obj_El.ProcessData_Obj.ProcessResultExtendedData + ParsePreAndPostRfDataFile(prtPreRfDat_DPNE_p, ResulFromLogFileObjData_Obj_El, PartVolumeDatFiles.pre);
                ResulFromLogFileObjData_Obj_El.ProcessData_Obj.ProcessResultExtendedData = ResulFromLogFileObjData_Obj_El.ProcessData_Obj.ProcessResultExtendedData + ParsePreAndPostRfDataFile(prtPostRfDat_DPNE_p, ResulFromLogFileObjData_Obj_El, PartVolumeDatFiles.post);
            }

        }

        /// <summary>
        /// Returns "[Key:value]" tags for the rows of a ";"-separated data file whose first column
        /// equals the object's key. The second column goes under the path key and the third under
        /// the size key. For example, the pre row "K;p;12" gives
        /// "[PrtPreRf_DPNE:p][PrtPreRf_Size:12]".
        /// </summary>
        private String ParsePreAndPostRfDataFile(String prtRfDat_DPNE_p, ObjectData_cls objectData_obj_p, PartVolumeDatFiles PartVolumeDatFile_p)
        {
            String rv = "";
            String PartVolumeDatFileKey_NX = "";
            String PartVolumeDatFileKeyFieldName_NX = "";
            if (PartVolumeDatFile_p == PartVolumeDatFiles.pre)
            {
                PartVolumeDatFileKey_NX = "PrtPreRf_DPNE";
                PartVolumeDatFileKeyFieldName_NX = "PrtPreRf_Size";
            }
            else if (PartVolumeDatFile_p == PartVolumeDatFiles.post)
            {
                PartVolumeDatFileKey_NX = "PrtPostRf_DPNE";
                PartVolumeDatFileKeyFieldName_NX = "PrtPostRf_Size";
            }
            String ObjKey = "";
            // A UGMASTER row is keyed by the IR part of its parsed CLI name. Any other type uses
            // its full CLI name. The column compare is exact and case-sensitive.
            if (objectData_obj_p.ObjectType.ToUpper().Equals("UGMASTER"))
            {
                ObjKey = ObjectCliName_cls.Parse(objectData_obj_p.ObjectCliName).IrNameCLI;
            }
            else
            {
                ObjKey = objectData_obj_p.ObjectCliName;
            }


            // A missing file gives an empty string. Every matching row adds its tags, so duplicate
            // rows give repeated tags.
            if (File.Exists(prtRfDat_DPNE_p))
            {
                try
                {

                    String[] PreVolumeAr = File.ReadAllLines(prtRfDat_DPNE_p);

                    for (int i = 0; i < PreVolumeAr.Length; i++)
                    {
                        String[] PreVolumeArCol = PreVolumeAr[i].Split(new char[] { ';' });
                        if (PreVolumeArCol[0].Equals(ObjKey))
                        {
                            if (PreVolumeArCol.Length > 1)
                            {
                                rv += "[" + PartVolumeDatFileKey_NX + ":" + PreVolumeArCol[1] + "]";
                            }
                            if (PreVolumeArCol.Length > 2)
                            {
                                rv += "[" + PartVolumeDatFileKeyFieldName_NX + ":" + PreVolumeArCol[2] + "]";
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // On a read error, the tags gathered so far are dropped and only an error tag
                    // with the exception message is returned.
                    rv = "[" + PartVolumeDatFileKey_NX + ":Err: " + ex.Message + "]";
                }
            }

            return rv;
        }

        #endregion Subroutines

    }
}
