/*
 * Builds the result sections reported for a named-reference cleanup job and fills them from a CSV
 * log. The constructor binds the log file named in CLAGlobal and creates five sections, each
 * starting with ResCode "0". EvaluateResult first records whether the log exists and reads it if
 * so. It then gives the section set to every object's process data. Only when the log was found
 * does it match log rows to objects by PUID and write each row's message and code into the section
 * named in that row. After that, the job result is written through CLAGlobal.
 */
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR;
using static VALSALOR.Tools.JF_ToolsFile;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using JobManager.CmdTools.Controller;
using VALSALOR.Tools;

namespace JobManager.CmdTools.PartUtility_2018_04
{
    public class EvalResult_Custom04
    {
        #region Fields

            /// <summary>
            /// Section set handed to the job manager. It is created once in the constructor, then
            /// cleared and refilled by ResultSecs_Obj_ResetToDefaultValues, so it must exist before
            /// that call.
            /// </summary>
            private JobManagerResultSections.ResultSecs_cls PResToJobMgr_ResultSecs;
            private JobManagerResultSections.ResultSec_cls RSec01_PC;
            private JobManagerResultSections.ResultSec_cls RSec02_CleanNamedRef_UGPartBox_ResSec;
            private JobManagerResultSections.ResultSec_cls RSec03_CleanNamedRef_UGPartAttributes_ResSec;
            private JobManagerResultSections.ResultSec_cls RSec04_CleanNamedRef_UGPartAttr_ResSec;
            private JobManagerResultSections.ResultSec_cls RSec05_CleanNamedRef_TrushapeData_ResSec;
	    private CLAs_cls CLAs_Obj;
	    /// <summary>
	    /// Wraps the log file named by CLAGlobal.Instance.LogFile. Its csv_Obj rows are used by
	    /// parseResultsFromLog, which only runs after FileReadAllText has run.
	    /// </summary>
	    private VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls TCDatasetNamedRefCleanupLog_fp;
        #endregion

        #region Constructors


        public EvalResult_Custom04(CLAs_cls CLAs_Obj_p)
        {
            PResToJobMgr_ResultSecs = new JobManagerResultSections.ResultSecs_cls("TCDatasetNamedRefCleanup", "0");
		TCDatasetNamedRefCleanupLog_fp = new  VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(CLAGlobal.Instance.LogFile); 
		CLAs_Obj = CLAs_Obj_p;
            // Runs last because the reset clears and refills PResToJobMgr_ResultSecs, which must
            // already be assigned above.
            ResetToDefaultValues();
        }

        #endregion

        #region Properties



        #endregion

        #region Methods

            public void ResetToDefaultValues()
            {
                ResultSecs_Obj_ResetToDefaultValues();
            }

            /// <summary>
            /// Creates five new section objects, each with ResCode "0", and adds them in a fixed
            /// order. The RSec fields then point to the new objects, so sections from an earlier
            /// reset are no longer written to by this class.
            /// </summary>
            public void ResultSecs_Obj_ResetToDefaultValues()
            {
                PResToJobMgr_ResultSecs.ResultSec_Objs.Clear();
                PResToJobMgr_ResultSecs.EntireResult_Obj = new JobManagerResultSections.ResultSec_cls() { ResCode = "", ResMsg = "" };

                PResToJobMgr_ResultSecs.ResultSec_Objs.Clear();
                PResToJobMgr_ResultSecs.EntireResult_Obj = new JobManagerResultSections.ResultSec_cls() { ResCode = "", ResMsg = "" };
                RSec01_PC = new JobManagerResultSections.ResultSec_cls("PContr") { ResCode = "0" };
                RSec02_CleanNamedRef_UGPartBox_ResSec = new JobManagerResultSections.ResultSec_cls("UGPART-BBOX") { ResCode = "0" };		
                RSec03_CleanNamedRef_UGPartAttributes_ResSec = new JobManagerResultSections.ResultSec_cls("UGPART-ATTRIBUTES") { ResCode = "0" };		
                RSec04_CleanNamedRef_UGPartAttr_ResSec = new JobManagerResultSections.ResultSec_cls("UGPART-ATTR") { ResCode = "0" };
                RSec05_CleanNamedRef_TrushapeData_ResSec = new JobManagerResultSections.ResultSec_cls("Trushape-Data") { ResCode = "0" };
		
                PResToJobMgr_ResultSecs.AddResultSection(RSec01_PC);
                PResToJobMgr_ResultSecs.AddResultSection(RSec02_CleanNamedRef_UGPartBox_ResSec);
                PResToJobMgr_ResultSecs.AddResultSection(RSec03_CleanNamedRef_UGPartAttributes_ResSec);
                PResToJobMgr_ResultSecs.AddResultSection(RSec04_CleanNamedRef_UGPartAttr_ResSec);
                PResToJobMgr_ResultSecs.AddResultSection(RSec05_CleanNamedRef_TrushapeData_ResSec);
                
            }    // ResultSecs_Obj_ResetToDefaultValues


