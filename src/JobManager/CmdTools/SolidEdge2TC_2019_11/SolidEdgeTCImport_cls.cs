using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

using JobManager.CmdTools.Controller;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;
using static VALSALOR.Tools.JF_ToolsFile;
using static JobManager.CmdTools.CLAGlobal;
using static JobManager.CmdTools.Controller.Tools;
using JobManager.CmdTools.TcExtractData_2013_10;

namespace JobManager.CmdTools.SolidEdge2TC_2019_11
{
    /// <summary>
    /// Holds state shared by the stages of one Run call; the cached template data line and the
    /// collected CSV lines are filled as objects are processed and no method here clears them.
    /// </summary>
    public class SolidEdgeTCImport_cls
    {
        /// <summary>
        /// Command-line arguments that supply the template path, CSV delimiter, item ID prefix,
        /// import program path, its arguments, its time limit and the custom item SQL file.
        /// </summary>
        private CLAs_cls CLAs_Obj;

        /// <summary>
        /// Template group of the four sections below; Run copies it into each object, and the
        /// section fields are then passed to ResSecGet as keys to fetch that object's own copy.
        /// </summary>
        JobManagerResultSections.ResultSecs_cls ResGroupDef;
        /// <summary>
        /// Set by InputFileGenForObject when the JobMgr database read for an object fails or
        /// succeeds.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls PropsFromDBGetResSec;
        /// <summary>
        /// Set to OK before content generation and overwritten with codes 201 to 204 by
        /// SolidEdgeInputFileContentGet when the template cannot be used.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls InputFileGenResSec;
        /// <summary>
        /// Receives, for every object, the code and messages of the single batch-wide import
        /// execution.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls TCPBDataImportExecResSec;
        /// <summary>
        /// Set per object by TCPBDataImportLogFileParse from that object's block in the import log.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls TCPBDataImportEvalResSec;

        /// <summary>
        /// Null until Run creates it; InputFileGenForObject and TCPBDataImportExecute dereference
        /// it, so they depend on being called from Run or after it.
        /// </summary>
        MyAppl_DataSource_cls Datasource_Obj;

        /// <summary>
        /// Content of the import CSV in output order: template header lines first, then one filled
        /// data line per object in processing order.
        /// </summary>
        List<string> _CSVInputFileLines;

        private List<string> CSVInputFileLines
        {
            get { return _CSVInputFileLines; }
            set { _CSVInputFileLines = value; }
        }

        /// <summary>
        /// Objects whose properties were read successfully, keyed by ObjectFs_DPNE; Dictionary.Add
        /// throws on a second object with the same path, and that exception ends Run's stages
        /// through its catch.
        /// </summary>
        Dictionary<string, SolidEdge_cls> SolidEdgeObjects;
        /// <summary>
        /// Empty until the template has been read successfully, so a failed read is retried for the
        /// next object, while after success the header lines are collected only once and later
        /// objects reuse this line.
        /// </summary>
        string dataCsvLineToReplace;




        /// <summary>
        /// Registers the sections in stage order (property read, file generation, import execution,
        /// import evaluation), each with initial code "0", and starts with empty collections and no
        /// data source.
        /// </summary>
        public SolidEdgeTCImport_cls(ref CLAs_cls CLAs_Obj_p)
        {
            ResGroupDef = new JobManagerResultSections.ResultSecs_cls("AttrExtract", "0");
            PropsFromDBGetResSec = ResGroupDef.AddNewResultSection("PropsGet", "0", "np", false);
            InputFileGenResSec = ResGroupDef.AddNewResultSection("InputFileGen", "0", "np", false);
            TCPBDataImportExecResSec = ResGroupDef.AddNewResultSection("TCPBDataImportExec", "0", "np", false);
            TCPBDataImportEvalResSec = ResGroupDef.AddNewResultSection("TCPBDataImportEval", "0", "np", false);

            Datasource_Obj = null;

            CSVInputFileLines = new List<string>();
            SolidEdgeObjects = new Dictionary<string, SolidEdge_cls>();
            dataCsvLineToReplace = "";

            this.CLAs_Obj = CLAs_Obj_p;
            this.ResetToDefaultValues();
        }





        public void ResetToDefaultValues()
        {
        }





        /// <summary>
        /// All stages run inside one try, so an exception in any of them skips the remaining stages
        /// for every object; the result file is still written afterwards, so objects handled before
        /// the failure and those marked as unprocessed are reported.
        /// </summary>
        public JF_Return_cls Run(ref JF_Return_cls Return_Obj_pr)
        {
            //////////////////////////////////////////////////////////////////////////
            // get ds properties from db
            // generate TCPB data import input file for all JOBMGR-objects
            try
            {
                //////////////////////////////////////////////////////////////////////////
                // Create Datasource_Obj
                Datasource_Obj = new MyAppl_DataSource_cls("SETCImportDataSourceConnector", CLAGlobal.Instance.JobMgr_Settings_Obj.ServerSettings);

                // create result sec. definitions
                foreach (ObjectData_cls ObjectData in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    // Every object needs its own copy of the sections before generation starts,
                    // because ResSecGet on the Default group is used by all later steps to find
                    // them.
                    ObjectData.ProcessData_Obj.ResGroupCopyAdd(ref ResGroupDef, true, true);
                }

                // input file generation
                foreach (ObjectData_cls ObjectData in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    // A foreach iteration variable cannot be passed by ref in C#, so the reference
                    // is copied into a local; a reassignment inside the callee would change only
                    // this local, not the dictionary entry.
                    ObjectData_cls TempObjectData = ObjectData;

                    // main function
                    InputFileGenForObject(ref TempObjectData);
                }
                // Runs once for the whole batch after all objects, with no check of their results;
                // if every object failed, the CSV holds only the template header lines.
                TCPBDataImportExecute();
                //////////////////////////////////////////////////////////////////////////
            }




            //////////////////////////////////////////////////////////////////////////
            // Catch unexpected Exceptions
            catch (Exception ex)
            {
                // first catch unknown exceptions
                Return_Obj_pr.Ex = ex;
                // The same exception is passed for all objects together with the template group.
                SolidEdgeTools_cls.UnprocessedObjectsMark(ResGroupDef, ex);
            }
            //////////////////////////////////////////////////////////////////////////







            //////////////////////////////////////////////////////////////////////////
            // end function - create result file; its result is returned only when the run set no error
            JF_Return_cls Write_Obj = CLAGlobal.Instance.JobData2Result_Write();
            if (Return_Obj_pr.ResultIsEverythingOk) Return_Obj_pr = Write_Obj;

            // return finally value
            return Return_Obj_pr;
            //////////////////////////////////////////////////////////////////////////
        }



