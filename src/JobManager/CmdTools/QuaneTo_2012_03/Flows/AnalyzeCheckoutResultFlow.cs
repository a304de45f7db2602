/*
 * Merges a checkout result package back into the job data XML. It loads the job data and the
 * processed-objects package. For each top-level object it finds the job-data entry with the same
 * database id and sets the checkout step's status: ERR if the object has any error messages, WRN
 * if it has only warnings, OK otherwise. An error text containing "blacklist" forces ERR and also
 * writes a result code. After recording the step result it recomputes the object's current process
 * state, and at the end it writes the job data back over the file it was read from.
 */
using System;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;

using JobManager.CmdTools.Controller;

namespace JobManager.CmdTools.QuaneTo_2012_03.Flows
{
    public class AnalyzeCheckoutResultFlow
    {
        public AnalyzeCheckoutResultFlow() { }

        public static void Process(FileInfo jobDataXmlFile, 
                                  FileInfo checkoutResultXmlFile)
        {
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, 
                           "Analyze CheckoutResults and appropriate modify the JobData XML informations.", 
                           true, 
                           "");
            
            Tools.PrintMsg(Tools.PrintType_enum.Verbose, "Loading JobDataInput XML...", true, "");
            // The same path is overwritten at the end, so this file is both the input and the
            // output of the flow.
            var jobData = JobDataObjectsPackage_cls.ReadFromXml(jobDataXmlFile.FullName);

            Tools.PrintMsg(Tools.PrintType_enum.Verbose, "Loading Checkout Results XML...", true, "");
            var procObjectsPackage = ProcessedObjectsPackage.DeserializeFrom(checkoutResultXmlFile.FullName);

            // Do process object by object...
            foreach(ProcessedToplevelObject ptlo in procObjectsPackage.ToplevelObjects)
            {
                Tools.PrintMsg(Tools.PrintType_enum.Verbose,
                               "Processing object: " + ptlo.JobServerIds.CliName,
                               true,
                               "");

                // The arrays are built once, so the counts, the message text and the blacklist
                // scan below all work on the same messages.
                var warnings = ptlo.GetMessages(Severity.Warning).ToArray();
                var errors = ptlo.GetMessages(Severity.Error).ToArray();
                int warningsCnt = warnings.Count();
                int errorsCnt = errors.Count();

                Guid gTO = ptlo.JobServerIds.DatabaseId;

                // Matching is by database id only. With duplicate ids the first entry wins, and
                // with no match the result is null.
                ObjectData_cls ourJDOData_Gjt = jobData.ObjectDataSet_Obj.Values.Where(jdo => jdo.Objects_tbl_ID == gTO)
                                                                                .Select(jdo => jdo)
                                                                                .FirstOrDefault();
                // Objects with no job-data entry only get the progress line above and leave the
                // job data untouched.
                if (ourJDOData_Gjt != null)
                {
                    string info = "";
                    Tools.PrintMsg(Tools.PrintType_enum.Verbose,
                                    string.Format("- Object has {0} warnings and {1} errors.", warningsCnt, errorsCnt),
                                    true,
                                    "");

                    // Anaylyze warning and error messages...
                    QuaneTo_2012_03.Process.ProcessStepStatus stepStatus;
                    // Errors take precedence over warnings, so an object with 2 warnings and 1
                    // error becomes ERR and only the error texts are printed.
                    if (errorsCnt > 0)
                    {
                        string errStr = Messages.ToString(errors, " // ");

                        Tools.PrintMsg(Tools.PrintType_enum.Verbose, "- set result code to ERROR", true, "");
                        Tools.PrintMsg(Tools.PrintType_enum.Verbose, "- " + errStr, true, "");
                        stepStatus = QuaneTo_2012_03.Process.ProcessStepStatus.ERR;
                    }
                    else if (warningsCnt > 0)
                    {
                        string wrnStr = Messages.ToString(warnings, " // ");

                        Tools.PrintMsg(Tools.PrintType_enum.Verbose, "- set result code to WARNING", true, "");
                        Tools.PrintMsg(Tools.PrintType_enum.Verbose, "- " + wrnStr, true, "");
                        stepStatus = QuaneTo_2012_03.Process.ProcessStepStatus.WRN;
                    }
                    else
                    {
                        Tools.PrintMsg(Tools.PrintType_enum.Verbose, "- set result code to OK", true, "");
                        stepStatus = QuaneTo_2012_03.Process.ProcessStepStatus.OK;
                    }

                    // Only error messages are scanned, and the match is a case-insensitive
                    // substring test. A warning that mentions blacklist therefore changes nothing,
                    // and when this is true the status is already ERR from the branch above.
                    var blacklist = errors.Where(errorMessage => errorMessage.Text.ToLower().Contains("blacklist"))
                                            .Select(errorMessage => errorMessage)
                                            .Any();

                    // Modify the JobDataObject with the infos..
                    using (QuaneTo_2012_03.Process.ProcessResults processResults = QuaneTo_2012_03.Process.ProcessResults.ParseResultsMessageFromObjectData(ourJDOData_Gjt))
                    {
                        // The blacklist case sets Info to "BL" and sets the object's result code
                        // to the checkout step's key text followed by "-101".
                        if(blacklist)
                        {
                            info = "BL";
                            stepStatus = QuaneTo_2012_03.Process.ProcessStepStatus.ERR;
                            ourJDOData_Gjt.ProcessData_Obj.ProcessResultCode = processResults.Step010_CO.Key.ToString() + "-101";
                        }

                        // Info stays empty unless the blacklist branch filled it.
                        processResults.Step010_CO.Info = info;
                        processResults.Step010_CO.Status = stepStatus;
                        // The step result is added while processResults is still inside its using
                        // block, before it is disposed.
                        ToolsCA.ObjResultReportAddProcessStepResult(ourJDOData_Gjt, processResults.Step010_CO);
                    }

                    // This runs after the step result is recorded, so the current status is
                    // recomputed only once this object's checkout step has been updated.
                    ourJDOData_Gjt.ObjectDataTableProcStateCol = jobData.JobData_Obj.ProcessProcStateCol;
                    ourJDOData_Gjt.ObjectProcStateColStatusCur = JobManager.CmdTools.Controller.Tools.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref ourJDOData_Gjt, 
                                                                                                                               jobData.JobData_Obj);
                }
            }// foreach(ProcessedToplevelObject ptlo in procObjectsPackage.ToplevelObjects)

            Tools.PrintMsg(Tools.PrintType_enum.Verbose, "Saving JobDataOutput XML...", true, "");
            // Runs once after all objects, so a failure partway through the loop leaves the file
            // unchanged.
            jobData.WriteToXml(jobDataXmlFile.FullName);
        }
    }
}
