/*
 * Classifies the NX syslog of a refile job for one object at a time and writes the verdict into
 * that object's ProcessData_Obj. The constructor picks the syslog source and calls Initial.
 * Initial builds the main classification engine from the configured rule file, adds three built-in
 * rules, writes that file when it is missing, loads an optional custom engine, and records an
 * error in Result_r when the syslog has no lines. forObjectData checks Result_r first and then
 * locates the object's load section through its load-options, 'Loading' and 'Closing/deleting'
 * lines. It writes that section with a header from HeaderDataGet to a per-object log file, moves
 * the original syslog beside it, and classifies each section line into a bracketed result message,
 * a result code, temp entries and a log link.
 */
using System;
using System.Collections.Generic;

using System.IO;

using JobManager.CmdTools.Controller;
using VALSALOR.Tools;
using JobManagerResultClassification;

namespace JobManager.CmdTools.RefileTc_2012_01 {

    /// <summary>
    /// CL reads the *.syslog file from the NX-Session and set the process-statuscode.
    /// </summary>
    public class RfEvaluateParse_NxSyslog_cls {
        /// <summary>
        /// Main rule engine. It is created from the configured rule file path and extended in
        /// Initial with the three built-in syslog rules. It classifies exception follow-up lines
        /// and every other line of the found section.
        /// </summary>
        private ResultClassificationEngine_cls Refile_ResCl_Obj = null;
        /// <summary>
        /// Optional engine, built only when a custom rule file path is configured and the file
        /// exists. It stays null otherwise, and then each custom step in forObjectData is skipped.
        /// </summary>
        private ResultClassificationEngine_cls ResCl_Custom_Obj = null;
        /// <summary>
        /// Outcome of Initial. forObjectData prints its message and returns without touching the
        /// object when it does not report everything OK.
        /// </summary>
        private VALSALOR.Tools.JF_Return_cls _Result_r = new VALSALOR.Tools.JF_Return_cls();

        public VALSALOR.Tools.JF_Return_cls Result_r {
            get { return _Result_r; }
            set { _Result_r = value; }
        }

        /// <summary>
        /// Tag for everything this parser writes. It opens the section in ProcessResultMsg as
        /// '[Rf.NX.Syslog:', prefixes result codes such as 'Rf.NX.Syslog-100' and ProcessResultTemp
        /// entries, and is the Key of each built-in rule.
        /// </summary>
        public const string RfNXSyslogKey = "Rf.NX.Syslog";
        /// <summary>
        /// Start text of the line that opens a load-options block. The backward walk in
        /// SyslogParseLoadOptionAre stops at it, and the forward scan in forObjectData takes its
        /// line number as the start of a new load.
        /// </summary>
        public const string TcInterLoadOptionsKeyTxt = "Teamcenter Integration Load Options Are";
        /// <summary>
        /// A line starting with this text sets a flag, so the next load-options line is not taken
        /// as the start of a new load.
        /// </summary>
        public const string TcDemandLoadingObjKeyTxt = "Demand loading objects from part";
        /// <summary>
        /// Evaluates to '[Rf.NX.Syslog:INFO Sec:Not found]'. forObjectData appends it when no load
        /// section is found for the object.
        /// </summary>
        private static string RfNXSyslogNoSectionMsg_lp = string.Format("[{0}:INFO Sec:Not found]", RfNXSyslogKey);

        /// <summary>
        /// Syslog source. NxSyslogData_Obj.NxSyslog_fp.ListOfString holds the lines that are
        /// scanned, and NxSyslog_DPNE is the path from which the section log and moved-copy
        /// locations are derived.
        /// </summary>
        private NxSyslogAnalyse_cls RfNxSyslog_Obj = null;

        public static string RfNXSyslogNoSectionMsg {
            get { return RfNXSyslogNoSectionMsg_lp; }
        }


        #region "Constructors"


        /// <summary>
        /// A null argument is accepted. It makes the parser fall back to a new NxSyslogAnalyse_cls
        /// and leaves the directory in Initial's error message empty.
        /// </summary>
        public RfEvaluateParse_NxSyslog_cls(RfJobLogs_cls RfJobLogs_Obj_p) {
            RfNxSyslog_Obj = null;

            // The syslog already read for the job is reused when the job logs carry one, so the
            // same lines are parsed for every object of the job.
            if (RfJobLogs_Obj_p != null && RfJobLogs_Obj_p.NxSyslogFile_Obj != null) {
                RfNxSyslog_Obj = RfJobLogs_Obj_p.NxSyslogFile_Obj;
            } else
                RfNxSyslog_Obj = new NxSyslogAnalyse_cls();

            // Initial must run here, because forObjectData depends on the rule engine it builds
            // and on the status it leaves in Result_r.
            Initial(RfJobLogs_Obj_p);
        }

        /// <summary>
        /// The order matters: the built-in rules are added before the rule file is read or written,
        /// so a rule file that is still missing is created with them included. The returned object
        /// is the same instance the Result_r property exposes.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls Initial(RfJobLogs_cls RfJobLogs_Obj_p) {

            // Created from the configured path before anything checks whether that file exists;
            // the decision to read or write it is made further down.
            Refile_ResCl_Obj = new ResultClassificationEngine_cls(Main_cls.CLAGlobal_Obj.ResultClassification_DPNE);

            #region "Custom Ressource Classification"
            // The custom engine is considered only when a custom path is configured. A path to a
            // missing file leaves ResCl_Custom_Obj null, and the error line below is printed.
            if (!string.IsNullOrEmpty(Main_cls.CLAGlobal_Obj.ResultClassificationCustom_DPNE)) {
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Rf.NX.Syslog:ResCLR.Custom", string.Format("{0}", Main_cls.CLAGlobal_Obj.ResultClassificationCustom_DPNE), true, "");

                if (System.IO.File.Exists(Main_cls.CLAGlobal_Obj.ResultClassificationCustom_DPNE)) {
                    ResCl_Custom_Obj = new ResultClassificationEngine_cls(Main_cls.CLAGlobal_Obj.ResultClassificationCustom_DPNE);
                }

                // On success the printout gives the number of rules the custom engine holds. The
                // else case covers both a missing file and an engine that was never created.
                if (ResCl_Custom_Obj != null) {
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Rf.NX.Syslog:ResCLR.Custom", string.Format("OK {0} n Rules read OK", ResCl_Custom_Obj.ResultClassi_Obj.ResultClassiRules_Obj.Count), true, "");
                } else {
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Rf.NX.Syslog:ResCLR.Custom", "ERR ff.nf -or- no rules read -or- ERR in ResultClassification file.", true, "");
                }
            }
            #endregion

            #region "Toolspecific Ressource Classification"

