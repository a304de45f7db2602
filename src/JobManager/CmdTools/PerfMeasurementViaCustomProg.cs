/*
 * Runs a configured external program for a job object, times it, and writes the elapsed seconds as
 * a performance result to an export file named in an import configuration. Run walks the job's
 * object set and, for each object, creates a fresh set of three result sections in instance
 * fields: import-file lookup, program execution and result write. CustomProgExecute then updates
 * the execution section, so those fields must be set before it is called. Run stops after the
 * first object whenever the set holds more than one. A second pass sets the process state and end
 * time on every object, and the job result is written through the global CLAGlobal instance.
 */
using System;
using System.IO;

using Microsoft.VisualBasic;

using JobManager.CmdTools;
using JobManager.CmdTools.PLMPerfSyslogParser_2012_01;
using JobManager.CmdTools.Controller;

using VALSALOR.Tools;

using JobManagerResultSections;


namespace JobManager.CmdTools
{
    #region "PerfMeasurementViaCustomProg_cls"
    /// <summary>
    ///     Performance measurement of a custom program per job object
    /// </summary>
    public class PerfMeasurementViaCustomProg
    {
        #region "Clas-Module-Datasec"

        /// <summary>
        /// Parsed command-line arguments; Run reads ImportConfigXml and ImportConfigName from it to
        /// locate the export file.
        /// </summary>
        private CLAs_cls CLAs_Obj;  //CommandLineArguments//

        /// <summary>
        /// Result sections for the object currently being processed. Run replaces them for each
        /// object, and EntireResOK on them decides whether the result file is written; their
        /// combined messages and codes go to the object's process data.
        /// </summary>
        private ResultSecs_cls ResultSecs_Obj;
        /// <summary>
        /// Set to code 100 when the lookup of the export file in the import configuration throws.
        /// </summary>
        private ResultSec_cls GetImportFile_ResultSec_Obj; 
        /// <summary>
        /// Set by CustomProgExecute to code 200 when the program reports failure or throws.
        /// </summary>
        private ResultSec_cls ExecProg_ResultSec_Obj; 
        /// <summary>
        /// Gets code 300 or 400 on write problems, or a warning with "not executed" when the
        /// sections are not OK before writing.
        /// </summary>
        private ResultSec_cls WirteRe_ResultSec_Obj;
        #endregion
        #region "Class constructors and main function"
        /// <summary>
        /// The ref parameter only hands over the reference; the field refers to the same argument
        /// object as the caller.
        /// </summary>
        public PerfMeasurementViaCustomProg(ref CLAs_cls CLAs_Obj_p)
        {
            this.CLAs_Obj = CLAs_Obj_p;
        }

