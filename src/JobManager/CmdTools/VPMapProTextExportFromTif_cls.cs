/*
 * Runs a job step over the packet's TIFF drawings. It queries the database for each drawing and
 * skips those that match a released part. It copies the others into an extraction folder, runs an
 * external batch program on that folder, checks the program's log per drawing and imports the
 * resulting semicolon-separated text export into the database. Run creates the datasource, then
 * TextExportExecute calls the existence check, VPmapProBatchExecutorExecute, ResultLogParse,
 * DrawingIndexingSearchDataImport and DataCleanUp in that order. Each drawing's outcome goes into
 * its default result section set, looked up by passing the template sections built in
 * ResetToDefaultValues to ResSecGet, and a drawing carrying the AllreadyExistsInTC message is left
 * out of every later step. Afterwards Run derives every object's process state and writes the job
 * result, even when an exception was caught.
 */
#pragma warning disable 1591
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Collections.ObjectModel;
using System.Data.Odbc;
using System.Diagnostics;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Text;   //for Encoding

using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic;
namespace JobManager.CmdTools
{
    /// <summary>
    /// Holds one template result section set and one datasource for a run. ResetToDefaultValues
    /// replaces the template set, and Run replaces the datasource, so an instance can be run again.
    /// </summary>
    public class VPMapProTextExportFromTif_cls
    {
        #region PRIVATE and PUBLIC VARIABLES

        /// <summary>
        /// Supplies every path this class works with: the batch job file, the extraction folder,
        /// the export CSV, a job temp folder and the RVD folder. It also holds the RVD cleanup
        /// switch read in DataCleanUp.
        /// </summary>
        private CustomCmdTools_2016_04.CLAs_cls CLAs_Obj;
        /// <summary>
        /// Template set named TiffTextExtract. Each drawing receives it through ResGroupCopyAdd,
        /// and EntireResOK is evaluated on this set itself.
        /// </summary>
        private JobManagerResultSections.ResultSecs_cls ResultSecs_Obj;
        /// <summary>
        /// These five handles are the keys passed to ResSecGet on each drawing's default set.
        /// TifCopy carries TC-101, TC-111, TC-112 or the already-exists marker.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls TiffCopy_ResultSec_Obj;
        /// <summary>
        /// BatchExec receives 201 and 202 from the launch, 301 to 304 from log parsing, and the
        /// sheet-count suffix on its message.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls BatchExecutor_ResultSec_Obj;
        private JobManagerResultSections.ResultSec_cls ResultParse_ResultSec_Obj;
        /// <summary>
        /// RVD is set to UNK/500 before a drawing's log blocks are checked, then to OK or to an
        /// error 501, 502 or 503 by its sheets.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls RVD_ResultSec_Obj;
        /// <summary>
        /// DIS receives DIS-100 when the CSV is missing, and DIS-101 or the datasource's own code
        /// when storing a drawing's values fails.
        /// </summary>
        private JobManagerResultSections.ResultSec_cls DIS_ResultSec_Obj;

        /// <summary>
        /// Stays null until Run creates it. DrawingAllreadyExistsInTC and
        /// DrawingIndexingSearchDataImport both use it, so they only work inside a call to Run.
        /// </summary>
        private VALSALOR.PlmJobManager.JobServer.MyAppl_DataSource_cls Datasource_Obj = null;
        /// <summary>
        /// A drawing found in the database gets this string as its TifCopy message with code 0.
        /// Every later step compares against this exact string to leave the drawing alone, so
        /// changing it here changes the test everywhere.
        /// </summary>
        private const string AllreadyExistsInTC= "NO:UGPART_AllreadyExistsIn_TC";

        #endregion

        #region PUBLIC TYPES

        #endregion

        #region CONTRUCTOR

        /// <summary>
        /// Keeps the argument set and builds the template sections at once. The datasource stays
        /// null, because Run creates it.
        /// </summary>
        public VPMapProTextExportFromTif_cls(ref CustomCmdTools_2016_04.CLAs_cls CLAs_Obj_p)
        {
            Datasource_Obj=null;
            CLAs_Obj = CLAs_Obj_p;
            ResetToDefaultValues();
        }

        /// <summary>
        /// Builds a new template set with five sections, each starting with code 0 and message OK.
        /// The section handles in the fields are replaced together with the set, so they always
        /// belong to the current set.
        /// </summary>
        public void ResetToDefaultValues()
        {
            ResultSecs_Obj = new JobManagerResultSections.ResultSecs_cls("TiffTextExtract", "0001");
            // Clear runs before any section is added, so the set holds exactly the five sections
            // added below, whatever the ResultSecs_cls constructor put in.
            ResultSecs_Obj.ResultSec_Objs.Clear();

            TiffCopy_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("TifCopy", "0", "OK", false);
            BatchExecutor_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("BatchExec", "0", "OK", false);

            ResultParse_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("ResultParse", "0", "OK", false);
            RVD_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("RVD", "0", "OK", false);
            DIS_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("DIS", "0", "OK", false);
        }

        /// <summary>
        /// Processes only the TIFF objects of the current job data, but updates the process state
        /// of every object in it. It returns the object produced by JobData2Result_Write. When an
        /// exception was caught and that object is not null, the exception is attached and ErrUp is
        /// set.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls Run()
        {
            // One connection object serves the per-drawing existence queries and the later import
            // for the whole run, built from the named connector and the job manager's server
            // settings.
            Datasource_Obj = new VALSALOR.PlmJobManager.JobServer.MyAppl_DataSource_cls("DrwIdxSearchDataSourceConnector", CLAGlobal.Instance.JobMgr_Settings_Obj.ServerSettings);
			
            VALSALOR.Tools.JF_Return_cls JF_Return_Obj = new VALSALOR.Tools.JF_Return_cls();
            try
            {
                // Only objects whose type starts with ".tif" are processed, matched
                // case-insensitively, so ".tiff" is included.
                List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls> ObectDataTifList = CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values.Where(obj => obj.ObjectType.ToLower().StartsWith(".tif")).ToList();

                // The filtered list is passed on, so steps below never see non-TIFF objects. Those
                // objects are only touched by the state loop that follows.
                TextExportExecute(ref ObectDataTifList);

                VALSALOR.PlmJobManager.JobServer.ProcessStateInterpreted_cls ProcessStateInterpreted_Obj = new VALSALOR.PlmJobManager.JobServer.ProcessStateInterpreted_cls();
                // Iterates over all objects of the job, not only the TIFFs. Each one gets the
                // job's process state column and a status computed by ProcessStateInterpreted from
                // the object and the job data.
                foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObectDataItem in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    // The loop variable is copied into a local because C# does not allow a foreach
                    // iteration variable to be passed by ref.
                    VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObectDataObj = ObectDataItem;
                    ObectDataObj.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                    ObectDataObj.ObjectProcStateColStatusCur = ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref ObectDataObj, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);
                    // 1900-01-01 marks an end time that was never set. It is filled in with the
                    // current time.
                    if (DateTime.Compare(ObectDataObj.ProcessData_Obj.ProcessTimeEnd, new DateTime(1900, 1, 1)) == 0) ObectDataObj.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
                }
                // Set after the loop, so the overall end time is never earlier than the end times
                // filled in for the objects above.
                CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;

            }
            catch (System.Exception ex)
            {
                JF_Return_Obj.Ex = ex;
            }