            // AddRules refers to the engine's own rule list, so each Add changes Refile_ResCl_Obj
            // directly. The later reassignments fetch that same list again.
            List<ResultClassiRule_cls> AddRules = Refile_ResCl_Obj.ResultClassi_Obj.ResultClassiRules_Obj;
            ResultClassiRule_cls ResClRule_Obj = new ResultClassiRule_cls();

            #region "Save of part"
            // The only built-in rule with status ERR. It matches lines containing 'failed during
            // save' and reports code Rf.NX.Syslog-100 with the message 'Save:ERR #Value#'. In
            // forObjectData an ERR match puts that message into ProcessResultMsg, which also keeps
            // 'Save:NO,' from being added.
            ResClRule_Obj = new ResultClassiRule_cls();
            ResClRule_Obj.Name = "Save ERR";
            ResClRule_Obj.Key = RfNXSyslogKey;
            ResClRule_Obj.ResultStatus = JobManagerResultClassification.ResultStatus_enum.ERR;
            ResClRule_Obj.ConditionTextContainsKey = "failed during save";
            ResClRule_Obj.ConditionTextMatchesKey = "";
            ResClRule_Obj.ResultCode = "Rf.NX.Syslog-100";
            ResClRule_Obj.ResultMsg = "Save:ERR #Value#";

            AddRules.Add(ResClRule_Obj);

            // Classified with status OK rather than ERR or WRN. A matching line therefore does not
            // add this rule's ResultMsg to ProcessResultMsg, but because its status is not UNK,
            // the rule's job control entries still run.
            ResClRule_Obj = new ResultClassiRule_cls();
            ResClRule_Obj.Name = "Load Part ERR";
            ResClRule_Obj.Key = RfNXSyslogKey;
            ResClRule_Obj.ResultStatus = JobManagerResultClassification.ResultStatus_enum.OK;
            ResClRule_Obj.ConditionTextContainsKey = "+++ Failed to load part";
            ResClRule_Obj.ConditionTextMatchesKey = "";
            ResClRule_Obj.ResultCode = "Rf.NX.Syslog-101";
            ResClRule_Obj.ResultMsg = "Failed to load part";

            AddRules = Refile_ResCl_Obj.ResultClassi_Obj.ResultClassiRules_Obj;
            AddRules.Add(ResClRule_Obj);

            // Same pattern as the part rule: status OK, code Rf.NX.Syslog-102, matched on the text
            // 'Property not loaded in object'.
            ResClRule_Obj = new ResultClassiRule_cls();
            ResClRule_Obj.Name = "Load Property ERR";
            ResClRule_Obj.Key = RfNXSyslogKey;
            ResClRule_Obj.ResultStatus = JobManagerResultClassification.ResultStatus_enum.OK;
            ResClRule_Obj.ConditionTextContainsKey = "+++ Property not loaded in object";
            ResClRule_Obj.ConditionTextMatchesKey = "";
            ResClRule_Obj.ResultCode = "Rf.NX.Syslog-102";
            ResClRule_Obj.ResultMsg = "Property not loaded in object";

            AddRules = Refile_ResCl_Obj.ResultClassi_Obj.ResultClassiRules_Obj;
            AddRules.Add(ResClRule_Obj);

            #endregion

            #endregion

            #region "Default file or custom file if exist"

