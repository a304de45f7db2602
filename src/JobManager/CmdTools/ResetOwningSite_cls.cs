/*
 * Resets the owning site of each object in the current job data by running two external tools in
 * order. item_export writes into a per-object folder under JobRoot_DP/JobTemp, and export_recovery
 * then reads that same folder with the new site. Each tool's outcome becomes a result section, and
 * the sections are merged into the object's process result. All job data is shared through the
 * CLAGlobal singleton. After the loop, Run interprets each object's process state, stores the
 * package back as JobData1ToProcess and writes the result data.
 */
using System;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;
using Microsoft.VisualBasic;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using JobManagerResultSections;

namespace JobManager.CmdTools
{
    /// <summary>
    /// Holds the parsed arguments object and runs the two-tool reset over every object of the
    /// chosen job data package.
    /// </summary>
    public class ResetOwningSite_cls
    {
        /// <summary>
        /// Supplies OwningSiteOnExportTemp for item_export and NewOwningSite for export_recovery.
        /// </summary>
        private JobManager.CmdTools.CustomCmdTools_2016_04.CLAs_cls CLAs_Obj;

        /// <summary>
        /// Stores the given arguments object; Run reads its site values only when it builds each
        /// tool's arguments.
        /// </summary>
        public ResetOwningSite_cls(ref JobManager.CmdTools.CustomCmdTools_2016_04.CLAs_cls CLAs_Obj_p)
        {
            CLAs_Obj = CLAs_Obj_p;
        }