        /// <summary>
        /// Wraps the job object in a SolidEdge_cls, reads its properties from the JobMgr database,
        /// and then appends its filled CSV line; ProcessTimeStart is taken before the database read
        /// and is later compared with the named reference's TC modification date, so it must stay
        /// ahead of the import.
        /// </summary>
        public void InputFileGenForObject(ref ObjectData_cls ObjectData_p)
        {
            ///////////////////////////////////////////////////////////////////////
            // init step
            SolidEdge_cls SolidEdgeObj = new SolidEdge_cls(ref ObjectData_p);

            PrintMsg(PrintType_enum.DoPrint, "");
            PrintLine(PrintType_enum.DoPrint, '.');
            PrintObjectValue(PrintType_enum.DoPrint, "Start Solid Edge TCImportFile gen for", SolidEdgeObj.JobMgrObjectDataObj.ObjectCliName);
            PrintObjectValue(PrintType_enum.DoPrint, "Solid Edge File", SolidEdgeObj.JobMgrObjectDataObj.ObjectFs_DPNE);
            ///////////////////////////////////////////////////////////////////////



            ///////////////////////////////////////////////////////////////////////
            // Timestamp -- start
            SolidEdgeObj.JobMgrObjectDataObj.ProcessData_Obj.ProcessTimeStart = DateAndTime.Now;
            ///////////////////////////////////////////////////////////////////////




            ///////////////////////////////////////////////////////////////////////
            // input data collecting
            if (SolidEdgeObj.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.EntireResOK())
            {
                // message
                PrintMsg(PrintType_enum.DoPrint, "");
                // This step and the next one each check EntireResOK again, so a failure of an
                // earlier section, including one set while the sections were copied, skips both.
                PrintMsg(PrintType_enum.DoPrint, "Get Properties from JobMgr DB.");
                Pause();

                // get properties from jobmgr db
                JF_Return_cls Return_Obj_ProcessProps = Datasource_Obj.SolidEdgeDataGetFromJobMgrDB(ref SolidEdgeObj);

                // On failure the object is not added to SolidEdgeObjects, so only objects read
                // successfully can be looked up later in TCPBDataImportExecute; the code falls
                // back to 101 when the data source returned no code.
                if (Return_Obj_ProcessProps.ResultIsEverythingOk == false)
                {
                    // output of return and special things
                    PrintMsg(PrintType_enum.DoPrintERR, "Err on getting Solid Edge properties from DB");
                    JobManagerResultSections.ResultSec_cls ResSecStep = SolidEdgeObj.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(PropsFromDBGetResSec);
                    ResSecStep.ResCode = !string.IsNullOrEmpty(Return_Obj_ProcessProps.ResultCodeAsString) ? Return_Obj_ProcessProps.ResultCodeAsString : "101";
                    ResSecStep.ResMsg = "ERR";
                    ResSecStep.ResMsgExtendet.Append("ERR:method[SolidEdgeDataGetFromJobMgrDB]");
                    if (Return_Obj_ProcessProps.Ex != null)
                    {
                        PrintMsg(PrintType_enum.DoPrintEXC, Return_Obj_ProcessProps.Ex, "Exception on getting Solid Edge properties from JobMgr DB");
                    }
                }
                else
                {
                    // write result to result group default
                    SolidEdgeObj.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(PropsFromDBGetResSec).ResMsg = "OK";

                    // save to dict
                    SolidEdgeObjects.Add(SolidEdgeObj.JobMgrObjectDataObj.ObjectFs_DPNE, SolidEdgeObj);
                }

                // print the return value
                if (Return_Obj_ProcessProps.ExitMsgExist)
                {
                    // The exit message is printed whether the read succeeded or failed.
                    PrintMsg(PrintType_enum.DoPrint, Return_Obj_ProcessProps.ExitMsg);
                }

                // The prefix from the command-line arguments is set after the database read and
                // before the template fill, the cache file name and the log search, all of which
                // use ItemIDWithPrefix.
                SolidEdgeObj.SolidEdgeItemRevProps.ItemIDPrefix = CLAs_Obj.TCPBItemPrefix;
            }
            ///////////////////////////////////////////////////////////////////////




            ///////////////////////////////////////////////////////////////////////
            // input file content generation
            if (SolidEdgeObj.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.EntireResOK())
            {
                // message
                PrintMsg(PrintType_enum.DoPrint, "");
                PrintMsg(PrintType_enum.DoPrint, "TCPB data import - input file content create.");
                Pause();

                // Marked OK before the content is built; SolidEdgeInputFileContentGet overwrites
                // code and message if the template turns out to be missing, unreadable or without
                // a data line.
                SolidEdgeObj.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(InputFileGenResSec).ResMsg = "OK";


                //////////////////////////////////////////////////////////////////////////
                // get parse content
                SolidEdgeInputFileContentGet(ref SolidEdgeObj, CLAs_Obj.SolidEdgeImportTemplateFile_DPNE);
                //////////////////////////////////////////////////////////////////////////

            }
            ///////////////////////////////////////////////////////////////////////




            ///////////////////////////////////////////////////////////////////////
            // Timestamp -- end
            SolidEdgeObj.JobMgrObjectDataObj.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
            ///////////////////////////////////////////////////////////////////////



            ///////////////////////////////////////////////////////////////////////
            // end function
            PrintObjectValue(PrintType_enum.DoPrint, "End Solid Edge TCImportFile gen for", SolidEdgeObj.JobMgrObjectDataObj.ObjectCliName);
            ///////////////////////////////////////////////////////////////////////
        }




