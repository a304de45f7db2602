/*
 * Parses refile output for NX parts: a refile log gives one object a numeric result code and
 * message, and a BRANELOR constraint-conversion log gives that object's section, its warnings and
 * a status. RfNativ_ResultEval_For_Object finds the part's line in the refile log and classifies
 * the outcome. It then calls JobResult_Rf_Convert_branelor_report_Parse and, when an archive
 * directory is given, writes the extracted section to a text file and links it on the object. The
 * instance keeps the latest BRANELOR result, the lazily built warning text list and a syslog
 * analyser that is created at most once and reused for all later objects. Results flow back
 * through the return value, ref parameters and the object's ProcessData_Obj.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.IO;
using System.Management;
using System.Reflection;
using System.Data.SqlClient;
namespace JobManager.CmdTools
{
    /// <summary>
    /// Instance state carries across calls: each parse replaces Rf_Convert_branelor_Res_Obj, and
    /// once the syslog analyser exists it is reused. Consecutive calls on one instance are
    /// therefore not independent.
    /// </summary>
    public class RefileTools_cls
    {

        /// <summary>
        /// Substrings that mark a line of the BRANELOR section as a warning. The list is built on
        /// the first parse and then kept. Each entry's 1-based position becomes the number in the
        /// warning message, so order matters: the generic "Warning: " entry is last and wins only
        /// when none of the specific texts occur.
        /// </summary>
        private List<string> BranelorWarningSearchTexts_lst;

        /// <summary>
        /// Stays null until a refile log names an NX system log that can be found. After that it is
        /// never recreated, so later calls on this instance analyse against the same syslog.
        /// </summary>
        private NxSyslogAnalyse_cls NxSyslogAnalyse_Obj;

        /// <summary>
        /// Resolved through JF_Unity when the type is first initialized, and shared by all
        /// instances.
        /// </summary>
        private static JobManager.CmdTools.Contracts.ICLAGlobal CLAGlobal_Obj = VALSALOR.Tools.JF_Unity.Resolve<JobManager.CmdTools.Contracts.ICLAGlobal>(VALSALOR.Tools.JF_Unity.GetUnityContainer(), null);

        public RefileTools_cls()
        {
            // The property starts non-null, so RfNativ_ResultEval_For_Object can hand it back
            // through its ref parameter even when no parse runs.
            Rf_Convert_branelor_Res_Obj = new Rf_Convert_branelor_Res_cls();
        }

        #region NX5 - Rf Convert BRANELOR Report



        private Rf_Convert_branelor_Res_cls _Rf_Convert_branelor_Res_Obj;
        /// <summary>
        /// Every call to JobResult_Rf_Convert_branelor_report_Parse replaces this value, so it
        /// holds the most recent parse result of this instance.
        /// </summary>
        public Rf_Convert_branelor_Res_cls Rf_Convert_branelor_Res_Obj
        {
            get
            {
                return _Rf_Convert_branelor_Res_Obj;
            }

            set
            {
                _Rf_Convert_branelor_Res_Obj = value;
            }
        }

        /// <summary>
        /// Result of one BRANELOR parse: the extracted report lines, whether the object's section
        /// was found, a warning flag and message, and a status of "", "OK" or "WRN".
        /// </summary>
        public class Rf_Convert_branelor_Res_cls
        {
            /// <summary>
            /// Collects the generated header and the copied section lines.
            /// RfNativ_ResultEval_For_Object later points its FileDef at the archive path and
            /// writes it out.
            /// </summary>
            private VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls _ProcessResult_BranelorData_fp;

            public VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls ProcessResult_BranelorData_fp
            {
                get
                {
                    return _ProcessResult_BranelorData_fp;
                }

                set
                {
                    _ProcessResult_BranelorData_fp = value;
                }
            }

            /// <summary>
            /// Set as soon as a log line matches the object. A true flag alone does not mean the
            /// section was extracted, since the parse can still return early when no section end is
            /// found.
            /// </summary>
            private bool _ProcessResult_BranelorData_found;

            public bool ProcessResult_BranelorData_found
            {
                get
                {
                    return _ProcessResult_BranelorData_found;
                }

                set
                {
                    _ProcessResult_BranelorData_found = value;
                }
            }

            /// <summary>
            /// Set by a matching warning text or by collected assembly constraint lines. It is
            /// never reset within a parse.
            /// </summary>
            private bool _ProcessResultHasWarnings;
            public bool ProcessResultHasWarnings
            {
                get
                {
                    return _ProcessResultHasWarnings;
                }

                set
                {
                    _ProcessResultHasWarnings = value;
                }
            }
            /// <summary>
            /// Holds the last warning line found, overwritten for each matching line. Constraint
            /// context lines are appended after it with CRLF separators.
            /// </summary>
            private string _ProcessResultMsg;
            public string ProcessResultMsg
            {
                get
                {
                    return _ProcessResultMsg;
                }

                set
                {
                    _ProcessResultMsg = value;
                }
            }
            /// <summary>
            /// Stays "" unless the section was found and fully parsed. It is then "WRN" when
            /// warnings were seen, else "OK".
            /// </summary>
            private string _ProcessResultStatus;
            public string ProcessResultStatus
            {
                get
                {
                    return _ProcessResultStatus;
                }

                set
                {
                    _ProcessResultStatus = value;
                }
            }
            /// <summary>
            /// ResetToDefaultValue clears this and nothing in this class sets it. The archive link
            /// is stored on the object's ProcessData_Obj instead.
            /// </summary>
            private string _ProcessResultLink;

            public string ProcessResultLink
            {
                get
                {
                    return _ProcessResultLink;
                }

                set
                {
                    _ProcessResultLink = value;
                }
            }
            public Rf_Convert_branelor_Res_cls()
            {
                // The file processor must exist before ResetToDefaultValue runs, because that
                // method calls into it.
                ProcessResult_BranelorData_fp = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls("");

                ResetToDefaultValue();
            }
            /// <summary>
            /// Returns every field to its empty state. The file processor object is reset in place
            /// rather than replaced.
            /// </summary>
            public void ResetToDefaultValue()
            {
                ProcessResult_BranelorData_fp.ResetToDefaultVaule();

                ProcessResultHasWarnings = false;
                ProcessResult_BranelorData_found = false;
                ProcessResultMsg = "";
                ProcessResultStatus = "";
                ProcessResultLink = "";
            }
        }

        /// <summary>
        /// Finds the object's section in a BRANELOR log, copies it behind a generated header, and
        /// scans it for warnings. The log layout is chosen from its first line, and a start line is
        /// searched for according to that layout. The section ends just before the next line that
        /// starts with a row of '=' characters. The method returns early with an empty status when
        /// the log is empty, when no start is found, or when no usable end follows the start.
        /// </summary>
        public Rf_Convert_branelor_Res_cls JobResult_Rf_Convert_branelor_report_Parse(VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSet_Obj_p, VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls RfBRANELORLog_fp_Obj_p, bool BranelorReportCopyToDefaultDir)
        {

            // A fresh result replaces the instance property, so the previous parse result is
            // dropped here. The caller gets this object back on every path.
            Rf_Convert_branelor_Res_Obj = new Rf_Convert_branelor_Res_cls();
            bool ObjectIsTcObject = true;
            // Search area
            string SearchArea = "";
            // END: Search area 

            Rf_Convert_branelor_Res_Obj.ResetToDefaultValue();

            // The log is read only when the processor holds no lines yet. A list that is already
            // loaded is used as is.
            if (RfBRANELORLog_fp_Obj_p.ListOfString.Count == 0)
            {
                // The file is looked up now: the caller may have named it before the refile run wrote it.
                if (System.IO.File.Exists(RfBRANELORLog_fp_Obj_p.FileDef.File_DPNE))
                {
                    RfBRANELORLog_fp_Obj_p.FileReadAllText();
                }
            }

            // Still empty means the file is missing or has no lines. The result goes back with
            // found false and an empty status.
            if (RfBRANELORLog_fp_Obj_p.ListOfString.Count == 0)
            {
                return Rf_Convert_branelor_Res_Obj;
            }

            // Index of the object's start line. The value 0 doubles as "not found".
            int RfBranelorRep_BRANELOR_StartLn = 0;
            // Last line of the section, inclusive. It stays 0 when no closing '=' line is found.
            int RfBranelorRep_BRANELOR_EndLn = 0;
            // Line index where the last constraint context collection stopped. Warnings at or
            // before it are skipped, so one constraint block is not appended twice.
            int RfBranelorRep_Last_Part_info_LN = 0;

            //  Prepare Legit error list
            // -------------

            string NxVersionInfo_ForNameRev = "";

            // Filled only while still null, then reused by later parses on this instance.
            if ((BranelorWarningSearchTexts_lst == null))
            {
                BranelorWarningSearchTexts_lst = new List<string> { "Validation failed after constraint conversion", "All converted constraints in this part were suppressed as they could not solve", "Validation was skipped during conversion because referenced data was not loaded", "Warning: " };

            }

            string TextLineStr;
            string TextLineStrUp;
            int TextLineIdx = 0;



            // round1
            SearchArea = "BRANELOR Logfiles Type";


            // The first line of the BRANELOR log decides its layout. A first line ending in ".prt"
            // means a native log, and anything else is read as the NX-Tc layout.
            if (!RfBRANELORLog_fp_Obj_p.ListOfString[0].Trim().ToLower().EndsWith(".prt"))
            {
                ObjectIsTcObject = true;
                SearchArea = SearchArea + " NX-Tc";
            }
            else
            {
                ObjectIsTcObject = false;
                SearchArea = SearchArea + " NX-Nativ";
            }

            // The search key depends on the layout. For Tc logs it is only printed and written to
            // the header, while matching uses the item name, revision and object id. For native
            // logs it is the object id plus ".prt:", so id "abc" gives "abc.prt:", and a matching
            // line must end with that key.
            if (ObjectIsTcObject)
            {
                NxVersionInfo_ForNameRev = ObjectDataSet_Obj_p.ObjectIr.ItemNameRev;

                // Non-master datasets get their type and id appended, giving the form "ItemNameRev
                // (ObjectType: ObjectId)".
                if (ObjectDataSet_Obj_p.ObjectType != VALSALOR.PlmJobManager.JobServer.NameMapping.UgDataSetTypeNamesCLI_Enum.master.ToString())
                {
                    NxVersionInfo_ForNameRev = ObjectDataSet_Obj_p.ObjectIr.ItemNameRev + " (" + ObjectDataSet_Obj_p.ObjectType.ToString() + ": " + ObjectDataSet_Obj_p.ObjectId + @")";
                }
            }
            else
            {
                NxVersionInfo_ForNameRev = ObjectDataSet_Obj_p.ObjectId;
                NxVersionInfo_ForNameRev = NxVersionInfo_ForNameRev + @".prt:";
            }
            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, $"BRANELOR Report Parse");
            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, $"BRANELOR Log File....: [{RfBRANELORLog_fp_Obj_p.FileDef.File_DPNE}]");
            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, $"BRANELOR Log File Typ: [{SearchArea}]");
            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, $"CliNameSearchKey: [{NxVersionInfo_ForNameRev}]");

            for (TextLineIdx = 0; (TextLineIdx <= (RfBRANELORLog_fp_Obj_p.ListOfString.Count - 1)); TextLineIdx++)
            {
                TextLineStr = RfBRANELORLog_fp_Obj_p.ListOfString[TextLineIdx];

                TextLineStrUp = TextLineStr.ToUpper();


                if (ObjectIsTcObject)
                {
                    // A Tc start line must begin with the conversion header and carry both " PN="
                    // with the item name and " PRN=" with the revision, all compared upper-case.
                    if (TextLineStrUp.StartsWith("CONVERTING MATING CONDITIONS IN PART") & TextLineStrUp.Contains(" PN=" + ObjectDataSet_Obj_p.ObjectIr.ItemName.ToUpper()) & TextLineStrUp.Contains(" PRN=" + ObjectDataSet_Obj_p.ObjectIr.Rev.ToUpper()))
                    {
                        // Master datasets match on name and revision alone. Other dataset types
                        // also need " AN=" followed by the object id.
                        if (ObjectDataSet_Obj_p.ObjectType == VALSALOR.PlmJobManager.JobServer.NameMapping.UgDataSetTypeNamesCLI_Enum.master.ToString())
                        {
                            Rf_Convert_branelor_Res_Obj.ProcessResult_BranelorData_found = true;
                        }
                        else if (TextLineStrUp.Contains(" AN=" + ObjectDataSet_Obj_p.ObjectId.ToUpper()))
                        {
                            Rf_Convert_branelor_Res_Obj.ProcessResult_BranelorData_found = true;
                        }

                    }
                }
                else
                {

                    // Native match: the upper-cased line must end with the upper-cased key. A line
                    // ending in "ABC.PRT:" therefore matches object id "abc".
                    if (TextLineStr.ToUpper().EndsWith(NxVersionInfo_ForNameRev.ToUpper()))
                    {
                        Rf_Convert_branelor_Res_Obj.ProcessResult_BranelorData_found = true;
                    }
                }

                // The flag is set only in the same iteration that records the index, so checking
                // it here leaves the loop at the first match.
                if (Rf_Convert_branelor_Res_Obj.ProcessResult_BranelorData_found)
                {

                    RfBranelorRep_BRANELOR_StartLn = TextLineIdx;
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, $"ObjectIsTcObject: Me.Rf_Convert_branelor_Result_Obj.ProcessResult_branelor_data_found:[{Rf_Convert_branelor_Res_Obj.ProcessResult_BranelorData_found}] In TextLine:[{TextLineIdx + 1}]");
                    break;
                }
            }



            // A start index of 0 counts as "no section found", so a match on the very first line
            // is treated the same as no match. The result then keeps its empty status and
            // BranelorData_found stays as the loop left it.
            if (RfBranelorRep_BRANELOR_StartLn == 0)
            {
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, $"{ "#Info: Ende function da keine Start BRANELOR Section für das Objekt gefunden werden konnte" }");
                return Rf_Convert_branelor_Res_Obj;

            }


            //// round2

            for (TextLineIdx = RfBranelorRep_BRANELOR_StartLn; (TextLineIdx <= (RfBRANELORLog_fp_Obj_p.ListOfString.Count - 1)); TextLineIdx++)
            {
                // The second pass starts at the start line itself. If the start line already
                // begins with the '=' row, the end lands before the start.
                TextLineStr = RfBRANELORLog_fp_Obj_p.ListOfString[TextLineIdx];
                if (TextLineStr.StartsWith("======================================================================"))
                {
                    // The separator line is excluded, so the section runs from the start line
                    // through the line before the separator.
                    RfBranelorRep_BRANELOR_EndLn = (TextLineIdx - 1);
                    break;
                }
            }


            // Rejects any section shorter than two lines. With no separator the end stays 0, and a
            // separator at start+1 gives an end equal to the start.
            if (RfBranelorRep_BRANELOR_StartLn >= RfBranelorRep_BRANELOR_EndLn)
            {
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, $"{"#Info: Ende function da kein Ende der BRANELOR Section für das Objekt gefunden werden konnte" }");
                return Rf_Convert_branelor_Res_Obj;
            }
            // Header block written ahead of the copied lines. The search key is shown without the
            // trailing ':' of the native key.
            Rf_Convert_branelor_Res_Obj.ProcessResult_BranelorData_fp.ListOfString_AddString(string.Format(Strings.StrDup(80, '='), new object[] { }));

            Rf_Convert_branelor_Res_Obj.ProcessResult_BranelorData_fp.ListOfString_AddString(string.Format("Convert BRANELOR Report:", new object[] { }));
            Rf_Convert_branelor_Res_Obj.ProcessResult_BranelorData_fp.ListOfString_AddString(string.Format("RfBranelorLogType.........: {0}", SearchArea));
            Rf_Convert_branelor_Res_Obj.ProcessResult_BranelorData_fp.ListOfString_AddString(string.Format("Object...............: {0}", ObjectDataSet_Obj_p.ObjectCliNameCompactInfoForOutput));
            Rf_Convert_branelor_Res_Obj.ProcessResult_BranelorData_fp.ListOfString_AddString(string.Format("Obj SearchKey........: {0}", NxVersionInfo_ForNameRev.TrimEnd(new char[1] { ':' })));
            Rf_Convert_branelor_Res_Obj.ProcessResult_BranelorData_fp.ListOfString_AddString(string.Format("Created..............: {0}", DateAndTime.Now.ToLocalTime()));
            Rf_Convert_branelor_Res_Obj.ProcessResult_BranelorData_fp.ListOfString_AddString(string.Format("JobMgr BRANELOR Parser Ver: {0}", "JMCmdTools.Rf_Convert_branelor_report_Parse (V2012-12-04.01)"));
            Rf_Convert_branelor_Res_Obj.ProcessResult_BranelorData_fp.ListOfString_AddString(string.Format("On Host..............: {0}", My.MyProject.Computer.Name));
            Rf_Convert_branelor_Res_Obj.ProcessResult_BranelorData_fp.ListOfString_AddString(string.Format(Strings.StrDup(80, '.'), new object[] { }));



            // Echoes only the header so far, since the section lines are printed one by one in the
            // next loop.
            foreach (string BranelorDataLineStr in Rf_Convert_branelor_Res_Obj.ProcessResult_BranelorData_fp.ListOfString)
            {
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, $"{BranelorDataLineStr}");
            }
            int ConTextPosIdx = 0;
            // Third pass over the section, inclusive of both ends. Each line is copied to the
            // report and checked against the warning texts. An indented warning line is also
            // enriched with its constraint context.
            for (TextLineIdx = RfBranelorRep_BRANELOR_StartLn; (TextLineIdx <= RfBranelorRep_BRANELOR_EndLn); TextLineIdx++)
            {
                TextLineStr = RfBRANELORLog_fp_Obj_p.ListOfString[TextLineIdx];
                TextLineStrUp = TextLineStr.ToUpper();
                Rf_Convert_branelor_Res_Obj.ProcessResult_BranelorData_fp.ListOfString_AddString(TextLineStr);
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, $"Line:[{ TextLineIdx + 1:  #}/{RfBRANELORLog_fp_Obj_p.ListOfString.Count}]: {TextLineStr}");

                // 1-based index of the warning text being tried, formatted as two digits in the
                // message.
                int BranelorWarningSearchTextNr = 0;
                foreach (var BranelorWarningSearchText in BranelorWarningSearchTexts_lst)
                {
                    BranelorWarningSearchTextNr = BranelorWarningSearchTextNr + 1;
                    // Only the first matching text counts for each line. For example, "
                    // Warning: Validation failed after constraint conversion" matches entry 1
                    // before the generic entry 4. It yields "Rf.Convert_BRANELOR
                    // Warning:[01]:Validation failed after constraint conversion".
                    if (TextLineStr.Contains(BranelorWarningSearchText))
                    {
                        var objref = ObjectDataSet_Obj_p.ProcessData_Obj;
                        Rf_Convert_branelor_Res_Obj.ProcessResultHasWarnings = true;
                        // Overwrites any earlier message, so context collected for a previous
                        // warning is replaced by this line.
                        Rf_Convert_branelor_Res_Obj.ProcessResultMsg = $"Rf.Convert_BRANELOR Warning:[{BranelorWarningSearchTextNr.ToString("00")}]:{TextLineStr.Replace("Warning:", "").Trim()}";
                        Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, $"{Rf_Convert_branelor_Res_Obj.ProcessResultMsg}");
                        break;
                    }
                    ;
                }

                // Only lines with exactly four leading spaces before "Warning:" trigger context
                // collection.
                if (TextLineStr.StartsWith("    Warning:"))
                {
                    // Collect the assembly constraint lines belonging to the warning
                    // -------------------------------------------------
                    if (TextLineIdx > RfBranelorRep_Last_Part_info_LN)
                    {
                        // Walks backwards from the warning line to the nearest "Assembly
                        // Constraint:" line. The walk is bounded by the start of the file, not by
                        // the section start.
                        ConTextPosIdx = TextLineIdx;
                        while (ConTextPosIdx >= 0)
                        {
                            string sConTextPosIdx = RfBRANELORLog_fp_Obj_p.ListOfString[ConTextPosIdx];

                            if (sConTextPosIdx.StartsWith("Assembly Constraint:"))
                            {
                                // A constraint header at index 0 ends the search without adding
                                // any context.
                                if (ConTextPosIdx <= 0)
                                {
                                    break;
                                }

                                // The constraint header is appended to the message on a new line.
                                Rf_Convert_branelor_Res_Obj.ProcessResultMsg = VALSALOR.Tools.JF_ToolsString.StringAddWithSepIfElementNotEmpty(Rf_Convert_branelor_Res_Obj.ProcessResultMsg, sConTextPosIdx, "\r\n");

                                // The lines that follow are appended as " |-> " items until the
                                // next constraint header or a blank line. This forward scan is
                                // limited by the file length, not by the section end.
                                for (int ConTextPosIdx2 = ConTextPosIdx + 1; ConTextPosIdx2 <= (RfBRANELORLog_fp_Obj_p.ListOfString.Count - 1); ConTextPosIdx2++)
                                {
                                    string RfBRANELORLog_sConTextPosIdx2 = RfBRANELORLog_fp_Obj_p.ListOfString[ConTextPosIdx2];

                                    if (RfBRANELORLog_sConTextPosIdx2.StartsWith("Assembly Constraint:") | RfBRANELORLog_sConTextPosIdx2.Trim() == "")
                                    {
                                        RfBranelorRep_Last_Part_info_LN = ConTextPosIdx2;
                                        break;
                                    }
                                    else
                                    {
                                        Rf_Convert_branelor_Res_Obj.ProcessResultHasWarnings = true;
                                        Rf_Convert_branelor_Res_Obj.ProcessResultMsg = VALSALOR.Tools.JF_ToolsString.StringAddWithSepIfElementNotEmpty(Rf_Convert_branelor_Res_Obj.ProcessResultMsg, " |-> " + RfBRANELORLog_sConTextPosIdx2.Trim(), "\r\n");
                                    }
                                }
                                // Stops the backward walk after the first constraint header,
                                // whether or not detail lines followed it.
                                break;
                            }
                            // If no header is found, the index drops below 0 and the while loop
                            // ends with nothing appended.
                            ConTextPosIdx = ConTextPosIdx - 1;
                        }
                    }
                }
            }


            // Reaching this point requires a start line, which is recorded only together with the
            // found flag, so a status is always assigned here.
            if (Rf_Convert_branelor_Res_Obj.ProcessResult_BranelorData_found)
            {
                if (Rf_Convert_branelor_Res_Obj.ProcessResultHasWarnings)
                {
                    Rf_Convert_branelor_Res_Obj.ProcessResultStatus = "WRN";
                }
                else
                {
                    Rf_Convert_branelor_Res_Obj.ProcessResultStatus = "OK";
                }
            }

            return Rf_Convert_branelor_Res_Obj;


        }



        #endregion

        #region NxNativ - Active CLN-Result_Eval


        /// <summary>
        /// Name of the part file to look for: the object's file name with extension when set,
        /// otherwise its name plus ".prt". For example, an empty ObjectFs_NE with ObjectName "abc"
        /// gives "abc.prt".
        /// </summary>
        private string RfNativ_ResultEval_Get_Part_N(VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSet_Obj_p)
        {
            if (ObjectDataSet_Obj_p.ObjectFs_NE != "")
            {
                return ObjectDataSet_Obj_p.ObjectFs_NE;
            }

            {
                return $"{ObjectDataSet_Obj_p.ObjectName}.prt";
            }
        }
        /// <summary>
        /// Evaluates the refile result of a part from the refile log and parses the BRANELOR report.
        /// </summary>
        /// <remarks>called for all NXnative</remarks>
        public VALSALOR.Tools.JF_Return_cls RfNativ_ResultEval_For_Object(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Obj_pr, VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls RfLog_fp_Obj_p, VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls RfBRANELORLog_fp_Obj_p, string Parts_RfDONE_DP, string Parts_RfNONE_DP, string RfConvertBranelor_Archiv_DP_p, string RfConvertBranelor_Archiv_N_p, ref Rf_Convert_branelor_Res_cls Rf_Convert_branelor_Res_Obj_p, ref JobManagerResultSections.ResultSec_cls Result_nRfRun_r)
        {
            // Finds the object's part line in the refile log and derives a result code from the
            // lines after it. It then optionally parses and archives the BRANELOR section and
            // applies NX syslog analysis. Codes are 0 for OK, 1 for an unclassified failure,
            // 2/4/8/16/32 for known messages, 64 for a missing part file and 100 when no part line
            // is found. The code and message also go to Result_nRfRun_r when it is given.
            JobManager.CmdTools.Controller.Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, '~');
            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "RfNativ ResultEval", "-------------- #RfNativ_ResultEval_For_Object -------------");
            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "Parts_RfNONE_DP", Parts_RfNONE_DP);
            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "Parts_RfDONE_DP", Parts_RfDONE_DP);
            // Keeps its initial values unless a branch below changes them. Only the PASS branch
            // resets it to OK explicitly.
            var RfReportResult_Obj = new VALSALOR.Tools.JF_Return_cls();


            string RfReportResult_Str = "";

            // Code as text. It becomes ResultCodeAsString, and the failure codes up to 64 are also
            // converted into ResultCode.
            string RfReportCodeStr = "";
            int RfLog_curTxtLinIdx = 0;
            bool RfPartRefLogLineFound = false;
            bool RfPartFileExist = false;

            // The log is loaded only when no lines are held yet.
            if (RfLog_fp_Obj_p.nLines == 0)
            {
                // The file is looked up now: the caller may have named it before the refile run wrote it.
                if (System.IO.File.Exists(RfLog_fp_Obj_p.FileDef.File_DPNE))
                {
                    RfLog_fp_Obj_p.FileReadAllText();
                }
            }
            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "search for Prt Name", this.RfNativ_ResultEval_Get_Part_N(ObjectData_Obj_pr).ToUpper().Trim());
            // Scans the log's non-empty text lines. The outcome sits on the two lines after the
            // part's line.
            for (RfLog_curTxtLinIdx = 0; (RfLog_curTxtLinIdx <= (RfLog_fp_Obj_p.ListOfString_LinesWithOutEmpty_TextLines.Count - 1)); RfLog_curTxtLinIdx++)
            {
                string RfLog_curTxtLin = RfLog_fp_Obj_p.ListOfString_LinesWithOutEmpty_TextLines[RfLog_curTxtLinIdx];
                string RfLog_curTxtLin_UC = RfLog_curTxtLin.ToUpper().Trim();
                // Next line, upper-cased, with its index clamped to the last line. On the last
                // line both lookaheads equal the current line.
                string RfLog_curTxtLinN_UC = RfLog_fp_Obj_p.ListOfString_LinesWithOutEmpty_TextLines[Math.Min(RfLog_curTxtLinIdx + 1, RfLog_fp_Obj_p.ListOfString_LinesWithOutEmpty_TextLines.Count - 1)].ToUpper().Trim();
                // The line after next, trimmed but kept in its original case, because it is
                // compared below with exact mixed-case messages.
                string RfLog_curTxtLinN1_UC = RfLog_fp_Obj_p.ListOfString_LinesWithOutEmpty_TextLines[Math.Min(RfLog_curTxtLinIdx + 2, RfLog_fp_Obj_p.ListOfString_LinesWithOutEmpty_TextLines.Count - 1)].Trim();

                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "RfTextLineCur", RfLog_curTxtLin_UC);

                // A part line matches when it ends with the part file name, compared upper-case
                // and trimmed.
                if (RfLog_curTxtLin_UC.EndsWith(this.RfNativ_ResultEval_Get_Part_N(ObjectData_Obj_pr).ToUpper().Trim()))
                {
                    RfPartRefLogLineFound = true;
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "OK PartRefFound", RfPartRefLogLineFound);
                    // The part path is taken from this line via the "  File Name: " marker. It
                    // replaces the object's stored path.
                    ObjectData_Obj_pr.ObjectFs_DPNE = VALSALOR.Tools.JF_ToolsString.StringTrimOnWordL(RfLog_curTxtLin, "  File Name: ", "").Trim();
                    RfPartFileExist = System.IO.File.Exists(ObjectData_Obj_pr.ObjectFs_DPNE);
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "RfPart_DPNE  from Rf.Log", ObjectData_Obj_pr.ObjectFs_DPNE);
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "RfPartFileFound 1", RfPartFileExist);

                    if (!RfPartFileExist)
                    {
                        // Fallback: the first file of that name found under the DONE directory
                        // tree. The result is checked again for existence.
                        ObjectData_Obj_pr.ObjectFs_DPNE = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(Parts_RfDONE_DP, this.RfNativ_ResultEval_Get_Part_N(ObjectData_Obj_pr));

                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "RfPart_DPNE find in Parts_RfDONE_DP", ObjectData_Obj_pr.ObjectFs_DPNE);
                        RfPartFileExist = System.IO.File.Exists(ObjectData_Obj_pr.ObjectFs_DPNE);

                        // Test mode treats a still-missing file as present, so the PASS/failure
                        // evaluation continues as if it existed.
                        if (CLAGlobal.Instance.Test)
                        {
                            if (!RfPartFileExist)
                            {
                                RfPartFileExist = true;

                                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG, "RfPartFileFound", "set to true because -Test is active");

                            }
                        }

                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "RfPartFileFound 2", RfPartFileExist);
                    }

                    // Success needs both "PASS" at the end of the next line and an existing part
                    // file.
                    if (RfLog_curTxtLinN_UC.EndsWith("PASS") & RfPartFileExist)
                    {
                        RfReportResult_Obj.ResetResultValuesToOk();

                        RfReportCodeStr = "0";
                        RfReportResult_Str = "OK";
                    }
                    else
                    {
                        // A failure defaults to code 1. The comparisons below use the line after
                        // next with trailing dots removed. Each match overwrites the code, so only
                        // one code is kept.
                        RfReportCodeStr = "1";
                        RfReportResult_Str = RfLog_curTxtLinN1_UC.TrimEnd(new char[] { '.' });

                        if (RfReportResult_Str == "Update undo happened")
                        {
                            RfReportCodeStr = "2";
                        }

                        if (RfReportResult_Str == "Read-only part is modified, it will not be possible to save the changes")
                        {
                            RfReportCodeStr = "4";
                        }

                        if (RfReportResult_Str == "Internal error")
                        {
                            RfReportCodeStr = "8";
                        }

                        if (RfReportResult_Str == "No function has been supplied to put up an EDU option callback")
                        {
                            RfReportCodeStr = "16";
                        }

                        if (RfReportResult_Str == "Internal error: memory access violation")
                        {
                            RfReportCodeStr = "32";
                        }

                        // A missing file overrides any message code with 64 and replaces the
                        // message text.
                        if (!RfPartFileExist)
                        {

                            RfLog_curTxtLinN1_UC = "Refiled Part File not found";
                            RfReportCodeStr = "64";
                        }



                        // The final message uses the lookahead line without dot removal, so
                        // trailing dots remain. For example, a line "Internal error." gives code 8
                        // and message "8:Internal error.".
                        RfReportResult_Str = $"{RfReportCodeStr}:{RfLog_curTxtLinN1_UC}";

                        int RfReportCodeDefault = 1;
                        // Converts the code text to an int through CTypeTryDefault, passing 1 as
                        // the default.
                        RfReportResult_Obj.ResultCode = VALSALOR.Tools.JF_Tools.CTypeTryDefault<int>(RfReportCodeStr, ref RfReportCodeDefault);
                    }


                    // Guarantees a non-empty path for the trace line by falling back to the bare
                    // part file name.
                    if (ObjectData_Obj_pr.ObjectFs_DPNE.Trim() == "")
                    {
                        ObjectData_Obj_pr.ObjectFs_DPNE = this.RfNativ_ResultEval_Get_Part_N(ObjectData_Obj_pr);
                    }

                    // Each break here leaves the loop. Only the first matching part line is
                    // evaluated, and the remaining BRANELOR steps are skipped.
                    if (RfBRANELORLog_fp_Obj_p.FileDef.File_DPNE == "")
                    {
                        break;
                    }

                    // Replaces the instance's result. The object passed in supplies the name,
                    // revision and id the parse matches against.
                    Rf_Convert_branelor_Res_Obj = JobResult_Rf_Convert_branelor_report_Parse(ObjectData_Obj_pr, RfBRANELORLog_fp_Obj_p, false);

                    if (!Rf_Convert_branelor_Res_Obj.ProcessResult_BranelorData_found)
                    {
                        break;
                    }

                    // A non-zero result has the BRANELOR status appended directly to its text, for
                    // example "2:Update undo happenedBRANELOR:WRN".
                    if (RfReportCodeStr == "0")
                    {
                        // For a successful refile, the message becomes only the BRANELOR status,
                        // such as "BRANELOR:OK".
                        RfReportResult_Str = $"BRANELOR:{Rf_Convert_branelor_Res_Obj.ProcessResultStatus}";
                    }
                    else
                    {
                        RfReportResult_Str = RfReportResult_Str + $"BRANELOR:{Rf_Convert_branelor_Res_Obj.ProcessResultStatus}";
                    }

                    // Without an archive directory, the section is parsed but not written.
                    if (RfConvertBranelor_Archiv_DP_p == "")
                    {
                        break;
                    }

                    // This is the result's own file processor, so changing its FileDef also
                    // changes the path seen through the returned result.
                    VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls RfConvertBranelorResWrArch_JF_FileProcessing_cls = Rf_Convert_branelor_Res_Obj.ProcessResult_BranelorData_fp;
                    if (RfConvertBranelor_Archiv_N_p == "")
                    {
                        // Without an explicit archive name, the file is named after the object's
                        // file-system name.
                        RfConvertBranelorResWrArch_JF_FileProcessing_cls.FileDef.File_DPNE = System.IO.Path.Combine(RfConvertBranelor_Archiv_DP_p, ObjectData_Obj_pr.ObjectCliNameParse_Obj.ObjectCliName_FileSys);
                    }
                    else
                    {
                        // An explicit archive name has forbidden file name characters replaced
                        // with "_".
                        RfConvertBranelorResWrArch_JF_FileProcessing_cls.FileDef.File_DPNE = System.IO.Path.Combine(RfConvertBranelor_Archiv_DP_p, VALSALOR.Tools.JF_ToolsFile.FileNameRemoveForbiddenChars(RfConvertBranelor_Archiv_N_p, "_"));
                    }

                    string BranelorReport_DPNE;
                    BranelorReport_DPNE = RfConvertBranelorResWrArch_JF_FileProcessing_cls.FileDef.File_DPNE;
                    // Every archived report gets the "_RfConvertBranelorReport.txt" suffix.
                    RfConvertBranelorResWrArch_JF_FileProcessing_cls.FileDef.File_DPNE = BranelorReport_DPNE + "_RfConvertBranelorReport.txt";


                    // The directory is created first. If that fails, nothing is written and
                    // neither the link nor the warning flag is set.
                    if (VALSALOR.Tools.JF_ToolsFile.DirCreate(RfConvertBranelorResWrArch_JF_FileProcessing_cls.FileDef.File_DP).ResultIsEverythingOk)
                    {
                        // Writes the collected header and section lines.
                        RfConvertBranelorResWrArch_JF_FileProcessing_cls.FileWriteAllText(true);
                        if (RfConvertBranelorResWrArch_JF_FileProcessing_cls.Result.ResultIsEverythingOk)
                        {
                            // The link is set only when the write succeeds.
                            ObjectData_Obj_pr.ProcessData_Obj.ProcessResultLink = RfConvertBranelorResWrArch_JF_FileProcessing_cls.FileDef.File_DPNE;
                        }

                        // The object's warning flag can only be raised here, never cleared, so
                        // earlier warnings stay set.
                        if (!ObjectData_Obj_pr.ProcessData_Obj.ProcessResultHasWarning)
                        {
                            ObjectData_Obj_pr.ProcessData_Obj.ProcessResultHasWarning = Rf_Convert_branelor_Res_Obj.ProcessResultHasWarnings;
                        }
                    }

                    // Only drops the local reference; the result still holds the processor.
                    RfConvertBranelorResWrArch_JF_FileProcessing_cls = null;

                    // Leaves the loop after the first matching part line has been fully handled.
                    break;
                }
            }

            // END SET/UNSET Status of Part File Import and File Refile Status
            // --------------------------------------------------------------------

            if (this.NxSyslogAnalyse_Obj == null)
            {
                string nx_SyslogFp_curTxtLinStr;

                nx_SyslogFp_curTxtLinStr = "";


                // Scans the refile log for the first line starting with "SYSTEM LOG:" to get the
                // NX syslog path.
                for (RfLog_curTxtLinIdx = 0; (RfLog_curTxtLinIdx <= (RfLog_fp_Obj_p.ListOfString_LinesWithOutEmpty_TextLines.Count - 1)); RfLog_curTxtLinIdx++)
                {
                    string RfLogParse_curTxtLin = RfLog_fp_Obj_p.ListOfString_LinesWithOutEmpty_TextLines[RfLog_curTxtLinIdx];
                    string RfLogParse_curTxtLin_UC = RfLogParse_curTxtLin.ToUpper().Trim();
                    if (RfLogParse_curTxtLin_UC.StartsWith("SYSTEM LOG:"))
                    {
                        // The path is the text after "SYSTEM LOG: ", trimmed.
                        nx_SyslogFp_curTxtLinStr = VALSALOR.Tools.JF_ToolsString.StringTrimOnWordL(RfLogParse_curTxtLin, "SYSTEM LOG: ", "").Trim();
                        break;
                    }
                }

                if (nx_SyslogFp_curTxtLinStr != "")
                {
                    if (!System.IO.File.Exists(nx_SyslogFp_curTxtLinStr))
                    {
                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintWRN, "fnf:Rf.Log parsed Nx.syslog", nx_SyslogFp_curTxtLinStr);
                        // When the logged path does not exist, the first file with the same name
                        // and extension under the job root is used instead. An empty string means
                        // none was found.
                        nx_SyslogFp_curTxtLinStr = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(JobManager.CmdTools.CLAGlobal.Instance.JobRoot_DP, VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(nx_SyslogFp_curTxtLinStr));

                        if (nx_SyslogFp_curTxtLinStr != "")
                        {
                            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "OK:ff in JobRoot_DP... Nx.syslog", nx_SyslogFp_curTxtLinStr);
                        }
                    }

                    if (nx_SyslogFp_curTxtLinStr != "")
                    {
                        // Created and run only here. The analyser then stays on the instance, and
                        // later calls skip this whole block.
                        NxSyslogAnalyse_Obj = new NxSyslogAnalyse_cls();
                        NxSyslogAnalyse_Obj.NXSysLogAnlyseRun(nx_SyslogFp_curTxtLinStr);
                    }
                    else
                    {
                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintWRN, "fnf NX.syslog", nx_SyslogFp_curTxtLinStr);
                    }
                }
            }

            // No part line means code 100 and text "RF-100", regardless of any syslog analysis.
            if (!RfPartRefLogLineFound)
            {
                RfReportResult_Obj.ResultCode = 100;
                RfReportCodeStr = "RF-100";
                // The message names the log by combining the ParsePath_PTop result with the log's
                // file name.
                RfReportResult_Str = $"NO Rf.Result found in:.{System.IO.Path.DirectorySeparatorChar}{ VALSALOR.Tools.JF_ToolsFile.ParsePath_PTop(RfLog_fp_Obj_p.FileDef.File_DPNE) }{System.IO.Path.DirectorySeparatorChar}{RfLog_fp_Obj_p.FileDef.File_NE}";
            }
            else if (NxSyslogAnalyse_Obj != null)
            {
                // The object is handed by ref to the rule-based syslog section analysis.
                NxSyslogAnalyse_Obj.NXSyslogSectionAnalyseViaResClRules(ref ObjectData_Obj_pr);
                // The NX version from the syslog header becomes both the process save version and
                // the object save version.
                ObjectData_Obj_pr.ProcessData_Obj.ProcessObjectSaveVersion = NxSyslogAnalyse_Obj.NxSyslogData_Obj.NxSyslogHeaderData_Obj.NXVersion;
                ObjectData_Obj_pr.ObjectSaveVersion = NxSyslogAnalyse_Obj.NxSyslogData_Obj.NxSyslogHeaderData_Obj.NXVersion;

                VALSALOR.PlmJobManager.JobServer.NXVersionInfo_cls NxSyslogVersionInfo_Obj = NxSyslogAnalyse_Obj.NxSyslogData_Obj.NxSyslogHeaderData_Obj.NXVersionInfo_Obj;
                // CopyData takes the header's version info by ref, so the reference is written
                // back to the header afterwards.
                ObjectData_Obj_pr.NXVersionInfo_Obj.CopyData(ref NxSyslogVersionInfo_Obj);
                NxSyslogAnalyse_Obj.NxSyslogData_Obj.NxSyslogHeaderData_Obj.NXVersionInfo_Obj = NxSyslogVersionInfo_Obj;
            }

            // Writes one trace line per evaluated object, with part, file path, code and message.
            JobManager.CmdTools.Controller.Tools.LogFilesWrite_zzTracActionInfo_logV($"RfRes: #Part:[{this.RfNativ_ResultEval_Get_Part_N(ObjectData_Obj_pr) + " " + ObjectData_Obj_pr.ObjectStrucCompactInfoForOutput}] #PrtFile:[{ObjectData_Obj_pr.ObjectFs_DPNE}] #RCode:[{RfReportCodeStr}] #RMsg:{RfReportResult_Str}");
            RfReportResult_Obj.ResultCodeAsString = RfReportCodeStr;
            RfReportResult_Obj.ResultMsg = RfReportResult_Str;
            // The section result is optional. When it is null, only the return value carries the
            // code and message.
            if (Result_nRfRun_r != null)
            {
                Result_nRfRun_r.ResCode = RfReportCodeStr;
                Result_nRfRun_r.ResMsg = RfReportResult_Str;
            }

            // The ref parameter receives the BRANELOR result from the last parse, or the instance's
            // previous one if no parse ran.
            Rf_Convert_branelor_Res_Obj_p = Rf_Convert_branelor_Res_Obj;

            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "RfResCode", RfReportCodeStr);
            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "RfResMsg", RfReportResult_Str);
            JobManager.CmdTools.Controller.Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, '~');
            JobManager.CmdTools.Controller.Tools.Pause("#End: #RfNativ_ResultEval_For_Object", false);

            // On success, ResultCode comes from ResetResultValuesToOk. On failure it comes from
            // the converted code or is 100.
            return RfReportResult_Obj;
        }


        #endregion

    }

}
