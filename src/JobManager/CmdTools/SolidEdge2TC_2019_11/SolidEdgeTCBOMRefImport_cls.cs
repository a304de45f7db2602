/*
 * Builds one CSV input file for a BOM import from the job's Solid Edge objects, runs an external
 * import program on it once, and then checks the outcome for each object. Run first attaches a
 * group of result sections to every job object. InputFileGenForObject then loads each object's
 * properties and appends one filled template line per BOM child to the shared CSVInputFileLines
 * list, caching loaded objects in SolidEdgeObjects by file path. TCPBDataImportExecute writes the
 * file, starts the program and copies its outcome to every object. For each object still OK, it
 * parses the program log and compares the TC BOM with the Solid Edge references.
 */
using VALSALOR.Tools;
using JobManager.CmdTools.Controller;
using JobManager.CmdTools.TcExtractData_2013_10;
using System;
using System.Collections.Generic;
using System.IO;
using System.Data.Common;
using Microsoft.VisualBasic.CompilerServices;
using System.Text;
using Microsoft.VisualBasic;
using System.Text.RegularExpressions;
using System.Linq;

namespace JobManager.CmdTools.SolidEdge2TC_2019_11
{
    /// <summary>
    /// Holds state for one import run. The result-section definitions, the accumulated CSV lines,
    /// the template data line and the cache of loaded Solid Edge objects are fields shared by the
    /// helpers that Run calls, so their contents carry over from one job object to the next.
    /// </summary>
    public class SolidEdgeTCBOMRefImport_cls {
        /// <summary>
        /// Command-line settings passed to the constructor. They supply the item prefix, the
        /// template path, the CSV delimiter, the import program with its arguments and timeout, and
        /// the SQL file.
        /// </summary>
        private CLAs_cls CLAs_Obj;

        /// <summary>
        /// Group definition that Run adds to every job object. The four sections below belong to it
        /// and act as keys when ResSecGet fetches an object's own section.
        /// </summary>
        private JobManagerResultSections.ResultSecs_cls ResGroupDef;
        /// <summary>
        /// PropsGet receives errors from loading the properties of the object or of any of its BOM
        /// children. InputFileGen, TCPBDataImportExec and TCPBDataImportEval receive the template,
        /// program-run and log-check results.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls PropsFromDBGetResSec;
        private JobManagerResultSections.ResultSec_cls InputFileGenResSec;
        private JobManagerResultSections.ResultSec_cls TCPBDataImportExecResSec;
        private JobManagerResultSections.ResultSec_cls TCPBDataImportEvalResSec;

        /// <summary>
        /// Created in Run before any object is processed. Both property loads go through it, so it
        /// is still null if InputFileGenForObject is called without Run.
        /// </summary>
        private VALSALOR.PlmJobManager.JobServer.MyAppl_DataSource_cls Datasource_Obj;
        /// <summary>
        /// One list for the whole job: the template header lines once, then one data line per BOM
        /// child of every processed object. TCPBDataImportExecute writes it out as a single file.
        /// </summary>
        private List<string> _CSVInputFileLines;
        private List<string> CSVInputFileLines {
            get { return _CSVInputFileLines;}
            set { _CSVInputFileLines = value;}
        }
        /// <summary>
        /// Cache of objects whose properties loaded without error, keyed by file path
        /// (ObjectFs_DPNE or ChildFile_DPNE). A child used by several parents is loaded from the DB
        /// only once. The import check later looks up parents and children here by the same key.
        /// </summary>
        private Dictionary<string, VALSALOR.PlmJobManager.JobServer.SolidEdge_cls> SolidEdgeObjects;
        /// <summary>
        /// Data line taken from the template. While it is empty, the template has not been read
        /// successfully, and SolidEdgeInputFileContentGet reads the template again for the next
        /// object.
        /// </summary>
        private string dataCsvLineToReplace;
        /// <summary>
        /// Defines the four sections in this order, each starting with code "0" and message "np",
        /// then stores the settings reference. No DB or file access happens here.
        /// </summary>
        public SolidEdgeTCBOMRefImport_cls(ref CLAs_cls CLAs_Obj_p) {
            ResGroupDef = new JobManagerResultSections.ResultSecs_cls("TCBOMImport", "0");
            PropsFromDBGetResSec = ResGroupDef.AddNewResultSection("PropsGet", "0", "np", false);
            InputFileGenResSec = ResGroupDef.AddNewResultSection("InputFileGen", "0", "np", false);
            TCPBDataImportExecResSec = ResGroupDef.AddNewResultSection("TCPBDataImportExec", "0", "np", false);
            TCPBDataImportEvalResSec = ResGroupDef.AddNewResultSection("TCPBDataImportEval", "0", "np", false);

            Datasource_Obj = null;
            CSVInputFileLines = new List<string>();
            SolidEdgeObjects = new Dictionary<string, VALSALOR.PlmJobManager.JobServer.SolidEdge_cls>();
            dataCsvLineToReplace = "";

            CLAs_Obj = CLAs_Obj_p;
            this.ResetToDefaultValues();
        }

        /// <summary>
        /// Has no effect; the constructor calls it after all fields are set.
        /// </summary>
        public void ResetToDefaultValues() {
            return;
        }

        /// <summary>
        /// Entry point for the job, with steps in a fixed order: data source, result sections on
        /// every object, CSV lines per object, then one import run. An exception in any step skips
        /// the remaining steps. It is stored in Return_Obj_pr.Ex and passed with ResGroupDef to
        /// UnprocessedObjectsMark.
        /// </summary>
        public JF_Return_cls Run(ref JF_Return_cls Return_Obj_pr) {
            try {
                // Recreated on every Run call and used by both the parent and the child property
                // loads.
                Datasource_Obj = new VALSALOR.PlmJobManager.JobServer.MyAppl_DataSource_cls("SETCBOMImportDataSourceConnector", CLAGlobal.Instance.JobMgr_Settings_Obj.ServerSettings);

                foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values) {
                    // Attaches ResGroupDef to each object's process data before any later step
                    // looks up one of its sections with ResSecGet.
                    ObjectData_Obj.ProcessData_Obj.ResGroupCopyAdd(ref ResGroupDef, true, true);
                }

                // Each object appends its own lines to CSVInputFileLines, so object order sets
                // line order in the input file.
                foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values) {
                    // The loop variable is copied into a local because a foreach iteration
                    // variable cannot be passed by ref.
                    VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Ref = ObjectData_Obj;
                    InputFileGenForObject(ref ObjectData_Ref);
                }
                // Runs once after all objects, because the import program takes the combined file
                // for all of them.
                TCPBDataImportExecute();
            }
            catch (Exception ex) {
                // Only exceptions not handled inside the helpers reach this point; the helpers
                // record most failures in result sections and carry on.
                Return_Obj_pr.Ex = ex;
                SolidEdgeTools_cls.UnprocessedObjectsMark(ResGroupDef, ex);
            }