        /// <summary>
        /// Returns whatever JobData2Result_Write returns, after every object has been processed and
        /// post-processed.
        /// </summary>
        public JF_Return_cls Run()
        {
            JobDataObjectsPackage_cls JobDataObjectsPackage;
            bool JobDataObjectsPackage_isEmpty = false;
            // If JobData2Result already holds objects, those are reprocessed; otherwise
            // JobData1ToProcess is used and flagged so each object's old result is cleared first.
            if (CLAGlobal.Instance.JobData2Result.ObjectDataSet_Obj.Count > 0)
            {
                JobDataObjectsPackage = CLAGlobal.Instance.JobData2Result;
            }
            else
            {
                JobDataObjectsPackage = CLAGlobal.Instance.JobData1ToProcess;
                JobDataObjectsPackage_isEmpty = true;
            }

            // Shared parent folder; each object gets its own subfolder below it, so temp files of
            // different objects do not mix.
            string JobTempDir = Path.Combine(CLAGlobal.Instance.JobRoot_DP, "JobTemp");

            // -----------------
            // scan through data items
            // -----------------
            foreach (ObjectData_cls ObjectData_Obj in JobDataObjectsPackage.ObjectDataSet_Obj.Values)
            {
                // Clearing happens only for the JobData1ToProcess case; both fields are set again
                // from the result sections later in the loop.
                if (JobDataObjectsPackage_isEmpty == true)
                {
                    ObjectData_Obj.ProcessData_Obj.ProcessResultCode = "0";
                    ObjectData_Obj.ProcessData_Obj.ProcessResultMsg = "";
                }

                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "", true);
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "", true);
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "-------------------------------------------------------------------------------", true);
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "", true);
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("Object: [{0}]", ObjectData_Obj.ObjectCliName), true);

                // ----------------- \/
                // create this item's temp directory
                // ----------------- \/
                {
                    // The folder name comes from ObjectId via FileNameRemoveForbiddenChars with
                    // "_" as the replacement argument, so the id can be used as a path segment.
                    string ThisJobTempDir = Path.Combine(JobTempDir, JF_ToolsFile.FileNameRemoveForbiddenChars(ObjectData_Obj.ObjectId, "_"));

                    // A failure here is only printed and processing goes on; the tools then get
                    // paths in a folder that may not exist, which usually ends in code 102 for the
                    // export section.
                    try
                    {
                        System.IO.Directory.CreateDirectory(ThisJobTempDir);
                    }
                    catch (Exception Exc_Obj)
                    {
                        Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, "Error on creating dir [" + ThisJobTempDir + "]", true);
                        Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, Exc_Obj), true);
                    }

                    // --------- \/
                    // result sections
                    // --------- \/
                    {
                        // Sections are added in run order, ItemExport then ExportRecovery, and
                        // that is the order they are combined in below.
                        ResultSecs_cls ResultSecs_Obj = new ResultSecs_cls("ResetOwningSite", "101");
                        {
                            // ---------------- \/
                            // res sec: item export
                            // ---------------- \/
                            {
                                ResultSec_cls ResultSec_Obj = new ResultSec_cls("ItemExport");

                                string CommandOut = "";
                                string CommandErr = "";
                                string OutFile_Std = Path.Combine(ThisJobTempDir, "01_ItemExport_StdOutput.txt");
                                string OutFile_Err = Path.Combine(ThisJobTempDir, "02_ItemExport_ErrOutput.txt");

                                string IExport_ReportFile = Path.Combine(ThisJobTempDir, "00_ItemExport_Report.txt");

                                string IExportTemp = Path.Combine(ThisJobTempDir, "ItemExportTemp");

                                string ExeFile_IE = "item_export";
                                // Item id, site and paths go through QuoteArg so spaces or quotes
                                // stay inside one argument; u, p and g are inserted as they are.
                                string Args_IE = string.Format(
                                                    "-u={0} -p={1} -g={2}"
                                                   + " -item_id={3} -owning_site={4} -dir={5}"
                                                   + " -report={6}"

                                                  , CLAGlobal.Instance.u
                                                  , CLAGlobal.Instance.p
                                                  , CLAGlobal.Instance.g

                                                  , QuoteArg(ObjectData_Obj.ObjectId)
                                                  , QuoteArg(CLAs_Obj.OwningSiteOnExportTemp)
                                                  , QuoteArg(IExportTemp)

                                                  , QuoteArg(IExport_ReportFile)
                                                );
                                // Passed by reference because ShellExecute takes it as a ref
                                // parameter.
                                bool isSet = true;

                                // The label "item_export:" plus the id, the timeout, and the
                                // stdout and stderr file paths go to ShellExecute. Its return
                                // value is not used; success is judged only from the report file.
                                Controller.Tools.ShellExecute("item_export:" + ObjectData_Obj.ObjectId, ExeFile_IE, Args_IE,
                                              ref isSet, ref CommandOut, ref CommandErr,
                                              CLAGlobal.Instance.ShellMaxDurationSEC_to_mSEC, null, 1000,
                                              OutFile_Std, OutFile_Err, ""
                                       );

                                // Gives the tool's report file a short time to appear before it is
                                // checked.
                                Thread.Sleep(500);

                                // Codes: 0 when the report contains both "Errors on required
                                // objects: 0" and "Errors on optional objects: 0" (compared in
                                // upper case, so case does not matter), 104 when either text is
                                // missing, 103 when reading fails, and 102 when there is no report
                                // at all.
                                if (File.Exists(IExport_ReportFile) == true)
                                {
                                    try
                                    {
                                        string IExport_ReportCont = File.ReadAllText(IExport_ReportFile);
                                        if (IExport_ReportCont.ToUpper().Contains("Errors on required objects: 0".ToUpper())
                                            && IExport_ReportCont.ToUpper().Contains("Errors on optional objects: 0".ToUpper()))
                                        {
                                            ResultSec_Obj.ResCode = "0";
                                            ResultSec_Obj.ResMsg = "OK";
                                        }
                                        else
                                        {
                                            ResultSec_Obj.ResCode = "104";  // Res = ERR
                                            ResultSec_Obj.ResMsg = "ERR";
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        ResultSec_Obj.ResCode = "103";  // Res = ERR
                                        ResultSec_Obj.ResMsg = "ERR";
                                    }

                                }
                                else
                                {
                                    ResultSec_Obj.ResCode = "102";  // Res = ERR
                                    ResultSec_Obj.ResMsg = "ERR";
                                }

                                ResultSecs_Obj.ResultSec_Objs.Add(ResultSec_Obj);
                            }
                            // ---------------- /\
                            // res sec: item export
                            // ---------------- /\

                            // ---------------- \/
                            // res sec: export recovery
                            // ---------------- \/
                            {
                                // Runs even when the export section failed; in that case its own
                                // code shows whether recovery still succeeded.
                                ResultSec_cls ResultSec_Obj = new ResultSec_cls("ExportRecovery");

                                string CommandOut = "";
                                string CommandErr = "";
                                string OutFile_Std = Path.Combine(ThisJobTempDir, "03_ExportRecovery_StdOutput.txt");
                                string OutFile_Err = Path.Combine(ThisJobTempDir, "04_ExportRecovery_ErrOutput.txt");

                                // This is the same folder item_export was told to write to;
                                // recovery reads the export from it.
                                string IExportTemp = Path.Combine(ThisJobTempDir, "ItemExportTemp");

                                string ExeFile_ER = "export_recovery";
                                // The new site goes in -new_owning_site with -mode=min, and the
                                // folder is given by -dir.
                                string Args_ER = string.Format(
                                                    "-u={0} -p={1} -g={2}"
                                                   + " -item_id={3} -new_owning_site={4} -mode=min -dir={5}"

                                                  , CLAGlobal.Instance.u
                                                  , CLAGlobal.Instance.p
                                                  , CLAGlobal.Instance.g

                                                  , QuoteArg(ObjectData_Obj.ObjectId)
                                                  , QuoteArg(CLAs_Obj.NewOwningSite)
                                                  , QuoteArg(IExportTemp)
                                                );
                                bool isSet = true;

                                // As with the export, the return value is ignored; only the
                                // captured standard output in CommandOut decides the result.
                                Controller.Tools.ShellExecute("export_recovery:" + ObjectData_Obj.ObjectId, ExeFile_ER, Args_ER,
                                              ref isSet, ref CommandOut, ref CommandErr,
                                              CLAGlobal.Instance.ShellMaxDurationSEC_to_mSEC, null, 1000,
                                              OutFile_Std, OutFile_Err, ""
                                       );

                                Thread.Sleep(500);

                                // OK only when stdout contains "export_recovery executed
                                // successfully" in any letter case; any other output, including
                                // empty output after a timeout, gives 204.
                                if (CommandOut.ToUpper().Contains("export_recovery executed successfully".ToUpper()))
                                {
                                    ResultSec_Obj.ResCode = "0";
                                    ResultSec_Obj.ResMsg = "OK";
                                }
                                else
                                {
                                    ResultSec_Obj.ResCode = "204";  // Res = ERR
                                    ResultSec_Obj.ResMsg = "ERR";
                                }

                                // erase temp dir
                                // ------------
                                try
                                {
                                    // Removes the export folder and its contents once recovery has
                                    // run. Errors are ignored, so a locked file leaves it behind.
                                    // The report and std/err files in ThisJobTempDir are kept.
                                    System.IO.Directory.Delete(IExportTemp, true);
                                }
                                catch (Exception)
                                {
                                }


                                ResultSecs_Obj.ResultSec_Objs.Add(ResultSec_Obj);
                            }
                            // ---------------- /\
                            // res sec: export recovery
                            // ---------------- /\
                        }

                        // Overwrites the object's result with the combined section codes, passing
                        // ':' as the separator argument, together with the combined messages and
                        // warning flag.
                        ObjectData_Obj.ProcessData_Obj.ProcessResultCode = ResultSecs_Obj.EntireResCodes(false, ':');
                        ObjectData_Obj.ProcessData_Obj.ProcessResultMsg = ResultSecs_Obj.EntireResMsg(false);
                        ObjectData_Obj.ProcessData_Obj.ProcessResultHasWarning = ResultSecs_Obj.EntireResHasWRN();
                    }
                    // --------- /\
                    // result sections
                    // --------- /\
                }
                // ----------------- /\
                // create this item's temp directory
                // ----------------- /\

                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "", true);
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "-------------------------------------------------------------------------------", true);
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "", true);
            }
            // -----------------
            // scan through data items
            // -----------------

            // post-process each ObjectData
            // before saving data file
            // ---------------------
            {
                // A second pass, run only after every object was processed, so each state is
                // interpreted from the finished results.
                ProcessStateInterpreted_cls ProcessStateInterpreted_Obj = new ProcessStateInterpreted_cls();
                foreach (ObjectData_cls ObjectData_Item in JobDataObjectsPackage.ObjectDataSet_Obj.Values)
                {
                    // A copy is needed because a foreach iteration variable cannot be passed by
                    // ref to ProcessStateInterpreted.
                    ObjectData_cls ObjectData_Obj = ObjectData_Item;
                    // Each object takes the process-state column from the package's JobData before
                    // its current status is computed.
                    ObjectData_Obj.ObjectDataTableProcStateCol = JobDataObjectsPackage.JobData_Obj.ProcessProcStateCol;
                    ObjectData_Obj.ObjectProcStateColStatusCur = ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref ObjectData_Obj, JobDataObjectsPackage.JobData_Obj);
                    ObjectData_Obj.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
                }
            }
            // ---------------------
            // post-process each ObjectData
            // before saving data file

            JobDataObjectsPackage.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;

            // The processed package becomes JobData1ToProcess, even when it came from
            // JobData2Result, before the result data is written.
            CLAGlobal.Instance.JobData1ToProcess = JobDataObjectsPackage;

            return CLAGlobal.Instance.JobData2Result_Write();    // now write contents of data
        }

        // Encloses a value in double quotes as one argument of an MQL command; a double quote in the
        // value would end it early, so such a value is refused.
        internal static string MqlQuote(string Value_p)
        {
            // Null is treated as empty here, so null yields two double quotes with nothing between
            // them.
            if ((Value_p ?? "").Contains("\""))
                throw new ArgumentException(string.Format("a double quote cannot be passed to MQL: {0}", Value_p));
            return "\"" + Value_p + "\"";
        }

        // quotes a value as a single command line argument
        internal static string QuoteArg(string Value_p)
        {
            // Builds one Windows-style quoted argument. Backslashes are counted and held back, and
            // only the next character decides how many are written. Example: a\"b becomes
            // "a\\\"b".
            StringBuilder Quoted = new StringBuilder();
            Quoted.Append('"');
            int Backslashes = 0;
            foreach (char Ch in (Value_p ?? ""))
            {
                if (Ch == '\\')
                {
                    Backslashes++;
                    continue;
                }
                if (Ch == '"')
                {
                    // Before a quote, n pending backslashes become 2n+1: 2n give n literal
                    // backslashes, and the extra one escapes the quote.
                    Quoted.Append('\\', Backslashes * 2 + 1);
                    Quoted.Append('"');
                }
                else
                {
                    // Backslashes not followed by a quote have no special meaning, so they are
                    // written unchanged.
                    Quoted.Append('\\', Backslashes);
                    Quoted.Append(Ch);
                }
                Backslashes = 0;
            }
            // Trailing backslashes are doubled so the closing quote is not escaped; example:
            // C:\dir\ becomes "C:\dir\\".
            Quoted.Append('\\', Backslashes * 2);
            Quoted.Append('"');
            return Quoted.ToString();
        }
    }
}