        /// <summary>
        /// Reads the template once per instance and splits it into header lines and the single data
        /// line, then fills a copy of the data line with this object's values and appends it; on
        /// codes 201 to 204 it returns before appending anything for this object.
        /// </summary>
        private void SolidEdgeInputFileContentGet(ref SolidEdge_cls SolidEdgeObj_p, string SolidEdgeImportTemplateFile_p)
        {
            #region "test if template exists"
            // Checked for every object, even after the template has been cached by an earlier one.
            if (!File.Exists(SolidEdgeImportTemplateFile_p))
            {
                SolidEdgeObj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(InputFileGenResSec).ResCode = "201";
                SolidEdgeObj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(InputFileGenResSec).ResMsg = "input template file not found";
                SolidEdgeObj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(InputFileGenResSec).ResMsgExtendet.Append("ERR:method[SolidEdgeInputFileGen]");
                PrintObjectValue(PrintType_enum.DoPrintERR, "TCPB data import csv file not found: ", SolidEdgeImportTemplateFile_p);
                return;
            }
            #endregion

            #region "get data csv template line to replace"
            // Only the first successful read fills the cache and the header lines; later calls go
            // straight to filling the cached data line.
            if (string.IsNullOrEmpty(dataCsvLineToReplace))
            {
                try
                {
                    // get file content
                    JF_FileProcessing_cls FileProcessing_Obj = new JF_FileProcessing_cls(SolidEdgeImportTemplateFile_p);
                    FileProcessing_Obj.FileReadAllText();
                    if (!FileProcessing_Obj.Result.ResultIsEverythingOk)
                    {
                        SolidEdgeObj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(InputFileGenResSec).ResCode = "204";
                        SolidEdgeObj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(InputFileGenResSec).ResMsg = "err on reading input csv file";
                        SolidEdgeObj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(InputFileGenResSec).ResMsgExtendet.Append("ERR:method[SolidEdgeInputFileGen]");
                        PrintObjectValue(PrintType_enum.DoPrintERR, "error on reading input csv file:", FileProcessing_Obj.Result.ErrMsg);
                        PrintObjectValue(PrintType_enum.DoPrintEXC, "exception:", FileProcessing_Obj.Result.Ex);
                        return;
                    }

                    // the last non-empty template line is the data line to replace
                    string LastInvalidLine = FileProcessing_Obj.ListOfString_LinesWithOutEmpty_TextLines[FileProcessing_Obj.ListOfString_LinesWithOutEmpty_TextLines.Count - 1];
                    // The data line is the last entry of the non-empty line list; if that entry
                    // holds only whitespace, code 202 is set and the cache stays empty.
                    if (!string.IsNullOrEmpty(LastInvalidLine.Trim()))
                    {
                        dataCsvLineToReplace = LastInvalidLine;
                        PrintObjectValue(PrintType_enum.DoPrint, "csv data line to replace: ", dataCsvLineToReplace);
                    }
                    else
                    {
                        SolidEdgeObj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(InputFileGenResSec).ResCode = "202";
                        SolidEdgeObj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(InputFileGenResSec).ResMsg = "csv data line to replace is empty";
                        SolidEdgeObj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(InputFileGenResSec).ResMsgExtendet.Append("ERR:method[SolidEdgeInputFileGen]");
                        PrintObjectValue(PrintType_enum.DoPrintERR, "csv data line to replace is empty, check csv input template file: ", FileProcessing_Obj.ListOfString_TextString);
                        return;
                    }

                    // cutting data csv input template file to line to replace
                    foreach (string ContentLine in FileProcessing_Obj.ListOfString_LinesWithOutEmpty_TextLines)
                    {
                        // Every line equal to the data line is left out, including any identical
                        // copy earlier in the template; all others keep their template order as
                        // the header of the output file.
                        if (!ContentLine.Equals(dataCsvLineToReplace))
                        {
                            CSVInputFileLines.Add(ContentLine);
                        }
                    }
                }
                catch (Exception ex)
                {
                    SolidEdgeObj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(InputFileGenResSec).ResCode = "203";
                    SolidEdgeObj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(InputFileGenResSec).ResMsg = "ex on reading input csv file";
                    SolidEdgeObj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(InputFileGenResSec).ResMsgExtendet.Append("ERR:method[SolidEdgeInputFileGen]");
                    PrintObjectValue(PrintType_enum.DoPrintERR, "exception on reading input csv file:", SolidEdgeImportTemplateFile_p);
                    PrintObjectValue(PrintType_enum.DoPrintERR, "exception:", ex);
                    return;
                }


            }
            #endregion

            #region "insert values in data template to replace"

            // Works on the cached template line, so each object starts again from the unfilled
            // placeholders.
            string ReplacedDataCsvTemplateLine = FillGitterVar(textToReplace_p: dataCsvLineToReplace, SolidEdgeObj_p: ref SolidEdgeObj_p);

            // remove unused variables
            string[] SplitArray = dataCsvLineToReplace.Split(CLAs_Obj.TCPBInputCsvFileDelimiter);
            // Placeholders still present after the fill are blanked: with delimiter ';' and
            // template line "#ItemID#;#Foo#;x", where ItemID fills to "123" and Foo matches no
            // property, the filled line "123;#Foo#;x" becomes "123;;x", which keeps the field
            // count.
            for (int i = 0; i <= SplitArray.Length - 1; i++)
            {
                string SplitEntry = SplitArray[i];
                // Only whole template fields that start and end with '#' count as placeholders, so
                // a field such as "a#B#" is never blanked; Contains is case-sensitive, unlike the
                // fill.
                if (ReplacedDataCsvTemplateLine.Contains(SplitEntry) && SplitEntry.StartsWith("#") && SplitEntry.EndsWith("#"))
                {
                    ReplacedDataCsvTemplateLine = ReplacedDataCsvTemplateLine.Replace(SplitEntry, "");
                }
            }

            PrintObjectValue(PrintType_enum.DoPrint, $"CSV data {SolidEdgeObj_p.JobMgrObjectDataObj.ObjectCliName}:", ReplacedDataCsvTemplateLine);

            // Appended after the header lines and after the lines of earlier objects.
            CSVInputFileLines.Add(ReplacedDataCsvTemplateLine);
            #endregion
        }





        /// <summary>
        /// Uses reflection over the public properties of SolidEdgeProperties_cls and then
        /// SolidEdge_IR_Properties_cls and replaces each "#PropertyName#" in the text with that
        /// property's value from the given object, matching names case-insensitively.
        /// </summary>
        private string FillGitterVar(string textToReplace_p, ref SolidEdge_cls SolidEdgeObj_p)
        {
            // result
            string textWithReplaceVars = textToReplace_p;

            // solid edge properties
            PropertyInfo[] properties = typeof(SolidEdgeProperties_cls).GetProperties();
            // A property that throws, or whose value is null so that ToString throws, is skipped
            // by the empty catch; its placeholder stays in the text and is blanked by the removal
            // loop of the caller.
            foreach (PropertyInfo propertyItem in properties)
            {
                try
                {
                    // check if prop type is generic type
                    if (propertyItem.PropertyType == typeof(DateTime?))
                    {
                        // Null nullable dates are skipped without an exception, which leaves their
                        // placeholder for the caller's removal loop.
                        if (propertyItem.GetValue(SolidEdgeObj_p.SolidEdgeProperties) != null)
                        {
                            DateTime tempDate = Conversions.ToDate(propertyItem.GetValue(SolidEdgeObj_p.SolidEdgeProperties));
                            // Dates are written as two-digit day, two-digit month and four-digit
                            // year separated by dots; the time part is dropped.
                            textWithReplaceVars = this.CaseInsesitiveReplace(textWithReplaceVars, $"#{propertyItem.Name}#", tempDate.ToString("dd.MM.yyyy"), StringComparison.CurrentCultureIgnoreCase);
                        }
                    }
                    // default
                    else
                    {
                        // All other property types use their ToString, so number and date formats
                        // depend on the current culture.
                        textWithReplaceVars = this.CaseInsesitiveReplace(textWithReplaceVars, $"#{propertyItem.Name}#", propertyItem.GetValue(SolidEdgeObj_p.SolidEdgeProperties).ToString(), StringComparison.CurrentCultureIgnoreCase);
                    }
                }
                catch (Exception)
                {
                }
            }

            // item rev properties
            PropertyInfo[] ItemRevProps = typeof(SolidEdge_IR_Properties_cls).GetProperties();
            // Runs after the first loop, so when both property classes have a property with the
            // same name, the value from SolidEdgeProperties wins because its placeholder is
            // already gone.
            foreach (PropertyInfo ItemRevPropsItem in ItemRevProps)
            {
                try
                {
                    // check if prop type is generic type
                    if (ItemRevPropsItem.PropertyType == typeof(DateTime?))
                    {
                        if (ItemRevPropsItem.GetValue(SolidEdgeObj_p.SolidEdgeItemRevProps) != null)
                        {
                            DateTime tempDate = Conversions.ToDate(ItemRevPropsItem.GetValue(SolidEdgeObj_p.SolidEdgeItemRevProps));
                            textWithReplaceVars = this.CaseInsesitiveReplace(textWithReplaceVars, $"#{ItemRevPropsItem.Name}#", tempDate.ToString("dd.MM.yyyy"), StringComparison.CurrentCultureIgnoreCase);
                        }
                    }
                    // default
                    else
                    {
                        textWithReplaceVars = this.CaseInsesitiveReplace(textWithReplaceVars, $"#{ItemRevPropsItem.Name}#", ItemRevPropsItem.GetValue(SolidEdgeObj_p.SolidEdgeItemRevProps).ToString(), StringComparison.CurrentCultureIgnoreCase);
                    }
                }
                catch (Exception)
                {
                }
            }

            // return
            return textWithReplaceVars;
        }