        /// <summary>
        /// Steps run in order: the log status is set first, the section set is then given to each
        /// object, and parsing finally writes into those per-object sections.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls EvaluateResult()
        {
            VALSALOR.Tools.JF_Return_cls rtc = new VALSALOR.Tools.JF_Return_cls();
		try
		{
			Controller.Tools.PrintObjectValue(CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG, "MIROVO TCDataSetNamedRefCleanUp", CLAGlobal.Instance.LogFile + "..");

			// A found log gives ResCode "0" and reads the file. A missing log gives "01", which
			// also skips the per-object parsing below.
			if (TCDatasetNamedRefCleanupLog_fp.FileDef.File_Exists)
			{
				RSec01_PC.ResMsg = "Log:ff";
				RSec01_PC.ResCode = "0";
				TCDatasetNamedRefCleanupLog_fp.FileReadAllText();
	                Controller.Tools.PrintMsg(CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, RSec01_PC.ResMsg);
			}
			else
			{
				RSec01_PC.ResMsg = "Log:fnf";
				RSec01_PC.ResCode = "01";
	                Controller.Tools.PrintMsg(CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, RSec01_PC.ResMsg);
			}

                    foreach (ObjectData_cls ObjectData_cur in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                    {
                        // Runs for every object whether or not the log was found, so each object
                        // receives the section set including the log-status section.
                        ObjectData_cur.ProcessData_Obj.ResGroupCopyAdd(ref PResToJobMgr_ResultSecs, true, true);
                    }

                    // Only true when the branch above read the file, so the CSV rows are loaded
                    // before parsing.
                    if (RSec01_PC.ResCode == "0")
                    {
                        foreach (ObjectData_cls ObjectData_cur in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
			    {
				    ObjectData_cls ObjectData_ref = ObjectData_cur;
				    parseResultsFromLog(ref ObjectData_ref);
			    }
                    }
		}
		catch (Exception ex)
		{
			rtc.Ex = ex;
		}

		// The job result is written even after an exception; an exception stored in rtc.Ex is
		// carried over to the returned result.
		var evalEx = rtc.Ex;
		rtc = CLAGlobal.Instance.JobData2Result_Write();
		if (evalEx != null && rtc.Ex == null)
		{
			rtc.Ex = evalEx;
		}

		return rtc;
        }    // EvaluateResult

	/// <summary>
	/// Scans every log row for the single object passed in, so the log is walked once per object
	/// and rows with other PUIDs are ignored.
	/// </summary>
	private void parseResultsFromLog( ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_cur_p )
	{
		try
		{
		
		foreach (var CsvLine_cur in TCDatasetNamedRefCleanupLog_fp.csv_Obj.csvLines)
		{
			// Rows with fewer than four cells are skipped because column 3 is read. Column 0 holds
			// the PUID, column 2 the section name and column 3 the message.
			if (CsvLine_cur.csvRowCell.Count > 3)
			{
				string PUID_cur_p =  CsvLine_cur.csvRowCell[0];
				if (ObjectData_cur_p.ObjectPuid == PUID_cur_p)
				{
					string ResGroupName =  CsvLine_cur.csvRowCell[2];
					String ResSecMsg    = CsvLine_cur.csvRowCell[3];
					
					
			                // Example: a message containing "reference gefunden" becomes
			                // "RefObj.Clean.ERR cannot remove ref.", which contains ".ERR" and so
			                // ends with ResCode "11". The other three replacements produce no
			                // ".ERR" and keep the code set by SetDefaultOk.
			                ResSecMsg = ResSecMsg.Replace("keine Named Reference", "RefObj.No");
					ResSecMsg = ResSecMsg.Replace("reference gefunden", "RefObj.Clean.ERR cannot remove ref.");
					ResSecMsg = ResSecMsg.Replace("reference ausgeschnitten", "RefObj.Cut.Only");
					ResSecMsg = ResSecMsg.Replace("reference object geloescht", "RefObj.Del");
					ResSecMsg = VALSALOR.Tools.JF_ToolsString.StringRemoveDoubledBlank (ResSecMsg);
					
					// A section name from the log with no matching section in the object's default
					// group leaves that row without effect.
					if (ObjectData_cur_p.ProcessData_Obj.ResGroups.Default.ResSecGet(ResGroupName) != null)
					{
			                    JobManagerResultSections.ResultSec_cls ResSec_cur = ObjectData_cur_p.ProcessData_Obj.ResGroups.Default.ResSecGet(ResGroupName);
			                    // Because the section is reset for each row, when several rows
			                    // share a PUID and section name, the last row's message and code
			                    // remain.
			                    ResSec_cur.SetDefaultOk();
					    ResSec_cur.ResMsg = ResSecMsg;			
		
			                    if (ResSec_cur.ResMsg.Contains(".ERR"))
			                    {
			                        ResSec_cur.ResCode = "11";
						
			                    }					
					}
				}	// if (ObjectData_cur_p.ObjectPuid == PUID_cur_p)
			}	// if (CsvLine_cur.csvRowCell.Count > 3)
		}	// foreach (var CsvLine_cur in TCDatasetNamedRefCleanupLog_fp.csv_Obj.csvLines)
	}	// Try
	catch (Exception ex)
	{
		JobManagerResultSections.ResultSec_cls ResSec_cur;
		// Any exception during the scan stores ResCode "10" and the exception text in the section
		// that ResSecGet returns for RSec01_PC.
		ResSec_cur = ObjectData_cur_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSec01_PC);
		ResSec_cur.ResCode = "10";
		ResSec_cur.ResMsg = ex.Message;
	}	// Catch

	}	// private void parseResultsFromLog( ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_cur_p )
        #endregion


    }    // class EvalResult_Custom04
}