        /// <summary>
        /// Measurement   
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls Run()
        {
            // Iterates the job's object set, but the check at the end of the body breaks after the
            // first object whenever the set has more than one entry.
            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Item in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Obj = ObjectData_Item;
                // A new ResultSecs_cls for each object, with three sections starting at code "0".
                // CustomProgExecute writes into ExecProg_ResultSec_Obj, so these assignments must
                // come before its call.
                ResultSecs_Obj = new ResultSecs_cls ("PerfCustomProg", "0001" );
                GetImportFile_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("GetImportFile","0", "", false );
                ExecProg_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("ExecProg", "0", "", false);
                WirteRe_ResultSec_Obj = ResultSecs_Obj.AddNewResultSection("WriteRes", "0", "", false); 

                // Stays empty when the configuration lookup throws.
                string ExportFile = "";
                try
                {
                    // Any exception from the lookup is caught and recorded as code 100 with a
                    // short message; the program is still executed and timed afterwards.
                    ExportFile = PLMPerformanceAnalyseImportConfig_cls.GetExportFile_DPNE
                        (CLAs_Obj.ImportConfigXml, CLAs_Obj.ImportConfigName);
                }
                catch (Exception ex) {
                    GetImportFile_ResultSec_Obj.ResCode = "100";
                    GetImportFile_ResultSec_Obj.ResMsg = "fnf. PLMPerfConfigXml";
                }

                // The stopwatch brackets only the program execution, and the used time is printed
                // once it stops.
                JF_Stopwatch_cls Stopwatch = new JF_Stopwatch_cls("PerfMeasurement");
                Stopwatch.Start(true);

                this.CustomProgExecute(ref ObjectData_Obj);
                
                Stopwatch.Stop();
                JobManager.CmdTools.Controller .Tools .PrintMsg
                    (Controller.Tools.PrintType_enum.DoPrint, Stopwatch.TimeUsed_str(), true);

                //' Results 
                MeasureResults LocMeasureResult_L = new MeasureResults() { DateTime = DateTime.Now };
                {
                    // One result entry whose CpuTOTALReal is the span between the stopwatch's
                    // start and stop in seconds. For example, a start at 10:00:00.000 and a stop
                    // at 10:00:02.500 give 2.5.
                    MeasureResult LocMeasureResult_2012_01 = new MeasureResult();

                    LocMeasureResult_2012_01.CpuTOTALReal =
                        Stopwatch.StopTime.Subtract(Stopwatch.StartTime).TotalSeconds;
                    LocMeasureResult_L.Add(LocMeasureResult_2012_01);

                }

                //  ' Datentransfer in das JPM-Resultat
                if (ResultSecs_Obj.EntireResOK())
                {



                    // Reached only when EntireResOK reports the sections as OK. Any exception from
                    // opening or writing the export file is caught, recorded as code 400 and
                    // printed with the exception.
                    try
                    {

                        // The using block disposes the writer even when WriteResults throws,
                        // before the catch below records the failure.
                        using (PerformanceAnalyseImportFileWriter_cls oResultWriter =
                            new PerformanceAnalyseImportFileWriter_cls(ExportFile))
                        {

                            if (LocMeasureResult_L.Count > 0)
                            {
                                oResultWriter.WriteResults(LocMeasureResult_L, -1);
                                JobManager.CmdTools.Controller.Tools.PrintObjectValue(
                                    JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "Perf.Results Exportet to",
                                     ExportFile);
                            }
                            else
                            {
                                // With an empty result collection nothing is written, and the
                                // write section gets code 300.
                                JobManager.CmdTools.Controller.Tools.PrintObjectValue(
                                    JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Perf.Results Not Exportet to",
                                     ExportFile);
                                WirteRe_ResultSec_Obj.ResMsg = "ERR: no rewsults";
                                WirteRe_ResultSec_Obj.ResCode = "300";
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        WirteRe_ResultSec_Obj.ResMsg = "ERR" ;
                        WirteRe_ResultSec_Obj.ResCode = "400";

                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(
                                    JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, "Exeption on writing pimport file",
                                     ExportFile);
                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(
                                   JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, "Ex:",
                                    ex, true );

                    }
                }
                else
                {
                    // When the sections are not OK the result file is not written; the write
                    // section is marked as a warning rather than given an error code.
                    WirteRe_ResultSec_Obj.ResHasWRN = true;
                    WirteRe_ResultSec_Obj.ResMsg = "not executed";
                }
                // The combined messages, and the codes joined with ':', are copied to the object's
                // process data whether or not the write succeeded.
                ObjectData_Obj.ProcessData_Obj.ProcessResultMsg = ResultSecs_Obj.EntireResMsg(false);
                ObjectData_Obj.ProcessData_Obj.ProcessResultCode = ResultSecs_Obj.EntireResCodes(false, ':');
                // The warning flag is copied only for an OK result; otherwise
                // ProcessResultHasWarning keeps the value it already had.
                if (ResultSecs_Obj.EntireResOK())
                    ObjectData_Obj.ProcessData_Obj.ProcessResultHasWarning = ResultSecs_Obj.EntireResHasWRN();

                // This check runs after the first object is fully processed and recorded. With two
                // or more objects the loop ends here and prints an error notice.
                if (CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values.Count > 1)
                {
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, "");
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR,
                        "Attention: Only one object per job is currently supported for this subaction!!");
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR,
                        "First object was executed, the other ones will be skipped.");
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, "");
                    break;
                }
            }

            //Prozess-Status setzten
            VALSALOR.PlmJobManager.JobServer.ProcessStateInterpreted_cls ProcessStateInterpreted_Obj =
                new VALSALOR.PlmJobManager.JobServer.ProcessStateInterpreted_cls();
            // Runs over all objects, including those skipped by the break above, so each one
            // receives a process state and an end time.
            foreach ( VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataItem in 
                CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDatacl = ObjectDataItem;
                // The job's process-state column is copied to the object before
                // ProcessStateInterpreted evaluates the object against the job data.
                ObjectDatacl.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                ObjectDatacl.ObjectProcStateColStatusCur =
                    ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref ObjectDatacl,
                        CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);
                ObjectDatacl.ProcessData_Obj .ProcessTimeEnd = DateAndTime.Now;
            }
            // The end time of the whole job is set after the per-object end times.
            CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd  =DateAndTime.Now;

            // Run returns the outcome of writing the job result, not the per-object section codes.
            return CLAGlobal.Instance.JobData2Result_Write();
        }

        /// <summary>
        /// Executes the custom program for one object
        /// </summary>
        /// <param name="ObjectData_Obj_p"></param>
        private void CustomProgExecute(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls  ObjectData_Obj_p)
        {
            // Standard output and error output of the program go to files under the job root,
            // named with ObjectCliName_FileSys, for example zzStdOutput_<name>.txt; objects with
            // the same name share these file names.
            string StdOutput_DPNE = Path.Combine(
                CLAGlobal.Instance.JobRoot_DP,
                string.Format("zzStdOutput_{0}.txt", ObjectData_Obj_p.ObjectCliNameParse_Obj.ObjectCliName_FileSys )); 
            string ErrOutput_DPNE = Path.Combine(
                CLAGlobal.Instance.JobRoot_DP,
                string.Format("zzErrOutput_{0}.txt", ObjectData_Obj_p.ObjectCliNameParse_Obj.ObjectCliName_FileSys )); 

            // The global argument template gets the object's values inserted before the call.
            string  ShellExecArguments = this.ObjectVarsReplace
                        (CLAGlobal.Instance.ShellExecArguments, ref ObjectData_Obj_p);

            try{
                bool ShellExec_out_Success = true;
                string ShellExec_out_ResultMsg = null, ShellExec_out_ErrStd = null;
                // The first argument joins ParsePath_N of the program path, a colon and the
                // object's CLI name, and the time limit comes from ShellMaxDurationSEC_to_mSEC.
                // Only ResultIsEverythingOk of the returned object is evaluated; the ref outputs
                // are not read afterwards.
                JF_Return_cls ShellExec_Ret = JobManager.CmdTools.Controller.Tools.ShellExecute( 
                        VALSALOR.Tools.JF_ToolsFile.ParsePath_N( CLAGlobal.Instance.ShellExecProg_DPNE ) + ":" + ObjectData_Obj_p.ObjectCliName,
                        CLAGlobal.Instance.ShellExecProg_DPNE,
                        ShellExecArguments,
                        ref ShellExec_out_Success ,
                        ref ShellExec_out_ResultMsg ,
                        ref ShellExec_out_ErrStd ,
                        CLAGlobal.Instance.ShellMaxDurationSEC_to_mSEC,
                        null,
                        1000,
                        StdOutput_DPNE,
                        ErrOutput_DPNE
                        );
                // A failed result and an exception both end as code 200 with message ERR on the
                // execution section. Neither is rethrown, so Run carries on to measure and write.
                if (!ShellExec_Ret.ResultIsEverythingOk)
                {
                    ExecProg_ResultSec_Obj.ResMsg = "ERR";
                    ExecProg_ResultSec_Obj.ResCode = "200";
                }
            }
            catch (Exception  ex ) {
                ExecProg_ResultSec_Obj.ResMsg = "ERR";
                ExecProg_ResultSec_Obj.ResCode = "200" ;
            }
        }

        #endregion(Main-Function)
        #region "Print-, XML-Write-Functions"


        #endregion
        #region Hilfsfunktionen

        /// <summary>
        /// Ersetzen von Variablen in einem String durch aufeinanderfolgende Replace-Aufrufe
        /// </summary>
        /// <param name="para_p"></param>
        /// <returns></returns>
        private string ObjectVarsReplace(string para_p, ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Obj_p )
        {
            // Tokens are replaced one after another on the running string, so a value inserted by
            // an earlier step is itself searched for the later tokens.
            string LocRet = para_p;

            // Each token is upper-cased before the search, and String.Replace is case-sensitive,
            // so only upper-case placeholders such as #ITEMID# match; a null value removes the
            // token.
            LocRet = LocRet.Replace("#ItemId#".ToUpper(),                   ObjectData_Obj_p.ObjectIr.ItemName);
            LocRet = LocRet.Replace("#ItemRevPuid#".ToUpper(),              ObjectData_Obj_p.ObjectIr.ir_puid);
            LocRet = LocRet.Replace("#Rev#".ToUpper(),                      ObjectData_Obj_p.ObjectIr.Rev);
            LocRet = LocRet.Replace("#IrId#".ToUpper(),                     ObjectData_Obj_p.ObjectIr.Rev);
            LocRet = LocRet.Replace("#ObjectId#".ToUpper(),                 ObjectData_Obj_p.ObjectId);
            LocRet = LocRet.Replace("#ObjectName#".ToUpper(),               ObjectData_Obj_p.ObjectName);
            LocRet = LocRet.Replace("#ObjectType#".ToUpper(),               ObjectData_Obj_p.ObjectType  );
            LocRet = LocRet.Replace("#ObjectOwningSiteId#".ToUpper(),       ObjectData_Obj_p.ObjectOwningSiteID );
            LocRet = LocRet.Replace("#ObjectFromSiteId#".ToUpper(),         ObjectData_Obj_p.ObjectFromSiteID );
            // Every token ends in '#', so #OBJECTCLINAME# is not found inside #OBJECTCLINAMEFORNX#
            // and each placeholder is matched only by its own token.
            LocRet = LocRet.Replace("#ObjectCliName#".ToUpper(),            ObjectData_Obj_p.ObjectCliName );
            // For objects whose type equals the UGMASTER name this uses IrNameCLI from the parsed
            // CLI name; for every other type it uses the plain ObjectCliName.
            LocRet = LocRet.Replace("#ObjectCliNameForNX#".ToUpper(), ObjectData_Obj_p.ObjectType != 
                VALSALOR.PlmJobManager.JobServer.NameMapping.UgDataSetTypeNamesTc_Enum.UGMASTER.ToString() ? 
                ObjectData_Obj_p.ObjectCliName :   ObjectData_Obj_p.ObjectCliNameParse_Obj.IrNameCLI );
            LocRet = LocRet.Replace("#ObjectFs_Vol#".ToUpper(),             ObjectData_Obj_p.ObjectFs_Vol);
            LocRet = LocRet.Replace("#ObjectFs_NE#".ToUpper(),              ObjectData_Obj_p.ObjectFs_NE);
            LocRet = LocRet.Replace("#ObjectFs_DPNE#".ToUpper(),            ObjectData_Obj_p.ObjectFs_DPNE);
            LocRet = LocRet.Replace("#ObjectGroup#".ToUpper(),              ObjectData_Obj_p.ObjectGroup);
            LocRet = LocRet.Replace("#ObjectOwner#".ToUpper(),              ObjectData_Obj_p.ObjectOwner );
            LocRet = LocRet.Replace("#ObjectPuid#".ToUpper(),               ObjectData_Obj_p.ObjectPuid);
            LocRet = LocRet.Replace("#IrNameCLI#".ToUpper(),                ObjectData_Obj_p.ObjectCliNameParse_Obj .IrNameCLI );
            LocRet = LocRet.Replace("#ItemIdCLI#".ToUpper(),                ObjectData_Obj_p.ObjectCliNameParse_Obj.ItemIdCLI);
            // Dates are converted with ToString(), so their text follows the current culture's
            // default format.
            LocRet = LocRet.Replace("#ObjectCreateDate#".ToUpper(),         ObjectData_Obj_p.ObjectCreateDate.ToString ());
            LocRet = LocRet.Replace("#ObjectCLI#".ToUpper(),                ObjectData_Obj_p.ObjectCliName);
            LocRet = LocRet.Replace("#ObjectFs_DPNE#".ToUpper(),            ObjectData_Obj_p.ObjectFs_DPNE);
            LocRet = LocRet.Replace("#ObjectLastModDate#".ToUpper(),        ObjectData_Obj_p.ObjectLastModDate.ToString ());
            LocRet = LocRet.Replace("#ObjectLastModUser#".ToUpper(),        ObjectData_Obj_p.ObjectLastModUser);
            LocRet = LocRet.Replace("#ObjectUgMaster_Type#".ToUpper(),      ObjectData_Obj_p.ObjectUgMaster_Type );
            // The process-state columns 01 to 20 and Rf can be inserted as tokens as well.
            LocRet = LocRet.Replace(  "#ProcStateCol01#".ToUpper(),           ObjectData_Obj_p.ProcStateCol01);
            LocRet = LocRet.Replace(  "#ProcStateCol02#".ToUpper(),           ObjectData_Obj_p.ProcStateCol02);
            LocRet = LocRet.Replace(  "#ProcStateCol03#".ToUpper(),           ObjectData_Obj_p.ProcStateCol03);
            LocRet = LocRet.Replace(  "#ProcStateCol04#".ToUpper(),           ObjectData_Obj_p.ProcStateCol04);
            LocRet = LocRet.Replace(  "#ProcStateCol05#".ToUpper(),           ObjectData_Obj_p.ProcStateCol05);
            LocRet = LocRet.Replace(  "#ProcStateCol06#".ToUpper(),           ObjectData_Obj_p.ProcStateCol06);
            LocRet = LocRet.Replace(  "#ProcStateCol07#".ToUpper(),           ObjectData_Obj_p.ProcStateCol07);
            LocRet = LocRet.Replace(  "#ProcStateCol08#".ToUpper(),           ObjectData_Obj_p.ProcStateCol08);
            LocRet = LocRet.Replace(  "#ProcStateCol09#".ToUpper(),           ObjectData_Obj_p.ProcStateCol09);
            LocRet = LocRet.Replace(  "#ProcStateCol10#".ToUpper(),           ObjectData_Obj_p.ProcStateCol10);
            LocRet = LocRet.Replace(  "#ProcStateCol11#".ToUpper(),           ObjectData_Obj_p.ProcStateCol11);
            LocRet = LocRet.Replace(  "#ProcStateCol12#".ToUpper(),           ObjectData_Obj_p.ProcStateCol12);
            LocRet = LocRet.Replace(  "#ProcStateCol13#".ToUpper(),           ObjectData_Obj_p.ProcStateCol13);
            LocRet = LocRet.Replace(  "#ProcStateCol14#".ToUpper(),           ObjectData_Obj_p.ProcStateCol14);
            LocRet = LocRet.Replace(  "#ProcStateCol15#".ToUpper(),           ObjectData_Obj_p.ProcStateCol15);
            LocRet = LocRet.Replace(  "#ProcStateCol16#".ToUpper(),           ObjectData_Obj_p.ProcStateCol16);
            LocRet = LocRet.Replace(  "#ProcStateCol17#".ToUpper(),           ObjectData_Obj_p.ProcStateCol17);
            LocRet = LocRet.Replace(  "#ProcStateCol18#".ToUpper(),           ObjectData_Obj_p.ProcStateCol18);
            LocRet = LocRet.Replace(  "#ProcStateCol19#".ToUpper(),           ObjectData_Obj_p.ProcStateCol19);
            LocRet = LocRet.Replace(  "#ProcStateCol20#".ToUpper(),           ObjectData_Obj_p.ProcStateCol20);
            LocRet = LocRet.Replace(  "#ProcStateColRf#".ToUpper(),           ObjectData_Obj_p.ProcStateColRf );
            return LocRet;
        }

        #endregion Hilsfunktionen

        #region Unused
        #endregion Unsused
    }
    #endregion "PerfMeasurementViaCustomProg"

}