        /// <summary>
        /// Replaces all occurrences of a specified string in this instance, using the specified culture and case sensitivity.
        /// </summary>
        /// <param name="s"> A <see cref="string"/> containing the existing <see cref="string"/>. </param>
        /// <param name="oldValue"> A <see cref="string"/> to be replaced. </param>
        /// <param name="newValue"> A <see cref="string"/> to replace all occurrences of <paramref name="oldValue"/>. </param>
        /// <param name="comparisonType"> A <see cref="StringComparison"/> that defines the search culture, case, and sort rules. </param>
        /// <returns> A <see cref="string"/>. </returns>
        private string CaseInsesitiveReplace(string s, string oldValue, string newValue, StringComparison comparisonType)
        {
            // A null or empty input gives an empty string rather than null.
            if (string.IsNullOrEmpty(s))
                return string.Empty;

            // Without this guard an empty oldValue would be found at pos on every pass, and pos
            // would never advance.
            if (string.IsNullOrEmpty(oldValue))
                return s;

            // The initial capacity is capped at 4096 characters; the builder grows beyond that as
            // needed.
            var result = new StringBuilder(Math.Min(4096, s.Length));
            int pos = 0;

            while (true)
            {
                // Searches the original string, so text from newValue is never searched again; for
                // s "a#Name#b", oldValue "#name#" and newValue "X", a match at index 1 appends "a"
                // and "X", pos becomes 7, the next search fails, and "b" completes "aXb".
                int i = s.IndexOf(oldValue, pos, comparisonType);
                if (i < 0)
                    break;

                // Copies the unchanged text between the previous match end and this match.
                result.Append(s, pos, i - pos);
                result.Append(newValue);

                // Skips past the whole match, so overlapping occurrences are not replaced twice.
                pos = i + oldValue.Length;
            }

            // Appends the tail after the last match, or the whole string when nothing matched.
            result.Append(s, pos, s.Length - pos);
            return result.ToString();
        }