            // The job result is written even after an exception. An exception caught above is
            // carried over into the returned object.
            System.Exception RunEx = JF_Return_Obj.Ex;
            JF_Return_Obj = CLAGlobal.Instance.JobData2Result_Write();
            // If JobData2Result_Write returns null, the caught exception is not attached and null
            // is returned to the caller.
            if (RunEx != null && JF_Return_Obj != null)
            {
                JF_Return_Obj.Ex = RunEx;
                // ErrUp marks the returned result as failed even when writing the job result
                // itself succeeded.
                JF_Return_Obj.ErrUp = true;
            }

            return JF_Return_Obj;
        }

        /// <summary>
        /// Sequence for the TIFF list: it gives each drawing its result sections, removes old log
        /// and CSV files, copies the drawings that are not in the database, and marks skipped
        /// drawings NP. When at least one drawing remains, it runs the tool, parses the log,
        /// imports the CSV and cleans up.
        /// </summary>
        private void TextExportExecute(ref List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls> ObectDataList_p)
        {

            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObectDataObj in ObectDataList_p)
            {
                // This has to come first. Every later step reads and writes sections in
                // ProcessData_Obj.ResGroups.Default through the template handles, which assumes
                // each drawing has received its copy here.
                ObectDataObj.ProcessData_Obj.ResGroupCopyAdd(ref ResultSecs_Obj, true, true);
            }

            // Log files left by an earlier run are deleted first. ResultLogParse picks up the
            // first "*_log.txt" in this folder, so a stale file would be read as this run's
            // output.
            ReadOnlyCollection<string> batchExecutorLogFiles = VALSALOR.Tools.JF_ToolsFile.FileFindAllFilesInSubDir(VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(CLAs_Obj.BatchJobFile_DPNE),"*_log.txt", Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);
            // A null list means nothing is deleted. An empty list just skips the loop.
            if(batchExecutorLogFiles!=null) 
            {
                foreach (string batchExecutorLogFileItem in batchExecutorLogFiles)
                {
                    try
                    {
                        File.Delete(batchExecutorLogFileItem);
                    }
                    catch (System.Exception ex)
                    {
                        // A failed delete is logged and every drawing's TifCopy section gets
                        // TC-111. The loop still tries the remaining log files.
                        Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintEXC, String.Format("ex on cleaning file {0}",batchExecutorLogFileItem), ex, true);
                        // For drawings later found in the database, this TC-111 is overwritten by
                        // the already-exists marker and code 0. It survives only on drawings that
                        // go on to the tool.
                        foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObectDataObj in ObectDataList_p)
                        {
                            JobManagerResultSections.ResultSecs_cls ResultSecsEx = ObectDataObj.ProcessData_Obj.ResGroups.Default;
                            JobManagerResultSections.ResultSec_cls ResultSecEx = ResultSecsEx.ResSecGet(TiffCopy_ResultSec_Obj);
                            ResultSecEx.ResMsg = "ERR";
                            ResultSecEx.ResCode = "TC-111";
                        }
                    }

                }
            }

            // An old export CSV is removed so that the import only reads text produced by this
            // run.
            if (File.Exists(CLAs_Obj.ExportetTextsCsvFile_DPNE))
            {
                try
                {
                    File.Delete(CLAs_Obj.ExportetTextsCsvFile_DPNE);
                }
                catch (System.Exception ex)
                {
                    // As with the log files, the failure is logged and TC-112 is set on every
                    // drawing's TifCopy section. The run continues.
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintEXC, String.Format("ex on cleaning file {0}", CLAs_Obj.ExportetTextsCsvFile_DPNE), ex, true);
                    foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObectDataObj in ObectDataList_p)
                    {
                        JobManagerResultSections.ResultSecs_cls ResultSecsEx = ObectDataObj.ProcessData_Obj.ResGroups.Default;
                        JobManagerResultSections.ResultSec_cls ResultSecEx = ResultSecsEx.ResSecGet(TiffCopy_ResultSec_Obj);
                        ResultSecEx.ResMsg = "ERR";
                        ResultSecEx.ResCode = "TC-112";
                    }
                }
            }

            //Copy Tif files
            CLAGlobal.Instance.JobTemp_DP = Path.Combine(CLAGlobal.Instance.JobRoot_DP, "JobTemp");
            if (Directory.Exists(CLAGlobal.Instance.JobTemp_DP) == false)
            {
                try
                {
                    Directory.CreateDirectory(CLAGlobal.Instance.JobTemp_DP);
                }
                catch (System.Exception ex)
                {

                }
            }
            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint,"",true);
            Controller.Tools.Pause("Before copy tif files to tiff text extract folder", false);

            // EntireResOK checks the template section set, not each drawing's copy. A cleanup
            // failure above flags only the drawings' copies, so copying still goes ahead after
            // TC-111 or TC-112.
            if(ResultSecs_Obj.EntireResOK() == true) 
            {
                // A failed creation is only printed. Each copy below then throws, is caught, and
                // sets TC-101 on its own drawing.
                if (Directory.Exists(CLAs_Obj.TiffTextExtractFolder_DP) == false)
                {
                    try
                    {
                        Directory.CreateDirectory(CLAs_Obj.TiffTextExtractFolder_DP);
                    }
                    catch (System.Exception ex)
                    {
                        Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Exception", String.Format("on creating directory [{0}]", CLAs_Obj.TiffTextExtractFolder_DP), true);
                        Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Ex Msg", String.Format("{0}",ex.Message), true);
                    }
                    
                }


                // Each drawing is either marked as already existing or copied. Both paths run for
                // every drawing, even after an earlier copy failed.
                foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObectDataItem in ObectDataList_p)
                {
                    VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObectDataObj = ObectDataItem;
                    string DestinationFileDPNE = "";

                    //check if TIF allready exist in TC (then do not the drawing for the process packet)
                    if(DrawingAllreadyExistsInTC(ref ObectDataObj) == true)
                    {
                        // Writing the marker replaces whatever TifCopy held, including a TC-111 or
                        // TC-112 set by the cleanup above, and the code becomes 0.
                        JobManagerResultSections.ResultSecs_cls ResultSecsToUpdateObj = ObectDataObj.ProcessData_Obj.ResGroups.Default;
                        JobManagerResultSections.ResultSec_cls ResultSecToUpdateObj = ResultSecsToUpdateObj.ResSecGet(TiffCopy_ResultSec_Obj);
                        ResultSecToUpdateObj.ResMsg = AllreadyExistsInTC;
                        ResultSecToUpdateObj.ResCode = "0";
                    }
                    else
                    {
                        Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "", true);
                        Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Start", String.Format("copy tif file [{0}]", ObectDataObj.ObjectFs_DPNE), true);
                        try
                        {
                            // The copy keeps the object's name, because the tool's log and CSV
                            // later refer to drawings by this file name.
                            DestinationFileDPNE = Path.Combine(CLAs_Obj.TiffTextExtractFolder_DP, ObectDataObj.ObjectName);
                            // Overwrite is true, so a file of the same name left in the extraction
                            // folder is replaced instead of making the copy fail.
                            File.Copy(ObectDataObj.ObjectFs_DPNE, DestinationFileDPNE, true);
                        }
                        catch (System.Exception ex)
                        {
                            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Exception", String.Format("on copying tif from [{0}] to [{1}]", ObectDataObj.ObjectFs_DPNE, DestinationFileDPNE), true);
                            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Ex Msg", String.Format("{0}", ex.Message), true);
                            JobManagerResultSections.ResultSecs_cls ResultSecsEx = ObectDataObj.ProcessData_Obj.ResGroups.Default;
                            JobManagerResultSections.ResultSec_cls ResultSecEx = ResultSecsEx.ResSecGet(TiffCopy_ResultSec_Obj);
                            ResultSecEx.ResMsg = "ERR";
                            // Only this drawing is flagged, and the loop goes on with the next
                            // one. The drawing still counts as one to execute below, because the
                            // skip test looks only at the marker.
                            ResultSecEx.ResCode = "TC-101";
                        }
                        Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "End", String.Format("copy tif file [{0}]", ObectDataObj.ObjectFs_DPNE), true);
                    }
                }
            }

            //Execute VPmap Pro
            bool isDrawingToExecute = false;
            // If the copy block was skipped because EntireResOK was false, no drawing carries the
            // marker. In that case every drawing counts as one to execute.
            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObectDataObj in ObectDataList_p)
            {
                // Drawings whose part is already released were never copied. All later sections
                // are marked NP ("not processed") with code 0, so they count as handled rather
                // than failed.
                if (ObectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(TiffCopy_ResultSec_Obj).ResMsg.Equals(AllreadyExistsInTC))
                {
                    JobManagerResultSections.ResultSecs_cls ResultSecsEx = ObectDataObj.ProcessData_Obj.ResGroups.Default;
                    ResultSecsEx.ResSecGet(BatchExecutor_ResultSec_Obj).ResMsg = "NP";
                    ResultSecsEx.ResSecGet(BatchExecutor_ResultSec_Obj).ResCode = "0";
                    ResultSecsEx.ResSecGet(ResultParse_ResultSec_Obj).ResMsg = "NP";
                    ResultSecsEx.ResSecGet(ResultParse_ResultSec_Obj).ResCode = "0";
                    ResultSecsEx.ResSecGet(DIS_ResultSec_Obj).ResMsg = "NP";
                    ResultSecsEx.ResSecGet(DIS_ResultSec_Obj).ResCode = "0";
                    ResultSecsEx.ResSecGet(RVD_ResultSec_Obj).ResMsg = "NP";
                    ResultSecsEx.ResSecGet(RVD_ResultSec_Obj).ResCode = "0";
                }
                else
                {
                    // One drawing without the marker is enough to run the tool over the whole
                    // extraction folder.
                    isDrawingToExecute = true;
                }
            }

            // If every drawing in the packet was skipped, the tool, the parsing, the import and
            // the cleanup are all skipped as well.
            if(isDrawingToExecute == false)
            {
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "VPMap execute", "NO, all objects in this packet allready exists in TeamCenter", true);
                return;
            }
            else
            {
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "VPMap execute", "YES", true);
            }
            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "", true);
            Controller.Tools.Pause("Before executing vpmap pro tif text extract", false);

            // These four steps depend on each other in this order. The tool run produces the log
            // and CSV, parsing reads the log, the import reads the CSV, and cleanup deletes the
            // copied TIFFs last.
            VPmapProBatchExecutorExecute(ref ObectDataList_p);

            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "", true);
            Controller.Tools.Pause("Before parsing results", false);

            ResultLogParse(ref ObectDataList_p);

            DrawingIndexingSearchDataImport(ref ObectDataList_p);

            DataCleanUp();
        }

        /// <summary>
        /// Returns true only when the query succeeds and yields at least one row. A failed fill, an
        /// empty result or any exception gives false, and such a drawing is copied and sent to the
        /// tool.
        /// </summary>
        private bool DrawingAllreadyExistsInTC(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObectDataObj_p)
        {
            bool boolreturn = false;
            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "", true);
            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Start", string.Format("Check if Tif [{0}] allready exists in TC", ObectDataObj_p.ObjectName), true);

            try
            {
                string Name_A = "";
                string Name_B = "";
                // Reduces the file name to the drawing number. Example: "4711_B-.tif" becomes
                // "4711_B", giving Name_A "4711" and Name_B "B". An underscore takes precedence
                // over a hyphen as the separator.
                string DrawingNoOnly = VALSALOR.Tools.JF_ToolsFile.ParsePath_N(ObectDataObj_p.ObjectName);
                // Replacing ".tiff" before ".tif" matters, because in the other order "4711.tiff"
                // would become "4711f". Replace is case-sensitive, so an upper-case extension is
                // not removed here.
                DrawingNoOnly = DrawingNoOnly.Replace(".tiff", "");
                DrawingNoOnly = DrawingNoOnly.Replace(".tif", "");
                // Each TrimEnd removes only its own character, so the order shows in the result.
                // "4711-_" becomes "4711", while "4711_-" becomes "4711_", which splits into
                // "4711" and an empty Name_B.
                DrawingNoOnly = DrawingNoOnly.TrimEnd('_');
                DrawingNoOnly = DrawingNoOnly.TrimEnd('-');

                // "A-1_B" splits only at the underscore, giving Name_A "A-1" and Name_B "B".
                if (DrawingNoOnly.Contains("_"))
                {
                    // Only the first two parts are used. "A_B_C" gives Name_A "A" and Name_B "B",
                    // and "C" plays no part in the query.
                    string[] DrawingNoOnly_Splitted = DrawingNoOnly.Split('_');
                    // A split on a character the string contains always yields at least two parts,
                    // so these index guards are never hit.
                    try
                    {
                        Name_A = DrawingNoOnly_Splitted[0];
                    }
                    catch(System.Exception ex)
                    {

                    }
                    try
                    {
                        Name_B = DrawingNoOnly_Splitted[1];
                    }
                    catch (System.Exception ex)
                    {

                    }
                }
                else if (DrawingNoOnly.Contains("-"))
                {
                    // This branch is reached only when there is no underscore. "A-B" gives "A" and
                    // "B".
                    string[] DrawingNoOnly_Splitted = DrawingNoOnly.Split('-');
                    try
                    {
                        Name_A = DrawingNoOnly_Splitted[0];
                    }
                    catch (System.Exception ex)
                    {

                    }
                    try
                    {
                        Name_B = DrawingNoOnly_Splitted[1];
                    }
                    catch (System.Exception ex)
                    {

                    }
                }
                else
                {
                    // Without a separator the whole stem becomes Name_A, and the empty Name_B
                    // selects the single-name query below.
                    Name_A = DrawingNoOnly;
                }


                // Used only to carry the filled table and the error flag from the query to the
                // check below.
                VALSALOR.Tools.JF_Return_cls JF_Return_Obj = new VALSALOR.Tools.JF_Return_cls();
                // Single quotes are doubled because the names are formatted straight into the SQL
                // text.
                string Name_A_Sql = Name_A.Replace("'", "''");
                string Name_B_Sql = Name_B.Replace("'", "''");
				// The using block disposes the command once the table has been filled.
				using (System.Data.Common.DbCommand DbCmd = Datasource_Obj.CreateCommandNew())
                {
                    DbCmd.CommandType = System.Data.CommandType.Text;
                    // With only one name part, the CLI path is matched as "/A/" and the name as
                    // "@A@". With two parts they are matched as "/A/B/" and "@A@B@".
                    if (String.IsNullOrEmpty(Name_B) == true)
                    {
                        // Top 1 is enough because only existence is tested. Class and type are
                        // fixed values, each name part appears in both LIKE patterns, and the
                        // release state must be non-empty and not one of the two listed values.
                        DbCmd.CommandText = string.Format("SELECT Top 1 Id FROM Objects_tbl where "
                                                                                + "ObjectClass = '{0}' AND " 
                                                                                + "ObjectType = '{1}' AND "
                                                                                + "(ObjectCliName Like '%/{2}/%' OR "
                                                                                + "ObjectName Like '%@{3}@%') AND "
                                                                                + "ObjectReleaseState NOT IN('','{4}','{5}')"
                                                                                ,"DS", "UGPART", Name_A_Sql, Name_A_Sql, "working", "Referenzteil");
                    }
                    else
                    {
                        // Example: Name_A "4711" and Name_B "B" give the patterns '%/4711/B/%' and
                        // '%@4711@B@%'.
                        DbCmd.CommandText = string.Format("SELECT Top 1 Id FROM Objects_tbl where " 
                                                                                + "ObjectClass = '{0}' AND "
                                                                                + "ObjectType = '{1}' AND "
                                                                                + "(ObjectCliName Like '%/{2}/{3}/%' OR "
                                                                                + "ObjectName Like '%@{4}@{5}@%') AND "
                                                                                + "ObjectReleaseState NOT IN('','{6}','{7}')"
                                                                                ,"DS", "UGPART", Name_A_Sql, Name_B_Sql, Name_A_Sql, Name_B_Sql, "working", "Referenzteil");
                    };

                    // The table is handed over by ref, so the table held after the fill, which may
                    // be a new one, is stored back into JF_Return_Obj.
                    System.Data.DataTable ReturnDataTable_Obj = JF_Return_Obj.ReturnDataTable;
                    bool FillResult = Datasource_Obj.cmdFillDataTable(DbCmd, ref ReturnDataTable_Obj);
                    JF_Return_Obj.ReturnDataTable = ReturnDataTable_Obj;
                    // cmdFillDataTable returns true on success, so its result is inverted into the
                    // error flag.
                    JF_Return_Obj.ErrUp = VALSALOR.Tools.JF_Tools.BooleanTrueFalseToggle(FillResult);
                }
                
                if (JF_Return_Obj.ErrUp == false && JF_Return_Obj.ReturnDataTable != null && JF_Return_Obj.ReturnDataTable.Rows.Count > 0)
                {
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "End", string.Format("Check if a UGPART for Tif [{0}] allready exists in TC -> TRUE", ObectDataObj_p.ObjectName), true);
                    boolreturn = true;
                }
                else
                {
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "End", string.Format("Check if a UGPART for Tif [{0}] allready exists in TC -> FALSE", ObectDataObj_p.ObjectName), true);
                    boolreturn = false;
                }
            }
            catch(System.Exception ex)
            {
                // An exception is logged and boolreturn keeps its false value, so the drawing is
                // treated as not present in the database.
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Exception", "in function DrawingAllreadyExistsInTC", true);
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Ex Msg", string.Format("{0}", ex.Message), true);
            }

            return boolreturn;
        }


        /// <summary>
        /// Kills running instances of the configured program, then runs it once for the batch job
        /// file with a time limit. Its standard output and error output are appended to two files.
        /// Drawings carrying the marker are never given an error here.
        /// </summary>
        private void VPmapProBatchExecutorExecute(ref List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls> ObectDataList_p)
        {
            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "", true);
            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Start", string.Format("Check if {0} is allready running", VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(CLAGlobal.Instance.ShellExecProg_DPNE)), true);
            try
            {
                 // GetProcessesByName takes the process name without its extension. Any running
                 // instance is killed so the batch run starts with none left over.
                 Process [] Process_Arr =  Process.GetProcessesByName(VALSALOR.Tools.JF_ToolsFile.ParsePath_N(CLAGlobal.Instance.ShellExecProg_DPNE));
                if (Process_Arr != null && Process_Arr.Length > 0)
                {
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "", "TRUE", true);
                    foreach(Process Process_Item in Process_Arr)
                    {
                        string p_ProcessName = Process_Item.ProcessName;
                        // If any Kill throws, the remaining instances are not tried. The catch
                        // below sets 202 on every drawing without the marker and returns before
                        // the tool is started.
                        Process_Item.Kill();

                        Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Pocess Killed", string.Format("{0}", p_ProcessName), true);
                    }
                }
                else
                {
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "", "FALSE", true);
                }
            }
            catch(System.Exception ex)
            {
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Exception", string.Format("ON check if {0} is allready running", VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(CLAGlobal.Instance.ShellExecProg_DPNE)), true);
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "EX Msg", string.Format("{0}", ex.Message), true);
                foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObectDataObj in ObectDataList_p)
                {
                    if(ObectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(TiffCopy_ResultSec_Obj).ResMsg.Equals(AllreadyExistsInTC) == false)
                    {
                        JobManagerResultSections.ResultSecs_cls ResultSecsEx = ObectDataObj.ProcessData_Obj.ResGroups.Default;
                        JobManagerResultSections.ResultSec_cls ResultSecEx = ResultSecsEx.ResSecGet(BatchExecutor_ResultSec_Obj);
                        ResultSecEx.ResMsg = "ERR";
                        ResultSecEx.ResCode = "202";
                    }
                }
                return;
            }
            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "End", string.Format("Check if {0} is allready running", VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(CLAGlobal.Instance.ShellExecProg_DPNE)), true);


            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "", true);
            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("Start {0} execution", VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(CLAGlobal.Instance.ShellExecProg_DPNE)), true);
                
            // The batch job file comes first, followed by the configured extra arguments with
            // their outer quotes stripped.
            string Arguments_Combined = string.Format(" {0} ", CLAs_Obj.BatchJobFile_DPNE);
            Arguments_Combined += CLAGlobal.Instance.ShellExecArguments.Trim('"').Trim('\'');

            string Msg = "";
            string Errors = "";

            // Seconds are converted to whole milliseconds for ShellExecute. Example: 900 s gives
            // 900000 ms.
            TimeSpan MaxMaxExecutionDurationTimeSpan = TimeSpan.FromSeconds(CLAGlobal.Instance.ShellMaxDurationSEC);
			// Both output files go into CLAs_Obj.JobTemp_DP, not into the global job temp folder
			// set in TextExportExecute.
			string BatchExecutorJobLogFilePath = Path.Combine(CLAs_Obj.JobTemp_DP, "BatchExecutorJobLog.txt");
            string BatchExecutorErrorOutputLogFilePath = Path.Combine(CLAs_Obj.JobTemp_DP, "BatchExecutorErrorOutputLog.txt");

            // The flag is passed by ref to ShellExecute, so a local copy is handed over instead of
            // the global setting.
            bool verboseBasic = (CLAGlobal.Instance.Verbose == true) ?  true : false;
            
            VALSALOR.Tools.JF_Return_cls JF_Return_Obj = new VALSALOR.Tools.JF_Return_cls();;
            try
            {
                // A non-zero result code is only printed; the drawings' status is decided later
                // from the tool's log.
                JF_Return_Obj = Controller.Tools.ShellExecute("VPmap BatchExecutor", CLAGlobal.Instance.ShellExecProg_DPNE, Arguments_Combined, ref verboseBasic, ref Msg, ref Errors, (int)Math.Round(Math.Floor(MaxMaxExecutionDurationTimeSpan.TotalMilliseconds)));

                if(JF_Return_Obj.ResultCode != 0)
                {
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "res code", JF_Return_Obj.ResultCode, true);
                }

            }
            catch(System.Exception ex)
            {
                // A launch exception marks 201 but, unlike 202, does not return. The output files
                // are still written, and the caller still goes on to log parsing.
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintEXC, string.Format("ex on executing {0}", VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(CLAGlobal.Instance.ShellExecProg_DPNE)), ex, true);
                foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObectDataObj in ObectDataList_p)
                {
                    if (ObectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(TiffCopy_ResultSec_Obj).ResMsg.Equals(AllreadyExistsInTC) == false)
                    {
                        JobManagerResultSections.ResultSecs_cls ResultSecsEx = ObectDataObj.ProcessData_Obj.ResGroups.Default;
                        JobManagerResultSections.ResultSec_cls ResultSecEx = ResultSecsEx.ResSecGet(BatchExecutor_ResultSec_Obj);
                        ResultSecEx.ResMsg = "ERR";
                        ResultSecEx.ResCode = "201";
                    }
                }
            }

            // A short pause before the tool's output is written to the two job log files.
            System.Threading.Thread.Sleep(500);

            try
            {
                // Appending keeps the output of earlier runs in the same job folder.
                File.AppendAllText(BatchExecutorJobLogFilePath, Msg);
            }
            catch(System.Exception ex)
            {
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, string.Format("Error on writing file: {0}",BatchExecutorJobLogFilePath), true);
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, ex.Message, true);
            }

            try
            {
                // The error output is appended the same way. AppendAllText creates the file even
                // when there is nothing to write.
                File.AppendAllText(BatchExecutorErrorOutputLogFilePath, Errors);
            }
            catch(System.Exception ex)
            {
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, string.Format("Error on writing file: {0}", BatchExecutorErrorOutputLogFilePath), true);
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, ex.Message, true);
            }

            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("End {0} execution", VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(CLAGlobal.Instance.ShellExecProg_DPNE)), true);

        }

        /// <summary>
        /// Checks the tool's log for each drawing without the marker. It finds that drawing's
        /// blocks, counts them as sheets, checks that each block names the export CSV and an RVD
        /// file that exists, and records the results in the BatchExec and RVD sections.
        /// </summary>
        private void ResultLogParse(ref List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls> ObjectDataList_p)
        {
            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "Start log file parsing", true);

            // The log is searched for in the folder of the batch job file, not in the extraction
            // folder.
            string BatchJobFileFolder_DP = VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(CLAs_Obj.BatchJobFile_DPNE);
            string BatchJobLogFilePath_DPNE = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(BatchJobFileFolder_DP, "*_log.txt",Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);
            // Without the tool's log, no drawing can be checked, so every processed drawing gets
            // 301.
            if (BatchJobLogFilePath_DPNE == null)
            {
                foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObectDataObj in ObjectDataList_p)
                {
                    if (ObectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(TiffCopy_ResultSec_Obj).ResMsg.Equals(AllreadyExistsInTC) == false)
                    {
                        JobManagerResultSections.ResultSecs_cls ResultSecsEx = ObectDataObj.ProcessData_Obj.ResGroups.Default;
                        JobManagerResultSections.ResultSec_cls ResultSecEx = ResultSecsEx.ResSecGet(BatchExecutor_ResultSec_Obj);
                        ResultSecEx.ResMsg = "ERR";
                        ResultSecEx.ResCode = "301";
                    }
                }

                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "File not found", string.Format("No VPMap Pro Job log file was found in dir {0}", BatchJobFileFolder_DP), true);
                return;
            }

            string BatchJobLogFileContent = "";
            try
            {
                // The log is read in the system ANSI code page.
                BatchJobLogFileContent = File.ReadAllText(BatchJobLogFilePath_DPNE, Encoding.Default);
            }
            catch(System.Exception ex)
            {
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "ERR on reading file", BatchJobLogFilePath_DPNE, true);
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "Excpetion", ex.Message, true);
                foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObectDataObj in ObjectDataList_p)
                {
                    if (ObectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(TiffCopy_ResultSec_Obj).ResMsg.Equals(AllreadyExistsInTC) == false)
                    {
                        JobManagerResultSections.ResultSecs_cls ResultSecsEx = ObectDataObj.ProcessData_Obj.ResGroups.Default;
                        JobManagerResultSections.ResultSec_cls ResultSecEx = ResultSecsEx.ResSecGet(BatchExecutor_ResultSec_Obj);
                        ResultSecEx.ResMsg = "ERR";
                        // On this path and on the 301 path the RVD section keeps its initial
                        // state, and the log is not moved. The deletion in TextExportExecute
                        // removes the log before the next run starts the tool.
                        ResultSecEx.ResCode = "302";
                    }
                }
                return;
            }


            
            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObectDataObj in ObjectDataList_p)
            {
                if (ObectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(TiffCopy_ResultSec_Obj).ResMsg.Equals(AllreadyExistsInTC) == false)
                {
                    JobManagerResultSections.ResultSecs_cls ResultSecsEx = ObectDataObj.ProcessData_Obj.ResGroups.Default;
                    // RVD starts as UNK/500 for every drawing that went to the tool. It stays that
                    // way only if the log has no block for the drawing, and in that case the batch
                    // section gets 303.
                    JobManagerResultSections.ResultSec_cls ResultSecEx = ResultSecsEx.ResSecGet(RVD_ResultSec_Obj);
                    // The status is reset here, once per drawing and before its blocks, so that
                    // the per-sheet checks below all start from UNK.
                    ResultSecEx.ResMsg = "UNK";
                    ResultSecEx.ResCode = "500";

                    // Each drawing's block in the tool log runs from a "Läuft" line naming the
                    // file to the next "Beendet" line naming it. The pattern and the log are both
                    // upper-cased so the match ignores case. The name is escaped and must not
                    // follow a letter, digit, "_", "." or "-", so it is matched as a whole name.
                    string RegexExp_BlockBegin = string.Format("Läuft.*?(?<![A-Z0-9_.-]){0}", Regex.Escape(ObectDataObj.ObjectName));
                    string RegexExp_BlockEnd   = string.Format("Beendet.*?(?<![A-Z0-9_.-]){0}", Regex.Escape(ObectDataObj.ObjectName));
                    // Lazy groups plus Singleline let one block span several lines and stop at the
                    // first matching end marker. Each sheet of a multi-page TIFF produces its own
                    // block, so the match count is the sheet count.
                    string patternToFind = string.Format("{0}{1}{2}",RegexExp_BlockBegin,"(?<GROUP>.*?)", RegexExp_BlockEnd).ToUpper();
                    Regex RegexGroups = new Regex(patternToFind, RegexOptions.Singleline);
                    if (RegexGroups.IsMatch(BatchJobLogFileContent.ToUpper()) == true)
                    {
                        int SheetNo = RegexGroups.Matches(BatchJobLogFileContent.ToUpper()).Count;

                        foreach (Match BlockMatch in RegexGroups.Matches(BatchJobLogFileContent.ToUpper()))
                        {
                            // GROUP holds only the text between the start and end lines' file
                            // names, so the checks below look at this sheet alone.
                            string BlockBody = BlockMatch.Groups["GROUP"].Value;
                            // The CSV path is upper-cased here because the block body comes from
                            // the upper-cased log. Comparing against the raw path would never
                            // match.
                            if (BlockBody.Contains(CLAs_Obj.ExportetTextsCsvFile_DPNE.ToUpper()) == false)
                            {
                                JobManagerResultSections.ResultSecs_cls ResultSecsCsv = ObectDataObj.ProcessData_Obj.ResGroups.Default;
                                ResultSecsCsv.ResSecGet(BatchExecutor_ResultSec_Obj).ResMsg = "ERR";
                                // Set once for each block that lacks the CSV path. Together with
                                // the suffix below, the message then reads "ERR: n Sheets".
                                ResultSecsCsv.ResSecGet(BatchExecutor_ResultSec_Obj).ResCode = "304";
                            }
                            BlockBody = BlockBody.ToUpper();

                            //Export
                            if (BlockBody.Contains("EXPORT \"") && BlockBody.Contains(".RVD\""))
                            {
                                //Export Name
                                string RegexExp_BlockBody_RVD_A = string.Format("{0}", "EXPORT \"");
                                string RegexExp_BlockBody_RVD_B = string.Format("{0}", ".RVD\"");
                                string patternToFindExportName = string.Format("{0}{1}{2}", RegexExp_BlockBody_RVD_A, "(?<RVD>.*?)", RegexExp_BlockBody_RVD_B).ToUpper();
                                Regex RegexRVDFileNameWithPath = new Regex(patternToFindExportName, RegexOptions.Singleline);
                                // The Contains test above only checks that both markers occur.
                                // This pattern also needs the export quote to come before the
                                // ".RVD\"" quote; when it does not match, the code is 503.
                                if (RegexRVDFileNameWithPath.IsMatch(BlockBody) == true)
                                {
                                    // The captured path is upper case; File.Exists still finds it
                                    // because Windows file names are case-insensitive. Example:
                                    // EXPORT "C:\OUT\A1.RVD" gives C:\OUT\A1.rvd.
                                    string RVDImportFilePath = string.Format("{0}.rvd", RegexRVDFileNameWithPath.Match(BlockBody).Groups["RVD"].Value);
                                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "", true);
                                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "RVD File", RVDImportFilePath, true);
                                    if(File.Exists(RVDImportFilePath) == true)
                                    {
                                        JobManagerResultSections.ResultSecs_cls ResultSecsFound = ObectDataObj.ProcessData_Obj.ResGroups.Default;
                                        // An earlier sheet of the same drawing may already have
                                        // set an RVD error. Only lift the status to OK when no
                                        // sheet so far has failed, so one bad sheet keeps the
                                        // whole drawing at ERR.
                                        if(ResultSecsFound.ResSecGet(RVD_ResultSec_Obj).ResMsg.Contains("ERR") == false)
                                        {
                                            ResultSecsFound.ResSecGet(RVD_ResultSec_Obj).ResMsg = "OK";
                                            ResultSecsFound.ResSecGet(RVD_ResultSec_Obj).ResCode = "0";
                                        }
                                        Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintOK, "RVD File", "found", true);
                                    }
                                    else
                                    {
                                        JobManagerResultSections.ResultSecs_cls ResultSecsEx_Changed = ObectDataObj.ProcessData_Obj.ResGroups.Default;
                                        // The message contains "ERR", so the test above keeps any
                                        // later sheet of this drawing from setting OK again.
                                        ResultSecsEx_Changed.ResSecGet(RVD_ResultSec_Obj).ResMsg = "ERR: not Found";
                                        ResultSecsEx_Changed.ResSecGet(RVD_ResultSec_Obj).ResCode = "501";
                                        Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintOK, "RVD File", "NOT found", true);
                                    }
                                }
                                else
                                {
                                    JobManagerResultSections.ResultSecs_cls ResultSecsEx_Changed = ObectDataObj.ProcessData_Obj.ResGroups.Default;
                                    ResultSecsEx_Changed.ResSecGet(RVD_ResultSec_Obj).ResMsg = "ERR: not Found";
                                    ResultSecsEx_Changed.ResSecGet(RVD_ResultSec_Obj).ResCode = "503";
                                }
                            }
                            else
                            {
                                JobManagerResultSections.ResultSecs_cls ResultSecsEx_Changed = ObectDataObj.ProcessData_Obj.ResGroups.Default;
                                ResultSecsEx_Changed.ResSecGet(RVD_ResultSec_Obj).ResMsg = "ERR: not Found";
                                // 502 means the block has no export statement with an ".RVD"
                                // target at all.
                                ResultSecsEx_Changed.ResSecGet(RVD_ResultSec_Obj).ResCode = "502";
                            }
                        }


                        JobManagerResultSections.ResultSec_cls BatchExecutor1_ResultSec_Obj = ObectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(BatchExecutor_ResultSec_Obj);
                        // Both variables point to the same section object, so the suffix goes onto
                        // the drawing's own BatchExec section.
                        JobManagerResultSections.ResultSec_cls BatchExecutor2_ResultSec_Obj = BatchExecutor1_ResultSec_Obj;
                        // Appends the sheet count to whatever message the batch section already
                        // has. Example: "OK" becomes "OK: 3 Sheets", and an error set above
                        // becomes "ERR: 3 Sheets".
                        BatchExecutor2_ResultSec_Obj.ResMsg += string.Format(": {0} Sheets", SheetNo.ToString());

                    }
                    else
                    {
                        JobManagerResultSections.ResultSecs_cls ResultSecsEx1 = ObectDataObj.ProcessData_Obj.ResGroups.Default;
                        JobManagerResultSections.ResultSec_cls ResultSecEx1 = ResultSecsEx1.ResSecGet(BatchExecutor_ResultSec_Obj);
                        ResultSecEx1.ResMsg = "ERR";
                        ResultSecEx1.ResCode = "303";
                    }
                }
            }


            try
            {
                // The log is moved out of the batch folder so the next run does not see it.
                // Failures are ignored.
                File.Move(BatchJobLogFilePath_DPNE, Path.Combine(CLAGlobal.Instance.JobTemp_DP ,VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(BatchJobLogFilePath_DPNE)));
            }
            catch(System.Exception ex)
            {

            }

            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "End log file parsing", true);
        }

        /// <summary>
        /// Reads the semicolon-separated CSV and groups its rows by the database ID of the packet
        /// object whose file name they carry. Each group is then stored through the datasource. A
        /// missing CSV sets DIS-100 on drawings without the marker, and a failed store sets an
        /// error on that drawing's DIS section.
        /// </summary>
        private void DrawingIndexingSearchDataImport(ref List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls> ObjectDataList_p)
        {
            string ExportetTextsDataPaCoSeVa_FP = CLAs_Obj.ExportetTextsCsvFile_DPNE;
            if(File.Exists(ExportetTextsDataPaCoSeVa_FP) == false)
            {
                foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObectDataObj in ObjectDataList_p)
                {
                    if (ObectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(TiffCopy_ResultSec_Obj).ResMsg.Equals(AllreadyExistsInTC) == false)
                    {
                        JobManagerResultSections.ResultSecs_cls ResultSecsEx = ObectDataObj.ProcessData_Obj.ResGroups.Default;
                        JobManagerResultSections.ResultSec_cls ResultSecEx = ResultSecsEx.ResSecGet(DIS_ResultSec_Obj);
                        ResultSecEx.ResMsg = "ERR";
                        ResultSecEx.ResCode = "DIS-100";
                    }
                }
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "CSV file not found", ExportetTextsDataPaCoSeVa_FP, true);
                return;
            }

            List<VALSALOR.PlmJobManager.JobServer.DrawingIndexingSearch_cls> DrawingIndexingSearchBogrSoMa_Col = new List<VALSALOR.PlmJobManager.JobServer.DrawingIndexingSearch_cls>();
            // FileShare.ReadWrite allows the file to be opened even while another process still
            // holds it.
            using (FileStream ExportetTextsDataPaCoSeVa_Fs = new FileStream(ExportetTextsDataPaCoSeVa_FP, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
				Microsoft.VisualBasic.FileIO.TextFieldParser TextFieldParser_Obj = new Microsoft.VisualBasic.FileIO.TextFieldParser(ExportetTextsDataPaCoSeVa_Fs);
                TextFieldParser_Obj.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
                // Only the semicolon separates fields. Other parser settings keep their defaults.
                TextFieldParser_Obj.SetDelimiters(new string[] { ";" });
                // These default column positions are used until a header row is seen. A header row
                // replaces them with the actual positions.
                int Index_Text_SO = 0;
                int Index_File_SO = 1;
                int Index_Sheet_SO = 2;
                int Index_XPos_SO = 3;
                int Index_YPos_SO = 4;
                string Header_Text_SO = "Text";
                string Header_File_SO = "Datei";
                string Header_Sheet_SO = "Seite";
                string Header_XPos_SO = "XPos";
                string Header_YPos_SO = "YPos";

                List<string> HeaderExpected_StrCol = new List<string>();
                HeaderExpected_StrCol.Add(Header_Text_SO);
                HeaderExpected_StrCol.Add(Header_File_SO);
                HeaderExpected_StrCol.Add(Header_Sheet_SO);
                HeaderExpected_StrCol.Add(Header_XPos_SO);
                HeaderExpected_StrCol.Add(Header_YPos_SO);

                while (!TextFieldParser_Obj.EndOfData)
                {
                    try
                    {
                        string[] LineFields_SaCoSo = TextFieldParser_Obj.ReadFields();
                        // Rows with fewer than five fields are ignored.
                        if(LineFields_SaCoSo != null && LineFields_SaCoSo.Length > 4)
                        {
                            // A row whose first field is one of the expected header names is
                            // treated as a header and is not imported as data.
                            if(HeaderExpected_StrCol.Contains(LineFields_SaCoSo[0]))
                            {
                                // Example: the header "Datei;Text;Seite;YPos;XPos" sets the file
                                // index to 0, text 1, sheet 2, Y 3 and X 4. A name not found in
                                // the header keeps its previous index, and names are compared with
                                // exact case.
                                int i = 0;
                                foreach (string header_item in LineFields_SaCoSo)
                                {
                                    if (header_item == Header_Text_SO)
                                    {
                                        Index_Text_SO = i;
                                    }
                                    else if (header_item == Header_File_SO)
                                    {
                                        Index_File_SO = i;
                                    }
                                    else if (header_item == Header_Sheet_SO)
                                    {
                                        Index_Sheet_SO = i;
                                    }
                                    else if (header_item == Header_XPos_SO)
                                    {
                                        Index_XPos_SO = i;
                                    }
                                    else if (header_item == Header_YPos_SO)
                                    {
                                        Index_YPos_SO = i;
                                    }
                                    i++;
                                }
                            }
                            else
                            {
                                string DrawingFullNameWithExtension = VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(LineFields_SaCoSo[Index_File_SO]);
                                // The file column is matched to a packet object by file name only,
                                // ignoring case. Rows for unknown files are skipped.
                                VALSALOR.PlmJobManager.JobServer.ObjectData_cls projectcontentData_ObjActual = ObjectDataList_p.Where(obj => obj.ObjectName.ToUpper().Equals(DrawingFullNameWithExtension.ToUpper())).FirstOrDefault();

                                if(projectcontentData_ObjActual == null) continue;

                                VALSALOR.PlmJobManager.JobServer.DrawingIndexingValue_cls DrawingIndexingValue_MoSo = new VALSALOR.PlmJobManager.JobServer.DrawingIndexingValue_cls();
                                // The sheet is kept as the text found in the CSV, without parsing.
                                DrawingIndexingValue_MoSo.inSheet = LineFields_SaCoSo[Index_Sheet_SO];

                                double double_try_Obj = 0;
                                // The dot is replaced by a comma, so parsing assumes a culture
                                // that uses the comma as its decimal separator. A failed parse
                                // leaves 0.
                                double.TryParse(LineFields_SaCoSo[Index_XPos_SO].Replace(".", ","), out double_try_Obj);
                                DrawingIndexingValue_MoSo.CoordinateX = double_try_Obj;

                                double double_try_Obj2 = 0;
                                // Same conversion as for X. Example: "3.25" becomes "3,25", which
                                // parses to 3.25 under a comma-decimal culture.
                                double.TryParse(LineFields_SaCoSo[Index_YPos_SO].Replace(".",","), out double_try_Obj2);
                                DrawingIndexingValue_MoSo.CoordinateY = double_try_Obj2;

                                DrawingIndexingValue_MoSo.Value = LineFields_SaCoSo[Index_Text_SO];


                                //FindTbl Id
                                VALSALOR.PlmJobManager.JobServer.DrawingIndexingSearch_cls DrawingIndexingSearch_Actual_Obj = DrawingIndexingSearchBogrSoMa_Col.Where(obj => obj.ObjectTblID.Equals(projectcontentData_ObjActual.Objects_tbl_ID)).FirstOrDefault();

                                //AddOrChange to DrawingIndexingSearchCol
                                if (DrawingIndexingSearch_Actual_Obj == null)
                                {
                                    DrawingIndexingSearch_Actual_Obj = new VALSALOR.PlmJobManager.JobServer.DrawingIndexingSearch_cls();
                                    DrawingIndexingSearch_Actual_Obj.ObjectTblID = projectcontentData_ObjActual.Objects_tbl_ID;

                                    DrawingIndexingSearchBogrSoMa_Col.Add(DrawingIndexingSearch_Actual_Obj);
                                }
                                DrawingIndexingSearch_Actual_Obj.DrawingIndexingValues.Add(DrawingIndexingValue_MoSo);

                            }
                        }
                    }
                    catch (Microsoft.VisualBasic.FileIO.MalformedLineException ex)
                    {
                        // A malformed line is logged and skipped. The parser has already moved
                        // past it, so the loop continues with the next line.
                        Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, VALSALOR.Tools.JF_ErrHandler_cls.MyAppl_ExToStr(VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex, String.Format("Exception on parsing file {0}:", ExportetTextsDataPaCoSeVa_FP)), true);
                    }
                }
                TextFieldParser_Obj.Dispose();
            }

            // Storing starts only after the whole file has been read, so each object's values are
            // sent in one call.
            foreach(VALSALOR.PlmJobManager.JobServer.DrawingIndexingSearch_cls DrawingIndexingSearch_Obj in DrawingIndexingSearchBogrSoMa_Col)
            {

                // The object is found again by ID so that its DIS section can be flagged. With no
                // match, a failed store is neither recorded nor printed.
                VALSALOR.PlmJobManager.JobServer.ObjectData_cls projectcontentData_ObjActual = ObjectDataList_p.Where(obj => obj.Objects_tbl_ID.Equals(DrawingIndexingSearch_Obj.ObjectTblID)).FirstOrDefault();

                VALSALOR.Tools.JF_Return_cls JF_Return_Obj = Datasource_Obj.DrawingIndexingSearchObjectAddToDB(DrawingIndexingSearch_Obj);
                if (projectcontentData_ObjActual != null && JF_Return_Obj.ResultIsEverythingOk == false)
                {
                    JobManagerResultSections.ResultSecs_cls ResultSecsEx = projectcontentData_ObjActual.ProcessData_Obj.ResGroups.Default;
                    JobManagerResultSections.ResultSec_cls ResultSecEx = ResultSecsEx.ResSecGet(DIS_ResultSec_Obj);
                    ResultSecEx.ResMsg = "ERR";

                    // The datasource's own error code is used when it is present and not "0".
                    // Otherwise DIS-101 is set.
                    if (String.IsNullOrEmpty(JF_Return_Obj.ResultCodeAsString) == false && !JF_Return_Obj.ResultCodeAsString.Equals("0"))
                    {
                        ResultSecEx.ResCode = JF_Return_Obj.ResultCodeAsString;
                    }
                    else
                    {
                        ResultSecEx.ResCode = "DIS-101";
                    }


                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, "Error on getting Drawing Indexing Search Informations", true);

                    if (JF_Return_Obj.Ex != null)
                    {
                        Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, VALSALOR.Tools.JF_ErrHandler_cls.MyAppl_ExToStr(VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, JF_Return_Obj.Ex, "Exception:"), true);
                    }
                    if (JF_Return_Obj.ExitMsgExist == true)
                    {
                        // ExitMsg is printed under the label "SQL Command".
                        Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "SQL Command", JF_Return_Obj.ExitMsg, true);
                    }
                }
            }

            try
            {
                // The CSV is moved into the job temp folder so the next run starts without it.
                // Failures are ignored.
                File.Move(ExportetTextsDataPaCoSeVa_FP, Path.Combine(CLAGlobal.Instance.JobTemp_DP, VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(ExportetTextsDataPaCoSeVa_FP)));
            }
            catch (System.Exception ex)
            {

            }
        }

        /// <summary>
        /// Deletes every file matching "*.tif*" at the top level of the extraction folder,
        /// including files this run did not copy. RVD files in TifRDVDataExportFolder are deleted
        /// only when CleanUpRVDFiles is set.
        /// </summary>
        private void DataCleanUp()
        {
            //Cleaning up all tif files ...
            ReadOnlyCollection<string> tiffCopy2TiffTextExtractFolderFiles = VALSALOR.Tools.JF_ToolsFile.FileFindAllFilesInSubDir(CLAs_Obj.TiffTextExtractFolder_DP, "*.tif*", Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);
            if (tiffCopy2TiffTextExtractFolderFiles != null)
            {
                foreach(string tifFileDPNE_Item in tiffCopy2TiffTextExtractFolderFiles)
                {
                    VALSALOR.Tools.JF_ToolsFile.FileDelete(tifFileDPNE_Item);
                }
            }

            //Cleaning up all rvd files ...
            if (CLAs_Obj.CleanUpRVDFiles == true)
            {
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "RVD files will be cleaned up!", true);
                // The RVD folder comes from TifRDVDataExportFolder, while ResultLogParse checked
                // the RVD paths written in the log, so both must point to the same place for this
                // cleanup to remove those files.
                ReadOnlyCollection<string> rvdFilesFolderFiles = VALSALOR.Tools.JF_ToolsFile.FileFindAllFilesInSubDir(CLAs_Obj.TifRDVDataExportFolder, "*.rvd", Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);
                if (rvdFilesFolderFiles != null)
                {
                    foreach (string rvdFileDPNE_Item in rvdFilesFolderFiles)
                    {
                        VALSALOR.Tools.JF_ToolsFile.FileDelete(rvdFileDPNE_Item);
                    }
                }
            }
            else
            {
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "RVD files will NOT be cleaned up!", true);
            }
        }
        #endregion
    }


}
#pragma warning restore 1591
