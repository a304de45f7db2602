/*
 * Pulls the lines that belong to one part object out of a shared NX syslog, saves them as a
 * per-object file and turns what they contain into result sections and process messages on that
 * object. The constructor builds a result group with Load, Save, Close and Chk sections and takes
 * the syslog lines from the job logs. It then calls Initial, which prepares the classification
 * rules from a configured XML path or writes built-in defaults to it. For each object,
 * forObjectData attaches the group to the object and finds the object's section with a
 * line-by-line state machine driven by LineCurPartIdMatch. It saves that section through
 * SyslogWriteForObject with a HeaderDataGet header, then classifies each line. The rule engines
 * and syslog lines are set up once per instance and reused by every forObjectData call, which
 * rescans the full line list from the top.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;
using System.Data.SqlClient;

using Microsoft.VisualBasic;

using JobManagerResultSections;
using JobManagerResultClassification;
using JobManager.CmdTools.Controller;
using JobManager.CmdTools.JobControl_2018_10;

using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;

namespace JobManager.CmdTools.PartUtility_2018_04
{
    /// <summary>
    /// Holds the per-instance syslog and rule state; the section fields declared below are passed
    /// to ResultSecGet together with the group to reach each object's own sections.
    /// </summary>
    public class PUEvaluateParse_NxSyslog_cls
    {

        /// <summary>
        /// Outcome of Initial; forObjectData prints its ErrMsg and returns at once while
        /// ResultIsEverythingOk is false, for example when the syslog holds no lines
        /// (err0101_FileNotFound).
        /// </summary>
        public JF_Return_cls Result_r { get; set; }

        #region - ResultClassification (ResCl)
        /// <summary>
        /// Application default Result classification handling
        /// </summary>
        ResultClassificationEngine_cls ResCl_ApplDefault_Obj = null;

        /// <summary>
        /// Customer specific Result classification handling
        /// </summary>
        ResultClassificationEngine_cls ResCl_Custom_Obj = null;
        #endregion - ResultClassification (ResCl)



        /// <summary>
        /// Opens an object's section in the first scan phase; compared case-sensitively against the
        /// untrimmed line.
        /// </summary>
        public const string SylogKey01LoadedAndUpdatedParts = "Loaded and updated part";                                                        // "Loaded and updated part"
        /// <summary>
        /// Marks the object's load point after the opening line; the scan compares it ignoring
        /// case, while the evaluation pass compares it case-sensitively on the trimmed line and
        /// sets Load to OK on a match.
        /// </summary>
        public const string SylogKey02CONTEXTDisplayingPart = "CONTEXT: Displaying Part";                                                       // "CONTEXT: Displaying Part"
        /// <summary>
        /// Closes the object's section in the scan and sets the Close section to OK in the
        /// evaluation pass.
        /// </summary>
        public const string SyLogKey03CONTEXTUndisplayingPart = "CONTEXT: Undisplaying Part";                                                   // "CONTEXT: Undisplaying Part"

        /// <summary>
        /// PUSyslogGetHeadData copies up to ten lines starting at the nearest line with this prefix
        /// above the load point.
        /// </summary>
        public const string SyLogKey10TcINLoadOptionsKeyTxt = "Teamcenter Integration Load Options Are";                                        //          "Teamcenter Integration Load Options Are"
        /// <summary>
        /// PUSyslogGetHeadData copies up to six lines starting at the nearest line with this prefix
        /// above the load point.
        /// </summary>
        public const string SyLogKey11LegacyLineWidthMapKeyTxt = "Legacy Line Width Map";                                                       //          "Legacy Line Width Map"
        public const string SyLogKey12TcDemandLoadingObjKeyTxt = "Demand loading objects from part";                                            //          "Demand loading objects from part"


        /// <summary>
        /// Source of the syslog lines and path; taken from the job logs when present, otherwise a
        /// freshly constructed analyser whose line count Initial then checks.
        /// </summary>
        NxSyslogAnalyse_cls PUNxSyslog_Obj = null;

        /// <summary>
        /// Key of the result group and prefix of console labels, e.g. "PU.NX.Syslog:ResCLR.Custom".
        /// </summary>
        public const string PUNxSyslogKey = "PU.NX.Syslog";

        /// <summary>
        /// Group attached to each object in forObjectData; the four section fields below are
        /// created inside it and serve as lookup keys for the object's copy.
        /// </summary>
        ResultSecs_cls ResGroupSyslog;
        ResultSec_cls ResSysLogLoad;
        ResultSec_cls ResSysLogSave;
        ResultSec_cls ResSysLogClose;
        ResultSec_cls ResSysLogSecCHK;

        /// <summary>
        /// Evaluates to "[PU.NX.Syslog:INFO Sec:Not found]" and is built once when the class is
        /// initialised.
        /// </summary>
        static string PUNXSyslogNoSectionMsg_lp = string.Format("[{0}:INFO Sec:Not found]", PUNxSyslogKey);
        public static string PUNXSyslogNoSectionMsg
        {
            get { return PUNXSyslogNoSectionMsg_lp; }
        }

        /// <summary>
        /// parse Teamcenter server nx syslog file for informations
        /// </summary>
        /// <param name="PUJobLogs_Obj_p">PUJobLogs-object</param>
        public PUEvaluateParse_NxSyslog_cls(PUJobLogs_cls PUJobLogs_Obj_p)
        {
            ResCl_ApplDefault_Obj = null;
            ResCl_Custom_Obj = null;
            this.Result_r = new JF_Return_cls();

            PUNxSyslog_Obj = null;

            // Load and Save are created with "NO", Close and Chk with "UNK"; forObjectData later
            // overwrites the ResMsg of those sections it can confirm, so an unconfirmed one keeps
            // its start value.
            ResGroupSyslog = new ResultSecs_cls(PUNxSyslogKey, "0");
            ResSysLogLoad = ResGroupSyslog.AddNewResultSection("Load", "0", "NO");
            ResSysLogSave = ResGroupSyslog.AddNewResultSection("Save", "0", "NO");
            ResSysLogClose = ResGroupSyslog.AddNewResultSection("Close", "0", "UNK");
            ResSysLogSecCHK = ResGroupSyslog.AddNewResultSection("Chk", "0", "UNK");

            // Null job logs or a job log without a syslog object fall back to a new analyser
            // instead of leaving the field null.
            if (PUJobLogs_Obj_p != null && PUJobLogs_Obj_p.NxSyslogFile_Obj != null)
            { PUNxSyslog_Obj = PUJobLogs_Obj_p.NxSyslogFile_Obj; }
            else
            { PUNxSyslog_Obj = new NxSyslogAnalyse_cls(); }

            // Initial must run after the sections and PUNxSyslog_Obj exist, because it uses
            // ResSysLogSecCHK.Key for the built-in rules and the analyser for the line-count
            // check.
            this.Initial(PUJobLogs_Obj_p);

        }


        /// <summary>
        /// Prepares both rule engines and checks the syslog; returns Result_r, which carries an
        /// error only when the syslog has no lines.
        /// </summary>
        public JF_Return_cls Initial(PUJobLogs_cls PUJobLogs_Obj_p)
        {
            
            // The default engine is always created, even with no configured path, because the
            // built-in rules below are added to it unconditionally.
            ResCl_ApplDefault_Obj = new ResultClassificationEngine_cls(CLAGlobal.Instance.ResultClassificationCustom_DPNE);
            if (!string.IsNullOrEmpty(CLAGlobal.Instance.ResultClassificationCustom_DPNE))
            {
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, string.Format("{0}:ResCLR.Custom", PUNxSyslogKey), string.Format("{0}", CLAGlobal.Instance.ResultClassificationCustom_DPNE), true, "");
                // The custom engine exists only if the configured file is already on disk; on a
                // run where it is missing, the defaults are written to that path further down, so
                // a later run reads them as custom rules.
                if (System.IO.File.Exists(CLAGlobal.Instance.ResultClassificationCustom_DPNE))
                {
                    ResCl_Custom_Obj = new ResultClassificationEngine_cls(CLAGlobal.Instance.ResultClassificationCustom_DPNE);
                }
                if (ResCl_Custom_Obj != null)
                {
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, string.Format("{0}:ResCLR.Custom", PUNxSyslogKey), string.Format("OK {0} n Rules read OK", ResCl_Custom_Obj.ResultClassi_Obj.ResultClassiRules_Obj.Count), true, "");
                }
                else
                {
                    // Reached when the path is set but the file is missing, so the custom pass in
                    // forObjectData is skipped for this instance.
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, string.Format("{0}:ResCLR.Custom", PUNxSyslogKey), "ERR ff.nf -or- no rules read -or- ERR in ResultClassification file.", true, "");
                }
            }


            // All three built-in rules target the Chk section key and match by substring with no
            // regular-expression condition; "Save ERR" gives status ERR and code 100, with the
            // #Value# token kept in its message as written.
            ResultClassiRule_cls Rule_Syslog_ERR_obj = new ResultClassiRule_cls();

            Rule_Syslog_ERR_obj.Name = "Save ERR";
            Rule_Syslog_ERR_obj.Key = ResSysLogSecCHK.Key;
            Rule_Syslog_ERR_obj.ResultStatus = ResultStatus_enum.ERR;
            Rule_Syslog_ERR_obj.ConditionTextContainsKey = "failed during save";
            Rule_Syslog_ERR_obj.ConditionTextMatchesKey = "";
            Rule_Syslog_ERR_obj.ResultCode = "100";
            Rule_Syslog_ERR_obj.ResultMsg = "Save:ERR #Value#";
            Rule_Syslog_ERR_obj.ResultMsgExtData = Rule_Syslog_ERR_obj.ResultMsg;
            ResCl_ApplDefault_Obj.ResultClassi_Obj.ResultClassiRules_Obj.Add(Rule_Syslog_ERR_obj);


            Rule_Syslog_ERR_obj = new ResultClassiRule_cls();
            Rule_Syslog_ERR_obj.Name = "Load Part ERR";
            Rule_Syslog_ERR_obj.Key = ResSysLogSecCHK.Key;
            Rule_Syslog_ERR_obj.ResultStatus = ResultStatus_enum.WRN;
            Rule_Syslog_ERR_obj.ConditionTextContainsKey = "+++ Failed to load part";
            Rule_Syslog_ERR_obj.ConditionTextMatchesKey = "";
            Rule_Syslog_ERR_obj.ResultCode = "101";
            // TrimStart strips the leading spaces and plus signs, so this WRN rule reports "Failed
            // to load part" with code 101.
            Rule_Syslog_ERR_obj.ResultMsg = Rule_Syslog_ERR_obj.ConditionTextContainsKey.TrimStart(' ', '+');
            Rule_Syslog_ERR_obj.ResultMsgExtData = Rule_Syslog_ERR_obj.ResultMsg;
            ResCl_ApplDefault_Obj.ResultClassi_Obj.ResultClassiRules_Obj.Add(Rule_Syslog_ERR_obj);

            Rule_Syslog_ERR_obj = new ResultClassiRule_cls();
            Rule_Syslog_ERR_obj.Name = "Load Property ERR";
            Rule_Syslog_ERR_obj.Key = ResSysLogSecCHK.Key;
            Rule_Syslog_ERR_obj.ResultStatus = ResultStatus_enum.WRN;
            Rule_Syslog_ERR_obj.ConditionTextContainsKey = "+++ Property not loaded in object";
            Rule_Syslog_ERR_obj.ConditionTextMatchesKey = "";
            Rule_Syslog_ERR_obj.ResultCode = "102";
            // Same pattern as the rule above: WRN, code 102, message "Property not loaded in
            // object".
            Rule_Syslog_ERR_obj.ResultMsg = Rule_Syslog_ERR_obj.ConditionTextContainsKey.TrimStart(' ', '+');
            Rule_Syslog_ERR_obj.ResultMsgExtData = Rule_Syslog_ERR_obj.ResultMsg;
            ResCl_ApplDefault_Obj.ResultClassi_Obj.ResultClassiRules_Obj.Add(Rule_Syslog_ERR_obj);


            Tools.PrintLine(Tools.PrintType_enum.DoPrint, '-', "");
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, string.Format("{0} ResCLR", PUNxSyslogKey), "Result CLassifications Rules", true, "");
            // With a configured path, a missing file is created from the defaults, while an
            // existing file is read into the default engine too, so the same XML feeds both the
            // inline check and the custom pass.
            if (!string.IsNullOrEmpty(CLAGlobal.Instance.ResultClassificationCustom_DPNE))
            {
                if (System.IO.File.Exists(CLAGlobal.Instance.ResultClassificationCustom_DPNE) == false)
                {
                    ResCl_ApplDefault_Obj.WriteXml(CLAGlobal.Instance.ResultClassificationCustom_DPNE);
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, string.Format("{0} ResCLR", PUNxSyslogKey), string.Format("uses appl. default values and written to: {0}", CLAGlobal.Instance.ResultClassificationCustom_DPNE), true, "");
                }
                else
                {
                    ResCl_ApplDefault_Obj.ReadXml(CLAGlobal.Instance.ResultClassificationCustom_DPNE);
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, string.Format("{0} ResCLR", PUNxSyslogKey), string.Format("read from:[{0}]", CLAGlobal.Instance.ResultClassificationCustom_DPNE), true, "");
                }
            }
            else
            {
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, string.Format("{0} ResCLR", PUNxSyslogKey), "uses appl. default values", true, "");
            }


            // An empty line list fails the whole instance; every later forObjectData call prints
            // this message and returns before any section is evaluated.
            if (PUNxSyslog_Obj.NxSyslogData_Obj.NxSyslog_fp.ListOfString.Count == 0)
            {
                // The search directory appears in the message only when job logs were passed.
                Result_r.ErrMsg = string.Format("fnf: NO NX*.syslog found below dir: {0}", PUJobLogs_Obj_p != null ? PUJobLogs_Obj_p.JobTemp_DP : "");
                Result_r.ErrMsg_enum = JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0101_FileNotFound;
            }

            return Result_r;
        }

        /// <summary>
        /// Collects two context blocks printed above an object's load point. LineCurN_p is a
        /// 1-based line number, so the walk starts at 0-based index LineCurN_p - 2 (the line just
        /// above) and moves backwards. Returns an empty list unless both blocks are found; e.g.
        /// options block at index 40 and width map at 45 yield the 10 options lines, a 54-dash
        /// separator, then the 6 map lines.
        /// </summary>
        private List<string> PUSyslogGetHeadData(int LineCurN_p)
        {
            List<string> Head_Arr = new List<string>();
            int Part_SecStartPosi = 0;

            List<string> HeadLNG_Arr = new List<string>();
            int LNG_SecStartPosi = 0;

            List<string> Output_Arr = new List<string>();

            string LineCur = "";
            // A line number of 2 or less leaves nothing above the load point to search, so the
            // result is empty.
            if ((PUNxSyslog_Obj.NxSyslogData_Obj.NxSyslog_fp.ListOfString != null) && (LineCurN_p > 2))
            {
                for (int LineCurN = (LineCurN_p - 2); LineCurN >= 0; LineCurN = LineCurN - 1)
                {
                    LineCur = PUNxSyslog_Obj.NxSyslogData_Obj.NxSyslog_fp.ListOfString[LineCurN];




                    // Only the first hit per block counts, which is the nearest one above the load
                    // point; GetRange is clamped with Math.Min so a block near the file end takes
                    // fewer lines.
                    if ((Head_Arr.Count == 0) & (LineCur.StartsWith(SyLogKey10TcINLoadOptionsKeyTxt)))
                    {
                        Part_SecStartPosi = LineCurN;
                        Head_Arr.AddRange(PUNxSyslog_Obj.NxSyslogData_Obj.NxSyslog_fp.ListOfString.GetRange(LineCurN, Math.Min(PUNxSyslog_Obj.NxSyslogData_Obj.NxSyslog_fp.ListOfString.Count - LineCurN, 10)));
                        Head_Arr.Add(Strings.StrDup(54, "-"));
                    }
                    if ((HeadLNG_Arr.Count == 0) & (LineCur.StartsWith(SyLogKey11LegacyLineWidthMapKeyTxt)))
                    {
                        LNG_SecStartPosi = LineCurN;
                        HeadLNG_Arr.AddRange(PUNxSyslog_Obj.NxSyslogData_Obj.NxSyslog_fp.ListOfString.GetRange(LineCurN, Math.Min(PUNxSyslog_Obj.NxSyslogData_Obj.NxSyslog_fp.ListOfString.Count - LineCurN, 6)));
                    }
                    //
                    if ((Part_SecStartPosi > 0) & (LNG_SecStartPosi > 0))
                    {
                        if (Part_SecStartPosi < LNG_SecStartPosi)
                        { Output_Arr.AddRange(Head_Arr); Output_Arr.AddRange(HeadLNG_Arr); }
                        else
                        { Output_Arr.AddRange(HeadLNG_Arr); Output_Arr.AddRange(Head_Arr); }

                        Head_Arr.Add("");

                        break;// stop searching when both found
                    }

                }
            }
            return Output_Arr;
        }

        /// <summary>
        /// Selects the test in LineCurPartIdMatch; CASE1 and CASE5 always yield false, and CASE3
        /// and CASE4 apply the same test.
        /// </summary>
        public enum LineCurPartIdMatch_enum
        {
            CASE1 = 0,
            CASE2 = 1,
            CASE3 = 2,
            CASE4 = 3,
            CASE5 = 4
        };
        /// <summary>
        /// Decides whether a syslog line names the given object by looking for PN=, PRN=, AT=,
        /// AUID= and AN= tokens. Callers pass the item name, quoted when it contains a space, as
        /// ObjectData_ItemID. The AT= text depends on the object type; for any other type Tmp_txt
        /// stays empty, so any AT= token satisfies the type check.
        /// </summary>
        private bool LineCurPartIdMatch(LineCurPartIdMatch_enum LineCurPartIdMatch_enum_p, string LineCur, string Ir_puid, string ObjectData_ItemID, ObjectData_cls ObjectData_Obj_p, bool refilePart_p)
        {
            bool Value_lb = false;
            bool ugmas_lb = false; string FN_wanted = "";

            string Tmp_txt = "";

            // UGMASTER also sets ugmas_lb, which only CASE2 requires.
            if (ObjectData_Obj_p.ObjectType == VALSALOR.PlmJobManager.JobServer.NameMapping.UgDataSetTypeNamesTc_Enum.UGMASTER.ToString()) { Tmp_txt = "\"UG master part file\""; ugmas_lb = true; }
            else if (ObjectData_Obj_p.ObjectType == VALSALOR.PlmJobManager.JobServer.NameMapping.UgDataSetTypeNamesTc_Enum.UGPART.ToString())
            {
                Tmp_txt = "\"UG part file\"";
                // For UGPART lines that already match name and revision, the token after AUID= up
                // to the next space is kept as FN_wanted, an alternative identifier for CASE3 and
                // CASE4.
                if (LineCur.Contains("PN=" + ObjectData_ItemID) && LineCur.Contains("PRN=" + ObjectData_Obj_p.ObjectIr.Rev))
                {
                    // With refilePart_p true the AT= type check is skipped here and in the cases
                    // below.
                    if ((refilePart_p == false ? LineCur.Contains("AT=" + Tmp_txt) : true) && LineCur.Contains("AUID="))
                    { FN_wanted = LineCur.Substring(LineCur.IndexOf("AUID=") + 5).Split(' ')[0]; }
                }
            }
            else if (ObjectData_Obj_p.ObjectType == VALSALOR.PlmJobManager.JobServer.NameMapping.UgDataSetTypeNamesTc_Enum.UGALTREP.ToString()) { Tmp_txt = "\"UG alternative rep\""; }


            switch (LineCurPartIdMatch_enum_p)
            {
                case LineCurPartIdMatch_enum.CASE1:
                    break;

                case LineCurPartIdMatch_enum.CASE2:
                    // Holds only for UGMASTER objects and needs name, revision and the master type
                    // text on the same line.
                    Value_lb = ugmas_lb & LineCur.Contains("PN=" + ObjectData_ItemID) & LineCur.Contains("PRN=" + ObjectData_Obj_p.ObjectIr.Rev) & LineCur.Contains("AT=" + Tmp_txt);
                    break;

                case LineCurPartIdMatch_enum.CASE3:
                    // Example: item 1234 rev A as UGPART matches a line with PN=1234, PRN=A and
                    // AT="UG part file"; if that line also carries AN=, it must contain AN=
                    // followed by the object name.
                    if (((LineCur.Contains("PN=" + ObjectData_ItemID) | (FN_wanted != "" && LineCur.Contains("AUID=" + FN_wanted))) && LineCur.Contains("PRN=" + ObjectData_Obj_p.ObjectIr.Rev)) && ((refilePart_p == false ? LineCur.Contains("AT=" + Tmp_txt) : true)))
                    { Value_lb = (LineCur.Contains("AN=") == false) || LineCur.Contains("AN=" + ObjectData_Obj_p.ObjectName); } else { Value_lb = false; }
                    break;

                case LineCurPartIdMatch_enum.CASE4:
                    // Identical test to CASE3.
                    if (((LineCur.Contains("PN=" + ObjectData_ItemID) | (FN_wanted != "" && LineCur.Contains("AUID=" + FN_wanted))) && LineCur.Contains("PRN=" + ObjectData_Obj_p.ObjectIr.Rev)) && ((refilePart_p == false ? LineCur.Contains("AT=" + Tmp_txt) : true)))
                    { Value_lb = (LineCur.Contains("AN=") == false) || LineCur.Contains("AN=" + ObjectData_Obj_p.ObjectName); } else { Value_lb = false; }
                    break;
            }

            return Value_lb;
        }

        /// <summary>
        /// Evaluates one object against the shared syslog lines and writes its results into
        /// ObjectData_p.ProcessData_Obj; refilePart_p relaxes the type check in every line match.
        /// </summary>
        public void forObjectData(ref ObjectData_cls ObjectData_p, CLAs_cls CLAs_obj_p, bool refilePart_p = false)
        {
            Tools.PrintLine(Tools.PrintType_enum.Verbose, '-', "");
            Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "NXSylogParse", ObjectData_p.ObjectCliNameFromSiteIdForOutput, true, "");
            Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "P.RMsg (before NXSylogParse)", ObjectData_p.ProcessData_Obj.ProcessResultMsg, true, "");
            ResultClassiRule_cls ResClRule_Obj = null;
            List<ResultClassiRule_cls> ResClRuleApplied_Arr = new List<ResultClassiRule_cls>();

            string tmp_str = "";
            int OurObj_Start = 0;
            List<string> NxSyslogSection_Arr = new List<string>();
            //
            int Our_CONTEXT_Displaying_Part_Start = 0;
            //
            bool Our_CONTEXT_DisplayingPart_According_To_Syslog_Start_b = false;

            string Ir_puid = "";

            // The syslog group is attached before the early return, so even a failed instance
            // leaves the group with its starting section values on the object.
            ObjectData_p.ProcessData_Obj.ResGroupCopyAdd(ref ResGroupSyslog, false, false);


            // Nothing is appended to the object's process message on this path.
            if (Result_r.ResultIsEverythingOk == false)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("{0}", Result_r.ErrMsg), true, "");
                return;
            }




            if (PUNxSyslog_Obj.NxSyslogData_Obj.NxSyslog_fp.ListOfString != null)
            {

                bool substart_CONTEXT_Displaying_Part_bool = false;
                int substart_CONTEXT_Displaying_Part_Line = 0;
                bool subend_CONTEXT_Undispiaying_Part_bool = false;
                int subend_CONTEXT_Undisplaying_Part_Line = 0;
                bool bool_Another_CONTEXT_Displaying_Part_Found = false;
                // Names containing spaces are quoted, so PN= must be followed by the quoted form,
                // e.g. Bracket A becomes "Bracket A".
                string ItemName_tmp = ((ObjectData_p.ObjectIr.ItemName.Contains(" ")) ? "\"" + ObjectData_p.ObjectIr.ItemName + "\"" : ObjectData_p.ObjectIr.ItemName);
                Ir_puid = ObjectData_p.ObjectIr.ir_puid; if (string.IsNullOrEmpty(Ir_puid)) { Ir_puid = "|||"; }
                // --- scan syslog infos ---
                // 1. find occurrences for object
                NxSyslogSection_Arr.Clear();
                // Str_Index is 1-based: it is incremented before the line is examined, so the
                // first line is number 1.
                int Str_Index = 0;
                foreach (string TmpStr_str in PUNxSyslog_Obj.NxSyslogData_Obj.NxSyslog_fp.ListOfString)
                {
                    Str_Index += 1;
                    string tmp_LineCur = TmpStr_str.Trim().ToUpper();
                    if (substart_CONTEXT_Displaying_Part_bool != true)
                    {
                        // Phase 1: wait for this object's "Loaded and updated part" line and
                        // remember its number.
                        if (TmpStr_str.StartsWith(SylogKey01LoadedAndUpdatedParts) && LineCurPartIdMatch(LineCurPartIdMatch_enum.CASE3, TmpStr_str, Ir_puid, ItemName_tmp, ObjectData_p, refilePart_p))
                        {
                            substart_CONTEXT_Displaying_Part_bool = true;
                            substart_CONTEXT_Displaying_Part_Line = Str_Index;
                        }
                    }
                    else if (subend_CONTEXT_Undispiaying_Part_bool != true)
                    {
                        // Phase 2: after the opening line, the next matching Displaying Part line
                        // is stored in the subend_ fields as the load point.
                        if ((TmpStr_str.StartsWith(SylogKey02CONTEXTDisplayingPart, StringComparison.CurrentCultureIgnoreCase) && LineCurPartIdMatch(LineCurPartIdMatch_enum.CASE3, TmpStr_str, Ir_puid, ItemName_tmp, ObjectData_p, refilePart_p)))
                        {
                            subend_CONTEXT_Undispiaying_Part_bool = true;
                            subend_CONTEXT_Undisplaying_Part_Line = Str_Index;
                        }
                    }
                    else if ((tmp_LineCur.StartsWith(SyLogKey03CONTEXTUndisplayingPart, StringComparison.CurrentCultureIgnoreCase) && LineCurPartIdMatch(LineCurPartIdMatch_enum.CASE3, TmpStr_str, Ir_puid, ItemName_tmp, ObjectData_p, refilePart_p))) { Our_CONTEXT_DisplayingPart_According_To_Syslog_Start_b = true; Our_CONTEXT_Displaying_Part_Start = Str_Index; }
                    else if ((tmp_LineCur.StartsWith(SylogKey02CONTEXTDisplayingPart, StringComparison.CurrentCultureIgnoreCase))) { bool_Another_CONTEXT_Displaying_Part_Found = true; }   // someone elses part

                    // Because & binds tighter than |, the section closes when all three markers
                    // are found or when another part's Displaying line shows up. Phase 3 is the
                    // last else branch: it sets the closing marker on a matching Undisplaying line
                    // (prefix tested on the trimmed upper-case copy) or the other-part flag on any
                    // other Displaying line, so both closing causes come after the first two
                    // markers.
                    if (substart_CONTEXT_Displaying_Part_bool & subend_CONTEXT_Undispiaying_Part_bool & Our_CONTEXT_DisplayingPart_According_To_Syslog_Start_b | bool_Another_CONTEXT_Displaying_Part_Found)
                    {
                        // Head data is searched above the load point and placed before the section
                        // lines.
                        NxSyslogSection_Arr.AddRange(PUSyslogGetHeadData(subend_CONTEXT_Undisplaying_Part_Line));
                        OurObj_Start = Math.Min(substart_CONTEXT_Displaying_Part_Line, subend_CONTEXT_Undispiaying_Part_bool == true ? subend_CONTEXT_Undisplaying_Part_Line : substart_CONTEXT_Displaying_Part_Line) - 1;
                        int OurObj_Length = Math.Max(Math.Max(subend_CONTEXT_Undisplaying_Part_Line, Our_CONTEXT_DisplayingPart_According_To_Syslog_Start_b == true ? Our_CONTEXT_Displaying_Part_Start : subend_CONTEXT_Undisplaying_Part_Line), substart_CONTEXT_Displaying_Part_Line) - OurObj_Start;
                        NxSyslogSection_Arr.AddRange(PUNxSyslog_Obj.NxSyslogData_Obj.NxSyslog_fp.ListOfString.GetRange(OurObj_Start, OurObj_Length));
                        // If the loop runs out before the closing condition, nothing is added and
                        // the section list stays empty even though the opening line was found.
                        break;
                    }
                }


                // 2. file section for file and evaluate element
                if (substart_CONTEXT_Displaying_Part_bool)
                {
                    // Step 2 runs whenever the opening line was found, including with an empty
                    // section list; the file is written and the link set before any line is
                    // judged.
                    SyslogWriteForObject(NxSyslogSection_Arr, ObjectData_p);

                    // Starts at -1 because it is incremented at the top of each iteration, making
                    // it the 0-based index of the current line.
                    int NxSyslogSection_ActLinePosi = -1;
                    bool PartEvaluated = false;
                    foreach (string LineCur_Raw in NxSyslogSection_Arr)
                    {
                        string LineCur = LineCur_Raw.Trim(); string tmp_LineCur = ""; string tmp_strerr = ""; NxSyslogSection_ActLinePosi += 1; string tmp_LineCur1 = LineCur.Trim().ToUpper();

                        // Custom rules see every section line; each non-UNK hit is recorded (the
                        // same rule once per matching line) and its job control status rules are
                        // set immediately.
                        if (ResCl_Custom_Obj != null)
                        {
                            ResClRule_Obj = ResultClassificationEngine_cls.StringMatch(ResCl_Custom_Obj.ResultClassi_Obj, LineCur, default(ResultStatus_enum));
                            if (ResClRule_Obj.ResultStatus != ResultStatus_enum.UNK)
                            {
                                ResClRuleApplied_Arr.Add(ResClRule_Obj);

                                foreach (JobControlActivStatus_cls TmpObj in ResClRule_Obj.JobControlActivStatusRules) { ControlActivStatus_cls.ControlActivStatusSet(TmpObj); }
                            }
                        }






                        // Load, Save and Close become OK from their own marker lines; these checks
                        // run on every line regardless of PartEvaluated, and Save accepts
                        // "COMPLETED SAVE OF" or "SAVED BASIC " in any letter case.
                        if (LineCur.StartsWith(SylogKey02CONTEXTDisplayingPart) && LineCurPartIdMatch(LineCurPartIdMatch_enum.CASE3, LineCur, Ir_puid, ItemName_tmp, ObjectData_p, refilePart_p))
                        { ObjectData_p.ProcessData_Obj.ResGroups.ResultSecGet(ResGroupSyslog, ResSysLogLoad).ResMsg = "OK"; }
                        if ((tmp_LineCur1.StartsWith("COMPLETED SAVE OF") | tmp_LineCur1.StartsWith("SAVED BASIC ")) && LineCurPartIdMatch(LineCurPartIdMatch_enum.CASE3, LineCur, Ir_puid, ItemName_tmp, ObjectData_p, refilePart_p))
                        { ObjectData_p.ProcessData_Obj.ResGroups.ResultSecGet(ResGroupSyslog, ResSysLogSave).ResMsg = "OK"; }
                        if ((LineCur.StartsWith(SyLogKey03CONTEXTUndisplayingPart)) && LineCurPartIdMatch(LineCurPartIdMatch_enum.CASE3, LineCur, Ir_puid, ItemName_tmp, ObjectData_p, refilePart_p))
                        { ObjectData_p.ProcessData_Obj.ResGroups.ResultSecGet(ResGroupSyslog, ResSysLogClose).ResMsg = "OK"; }
                        

                        tmp_str = ""; tmp_LineCur = ""; tmp_strerr = "";

                        // Only the first problem line is recorded in Chk; later lines still update
                        // Load, Save, Close and the custom rule list.
                        if (PartEvaluated == false)
                        {
                            // Exception and "+++ " lines count as errors on their own: the message
                            // becomes "ERR" and the text between "Error code " and "in line"
                            // becomes the code.
                            if ((LineCur.StartsWith("*** EXCEPTION:")) | (LineCur.StartsWith("+++ ")))
                            {
                                tmp_strerr = LineCur;
                                tmp_str = "ERR"; tmp_LineCur = "";
                                if (LineCur.Contains("Error code ") && LineCur.Contains("in line")) { tmp_LineCur = JF_ToolsString.StringFindNextWordBetweenWord(LineCur, "Error code ", "in line", 1, 0, "").Trim(); }
                                // The following line is read as well, clamped to the last index so
                                // the final line is compared with itself; with the built-in rules,
                                // a continuation "+++ Failed to load part ..." is reported as code
                                // 101 with message "Failed to load part".
                                string NxSyslogSection_ActLineContinue = NxSyslogSection_Arr[Math.Min(NxSyslogSection_Arr.Count - 1, NxSyslogSection_ActLinePosi + 1)];
                                if (NxSyslogSection_ActLineContinue.StartsWith("+++ "))     //warnings and errors may be in next line
                                {
                                    tmp_strerr = NxSyslogSection_ActLineContinue;
                                    tmp_str = NxSyslogSection_ActLineContinue.Substring("+++ ".Length).Trim();
                                    // Without an ERR or WRN rule, the message is the continuation
                                    // text after "+++ " and the code extracted above is kept.
                                    ResClRule_Obj = ResultClassificationEngine_cls.StringMatch(ResCl_ApplDefault_Obj.ResultClassi_Obj, NxSyslogSection_ActLineContinue, ResultStatus_enum.UNK);
                                    if ((ResClRule_Obj.ResultStatus == ResultStatus_enum.ERR) | (ResClRule_Obj.ResultStatus == ResultStatus_enum.WRN)) { tmp_str = ResClRule_Obj.ResultMsg; tmp_LineCur = ResClRule_Obj.ResultCode; tmp_strerr = ResClRule_Obj.ResultMsgExtData; }
                                    if (ResClRule_Obj.ResultStatus != ResultStatus_enum.UNK)
                                    {
                                        foreach (JobControlActivStatus_cls TmpObj in ResClRule_Obj.JobControlActivStatusRules) { ControlActivStatus_cls.ControlActivStatusSet(TmpObj); }
                                    }
                                }
                            }
                            else
                            {
                                //check for warnings and errors inline for some warnings and error
                                ResClRule_Obj = ResultClassificationEngine_cls.StringMatch(ResCl_ApplDefault_Obj.ResultClassi_Obj, LineCur, ResultStatus_enum.UNK);   // catch /rat warnings amd errors in special lines i.e. :   ..[902] failed during save: some solid bodies missing locked parents
                                // Other lines are reported only when a default rule gives ERR or
                                // WRN, e.g. a line containing "failed during save" yields code
                                // 100; rules with another non-UNK status still set job control
                                // status but leave Chk alone.
                                if ((ResClRule_Obj.ResultStatus == ResultStatus_enum.ERR) | (ResClRule_Obj.ResultStatus == ResultStatus_enum.WRN)) { tmp_str = ResClRule_Obj.ResultMsg; tmp_LineCur = ResClRule_Obj.ResultCode; tmp_strerr = ResClRule_Obj.ResultMsgExtData; }
                                if (ResClRule_Obj.ResultStatus != ResultStatus_enum.UNK)  // catch some warnings and errors in special lines
                                {
                                    foreach (JobControlActivStatus_cls TmpObj in ResClRule_Obj.JobControlActivStatusRules)
                                    {  JobManager.CmdTools.JobControl_2018_10.ControlActivStatus_cls.ControlActivStatusSet(TmpObj); }
                                };
                            }




                            // A non-empty message fills Chk once; ResMsgExtendet gets the raw line
                            // or the rule's extended text.
                            if (tmp_str != "")
                            {
                                ResultSec_cls ResultSecTmp_Obj = ObjectData_p.ProcessData_Obj.ResGroups.ResultSecGet(ResGroupSyslog, ResSysLogSecCHK);
                                ResultSecTmp_Obj.ResMsg = tmp_str;
                                ResultSecTmp_Obj.ResCode = tmp_LineCur;
                                ResultSecTmp_Obj.ResMsgExtendet.AppendLine(tmp_strerr);
                                PartEvaluated = true;
                            }
                        }
                    }

                    // A section with no problem line reports Chk as OK, and so does an empty
                    // section list.
                    if (PartEvaluated == false) { ObjectData_p.ProcessData_Obj.ResGroups.ResultSecGet(ResGroupSyslog, ResSysLogSecCHK).ResMsg = "OK"; }
                }
                else
                {
                    // Code 010: the syslog has lines but none opens a section for this object.
                    ResultSec_cls ResultSecTmp_Obj = ObjectData_p.ProcessData_Obj.ResGroups.ResultSecGet(ResGroupSyslog, ResSysLogSecCHK);
                    ResultSecTmp_Obj.ResMsg = "No section found for object in Nx.syslog";
                    ResultSecTmp_Obj.ResCode = "010";
                }

            }
            else
            {
                // Code 020: the syslog line list is null.
                ResultSec_cls ResultSecTmp_Obj = ObjectData_p.ProcessData_Obj.ResGroups.ResultSecGet(ResGroupSyslog, ResSysLogSecCHK);
                ResultSecTmp_Obj.ResMsg = "Nx.syslog not exist or is empty";
                ResultSecTmp_Obj.ResCode = "020";
            }

            // The custom callout-repair parse gets the extracted section, which is empty when no
            // section was closed in the scan.
            if (CLAs_obj_p.calloutrepair_custom & ObjectData_p.ObjectType.Equals("UGPART"))
            {
                PUEvaluateParse_NxSyslog_Custom01.CallOutRepairParse(ref ObjectData_p, NxSyslogSection_Arr);
            }

            // The group's combined messages, and its extended messages when there are any, are
            // appended only after all four sections are set.
            ResultSecs_cls ResultSec_Dat_Obj_tmp = ObjectData_p.ProcessData_Obj.ResGroups.ResultGroupGet(ResGroupSyslog);
            ObjectData_p.ProcessData_Obj.ProcessResultMsg += ResultSec_Dat_Obj_tmp.EntireResMsg(true);
            if (!string.IsNullOrEmpty(ResultSec_Dat_Obj_tmp.EntireResMsgExt(true)))
            {
                ObjectData_p.ProcessData_Obj.ProcessResultExtendedData += ResultSec_Dat_Obj_tmp.EntireResMsgExt(true);
            }
            ResultSec_Dat_Obj_tmp = null;



            // With custom rules loaded, each active applied rule appends [Key:Msg]; the warning
            // flag stays true once set, and the last non-blank rule code wins. When no custom rule
            // matched, each active custom rule appends [Key:UNK] instead.
            if (ResCl_Custom_Obj != null)
            {
                if (ResClRuleApplied_Arr.Count > 0)
                {
                    foreach (ResultClassiRule_cls TmpRule_Obj in ResClRuleApplied_Arr)
                    {
                        if (TmpRule_Obj.Activ == true)
                        {
                            ObjectData_p.ProcessData_Obj.ProcessResultMsg += string.Format("[{0}:{1}]", TmpRule_Obj.Key, TmpRule_Obj.ResultMsg);
                            if (ObjectData_p.ProcessData_Obj.ProcessResultHasWarning == false) { ObjectData_p.ProcessData_Obj.ProcessResultHasWarning = TmpRule_Obj.ResultHasWaring; }
                            if (TmpRule_Obj.ResultCode.Trim() != "") { ObjectData_p.ProcessData_Obj.ProcessResultCode = TmpRule_Obj.ResultCode; }
                            if (!string.IsNullOrEmpty(TmpRule_Obj.ResultMsgExtData)) { ObjectData_p.ProcessData_Obj.ProcessResultExtendedData += string.Format("[{0}:{1}]", TmpRule_Obj.Key, TmpRule_Obj.ResultMsgExtData); }
                        }
                    }
                }
                else
                {
                    foreach (ResultClassiRule_cls TmpRule_Obj in ResCl_Custom_Obj.ResultClassi_Obj.ResultClassiRules_Obj)
                    {
                        if (TmpRule_Obj.Activ == true)
                        {
                            {
                                ObjectData_p.ProcessData_Obj.ProcessResultMsg += string.Format("[{0}:{1}]", TmpRule_Obj.Key, ResultStatus_enum.UNK.ToString());
                            }
                        }
                    }
                }

            }


            Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "P.RMsg (after NXSyslogParse)", ObjectData_p.ProcessData_Obj.ProcessResultMsg, true, "");
            Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "P.RMsg.EX (after NXSyslogParse)", ObjectData_p.ProcessData_Obj.ProcessResultExtendedData, true, "");

        }


        /// <summary>
        /// write information for the object
        /// </summary>
        /// <param name="SyslogSection_Obj"></param>
        /// <param name="ObjectData_p"></param>
        void SyslogWriteForObject(List<string> SyslogSection_Obj, ObjectData_cls ObjectData_p)
        {
            {
                // The "00-" prefix decides both whether a "Syslog" subfolder is added and whether
                // the full syslog is copied and removed below.
                string PrefixForSysLogWrite="00-";
                string lsFn = "";
                string tsDir = "";
                string tsFPN = "";
                string tsFPN_SS = "";
                // write file with header and content part of nx.syslog
                if (SyslogSection_Obj.Count > 0)
                {

                    // Paths are computed only for a non-empty section and a set syslog path;
                    // otherwise tsDir, tsFPN and tsFPN_SS stay empty strings.
                    if (!string.IsNullOrEmpty(PUNxSyslog_Obj.NxSyslog_DPNE))
                    {
                        // Example: syslog <dir>/nx1.syslog and object name P1 give
                        // <dir>/Syslog/P1.syslog and <dir>/Syslog/00-nx1.syslog; if the syslog is
                        // already named 00-nx1.syslog, both files go to its own folder.
                        lsFn = ObjectData_p.ObjectCliNameParse_Obj.ObjectCliName_FileSys + ".syslog";
                        tsDir = JF_ToolsFile.ParsePath_DP(PUNxSyslog_Obj.NxSyslog_DPNE);
                        if (JF_ToolsFile.ParsePath_NE(PUNxSyslog_Obj.NxSyslog_DPNE).StartsWith(PrefixForSysLogWrite) == false) { tsDir = Path.Combine(tsDir, "Syslog"); }
                        tsFPN = Path.Combine(tsDir, lsFn);
                        tsFPN_SS = Path.Combine(tsDir, PrefixForSysLogWrite + JF_ToolsFile.ParsePath_NE(PUNxSyslog_Obj.NxSyslog_DPNE));
                    }


                    // The per-object file is the HeaderDataGet header followed by the section
                    // lines.
                    List<string> PartSyslogSection_Arr = HeaderDataGet(ref ObjectData_p);
                    PartSyslogSection_Arr.AddRange(SyslogSection_Obj);

                    if (System.IO.Directory.Exists(tsDir) == false)
                    { try { System.IO.Directory.CreateDirectory(tsDir); } catch (Exception lberr) { Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("ERR creating dir: {0}", tsDir), true, ""); Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, lberr.Message, true, ""); } }
                    // An existing per-object file is deleted first; a failed delete is ignored,
                    // and WriteAllLines creates or overwrites the file anyway.
                    if (System.IO.File.Exists(tsFPN))
                    { try { System.IO.File.Delete(tsFPN); } catch (Exception lberr) { } }
                    try
                    { System.IO.File.WriteAllLines(tsFPN, PartSyslogSection_Arr.ToArray()); }
                    catch (Exception lberr) { Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("ERR writing file: {0}", tsFPN), true, ""); Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, lberr.Message, true, ""); }

                    // The link is set to the per-object path even when writing failed.
                    ObjectData_p.ProcessData_Obj.ProcessResultLink = Tools.JobLog_lnkGen(tsFPN);
                }


                // Runs for every call regardless of section size: the full syslog is copied under
                // the 00- name and the original deleted, only while no copy exists yet; failures
                // here are silent.
                if (JF_ToolsFile.ParsePath_NE(PUNxSyslog_Obj.NxSyslog_DPNE).StartsWith(PrefixForSysLogWrite) == false)
                    if (System.IO.File.Exists(tsFPN_SS) == false)
                    {
                        try { System.IO.File.Copy(PUNxSyslog_Obj.NxSyslog_DPNE, tsFPN_SS, true); try { System.IO.File.Delete(PUNxSyslog_Obj.NxSyslog_DPNE); } catch (Exception lberr) { } } catch (Exception lberr)
                        {
                        }
                    }

                // Without a per-object file, the link falls back to the 00- copy, then to the
                // original syslog if it still exists.
                if (string.IsNullOrEmpty(ObjectData_p.ProcessData_Obj.ProcessResultLink))
                {
                    if (System.IO.File.Exists(tsFPN_SS) == true) { ObjectData_p.ProcessData_Obj.ProcessResultLink = Tools.JobLog_lnkGen(tsFPN_SS); }
                    else
                    {
                        if (System.IO.File.Exists(PUNxSyslog_Obj.NxSyslog_DPNE) == true)
                        { ObjectData_p.ProcessData_Obj.ProcessResultLink = Tools.JobLog_lnkGen(PUNxSyslog_Obj.NxSyslog_DPNE); }
                    }
                }
            }
        } // SyslogWriteForObject


        /// <summary>
        /// header information for each nx.syslog part  -jobmanagerintern
        /// </summary>
        public static List<string> HeaderDataGet(ref ObjectData_cls ObjectData_Obj_p)
        {
            // Builds nine lines: seven labelled values, an 80-dash rule and a blank line.
            List<string> tmp_Arr = new List<string>();
            string MasterDetails = "";
            // For type AP (compared in upper case), the Type line adds ObjectUgMaster_APLevels,
            // ObjectUgMaster_Lev1CompN and ObjectUgMaster_Lev1CompUniqueN joined by slashes.
            if (ObjectData_Obj_p.ObjectUgMaster_Type.ToUpper().Equals("AP")) { MasterDetails = string.Format("{0}/{1}/{2}", ObjectData_Obj_p.ObjectUgMaster_APLevels, ObjectData_Obj_p.ObjectUgMaster_Lev1CompN, ObjectData_Obj_p.ObjectUgMaster_Lev1CompUniqueN); }
            tmp_Arr.Add(StringFormatForOutput.ObjectText("Content", "NxSyslog Section"));
            tmp_Arr.Add(StringFormatForOutput.ObjectText("from TcSite", string.Format("{0}", ObjectData_Obj_p.ObjectFromSiteID)));
            tmp_Arr.Add(StringFormatForOutput.ObjectText("Object", string.Format("{0}", ObjectData_Obj_p.ObjectCliName)));
            tmp_Arr.Add(StringFormatForOutput.ObjectText("Type", string.Format("{0} {1}", ObjectData_Obj_p.ObjectUgMaster_Type, MasterDetails)));
            // The date is the time the header is built, formatted as DDMMYYHMS.
            tmp_Arr.Add(StringFormatForOutput.ObjectText("Date", string.Format("{0}", JF_ToolsFile.DateTimeFormat(DateAndTime.Now, JF_ToolsFile.DateTimeFormat2_enum.DDMMYYHMS))));
            tmp_Arr.Add(StringFormatForOutput.ObjectText("Action.Subaction", string.Format("{0}.{1}", JobManager.CmdTools.CLAGlobal.Instance.Action, JobManager.CmdTools.CLAGlobal.Instance.SubAction)));
            // Surrounding parentheses are trimmed from the version stamp.
            tmp_Arr.Add(StringFormatForOutput.ObjectText("Version", string.Format("{0}", PartUtility_2018_04_Main_VersionStamp.VersionStampStatic.Trim('(').Trim(')'))));

            tmp_Arr.Add(Strings.StrDup(80, "-")); tmp_Arr.Add("");

            return tmp_Arr;

        }  //end head for nx.syslog write




    }  // :::::::   End of Class Definition PUEvaluateParse_NxSyslog_cls    ::::::::::::::::::::
}
