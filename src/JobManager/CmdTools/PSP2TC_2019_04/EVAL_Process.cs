/*
 * Evaluates the results of an external metadata or cross-reference export and import run for the
 * job's objects, and writes result codes into each object's export and import result sections. Run
 * dispatches on CLAs_Obj.SubAction_Enum. Export evaluation reads the .txt files in the export
 * folder, fills the shared MetaDataExport list and can add part and secondary-document objects to
 * the job. Import evaluation checks ant.log, rebuilds MetaDataExport the same way, parses
 * dataimport_<TimeStamp>.log into a dictionary keyed by AIM key, and maps those records onto the
 * objects. ItemID updates are queued as post actions, and Run writes the job data and the post
 * actions last.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;

using JobManager.CmdTools.Controller;
using VALSALOR.Tools;
using static VALSALOR.Tools.JF_ToolsFile;
using VALSALOR.PlmJobManager.JobServer;

namespace JobManager.CmdTools.PSP2TC_2019_04
{
    /// <summary>
    /// State is kept in fields across the steps that Run calls: the constructor builds the
    /// result-section template and the data source, and MetaDataExport collects entries during the
    /// export evaluation so the later import steps in the same call can read the part keys,
    /// secondary documents and BOM counts found there.
    /// </summary>
    public class EVAL_Process
    {
        /// <summary>
        /// Parsed command-line values: SubAction_Enum selects the evaluation branch,
        /// PSPExportErrorlevel is the exit code of the export step, TimeStamp names the import log
        /// files, and Globals.JobData4PostAction receives the queued ItemID updates.
        /// </summary>
        private CLAs_cls CLAs_Obj;
        /// <summary>
        /// Template result group with two sections. ResGroupCopyAdd copies it into each job
        /// object's process data, so ResSecGet with PSPExportRSec or TCImportRSec.Key finds a
        /// matching section on that object. Objects created later in this class, such as parts and
        /// secondary documents, get the same copy before their sections are read.
        /// </summary>
        private JobManagerResultSections.ResultSecs_cls ResGroupDefault;
        /// <summary>
        /// Export-result section of the template; the evaluation methods set each object's copy to
        /// OK or to a vA_ error code, depending on whether export data for the object was found.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls PSPExportRSec;
        /// <summary>
        /// Import-result section of the template; most import evaluation methods write their
        /// ResCode, ResMsg and ResMsgExtendet into each object's copy, looked up through this
        /// section's Key.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls TCImportRSec;
        /// <summary>
        /// Database access for Objects_tbl lookups and for the xref table functions; it is built
        /// with the server settings except in test mode.
        /// </summary>
        private MyAppl_DataSource_cls Datasource_Obj;
        private List<string> ExportedDocsAsList;
        private List<string> ExpectedExports;
        /// <summary>
        /// Folder names joined to CLAGlobal.Instance.JobRoot_DP. The export folder holds the
        /// tab-separated .txt export files and the 03_xref.part.part_ BOM file; the import folder
        /// holds ant.log and the dataimport_&lt;TimeStamp&gt; logs.
        /// </summary>
        private const string ExportFolderName = "02-PSPExportData";
        private const string ImportFolderName = "03-TCImport";
        /// <summary>
        /// One entry per evaluated object, holding its export state, PartAimKey, secondary
        /// documents and BOM count. EvalExportRunForObject adds entries without a duplicate check,
        /// and EvalXrefExport adds them only when the AIMKEY is new. Run, SetXRefResultToObject,
        /// setXrefResult and setResults read them afterwards.
        /// </summary>
        private List<MetaDataExportResultData> MetaDataExport;

        /// <summary>
        /// The template group and both section keys are created first, so every later
        /// ResGroupCopyAdd and ResSecGet call in this class can rely on them.
        /// </summary>
        public EVAL_Process(ref CLAs_cls CLAs_Obj_p)
        {
            ResGroupDefault = new JobManagerResultSections.ResultSecs_cls("GrDef", "0");
            PSPExportRSec = ResGroupDefault.AddNewResultSection("PSP-Ex", "0");
            TCImportRSec = ResGroupDefault.AddNewResultSection("TC-Imp", "0");
            ExportedDocsAsList = new List<string>();
            ExpectedExports = new List<string>();
            MetaDataExport = new List<MetaDataExportResultData>();
            CLAs_Obj = CLAs_Obj_p;
            // Test mode builds the data source without server settings; the same flag elsewhere
            // makes lookups return placeholder data instead of querying.
            if (CLAGlobal.Instance.Test)
            {
                Datasource_Obj = new MyAppl_DataSource_cls("PSPDataSource");
            }
            else
            {
                Datasource_Obj = new MyAppl_DataSource_cls("PSPDataSource", CLAGlobal.Instance.JobMgr_Settings_Obj.ServerSettings);
            }

            ResetToDefaultValues();
        }

        public void ResetToDefaultValues()
        {
        }

        /// <summary>
        /// Order of steps: copy the template sections into every job object, clear the import
        /// section's extended message, run the branch for the sub-action, then stamp the times and
        /// write the results. Exceptions from the branch are caught and stored in Return_Obj_pr.Ex,
        /// so the time stamping and writing below still run after a failure.
        /// </summary>
        public JF_Return_cls Run(ref JF_Return_cls Return_Obj_pr)
        {
            JobManager.CmdTools.Controller.Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, '.');
            Tools.PrintLineWithHeaderText(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Start Import/Export Eval");
            // -----------------------------------------------------
            // Inserting in ProcessSettings in the data
            // =========================================
            foreach (ObjectData_cls ObjectData in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                ObjectData.ProcessData_Obj.ResGroupCopyAdd(ref ResGroupDefault, true, false);
            // Clears the extended import message after the loop above copied the template in, so
            // the Append calls of this run, for example "Build Failed; ", start from empty text.
            foreach (ObjectData_cls ObjectData in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key).ResMsgExtendet.Clear();
            try
            {
                // Pattern cases with when guards compare the enum value; both export sub-actions
                // share one branch and both import sub-actions share another.
                switch (CLAs_Obj.SubAction_Enum)
                {
                    case var case10 when case10 == CLAs_cls.SubAction_Enums.EVAL_ExportMetaData:
                    case var case11 when case11 == CLAs_cls.SubAction_Enums.EVAL_ExportXRef:
                        {
                            RunEvalMetaDataExportProcess();
                            // ExportErrorLevel is set to 1 for this process when no entry has
                            // ExportOK. That includes an empty MetaDataExport, as after a nonzero
                            // PSPExportErrorlevel, where RunEvalMetaDataExportProcess returns
                            // before adding entries. With three objects of which one has export
                            // data, Any is true and the variable is left alone.
                            if (!MetaDataExport.Any(x => x.ExportOK))
                            {
                                JF_Tools_OS.SetEnvironmentVariables("ExportErrorLevel", EnvironmentVariableTarget.Process, new string[] { "1" });
                            }

                            break;
                        }

                    case var case12 when case12 == CLAs_cls.SubAction_Enums.EVAL_ImportMetaData:
                    case var case13 when case13 == CLAs_cls.SubAction_Enums.EVAL_ImportXRef:
                        {
                            // A failed build skips all import evaluation: every object only gets
                            // "Build Failed; " appended to its import section, and the export
                            // evaluation is not run either.
                            if (!CheckBuildLog())
                            {
                                Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, '-');
                                Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Ant build not Successful");
                                Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "see ant.log for more information");
                                Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, '-');
                                foreach (ObjectData_cls ObjectData in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                                    ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key).ResMsgExtendet.Append("Build Failed; ");
                                break;
                            }
                            else
                            {
                                Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "Build Successful, start eval importlog.");
                                // The export evaluation runs again here because the import result
                                // methods read MetaDataExport (PartAimKey, secondary documents,
                                // BOM counts), which is still empty at this point. It can also add
                                // part and secondary-document objects to the job before their
                                // import results are set.
                                RunEvalMetaDataExportProcess();
                                // Import evaluation needs at least one object with export data;
                                // otherwise the import sections keep the state they had after the
                                // clearing at the start of Run.
                                if (MetaDataExport.Any(x => x.ExportOK))
                                {
                                    RunEvalMetaDataImport();
                                    break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }

                    // The test sub-action goes straight to the import evaluation with an empty
                    // MetaDataExport; its result method setMetaDataTestResult reads only the
                    // import log records.
                    case var case14 when case14 == CLAs_cls.SubAction_Enums.EVAL_GetMetaDataTest:
                        {
                            RunEvalMetaDataImport();
                            break;
                        }

                    default:
                        {
                            // An unknown sub-action is reported through ErrMsg together with the
                            // raw -SubAction value; no evaluation runs, but the time stamping and
                            // writing below still happen.
                            Return_Obj_pr.ErrMsg = "No valid value for SubAction found. Please check value of parameter: -SubAction" + Constants.vbCrLf + string.Format("#Debug Info: Value was [-SubAction {0}]", CLAs_Obj.SubAction);
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the evaluation at the point where it was thrown; objects not
                // yet reached keep whatever their sections held at that moment.
                Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, ex, ex.Message);
                Return_Obj_pr.Ex = ex;
            }

            foreach (ObjectData_cls ObjectData in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                // Every object's times are set here. This replaces the ProcessTimeEnd stored by
                // SetXRefResultToObject and SetImportResultToObject, and the start is taken from
                // the whole job's start time.
                var PD = ObjectData.ProcessData_Obj;
                PD.ProcessTimeEnd = DateAndTime.Now;
                PD.ProcessTimeStart = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeStart;
            }

            // The result of writing the job data is returned only when the switch above set no
            // error message or exception.
            JF_Return_cls Write_Obj = CLAGlobal.Instance.JobData2Result_Write((System.Text.Encoding)null);
            if (Return_Obj_pr.ResultIsEverythingOk) Return_Obj_pr = Write_Obj;
            // Post actions are written whether or not the evaluation succeeded; they carry the
            // ObjectAttr05 updates queued by UpdateObjectAttributeForItemID.
            CLAGlobal.Instance.JobData4PostAction_Write();
            Tools.PrintLineWithHeaderText(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "End Import/Export Eval");
            return Return_Obj_pr;
        }

        /// <summary>
        /// Reads ant.log from the import folder and returns true as soon as any line contains
        /// "build successful" in any letter case; a log without that text, including an empty one,
        /// gives false.
        /// </summary>
        private bool CheckBuildLog()
        {
            var buildlog = Path.Combine(Path.Combine(CLAGlobal.Instance.JobRoot_DP, ImportFolderName), @"ant.log");
            var buildlog_Obj = new JF_ToolsFile.JF_FileProcessing_cls(buildlog);
            buildlog_Obj.FileReadAllText();
            foreach (string line in buildlog_Obj.ListOfString)
            {
                if (line.ToLower().Contains("build successful"))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The method is excluded from JIT inlining and optimization, so it keeps its own stack
        /// frame and unoptimized locals.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        public void SetXRefResultToObject(ref ObjectData_cls ObjectData_p, ref Dictionary<string, MetaDataImportResultData> ImportResultsAsDict_p, bool isPart = false)
        {
            // Sets the import result of one object from its cross references. For
            // ObjectUgMaster_Type "AP" with xref rows, each child is looked up in the import log,
            // and missing or failed children raise hasWarnErrors. Other objects are decided from
            // ObjectType and ObjectAttr05 without child checks. An AP object with no xref rows is
            // left unchanged apart from its end time.
            string aimKeyMain = ObjectData_p.ObjectPuid;
            string siteID = ObjectData_p.ObjectFromSiteID;
            string objAttr5 = ObjectData_p.ObjectAttr05;
            string objType = ObjectData_p.ObjectType;
            try
            {
                // isPart picks the table function. The part xref function returns all its rows;
                // the document xref function is limited to level 1 rows with RelationID
                // AIM.XREF.DOC.ENG. Both tables are read through their ChildAIMKey column below.
                var XRefsDataTable = isPart ? getPartXRefByPUID(aimKeyMain) : getXRefByPUID(aimKeyMain);
                if (ObjectData_p.ObjectUgMaster_Type == "AP")
                {
                    // wenn ist Instance von part
                    if (XRefsDataTable.Rows.Count > 0)
                    {
                        // Child keys are collected first so that their type and main-document
                        // columns come from one SQL query instead of one query per child.
                        var AimKeys = XRefsDataTable.Rows.OfType<DataRow>().Select(child => child["ChildAIMKey"]).Select(x => x.ToString()).ToList();
                        // Returns, per child key and restricted to the parent's site,
                        // ObjectAttr04, which is compared against IPART below, and ObjectAttr06,
                        // the main-document key used when the child itself is not in the log.
                        var columnCLI = getGenericColumnViaAimKeys(AimKeys, siteID, "ObjectAttr04", "ObjectAttr06");
                        bool hasWarnErrors = false;
                        // set results on all childs
                        foreach (DataRow ChildsDataRow in XRefsDataTable.Rows)
                        {
                            string childAimKey = ChildsDataRow["ChildAIMKey"].ToString();
                            Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Checking Import Result", childAimKey);
                            // FirstOrDefault on a dictionary yields a default pair with a null
                            // Value when no key compares equal, which is what the null check below
                            // tests.
                            var resLog = ImportResultsAsDict_p.FirstOrDefault(x => string.Compare(x.Key, childAimKey) == 0);
                            var objTypeChild = columnCLI.GetValue(childAimKey, "ObjectAttr04");
                            // A child missing from the log is judged by the parent's ObjectAttr04.
                            // For ipartstd parents, children whose own ObjectAttr04 starts with
                            // IPART are accepted silently. For idw and ipn parents every missing
                            // child is accepted. In all other cases the child's main document must
                            // be found in the log.
                            if (resLog.Value == null)
                            {
                                if (string.Compare(ObjectData_p.ObjectAttr04.Trim().ToLower(), "ipartstd") == 0)
                                {
                                    if (objTypeChild.Trim().ToUpper().StartsWith("IPART"))
                                    {
                                        // nichts machen
                                    }
                                    else
                                    {
                                        // Fallback to the child's main document. A missing main
                                        // document raises the warning; a failed one only appends
                                        // its ExtendetMsg, leaving hasWarnErrors as it was; a
                                        // successful one adds nothing. An empty ObjectAttr06 means
                                        // the child cannot be resolved and also raises the
                                        // warning.
                                        var aimKeyOfMainDoc = columnCLI.GetValue(childAimKey, "ObjectAttr06");
                                        if (!string.IsNullOrEmpty(aimKeyOfMainDoc))
                                        {
                                            var resMasterItemRev = ImportResultsAsDict_p.FirstOrDefault(x => string.Compare(x.Key, aimKeyOfMainDoc) == 0);
                                            if (resMasterItemRev.Value == null)
                                            {
                                                hasWarnErrors = true;
                                                ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key).ResMsgExtendet.Append($"{childAimKey} or MainAimkey not Found in Log");
                                            }
                                            else if (!resMasterItemRev.Value.ResultOk)
                                            {
                                                ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key).ResMsgExtendet.Append(resMasterItemRev.Value.ExtendetMsg);
                                            }
                                        }
                                        else
                                        {
                                            hasWarnErrors = true;
                                            Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "Child has no MainKey and was not found in Log", childAimKey);
                                            ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key).ResMsgExtendet.Append($"{childAimKey} not Found in Log");
                                        }
                                    }
                                }
                                else if (string.Compare(ObjectData_p.ObjectAttr04.Trim().ToLower(), "idw") == 0 | string.Compare(ObjectData_p.ObjectAttr04.Trim().ToLower(), "ipn") == 0)
                                {
                                    // nichts machen
                                }
                                else
                                {
                                    // Same main-document fallback as in the ipartstd branch, used
                                    // here for every other parent ObjectAttr04 value.
                                    var aimKeyOfMainDoc = columnCLI.GetValue(childAimKey, "ObjectAttr06");
                                    if (!string.IsNullOrEmpty(aimKeyOfMainDoc))
                                    {
                                        var resMasterItemRev = ImportResultsAsDict_p.FirstOrDefault(x => string.Compare(x.Key, aimKeyOfMainDoc) == 0);
                                        if (resMasterItemRev.Value == null)
                                        {
                                            hasWarnErrors = true;
                                            ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key).ResMsgExtendet.Append($"{childAimKey} or MainAimkey not Found in Log");
                                        }
                                        else if (!resMasterItemRev.Value.ResultOk)
                                        {
                                            ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key).ResMsgExtendet.Append(resMasterItemRev.Value.ExtendetMsg);
                                        }
                                    }
                                    else
                                    {
                                        hasWarnErrors = true;
                                        Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "Child has no MainKey and was not found in Log", childAimKey);
                                        ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key).ResMsgExtendet.Append($"{childAimKey} not Found in Log");
                                    }
                                }
                            }
                            else if (!resLog.Value.ResultOk)
                            {
                                // A child that is in the log but not ResultOk raises the warning
                                // and contributes its ExtendetMsg, so several failed children
                                // produce one concatenated message.
                                hasWarnErrors = true;
                                ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key).ResMsgExtendet.Append(resLog.Value.ExtendetMsg);
                            }
                        }

                        // BOM check for s6-partnodoc objects without ObjectAttr06: the count from
                        // the export BOM file is compared with the count of A4_mig_parent entries
                        // in the import log. An export count of 3 and a log count of 2 raises the
                        // warning with "Check Number in BOM"; equal or higher log counts pass, and
                        // a missing export or log entry skips the check.
                        if (string.Compare(ObjectData_p.ObjectType.Trim().ToLower(), "s6-partnodoc") == 0 && string.IsNullOrEmpty(ObjectData_p.ObjectAttr06))
                        {
                            var partNoDoc = MetaDataExport.FirstOrDefault(x => string.Compare(x.AIMKEY, aimKeyMain) == 0);
                            if (partNoDoc is object)
                            {
                                var logPartNoDoc = ImportResultsAsDict_p.FirstOrDefault(x => string.Compare(x.Key, aimKeyMain) == 0);
                                if (logPartNoDoc.Value is object)
                                {
                                    if (logPartNoDoc.Value.count < partNoDoc.count)
                                    {
                                        hasWarnErrors = true;
                                        ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key).ResMsgExtendet.Append("Check Number in BOM");
                                    }
                                }
                            }
                        }

                        // All warning kinds end in the same code vA_0003 / ChildNfInLog, and the
                        // details are only in the extended message. Without any warning the
                        // section is set to the default OK.
                        if (hasWarnErrors)
                        {
                            JobManagerResultSections.ResultSec_cls @ref = ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key);
                            @ref.ResCode = "vA_0003";
                            @ref.ResMsg = "ChildNfInLog";
                        }
                        else
                        {
                            JobManagerResultSections.ResultSec_cls @ref1 = ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key);
                            @ref1.SetDefaultOk();
                        }
                    }
                }
                else if (string.Compare(objType.ToLower(), "partwithdocs") == 0)
                {
                    // This type and the next two are accepted without consulting the log or any
                    // children.
                    Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "ObjType is PartWithDocs", aimKeyMain);
                    JobManagerResultSections.ResultSec_cls obj = ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key);
                    obj.SetDefaultOk();
                }
                else if (string.Compare(objType.ToLower(), "s3b-furengdocs") == 0)
                {
                    Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "ObjType is S3B and SP", aimKeyMain);
                    JobManagerResultSections.ResultSec_cls obj = ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key);
                    obj.SetDefaultOk();
                }
                else if (string.Compare(objType.ToLower(), "s6-partnodocs") == 0)
                {
                    Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "ObjType is PartNoDocs", aimKeyMain);
                    JobManagerResultSections.ResultSec_cls obj = ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key);
                    obj.SetDefaultOk();
                }
                else if (!string.IsNullOrEmpty(objAttr5))
                {
                    // When ObjectAttr05 starts with A, the object is expected in the log. Found
                    // gives OK; not found but with an empty ObjectAttr06 also gives OK; otherwise
                    // the result is vA_0015. Any other non-empty ObjectAttr05 is accepted without
                    // a lookup.
                    if (objAttr5.Trim().ToUpper().StartsWith("A"))
                    {
                        var ResultFromImportLog = ImportResultsAsDict_p.FirstOrDefault(x => string.Compare(x.Key, aimKeyMain) == 0);
                        if (ResultFromImportLog.Value is object)
                        {
                            Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "ImportResult for Altrep found", aimKeyMain);
                            JobManagerResultSections.ResultSec_cls @ref = ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key);
                            @ref.SetDefaultOk();
                        }
                        else if (string.IsNullOrEmpty(ObjectData_p.ObjectAttr06))
                        {
                            Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "ImportResult - Altrep not expected", aimKeyMain);
                            JobManagerResultSections.ResultSec_cls @ref = ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key);
                            @ref.SetDefaultOk();
                        }
                        else
                        {
                            Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "ImportResult - Altrep not found", aimKeyMain);
                            JobManagerResultSections.ResultSec_cls @ref = ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key);
                            @ref.ResCode = "vA_0015";
                            @ref.ResMsg = "AltRepNfInLog";
                            @ref.ResMsgExtendet.Append(string.Format("{0} Not found In ImportLog", aimKeyMain));
                        }
                    }
                    else
                    {
                        Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "No ImportResult expected", aimKeyMain);
                        JobManagerResultSections.ResultSec_cls obj = ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key);
                        obj.SetDefaultOk();
                    }
                }
                else
                {
                    // With no ObjectAttr05 the check cannot be made, so only the warning flag and
                    // text are set and the result code is left as it was.
                    Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintWRN, "ItemID is empty, cant check if SP is Altrep", aimKeyMain);
                    JobManagerResultSections.ResultSec_cls obj = ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key);
                    obj.ResHasWRN = true;
                    obj.ResMsgExtendet.Append("ItemID is empty, cant check if SP is Altrep");
                }

                // The end time is stored on the normal paths. The exception path below does not
                // store it, and Run overwrites it afterwards anyway.
                ObjectData_p.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
                return;
            }
            catch (Exception ex)
            {
                // Any exception, for example from the column query, marks the object with vA-0010
                // and ERR and writes the exception to Visual Basic file number 5, so one bad
                // object does not stop the loop in setXrefResult.
                JobManagerResultSections.ResultSec_cls @ref = ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key);
                @ref.ResCode = "vA-0010";
                @ref.ResMsg = "ERR";
                @ref.ResMsgExtendet.Append(ex.Message + " For more details, check log in archiv");
                FileSystem.Print(5, ex);
            }
        }

        /// <summary>
        /// Builds a parameterized IN list from the keys and selects ObjectPuid plus the requested
        /// columns. The caller must pass a non-empty key list, which SetXRefResultToObject does by
        /// checking Rows.Count first. Column names go into the SQL text, not into parameters, so
        /// only fixed names from code belong there.
        /// </summary>
        private PSP2TC_2019_04_ColumnInformationsOfAimKeys_cls getGenericColumnViaAimKeys(List<string> AimKeys, string ObjectFromSiteID, params string[] ColumnNames)
        {
            Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "get Column Information of Aimkeys", ObjectFromSiteID);
            var Return_Obj = new JF_Return_cls();
            using (var cmd = Datasource_Obj.CreateCommandNew())
            {
                cmd.CommandType = CommandType.Text;
                cmd.ParameterAddNew("@SiteID", ObjectFromSiteID);
                var sbAimKeys = new StringBuilder();
                // One parameter per key: for two keys the list becomes "@AIMKey_0,@AIMKey_1", and
                // the parameters carry the values.
                for (int i = 0, loopTo = AimKeys.Count - 1; i <= loopTo; i++)
                {
                    cmd.ParameterAddNew($"@AIMKey_{i}", AimKeys[i]);
                    if (sbAimKeys.Length > 0)
                        sbAimKeys.Append(",");
                    sbAimKeys.Append($"@AIMKey_{i}");
                }

                // For the call with ObjectAttr04 and ObjectAttr06 this yields
                // "ObjectAttr04,ObjectAttr06", so the select list is "ObjectPuid,
                // ObjectAttr04,ObjectAttr06".
                var sbColumns = new StringBuilder();
                foreach (string colName in ColumnNames)
                {
                    if (sbColumns.Length > 0)
                        sbColumns.Append(",");
                    sbColumns.Append(colName);
                }

                // prepare sql string
                cmd.CommandText = string.Format("Select ObjectPuid, {0} from dbo.Objects_tbl where ObjectFromSiteID=@SiteID And ObjectPuid IN ({1})", sbColumns, sbAimKeys);
                Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Command", cmd.CommandText);
                // The connection is opened here only when it is not already open, and it is closed
                // below after the reader has been disposed.
                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();
                var Return_obj = new PSP2TC_2019_04_ColumnInformationsOfAimKeys_cls();
                using (var rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        // Column 0 is ObjectPuid, and the following ordinals follow ColumnNames in
                        // order, which is why col is advanced before each read. GetString needs
                        // non-null text; a NULL column throws, and the exception ends in the
                        // caller's catch.
                        int col = 0;
                        string objAimKey = rdr.GetString(col);
                        foreach (string colName in ColumnNames)
                        {
                            col += 1;
                            string value = rdr.GetString(col);
                            Return_obj.AddValue(objAimKey, colName, value);
                        }
                    }
                }

                if (cmd.Connection.State == ConnectionState.Open)
                    cmd.Connection.Close();
                return Return_obj;
            }
        }

        /// <summary>
        /// Sets the import result of a main document from its own log record. A found record
        /// updates ObjectAttr05 with "ItemID/ItemRevision", queues the same value as a post action,
        /// and sets OK or a warning code. A missing record gives vA_0003 / ObjNotFoundInLog.
        /// </summary>
        public void SetImportResultToObject(ref ObjectData_cls ObjectData_p, ref Dictionary<string, MetaDataImportResultData> ImportResultsAsDict_p)
        {
            string aimKeyMain = ObjectData_p.ObjectPuid;
            try
            {
                // Lookup by dictionary key, which is the AIM key read from the log; the same
                // record may also be stored under its DSAimKey.
                var ResultFromImportLog = ImportResultsAsDict_p.FirstOrDefault(x => string.Compare(x.Key, aimKeyMain) == 0);
                if (ResultFromImportLog.Value is object)
                {
                    // here only Set Updates created
                    string tempVar = ResultFromImportLog.Value.ItemID + "/" + ResultFromImportLog.Value.ItemRevision;
                    if (!string.IsNullOrEmpty(tempVar))
                    {
                        // For a record with ItemID X and revision B the attribute becomes "X/B" in
                        // memory, and UpdateObjectAttributeForItemID queues the same value for the
                        // database.
                        ObjectData_p.ObjectAttr05 = tempVar;
                        UpdateObjectAttributeForItemID(ObjectData_p, tempVar);
                    }

                    Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "ImportResult", ResultFromImportLog.Value.AIMKey);
                    Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "ResMes", ResultFromImportLog.Value.ResultMsg);
                    Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "ITEMID", ResultFromImportLog.Value.ItemID);
                    Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "Revision", ResultFromImportLog.Value.ItemRevision);
                    Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "ExtMsg", ResultFromImportLog.Value.ExtendetMsg);
                    // A failed record gives vA_0002 with the log's result message and the warning
                    // flag; when the log had no ERROR text, a fixed message is used instead.
                    if (!ResultFromImportLog.Value.ResultOk)
                    {
                        JobManagerResultSections.ResultSec_cls @ref = ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key);
                        @ref.ResCode = "vA_0002";
                        @ref.ResMsg = ResultFromImportLog.Value.ResultMsg;
                        @ref.ResHasWRN = true;
                        if (string.IsNullOrEmpty(ResultFromImportLog.Value.ExtendetMsg.Trim()))
                            @ref.ResMsgExtendet.Append("Code: 919446 Ablagedatei nicht gefunden");
                        else
                            @ref.ResMsgExtendet.Append(ResultFromImportLog.Value.ExtendetMsg);
                    }
                    else
                    {
                        JobManagerResultSections.ResultSec_cls obj = ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key);
                        obj.SetDefaultOk();
                    }
                }
                else
                {
                    // No record under this key means the import did not report the object.
                    Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "ImportResult Not found", aimKeyMain);
                    JobManagerResultSections.ResultSec_cls @ref = ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key);
                    @ref.ResCode = "vA_0003";
                    @ref.ResMsg = "ObjNotFoundInLog";
                }
            }
            catch (Exception ex)
            {
                // Exceptions here only set vA-0001 / ERR without a message, and execution
                // continues with the end time below.
                JobManagerResultSections.ResultSec_cls @ref = ObjectData_p.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key);
                @ref.ResCode = "vA-0001";
                @ref.ResMsg = "ERR";
            }

            ObjectData_p.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
        }

        /// <summary>
        /// Turns import log lines into MetaDataImportResultData records keyed by AIM key. The key
        /// pattern depends on the sub-action and can be overridden by the flags. Each record is
        /// built from the lines that follow a FOUND ITEM or CREATED ITEM line. Records are only
        /// added for keys not yet present, so across several calls on the same dictionary the first
        /// record for a key wins.
        /// </summary>
        private void ImportLogfileEval(List<string> LogFileLines_p, ref Dictionary<string, MetaDataImportResultData> ImportResultsAsDict_p, bool NebenDocs, bool SetItemRegex = false, bool FindDSviaMainKey = false)
        {
            Regex RegEx_ID;
            switch (CLAs_Obj.SubAction_Enum)
            {
                case CLAs_cls.SubAction_Enums.EVAL_ImportMetaData:
                    {
                        // Metadata key pattern: for "Setting ITEM: x ,a4_aimkey=123.45,next" the
                        // AIMKey group is "123.45", ending at the first comma, whitespace or line
                        // end. The space before ",a4_aimkey=" is required.
                        RegEx_ID = new Regex(@"^((Setting ITEM. .*? ,a4_aimkey= *?)(?<AIMKey>[+-]?\d.*?)((,)|($)|(\s)))", RegexOptions.IgnoreCase);
                        break;
                    }

                case CLAs_cls.SubAction_Enums.EVAL_ImportXRef:
                    {
                        // Xref key pattern with two alternatives that both fill AIMKey: "Setting
                        // PSE x,A4_mig_child=12.3," gives "12.3", and "Setting DS1:
                        // x,a4_aimkey=45.6 " gives "45.6". Both require digits, a dot and digits.
                        RegEx_ID = new Regex(@"^((Setting PSE .*?,A4_mig_child= *?)(?<AIMKey>[+-]?\d+\.\d+)((,)|($)|(\s)))|((Setting DS\d. .*?,a4_aimkey=)(?<AIMKey>[+-]?\d+\.\d+)((,)|($)|(\s)))", RegexOptions.IgnoreCase);
                        break;
                    }

                default:
                    {
                        // Other sub-actions have no key pattern, so nothing is parsed and the
                        // dictionary is left unchanged.
                        Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Unknown SubAction");
                        return;
                    }
            }

            // The overrides are checked in order and the last true flag wins: FindDSviaMainKey
            // over SetItemRegex over NebenDocs. The NebenDocs pattern reads the key from "Setting
            // DS<digit>" lines; the SetItemRegex pattern is the metadata item pattern, which lets
            // xref sections be keyed by their item lines.
            if (NebenDocs)
                RegEx_ID = new Regex(@"^((Setting DS\d. .*?,a4_aimkey= *?)(?<AIMKey>[+-]?\d.*?)((,)|($)|(\s)))", RegexOptions.IgnoreCase);
            if (SetItemRegex)
                RegEx_ID = new Regex(@"^((Setting ITEM. .*? ,a4_aimkey= *?)(?<AIMKey>[+-]?\d.*?)((,)|($)|(\s)))", RegexOptions.IgnoreCase);
            // Unlike the others, this pattern is not anchored to the line start and is
            // case-sensitive: "... NO DATASET FOUND USING KEY VALUE=12.3 ..." gives "12.3".
            if (FindDSviaMainKey)
                RegEx_ID = new Regex(@"(NO DATASET FOUND USING KEY VALUE=)(?<AIMKey>[+-]?\d.*?)((,)|($)|(\s))");
            // Shared patterns: "--- Result : done" gives the ResultMessage "done" after trimming,
            // and "ERROR: text" gives the ErrorMessage "text". A matched result line is what
            // closes a record below.
            var RegEx_ResultMsg = new Regex(@"^(--- .*? :)(?<ResultMessage> .*)", RegexOptions.IgnoreCase);
            var RegEx_ErrorMsg = new Regex(@"^(ERROR:)(?<ErrorMessage>.*)", RegexOptions.IgnoreCase);
            // Each FOUND ITEM or CREATED ITEM line starts its own forward scan, so a line can be
            // read by several scans; records are never shared between scans.
            for (int i = 0, loopTo = LogFileLines_p.Count - 1; i <= loopTo; i++)
            {
                // line with item info
                if (LogFileLines_p[i].ToLower().Contains("FOUND ITEM ".ToLower()))
                {
                    // The ItemID group takes the text between "FOUND ITEM " and the first " via",
                    // so "FOUND ITEM 4711 via key" gives "4711". The revision group takes the rest
                    // of a "FOUND LATEST ITEMREVISION" line, so "FOUND LATEST ITEMREVISION B"
                    // gives "B".
                    var RegEx_ItemID = new Regex(@"^(FOUND ITEM .*?)(?<ItemID>.*?) via", RegexOptions.IgnoreCase);
                    var RegEx_ItemRev = new Regex(@"^(FOUND LATEST ITEMREVISION .*?)(?<ItemRevision>.*)", RegexOptions.IgnoreCase);
                    var LogObj = new MetaDataImportResultData();
                    // The inner scan starts at the FOUND ITEM line itself and runs toward the end
                    // of the log. Each matching line overwrites the field it fills, so the record
                    // keeps the values of the last matching line before it is closed.
                    int start = i;
                    int end = LogFileLines_p.Count - 1;
                    for (int k = start, loopTo1 = end; k <= loopTo1; k++)
                    {
                        var MatchItemID = RegEx_ItemID.Match(LogFileLines_p[k]);
                        if (MatchItemID.Success)
                            LogObj.ItemID = MatchItemID.Groups["ItemID"].ToString().Trim();
                        var MatchKey = RegEx_ID.Match(LogFileLines_p[k]);
                        if (MatchKey.Success)
                            LogObj.AIMKey = MatchKey.Groups["AIMKey"].ToString().Trim();
                        // The DS key in this branch needs digits, a dot and digits, without a
                        // sign; the record is also stored under this key.
                        var RegEx_DsID = new Regex(@"^(Setting DS\d. .*?,a4_aimkey= *?)(?<AIMKey>\d+\.\d+)((,)|($)|(\s))", RegexOptions.IgnoreCase);
                        var MatchDsID = RegEx_DsID.Match(LogFileLines_p[k]);
                        if (MatchDsID.Success)
                            LogObj.DSAimKey = MatchDsID.Groups["AIMKey"].ToString().Trim();
                        var MatchResult = RegEx_ResultMsg.Match(LogFileLines_p[k]);
                        if (MatchResult.Success)
                            LogObj.ResultMsg = MatchResult.Groups["ResultMessage"].ToString().Trim();
                        var MatchRev = RegEx_ItemRev.Match(LogFileLines_p[k]);
                        if (MatchRev.Success)
                            LogObj.ItemRevision = MatchRev.Groups["ItemRevision"].ToString().Trim();
                        var MatchError = RegEx_ErrorMsg.Match(LogFileLines_p[k]);
                        if (MatchError.Success)
                            LogObj.ExtendetMsg = MatchError.Groups["ErrorMessage"].ToString().Trim();

                        // wenn das ResultMsg.Success dahinter steht, dann wird der GlobalFail Value nicht gesetzt
                        if (MatchResult.Success && !string.IsNullOrEmpty(LogObj.AIMKey))
                        {
                            // und ImportResultsAsDict_p aufgebaut 2mal für enthält oder nicht enthält check
                            if (!ImportResultsAsDict_p.ContainsKey(LogObj.AIMKey))
                            {
                                // The first record stored for a key is kept; later records with
                                // the same key, from this call or later ones, are dropped.
                                ImportResultsAsDict_p.Add(LogObj.AIMKey, LogObj);
                            }

                            // The same record object is also stored under its DSAimKey when that
                            // key is set and not yet present, so a lookup by either key finds it.
                            if (!string.IsNullOrEmpty(LogObj.DSAimKey) && !ImportResultsAsDict_p.ContainsKey(LogObj.DSAimKey))
                            {
                                ImportResultsAsDict_p.Add(LogObj.DSAimKey, LogObj);
                            }

                            // A record closes at the first result line after a key has been found.
                            // A result line seen before any key does not close it, so the scan
                            // reads on into the following lines; a record that never reaches such
                            // a line is discarded.
                            break;
                        }
                    }
                }
                else if (LogFileLines_p[i].ToLower().Contains("CREATED ITEM ".ToLower()))
                {
                    var LogObj = new MetaDataImportResultData();
                    // CREATED ITEM lines take everything after those words as ItemID, so "CREATED
                    // ITEM 4711" gives "4711" after trimming; "CREATED REVISION A" gives the
                    // revision "A". The rest of the scan works as in the FOUND ITEM branch.
                    var RegEx_ItemInfo = new Regex(@"^(CREATED ITEM)(?<ItemID>.*)", RegexOptions.IgnoreCase);
                    var RegEx_ItemRevInfo = new Regex(@"^(CREATED REVISION .*?)(?<ItemRevision>.*)", RegexOptions.IgnoreCase);
                    int start = i;
                    int end = LogFileLines_p.Count - 1;
                    for (int k = start, loopTo2 = end; k <= loopTo2; k++)
                    {
                        var MatchItemID = RegEx_ItemInfo.Match(LogFileLines_p[k]);
                        if (MatchItemID.Success)
                            LogObj.ItemID = MatchItemID.Groups["ItemID"].ToString().Trim();
                        var MatchKey = RegEx_ID.Match(LogFileLines_p[k]);
                        if (MatchKey.Success)
                            LogObj.AIMKey = MatchKey.Groups["AIMKey"].ToString().Trim();
                        // This DS pattern differs from the one in the FOUND ITEM branch: the key
                        // must be followed by a comma, so a key at the line end is not taken, and
                        // any text from the first digit up to that comma belongs to the key.
                        var RegEx_DsID = new Regex(@"^(Setting DS\d. .*?,a4_aimkey= *?)(?<AIMKey>\d.*?),", RegexOptions.IgnoreCase);
                        var MatchDsID = RegEx_DsID.Match(LogFileLines_p[k]);
                        if (MatchDsID.Success)
                            LogObj.DSAimKey = MatchDsID.Groups["AIMKey"].ToString().Trim();
                        var MatchResult = RegEx_ResultMsg.Match(LogFileLines_p[k]);
                        if (MatchResult.Success)
                            LogObj.ResultMsg = MatchResult.Groups["ResultMessage"].ToString().Trim();
                        var MatchRev = RegEx_ItemRevInfo.Match(LogFileLines_p[k]);
                        if (MatchRev.Success)
                            LogObj.ItemRevision = MatchRev.Groups["ItemRevision"].ToString().Trim();
                        var MatchError = RegEx_ErrorMsg.Match(LogFileLines_p[k]);
                        if (MatchError.Success)
                            LogObj.ExtendetMsg = MatchError.Groups["ErrorMessage"].ToString().Trim();

                        // wenn das ResultMsg.Success dahinter steht, dann wird der GlobalFail Value nicht gesetzt
                        if (MatchResult.Success && !string.IsNullOrEmpty(LogObj.AIMKey))
                        {
                            // und ImportResultsAsDict_p aufgebaut 2mal für enthält oder nicht enthält check
                            if (!ImportResultsAsDict_p.ContainsKey(LogObj.AIMKey))
                            {
                                ImportResultsAsDict_p.Add(LogObj.AIMKey, LogObj);
                            }

                            if (!string.IsNullOrEmpty(LogObj.DSAimKey) && !ImportResultsAsDict_p.ContainsKey(LogObj.DSAimKey))
                            {
                                ImportResultsAsDict_p.Add(LogObj.DSAimKey, LogObj);
                            }

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks the export step's exit code first. Any value other than "0" is turned into a
        /// reason text that is written to every object, and the method returns without evaluating
        /// files. With "0" the export files are evaluated for the sub-action.
        /// </summary>
        private void RunEvalMetaDataExportProcess()
        {
            Tools.PrintLineWithHeaderText(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Start Export Eval");
            string Reason;
            if (string.Compare(CLAs_Obj.PSPExportErrorlevel, "0", false) != 0)
            {
                // A null error level also takes this path, since it does not compare equal to "0",
                // and then reaches the default reason "ERROR" through the ?? "" fallback. For
                // "-21" every object gets the input-file reason with ResCode "-21" and ResMsg ERR.
                switch (CLAs_Obj.PSPExportErrorlevel ?? "")
                {
                    case "-2":
                        {
                            Reason = "not less then 4 parameters allowed";
                            break;
                        }

                    case "-20":
                        {
                            Reason = "Params(0) <function name> not allowed";
                            break;
                        }

                    case "-21":
                        {
                            Reason = "Params(1) <input file> not found or access denied";
                            break;
                        }

                    case "-22":
                        {
                            Reason = "Params(2) <output folder> not exists or access denied";
                            break;
                        }

                    case "-23":
                        {
                            Reason = "Params(3) <timestamp> is not numeric";
                            break;
                        }

                    case "-24":
                        {
                            Reason = "Params(4) <outputfile> directory not exists or access denied";
                            break;
                        }

                    case "-3":
                        {
                            Reason = "SQL-login failed: ceck PSP logging info into XML config file";
                            break;
                        }

                    case "-31":
                        {
                            Reason = "SQL-connection failed: check PSP logging info into XML config file!";
                            break;
                        }

                    default:
                        {
                            Reason = "ERROR";
                            break;
                        }
                }

                // The reason goes into ProcessResultMsg and the raw exit code into the export
                // section's ResCode; the import sections are not touched here.
                foreach (ObjectData_cls ObjectData in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    ObjectData.ProcessData_Obj.ProcessResultMsg = Reason;
                    JobManagerResultSections.ResultSec_cls obj = ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(PSPExportRSec.Key);
                    obj.ResCode = CLAs_Obj.PSPExportErrorlevel;
                    obj.ResMsg = "ERR";
                }

                return;
            }

            // Metadata sub-actions build MetaDataExport per object; xref sub-actions build it per
            // main document and add BOM counts. Other sub-actions do nothing here.
            switch (CLAs_Obj.SubAction_Enum)
            {
                case var case15 when case15 == CLAs_cls.SubAction_Enums.EVAL_ExportMetaData:
                case var case16 when case16 == CLAs_cls.SubAction_Enums.EVAL_ImportMetaData:
                    {
                        EvalMetaDataExport();
                        break;
                    }

                case var case17 when case17 == CLAs_cls.SubAction_Enums.EVAL_ExportXRef:
                case var case18 when case18 == CLAs_cls.SubAction_Enums.EVAL_ImportXRef:
                    {
                        EvalXrefExport();
                        // set bomcount
                        foreach (var MetaDataExportObject in MetaDataExport)
                        {
                            // A foreach variable cannot be passed by ref, so a local copy of the
                            // reference is passed; countPartsInBom sets count on the same entry
                            // object.
                            var MetaDataExportObject_w = MetaDataExportObject;
                            countPartsInBom(ref MetaDataExportObject_w);
                        }

                        break;
                    }
            }

            Tools.PrintLineWithHeaderText(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "End Export Eval");
        }

        /// <summary>
        /// Counts how often the entry's PartAimKey follows "St" in the export BOM file, which is
        /// the first file in the export folder whose lower-case path contains "03_xref.part.part_".
        /// For text with "St 12.3" twice the count is 2. The key goes into the pattern as it is, so
        /// its dot matches any character. Entries without PartAimKey keep their count, and the file
        /// is read again for every entry.
        /// </summary>
        private void countPartsInBom(ref MetaDataExportResultData MetaDataExportObject)
        {
            string file = Directory.EnumerateFiles(Path.Combine(CLAGlobal.Instance.JobRoot_DP, ExportFolderName)).FirstOrDefault(x => x.ToLower().Contains(@"03_xref.part.part_"));
            var BomFile = new JF_FileProcessing_cls(file);
            BomFile.FileReadAllText();
            if (!string.IsNullOrEmpty(MetaDataExportObject.PartAimKey))
            {
                var matches = Regex.Matches(BomFile.ListOfString_TextString, string.Format(@"St(\s)*({0})(\s)*", MetaDataExportObject.PartAimKey.Trim()));
                MetaDataExportObject.count = matches.Count;
            }
        }

        /// <summary>
        /// For xref sub-actions only main documents, those with a non-empty ObjectName, are
        /// evaluated. Their part objects are read from the database, given copies of the result
        /// sections and an export result that mirrors the main document's, and collected without
        /// duplicates by ObjectPuid. They are added to the job after the loop, so the collection
        /// being enumerated is not changed inside it.
        /// </summary>
        private void EvalXrefExport()
        {
            var filesToAdd = new List<ObjectData_cls>();
            foreach (var ObjectData in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values.Where(x => !string.IsNullOrEmpty(x.ObjectName)))
            {
                var MetaDataExportResultData = EvaluateExportLogs(ObjectData);
                // An entry is added only for a new AIMKEY, so evaluating the same document again
                // does not duplicate it.
                if (!MetaDataExport.Any(x => x.AIMKEY == MetaDataExportResultData.AIMKEY))
                    MetaDataExport.Add(MetaDataExportResultData);
                // search for part in objects due to m_position information
                if (!string.IsNullOrEmpty(MetaDataExportResultData.PartAimKey))
                {
                    var PartObj = new ObjectData_cls();
                    if (!CLAGlobal.Instance.Test)
                    {
                        MetaDataExportResultData NoMetaData = null;
                        NebenDokument NoNebenDok = null;
                        // The part is fetched with null targets, so getObjectByPUID only returns a
                        // new object; after a failed lookup that object has none of its fields
                        // filled.
                        PartObj = getObjectByPUID(MetaDataExportResultData.PartAimKey, ObjectData.ObjectFromSiteID, ref NoMetaData, ref NoNebenDok);
                        Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "SQLID", PartObj.Objects_tbl_ID);
                        Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "AIMKEY", PartObj.ObjectPuid);
                        Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "CLIName", PartObj.ObjectCliName);
                        Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "ObjectClass", PartObj.ObjectClass);
                        Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "ObjectType", PartObj.ObjectType);
                        Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "ItemID", PartObj.ObjectAttr05);
                    }
                    else
                    {
                        // Test mode uses placeholder values and marks the part as AP, which sends
                        // later xref checks of this part into the child branch of
                        // SetXRefResultToObject.
                        PartObj.Objects_tbl_ID = new Guid("00000000-0000-0000-0000-000000000000");
                        PartObj.ObjectCliName = "ObjectCliName";
                        PartObj.ObjectFromSiteID = "ObjectFromSiteID";
                        PartObj.ObjectClass = "ObjectClass";
                        PartObj.ObjectType = "ObjectType";
                        PartObj.ObjectUgMaster_Type = "AP";
                    }

                    // Gives the new object the template's sections, which the ResSecGet calls
                    // below read.
                    PartObj.ProcessData_Obj.ResGroupCopyAdd(ref ResGroupDefault, true, false);
                    // The part's export result follows the main document's ExportOK: OK, or
                    // vA-0004 / NoExpData.
                    if (MetaDataExportResultData.ExportOK)
                    {
                        Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "Export ", MetaDataExportResultData.PartAimKey);
                        JobManagerResultSections.ResultSec_cls @ref = PartObj.ProcessData_Obj.ResGroups.Default.ResSecGet(PSPExportRSec);
                        @ref.SetDefaultOk();
                    }
                    else
                    {
                        Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Export ", MetaDataExportResultData.PartAimKey);
                        JobManagerResultSections.ResultSec_cls @ref = PartObj.ProcessData_Obj.ResGroups.Default.ResSecGet(PSPExportRSec);
                        @ref.ResCode = "vA-0004";
                        @ref.ResMsg = "NoExpData";
                    }

                    if (!filesToAdd.Any(x => x.ObjectPuid == PartObj.ObjectPuid))
                    {
                        filesToAdd.Add(PartObj);
                    }
                }
            }

            foreach (var file in filesToAdd)
            {
                // AddObjectTry reports whether the object was taken into the job, and the success
                // message is printed only then.
                if (CLAGlobal.Instance.JobData1ToProcess.AddObjectTry(file))
                {
                    Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, file.ObjectPuid + " sucessfully added to the Job");
                }
            }
        }

        /// <summary>
        /// For metadata sub-actions every job object is evaluated; afterwards part and
        /// secondary-document objects are built from the stored entries and added to the job once
        /// the first loop has finished. Unlike EvalXrefExport, no database query is made here,
        /// because the part and secondary-document fields were filled during
        /// EvalExportRunForObject.
        /// </summary>
        private void EvalMetaDataExport()
        {
            // Search for MetaData Files and Evaluate
            foreach (var ObjectData in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                // Local copy, because a foreach variable cannot be passed by ref.
                var ObjectData_w = ObjectData;
                EvalExportRunForObject(ref ObjectData_w);
            }
            // check if One of the eported MetaDataExport objects has parts included to export them if needed
            Tools.PrintLineWithHeaderText(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Insert PartObjects + SecDocs into the Job if needed");
            foreach (var MetaDataExportObject in MetaDataExport)
            {
                if (!string.IsNullOrEmpty(MetaDataExportObject.PartAimKey))
                {
                    Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, '-');
                    Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "MainDoc", MetaDataExportObject.AIMKEY);
                    Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "PartObj", MetaDataExportObject.PartAimKey);
                    Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "SQLID", MetaDataExportObject.SQL_ID);
                    Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "AIMKEY", MetaDataExportObject.AIMKEY);
                    Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "CLIName", MetaDataExportObject.PartCLIName);
                    Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "ObjectClass", MetaDataExportObject.PartObjectClass);
                    Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "ObjectType", MetaDataExportObject.PartObjectType);
                    var PartObj = new ObjectData_cls();
                    // An entry without SQL_ID is skipped, since the Guid constructor below needs
                    // parsable text.
                    if (string.IsNullOrEmpty(MetaDataExportObject.SQL_ID))
                    {
                        Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Guid is null", MetaDataExportObject.PartAimKey);
                        continue;
                    }

                    PartObj.Objects_tbl_ID = new Guid(MetaDataExportObject.SQL_ID);
                    PartObj.ObjectPuid = MetaDataExportObject.PartAimKey;
                    PartObj.ObjectCliName = MetaDataExportObject.PartCLIName;
                    PartObj.ObjectFromSiteID = MetaDataExportObject.PartFromSiteID;
                    PartObj.ObjectClass = MetaDataExportObject.PartObjectClass;
                    PartObj.ObjectType = MetaDataExportObject.PartObjectType;
                    PartObj.ProcessData_Obj.ResGroupCopyAdd(ref ResGroupDefault, true, false);
                    // As for xref parts, the part's export result mirrors the main document's
                    // ExportOK.
                    if (MetaDataExportObject.ExportOK)
                    {
                        Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "Export ", MetaDataExportObject.PartAimKey);
                        JobManagerResultSections.ResultSec_cls @ref = PartObj.ProcessData_Obj.ResGroups.Default.ResSecGet(PSPExportRSec);
                        @ref.SetDefaultOk();
                    }
                    else
                    {
                        Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Export ", MetaDataExportObject.PartAimKey);
                        JobManagerResultSections.ResultSec_cls @ref = PartObj.ProcessData_Obj.ResGroups.Default.ResSecGet(PSPExportRSec);
                        @ref.ResCode = "vA-0004";
                        @ref.ResMsg = "NoExpData";
                    }

                    if (CLAGlobal.Instance.JobData1ToProcess.AddObjectTry(PartObj))
                    {
                        Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, MetaDataExportObject.PartAimKey + " sucessfully added to the Job");
                    }
                }

                // Secondary documents are processed for every entry, including entries without a
                // part. Their export result comes from the NebenDokument's own ExportOK, which
                // EvaluateExportLogs sets when it creates the document; failures use vA_0005.
                foreach (var NebenDok in MetaDataExportObject.NebenDokumente)
                {
                    Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "NebenDok", NebenDok.AIMKEY);
                    Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "SQLID", NebenDok.SQL_ID);
                    Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "AIMKEY", NebenDok.AIMKEY);
                    Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "CLIName", NebenDok.CLIName);
                    Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "ObjectClass", NebenDok.ObjectClass);
                    Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "ObjectType", NebenDok.ObjectType);
                    var NDObj = new ObjectData_cls();
                    if (string.IsNullOrEmpty(NebenDok.SQL_ID))
                        NebenDok.SQL_ID = new Guid().ToString();
                    NDObj.Objects_tbl_ID = new Guid(NebenDok.SQL_ID);
                    NDObj.ObjectPuid = NebenDok.AIMKEY;
                    NDObj.ObjectCliName = NebenDok.CLIName;
                    NDObj.ObjectFromSiteID = NebenDok.FromSiteID;
                    NDObj.ObjectClass = NebenDok.ObjectClass;
                    NDObj.ObjectType = NebenDok.ObjectType;
                    NDObj.ProcessData_Obj.ResGroupCopyAdd(ref ResGroupDefault, true, false);
                    if (NebenDok.ExportOK)
                    {
                        Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "Export ", NebenDok.AIMKEY);
                        JobManagerResultSections.ResultSec_cls @ref = NDObj.ProcessData_Obj.ResGroups.Default.ResSecGet(PSPExportRSec);
                        @ref.SetDefaultOk();
                    }
                    else
                    {
                        Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Export ", NebenDok.AIMKEY);
                        JobManagerResultSections.ResultSec_cls @ref = NDObj.ProcessData_Obj.ResGroups.Default.ResSecGet(PSPExportRSec);
                        @ref.ResCode = "vA_0005";
                        @ref.ResMsg = "NoExpData";
                    }

                    // Only secondary documents with a non-blank site ID are added to the job.
                    if (!string.IsNullOrEmpty(NDObj.ObjectFromSiteID.Trim()))
                    {
                        if (CLAGlobal.Instance.JobData1ToProcess.AddObjectTry(NDObj))
                        {
                            Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, NebenDok.AIMKEY + " sucessfully added to the Job");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Evaluates one object's export files and stores the entry. When a PartAimKey was found,
        /// getObjectByPUID fills the entry's Part fields and SQL_ID. For objects whose ObjectAttr01
        /// starts with aim.doc.eng, the secondary documents are filled the same way. The entry is
        /// appended to MetaDataExport without a duplicate check.
        /// </summary>
        private void EvalExportRunForObject(ref ObjectData_cls ObjectData_p)
        {
            var MetaDataExportResultData = EvaluateExportLogs(ObjectData_p);
            string FromSiteId = ObjectData_p.ObjectFromSiteID;
            if (!string.IsNullOrEmpty(MetaDataExportResultData.PartAimKey))
            {
                if (!CLAGlobal.Instance.Test)
                {
                    NebenDokument NoNebenDok = null;
                    // The entry is passed as the metadata target, so a successful lookup writes
                    // SQL_ID and the Part fields into it; the returned object is not used.
                    getObjectByPUID(MetaDataExportResultData.PartAimKey, FromSiteId, ref MetaDataExportResultData, ref NoNebenDok);
                    Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Set Part properties");
                }
                else
                {
                    var PartObj = new NebenDokument();
                    MetaDataExportResultData.SQL_ID = "00000000-0000-0000-0000-000000000000";
                    MetaDataExportResultData.PartCLIName = "ObjectCliName";
                    MetaDataExportResultData.PartFromSiteID = "ObjectFromSiteID";
                    MetaDataExportResultData.PartObjectClass = "ObjectClass";
                    MetaDataExportResultData.PartObjectType = "ObjectType";
                }
            }

            // Secondary documents are filled from the database only for objects whose ObjectAttr01
            // starts with aim.doc.eng, compared in lower case.
            if (ObjectData_p.ObjectAttr01.ToLower().StartsWith("aim.doc.eng"))
            {
                foreach (var NebenDok in MetaDataExportResultData.NebenDokumente)
                {
                    if (!CLAGlobal.Instance.Test)
                    {
                        MetaDataExportResultData NoMetaData = null;
                        var NebenDokument_w = NebenDok;
                        // NebenDokument is a reference type, so the local copy passed by ref still
                        // points to the list element, and the lookup fills that element.
                        getObjectByPUID(NebenDok.AIMKEY, FromSiteId, ref NoMetaData, ref NebenDokument_w);
                    }
                    else
                    {
                        var PartObj = new NebenDokument();
                        NebenDok.SQL_ID = "00000000-0000-0000-0000-000000000000";
                        NebenDok.CLIName = "ObjectCliName";
                        NebenDok.FromSiteID = "ObjectFromSiteID";
                        NebenDok.ObjectClass = "ObjectClass";
                        NebenDok.ObjectType = "ObjectType";
                    }
                }
            }

            MetaDataExport.Add(MetaDataExportResultData);
        }

        private DataRow getObjectByPUID_V1(string PartAIMKEY_p, string SiteID)
        {
            Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "getPartObjectByPUID", PartAIMKEY_p);
            var Return_Obj = new JF_Return_cls();
            DataTable dt = null;
            using (var SqlCommand_Obj = Datasource_Obj.CreateCommandNew())
            {
                SqlCommand_Obj.CommandType = CommandType.Text;
                SqlCommand_Obj.ParameterAddNew("@AIMKey", PartAIMKEY_p);
                SqlCommand_Obj.ParameterAddNew("@SiteID", SiteID);
                SqlCommand_Obj.CommandText = "Select * from dbo.Objects_tbl with (nolock) where ObjectPuid=@AIMKey and ObjectFromSiteID=@SiteID";
                Return_Obj.ErrUp = VALSALOR.Tools.JF_Tools.BooleanTrueFalseToggle(Datasource_Obj.cmdFillDataTable(SqlCommand_Obj, ref dt));
            }

            if (Return_Obj.ErrUp)
            {
                Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "SQLMESSAGE", Return_Obj.ErrMsg);
            }

            return dt.Rows[0];
        }

        /// <summary>
        /// Looks up a dataset row by AIM key and site through Objects_tbl_GetDS and copies it into
        /// a new ObjectData_cls. Each non-null target also receives the table ID as text, the CLI
        /// name, site, class and type. On failure the targets are untouched and an empty object is
        /// returned.
        /// </summary>
        private VALSALOR.PlmJobManager.JobServer.ObjectData_cls getObjectByPUID(string PartAIMKEY_p, string SiteID, [Optional, DefaultParameterValue(null)] ref MetaDataExportResultData MetaDataExportResultData_r, [Optional, DefaultParameterValue(null)] ref NebenDokument NebenDokument_r)
        {
            Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "getPartObjectByPUID", PartAIMKEY_p);
            var ObjectData_w = new ObjectData_cls();
            var Datasets_and_Irs_Obj = new Datasets_and_Irs_cls();
            var DsResult_Obj = new Datasets_and_Irs_cls();
            Datasets_and_Irs_Obj.ObjectPuid = PartAIMKEY_p;
            Datasets_and_Irs_Obj.ObjectFromSiteID = SiteID;
            Datasets_and_Irs_Obj.ObjectClass = ObjectClass_enum.DS;
            DsResult_Obj = Datasource_Obj.Objects_tbl_GetDS(ref Datasets_and_Irs_Obj, false);
            if (DsResult_Obj.Result_Obj_r.ResultIsEverythingOk)
            {
                ObjectData_w.Objects_tbl_ID = DsResult_Obj.Id;
                ObjectData_w.ObjectPuid = DsResult_Obj.ObjectPuid;
                ObjectData_w.ObjectCliName = DsResult_Obj.ObjectCliName;
                ObjectData_w.ObjectFromSiteID = DsResult_Obj.ObjectFromSiteID;
                ObjectData_w.ObjectClass = DsResult_Obj.ObjectClass.ToString();
                ObjectData_w.ObjectUgMaster_Type = DsResult_Obj.ObjectUgMaster_Type;
                ObjectData_w.ObjectType = DsResult_Obj[""];
                ObjectData_w.ObjectAttr05 = DsResult_Obj.ObjectAttr05.DsAttr;
                if (MetaDataExportResultData_r is object)
                {
                    MetaDataExportResultData_r.SQL_ID = ObjectData_w.Objects_tbl_ID.ToString();
                    MetaDataExportResultData_r.PartCLIName = ObjectData_w.ObjectCliName;
                    MetaDataExportResultData_r.PartFromSiteID = ObjectData_w.ObjectFromSiteID;
                    MetaDataExportResultData_r.PartObjectClass = ObjectData_w.ObjectClass.ToString();
                    MetaDataExportResultData_r.PartObjectType = ObjectData_w.ObjectType;
                }

                if (NebenDokument_r is object)
                {
                    NebenDokument_r.SQL_ID = ObjectData_w.Objects_tbl_ID.ToString();
                    NebenDokument_r.CLIName = ObjectData_w.ObjectCliName;
                    NebenDokument_r.FromSiteID = ObjectData_w.ObjectFromSiteID;
                    NebenDokument_r.ObjectClass = ObjectData_w.ObjectClass.ToString();
                    NebenDokument_r.ObjectType = ObjectData_w.ObjectType;
                }
            }
            else
            {
                Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "getPartObjectByPUID ERR", "cannot get data: " + PartAIMKEY_p);
                Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, "Exception", VALSALOR.Tools.JF_ErrHandler_cls.MyAppl_ExToStr(VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, DsResult_Obj.Result_Obj_r.Ex, "getPartObjectByPUID ERR"));
            }

            return ObjectData_w;
        }

        /// <summary>
        /// Returns the direct cross references of a document: rows of the table function for the
        /// key, limited to level 1 and RelationID AIM.XREF.DOC.ENG. In test mode a table with just
        /// the ChildAIMKey column is built instead of querying.
        /// </summary>
        private DataTable getXRefByPUID(string PartAIMKEY_p, bool isPart = false)
        {
            Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "getXrefObjectsByPUID", PartAIMKEY_p);
            if (CLAGlobal.Instance.Test)
            {
                var dt = new DataTable("TableName");
                var dc = new DataColumn("ChildAIMKey");
                dc.DataType = Type.GetType("System.String");
                dt.Columns.Add(dc);
                dt.NewRow()["ChildAIMKey"] = "10519351.25278";
                return dt;
            }
            else
            {
                var Return_Obj = new JF_Return_cls();
                using (var SqlCommand_Obj = Datasource_Obj.CreateCommandNew())
                {
                    SqlCommand_Obj.CommandType = CommandType.Text;
                    SqlCommand_Obj.ParameterAddNew("@AIMKey", PartAIMKEY_p);
                    SqlCommand_Obj.ParameterAddNew("@RelId", "AIM.XREF.DOC.ENG");
                    SqlCommand_Obj.CommandText = "Select * from dbo.PSP_GetXRef_UDF(@AIMKey) where level = 1 and RelationID =@RelId";
                    var ReturnDataTable_w = Return_Obj.ReturnDataTable;
                    bool FillOk = Datasource_Obj.cmdFillDataTable(SqlCommand_Obj, ref ReturnDataTable_w);
                    Return_Obj.ReturnDataTable = ReturnDataTable_w;
                    // ErrUp is derived from the fill result through BooleanTrueFalseToggle. When
                    // it is set, the error branch prints the exception, and the table is returned
                    // as it is.
                    Return_Obj.ErrUp = VALSALOR.Tools.JF_Tools.BooleanTrueFalseToggle(FillOk);
                }

                if (Return_Obj.ErrUp)
                {
                    Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "getXrefObjectsByPUID ERR", "cannot get data: " + PartAIMKEY_p);
                    Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, "Exception", JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, Return_Obj.Ex, "getXrefObjectsByPUID ERR"));
                }
                else
                {
                    Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Found " + Return_Obj.ReturnDataTable.Rows.Count.ToString() + " xrefs ", PartAIMKEY_p);
                }

                return Return_Obj.ReturnDataTable;
            }
        }

        /// <summary>
        /// Same as getXRefByPUID, but for parts: the part table function is read without a level or
        /// relation filter.
        /// </summary>
        private DataTable getPartXRefByPUID(string PartAIMKEY_p)
        {
            Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "getPartXrefObjectsByPUID", PartAIMKEY_p);
            if (CLAGlobal.Instance.Test)
            {
                var dt = new DataTable("TableName");
                var dc = new DataColumn("ChildAIMKey");
                dc.DataType = Type.GetType("System.String");
                dt.Columns.Add(dc);
                dt.NewRow()["ChildAIMKey"] = "10519351.25278";
                return dt;
            }
            else
            {
                var Return_Obj = new JF_Return_cls();
                using (var SqlCommand_Obj = Datasource_Obj.CreateCommandNew())
                {
                    SqlCommand_Obj.CommandType = CommandType.Text;
                    SqlCommand_Obj.ParameterAddNew("@AIMKey", PartAIMKEY_p);
                    SqlCommand_Obj.CommandText = "Select * from dbo.PSP_GetPartXRef_UDF(@AIMKey)";
                    var ReturnDataTable_w = Return_Obj.ReturnDataTable;
                    bool FillOk = Datasource_Obj.cmdFillDataTable(SqlCommand_Obj, ref ReturnDataTable_w);
                    Return_Obj.ReturnDataTable = ReturnDataTable_w;
                    Return_Obj.ErrUp = VALSALOR.Tools.JF_Tools.BooleanTrueFalseToggle(FillOk);
                }

                if (Return_Obj.ErrUp)
                {
                    Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "getPartXrefObjectsByPUID ERR", "cannot get data: " + PartAIMKEY_p);
                    Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, "Exception", JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, Return_Obj.Ex, "getPartXrefObjectsByPUID ERR"));
                }
                else
                {
                    Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Found " + Return_Obj.ReturnDataTable.Rows.Count.ToString() + " xrefs for Part", PartAIMKEY_p);
                }

                return Return_Obj.ReturnDataTable;
            }
        }

        /// <summary>
        /// Queues an update of ObjectAttr05 for the object identified by its table ID and puid;
        /// nothing is written to the database here. Run writes the post-action data at the end
        /// through JobData4PostAction_Write.
        /// </summary>
        private void UpdateObjectAttributeForItemID(ObjectData_cls PartObj, string ItemID_p)
        {
            Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, string.Format("SetItemID {0}", ItemID_p), PartObj.ObjectPuid);
            var PostActionObj = new PostAction_cls(PartObj.Objects_tbl_ID, PartObj.ObjectPuid, PostActionEnum.Update);
            PostActionObj.ObjectDataToUpdate.Add(new ObjectDataToUpdate_cls("ObjectAttr05", ItemID_p));
            CLAs_Obj.Globals.JobData4PostAction.PostActions.Add(PostActionObj);
        }

        /// <summary>
        /// Searches the export .txt files for the object's AIM key. Secondary-document files add
        /// NebenDokument entries; every other file sets ExportOK when a line starts with the key
        /// and reads PartAimKey from the PART_AIMKEY column. The export section is then set to OK
        /// or to vA_0006 / ExpDataNotFound.
        /// </summary>
        private MetaDataExportResultData EvaluateExportLogs(ObjectData_cls MAIN_AIMKEY_p)
        {
            string[] ExludedFODs = new[] { "HISTORY", "XREF", "00" };
            var src = new DirectoryInfo(Path.Combine(CLAGlobal.Instance.JobRoot_DP, ExportFolderName));
            // Files whose names contain history, xref or 00_pspexportoutputlist in any case are
            // left out; the remaining ones are read in the order GetFiles returns them.
            var fileEntries_Info = src.GetFiles("*.txt").Where(x => !x.Name.ToLower().Contains("history")).Where(x => !x.Name.ToLower().Contains("xref")).Where(x => !x.Name.ToLower().Contains("00_pspexportoutputlist")).ToArray();
            var sortedList = new List<string>(fileEntries_Info.Select(x => x.FullName));
            // Accepts values that start with digits, a dot and digits, such as "123.45"; empty or
            // text cells are ignored.
            var rgx = new Regex("^(?<AIMKey>[0-9]+\\.[0-9]+)");
            var MetaDataExportObj = new MetaDataExportResultData(MAIN_AIMKEY_p.ObjectPuid);
            int keyColumn = -1;
            // '---search for MetaData
            Tools.PrintLineWithHeaderText(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Check if Export MetaData exists");
            foreach (string file in sortedList)
            {
                var DocEngMetadata = new JF_FileProcessing_cls(file);
                DocEngMetadata.FileReadAllText();
                var parser = new Microsoft.VisualBasic.FileIO.TextFieldParser(file);
                parser.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
                parser.Delimiters = new string[] { " " };
                // The second assignment replaces the first, so fields are split on tabs only;
                // quoted fields may contain tabs.
                parser.Delimiters = new string[] { "\t" };
                parser.HasFieldsEnclosedInQuotes = true;
                // Files whose names contain 07_doc.secondary in any case are secondary-document
                // files, keyed by the AIMKEY column.
                if (file.ToLower().Contains("07_DOC.SECONDARY".ToLower()))
                {
                    while (!parser.EndOfData)
                    {
                        try
                        {
                            // Rows are read until one contains the exact text AIMKEY, and its
                            // position becomes the key column. A malformed row triggers
                            // Debugger.Break, and the search goes on.
                            keyColumn = Array.IndexOf(parser.ReadFields(), "AIMKEY");
                            if (keyColumn >= 0)
                                break;
                        }
                        catch (Microsoft.VisualBasic.FileIO.MalformedLineException ex)
                        {
                            Debugger.Break();
                        }
                    }

                    // Any line that contains the main key counts, wherever the key appears; each
                    // such line is parsed on its own to read the key column.
                    foreach (string line in DocEngMetadata.ListOfString)
                    {
                        if (!line.Contains(MAIN_AIMKEY_p.ObjectPuid))
                            continue;
                        var neben_Doc = new NebenDokument();
                        neben_Doc.ExportOK = true;
                        if (keyColumn >= 0)
                        {
                            using (TextReader sr = new StringReader(line))
                            {
                                var parserfile = new Microsoft.VisualBasic.FileIO.TextFieldParser(sr);
                                parserfile.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
                                parserfile.Delimiters = new string[] { " " };
                                parserfile.Delimiters = new string[] { "\t" };
                                parserfile.HasFieldsEnclosedInQuotes = true;
                                while (!parserfile.EndOfData)
                                {
                                    try
                                    {
                                        var fileData = parserfile.ReadFields();
                                        if (rgx.Match(fileData[keyColumn]).Success)
                                        {
                                            // A secondary document is recorded only when the main
                                            // object's ObjectType is exactly S1-MainDoc, case
                                            // included; these files do not change ExportOK of the
                                            // main entry.
                                            if (string.Compare(MAIN_AIMKEY_p.ObjectType, "S1-MainDoc") == 0)
                                            {
                                                neben_Doc.AIMKEY = fileData[keyColumn];
                                                MetaDataExportObj.NebenDokumente.Add(neben_Doc);
                                                Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "NebenDok found", neben_Doc.AIMKEY);
                                            }
                                        }
                                    }
                                    catch (Microsoft.VisualBasic.FileIO.MalformedLineException ex)
                                    {
                                        Debugger.Break();
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without a header column, the first matching line ends the scan of
                            // this file, and no secondary documents are read from it.
                            break;
                        }
                    }
                }
                else
                {
                    while (!parser.EndOfData)
                    {
                        try
                        {
                            // For the other files, the header row is the first row with the exact
                            // text PART_AIMKEY.
                            keyColumn = Array.IndexOf(parser.ReadFields(), "PART_AIMKEY");
                            if (keyColumn >= 0)
                                break;
                        }
                        catch (Microsoft.VisualBasic.FileIO.MalformedLineException ex)
                        {
                            Debugger.Break();
                        }
                    }

                    foreach (string line in DocEngMetadata.ListOfString)
                    {
                        if (!line.StartsWith(MAIN_AIMKEY_p.ObjectPuid))
                            continue;
                        MetaDataExportObj.ExportOK = true;
                        Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Export MetaData found", MetaDataExportObj.ExportOK);
                        if (keyColumn >= 0)
                        {
                            using (TextReader sr = new StringReader(line))
                            {
                                var parserfile = new Microsoft.VisualBasic.FileIO.TextFieldParser(sr);
                                parserfile.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
                                parserfile.Delimiters = new string[] { " " };
                                parserfile.Delimiters = new string[] { "\t" };
                                parserfile.HasFieldsEnclosedInQuotes = true;
                                while (!parserfile.EndOfData)
                                {
                                    try
                                    {
                                        var fileData = parserfile.ReadFields();
                                        if (rgx.Match(fileData[keyColumn]).Success)
                                        {
                                            MetaDataExportObj.PartAimKey = fileData[keyColumn];
                                            Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Part found", MetaDataExportObj.PartAimKey);
                                        }
                                    }
                                    catch (Microsoft.VisualBasic.FileIO.MalformedLineException ex)
                                    {
                                        Debugger.Break();
                                    }
                                }
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }

                // The column is reset so that a file without a header does not reuse the previous
                // file's column.
                keyColumn = -1;
            }

            if (MetaDataExportObj.ExportOK)
            {
                JobManagerResultSections.ResultSec_cls @ref = MAIN_AIMKEY_p.ProcessData_Obj.ResGroups.Default.ResSecGet(PSPExportRSec);
                @ref.SetDefaultOk();
            }
            else
            {
                JobManagerResultSections.ResultSec_cls @ref = MAIN_AIMKEY_p.ProcessData_Obj.ResGroups.Default.ResSecGet(PSPExportRSec);
                @ref.ResCode = "vA_0006";
                @ref.ResMsg = "ExpDataNotFound";
            }

            Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, '.');
            return MetaDataExportObj;
        }

        /// <summary>
        /// Reads dataimport_&lt;TimeStamp&gt;.log from the import folder, parses its main section
        /// and, depending on the sub-action, further sections into one dictionary, then sets the
        /// results. Because records are only added under new keys, the order of the
        /// ImportLogfileEval calls decides which record wins for a duplicate key.
        /// </summary>
        private void RunEvalMetaDataImport()
        {
            Tools.PrintLineWithHeaderText(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Start Import Eval");
            var ImportResultsAsDict = new Dictionary<string, MetaDataImportResultData>();
            var MetaDataImportResult = new MetaDataImportResultData();
            string importfolder = Path.Combine(CLAGlobal.Instance.JobRoot_DP, ImportFolderName);
            string ImportLog_DPNE = Path.Combine(importfolder, @"dataimport_" + CLAs_Obj.TimeStamp + ".log");
            string ImportDSLog_DPNE = Path.Combine(importfolder, @"dataimport_" + CLAs_Obj.TimeStamp + "_file.log");
            if (!File.Exists(ImportLog_DPNE))
            {
                Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintWRN, JF_ToolsFile.ParsePath_NE(ImportLog_DPNE), "ImportLogFile not Found!");
                // Without the log, the objects are excused only when all of them are of type
                // s6-partnodocs and none has an ObjectAttr05 starting with A; for example, a
                // single s6-partnodocs object with ObjectAttr05 "X1" gets an OK import section.
                // Otherwise every object gets "ImportLogfile not found." appended, and no result
                // code is set.
                if (CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values.Any(x => x.ObjectType.ToLower() != "s6-partnodocs" | x.ObjectAttr05.Trim().ToUpper().StartsWith("A")))
                {
                    foreach (var obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                        obj.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key).ResMsgExtendet.Append("ImportLogfile not found.");
                }
                else
                {
                    Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, JF_ToolsFile.ParsePath_NE(ImportLog_DPNE), "Objects dont need to be executed");
                    foreach (var obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                    {
                        var @ref = obj.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key);
                        @ref.SetDefaultOk();
                    }
                }

                return;
            }

            var ImportLogFile = new JF_FileProcessing_cls(ImportLog_DPNE);
            ImportLogFile.FileReadAllText();
            // GetHauptDocLogs returns the opening section of the log up to the next "###" header
            // containing -log, and that section is parsed with the sub-action's own key pattern.
            var loglinesOfHauptdocEng = GetHauptDocLogs(ImportLogFile.ListOfString);
            ImportLogfileEval(loglinesOfHauptdocEng, ref ImportResultsAsDict, false);
            switch (CLAs_Obj.SubAction_Enum)
            {
                case var case19 when case19 == CLAs_cls.SubAction_Enums.EVAL_ImportMetaData:
                    {
                        var loglinesOfAttDocEng = GetNebenDokumenteLogFile(ImportLogFile.ListOfString);
                        if (loglinesOfAttDocEng.Count > 0)
                        {
                            // Secondary-document lines are keyed from their Setting DS lines.
                            ImportLogfileEval(loglinesOfAttDocEng, ref ImportResultsAsDict, true);
                        }

                        var loglinesOfMainDocNonMainEng = GetNonMainLogFile(ImportLogFile.ListOfString);
                        if (loglinesOfMainDocNonMainEng.Count > 0)
                        {
                            // The nonmain section is read twice, once keyed from Setting DS lines
                            // and once from NO DATASET FOUND lines, so either kind of line can
                            // produce a record.
                            ImportLogfileEval(loglinesOfMainDocNonMainEng, ref ImportResultsAsDict, true);
                            ImportLogfileEval(loglinesOfMainDocNonMainEng, ref ImportResultsAsDict, false, false, true);
                        }

                        // The optional _file.log is parsed last, so its records only fill keys
                        // that the main log did not provide.
                        if (File.Exists(ImportDSLog_DPNE))
                        {
                            var ImportDSLogFile = new JF_FileProcessing_cls(ImportDSLog_DPNE);
                            ImportDSLogFile.FileReadAllText();
                            var loglines = GetHauptDocLogs(ImportDSLogFile.ListOfString);
                            if (loglines.Count > 0)
                            {
                                ImportLogfileEval(loglines, ref ImportResultsAsDict, false, false, false);
                            }
                        }

                        setResults(ref ImportResultsAsDict, ImportLog_DPNE);
                        break;
                    }

                case var case20 when case20 == CLAs_cls.SubAction_Enums.EVAL_ImportXRef:
                    {
                        // Each xref section is found by its csv file name within the
                        // 05_XREF.DOC.ENG part of the log. The dsref, ipartstd and revref sections
                        // are parsed a second time with the item pattern, which adds records keyed
                        // from Setting ITEM lines.
                        var loglinesOfBOMXrefCSV = GetBOMXrefLogs(ImportLogFile.ListOfString);
                        if (loglinesOfBOMXrefCSV.Count > 0)
                        {
                            ImportLogfileEval(loglinesOfBOMXrefCSV, ref ImportResultsAsDict, false);
                        }

                        var loglinesOfDSXrefCSV = GetDSXrefLogs(ImportLogFile.ListOfString);
                        if (loglinesOfDSXrefCSV.Count > 0)
                        {
                            ImportLogfileEval(loglinesOfDSXrefCSV, ref ImportResultsAsDict, false);
                            ImportLogfileEval(loglinesOfDSXrefCSV, ref ImportResultsAsDict, false, true);
                        }

                        var loglinesOfIPartSTDXrefCSV = GetIPartSTDXrefLogs(ImportLogFile.ListOfString);
                        if (loglinesOfIPartSTDXrefCSV.Count > 0)
                        {
                            ImportLogfileEval(loglinesOfIPartSTDXrefCSV, ref ImportResultsAsDict, false);
                            ImportLogfileEval(loglinesOfIPartSTDXrefCSV, ref ImportResultsAsDict, false, true);
                        }

                        var loglinesOfREVXrefCSV = GetRevXrefLogs(ImportLogFile.ListOfString);
                        if (loglinesOfREVXrefCSV.Count > 0)
                        {
                            ImportLogfileEval(loglinesOfREVXrefCSV, ref ImportResultsAsDict, false);
                            ImportLogfileEval(loglinesOfREVXrefCSV, ref ImportResultsAsDict, false, true);
                        }

                        // The part BOM section is joined into one string so that occurrences per
                        // key can be counted; Strings.Len returns 0 for an empty or null string,
                        // which skips the counting.
                        string RefXrefDocEngLogs = GetBOMXrefPartLogs(ImportLogFile.ListOfString);
                        if (Strings.Len(RefXrefDocEngLogs) > 0)
                            countPartBomsInLog(RefXrefDocEngLogs, ref ImportResultsAsDict);
                        setXrefResult(ref ImportResultsAsDict, ImportLog_DPNE);
                        break;
                    }

                case var case21 when case21 == CLAs_cls.SubAction_Enums.EVAL_GetMetaDataTest:
                    {
                        setMetaDataTestResult(ref ImportResultsAsDict, ImportLog_DPNE);
                        break;
                    }
            }

            Tools.PrintLineWithHeaderText(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "End Import Eval");
        }

        /// <summary>
        /// First adds an empty record for every job object missing from the dictionary, then sets
        /// every record's count to the number of "A4_mig_parent=&lt;key&gt;" occurrences in the BOM
        /// text. For key 12.3 with two such entries the count is 2. The key goes into the pattern
        /// unescaped, so its dot matches any character. The placeholder records are visible to the
        /// lookups in setXrefResult.
        /// </summary>
        private void countPartBomsInLog(string RefXrefDocEngLogs, ref Dictionary<string, MetaDataImportResultData> ImportResultsAsDict)
        {
            foreach (var ObjectData in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                if (!ImportResultsAsDict.Any(x => string.Compare(x.Key, ObjectData.ObjectPuid) == 0))
                    ImportResultsAsDict.Add(ObjectData.ObjectPuid, new MetaDataImportResultData());
            }

            foreach (var ResKVP in ImportResultsAsDict)
            {
                var ResObj = ResKVP.Value;
                ResObj.count = Regex.Matches(RefXrefDocEngLogs, string.Format("A4_mig_parent={0}", ResKVP.Key)).Count;
            }
        }

        /// <summary>
        /// The first pass sets each object's import result. Main documents, those with a non-empty
        /// ObjectName, go through SetXRefResultToObject. Other objects that are the part of an
        /// exported main document are accepted when that main document is AP s3b-furengdocs or has
        /// an ObjectAttr05 starting with A; otherwise they are checked as parts. The second pass
        /// links each main document's result with its part's result.
        /// </summary>
        private void setXrefResult(ref Dictionary<string, MetaDataImportResultData> ImportResultsAsDict, string ImportLog_DPNE)
        {
            foreach (var ObjectData in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                var ObjectData_w = ObjectData;
                // wenn nicht hauptdoc:
                if (string.IsNullOrEmpty(ObjectData.ObjectName))
                {
                    // search corresponding hauptdoc
                    var MetaDataExportRes = MetaDataExport.FirstOrDefault(x => string.Compare(x.PartAimKey, ObjectData.ObjectPuid) == 0);
                    // wenn gefunden
                    if (MetaDataExportRes is object)
                    {
                        // oblk is the job object whose export entry names the current object as
                        // its part.
                        var oblk = CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values.FirstOrDefault(x => string.Compare(x.ObjectPuid, MetaDataExportRes.AIMKEY) == 0);
                        if (string.Compare(oblk.ObjectUgMaster_Type, "AP") == 0 && string.Compare(oblk.ObjectType.ToLower(), "s3b-furengdocs") == 0)
                        {
                            var dsrefres = ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key);
                            dsrefres.SetDefaultOk();
                            continue;
                        }
                        else if (oblk.ObjectAttr05.Trim().ToUpper().StartsWith("A"))
                        {
                            var dsrefres = ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key);
                            dsrefres.SetDefaultOk();
                            continue;
                        }
                        else
                        {
                            // isPart switches the child query to the part xref function.
                            SetXRefResultToObject(ref ObjectData_w, ref ImportResultsAsDict, true);
                        }
                    }
                    else
                    {
                        SetXRefResultToObject(ref ObjectData_w, ref ImportResultsAsDict, true);
                    }
                }
                else
                {
                    // finde die referenz dateien zum bom objekt
                    SetXRefResultToObject(ref ObjectData_w, ref ImportResultsAsDict);
                }

                string ImportLog_DPNE_File = Path.Combine(CLAGlobal.Instance.JobRoot_DP, ImportFolderName);
                // The result link points to the log name under JobMgrDataOrg_Root_DP, not to the
                // job's import folder.
                ObjectData.ProcessData_Obj.ProcessResultLink = Path.Combine(CLAGlobal.Instance.JobMgrDataOrg_Root_DP, "dataimport_" + CLAs_Obj.TimeStamp + ".log");
            }

            // nun ergebnis zwischen Hauptdok und Part schreiben:
            foreach (var ObjectPart in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values.Where(x => !string.IsNullOrEmpty(x.ObjectName)))
            {
                // For each main document, its entry gives the part key, and the part object is
                // looked up in the job by that key.
                var MetaDataExportRes = MetaDataExport.FirstOrDefault(x => string.Compare(x.AIMKEY, ObjectPart.ObjectPuid) == 0);
                if (!string.IsNullOrEmpty(MetaDataExportRes.PartAimKey))
                {
                    var ResObjectPartAct = ObjectPart.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key);
                    var ObjectPartHaupt = CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values.FirstOrDefault(x => string.Compare(x.ObjectPuid, MetaDataExportRes.PartAimKey) == 0);
                    // A main document of type s3b-furengdocs whose ObjectUgMaster_Type is SP sets
                    // its part's result to OK, and the break then ends this second pass for all
                    // remaining main documents.
                    if (string.Compare(ObjectPart.ObjectType.ToLower(), "s3b-furengdocs") == 0 && string.Compare(ObjectPart.ObjectUgMaster_Type, "SP") == 0)
                    {
                        Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "ObjType is S3B and SP", ObjectPart.ObjectPuid);
                        var Res = ObjectPartHaupt.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key);
                        Res.SetDefaultOk();
                        break;
                    }
                    else if (ObjectPartHaupt == null && MetaDataExportRes.count > 0)
                    {
                        ResObjectPartAct.ResMsgExtendet.Append("ImportResultOfPart not Found");
                        ResObjectPartAct.ResCode = "vA_0112-1";
                        ResObjectPartAct.ResMsg = "ERR";
                    }
                    else
                    {
                        // The three checks run in order. A failed part gives the main document
                        // vA_0111. When both sections are then not OK, both receive each other's
                        // extended text, with vA_0112-1 and vA_0112-2. A failed main document then
                        // gives the part vA_0113. A later check can overwrite codes set by an
                        // earlier one.
                        var ResObjectPartHaupt = ObjectPartHaupt.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key);
                        if (!ResObjectPartHaupt.ResOk)
                        {
                            ResObjectPartAct.ResMsgExtendet.Append(ResObjectPartHaupt.ResMsgExtendet);
                            ResObjectPartAct.ResCode = "vA_0111";
                            ResObjectPartAct.ResMsg = "ERR";
                        }

                        if (!ResObjectPartHaupt.ResOk & !ResObjectPartAct.ResOk)
                        {
                            ResObjectPartAct.ResMsgExtendet.Append(ResObjectPartHaupt.ResMsgExtendet);
                            ResObjectPartAct.ResCode = "vA_0112-1";
                            ResObjectPartAct.ResMsg = "ERR";
                            ResObjectPartHaupt.ResMsgExtendet.Append(ResObjectPartAct.ResMsgExtendet);
                            ResObjectPartHaupt.ResCode = "vA_0112-2";
                            ResObjectPartHaupt.ResMsg = "ERR";
                        }

                        if (!ResObjectPartAct.ResOk)
                        {
                            ResObjectPartHaupt.ResMsgExtendet.Append(ResObjectPartAct.ResMsgExtendet);
                            ResObjectPartHaupt.ResCode = "vA_0113";
                            ResObjectPartHaupt.ResMsg = "ERR";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Test result: an OK record queues ObjectAttr05 with the ItemID alone, without the
        /// revision, and sets OK; a failed record gives vA_0019 with the log's result message; a
        /// missing record gives vA_0020.
        /// </summary>
        private void setMetaDataTestResult(ref Dictionary<string, MetaDataImportResultData> ImportResultsAsDict, string ImportLog_DPNE)
        {
            foreach (var ObjectData in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                var res = ImportResultsAsDict.FirstOrDefault(x => string.Compare(x.Key, ObjectData.ObjectPuid) == 0);
                if (res.Value is object)
                {
                    if (res.Value.ResultOk)
                    {
                        Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "Set ItemID", res.Key);
                        UpdateObjectAttributeForItemID(ObjectData, res.Value.ItemID);
                        var ResSec_Obj = ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key);
                        ResSec_Obj.SetDefaultOk();
                    }
                    else
                    {
                        var ResSec_Obj = ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key);
                        ResSec_Obj.ResCode = "vA_0019";
                        ResSec_Obj.ResMsgExtendet.Append(res.Value.ResultMsg);
                        ResSec_Obj.ResMsg = "MetaTest-Err";
                    }
                }
                else
                {
                    var ResSec_Obj = ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key);
                    ResSec_Obj.ResCode = "vA_0020";
                    ResSec_Obj.ResMsgExtendet.Append("MetaDataTest Objekt not found in log");
                    ResSec_Obj.ResMsg = "NfInLog";
                }
            }
        }

        /// <summary>
        /// For main documents, SetImportResultToObject runs first, and then the secondary documents
        /// and the part follow the main document's import section. Secondary documents and the part
        /// are found among the job objects by AIM key; those not in the job are only reported.
        /// </summary>
        private void setResults(ref Dictionary<string, MetaDataImportResultData> ImportResultsAsDict, string ImportLog_DPNE)
        {
            foreach (var ObjectData in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values.Where(x => !string.IsNullOrEmpty(x.ObjectName)))
            {
                Tools.PrintLineWithHeaderText(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Set Import Eval Result for " + ObjectData.ObjectPuid);
                var ObjectData_w = ObjectData;
                SetImportResultToObject(ref ObjectData_w, ref ImportResultsAsDict);
                string ImportLog_DPNE_File = Path.Combine(CLAGlobal.Instance.JobRoot_DP, ImportFolderName);
                ObjectData.ProcessData_Obj.ProcessResultLink = Path.Combine(CLAGlobal.Instance.JobMgrDataOrg_Root_DP, "dataimport_" + CLAs_Obj.TimeStamp + ".log");
                var MetaDataExportRes = MetaDataExport.FirstOrDefault(x => string.Compare(x.AIMKEY, ObjectData.ObjectPuid) == 0);
                // NebenDokument Result zuweisen
                if (MetaDataExportRes is object)
                    foreach (var NebenDokRes in MetaDataExportRes.NebenDokumente)
                    {
                        var NebenDokResObj = CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values.FirstOrDefault(x => string.Compare(x.ObjectPuid, NebenDokRes.AIMKEY) == 0);
                        if (NebenDokResObj is object)
                        {
                            // Secondary documents are judged only when the main document is OK;
                            // otherwise they get vA_0008 pointing at the main document.
                            if (ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key).ResOk == true)
                            {
                                // The secondary document's record is searched by the AIMKey stored
                                // inside the record, not by dictionary key, so a record stored
                                // under a DSAimKey is also found.
                                var ImportResultNebenDoc = ImportResultsAsDict.Values.FirstOrDefault(x => string.Compare(x.AIMKey, NebenDokRes.AIMKEY) == 0);
                                if (ImportResultNebenDoc is object)
                                {
                                    if (ImportResultNebenDoc.ResultOk)
                                    {
                                        var NebenDokResSec = NebenDokResObj.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key);
                                        NebenDokResSec.SetDefaultOk();
                                    }
                                    else
                                    {
                                        var NebenDokResSec = NebenDokResObj.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key);
                                        // A failed record sets vA_0007 with the log message. In
                                        // both cases ObjectAttr05 is then set to
                                        // "ItemID/ItemRevision" and the update is queued.
                                        NebenDokResSec.ResCode = "vA_0007";
                                        NebenDokResSec.ResMsg = ImportResultNebenDoc.ResultMsg;
                                    }

                                    string tempVar = ImportResultNebenDoc.ItemID + "/" + ImportResultNebenDoc.ItemRevision;
                                    if (!string.IsNullOrEmpty(tempVar))
                                    {
                                        NebenDokResObj.ObjectAttr05 = tempVar;
                                        UpdateObjectAttributeForItemID(NebenDokResObj, tempVar);
                                    }
                                }
                            }
                            else
                            {
                                var NebenDokResSec = NebenDokResObj.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key);
                                NebenDokResSec.ResCode = "vA_0008";
                                NebenDokResSec.ResMsgExtendet.Append("See Error on " + ObjectData.ObjectPuid);
                                NebenDokResSec.ResMsg = "ErrFurtherObj";
                            }
                        }
                        else
                        {
                            Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "SecDocRes_Obj not found", NebenDokRes.AIMKEY);
                        }
                    }
                // wenn partobjekt dann setze this result auf part object falls es eins gibt und es auch ein import result gab
                if (MetaDataExportRes is object)
                {
                    if (!string.IsNullOrEmpty(MetaDataExportRes.PartAimKey))
                    {
                        Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "Set Part Information", MetaDataExportRes.AIMKEY);
                        var PartObjRes = CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values.FirstOrDefault(x => string.Compare(x.ObjectPuid, MetaDataExportRes.PartAimKey) == 0);
                        if (PartObjRes is object)
                        {
                            // The part's link is the local import log path, unlike the
                            // JobMgrDataOrg link of the main documents.
                            PartObjRes.ProcessData_Obj.ProcessResultLink = ImportLog_DPNE;
                            Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "PartObject found", PartObjRes.ObjectPuid);
                            // The part takes its ItemID and revision from the main document's
                            // record, looked up by the main document's key.
                            var ImportResultPart = ImportResultsAsDict.Values.FirstOrDefault(x => string.Compare(x.AIMKey, ObjectData.ObjectPuid) == 0);
                            if (ImportResultPart is object)
                            {
                                string tempVar2 = ImportResultPart.ItemID + "/" + ImportResultPart.ItemRevision;
                                if (!string.IsNullOrEmpty(tempVar2))
                                {
                                    PartObjRes.ObjectAttr05 = tempVar2;
                                    UpdateObjectAttributeForItemID(PartObjRes, tempVar2);
                                }
                            }

                            // The part mirrors the main document: OK, or the main document's
                            // ResCode and ResMsg copied over.
                            if (ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key).ResOk == true)
                            {
                                var PartObjResSec = PartObjRes.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key);
                                PartObjResSec.SetDefaultOk();
                            }
                            else
                            {
                                var PartObjResSec = PartObjRes.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key);
                                PartObjResSec.ResCode = ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key).ResCode;
                                PartObjResSec.ResMsg = ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TCImportRSec.Key).ResMsg;
                            }
                        }
                        else
                        {
                            Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "PartObject not found", MetaDataExportRes.PartAimKey);
                        }
                    }
                    else
                    {
                        Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "No Part Found for Object", ObjectData.ObjectPuid);
                    }
                }
                else
                {
                    Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "No Part Found for Object", ObjectData.ObjectPuid);
                }
            }
        }

        private List<string> ParseImportLogFileForInput(string InputFile, List<string> loglines_p)
        {
            var returnList = new List<string>();
            for (int i = 0, loopTo = loglines_p.Count - 1; i <= loopTo; i++)
            {
                if (loglines_p[i].Contains(InputFile))
                {
                    for (int j = i + 1, loopTo1 = loglines_p.Count - 1; j <= loopTo1; j++)
                    {
                        if (loglines_p[j].StartsWith("###") && loglines_p[i].Contains("-log"))
                            break;
                        returnList.Add(loglines_p[j]);
                    }

                    break;
                }
            }

            return returnList;
        }

        /// <summary>
        /// Returns the lines after the first line that contains 07_DOC.SECONDARY_, up to the stop
        /// condition of the inner loop or the end of the log; because of the outer break, later
        /// occurrences of the marker are ignored.
        /// </summary>
        private List<string> GetNebenDokumenteLogFile(List<string> loglines_p)
        {
            var returnList = new List<string>();
            for (int i = 0, loopTo = loglines_p.Count - 1; i <= loopTo; i++)
            {
                if (loglines_p[i].Contains("07_DOC.SECONDARY_"))
                {
                    for (int j = i + 1, loopTo1 = loglines_p.Count - 1; j <= loopTo1; j++)
                    {
                        if (loglines_p[j].StartsWith("###") && loglines_p[i].Contains("-log"))
                            break;
                        returnList.Add(loglines_p[j]);
                    }

                    break;
                }
            }

            return returnList;
        }

        /// <summary>
        /// Same extraction as GetNebenDokumenteLogFile, with the marker 04_DOC.ENG_nonmain.
        /// </summary>
        private List<string> GetNonMainLogFile(List<string> loglines_p)
        {
            var returnList = new List<string>();
            for (int i = 0, loopTo = loglines_p.Count - 1; i <= loopTo; i++)
            {
                if (loglines_p[i].Contains("04_DOC.ENG_nonmain"))
                {
                    for (int j = i + 1, loopTo1 = loglines_p.Count - 1; j <= loopTo1; j++)
                    {
                        if (loglines_p[j].StartsWith("###") && loglines_p[i].Contains("-log"))
                            break;
                        returnList.Add(loglines_p[j]);
                    }

                    break;
                }
            }

            return returnList;
        }

        /// <summary>
        /// Section after the first line that names both 05_XREF.DOC.ENG and _dsref.csv; &amp;
        /// evaluates both Contains calls, which gives the same result as &amp;&amp; here.
        /// </summary>
        private List<string> GetDSXrefLogs(List<string> loglines_p)
        {
            var returnList = new List<string>();
            for (int i = 0, loopTo = loglines_p.Count - 1; i <= loopTo; i++)
            {
                if (loglines_p[i].Contains("05_XREF.DOC.ENG") & loglines_p[i].Contains("_dsref.csv"))
                {
                    for (int j = i + 1, loopTo1 = loglines_p.Count - 1; j <= loopTo1; j++)
                    {
                        if (loglines_p[j].StartsWith("###") && loglines_p[i].Contains("-log"))
                            break;
                        returnList.Add(loglines_p[j]);
                    }

                    break;
                }
            }

            return returnList;
        }

        /// <summary>
        /// Same extraction for the _revref.csv section of 05_XREF.DOC.ENG.
        /// </summary>
        private List<string> GetRevXrefLogs(List<string> loglines_p)
        {
            var returnList = new List<string>();
            for (int i = 0, loopTo = loglines_p.Count - 1; i <= loopTo; i++)
            {
                if (loglines_p[i].Contains("05_XREF.DOC.ENG") & loglines_p[i].Contains("_revref.csv"))
                {
                    for (int j = i + 1, loopTo1 = loglines_p.Count - 1; j <= loopTo1; j++)
                    {
                        if (loglines_p[j].StartsWith("###") && loglines_p[i].Contains("-log"))
                            break;
                        returnList.Add(loglines_p[j]);
                    }

                    break;
                }
            }

            return returnList;
        }

        /// <summary>
        /// Same extraction for the _ipartstd.csv section of 05_XREF.DOC.ENG.
        /// </summary>
        private List<string> GetIPartSTDXrefLogs(List<string> loglines_p)
        {
            var returnList = new List<string>();
            for (int i = 0, loopTo = loglines_p.Count - 1; i <= loopTo; i++)
            {
                if (loglines_p[i].Contains("05_XREF.DOC.ENG") & loglines_p[i].Contains("_ipartstd.csv"))
                {
                    for (int j = i + 1, loopTo1 = loglines_p.Count - 1; j <= loopTo1; j++)
                    {
                        if (loglines_p[j].StartsWith("###") && loglines_p[i].Contains("-log"))
                            break;
                        returnList.Add(loglines_p[j]);
                    }

                    break;
                }
            }

            return returnList;
        }

        /// <summary>
        /// Same extraction for the _bom.csv section of 05_XREF.DOC.ENG.
        /// </summary>
        private List<string> GetBOMXrefLogs(List<string> loglines_p)
        {
            var returnList = new List<string>();
            for (int i = 0, loopTo = loglines_p.Count - 1; i <= loopTo; i++)
            {
                if (loglines_p[i].Contains("05_XREF.DOC.ENG") & loglines_p[i].Contains("_bom.csv"))
                {
                    for (int j = i + 1, loopTo1 = loglines_p.Count - 1; j <= loopTo1; j++)
                    {
                        if (loglines_p[j].StartsWith("###") && loglines_p[i].Contains("-log"))
                            break;
                        returnList.Add(loglines_p[j]);
                    }

                    break;
                }
            }

            return returnList;
        }

        /// <summary>
        /// Same section search for the 03_XREF.PART.PART BOM csv, but the lines are joined with
        /// Environment.NewLine into one string that ends with a newline; with no match the result
        /// is an empty string.
        /// </summary>
        private string GetBOMXrefPartLogs(List<string> loglines_p)
        {
            string returnString = string.Empty;
            for (int i = 0, loopTo = loglines_p.Count - 1; i <= loopTo; i++)
            {
                if (loglines_p[i].Contains("03_XREF.PART.PART") & loglines_p[i].Contains("_bom.csv"))
                {
                    for (int j = i + 1, loopTo1 = loglines_p.Count - 1; j <= loopTo1; j++)
                    {
                        if (loglines_p[j].StartsWith("###") && loglines_p[i].Contains("-log"))
                            break;
                        returnString += loglines_p[j] + Environment.NewLine;
                    }

                    break;
                }
            }

            return returnString;
        }

        /// <summary>
        /// Returns the lines from the start of the log up to, but not including, the next line that
        /// starts with ### and contains -log; the i != 0 test keeps a header on the first line. For
        /// "### a-log", "x", "### b-log", "y" the result is "### a-log" and "x".
        /// </summary>
        private List<string> GetHauptDocLogs(List<string> loglines_p)
        {
            var returnList = new List<string>();
            for (int i = 0, loopTo = loglines_p.Count - 1; i <= loopTo; i++)
            {
                if (loglines_p[i].StartsWith("###") && loglines_p[i].Contains("-log") && i != 0)
                    break;
                returnList.Add(loglines_p[i]);
            }

            return returnList;
        }
    }
}