            // The result file is written whether or not an exception happened; the result of
            // writing it is returned only when the run set no error.
            JF_Return_cls Write_Obj = CLAGlobal.Instance.JobData2Result_Write();
            if (Return_Obj_pr.ResultIsEverythingOk) Return_Obj_pr = Write_Obj;
            return Return_Obj_pr;
        }

        /// <summary>
        /// Processes one job object in two guarded stages: loading its properties from the job
        /// manager DB, then building its CSV lines. Each stage runs only while the object's Default
        /// result group is still entirely OK, so an earlier failure skips the rest.
        /// </summary>
        public void InputFileGenForObject(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_p) {
            // Wraps the job object; this same wrapper is cached below and later used by the log
            // parse and the BOM check.
            VALSALOR.PlmJobManager.JobServer.SolidEdge_cls SolidEdgeObj = new VALSALOR.PlmJobManager.JobServer.SolidEdge_cls(ref ObjectData_p);

            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "");
            Tools.PrintLine(Tools.PrintType_enum.DoPrint, '.');
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Start Solid Edge TCBOMImportFile gen for", SolidEdgeObj.JobMgrObjectDataObj.ObjectCliName);
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Solid Edge File", SolidEdgeObj.JobMgrObjectDataObj.ObjectFs_DPNE);
            // The start time is set before the OK check, so skipped objects also get start and end
            // times.
            SolidEdgeObj.JobMgrObjectDataObj.ProcessData_Obj.ProcessTimeStart = DateAndTime.Now;

            if (SolidEdgeObj.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.EntireResOK()) {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "");
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Get Properties from JobMgr DB.");
                Tools.Pause();
                // Loads the object's properties and references through the data source; the
                // returned JF_Return_cls reports success, code, exception and exit message.
                JF_Return_cls SEPropsGetRes = Datasource_Obj.SolidEdgeDataGetFromJobMgrDB(ref SolidEdgeObj);
                if (!SEPropsGetRes.ResultIsEverythingOk) {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Err on getting Solid Edge properties from DB");
                    JobManagerResultSections.ResultSec_cls ResSec = SolidEdgeObj.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(PropsFromDBGetResSec);
                    // When the load reports no code text, "101" is stored so the section still
                    // carries a code.
                    ResSec.ResCode = (String.IsNullOrEmpty(SEPropsGetRes.ResultCodeAsString) ? "101" : SEPropsGetRes.ResultCodeAsString);
                    ResSec.ResMsg = "ERR";
                    ResSec.ResMsgExtendet.Append("ERR:method[SolidEdgeDataGetFromJobMgrDB]");
                    if (SEPropsGetRes.Ex != null) {
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, SEPropsGetRes.Ex, "Exception on getting Solid Edge properties from JobMgr DB");
                    }
                }
                else {
                    SolidEdgeObj.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(PropsFromDBGetResSec).ResMsg = "OK";
                    // Only objects that loaded cleanly are cached. A path already cached as a child
                    // is replaced by the job object.
                    SolidEdgeObjects[SolidEdgeObj.JobMgrObjectDataObj.ObjectFs_DPNE] = SolidEdgeObj;
                }
                // An exit message is printed whether the load failed or not.
                if (SEPropsGetRes.ExitMsgExist) {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrint, SEPropsGetRes.ExitMsg);
                }

                // The configured prefix is set even when the load failed.
                SolidEdgeObj.SolidEdgeItemRevProps.ItemIDPrefix = CLAs_Obj.TCPBItemPrefix;

            }

            // Checked again because the property load above may have just set an error.
            if (SolidEdgeObj.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.EntireResOK()) {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "");
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "TCPB data import - input file content create.");
                Tools.Pause();
                // Marked OK before generating. SolidEdgeInputFileContentGet overwrites this
                // section with codes 201 to 204 when the template cannot be used.
                SolidEdgeObj.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(InputFileGenResSec).ResMsg = "OK";
                SolidEdgeInputFileContentGet(ref SolidEdgeObj, CLAs_Obj.SolidEdgeBOMImportTemplateFile_DPNE);
            }

            SolidEdgeObj.JobMgrObjectDataObj.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "End Solid Edge TCBOMImportFile gen for", SolidEdgeObj.JobMgrObjectDataObj.ObjectCliName);
        }

        /// <summary>
        /// Appends the CSV lines for one parent object. The first successful call reads the
        /// template, keeps its last non-empty line as the data-line pattern and copies every other
        /// line into CSVInputFileLines; later calls reuse the pattern. For each BOM reference it
        /// then gets the child from the cache or the DB, fills the pattern, removes unfilled
        /// placeholders and appends the line. Errors mark the parent's sections and return early.
        /// </summary>
        private void SolidEdgeInputFileContentGet(ref VALSALOR.PlmJobManager.JobServer.SolidEdge_cls SolidEdgeParentObj_p, string SolidEdgeImportTemplateFile_p) {
            // A missing template is checked on every call, even after the pattern has been stored.
            if (!File.Exists(SolidEdgeImportTemplateFile_p)) {
                SolidEdgeParentObj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(InputFileGenResSec).ResCode = "201";
                SolidEdgeParentObj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(InputFileGenResSec).ResMsg = "input template file not found";
                SolidEdgeParentObj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(InputFileGenResSec).ResMsgExtendet.Append("ERR:method[SolidEdgeInputFileGen]");
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "TCPB BOM data import csv file not found: ", SolidEdgeImportTemplateFile_p);
                return;
            }

            // Reads the template only while no pattern is stored, so header lines enter
            // CSVInputFileLines once for the whole job.
            if (String.IsNullOrEmpty(dataCsvLineToReplace)) {
                try {
                    VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls file = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(SolidEdgeImportTemplateFile_p);
                    file.FileReadAllText();
                    if (!file.Result.ResultIsEverythingOk) {
                        SolidEdgeParentObj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(InputFileGenResSec).ResCode = "204";
                        SolidEdgeParentObj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(InputFileGenResSec).ResMsg = "err on reading input csv file";
                        SolidEdgeParentObj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(InputFileGenResSec).ResMsgExtendet.Append("ERR:method[SolidEdgeInputFileGen]");
                        Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "error on reading input csv file:", file.Result.ErrMsg);
                        Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "exception:", file.Result.Ex);
                        return;
                    }

                    // The data line is the last non-empty template line. Example: the lines
                    // "H1;H2", "" and "#Child.A#;#B#" give the pattern "#Child.A#;#B#" and the
                    // single header "H1;H2".
                    string dataCsvLine = file.ListOfString_LinesWithOutEmpty_TextLines[file.ListOfString_LinesWithOutEmpty_TextLines.Count - 1];
                    // A pattern of only whitespace is rejected with code 202 and nothing is added,
                    // so the next object tries the template again.
                    if (!String.IsNullOrEmpty(dataCsvLine.Trim())) {
                        dataCsvLineToReplace = dataCsvLine;
                        Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "csv data line to replace: ", dataCsvLineToReplace);
                    }
                    else {
                        SolidEdgeParentObj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(InputFileGenResSec).ResCode = "202";
                        SolidEdgeParentObj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(InputFileGenResSec).ResMsg = "csv data line to replace is empty";
                        SolidEdgeParentObj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(InputFileGenResSec).ResMsgExtendet.Append("ERR:method[SolidEdgeInputFileGen]");
                        Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "csv data line to replace is empty, check csv input template file: ", file.ListOfString_TextString);
                        return;
                    }
                    // Every template line equal to the pattern is left out, not just the last one;
                    // all other lines keep their order.
                    foreach (string lineOfTemplateFile in file.ListOfString_LinesWithOutEmpty_TextLines) {
                        if (!lineOfTemplateFile.Equals(dataCsvLineToReplace)) {
                            CSVInputFileLines.Add(lineOfTemplateFile);
                        }
                    }
                }
                catch (Exception ex) {
                    // Any exception while reading or processing the template gives code 203, and
                    // this parent gets no data lines.
                    SolidEdgeParentObj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(InputFileGenResSec).ResCode = "203";
                    SolidEdgeParentObj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(InputFileGenResSec).ResMsg = "ex on reading input csv file";
                    SolidEdgeParentObj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(InputFileGenResSec).ResMsgExtendet.Append("ERR:method[SolidEdgeInputFileGen]");
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "exception on reading input csv file:", SolidEdgeImportTemplateFile_p);
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "exception:", ex);
                    return;
                }
            }

            // Only references whose NatureLink is BOM produce data lines. There is one line per
            // reference, so a child referenced twice gives two lines.
            foreach (VALSALOR.PlmJobManager.JobServer.SolidEdgeReference_cls SolidEdgeReference_Obj in SolidEdgeParentObj_p.SolidEdgeReferences.Where(obj => obj.NatureLink == VALSALOR.PlmJobManager.JobServer.SENatureLinkEnum.BOM)) {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "");
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("Start Get csv input data line for Child: {0}", SolidEdgeReference_Obj.ChildFile_DPNE));

                VALSALOR.PlmJobManager.JobServer.SolidEdge_cls SolidEdgeObj_Child = null;
                // Children not yet cached are loaded from the DB through a minimal ObjectData_cls
                // that holds only the path and the table id.
                if (!SolidEdgeObjects.ContainsKey(SolidEdgeReference_Obj.ChildFile_DPNE)) {
                    VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Obj = new VALSALOR.PlmJobManager.JobServer.ObjectData_cls();
                    ObjectData_Obj.ObjectFs_DPNE = SolidEdgeReference_Obj.ChildFile_DPNE;
                    ObjectData_Obj.Objects_tbl_ID = SolidEdgeReference_Obj.ChildJMObjectTbl_ID;
                    SolidEdgeObj_Child = new VALSALOR.PlmJobManager.JobServer.SolidEdge_cls(ref ObjectData_Obj);

                    JF_Return_cls SEPropsGetRes = Datasource_Obj.SolidEdgeDataGetFromJobMgrDB(ref SolidEdgeObj_Child);
                    // A failed child load is recorded in the parent's PropsGet section, with "101"
                    // as fallback code.
                    if (!SEPropsGetRes.ResultIsEverythingOk) {
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Err on getting Solid Edge properties from DB");
                        JobManagerResultSections.ResultSec_cls ResSec = SolidEdgeParentObj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(PropsFromDBGetResSec);
                        ResSec.ResCode = (String.IsNullOrEmpty(SEPropsGetRes.ResultCodeAsString) ? "101" : SEPropsGetRes.ResultCodeAsString);
                        ResSec.ResMsg = "ERR";
                        ResSec.ResMsgExtendet.Append("ERR:method[SolidEdgeDataGetFromJobMgrDB]");
                        if (SEPropsGetRes.Ex != null) {
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, SEPropsGetRes.Ex, "Exception on getting Solid Edge properties from JobMgr DB");
                        }
                    }
                    else {
                        // Add is used because the ContainsKey check above keeps this key absent. A
                        // child that failed to load is not cached, but its line is still built
                        // below from whatever the wrapper holds, and the next parent that
                        // references it loads it again.
                        SolidEdgeObjects.Add(SolidEdgeObj_Child.JobMgrObjectDataObj.ObjectFs_DPNE, SolidEdgeObj_Child);
                    }
                    if (SEPropsGetRes.ExitMsgExist) {
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrint, SEPropsGetRes.ExitMsg);
                    }

                    // Set for fresh loads, whether they failed or not; cached children already
                    // carry the prefix.
                    SolidEdgeObj_Child.SolidEdgeItemRevProps.ItemIDPrefix = CLAs_Obj.TCPBItemPrefix;

                }
                else {
                    SolidEdgeObj_Child = SolidEdgeObjects[SolidEdgeReference_Obj.ChildFile_DPNE];
                }

                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("Child Item/Rev.........................: {0}/{1}", SolidEdgeObj_Child.SolidEdgeItemRevProps.ItemIDWithPrefix,  SolidEdgeObj_Child.SolidEdgeItemRevProps.RevID));

                // Gitter ersetzen
                VALSALOR.PlmJobManager.JobServer.SolidEdgeReference_cls SolidEdgeReference_Ref = SolidEdgeReference_Obj;
                // FillGitterVar works on a copy of the pattern, replacing #Parent.X#, #X# and
                // #Child.X# placeholders; the stored pattern itself stays unchanged for the next
                // child.
                string csvLine = this.FillGitterVar(dataCsvLineToReplace, ref SolidEdgeParentObj_p, ref SolidEdgeObj_Child, ref SolidEdgeReference_Ref);

                // Delete empty Gitter
                string[] s = dataCsvLineToReplace.Split(CLAs_Obj.TCPBBOMInputCsvFileDelimiter);
                for (int i = 0; i < s.Length; i++) { 
                    string s1 = s[i];
                    if (csvLine.Contains(s1) && s1.StartsWith("#") && s1.EndsWith("#")) {
                        csvLine = csvLine.Replace(s1, "");
                    }
                }

                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("CSV data line..........................: {0}", csvLine));
                CSVInputFileLines.Add(csvLine);
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("End Get csv input data line for Child..: {0}", SolidEdgeReference_Obj.ChildFile_DPNE));
            }
            return;
        }
        /// <summary>
        /// Replaces placeholders by reflecting over property names in five passes. Parent values of
        /// SolidEdgeProperties_cls and SolidEdge_IR_Properties_cls fill #Parent.Name#, reference
        /// values fill #Name#, and child values of the same two types fill #Child.Name#, all
        /// matched ignoring case. DateTime? values are written as dd.MM.yyyy and skipped when null.
        /// For other properties a null value throws in ToString, the empty catch swallows it, and
        /// the placeholder stays for the caller to strip.
        /// </summary>
        private string FillGitterVar(string textToReplace_p, ref VALSALOR.PlmJobManager.JobServer.SolidEdge_cls SolidEdgeObj_Parent_p, ref VALSALOR.PlmJobManager.JobServer.SolidEdge_cls SolidEdgeObj_Child_p, ref VALSALOR.PlmJobManager.JobServer.SolidEdgeReference_cls SolidEdgeReferenceObj_p) {
            string Result_New = textToReplace_p;

            // Each property name forms one placeholder, so a template can only use names of public
            // properties of these types.
            System.Reflection.PropertyInfo[] properties_SE = typeof(VALSALOR.PlmJobManager.JobServer.SolidEdgeProperties_cls).GetProperties();
            for (int i = 0; i < properties_SE.Length; i++) {
                System.Reflection.PropertyInfo propertyObj = properties_SE[i];
                try {
                    if (propertyObj.PropertyType == typeof(DateTime?)) {
                        if (propertyObj.GetValue(SolidEdgeObj_Parent_p.SolidEdgeProperties) != null) {
                            DateTime dateTimeVal = Conversions.ToDate(propertyObj.GetValue(SolidEdgeObj_Parent_p.SolidEdgeProperties));
                            Result_New = this.CaseInsesitiveReplace(Result_New, string.Format("#Parent.{0}#", propertyObj.Name), dateTimeVal.ToString("dd.MM.yyyy"), StringComparison.CurrentCultureIgnoreCase);
                        }
                    }
                    else {
                        // Values are inserted through ToString, so their text depends on each
                        // property type's ToString.
                        Result_New = this.CaseInsesitiveReplace(Result_New, string.Format("#Parent.{0}#", propertyObj.Name), propertyObj.GetValue(SolidEdgeObj_Parent_p.SolidEdgeProperties).ToString(), StringComparison.CurrentCultureIgnoreCase);
                    }
                }
                catch (Exception ex) {
                }
            }

            System.Reflection.PropertyInfo[] properties_SE_IR = typeof(VALSALOR.PlmJobManager.JobServer.SolidEdge_IR_Properties_cls).GetProperties();
            for (int i = 0; i < properties_SE_IR.Length; i++) {
                System.Reflection.PropertyInfo propertyObj = properties_SE_IR[i];
                try {
                    if (propertyObj.PropertyType == typeof(DateTime?)) {
                        if (propertyObj.GetValue(SolidEdgeObj_Parent_p.SolidEdgeItemRevProps) != null) {
                            DateTime dateTimeVal = Conversions.ToDate(propertyObj.GetValue(SolidEdgeObj_Parent_p.SolidEdgeItemRevProps));
                            Result_New = this.CaseInsesitiveReplace(Result_New, string.Format("#Parent.{0}#", propertyObj.Name), dateTimeVal.ToString("dd.MM.yyyy"), StringComparison.CurrentCultureIgnoreCase);
                        }
                    }
                    else {
                        Result_New = this.CaseInsesitiveReplace(Result_New, string.Format("#Parent.{0}#", propertyObj.Name), propertyObj.GetValue(SolidEdgeObj_Parent_p.SolidEdgeItemRevProps).ToString(), StringComparison.CurrentCultureIgnoreCase);
                    }
                }
                catch (Exception ex) {
                }
            }

            // Skipped for a null reference; this pass adds no prefix, so reference placeholders
            // have the form #Name#.
            if (SolidEdgeReferenceObj_p != null) {
                System.Reflection.PropertyInfo[] properties_SE_Ref = typeof(VALSALOR.PlmJobManager.JobServer.SolidEdgeReference_cls).GetProperties();
                for (int i = 0; i < properties_SE_Ref.Length; i++) {
                    System.Reflection.PropertyInfo propertyObj = properties_SE_Ref[i];
                    try {
                        if (propertyObj.PropertyType == typeof(DateTime?)) {
                            if (propertyObj.GetValue(SolidEdgeReferenceObj_p) != null) {
                                DateTime dateTimeVal = Conversions.ToDate(propertyObj.GetValue(SolidEdgeReferenceObj_p));
                                Result_New = this.CaseInsesitiveReplace(Result_New, string.Format("#{0}#", propertyObj.Name), dateTimeVal.ToString("dd.MM.yyyy"), StringComparison.CurrentCultureIgnoreCase);
                            }
                        }
                        else {
                            Result_New = this.CaseInsesitiveReplace(Result_New, string.Format("#{0}#", propertyObj.Name), propertyObj.GetValue(SolidEdgeReferenceObj_p).ToString(), StringComparison.CurrentCultureIgnoreCase);
                        }
                    }
                    catch (Exception ex) {
                    }
                }
            }

            // Passes run in this order on the growing result, so a value inserted by an earlier
            // pass that itself contains a later placeholder's text is replaced as well.
            System.Reflection.PropertyInfo[] properties_SE_child = typeof(VALSALOR.PlmJobManager.JobServer.SolidEdgeProperties_cls).GetProperties();
            for (int i = 0; i < properties_SE_child.Length; i++) {
                System.Reflection.PropertyInfo propertyObj = properties_SE_child[i];
                try {
                    if (propertyObj.PropertyType == typeof(DateTime?)) {
                        if (propertyObj.GetValue(SolidEdgeObj_Child_p.SolidEdgeProperties) != null) {
                            DateTime dateTimeVal = Conversions.ToDate(propertyObj.GetValue(SolidEdgeObj_Child_p.SolidEdgeProperties));
                            Result_New = this.CaseInsesitiveReplace(Result_New, string.Format("#Child.{0}#", propertyObj.Name), dateTimeVal.ToString("dd.MM.yyyy"), StringComparison.CurrentCultureIgnoreCase);
                        }
                    }
                    else {
                        Result_New = this.CaseInsesitiveReplace(Result_New, string.Format("#Child.{0}#", propertyObj.Name), propertyObj.GetValue(SolidEdgeObj_Child_p.SolidEdgeProperties).ToString(), StringComparison.CurrentCultureIgnoreCase);
                    }
                }
                catch (Exception ex) {
                }
            }

            System.Reflection.PropertyInfo[] properties_SE_child_IR = typeof(VALSALOR.PlmJobManager.JobServer.SolidEdge_IR_Properties_cls).GetProperties();
            for (int i = 0; i < properties_SE_child_IR.Length; i++) {
                System.Reflection.PropertyInfo propertyObj = properties_SE_child_IR[i];
                try {
                    if (propertyObj.PropertyType == typeof(DateTime?)) {
                        if (propertyObj.GetValue(SolidEdgeObj_Child_p.SolidEdgeItemRevProps) != null) {
                            DateTime dateTimeVal = Conversions.ToDate(propertyObj.GetValue(SolidEdgeObj_Child_p.SolidEdgeItemRevProps));
                            Result_New = this.CaseInsesitiveReplace(Result_New, string.Format("#Child.{0}#", propertyObj.Name), dateTimeVal.ToString("dd.MM.yyyy"), StringComparison.CurrentCultureIgnoreCase);
                        }
                    }
                    else {
                        Result_New = this.CaseInsesitiveReplace(Result_New, string.Format("#Child.{0}#", propertyObj.Name), propertyObj.GetValue(SolidEdgeObj_Child_p.SolidEdgeItemRevProps).ToString(), StringComparison.CurrentCultureIgnoreCase);
                    }
                }
                catch (Exception ex) {
                }
            }


            return Result_New;
        }

        /// <summary>
        /// Replaces every occurrence of oldValue in s, found with the given comparison, by
        /// newValue, scanning left to right. A null or empty s gives "". An empty oldValue returns
        /// s unchanged; without that check IndexOf would match at pos every time and the loop would
        /// not advance. Example: s "a#X#b#x#", oldValue "#x#", newValue "1": matches at 1 and 5,
        /// result "a1b1".
        /// </summary>
        private string CaseInsesitiveReplace(string s, string oldValue, string newValue, StringComparison comparisonType) {

            if (string.IsNullOrEmpty(s))
                return "";
            if (string.IsNullOrEmpty(oldValue))
                return s;

            // The initial capacity is only a size hint, capped at 4096; the builder grows as
            // needed.
            StringBuilder result = new StringBuilder(Math.Min(4096, s.Length));
            int pos = 0;
            while (true) {
                int i = s.IndexOf(oldValue, pos, comparisonType);
                if (i < 0)
                    break;

                result.Append(s, pos, i - pos);
                result.Append(newValue);

                // The search continues after the match, so text just inserted is never searched
                // again.
                pos = i + oldValue.Length;
            }
            result.Append(s, pos, s.Length - pos);

            return result.ToString();
        }

        /// <summary>
        /// Runs the import once for all objects, then evaluates it per object. A local result
        /// section collects the outcome of writing the input file (301 to 303), running the program
        /// (its exit code, or 311) and reading its log (312, 313). That outcome is copied into
        /// every object's TCPBDataImportExec section. Objects still entirely OK then get their log
        /// checked and their TC BOM compared with their Solid Edge BOM references.
        /// </summary>
        private void TCPBDataImportExecute() {
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "");
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "TCPB data import execute.");
            Tools.Pause();

            // All work files go into JobTemp under the job root. A failure to create the folder is
            // only logged; the file write below then reports its own error.
            string TCPBDataImport_WorkPath = System.IO.Path.Combine(CLAGlobal.Instance.JobRoot_DP, "JobTemp");
            if (!Directory.Exists(TCPBDataImport_WorkPath)) {
                try {
                    Directory.CreateDirectory(TCPBDataImport_WorkPath);
                }
                catch (Exception ex) {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex, String.Format("EXCEPTION on creating dir [{0}]", TCPBDataImport_WorkPath));
                }
            }

            // Local section, not part of ResGroupDef. It starts as "0"/"OK", and its ResOk gates
            // the program run and the log read below.
            JobManagerResultSections.ResultSec_cls TCPBDataImportResSec = new JobManagerResultSections.ResultSec_cls("tcpbDataImportExec", "0", "OK", false);
            // The input file is named "01-TCPBDataImport_InputFile" followed by what ParsePath_E
            // returns for the template path. The work files carry the prefixes 01 to 04.
            string tcpbDataImportInputFile = System.IO.Path.Combine(TCPBDataImport_WorkPath, "01-TCPBDataImport_InputFile" + VALSALOR.Tools.JF_ToolsFile.ParsePath_E(CLAs_Obj.SolidEdgeBOMImportTemplateFile_DPNE));
            string tcpbDataImportLogFile = System.IO.Path.Combine(TCPBDataImport_WorkPath, "02-TCPBDataImport.log");
            string tcpbDataImportLogFileContent = "";
            try {
                VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls fileInput = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(tcpbDataImportInputFile);
                fileInput.ListOfString_AddRange(CSVInputFileLines);
                fileInput.FileWriteAllText(false);
                if (!fileInput.Result.ResultIsEverythingOk) {
                    TCPBDataImportResSec.ResCode = "301";
                    TCPBDataImportResSec.ResMsg = "err on writing cs input file";
                    TCPBDataImportResSec.ResMsgExtendet.Append("ERR:method[TCPBDataImportExecute]");
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "Err on writing csv input file", tcpbDataImportInputFile);
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "Error message: ", fileInput.Result.ErrMsg);
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "Ex message: ", fileInput.Result.Ex);
                }

                // Checked separately from the write result; when both fail, code 303 replaces 301.
                if (!System.IO.File.Exists(tcpbDataImportInputFile)) {
                    TCPBDataImportResSec.ResCode = "303";
                    TCPBDataImportResSec.ResMsg = "err csv input file not found";
                    TCPBDataImportResSec.ResMsgExtendet.Append("ERR:method[TCPBDataImportExecute]");
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "err csv input file not found", tcpbDataImportInputFile);
                }
            }
            catch (Exception ex) {
                // An exception while writing or checking the file gives 302 instead.
                TCPBDataImportResSec.ResCode = "302";
                TCPBDataImportResSec.ResMsg = "err on writing csv input file";
                TCPBDataImportResSec.ResMsgExtendet.Append("ERR:method[TCPBDataImportExecute]");
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex, "Err on writing csv input file" + tcpbDataImportInputFile);
            }

            // The program runs only if writing the input file left the section OK.
            if (TCPBDataImportResSec.ResOk) {
                string tcpbDataImportExecArgs = CLAs_Obj.ShellExecArguments_tcpbDataBOMImport.Trim('\'');
                tcpbDataImportExecArgs = string.Format(string.Format("-input={0} -log={1} ", tcpbDataImportInputFile, tcpbDataImportLogFile)) + tcpbDataImportExecArgs;
                tcpbDataImportExecArgs = tcpbDataImportExecArgs + string.Format(" -u=\"{0}\" -p=\"{1}\" -g=\"{2}\"", CLAGlobal.Instance.u, CLAGlobal.Instance.p, CLAGlobal.Instance.g);
                string tcpbDataImportStdOut = "";
                string tcpbDataImportErrOut = "";
                // The limit is configured in minutes and passed to ShellExecute in whole
                // milliseconds: 30 minutes gives 1800000.
                TimeSpan tcpbDataImportDuration = TimeSpan.FromMinutes((double)CLAs_Obj.ShellExecMaxDuration_min_tcpbBOMDataImport);
                string tcpbDataImportStdOutFile = System.IO.Path.Combine(TCPBDataImport_WorkPath, "03-CmdJobLog.txt");
                string tcpbDataImportErrOutFile = System.IO.Path.Combine(TCPBDataImport_WorkPath, "04-CmdErrorOutputLog.txt");

                JF_Return_cls tcpbDataImportCmdExecResult = new JF_Return_cls();
                try {
                    bool tcpbDataImportExecFlag = true;
                    tcpbDataImportCmdExecResult = Tools.ShellExecute("TCPB data import", CLAs_Obj.ShellExecProg_DPNE_tcpbDataBOMImport, tcpbDataImportExecArgs, ref tcpbDataImportExecFlag, ref tcpbDataImportStdOut, ref tcpbDataImportErrOut,
                                                                     (int)Math.Round(Math.Floor(tcpbDataImportDuration.TotalMilliseconds)));
                    // A non-zero ResultCode becomes the section's code as text. The output files
                    // below are written either way.
                    if (tcpbDataImportCmdExecResult.ResultCode != 0) {
                        TCPBDataImportResSec.ResCode = tcpbDataImportCmdExecResult.ResultCode.ToString();
                        TCPBDataImportResSec.ResMsg = "error executing tcpb data import";
                        TCPBDataImportResSec.ResMsgExtendet.Append("ERR:method[TCPBDataImportExecute]");
                    }
                }
                catch (Exception ex) {
                    // An exception from ShellExecute gives 311; the output strings then keep
                    // whatever was assigned, empty if nothing.
                    TCPBDataImportResSec.ResCode = "311";
                    TCPBDataImportResSec.ResMsg = "ex on executing tcpb data import";
                    TCPBDataImportResSec.ResMsgExtendet.Append("ERR:method[TCPBDataImportExecute]");
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex, "exception on executing tcpb data import: ");
                }

                // Write Std output
                try {
                    // Output is appended, so runs that share the job root accumulate in files 03
                    // and 04. Write errors are only logged and do not change the section.
                    File.AppendAllText(tcpbDataImportStdOutFile, tcpbDataImportStdOut);
                }
                catch (Exception ex) {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error on writing file: {0}", tcpbDataImportStdOutFile));
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message);
                }

                // Write Err output
                try {
                    File.AppendAllText(tcpbDataImportErrOutFile, tcpbDataImportErrOut);
                }
                catch (Exception ex) {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error on writing file: {0}", tcpbDataImportErrOutFile));
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message);
                }

                // Read LogFile
                if (TCPBDataImportResSec.ResOk && System.IO.File.Exists(tcpbDataImportLogFile)) {
                    try {
                        VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls fileObj_tcpbDataImportLogFile = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(tcpbDataImportLogFile);
                        fileObj_tcpbDataImportLogFile.FileReadAllText();
                        // The whole log as one string; the per-object regex search runs on it. It
                        // stays empty when the log was not read.
                        tcpbDataImportLogFileContent = fileObj_tcpbDataImportLogFile.ListOfString_TextString;
                    }
                    catch (Exception ex) {
                        TCPBDataImportResSec.ResCode = "313";
                        TCPBDataImportResSec.ResMsg = "ex on reading tcpb data import log file";
                        TCPBDataImportResSec.ResMsgExtendet.Append("ERR:method[TCPBDataImportExecute]");
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex, "ex on reading tcpb data import log file" + tcpbDataImportLogFile);
                    }
                }
                else {
                    // Reached when the log file is missing or when any earlier step in this block
                    // set an error; code 312 then replaces any earlier code.
                    TCPBDataImportResSec.ResCode = "312";
                    TCPBDataImportResSec.ResMsg = "err tcpb data import log does not exist";
                    TCPBDataImportResSec.ResMsgExtendet.Append("ERR:method[TCPBDataImportExecute]");
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "Err tcpb data import log does not exist ", tcpbDataImportLogFile);
                }
            }

            // Every job object gets the shared outcome, including objects that failed earlier.
            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values) {
                JobManagerResultSections.ResultSec_cls ResultSec = ObjectData_Obj.ProcessData_Obj.ResGroups.Default.ResSecGet(TCPBDataImportExecResSec);
                // Code, messages and warning flag are copied; ResMsgExtendet is assigned, not
                // appended to.
                ResultSec.ResCode = TCPBDataImportResSec.ResCode;
                ResultSec.ResMsg = TCPBDataImportResSec.ResMsg;
                ResultSec.ResMsgExtendet = TCPBDataImportResSec.ResMsgExtendet;
                ResultSec.ResHasWRN = TCPBDataImportResSec.ResHasWRN;
                // Objects with any earlier error are not evaluated further.
                if (ObjectData_Obj.ProcessData_Obj.ResGroups.Default.EntireResOK()) {
                    // Relies on the parent having been cached by InputFileGenForObject, which
                    // happens only when its properties loaded without error.
                    VALSALOR.PlmJobManager.JobServer.SolidEdge_cls SolidEdgeObj_Parent = this.SolidEdgeObjects[ObjectData_Obj.ObjectFs_DPNE];
                    this.TCPBDataImportLogFileParse(ref SolidEdgeObj_Parent, tcpbDataImportLogFileContent);

                    if (ObjectData_Obj.ProcessData_Obj.ResGroups.Default.EntireResOK()) {
                        // Eval TCPB data import results
                        string TCBomCheck_TempPath = System.IO.Path.Combine(CLAGlobal.Instance.JobRoot_DP, "JobTemp", "TCData");
                        if (!Directory.Exists(TCBomCheck_TempPath)) {
                            try {
                                Directory.CreateDirectory(TCBomCheck_TempPath);
                            }
                            catch (Exception ex) {
                            }
                        }
                        // Fetched TC BOM data is cached as XML in JobTemp/TCData, named
                        // ItemIDWithPrefix_RevID_ItemVersionSequence_ItemVersionType.xml. An
                        // existing file is read instead of querying the DB, so a later run with
                        // the same job root reuses it.
                        string TCBomCheck_GX0File = System.IO.Path.Combine(TCBomCheck_TempPath, string.Format("{0}_{1}_{2}_{3}.xml", 
                                                                                                            SolidEdgeObj_Parent.SolidEdgeItemRevProps.ItemIDWithPrefix,
                                                                                                            SolidEdgeObj_Parent.SolidEdgeItemRevProps.RevID,
                                                                                                            SolidEdgeObj_Parent.SolidEdgeItemRevProps.ItemVersionSequence,
                                                                                                            SolidEdgeObj_Parent.SolidEdgeItemRevProps.ItemVersionType));
                        VALSALOR.PlmJobManager.JobServer.I_IR_BOM_DS_Info_cls IRBomGX0 = null;
                        if (!System.IO.File.Exists(TCBomCheck_GX0File)) {
                            IRBomGX0 = new VALSALOR.PlmJobManager.JobServer.I_IR_BOM_DS_Info_cls();
                            IRBomGX0.ItemID = SolidEdgeObj_Parent.SolidEdgeItemRevProps.ItemIDWithPrefix;

                            VALSALOR.Tools.JF_Stopwatchs_cls IRBomGXReadStopWatch = new VALSALOR.Tools.JF_Stopwatchs_cls("");
                            IRBomGXReadStopWatch.ResetToDefaultValue();

                            VALSALOR.PlmJobManager.JobServer.SiteDef_cls SiteDef_Obj = CLAGlobal.Instance.GetSiteDefObj(CLAGlobal.Instance.extract_FromSiteID);

                            // The query gets the parent's ItemVersionSequence and ItemVersionType
                            // as parameters pas4version and pas4versionType. The same list is also
                            // stored on CLAGlobal.Instance.CustomBOMImpreciseSQLParameters.
                            List<System.Data.Common.DbParameter> customSQLParameters = new List<DbParameter>();
                            DbParameter paramVersion = TcDatabase.GetProviderFactory(SiteDef_Obj).CreateParameter();
                            paramVersion.ParameterName = "pas4version";
                            paramVersion.Value = SolidEdgeObj_Parent.SolidEdgeItemRevProps.ItemVersionSequence;
                            customSQLParameters.Add(paramVersion);
                            DbParameter paramVersionType = TcDatabase.GetProviderFactory(SiteDef_Obj).CreateParameter();
                            paramVersionType.ParameterName = "pas4versionType";
                            paramVersionType.Value = SolidEdgeObj_Parent.SolidEdgeItemRevProps.ItemVersionType;
                            customSQLParameters.Add(paramVersionType);
                            CLAGlobal.Instance.CustomBOMImpreciseSQLParameters = customSQLParameters;

                            // Queries by the prefixed item id from site extract_FromSiteID, using
                            // the SQL in CustomItemIRDataSQLFile; the returned result section is
                            // added to the object.
                            JobManagerResultSections.ResultSec_cls resultSec_extractIRBom_Obj = I_IR_BOM_DS_extract_cls.DataFromTCDBGet(ref IRBomGX0, ref IRBomGXReadStopWatch,
                                                                                                                         CLAGlobal.Instance.extract_FromSiteID, "",
                                                                                                                         CLAs_Obj.CustomItemIRDataSQLFile, customSQLParameters);
                            ObjectData_Obj.ProcessData_Obj.ResGroups.Default.AddResultSection(resultSec_extractIRBom_Obj);
                            // On a failed query the object skips the rest of the check and no XML
                            // file is saved, so a later run queries again.
                            if (!ObjectData_Obj.ProcessData_Obj.ResGroups.Default.EntireResOK()) {
                                continue;
                            }
                            // Written only after a successful query.
                            IRBomGX0.SaveAsXml(TCBomCheck_GX0File);
                        }
                        else {
                            IRBomGX0 = VALSALOR.PlmJobManager.JobServer.I_IR_BOM_DS_Info_cls.ReadFromXml(TCBomCheck_GX0File);
                        }

                        // Each evaluated object gets a new TCBOMCheck section that starts OK.
                        // Later failures overwrite its code and append to its text, so it ends
                        // with the last failure's code and all failure messages.
                        JobManagerResultSections.ResultSec_cls TCBomCheckResSec = new JobManagerResultSections.ResultSec_cls("TCBOMCheck", "0", "OK", false);
                        ObjectData_Obj.ProcessData_Obj.ResGroups.Default.AddResultSection(TCBomCheckResSec);

                        // Takes the first TC revision whose RevId equals the Solid Edge RevID;
                        // later revisions with the same id are ignored.
                        VALSALOR.PlmJobManager.JobServer.ItemRev_Info_cls TCItemIRRelation = IRBomGX0.ItemRevInfos.Where(@ref => @ref.RevId.Equals(SolidEdgeObj_Parent.SolidEdgeItemRevProps.RevID)).FirstOrDefault<VALSALOR.PlmJobManager.JobServer.ItemRev_Info_cls>();
                        if (TCItemIRRelation == null) {
                            JobManagerResultSections.ResultSec_cls ResultSec_obj = ObjectData_Obj.ProcessData_Obj.ResGroups.Default.ResSecGet(TCBomCheckResSec);
                            ResultSec_obj.ResCode = "405";
                            ResultSec_obj.ResMsg = "ERR";
                            // The TC part stays empty because no revision was found; the Solid
                            // Edge side shows the unprefixed ItemID with the RevID.
                            ResultSec_obj.ResMsgExtendet.Append("ItemRev does not exist" + string.Format(" TC[] SE[{0}/{1}]", SolidEdgeObj_Parent.SolidEdgeItemRevProps.ItemID, SolidEdgeObj_Parent.SolidEdgeItemRevProps.RevID));
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, ResultSec_obj.ResMsgExtendet.ToString());
                        }
                        else {
                            // ToList makes a new list of the BOM references, so removing matched
                            // entries below does not change the parent's own reference list.
                            List<VALSALOR.PlmJobManager.JobServer.SolidEdgeReference_cls> SolidEdgeReferences = SolidEdgeObj_Parent.SolidEdgeReferences.Where(@ref => @ref.NatureLink == VALSALOR.PlmJobManager.JobServer.SENatureLinkEnum.BOM).ToList<VALSALOR.PlmJobManager.JobServer.SolidEdgeReference_cls>();
                            if (SolidEdgeReferences == null) {
                                SolidEdgeReferences = new List<VALSALOR.PlmJobManager.JobServer.SolidEdgeReference_cls>();
                            }
                            // Differing counts give 406 and skip the line-by-line match. Example:
                            // 3 TC lines against 2 Solid Edge references gives "TC[3] SE[2]".
                            if (TCItemIRRelation.ItemRevBOMData.BOMLines_Obj.BOMLines.Count != SolidEdgeReferences.Count) {
                                JobManagerResultSections.ResultSec_cls ResultSec_obj = ObjectData_Obj.ProcessData_Obj.ResGroups.Default.ResSecGet(TCBomCheckResSec);
                                ResultSec_obj.ResCode = "406";
                                ResultSec_obj.ResMsg = "ERR";
                                ResultSec_obj.ResMsgExtendet.Append("BOM lines count different" + string.Format(" TC[{0}] SE[{1}]", TCItemIRRelation.ItemRevBOMData.BOMLines_Obj.BOMLines.Count, SolidEdgeReferences.Count));
                                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, ResultSec_obj.ResMsgExtendet.ToString());
                            }
                            else {
                                // Check each TCBOM line
                                foreach (VALSALOR.PlmJobManager.JobServer.BOMLine_cls TCItemIRRelationBOMLine in TCItemIRRelation.ItemRevBOMData.BOMLines_Obj.BOMLines) {
                                    // Each TC line takes at most one Solid Edge reference with the
                                    // same PUID, which is then removed, so a repeated child must
                                    // appear the same number of times on both sides. Example: TC
                                    // PUIDs A and B with references A and C: A matches and is
                                    // removed, B finds none (407), and C is left over (408).
                                    bool MatchFound = false;
                                    // Scans from the end; RemoveAt(i) is followed at once by
                                    // break, so each TC line removes at most one entry.
                                    for (int i = SolidEdgeReferences.Count-1; i >= 0; i--) {
                                        VALSALOR.PlmJobManager.JobServer.SolidEdgeReference_cls SolidEdgeReference = SolidEdgeReferences[i];
                                        // Indexer lookup: a child missing from the cache raises
                                        // KeyNotFoundException, which leaves this method and ends
                                        // in Run's catch.
                                        VALSALOR.PlmJobManager.JobServer.SolidEdge_cls SolidEdgeObj_child = this.SolidEdgeObjects[SolidEdgeReference.ChildFile_DPNE];

                                        Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("Check BOM Lines TC[{0}/{1} {2}] SE[{3}/{4} {5}]",
                                                                                                   TCItemIRRelationBOMLine.IR_Obj.ItemName, TCItemIRRelationBOMLine.IR_Obj.Rev, TCItemIRRelationBOMLine.IR_Obj.ir_puid,
                                                                                                   SolidEdgeObj_child.SolidEdgeItemRevProps.ItemIDWithPrefix, SolidEdgeObj_child.SolidEdgeItemRevProps.RevID,SolidEdgeObj_child.SolidEdgeProperties.ItemRevPUID));
                                        // Both PUIDs pass through string.Format, which turns null
                                        // into an empty string, so they are compared as text and
                                        // two null PUIDs count as equal.
                                        if (string.Format("{0}", TCItemIRRelationBOMLine.IR_Obj.ir_puid).Equals(string.Format("{0}", SolidEdgeObj_child.SolidEdgeProperties.ItemRevPUID))) {
                                            MatchFound = true;
                                            SolidEdgeReferences.RemoveAt(i);
                                            Tools.PrintMsg(Tools.PrintType_enum.DoPrintOK, string.Format("[BOM line match found for IR({0} {1})]", TCItemIRRelationBOMLine.IR_Obj.ItemNameRev, TCItemIRRelationBOMLine.IR_Obj.ir_puid));
                                            break;
                                        }

                                    }
                                    if (!MatchFound) {
                                        // Not found
                                        JobManagerResultSections.ResultSec_cls ResultSec_obj = ObjectData_Obj.ProcessData_Obj.ResGroups.Default.ResSecGet(TCBomCheckResSec);
                                        ResultSec_obj.ResCode = "407";
                                        ResultSec_obj.ResMsg = "ERR";
                                        ResultSec_obj.ResMsgExtendet.Append("[BOM line not found in SolidEdge object" + string.Format(" TC({0} {1}) SE()]", TCItemIRRelationBOMLine.IR_Obj.ItemNameRev, TCItemIRRelationBOMLine.IR_Obj.ir_puid));
                                        Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, ResultSec_obj.ResMsgExtendet.ToString());
                                    }
                                }
                                // Whatever is left had no TC line; each leftover gets its own 408
                                // entry.
                                if (SolidEdgeReferences.Count > 0) {
                                    // Not all SolidEdgeReferences found
                                    foreach (VALSALOR.PlmJobManager.JobServer.SolidEdgeReference_cls SolidEdgeReference in SolidEdgeReferences) {
                                        VALSALOR.PlmJobManager.JobServer.SolidEdge_cls SolidEdgeObj_child = this.SolidEdgeObjects[SolidEdgeReference.ChildFile_DPNE];
                                        JobManagerResultSections.ResultSec_cls ResultSec_obj = ObjectData_Obj.ProcessData_Obj.ResGroups.Default.ResSecGet(TCBomCheckResSec);
                                        ResultSec_obj.ResCode = "408";
                                        ResultSec_obj.ResMsg = "ERR";
                                        ResultSec_obj.ResMsgExtendet.Append("[BOM line not found in TC BOMView object" + string.Format(" TC() SE({0}/{1} {2})]", SolidEdgeObj_child.SolidEdgeItemRevProps.ItemIDWithPrefix, SolidEdgeObj_child.SolidEdgeItemRevProps.RevID, SolidEdgeObj_child.SolidEdgeProperties.ItemRevPUID));
                                        Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, ResultSec_obj.ResMsgExtendet.ToString());
                                    }
                                }
                            }
                        }
                    }

                }

            }
        }
        /// <summary>
        /// Sets each object's TCPBDataImportEval section from the shared log text. For each BOM
        /// child it builds a pattern that expects, in order, the FOUND lines for child item, child
        /// revision, parent item and parent revision, an "Adding ... occurrences to view" line, and
        /// then the child's status line. The first child whose status is ERROR (401), neither
        /// expected text (402) or not found (403) ends the method. SUCCESS sets code 0 and moves on
        /// to the next child.
        /// </summary>
        private void TCPBDataImportLogFileParse(ref VALSALOR.PlmJobManager.JobServer.SolidEdge_cls SolidEdgeParentObj_p,
                                                string LogFileContent_p) {
            // Search succesfull import Success String
            // --- A-A0000201-A/A:3DPART.00000003./Manufacturing_View1 : SUCCESS
            // Search error string String
            // --- A-A0000201-A/A:.3DPART.00000003./Manufacturing_View1 : ERROR

            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "");
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "TCPB data import log file parse.");
            Tools.Pause();

            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Start tcpb log file parsing for", SolidEdgeParentObj_p.JobMgrObjectDataObj.ObjectCliName);
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Solid Edge File", SolidEdgeParentObj_p.JobMgrObjectDataObj.ObjectFs_DPNE);
            // An object without BOM references leaves the eval section as it was.
            foreach (VALSALOR.PlmJobManager.JobServer.SolidEdgeReference_cls SolidEdgeReference_Obj in SolidEdgeParentObj_p.SolidEdgeReferences.Where(obj => obj.NatureLink == VALSALOR.PlmJobManager.JobServer.SENatureLinkEnum.BOM)) {
                VALSALOR.PlmJobManager.JobServer.SolidEdge_cls SolidEdgeObj_Child = this.SolidEdgeObjects[SolidEdgeReference_Obj.ChildFile_DPNE];
                // The status key pairs the child's ItemIDWithPrefix with the parent's RevID.
                // Example: child "X-100" and parent RevID "B" give the success text "--- X-100/B :
                // SUCCESS".
                string SuccessErrorItemRevString = string.Format("{0}/{1}", SolidEdgeObj_Child.SolidEdgeItemRevProps.ItemIDWithPrefix, SolidEdgeParentObj_p.SolidEdgeItemRevProps.RevID);
                string statementFound = string.Format("FOUND ITEM {0}", SolidEdgeObj_Child.SolidEdgeItemRevProps.ItemIDWithPrefix);
                statementFound = statementFound + string.Format(".*?FOUND ITEMREVISION {0}", SolidEdgeObj_Child.SolidEdgeItemRevProps.RevID);
                statementFound = statementFound + string.Format(".*?FOUND PARENT ITEM {0}", SolidEdgeParentObj_p.SolidEdgeItemRevProps.ItemIDWithPrefix);
                statementFound = statementFound + string.Format(".*?FOUND PARENT ITEMREVISION {0}", SolidEdgeParentObj_p.SolidEdgeItemRevProps.RevID);
                statementFound = statementFound + ".*?Adding.*?occurrences to view.*?";
                // IDs are inserted without Regex.Escape, so characters such as '.' in them act as
                // regex syntax. The named group Result covers the whole match from FOUND ITEM to
                // the status.
                statementFound = string.Format("(?<Result>{0}.*?--- {1} : (ERROR|SUCCESS))", statementFound, SuccessErrorItemRevString);
                string statementError = string.Format("--- {0} : ERROR", SuccessErrorItemRevString);
                string statementSuccess = string.Format("--- {0} : SUCCESS", SuccessErrorItemRevString);

                Tools.PrintMsg(Tools.PrintType_enum.Verbose, "");
                Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "regEx ", statementFound);
                // RegexOptions.Singleline lets the lazy .*? gaps span line breaks. IsMatch and
                // Match run the same search, and Match returns the first occurrence, so only the
                // earliest block for a child counts.
                if (Regex.IsMatch(LogFileContent_p, statementFound, RegexOptions.Singleline)) {
                    string FoundResultString = Regex.Match(LogFileContent_p, statementFound, RegexOptions.Singleline).Groups["Result"].Value;
                    // ERROR is tested before SUCCESS.
                    if (FoundResultString.Contains(statementError)) {
                        JobManagerResultSections.ResultSec_cls ObjectProcEvalResSec = SolidEdgeParentObj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(TCPBDataImportEvalResSec);
                        ObjectProcEvalResSec.ResCode = "401";
                        ObjectProcEvalResSec.ResMsg = "ERR: see log";
                        ObjectProcEvalResSec.ResMsgExtendet.Append("ERR:method[TCPBDataImportLogFileParse]");
                        return;
                    }
                    else if (FoundResultString.Contains(statementSuccess)) {
                        // Success does not return, so a later child can still overwrite this
                        // section with an error.
                        JobManagerResultSections.ResultSec_cls ObjectProcEvalResSec = SolidEdgeParentObj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(TCPBDataImportEvalResSec);
                        ObjectProcEvalResSec.ResCode = "0";
                        ObjectProcEvalResSec.ResMsg = "OK";
                    }
                    else {
                        JobManagerResultSections.ResultSec_cls ObjectProcEvalResSec = SolidEdgeParentObj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(TCPBDataImportEvalResSec);
                        ObjectProcEvalResSec.ResCode = "402";
                        ObjectProcEvalResSec.ResMsg = "ERR: check log";
                        ObjectProcEvalResSec.ResMsgExtendet.Append("ERR:method[TCPBDataImportLogFileParse]");
                        return;
                    }
                }
                else {
                    JobManagerResultSections.ResultSec_cls ObjectProcEvalResSec = SolidEdgeParentObj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(TCPBDataImportEvalResSec);
                    ObjectProcEvalResSec.ResCode = "403";
                    ObjectProcEvalResSec.ResMsg = "ERR: not found in log";
                    ObjectProcEvalResSec.ResMsgExtendet.Append("ERR:method[TCPBDataImportLogFileParse]");
                    return;
                }
            }
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "End tcpb log file parsing for", SolidEdgeParentObj_p.JobMgrObjectDataObj.ObjectCliName);
        }
    }
}