        /// <summary>
        /// Writes the collected CSV lines to JobTemp, runs the import program once, and saves its
        /// output. The outcome is recorded in a standalone section that is then copied into every
        /// object. For each object still OK, the method parses the log, gets TC data, checks it
        /// against the object and writes the PUIDs back.
        /// </summary>
        private void TCPBDataImportExecute()
        {
            PrintMsg(PrintType_enum.DoPrint, "");
            PrintMsg(PrintType_enum.DoPrint, "TCPB data import execute.");
            Pause();

            ////////////////////////////////////////////////////////////////////////
            // create TCPB JobTemp directory for input, cmd and log files
            string TCPBDirForLogfiles = Path.Combine(CLAGlobal.Instance.JobRoot_DP, "JobTemp");
            // A failed directory creation is only printed; the following file write then fails and
            // sets code 301 or 302 in the step section.
            if (Directory.Exists(TCPBDirForLogfiles) == false)
            {
                try
                {
                    Directory.CreateDirectory(TCPBDirForLogfiles);
                }
                catch (Exception ex)
                {
                    PrintMsg(PrintType_enum.DoPrintEXC, ex, string.Format("EXCEPTION on creating dir [{0}]", TCPBDirForLogfiles));
                }
            }

            // create result section
            JobManagerResultSections.ResultSec_cls ResSecStep = new JobManagerResultSections.ResultSec_cls("tcpbDataImportExec", "0", "OK", false);
            ////////////////////////////////////////////////////////////////////////




            ////////////////////////////////////////////////////////////////////////
            // generate input csv file for input data dropping
            string TCPB_CsvDrop_InputFileDPNE = Path.Combine(TCPBDirForLogfiles, "01-TCPBDataImport_InputFile" + ParsePath_E(CLAs_Obj.SolidEdgeImportTemplateFile_DPNE));
            // Working files are numbered 01 to 04 by creation order: the input file takes what
            // ParsePath_E returns for the template path as its suffix, and the log path is passed
            // to the program with -log.
            string TCPB_CsvDrop_InputFileLogFileDPNE = Path.Combine(TCPBDirForLogfiles, "02-TCPBDataImport.log");
            string TCPB_CsvDrop_InputFileLogFileContent = "";
            try
            {
                // create csv input file
                JF_FileProcessing_cls InputFile = new JF_FileProcessing_cls(TCPB_CsvDrop_InputFileDPNE);
                InputFile.ListOfString_AddRange(CSVInputFileLines);
                InputFile.FileWriteAllText(false);
                // error handling
                if (!InputFile.Result.ResultIsEverythingOk)
                {
                    // This check and the existence check below can both fire; the later one then
                    // overwrites the code with 303.
                    ResSecStep.ResCode = "301";
                    ResSecStep.ResMsg = "err on writing cs input file";
                    ResSecStep.ResMsgExtendet.Append("ERR:method[TCPBDataImportExecute]");
                    PrintObjectValue(PrintType_enum.DoPrintERR, "Err on writing csv input file", TCPB_CsvDrop_InputFileDPNE);
                    PrintObjectValue(PrintType_enum.DoPrintERR, "Error message: ", InputFile.Result.ErrMsg);
                    PrintObjectValue(PrintType_enum.DoPrintERR, "Ex message: ", InputFile.Result.Ex);
                }

                // error handling
                if (!File.Exists(TCPB_CsvDrop_InputFileDPNE))
                {
                    ResSecStep.ResCode = "303";
                    ResSecStep.ResMsg = "err csv input file not found";
                    ResSecStep.ResMsgExtendet.Append("ERR:method[TCPBDataImportExecute]");
                    PrintObjectValue(PrintType_enum.DoPrintERR, "err csv input file not found", TCPB_CsvDrop_InputFileDPNE);
                }
            }
            catch (Exception ex)
            {
                ResSecStep.ResCode = "302";
                ResSecStep.ResMsg = "err on writing csv input file";
                ResSecStep.ResMsgExtendet.Append("ERR:method[TCPBDataImportExecute]");
                PrintMsg(PrintType_enum.DoPrintEXC, ex, "Err on writing csv input file" + TCPB_CsvDrop_InputFileDPNE);
            }
            ////////////////////////////////////////////////////////////////////////




            ////////////////////////////////////////////////////////////////////////
            // execute tcpb data import
            if (ResSecStep.ResOk)
            {
                ///////////////////////////////////////////////////////////////////////
                // set up cmd args
                string dataImportShellExecArgs = CLAs_Obj.ShellExecArguments_tcpbDataImport.Trim("'"[0]);
                // The configured arguments lose leading and trailing single quotes and are placed
                // between the generated parts: "'-x=1'" becomes "-input=<csv> -log=<log> -x=1"
                // followed by the quoted -u, -p and -g values from CLAGlobal.
                dataImportShellExecArgs = string.Format("-input={0} -log={1} ", TCPB_CsvDrop_InputFileDPNE, TCPB_CsvDrop_InputFileLogFileDPNE) + dataImportShellExecArgs;
                // The -u, -p and -g values are wrapped in double quotes so that values with spaces
                // stay one argument.
                dataImportShellExecArgs = dataImportShellExecArgs + string.Format(@" -u=""{0}"" -p=""{1}"" -g=""{2}""", CLAGlobal.Instance.u, CLAGlobal.Instance.p, CLAGlobal.Instance.g);
                // execute
                string StdOut = "";
                string ErrOut = "";
                // The limit is configured in minutes and passed in whole milliseconds: 30 minutes
                // gives 1800000.
                TimeSpan Duration_tspan = TimeSpan.FromMinutes(CLAs_Obj.ShellExecMaxDuration_min_tcpbDataImport);
                string shellExecStdOut = Path.Combine(TCPBDirForLogfiles, "03-CmdJobLog.txt");
                string shellExecErrOut = Path.Combine(TCPBDirForLogfiles, "04-CmdErrorOutputLog.txt");
                JF_Return_cls Return_Obj = new JF_Return_cls();
                try
                {
                    bool CallFromApplExitForceFlag = true;
                    Return_Obj = ShellExecute(
                        sActionName_p: "TCPB data import",
                        CmdExeDPNE_p: CLAs_Obj.ShellExecProg_DPNE_tcpbDataImport,
                        CmdLineArgWhole: dataImportShellExecArgs,
                        blnWaitingForExit: ref CallFromApplExitForceFlag,
                        CMDOut: ref StdOut,
                        CMDError: ref ErrOut,
                        ShellDurationMaxInMilliSec: (int)Math.Round(Math.Floor(Duration_tspan.TotalMilliseconds)),
                        StartFolderDPN_p: null);
                    // A non-zero result code becomes the step's code, so it is copied into every
                    // object's execution section.
                    if (Return_Obj.ResultCode != 0)
                    {
                        ResSecStep.ResCode = Return_Obj.ResultCode.ToString();
                        ResSecStep.ResMsg = "error executing tcpb data import";
                        ResSecStep.ResMsgExtendet.Append("ERR:method[TCPBDataImportExecute]");
                    }
                }
                catch (Exception ex)
                {
                    ResSecStep.ResCode = "311";
                    ResSecStep.ResMsg = "ex on executing tcpb data import";
                    ResSecStep.ResMsgExtendet.Append("ERR:method[TCPBDataImportExecute]");
                    PrintMsg(PrintType_enum.DoPrintEXC, ex, "exception on executing tcpb data import: ");
                }


                try
                {
                    // Output is appended, not overwritten, so these logs collect output from every
                    // run that uses the same JobRoot; they are written even when the execution
                    // threw, in which case the captured text may be empty.
                    File.AppendAllText(shellExecStdOut, StdOut);
                }
                catch (Exception ex)
                {
                    PrintMsg(PrintType_enum.DoPrintERR, string.Format("Error on writing file: {0}", shellExecStdOut));
                    PrintMsg(PrintType_enum.DoPrintEXC, ex.Message);
                }
                try
                {
                    File.AppendAllText(shellExecErrOut, ErrOut);
                }
                catch (Exception ex)
                {
                    PrintMsg(PrintType_enum.DoPrintERR, string.Format("Error on writing file: {0}", shellExecErrOut));
                    PrintMsg(PrintType_enum.DoPrintEXC, ex.Message);
                }


                // get log file content
                if (ResSecStep.ResOk && File.Exists(TCPB_CsvDrop_InputFileLogFileDPNE))
                {
                    try
                    {
                        // get file content
                        JF_FileProcessing_cls FileProcessing_PSF_Obj = new JF_FileProcessing_cls(TCPB_CsvDrop_InputFileLogFileDPNE);
                        FileProcessing_PSF_Obj.FileReadAllText();
                        // The whole log text is kept and searched once per object; it stays empty
                        // when the log was not read.
                        TCPB_CsvDrop_InputFileLogFileContent = FileProcessing_PSF_Obj.ListOfString_TextString;
                    }
                    catch (Exception ex)
                    {
                        ResSecStep.ResCode = "313";
                        ResSecStep.ResMsg = "ex on reading tcpb data import log file";
                        ResSecStep.ResMsgExtendet.Append("ERR:method[TCPBDataImportExecute]");
                        PrintMsg(PrintType_enum.DoPrintEXC, ex, "ex on reading tcpb data import log file" + TCPB_CsvDrop_InputFileLogFileDPNE);
                    }
                }
                else
                {
                    // Code 312 is set whenever the step was not OK at this point or the log file
                    // is missing.
                    ResSecStep.ResCode = "312";
                    ResSecStep.ResMsg = "err tcpb data import log does not exist";
                    ResSecStep.ResMsgExtendet.Append("ERR:method[TCPBDataImportExecute]");
                    PrintObjectValue(PrintType_enum.DoPrintERR, "Err tcpb data import log does not exist ", TCPB_CsvDrop_InputFileLogFileDPNE);
                }
            }
            ////////////////////////////////////////////////////////////////////////





            ////////////////////////////////////////////////////////////////////////
            // evaluate everything
            // evaluate log file
            foreach (ObjectData_cls ObjectData in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                ///////////////////////////////////////////////////////////////////////
                // write global ResSecs into section
                JobManagerResultSections.ResultSec_cls ResSecExec = ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TCPBDataImportExecResSec);
                // The batch-wide outcome is copied into each object, so one failed import
                // execution marks every object.
                ResSecExec.ResCode = ResSecStep.ResCode;
                ResSecExec.ResMsg = ResSecStep.ResMsg;
                ResSecExec.ResMsgExtendet = ResSecStep.ResMsgExtendet;
                ResSecExec.ResHasWRN = ResSecStep.ResHasWRN;
                ///////////////////////////////////////////////////////////////////////

                ///////////////////////////////////////////////////////////////////////
                // write specific ResSecs into section
                if (ObjectData.ProcessData_Obj.ResGroups.Default.EntireResOK())
                {
                    //////////////////////////////////////////////////////////////////////
                    // eval data import statements
                    SolidEdge_cls SolidEdgeObj = SolidEdgeObjects[ObjectData.ObjectFs_DPNE];
                    // The lookup relies on objects failing the database read not reaching this
                    // point, because only successful reads were added to SolidEdgeObjects.
                    this.TCPBDataImportLogFileParse(ref SolidEdgeObj, TCPB_CsvDrop_InputFileLogFileContent);

                    //////////////////////////////////////////////////////////////////////
                    // if creation is successful -> write props to dataset
                    if (ObjectData.ProcessData_Obj.ResGroups.Default.EntireResOK())
                    {
                        ///////////////////////////////////////////////////////////////////////
                        // dataset directory for data
                        string dataSetDirForData = Path.Combine(CLAGlobal.Instance.JobRoot_DP, "JobTemp", "TCData");
                        // A creation failure is ignored here.
                        if (Directory.Exists(dataSetDirForData) == false)
                        {
                            try
                            {
                                Directory.CreateDirectory(dataSetDirForData);
                            }
                            catch (Exception)
                            {
                            }
                        }
                        // Cache file named from item, revision and version: ItemIDWithPrefix
                        // "P100", RevID "A", sequence 1 and type "X" give "P100_A_1_X.xml";
                        // because the file stays in JobTemp/TCData, a later object or run with the
                        // same key reads it instead of querying the database.
                        string dataSetDirForData_filename = Path.Combine(dataSetDirForData
                            , string.Format("{0}_{1}_{2}_{3}.xml", SolidEdgeObj.SolidEdgeItemRevProps.ItemIDWithPrefix, SolidEdgeObj.SolidEdgeItemRevProps.RevID, SolidEdgeObj.SolidEdgeItemRevProps.ItemVersionSequence, SolidEdgeObj.SolidEdgeItemRevProps.ItemVersionType));
                        ///////////////////////////////////////////////////////////////////////

                        ///////////////////////////////////////////////////////////////////////
                        // get TC data for item
                        I_IR_BOM_DS_Info_cls Item_I_IR_BOM_DS_Obj = null;
                        // The database is queried only when no cache file exists for this key.
                        if (!File.Exists(dataSetDirForData_filename))
                        {
                            ///////////////////////////////////////////////////////////////////////
                            // object data objects init
                            Item_I_IR_BOM_DS_Obj = new I_IR_BOM_DS_Info_cls();
                            Item_I_IR_BOM_DS_Obj.ItemID = SolidEdgeObj.SolidEdgeItemRevProps.ItemIDWithPrefix;

                            JF_Stopwatchs_cls TCDatSW = new JF_Stopwatchs_cls("");
                            TCDatSW.ResetToDefaultValue();
                            // The site definition for the extract site selects the database
                            // provider that creates the parameters.
                            SiteDef_cls SiteDefObj = CLAGlobal.Instance.GetSiteDefObj(CLAGlobal.Instance.extract_FromSiteID);

                            ///////////////////////////////////////////////////////////////////////
                            // version parameters for the custom sql
                            List<DbParameter> CustomBOMSQLParameters = new List<DbParameter>();

                            // Version sequence and type go to the custom SQL as named parameters
                            // pas4version and pas4versionType.
                            DbParameter param4 = TcDatabase.GetProviderFactory(SiteDefObj).CreateParameter();
                            param4.ParameterName = "pas4version";
                            param4.Value = SolidEdgeObj.SolidEdgeItemRevProps.ItemVersionSequence;
                            CustomBOMSQLParameters.Add(param4);

                            DbParameter param5 = TcDatabase.GetProviderFactory(SiteDefObj).CreateParameter();
                            param5.ParameterName = "pas4versionType";
                            param5.Value = SolidEdgeObj.SolidEdgeItemRevProps.ItemVersionType;
                            CustomBOMSQLParameters.Add(param5);

                            // The same list is also stored globally in CLAGlobal and passed
                            // directly to the extract call below.
                            CLAGlobal.Instance.CustomBOMImpreciseSQLParameters = CustomBOMSQLParameters;
                            ////////////////////////////////////////////////////////////////////////

                            ////////////////////////////////////////////////////////////////////////
                            // get tc data for item
                            JobManagerResultSections.ResultSec_cls ResSec1_Obj = I_IR_BOM_DS_extract_cls.DataFromTCDBGet(ref Item_I_IR_BOM_DS_Obj, ref TCDatSW, CLAGlobal.Instance.extract_FromSiteID, "", CLAs_Obj.CustomItemIRDataSQLFile, CustomBOMSQLParameters);
                            // The extract result becomes a section of the object's Default group,
                            // so its failure fails the object.
                            ObjectData.ProcessData_Obj.ResGroups.Default.AddResultSection(ResSec1_Obj);

                            if (!ObjectData.ProcessData_Obj.ResGroups.Default.EntireResOK())
                            {
                                // Skips to the next object before the XML is saved, so a failed
                                // extract is never cached.
                                continue;
                            }
                            // Saved only after a successful extract, so the next object with the
                            // same key reads this file.
                            Item_I_IR_BOM_DS_Obj.SaveAsXml(dataSetDirForData_filename);
                            ////////////////////////////////////////////////////////////////////////
                        }
                        else
                        {
                            // read data from file
                            Item_I_IR_BOM_DS_Obj = I_IR_BOM_DS_Info_cls.ReadFromXml(dataSetDirForData_filename);
                        }
                        ///////////////////////////////////////////////////////////////////////

                        ///////////////////////////////////////////////////////////////////////
                        // check TC data against the Solid Edge data
                        JobManagerResultSections.ResultSec_cls TCCheckResultSec = new JobManagerResultSections.ResultSec_cls("TCCheck", "0", "OK", false);
                        // A fresh TCCheck section starts as OK; the checks below run as one chain,
                        // and only the first mismatch is recorded with its code (401, 403, 404,
                        // 407, 408, 409, 410 or 411).
                        ObjectData.ProcessData_Obj.ResGroups.Default.AddResultSection(TCCheckResultSec);

                        // item check
                        if (!Item_I_IR_BOM_DS_Obj.ItemID.Equals(SolidEdgeObj.SolidEdgeItemRevProps.ItemIDWithPrefix))
                        {
                            // Item IDs are compared with Equals, which is ordinal and
                            // case-sensitive.
                            JobManagerResultSections.ResultSec_cls ResSec = ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TCCheckResultSec);
                            ResSec.ResCode = "401";
                            ResSec.ResMsg = "ERR";
                            ResSec.ResMsgExtendet.Append("ItemID different" + string.Format(" TC[{0}] SE[{1}]", Item_I_IR_BOM_DS_Obj.ItemID, SolidEdgeObj.SolidEdgeItemRevProps.ItemIDWithPrefix));
                            PrintMsg(PrintType_enum.DoPrintERR, ResSec.ResMsgExtendet.ToString());
                            ResSec = null;
                        }
                        else if (string.CompareOrdinal(Item_I_IR_BOM_DS_Obj.ItemCreationUser ?? "", SolidEdgeObj.SolidEdgeItemRevProps.ItemOwningUser ?? "") != 0)
                        {
                            // The TC creation user of the item is compared ordinally with the
                            // owning user of the object, where null counts as empty on both sides.
                            JobManagerResultSections.ResultSec_cls ResSec = ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TCCheckResultSec);
                            ResSec.ResCode = "403";
                            ResSec.ResMsg = "ERR";
                            ResSec.ResMsgExtendet.Append("Item OwningUser different" + string.Format(" TC[{0}] SE[{1}]", Item_I_IR_BOM_DS_Obj.ItemCreationUser, SolidEdgeObj.SolidEdgeItemRevProps.ItemOwningUser));
                            PrintMsg(PrintType_enum.DoPrintERR, ResSec.ResMsgExtendet.ToString());
                            ResSec = null;
                        }
                        else
                        {
                            // item rev check
                            ItemRev_Info_cls tempItemRev = (from ref_ in Item_I_IR_BOM_DS_Obj.ItemRevInfos where ref_.RevId.Equals(SolidEdgeObj.SolidEdgeItemRevProps.RevID) select ref_).FirstOrDefault();
                            // FirstOrDefault gives null when no revision has a RevId equal,
                            // case-sensitively, to the object's RevID.
                            if (tempItemRev == null)
                            {
                                JobManagerResultSections.ResultSec_cls ResSec = ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TCCheckResultSec);
                                ResSec.ResCode = "404";
                                ResSec.ResMsg = "ERR";
                                ResSec.ResMsgExtendet.Append("ItemRev does not exist" + string.Format(" TC[] SE[{0}/{1}]", SolidEdgeObj.SolidEdgeItemRevProps.ItemID, SolidEdgeObj.SolidEdgeItemRevProps.RevID));
                                PrintMsg(PrintType_enum.DoPrintERR, ResSec.ResMsgExtendet.ToString());
                                ResSec = null;
                            }
                            else if (string.CompareOrdinal(tempItemRev.ItemRevCreationUser ?? "", SolidEdgeObj.SolidEdgeItemRevProps.RevOwningUser ?? "") != 0)
                            {
                                // Like the item check, the revision creation user is compared
                                // ordinally with the revision owning user, with null counted as
                                // empty.
                                JobManagerResultSections.ResultSec_cls ResSec = ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TCCheckResultSec);
                                ResSec.ResCode = "407";
                                ResSec.ResMsg = "ERR";
                                ResSec.ResMsgExtendet.Append("ItemRev OwningUser different" + string.Format(" TC[{0}] SE[{1}]", tempItemRev.ItemRevCreationUser, SolidEdgeObj.SolidEdgeItemRevProps.RevOwningUser));
                                PrintMsg(PrintType_enum.DoPrintERR, ResSec.ResMsgExtendet.ToString());
                                ResSec = null;
                            }
                            else
                            {
                                // dataset existence check
                                Dataset_Info_cls dataset = (from ref_ in tempItemRev.DatasetInfos where ref_.DatasetCLIName.ToLower().Equals(SolidEdgeObj.SolidEdgeDatasetCLIName.ToLower()) select ref_).FirstOrDefault();
                                // Dataset names are matched ignoring case by lowering both sides.
                                if (dataset == null)
                                {
                                    JobManagerResultSections.ResultSec_cls ResSec = ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TCCheckResultSec);
                                    ResSec.ResCode = "408";
                                    ResSec.ResMsg = "ERR";
                                    ResSec.ResMsgExtendet.Append("Dataset does not exist" + string.Format(" TC[] SE[{0}]", SolidEdgeObj.SolidEdgeDatasetCLIName.ToLower()));
                                    PrintMsg(PrintType_enum.DoPrintERR, ResSec.ResMsgExtendet.ToString());
                                    ResSec = null;
                                }
                                else
                                {
                                    // named ref file existence check
                                    NamedRef_Info_cls namedRef = (from ref_ in dataset.NamedRefInfos
                                                                  where ref_.NamedRefDatasetCLIName.ToLower().Equals(SolidEdgeObj.SolidEdgeDatasetCLIName.ToLower()) & ref_.NamedRefFileName_NE.ToLower().Equals(SolidEdgeObj.SolidEdgeProperties.File_NE.ToLower())
                                                                  select ref_).FirstOrDefault();
                                    // A named reference must match both the dataset name and the
                                    // object's file name, each compared in lower case.
                                    if (namedRef == null)
                                    {
                                        JobManagerResultSections.ResultSec_cls ResSec = ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TCCheckResultSec);
                                        ResSec.ResCode = "409";
                                        ResSec.ResMsg = "ERR";
                                        ResSec.ResMsgExtendet.Append("NamedRef does not exist" + string.Format(" TC[] SE[{0} {1}]", SolidEdgeObj.SolidEdgeDatasetCLIName.ToLower(), SolidEdgeObj.SolidEdgeProperties.File_NE));
                                        PrintMsg(PrintType_enum.DoPrintERR, ResSec.ResMsgExtendet.ToString());
                                        ResSec = null;
                                    }
                                    else if (DateTime.Compare(namedRef.NamedRefLastModDate, ObjectData.ProcessData_Obj.ProcessTimeStart) < 0)
                                    {
                                        // A named reference last modified before ProcessTimeStart
                                        // was set for this object was not updated by this import,
                                        // so it fails with 410 even when its content matches.
                                        JobManagerResultSections.ResultSec_cls ResSec = ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TCCheckResultSec);
                                        ResSec.ResCode = "410";
                                        ResSec.ResMsg = "ERR";
                                        ResSec.ResMsgExtendet.Append("NamedRef LastModDate in TC to old" + string.Format(" TC[{0}] SE[{1}]", namedRef.NamedRefLastModDate, ObjectData.ProcessData_Obj.ProcessTimeStart));
                                        PrintMsg(PrintType_enum.DoPrintERR, ResSec.ResMsgExtendet.ToString());
                                        ResSec = null;
                                    }
                                    else if (string.CompareOrdinal(namedRef.NamedRefFileHashCode ?? "", SolidEdgeObj.SolidEdgeProperties.FileHashCode ?? "") != 0)
                                    {
                                        // Hashes are compared ordinally, with null counted as
                                        // empty on both sides.
                                        JobManagerResultSections.ResultSec_cls ResSec = ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TCCheckResultSec);
                                        ResSec.ResCode = "411";
                                        ResSec.ResMsg = "ERR";
                                        ResSec.ResMsgExtendet.Append("NamedRef file hash code is different" + string.Format(" TC[{0}] SE[{1}]", namedRef.NamedRefFileHashCode, SolidEdgeObj.SolidEdgeProperties.FileHashCode));
                                        PrintMsg(PrintType_enum.DoPrintERR, ResSec.ResMsgExtendet.ToString());
                                        ResSec = null;
                                    }
                                    else if (ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TCCheckResultSec).ResOk)
                                    {
                                        // Reached only when every earlier check passed; the PUIDs
                                        // of the matched TC objects are set on the object's
                                        // properties before the data source writes them back.
                                        SolidEdgeObj.SolidEdgeProperties.ItemPUID = Item_I_IR_BOM_DS_Obj.ItemPUID;
                                        SolidEdgeObj.SolidEdgeProperties.ItemRevPUID = tempItemRev.ItemRevPUID;
                                        SolidEdgeObj.SolidEdgeProperties.DatasetPUID = dataset.DatasetPUID;
                                        SolidEdgeObj.SolidEdgeProperties.NamedRefPUID = namedRef.NamedRefPUID;
                                        JF_Return_cls Return_UpdatePUIDs = Datasource_Obj.SolidEdge_ExternalData_tblUpdatePUIDs(ref SolidEdgeObj);
                                        if (Return_UpdatePUIDs.ResultIsEverythingOk == false)
                                        {
                                            // output of return and special things
                                            PrintMsg(PrintType_enum.DoPrintERR, "Err on updating Solid Edge PUIDs in DB");
                                            JobManagerResultSections.ResultSec_cls ResSecStep_UpdatePUIDs = ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TCCheckResultSec);
                                            // A write-back failure uses the data source's code, or
                                            // 412 when it gave none, in the TCCheck section.
                                            ResSecStep_UpdatePUIDs.ResCode = !string.IsNullOrEmpty(Return_UpdatePUIDs.ResultCodeAsString) ? Return_UpdatePUIDs.ResultCodeAsString : "412";
                                            ResSecStep_UpdatePUIDs.ResMsg = "ERR";
                                            ResSecStep_UpdatePUIDs.ResMsgExtendet.Append("ERR:method[SolidEdge_ExternalData_tblUpdatePUIDs]");
                                            if (Return_UpdatePUIDs.Ex != null)
                                            {
                                                PrintMsg(PrintType_enum.DoPrintEXC, Return_UpdatePUIDs.Ex, "Exception on updating Solid Edge PUIDs in DB");
                                            }
                                        }

                                        // print the return value
                                        if (Return_UpdatePUIDs.ExitMsgExist)
                                        {
                                            // The exit message is printed whether the write-back
                                            // succeeded or failed.
                                            PrintMsg(PrintType_enum.DoPrint, Return_UpdatePUIDs.ExitMsg);
                                        }
                                    }
                                }

                            }
                        }
                        ///////////////////////////////////////////////////////////////////////
                    }
                    //////////////////////////////////////////////////////////////////////
                }
                ///////////////////////////////////////////////////////////////////////
            }
            ////////////////////////////////////////////////////////////////////////
        }



        /// <summary>
        /// Evaluates the TCPB data import result
        /// </summary>
        private void TCPBDataImportLogFileParse(ref SolidEdge_cls SolidEdgeObj_p, string LogFileContent_p)
        {
            PrintMsg(PrintType_enum.DoPrint, "");
            PrintMsg(PrintType_enum.DoPrint, "TCPB data import log file parse.");
            Pause();

            PrintObjectValue(PrintType_enum.DoPrint, "Start tcpb log file parsing for", SolidEdgeObj_p.JobMgrObjectDataObj.ObjectCliName);
            PrintObjectValue(PrintType_enum.DoPrint, "Solid Edge File", SolidEdgeObj_p.JobMgrObjectDataObj.ObjectFs_DPNE);

            // Dataset name as it appears in the log: ItemIDWithPrefix "P100" and RevID "A" give
            // "P100/A".
            string DatasetCLIName = string.Format("{0}/{1}", SolidEdgeObj_p.SolidEdgeItemRevProps.ItemIDWithPrefix, SolidEdgeObj_p.SolidEdgeItemRevProps.RevID);
            // The file path is escaped so that its backslashes and dots match literally.
            string regEx_SolidEdgeObjFilePathName = Regex.Escape(SolidEdgeObj_p.SolidEdgeProperties.File_DPNE);
            string regEx_Comm = Regex.Escape(string.Format("CREATE/UPDATE DATASET {0} ({1})", DatasetCLIName, SolidEdgeObj_p.SolidEdgeProperties.DSObjectType));
            // With dataset "P100/A", type "T" and file "C:\d\a.par", the pattern matches
            // "CREATE/UPDATE DATASET P100/A (T)", then, lazily, the file path, then the first
            // following "--- P100/A : ERROR" or "--- P100/A : SUCCESS"; Singleline lets '.' cross
            // line breaks so the block can span several log lines.
            regEx_Comm = string.Format("(?<Result>{0}.*?{1}.*?--- {2} : (ERROR|SUCCESS))", regEx_Comm, regEx_SolidEdgeObjFilePathName, DatasetCLIName);
            string regEx_Error = string.Format("--- {0} : ERROR", DatasetCLIName);
            string regEx_Success = string.Format("--- {0} : SUCCESS", DatasetCLIName);


            PrintMsg(PrintType_enum.Verbose, "");
            PrintObjectValue(PrintType_enum.Verbose, "regEx ", regEx_Comm);

            // search result section in log file
            if (Regex.IsMatch(LogFileContent_p, regEx_Comm, RegexOptions.Singleline))
            {
                // Only the first matching block in the log is evaluated.
                string regEx_Comm_Result = Regex.Match(LogFileContent_p, regEx_Comm, RegexOptions.Singleline).Groups["Result"].Value;
                // ERROR is checked before SUCCESS, so a block containing both results counts as
                // failed.
                if (regEx_Comm_Result.Contains(regEx_Error))
                {
                    JobManagerResultSections.ResultSec_cls ResSec = SolidEdgeObj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(TCPBDataImportEvalResSec);
                    ResSec.ResCode = "401";
                    ResSec.ResMsg = "ERR: see log";
                    ResSec.ResMsgExtendet.Append("ERR:method[TCPBDataImportLogFileParse]");
                }
                else if (regEx_Comm_Result.Contains(regEx_Success))
                {
                    // Success sets code "0", which clears any earlier code in this section.
                    JobManagerResultSections.ResultSec_cls ResSec = SolidEdgeObj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(TCPBDataImportEvalResSec);
                    ResSec.ResCode = "0";
                    ResSec.ResMsg = "OK";
                }
                else
                {
                    // Code 402 covers a match whose text contains neither status string.
                    JobManagerResultSections.ResultSec_cls ResSec = SolidEdgeObj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(TCPBDataImportEvalResSec);
                    ResSec.ResCode = "402";
                    ResSec.ResMsg = "ERR: check log";
                    ResSec.ResMsgExtendet.Append("ERR:method[TCPBDataImportLogFileParse]");
                }
            }
            else
            {
                // No matching block gives 403, which also happens when the log content is empty
                // because the log could not be read.
                JobManagerResultSections.ResultSec_cls ResSec = SolidEdgeObj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(TCPBDataImportEvalResSec);
                ResSec.ResCode = "403";
                ResSec.ResMsg = "ERR: not found in log";
                ResSec.ResMsgExtendet.Append("ERR:method[TCPBDataImportLogFileParse]");
            }

            PrintObjectValue(PrintType_enum.DoPrint, "End tcpb log file parsing for", SolidEdgeObj_p.JobMgrObjectDataObj.ObjectCliName);
        }

    }
}
