/*
 * Reads a STEP translator log for each job object, grades the translation from the log's totals
 * and its WARNING/ERROR lines, and records the grade as a "[StepLogFile:OK|WRN|ERR]" tag in
 * ProcessResultExtendedData and, on failure, as result code "101". Run picks the job package, and
 * for each object whose CLI name matches it calls LogFileLinesGet and then StepLogFileParse. It
 * then copies results between objects of the same item revision, stamps state and end times, and
 * writes the package back through CLAGlobal_Obj. The logFile_DPNE field is shared state: Run sets
 * it before parsing, and StepLogFileParse reads it as the result link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using JobManager.CmdTools;
using JobManager.CmdTools.Controller;
using VALSALOR.Tools;
using System.IO;
using Microsoft.VisualBasic;
using VALSALOR.PlmJobManager.JobServer;
using JobManager.CmdTools.Contracts;

namespace JobManager.CmdTools
{
    public class LOTAR_2014_02_01_StepFileLogEval
    {
        /// <summary>
        /// Tags are built as "[StepLogFile:...]" from this key, but the lookups and the regex spell
        /// "[StepLogFile" out literally, so renaming the key also means editing those strings.
        /// </summary>
        private const String StepLogFileKey = "StepLogFile";
        JobManager.CmdTools.LongTermArchivement_2014_02.CLAs_cls CLAs_Obj;
        JobManager.CmdTools.Contracts.ICLAGlobal CLAGlobal_Obj;
        String _logFile_DPNE;

    
        /// <summary>
        /// Only stores the two passed objects. Run reads its options (CLI name, log path, custom
        /// error bit) from CLAs_Obj and reads and replaces job data through CLAGlobal_Obj.
        /// </summary>
        public LOTAR_2014_02_01_StepFileLogEval(ref JobManager.CmdTools.LongTermArchivement_2014_02.CLAs_cls CLAs_Obj_p, ref JobManager.CmdTools.Contracts.ICLAGlobal CLAGlobal_Obj_p)
        {
            this.logFile_DPNE = "";
            CLAs_Obj = CLAs_Obj_p;
            CLAGlobal_Obj = CLAGlobal_Obj_p;
        }

        /// <summary>
        /// Path of the log being evaluated. StepLogFileParse reads it to set ProcessResultLink, so
        /// it must be assigned before that call.
        /// </summary>
        String logFile_DPNE
        {
            get { return _logFile_DPNE; }
            set { _logFile_DPNE = value; }
        }

        /// <summary>
        /// Returns whatever JobData2Result_Write returns after the evaluated package has been
        /// stored back as JobData1ToProcess.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls Run()
        {
            Boolean preserveJobResults = false;
            VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls jdop;

            // A non-empty JobData2Result comes from object preparation and already has result
            // codes, so those are kept. Otherwise the create/translate data is used and every code
            // is first reset to "0".
            if (CLAGlobal_Obj.JobData2Result.ObjectDataSet_Obj.Count > 0)
            {
                jdop = CLAGlobal_Obj.JobData2Result;
                //Result of Object preparation
            }
            else
            {
                jdop = CLAGlobal_Obj.JobData1ToProcess;
                //Result of Create/Translate
                preserveJobResults = true;
            }

            // An empty ObjectCliName selects every object. Otherwise only objects whose CLI name
            // matches, ignoring case, are evaluated, but all objects still go through the later
            // loops.
            foreach(VALSALOR.PlmJobManager.JobServer.ObjectData_cls oDataItem in jdop.ObjectDataSet_Obj.Values)
            {
                VALSALOR.PlmJobManager.JobServer.ObjectData_cls oData = oDataItem;
                //Check which CLI needs to be processed
                if (String.IsNullOrEmpty(CLAs_Obj.ObjectCliName) || oData.ObjectCliName.ToUpper().Equals(CLAs_Obj.ObjectCliName.ToUpper()))
                {
                    //Init this objects CLI result
                    if (preserveJobResults)
                    {
                        //If not result of files preparation. Preparation already have a result code
                        oData.ProcessData_Obj.ProcessResultCode = "0";//000
                        oData.ProcessData_Obj.ProcessResultMsg = "";//Ok
                    }
                    


                    // With the custom bit set, the incoming code is saved and the working code
                    // reset to "0", so afterwards a non-"0" code can only come from the log check.
                    // A non-numeric code is saved as 0, because TryParse yields 0 on failure.
                    Int32 customErrResultCode = 0;
                    if (CLAs_Obj.CustomErrResultCodeBit != 0)
                    {
                        Int32.TryParse(oData.ProcessData_Obj.ProcessResultCode, out customErrResultCode);
                        oData.ProcessData_Obj.ProcessResultCode = "0";//reset to ok
                    }

                    //Evaluate log file
                    logFile_DPNE = CLAs_Obj.StepLogFile;
                    // The same configured log path is read again for each selected object.
                    System.Collections.Generic.List<String> logFileLines = LogFileLinesGet(ref oData, logFile_DPNE);
                    // A null list means the file could not be read. LogFileLinesGet has then
                    // already set code "101" and the ERR tag, and the custom-code handling below
                    // is skipped, so the saved code is not restored.
                    if (!(logFileLines == null))
                    {
                        StepLogFileParse(ref oData, logFileLines);

                        if (CLAs_Obj.CustomErrResultCodeBit != 0)
                        {
                            if (!oData.ProcessData_Obj.ProcessResultCode.Equals("0"))
                            {
                                JobManager.CmdTools.Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "Default Result code without CustomErrResultCode: " + oData.ProcessData_Obj.ProcessResultCode.ToString());
                                // Example: saved code 0 and a failed log (code "101") give
                                // whatever GetResultCodeForCustomErrResultCodeBite returns for 0
                                // and the configured bit.
                                oData.ProcessData_Obj.ProcessResultCode = LOTAR_Tools_cls.GetResultCodeForCustomErrResultCodeBite(customErrResultCode, CLAs_Obj.CustomErrResultCodeBit);//set Log Result to custom LOTAR result
                                JobManager.CmdTools.Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "Result code with CustomErrResultCode...........: " + oData.ProcessData_Obj.ProcessResultCode.ToString());
                            }
                            else
                            {
                                // When the log passed, the code saved before the check is
                                // restored, so the log check does not change it.
                                oData.ProcessData_Obj.ProcessResultCode = customErrResultCode.ToString();//set to custom LOTAR result
                            }
                        }
                    }
                }
            }

            //Inherit next step
            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls oData in jdop.ObjectDataSet_Obj.Values)
            {
                // Compares every pair of objects, including an object with itself. Non-"DS"
                // objects with the same ItemNameRev overwrite each other's six result fields.
                // After the last matching source in enumeration order has run, all of them share
                // one set of values, while "DS" objects keep their own.
                foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls oData_4next in jdop.ObjectDataSet_Obj.Values)
                {
                    if (!oData_4next.ObjectClass.Equals("DS"))
                    {
                        if (oData.ObjectIr.ItemNameRev.Equals(oData_4next.ObjectIr.ItemNameRev))
                        {
                            oData_4next.ProcessData_Obj.ProcessResultCode = oData.ProcessData_Obj.ProcessResultCode;
                            oData_4next.ProcessData_Obj.ProcessResultMsg = oData.ProcessData_Obj.ProcessResultMsg;
                            oData_4next.ProcessData_Obj.ProcessResultExtendedData = oData.ProcessData_Obj.ProcessResultExtendedData;
                            oData_4next.ProcessData_Obj.ProcessResultLink = oData.ProcessData_Obj.ProcessResultLink;
                            oData_4next.ProcessData_Obj.ProcessState = oData.ProcessData_Obj.ProcessState;
                            oData_4next.ProcessData_Obj.ProcessResultHasWarning = oData.ProcessData_Obj.ProcessResultHasWarning;
                        }
                    }
                }
            }


            //Last settings
            VALSALOR.PlmJobManager.JobServer.ProcessStateInterpreted_cls processStateInterpreted_Obj = new ProcessStateInterpreted_cls();
            // Runs for every object, selected or not. It copies the job's state column, derives
            // the current state from the object and the job data, and stamps the end time.
            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls oDataItem in jdop.ObjectDataSet_Obj.Values)
            {
                VALSALOR.PlmJobManager.JobServer.ObjectData_cls oData = oDataItem;
                oData.ObjectDataTableProcStateCol = jdop.JobData_Obj.ProcessProcStateCol;
                oData.ObjectProcStateColStatusCur = processStateInterpreted_Obj.ProcessStateInterpreted(ref oData, jdop.JobData_Obj);
                oData.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
            }

            jdop.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;

            // The evaluated package replaces JobData1ToProcess before the write call that produces
            // the return value.
            CLAGlobal_Obj.JobData1ToProcess = jdop;
            return CLAGlobal_Obj.JobData2Result_Write();
        }













        /// <summary>
        /// Returns every line of the file, or null after any exception from File.ReadAllLines
        /// (missing file, no access, bad path). On failure the object gets the ERR tag and code
        /// "101", and the exception text is printed.
        /// </summary>
        private System.Collections.Generic.List<String> LogFileLinesGet(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectData_obj_p, String logFile_DPNE_p)
        {
            System.Collections.Generic.List<string> stringLines = new System.Collections.Generic.List<string>();
            try
            {
                stringLines.AddRange(File.ReadAllLines(logFile_DPNE_p));
            }
            catch (Exception ex)
            {
                String StepLogFileKeyReplacement = String.Format("[{0}:ERR]", StepLogFileKey);
                if (objectData_obj_p.ProcessData_Obj.ProcessResultExtendedData.Contains("[StepLogFile"))
                {
                    // Replaces every existing "[StepLogFile:...]" tag with the new one, for
                    // example "[A:OK][StepLogFile:OK]" becomes "[A:OK][StepLogFile:ERR]". If the
                    // data contains "[StepLogFile" but no complete tag, it is left unchanged.
                    objectData_obj_p.ProcessData_Obj.ProcessResultExtendedData = new Regex("\\[StepLogFile:.*?\\]").Replace(objectData_obj_p.ProcessData_Obj.ProcessResultExtendedData, StepLogFileKeyReplacement);
                }
                else
                {
                    objectData_obj_p.ProcessData_Obj.ProcessResultExtendedData += StepLogFileKeyReplacement;
                }
                objectData_obj_p.ProcessData_Obj.ProcessResultCode = "101";//Errorprotokoll  fehlt oder nicht zugreifbar
                JobManager.CmdTools.Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, ex.Message);

                stringLines = null;
            }
            return stringLines;
        }

        /// <summary>
        /// Scans every line for fixed translator markers, then grades the result. OK and WRN only
        /// change the tag (WRN also sets the warning flag) and leave ProcessResultCode as it was.
        /// ERR sets the tag, the link and code "101".
        /// </summary>
        private void StepLogFileParse(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectData_obj_p, System.Collections.Generic.List<String> logFileLines_p)
        {
            // -1 means the marker line was never seen. A marker line whose number does not parse
            // sets the counter to 0, not -1, because TryParse returns 0 on failure.
            Int32 numberSolidsInpu = -1;
            Int32 numberSolidsProcessed = -1;
            Int32 numberSolidsWithProblems = -1;
            Int32 numberSolidsNotProcessed = -1;

            Boolean translatorFinsihed = false;
            Boolean hasErrorsOrWarnings = false;
            foreach (String logFileLine in logFileLines_p)
            {
                //Evaluate Translator log line 'Translation finished'
                if (logFileLine.Contains(@"! INFO-     End of Translation:"))
                {
                    translatorFinsihed = true;
                }
                // The markers are matched with Contains, so text before them on a line is allowed.
                // If a marker appears more than once, the last occurrence wins.
                if (logFileLine.Contains(@"! INFO-     Total number of solids input for this translation  :"))
                {
                    Int32.TryParse(VALSALOR.Tools.JF_ToolsString.StringFilterNumBeginnL(logFileLine, ""), out numberSolidsInpu);
                }
                if (logFileLine.Contains(@"! INFO-     Number of solids processed without problems        :"))
                {
                    Int32.TryParse(VALSALOR.Tools.JF_ToolsString.StringFilterNumBeginnL(logFileLine, ""), out numberSolidsProcessed);
                }
                if (logFileLine.Contains(@"! INFO-     Number of solids with problems output as sheets    :"))
                {
                    Int32.TryParse(VALSALOR.Tools.JF_ToolsString.StringFilterNumBeginnL(logFileLine, ""), out numberSolidsWithProblems);
                }
                if (logFileLine.Contains(@"! INFO-     Number of solids not processed                     :"))
                {
                    Int32.TryParse(VALSALOR.Tools.JF_ToolsString.StringFilterNumBeginnL(logFileLine, ""), out numberSolidsNotProcessed);
                }
                //Evaluate Translator log line 'WARNING' or 'ERROR'
                if ((logFileLine.Contains(@"! WARNING")) | (logFileLine.Contains(@"! ERROR")))
                {
                    hasErrorsOrWarnings = true;
                }
            }

            Boolean translationsOkSettingsOk = false;
            if (translatorFinsihed)
            {
                // All four totals must have been found. A missing one sends the result to the ERR
                // branch even when the end marker was seen.
                if (numberSolidsInpu > -1 & numberSolidsProcessed > -1 & numberSolidsWithProblems > -1 & numberSolidsNotProcessed > -1)
                {
                    // Example: 5 input, 5 processed, 0 with problems, 0 not processed gives OK. 5,
                    // 3, 2, 0 gives WRN. 5, 4, 0, 0 matches neither branch and gives ERR.
                    if (numberSolidsInpu == numberSolidsProcessed & numberSolidsWithProblems == 0 & numberSolidsNotProcessed == 0)
                    {
                        translationsOkSettingsOk = true;
                    }
                    else if (numberSolidsNotProcessed == 0 & numberSolidsWithProblems > 0)
                    {
                        // Solids written out as sheets count as a warning, not a failure, as long
                        // as none were left unprocessed.
                        hasErrorsOrWarnings = true;
                        translationsOkSettingsOk = true;
                    }
                }
            }

            // Translation not finished, totals missing, or totals not matching either rule all
            // lead to the ERR branch.
            if (translationsOkSettingsOk)
            {
                if (hasErrorsOrWarnings)
                {
                    String StepLogFileKeyReplacement = String.Format("[{0}:WRN]", StepLogFileKey);
                    if (objectData_obj_p.ProcessData_Obj.ProcessResultExtendedData.Contains("[StepLogFile"))
                    {
                        objectData_obj_p.ProcessData_Obj.ProcessResultExtendedData = new Regex("\\[StepLogFile:.*?\\]").Replace(objectData_obj_p.ProcessData_Obj.ProcessResultExtendedData, StepLogFileKeyReplacement);
                    }
                    else
                    {
                        objectData_obj_p.ProcessData_Obj.ProcessResultExtendedData += StepLogFileKeyReplacement;
                    }
                    objectData_obj_p.ProcessData_Obj.ProcessResultHasWarning = true;
                }
                else
                {
                    String StepLogFileKeyReplacement = String.Format("[{0}:OK]", StepLogFileKey);
                    if (objectData_obj_p.ProcessData_Obj.ProcessResultExtendedData.Contains("[StepLogFile"))
                    {
                        objectData_obj_p.ProcessData_Obj.ProcessResultExtendedData = new Regex("\\[StepLogFile:.*?\\]").Replace(objectData_obj_p.ProcessData_Obj.ProcessResultExtendedData, StepLogFileKeyReplacement);
                    }
                    else
                    {
                        objectData_obj_p.ProcessData_Obj.ProcessResultExtendedData += StepLogFileKeyReplacement;
                    }
                }
            }
            else
            {
                String StepLogFileKeyReplacement = String.Format("[{0}:ERR]", StepLogFileKey);
                if (objectData_obj_p.ProcessData_Obj.ProcessResultExtendedData.Contains("[StepLogFile"))
                {
                    objectData_obj_p.ProcessData_Obj.ProcessResultExtendedData = new Regex("\\[StepLogFile:.*?\\]").Replace(objectData_obj_p.ProcessData_Obj.ProcessResultExtendedData, StepLogFileKeyReplacement);
                }
                else
                {
                    objectData_obj_p.ProcessData_Obj.ProcessResultExtendedData += StepLogFileKeyReplacement;
                }
                // Points the result at the log file, using the field that Run set just before this
                // call.
                objectData_obj_p.ProcessData_Obj.ProcessResultLink = logFile_DPNE;
                objectData_obj_p.ProcessData_Obj.ProcessResultCode = "101";//Errorprotokoll  fehlt oder nicht zugreifbar
            }
        }














    }

}