            // With a configured path, a missing file is created from the engine as built above, so
            // the built-in rules are saved into it, and an existing file is read back into the
            // engine instead. Without a path, nothing is read or written and only a note is
            // printed.
            if (!string.IsNullOrEmpty(Main_cls.CLAGlobal_Obj.ResultClassification_DPNE)) {
                if (!System.IO.File.Exists(Main_cls.CLAGlobal_Obj.ResultClassification_DPNE)) {
                    // Write this ResCl_Obj 2 file!
                    Refile_ResCl_Obj.WriteXml(Main_cls.CLAGlobal_Obj.ResultClassification_DPNE);
                    Controller.Tools.PrintLine(Controller.Tools.PrintType_enum.DoPrint, '-', "");
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("Rf.NX.Syslog:Uses default ResCLR. ResCLR written to:[{0}]", Main_cls.CLAGlobal_Obj.ResultClassification_DPNE), true, "");
                } else {
                    // Read this ResCL from file
                    Refile_ResCl_Obj.ReadXml(Main_cls.CLAGlobal_Obj.ResultClassification_DPNE);
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("Rf.NX.Syslog:ResCLR read from:[{0}]", Main_cls.CLAGlobal_Obj.ResultClassification_DPNE), true, "");

                }
            } else {
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, RfNXSyslogKey, "Uses default Result Classifications Rules (ResCLR)", true, "");

            }
            #endregion

            // An empty syslog is recorded as a file-not-found error naming the job temp directory,
            // which is empty text when no job logs were given. forObjectData later prints this
            // message and leaves the object unchanged.
            if (RfNxSyslog_Obj.NxSyslogData_Obj.NxSyslog_fp.ListOfString.Count == 0) {
                Result_r.ErrMsg = string.Format("nff NX*.syslog below dir:[{0}]", RfJobLogs_Obj_p != null ? RfJobLogs_Obj_p.JobTemp_DP : "");
                Result_r.ErrMsg_enum = JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0101_FileNotFound;
            }

            // Returns the shared Result_r, so callers can read the outcome either from this return
            // value or from the property.
            return Result_r;
        }


        #endregion

        #region "NX Log File Parsing"

        /// <summary>
        /// Reads back from the respected Data type in search of keywords.
        /// They define where in the syslog file go back to parse out the load otions are.
        /// </summary>
        /// <param name="LineN">Line number of the loading line</param>
        /// <returns>Lines from the load options line up to the line before the loading line</returns>
        /// <remarks></remarks>
        private List<string> SyslogParseLoadOptionAre(int LineN) {

            // LineN is the 1-based number of the loading line, so that line sits at index LineN -
            // 1 and the walk starts at index LineN - 2, the line just before it. Example: LineN 10
            // reads index 8, then 7, 6 and so on, and stops after including a line that starts
            // with the load-options text.
            List<string> ListOfLines_lv = new List<string>();
            string LineText_lv = "";

            // A LineN of 2 or less returns an empty list. When no load-options line lies above,
            // every line back to index 0 is returned.
            if ((RfNxSyslog_Obj.NxSyslogData_Obj.NxSyslog_fp.ListOfString != null) && LineN > 2) {
                for (int n = LineN - 2; n >= 0; n--) {

                    LineText_lv = RfNxSyslog_Obj.NxSyslogData_Obj.NxSyslog_fp.ListOfString[n];
                    // Inserting at the front keeps the collected lines in file order, although
                    // they are read backwards.
                    ListOfLines_lv.Insert(0, LineText_lv);

                    if (LineText_lv.StartsWith(TcInterLoadOptionsKeyTxt)) {
                        break;
                    }

                }
            }
            return ListOfLines_lv;
        }


        /// <summary>
        /// Parses the load section of one object and writes the result into
        /// ObjectData_Obj_p.ProcessData_Obj: message, code, temp entries and link, plus the warning
        /// flag and extended data from custom rules. With refilePart_p set, every matching step
        /// skips the 'AT=' part-type test, except the start test for UG master parts. A line is
        /// then accepted on item name or AUID, revision and, if present, 'AN='.
        /// </summary>
        public void forObjectData(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Obj_p, CLAs_cls CLAs_obj_p, bool refilePart_p = false) {

            Controller.Tools.PrintLine(Controller.Tools.PrintType_enum.Verbose, '-', "");
            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.Verbose, "NXSylogParse Object", ObjectData_Obj_p.ObjectCliNameFromSiteIdForOutput, true, "");
            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.Verbose, "P.RMsg (before NXSylogParse)", ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg, true, "");

            #region "Vars"

            ResultClassiRule_cls ResultClassiRule_Obj = null;
            // Custom rule matches gathered during the second pass over the section and written out
            // after the main result.
            List<ResultClassiRule_cls> ResultClassiRuleCustomRes = new List<ResultClassiRule_cls>();
            // Set by the first exception pair whose follow-up message gets classified. After that,
            // later pairs no longer change the message.
            bool ObjLoadMsgFound = false;
            int PartNXLoad_N = 0;
            int PartNXClose_N = 0;
            // Stays '?' unless the object is a UG part file and a matching syslog line carries
            // 'AUID='. Every later name-or-AUID test uses this value.
            string PartUG_AUID = "?";
            // Prefix given to the moved original syslog. A syslog path whose ParsePath_NE part
            // already starts with it is treated as already moved.
            string JobLog_ReMCmErrCPre = "00-";
            string JobLog_LocDP = "";
            string JobLog_LocFP = "";
            string JobLog_LinkLocFP = "";


            // The section file and the moved copy share JobLog_LocDP. A 'Syslog' subfolder is
            // appended unless the syslog's ParsePath_NE part already begins with '00-', so a
            // syslog that already sits there is not nested one level deeper. With an empty
            // NxSyslog_DPNE, all three paths stay empty.
            if (!string.IsNullOrEmpty(RfNxSyslog_Obj.NxSyslog_DPNE)) {
                string JobLog_File_lv = string.Format("{0}.syslog", ObjectData_Obj_p.ObjectCliNameParse_Obj.ObjectCliName_FileSys);
                JobLog_LocDP = VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(RfNxSyslog_Obj.NxSyslog_DPNE);
                if (!VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(RfNxSyslog_Obj.NxSyslog_DPNE).StartsWith(JobLog_ReMCmErrCPre))
                    JobLog_LocDP = System.IO.Path.Combine(JobLog_LocDP, "Syslog");

                JobLog_LocFP = System.IO.Path.Combine(JobLog_LocDP, JobLog_File_lv);
                JobLog_LinkLocFP = System.IO.Path.Combine(JobLog_LocDP, string.Format("{0}{1}", JobLog_ReMCmErrCPre, VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(RfNxSyslog_Obj.NxSyslog_DPNE)));
            }

            #endregion

            // Everything up to the custom rule output depends on the main engine.
            if (Refile_ResCl_Obj != null) {

                // An error from Initial, such as an empty syslog, is printed and ends the call
                // before ProcessData_Obj is changed in any way.
                if (!Result_r.ResultIsEverythingOk) {
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, string.Format("{0}", Result_r.ErrMsg), true, "");
                    return;
                }


                if ((RfNxSyslog_Obj.NxSyslogData_Obj.NxSyslog_fp.ListOfString != null)) {

                    List<string> PartNxLines_lv = new List<string>();
                    List<string> PartNxLinesTemp_lv = new List<string>();
                    bool PartIsUgMaster_lv = false;
                    string PartTypeStr_lv = "";
                    // The quoted type name is matched against the 'AT=' field of syslog lines. An
                    // object type other than the three listed leaves it empty, so 'AT=' then
                    // matches any line that has the field at all. Only UG master parts use the
                    // stricter start test further down.
                    if ((ObjectData_Obj_p.ObjectType == VALSALOR.PlmJobManager.JobServer.NameMapping.UgDataSetTypeNamesTc_Enum.UGMASTER.ToString())) {
                        PartTypeStr_lv = "\"UG master part file\"";
                        PartIsUgMaster_lv = true;

                    } else if ((ObjectData_Obj_p.ObjectType == VALSALOR.PlmJobManager.JobServer.NameMapping.UgDataSetTypeNamesTc_Enum.UGPART.ToString())) {
                        PartTypeStr_lv = "\"UG part file\"";
                    } else if ((ObjectData_Obj_p.ObjectType == VALSALOR.PlmJobManager.JobServer.NameMapping.UgDataSetTypeNamesTc_Enum.UGALTREP.ToString())) {
                        PartTypeStr_lv = "\"UG alternative rep\"";
                    }


                    bool PartNXLoadStart_isFound_lv = false;
                    int PartNXLoadStart_LineN_lv = 0;
                    // This is not a count. Each 'Loading "%' line adds its own line number, so any
                    // non-zero value means another load line came after the last new load-options
                    // block. A matching load line is then refused as the section start.
                    int PartNXLoadingStart_LineN_lv = 0;
                    bool PartNXClosedEnd_isFound_lv = false;
                    // Line number of the latest load-options line that counts as a new load. A
                    // value later than the section start ends the collection.
                    int PartLoadOptions_LineN_lv = 0;
                    bool PartLoadOptions_isInspected_lv = false;
                    bool PartNXLoadFound_lv = false;
                    bool PartNxRowCollect_lv = true;
                    bool PartNxExceptionFound_lv = false;




                    string PartSecResMag_lv = string.Format("{0}-{1}", RfNXSyslogKey, "100");
                    string PartSecResMsg_lv = string.Format("No section in {0}", RfNXSyslogKey);

                    // Item names containing spaces are quoted, so the 'PN=' test looks for the
                    // quoted form, for example PN="Bracket A".
                    string PartIrItemName_lv = ObjectData_Obj_p.ObjectIr.ItemName;
                    if (PartIrItemName_lv.Contains(" "))
                        PartIrItemName_lv = "\"" + PartIrItemName_lv + "\"";

                    string PartIrPuid_lv = ObjectData_Obj_p.ObjectIr.ir_puid;
                    if (string.IsNullOrEmpty(PartIrPuid_lv)) {
                        PartIrPuid_lv = "|||";
                    }


                    PartNxLines_lv.Clear();
                    PartNXLoadStart_isFound_lv = false;
                    PartNXClosedEnd_isFound_lv = false;
                    PartNXLoadFound_lv = false;
                    PartLoadOptions_isInspected_lv = false;
                    PartLoadOptions_LineN_lv = 0;
                    PartNXLoadingStart_LineN_lv = 0;
                    PartNXLoad_N = 0;
                    PartNXClose_N = 0;

                    // Line nunber Scanning
                    foreach (var tLine in RfNxSyslog_Obj.NxSyslogData_Obj.NxSyslog_fp.ListOfString) {
                        // PartNXLoad_N is the 1-based number of tLine. It is passed to
                        // SyslogParseLoadOptionAre and compared with the load-options line number.
                        PartNXLoad_N++;
                        // Only for UG part files, the AUID is taken from a line with matching name
                        // and revision: the text after 'AUID=' up to the next space. For example,
                        // '... AUID=abc PRN=B' gives 'abc'. Each later matching line overwrites
                        // it.
                        if (PartTypeStr_lv.Equals("\"UG part file\"")) {
                            if ((tLine.Contains("PN=" + PartIrItemName_lv)) && (tLine.Contains("PRN=" + ObjectData_Obj_p.ObjectIr.Rev))) {
                                if (!refilePart_p && tLine.Contains("AT=" + PartTypeStr_lv)) {
                                    if (tLine.Contains("AUID=")) {
                                        PartUG_AUID = tLine.Substring(tLine.IndexOf("AUID=") + 5).Split(' ')[0];
                                    }
                                } else if (refilePart_p) {
                                    if (tLine.Contains("AUID=")) {
                                        PartUG_AUID = tLine.Substring(tLine.IndexOf("AUID=") + 5).Split(' ')[0];
                                    }
                                }
                            }
                        }



                        #region "Load structure detacted"

                        // A load-options line seen after a demand-loading line only clears that
                        // flag. Otherwise it marks a new load: its line number is recorded and the
                        // load-line marker is reset, so the next matching load line may start the
                        // section.
                        if (tLine.StartsWith(TcInterLoadOptionsKeyTxt)) {
                            if (PartLoadOptions_isInspected_lv) {
                                PartLoadOptions_isInspected_lv = false;
                            } else {
                                PartLoadOptions_LineN_lv = PartNXLoad_N;
                                PartNXLoadingStart_LineN_lv = 0;
                            }
                        }
                        if (tLine.StartsWith(TcDemandLoadingObjKeyTxt))
                            PartLoadOptions_isInspected_lv = true;

                        // Until the start is found, only 'Loading "%' lines are tested. After
                        // that, only 'Closing/deleting ' lines are tested, and one of them ends
                        // the section.
                        if (!PartNXLoadStart_isFound_lv) {
                            if (tLine.StartsWith("Loading \"%")) {

                                // UG master parts need name, revision and type together. Other
                                // types accept item name or AUID together with the revision,
                                // because '|' binds tighter than '&&'. They then need the type
                                // unless refiling, and an 'AN=' field, if present, must equal
                                // ObjectName.
                                if (PartIsUgMaster_lv && tLine.Contains("PN=" + PartIrItemName_lv) && tLine.Contains("PRN=" + ObjectData_Obj_p.ObjectIr.Rev) && tLine.Contains("AT=" + PartTypeStr_lv)) {
                                    PartNXLoadStart_LineN_lv = PartNXLoad_N;
                                    if (PartNXLoadingStart_LineN_lv == 0) {
                                        PartNXLoadStart_isFound_lv = true;
                                    } else {
                                        PartNXLoadStart_isFound_lv = false;

                                    }

                                } else if (tLine.Contains("PN=" + PartIrItemName_lv) | tLine.Contains("AUID=" + PartUG_AUID) && tLine.Contains("PRN=" + ObjectData_Obj_p.ObjectIr.Rev)) {
                                    if (!refilePart_p && tLine.Contains("AT=" + PartTypeStr_lv)) {
                                        if (!tLine.Contains("AN=") || tLine.Contains("AN=" + ObjectData_Obj_p.ObjectName)) {
                                            PartNXLoadStart_LineN_lv = PartNXLoad_N;
                                            if (PartNXLoadingStart_LineN_lv == 0) {
                                                PartNXLoadStart_isFound_lv = true;
                                            } else {
                                                PartNXLoadStart_isFound_lv = false;

                                            }
                                        }
                                    } else if (refilePart_p) {
                                        if (!tLine.Contains("AN=") || tLine.Contains("AN=" + ObjectData_Obj_p.ObjectName)) {
                                            PartNXLoadStart_LineN_lv = PartNXLoad_N;
                                            if (PartNXLoadingStart_LineN_lv == 0) {
                                                PartNXLoadStart_isFound_lv = true;
                                            } else {
                                                PartNXLoadStart_isFound_lv = false;

                                            }
                                        }
                                    }
                                }

                                // On the start line, the load-options block above it is prepended.
                                // The start line itself is added by the row collector further down
                                // in this same pass.
                                if (PartNXLoadStart_isFound_lv) {
                                    PartNxLines_lv.AddRange(SyslogParseLoadOptionAre(PartNXLoad_N));
                                }
                            }
                        } else if (PartNXLoadStart_isFound_lv) {

                            // The closing line is matched like the start line. Once it is found,
                            // the collector adds it and the loop stops.
                            if ((tLine.StartsWith("Closing/deleting "))) {
                                if ((tLine.Contains("PN=" + PartIrItemName_lv) | tLine.Contains("AUID=" + PartUG_AUID) && tLine.Contains("PRN=" + ObjectData_Obj_p.ObjectIr.Rev))) {
                                    if (!refilePart_p && tLine.Contains("AT=" + PartTypeStr_lv)) {
                                        if (!tLine.Contains("AN=") || tLine.Contains("AN=" + ObjectData_Obj_p.ObjectName)) {
                                            PartNXClosedEnd_isFound_lv = true;
                                        }
                                    } else if (refilePart_p) {
                                        if (!tLine.Contains("AN=") || tLine.Contains("AN=" + ObjectData_Obj_p.ObjectName)) {
                                            PartNXClosedEnd_isFound_lv = true;
                                        }
                                    }
                                }
                            }
                        }
                        #endregion

                        #region "Load RowCollector"

                        #region "Row In/Out"
                        PartNxRowCollect_lv = true;
                        // Rows are collected only once the start has been found. Once set, the
                        // start flag is not cleared again in this loop.
                        if ((!PartNXLoadStart_isFound_lv)) {
                            PartNxRowCollect_lv = false;
                        }

                        #endregion

                        #region "Count whole load-section rows"
                        // Placed after the start test, so a load line does not count against
                        // itself.
                        if (tLine.StartsWith("Loading \"%")) {
                            PartNXLoadingStart_LineN_lv += PartNXLoad_N;
                        }
                        #endregion

                        if (PartNXLoadStart_isFound_lv & (PartNXClosedEnd_isFound_lv)) {
                            PartNXLoadFound_lv = true;
                        }

                        // Prevent that the content of the next Load Options are Not marked As Load-Log
                        if (PartNXLoadStart_isFound_lv & (PartLoadOptions_LineN_lv > PartNXLoadStart_LineN_lv)) {
                            PartNxRowCollect_lv = false;
                            PartNXLoadFound_lv = true;
                        }
                        // Reaching the last syslog line ends the scan even without a closing line.
                        // When a section was started, SecEnd:WRN later reports the open end.
                        if (!(PartNXLoadFound_lv) && (RfNxSyslog_Obj.NxSyslogData_Obj.NxSyslog_fp.ListOfString.Count == PartNXLoad_N)) {
                            PartNXLoadFound_lv = true;
                        }

                        // Rows are added before the break, so the closing line stays in the
                        // section.
                        if (PartNxRowCollect_lv) {
                            PartNxLines_lv.Add(tLine);
                        }

                        if (PartNXLoadFound_lv)
                            break;

                        #endregion
                    }

                    #region "Logline Filtering"

                    // First pass over the collected section. Each '*** EXCEPTION:' line is paired
                    // with the line read at index PartNXLoad_N, which after the increment is the
                    // next index. Math.Min pairs the last line with itself, and an empty section
                    // skips the loop.
                    PartNXLoad_N = 0;
                    string PartMsgText_ne_lv = "";
                    foreach (var PartNxLineToBeChecked_ne_lv in PartNxLines_lv) {
                        PartNXLoad_N++;
                        PartMsgText_ne_lv = PartNxLines_lv[Math.Min(PartNXLoad_N, PartNxLines_lv.Count - 1)];
                        if ((PartNxLineToBeChecked_ne_lv.StartsWith("*** EXCEPTION:") & PartMsgText_ne_lv.StartsWith("+++ "))) {
                            PartNxExceptionFound_lv = true;
                            // Every qualifying exception overwrites the code text, so the last one
                            // wins. The message is taken only from the first pair, because
                            // ObjLoadMsgFound then stays set.
                            if (PartNxLineToBeChecked_ne_lv.Contains("Error code ") && PartNxLineToBeChecked_ne_lv.Contains("in line")) {
                                PartSecResMag_lv = string.Format("{0}-{1}", RfNXSyslogKey, VALSALOR.Tools.JF_ToolsString.StringFindNextWordBetweenWord(PartNxLineToBeChecked_ne_lv, "Error code ", "in line", 1, 0, "").Trim());

                                if (!ObjLoadMsgFound) {
                                    // The '+++ ' prefix is stripped before matching. An ERR or WRN
                                    // rule supplies its ResultMsg followed by a comma; any other
                                    // status keeps the raw line text.
                                    ResultClassiRule_Obj = ResultClassificationEngine_cls.StringMatch(Refile_ResCl_Obj.ResultClassi_Obj, PartMsgText_ne_lv.Substring("+++ ".Length).Trim(), default(JobManagerResultClassification.ResultStatus_enum));

                                    if (ResultClassiRule_Obj.ResultStatus == JobManagerResultClassification.ResultStatus_enum.ERR | ResultClassiRule_Obj.ResultStatus == JobManagerResultClassification.ResultStatus_enum.WRN) {
                                        PartSecResMsg_lv = ResultClassiRule_Obj.ResultMsg + ",";
                                        ObjLoadMsgFound = true;

                                    } else {
                                        PartSecResMsg_lv = PartMsgText_ne_lv.Substring("+++ ".Length).Trim();
                                        ObjLoadMsgFound = true;
                                    }

                                    // Control Jobs depending on result
                                    if ((ResultClassiRule_Obj.ResultStatus != ResultStatus_enum.UNK)) {

                                        foreach (var CAS_Obj in ResultClassiRule_Obj.JobControlActivStatusRules) {
                                            JobManager.CmdTools.JobControl_2018_10.ControlActivStatus_cls.ControlActivStatusSet(CAS_Obj);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion

                    // Section found: the steps below write the section log, move the original
                    // syslog and build the bracketed message.
                    if (PartNXLoadStart_isFound_lv) {

                        string PartSecMsgKey_lv = string.Format("[{0}:", RfNXSyslogKey);
                        // When the section key is already in the message, the method returns here.
                        // This skips the file writing, the custom rule output and the link
                        // fallback at the end.
                        if (ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg.Contains(PartSecMsgKey_lv)) {
                            return;
                        }
                        // Opens the section. Everything up to the ']' added at the end belongs to
                        // this object's syslog result, for example
                        // '[Rf.NX.Syslog:LoadUp:OK,Save:OK,SecEnd:OK,' before the final trimming
                        // and bracket.
                        ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg = ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg + PartSecMsgKey_lv;

                        #region "Section log file is written and the original log file is moved"
                        // The file receives the header lines from HeaderDataGet, followed by the
                        // collected section lines.
                        List<string> PartLogLines_lv = HeaderDataGet(ref ObjectData_Obj_p);
                        PartLogLines_lv.AddRange(PartNxLines_lv);

                        // Directory and write errors are printed, not thrown. A failed delete is
                        // ignored, and WriteAllLines overwrites an existing file anyway.
                        if (!System.IO.Directory.Exists(JobLog_LocDP)) {
                            try {
                                System.IO.Directory.CreateDirectory(JobLog_LocDP);
                            } catch (Exception e_ear) {
                                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, string.Format("Error on creating dir: {0}", JobLog_LocDP), true, "");
                                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, e_ear.Message, true, "");

                            }
                        }
                        if (System.IO.File.Exists(JobLog_LocFP)) {
                            try {
                                System.IO.File.Delete(JobLog_LocFP);
                            } catch (Exception) {
                            }
                        }

                        try {
                            System.IO.File.WriteAllLines(JobLog_LocFP, PartLogLines_lv.ToArray());
                        } catch (Exception e_ear) {
                            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, string.Format("Error on writing file: {0}", JobLog_LocFP), true, "");
                            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, e_ear.Message, true, "");
                        }
                        // The original syslog is moved only once: not when its name already
                        // carries '00-', and not when the target already exists. Copy-then-delete
                        // leaves the original in place if the delete fails, and both failures are
                        // ignored silently.
                        if (!VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(RfNxSyslog_Obj.NxSyslog_DPNE).StartsWith(JobLog_ReMCmErrCPre) && !System.IO.File.Exists(JobLog_LinkLocFP)) {
                            try {
                                System.IO.File.Copy(RfNxSyslog_Obj.NxSyslog_DPNE, JobLog_LinkLocFP, true);
                                try {
                                    System.IO.File.Delete(RfNxSyslog_Obj.NxSyslog_DPNE);
                                } catch (Exception) {
                                }
                            } catch (Exception) {
                            }
                        }


                        // The link points at the per-object section file. The fallback at the end
                        // applies only when this stays empty.
                        ObjectData_Obj_p.ProcessData_Obj.ProcessResultLink = Controller.Tools.JobLog_lnkGen(JobLog_LocFP);
                        #endregion

                        #region "Check some paramters to set Result"

                        List<string> resultList_ne = new List<string>();
                        //' Loop the storred Lines in the Logfile
                        PartNXLoad_N = -1;
                        // Second pass over the section, with each line trimmed. PartNXLoad_N
                        // starts at -1, so it equals the 0-based index of the current line, and
                        // index PartNXLoad_N + 1 is the next one.
                        foreach (var PartNxLineToBeChecked_ne_lv in PartNxLines_lv) {
                            string tstrLineToBeChecked = PartNxLineToBeChecked_ne_lv;
                            tstrLineToBeChecked = tstrLineToBeChecked.Trim();
                            string statMsg = "";
                            PartNXLoad_N++;

                            // Upper-cased copy, used only for the case-insensitive save tests.
                            string tLineTmp_ne = tstrLineToBeChecked.Trim().ToUpper();

                            // This is what goes into ProcessResultTemp: the line itself, or a
                            // rule's ResultMsgExtData when an ERR or WRN rule matched.
                            string ResultClassificationActiveKeyStr = tstrLineToBeChecked;

                            // Each line is also run through the custom rules. Every match other
                            // than UNK is kept for the output after the parse and runs its job
                            // control entries at once.
                            if (ResCl_Custom_Obj != null) {
                                var tLineResCl_ne = JobManagerResultClassification.ResultClassificationEngine_cls.StringMatch(ResCl_Custom_Obj.ResultClassi_Obj, tstrLineToBeChecked, default(JobManagerResultClassification.ResultStatus_enum));

                                if ((tLineResCl_ne.ResultStatus != ResultStatus_enum.UNK)) {
                                    ResultClassiRuleCustomRes.Add(tLineResCl_ne);

                                    // Control Jobs depending on result
                                    foreach (var CAS_Obj in tLineResCl_ne.JobControlActivStatusRules) {
                                        JobManager.CmdTools.JobControl_2018_10.ControlActivStatus_cls.ControlActivStatusSet(CAS_Obj);
                                    }
                                }
                            }

                            #region "Obj load part"
                            // Load and display confirmations are appended once per matching line,
                            // with no duplicate check.
                            if ((tstrLineToBeChecked.StartsWith("Loaded and updated part"))) {
                                if ((tstrLineToBeChecked.Contains("PN=" + PartIrItemName_lv) | tstrLineToBeChecked.Contains("AUID=" + PartUG_AUID) && tstrLineToBeChecked.Contains("PRN=" + ObjectData_Obj_p.ObjectIr.Rev))) {
                                    if (!tstrLineToBeChecked.Contains("AN=") || tstrLineToBeChecked.Contains("AN=" + ObjectData_Obj_p.ObjectName)) {
                                        if (!refilePart_p && tstrLineToBeChecked.Contains("AT=" + PartTypeStr_lv)) {
                                            ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg = ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg + "LoadUp:OK,";
                                        } else if (refilePart_p) {
                                            ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg = ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg + "LoadUp:OK,";
                                        }
                                    }
                                }
                            }
                            if ((tstrLineToBeChecked.StartsWith("Loaded and displayed"))) {
                                if ((tstrLineToBeChecked.Contains("PN=" + PartIrItemName_lv) | tstrLineToBeChecked.Contains("AUID=" + PartUG_AUID) && tstrLineToBeChecked.Contains("PRN=" + ObjectData_Obj_p.ObjectIr.Rev))) {
                                    if (!tstrLineToBeChecked.Contains("AN=") || tstrLineToBeChecked.Contains("AN=" + ObjectData_Obj_p.ObjectName)) {
                                        if (!refilePart_p && tstrLineToBeChecked.Contains("AT=" + PartTypeStr_lv)) {
                                            ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg = ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg + "LoadDisp:OK,";
                                        } else if (refilePart_p) {
                                            ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg = ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg + "LoadDisp:OK,";
                                        }
                                    }
                                }
                            }
                            // Save confirmations are matched case-insensitively and appended at
                            // most once, because the 'Save:OK' check blocks repeats.
                            if ((tLineTmp_ne.StartsWith("COMPLETED SAVE OF") | tLineTmp_ne.StartsWith("SAVED BASIC "))) {
                                if ((tstrLineToBeChecked.Contains("PN=" + PartIrItemName_lv) | tstrLineToBeChecked.Contains("AUID=" + PartUG_AUID) && tstrLineToBeChecked.Contains("PRN=" + ObjectData_Obj_p.ObjectIr.Rev))) {
                                    if (!tstrLineToBeChecked.Contains("AN=") || tstrLineToBeChecked.Contains("AN=" + ObjectData_Obj_p.ObjectName)) {
                                        if (!refilePart_p && tstrLineToBeChecked.Contains("AT=" + PartTypeStr_lv) && !ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg.Contains("Save:OK")) {
                                            ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg = ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg + "Save:OK,";
                                        } else if (refilePart_p && !ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg.Contains("Save:OK")) {
                                            ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg = ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg + "Save:OK,";
                                        }
                                    }
                                }
                            }

                            #endregion
                            #region "Row Resultclass and Exception-Handling"
                            // Exception and '+++ ' lines bypass the main rules. The exception is
                            // an 'Error code ... in line' exception whose next line starts with
                            // '+++ ' while no load message has been found yet; then that next line
                            // is classified instead.
                            if (tstrLineToBeChecked.StartsWith("*** EXCEPTION:") | tstrLineToBeChecked.StartsWith("+++ ")) {
                                PartNxExceptionFound_lv = true;
                                // For an original Error Message 
                                ResultClassificationActiveKeyStr = tstrLineToBeChecked;
                                if (tstrLineToBeChecked.Contains("Error code ") && tstrLineToBeChecked.Contains("in line")) {
                                    // The first error code wins: it is set only while
                                    // ProcessResultCode is still '0'.
                                    if (ObjectData_Obj_p.ProcessData_Obj.ProcessResultCode.Equals("0"))
                                        ObjectData_Obj_p.ProcessData_Obj.ProcessResultCode = RfNXSyslogKey + "-" + VALSALOR.Tools.JF_ToolsString.StringFindNextWordBetweenWord(tstrLineToBeChecked, "Error code ", " ", 1, 0, "");
                                    string tNextMsgTextLine = PartNxLines_lv[Math.Min(PartNxLines_lv.Count - 1, PartNXLoad_N + 1)];
                                    // When ObjLoadMsgFound is already set, for instance by the
                                    // first pass, the else branch runs and only records the
                                    // exception line in ProcessResultTemp.
                                    if (tNextMsgTextLine.StartsWith("+++ ") & !ObjLoadMsgFound) {
                                        //' Scip this subordinated row 
                                        ResultClassificationActiveKeyStr = tNextMsgTextLine;
                                        statMsg = tNextMsgTextLine.Substring("+++ ".Length).Trim() + ",";
                                        ObjLoadMsgFound = true;
                                        ResultClassiRule_Obj = JobManagerResultClassification.ResultClassificationEngine_cls.StringMatch(Refile_ResCl_Obj.ResultClassi_Obj, tNextMsgTextLine, default(JobManagerResultClassification.ResultStatus_enum));
                                        if (ResultClassiRule_Obj.ResultStatus == ResultStatus_enum.ERR | ResultClassiRule_Obj.ResultStatus == ResultStatus_enum.WRN) {
                                            statMsg = ResultClassiRule_Obj.ResultMsg + ",";
                                            ResultClassificationActiveKeyStr = ResultClassiRule_Obj.ResultMsgExtData;

                                        }

                                        if ((ResultClassiRule_Obj.ResultStatus != ResultStatus_enum.UNK)) {

                                            foreach (var CAS_Obj in ResultClassiRule_Obj.JobControlActivStatusRules) {
                                                JobManager.CmdTools.JobControl_2018_10.ControlActivStatus_cls.ControlActivStatusSet(CAS_Obj);
                                            }
                                        }

                                    } else {
                                        if (!ObjectData_Obj_p.ProcessData_Obj.ProcessResultTemp.Contains(RfNXSyslogKey))
                                            ObjectData_Obj_p.ProcessData_Obj.ProcessResultTemp.Add(string.Format("{0}:{1}", RfNXSyslogKey, ResultClassificationActiveKeyStr));
                                    }
                                }
                            } else {
                                // All other lines are matched against the main rules, including
                                // the built-in ones added in Initial. An ERR or WRN match supplies
                                // the rule's ResultMsg and, as temp key, its ResultMsgExtData.
                                ResultClassiRule_Obj = JobManagerResultClassification.ResultClassificationEngine_cls.StringMatch(Refile_ResCl_Obj.ResultClassi_Obj, tstrLineToBeChecked, default(JobManagerResultClassification.ResultStatus_enum));

                                if (ResultClassiRule_Obj.ResultStatus == JobManagerResultClassification.ResultStatus_enum.ERR | ResultClassiRule_Obj.ResultStatus == JobManagerResultClassification.ResultStatus_enum.WRN) {
                                    statMsg = ResultClassiRule_Obj.ResultMsg + ",";
                                    ResultClassificationActiveKeyStr = ResultClassiRule_Obj.ResultMsgExtData;
                                }

                                if ((ResultClassiRule_Obj.ResultStatus != ResultStatus_enum.UNK)) {

                                    foreach (var CAS_Obj in ResultClassiRule_Obj.JobControlActivStatusRules) {
                                        JobManager.CmdTools.JobControl_2018_10.ControlActivStatus_cls.ControlActivStatusSet(CAS_Obj);
                                    }
                                }
                            }
                            #endregion

                            #region "Add RowMsg to ProcessResultMsg"
                            // An empty statMsg is always contained in the message, so only lines
                            // with a new message text add to ProcessResultMsg and
                            // ProcessResultTemp. A repeated message is written once.
                            if (!ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg.Contains(statMsg)) {
                                ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg = ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg + statMsg;
                                ObjectData_Obj_p.ProcessData_Obj.ProcessResultTemp.Add(string.Format("{0}:{1}", RfNXSyslogKey, ResultClassificationActiveKeyStr));
                            }

                            #endregion

                        }

                        // 'Save:NO,' marks a section without a save confirmation. Any 'Save:' text
                        // already present, including one from a rule message, suppresses it.
                        if (!ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg.Contains("Save:")) {
                            ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg = ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg + "Save:NO,";
                        }

                        // Ensure errorCode is okay for any rf-ok-msgkey

                        if (ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg.ToUpper().Contains("Rf:OK".ToUpper())) {
                            // Any 'Rf:OK' text in the message, in any letter case, resets the code
                            // to '0', overriding error codes set above.
                            ObjectData_Obj_p.ProcessData_Obj.ProcessResultCode = "0";
                        }
                        #endregion

                        // Almost the end of analyse
                        #region "Protokoll: X-0 or Y-0"

                        if (!(PartNXClosedEnd_isFound_lv)) {
                            // A section that ran to the end of the syslog without its closing line
                            // is flagged SecEnd:WRN.
                            ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg = ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg + "SecEnd:WRN,";
                        } else {
                            ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg = ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg + "SecEnd:OK,";
                        }

                        ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg = ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg.Trim();
                        // The message is trimmed first, so the closing ']' follows the last entry
                        // and pairs with the '[Rf.NX.Syslog:' opened above.
                        ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg = VALSALOR.Tools.JF_ToolsString.StringTrimRNChars(ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg, 1) + "]";


                        #endregion

                    } else if (PartNxExceptionFound_lv) {

                        #region "Exception without Load-Session"
                        //' Check whether any expeption is there
                        //' If we do have one then we put them into the ProcessData_Obj.ProcessResultMsg
                        //' There regardless if we have a load session we try find the exceptions

                        if (!ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg.Contains(RfNXSyslogKey)) {
                            PartSecResMsg_lv = PartSecResMsg_lv.Trim(',');
                            if ((ResultClassiRule_Obj != null && ResultClassiRule_Obj.ResultStatus == JobManagerResultClassification.ResultStatus_enum.UNK && PartSecResMsg_lv.Length > 100)) {
                                if (PartSecResMsg_lv.Contains(".")) {
                                    PartSecResMsg_lv = PartSecResMsg_lv.Split('.')[0];
                                } else {
                                    PartSecResMsg_lv = PartSecResMsg_lv.Substring(0, 99) + "..";

                                }
                            }
                            ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg = string.Format("[Rf:ERR:Refile was not started][{0}:{1}]", RfNXSyslogKey, PartSecResMsg_lv);
                            ObjectData_Obj_p.ProcessData_Obj.ProcessResultCode = PartSecResMag_lv;
                        }
                        #endregion
                    } else {

                        #region "No load-Section or ExceptionFound found"
                        // Ensure adding process message mark to default msg for any rf-ok-msgkey

                        if (!ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg.Contains(RfNXSyslogKey)) {
                            // Without a found section, only the note from RfNXSyslogNoSectionMsg
                            // is appended, and only when this key is not in the message yet.
                            ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg = ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg + RfNXSyslogNoSectionMsg;
                        }
                        #endregion
                    }

                    // Subroutines  are only settup within custom project.

                    if ((CLAs_obj_p.calloutrepair_custom & ObjectData_Obj_p.ObjectType.Equals("UGPART"))) {

                        // The custom callout parse runs on the collected section lines for objects
                        // of type UGPART when calloutrepair_custom is set. Those lines are empty
                        // if no section was found.
                        RfEvaluateParse_NxSyslog_Custom01.CallOutRepairParse(ref ObjectData_Obj_p, PartNxLines_lv);

                    }

                } else {
                    // A null line list replaces the whole message with a WRN note, unless the key
                    // is already present.
                    if (!ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg.Contains(RfNXSyslogKey)) {
                        ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg = string.Format("[{0}:WRN NO {0} file found]", RfNXSyslogKey);
                    }
                }

            }
            // Custom rule results are appended after the main result as separate '[Key:ResultMsg]'
            // blocks. This happens even when the main engine is missing.
            if ((ResCl_Custom_Obj != null)) {
                if (ResultClassiRuleCustomRes.Count > 0) {
                    foreach (var tResultClassiRule_Obj in ResultClassiRuleCustomRes) {
                        // Only active rules report. The warning flag is set once any rule carries
                        // one and is never cleared here, while each non-blank ResultCode
                        // overwrites the code, so the last such match decides.
                        if (tResultClassiRule_Obj.Activ) {
                            ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg = ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg + string.Format("[{0}:{1}]", tResultClassiRule_Obj.Key, tResultClassiRule_Obj.ResultMsg);
                            if (!ObjectData_Obj_p.ProcessData_Obj.ProcessResultHasWarning) {
                                ObjectData_Obj_p.ProcessData_Obj.ProcessResultHasWarning = tResultClassiRule_Obj.ResultHasWaring;
                            }
                            if ((tResultClassiRule_Obj.ResultCode.Trim() != "")) {
                                ObjectData_Obj_p.ProcessData_Obj.ProcessResultCode = tResultClassiRule_Obj.ResultCode;
                            }
                            if (!string.IsNullOrEmpty(tResultClassiRule_Obj.ResultMsgExtData)) {
                                ObjectData_Obj_p.ProcessData_Obj.ProcessResultExtendedData = ObjectData_Obj_p.ProcessData_Obj.ProcessResultExtendedData + string.Format("[{0}:{1}]", tResultClassiRule_Obj.Key, tResultClassiRule_Obj.ResultMsgExtData);

                            }

                        }
                    }
                } else {
                    // With no custom match at all, each active custom rule is listed with status
                    // UNK. Every active custom rule therefore appears in the message either way.
                    foreach (var CustomRuleWithoutAction_Obj in ResCl_Custom_Obj.ResultClassi_Obj.ResultClassiRules_Obj) {
                        if (CustomRuleWithoutAction_Obj.Activ)
                            ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg = ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg + string.Format("[{0}:{1}]", CustomRuleWithoutAction_Obj.Key, ResultStatus_enum.UNK.ToString());
                    }


                }
            }

            #region "Final checkdown"
            // Link fallback when no section file was linked: the moved copy if it exists,
            // otherwise the original syslog path if that file exists.
            if (string.IsNullOrEmpty(ObjectData_Obj_p.ProcessData_Obj.ProcessResultLink)) {
                if (System.IO.File.Exists(JobLog_LinkLocFP)) {
                    ObjectData_Obj_p.ProcessData_Obj.ProcessResultLink = JobManager.CmdTools.Controller.Tools.JobLog_lnkGen(JobLog_LinkLocFP);
                } else if (System.IO.File.Exists(RfNxSyslog_Obj.NxSyslog_DPNE)) {
                    ObjectData_Obj_p.ProcessData_Obj.ProcessResultLink = JobManager.CmdTools.Controller.Tools.JobLog_lnkGen(RfNxSyslog_Obj.NxSyslog_DPNE);
                }
            }
            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.Verbose, "P.RMsg (after NXSyslogParse)", ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg, true, "");

            #endregion
        }

        /// <summary>
        /// Builds the header lines of the section log file.
        /// </summary>
        public static List<string> HeaderDataGet(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Obj_p) {
            // Returns nine lines: seven labelled fields, a dash separator and a blank line, so the
            // section rows copied after them start below an empty line.
            List<string> HeaderLines_lv = new List<string>();
            string UgMasterLevels_lv = "";

            // Only 'AP' master types, in any letter case, get the level figures. For example,
            // levels 3, 12 components and 9 unique gives '3/12/9'. For other types, the Type line
            // ends with the type and a trailing space.
            if (ObjectData_Obj_p.ObjectUgMaster_Type.ToUpper().Equals("AP")) {
                UgMasterLevels_lv = string.Format("{0}/{1}/{2}", ObjectData_Obj_p.ObjectUgMaster_APLevels, ObjectData_Obj_p.ObjectUgMaster_Lev1CompN, ObjectData_Obj_p.ObjectUgMaster_Lev1CompUniqueN);
            }

            HeaderLines_lv.Add("Content.........: NxSyslog Section");
            HeaderLines_lv.Add(string.Format("from TcSite.....: {0}", ObjectData_Obj_p.ObjectFromSiteID));
            HeaderLines_lv.Add(string.Format("Object..........: {0}", ObjectData_Obj_p.ObjectCliName));
            HeaderLines_lv.Add(string.Format("Type............: {0} {1}", ObjectData_Obj_p.ObjectUgMaster_Type, UgMasterLevels_lv));
            HeaderLines_lv.Add(string.Format("Date............: {0}", VALSALOR.Tools.JF_ToolsFile.DateTimeFormat(DateTime.Now, VALSALOR.Tools.JF_ToolsFile.DateTimeFormat2_enum.DDMMYYHMS, 2)));
            HeaderLines_lv.Add(string.Format("Action.Subaction: {0}.{1}", CLAGlobal.Instance.Action, CLAGlobal.Instance.SubAction));
            // Leading and trailing parentheses are stripped from the version stamp, so '(x)'
            // becomes 'x'.
            HeaderLines_lv.Add(string.Format("Version.........: {0}", RefileTc_2012_01_Main_VersionStamp.VersionStampStatic.Trim('(').Trim(')')));
            HeaderLines_lv.Add("--------------------------------------------------------------------------------");
            HeaderLines_lv.Add("");

            return HeaderLines_lv;
        }
        #endregion
    }
}
