/*
 * Runs an external NX custom tool on each job object that has no failed process step, then reads
 * the ErrorLog.xml written beside the object's predecessor file and records the outcome as step
 * 060 (CT) of that object. Process loads the job data XML and the checkout results XML, then
 * matches each object's ObjectPuid to a top-level object's BUSID to find the checked-out .prt file
 * and the predecessor file. For each object it generates a load options file from a template, runs
 * the tool, and turns the log into a result code. ErrMsg carries that code through the loop: "0"
 * is success, "101" means no load options file, "102" means the log lists errors, and any other
 * value is the tool's own result code. In test mode the tool is not run, paths are searched for
 * under the job root, and the job data file is not written back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using JobManager.CmdTools.Contracts;
using JobManager.CmdTools.Controller;
using VALSALOR;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;
using JobManager.CmdTools.QuaneTo_2012_03.Process;

namespace JobManager.CmdTools.QuaneTo_2012_03.Flows
{
	/// <summary>
	/// CMD Tools for Job Manager
	/// Runs the NX Custom Tool for each object and evaluates its ErrorLog.xml
	/// </summary>
	public class NxCustomToolFlow
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public NxCustomToolFlow()
		{
		} //NxCustomToolFlow



        /// <summary>
        /// Flow Process NxCustomTool
        /// </summary>
        public static void Process(FileInfo JobDataXmlFile_DPNE_p, CLAs_cls CLAs_Obj_p, ICLAGlobal CLAGlobal_Obj_p, FileInfo checkoutResultXmlFile_p) 
		{
			// Per-object result code; it is reset for each object, and "0" means success.
			string ErrMsg = "";
			string SapPlmCompRefDPNE = CLAs_Obj_p.NxCustomToolToProcessOneObject_DPNE;
			string logFileNameContent = "";

			string LineOfDashes = new string('-', 80);
            // Created once and shared by every object in the loop; it is replaced only when an
            // ErrorLog.xml exists, so otherwise it keeps its earlier content.
            errorlog eoR = new errorlog();
            JF_ObjectSerialization_cls oS = new JF_ObjectSerialization_cls();

            Tools.PrintLine(Tools.PrintType_enum.DoPrint, '-');
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Processing NXCustomTool..");

            Tools.PrintMsg(Tools.PrintType_enum.Verbose, $"Loading JobData XML...: [{JobDataXmlFile_DPNE_p.Name}]");
            JobDataObjectsPackage_cls jdo = JobDataObjectsPackage_cls.ReadFromXml(JobDataXmlFile_DPNE_p.FullName);
            // Objects with any step already in ERR are left out entirely, so neither their step
            // 060 nor their ProcessResultCode is touched.
            var objects = jdo.ObjectDataSet_Obj.Values
                .Select(obj => new { obj = obj, processResults = ProcessResults.ParseResultsMessageFromObjectData(obj) })
                .Where(a => a.processResults.HasAnyStepsOfStatus(ProcessStepStatus.ERR) == false)
                .Select(a => a.obj).ToArray();

            Tools.PrintMsg(Tools.PrintType_enum.Verbose, $"Loading Checkout Results XML...: [{checkoutResultXmlFile_p.Name}]");
            ProcessedObjectsPackage checkoutResults = ProcessedObjectsPackage.DeserializeFrom(checkoutResultXmlFile_p.FullName);



            #region ... Pruefe '' CT '' ...

            // In test mode the tool path becomes the first file with the same name found below
            // JobRoot_DP; the predecessor path is treated the same way at 75.
            if (CLAGlobal_Obj_p.Test) SapPlmCompRefDPNE = JF_ToolsFile.FileFindFirstFileInSubDir(CLAGlobal_Obj_p.JobRoot_DP, JF_ToolsFile.ParsePath_NE(SapPlmCompRefDPNE)); //db config/settings

            foreach (ObjectData_cls obj in objects)
            {
                ErrMsg = "";
                try
                {
                    var result = new JF_Return_cls();
                    string TracObjInfo = ToolsCA.TracInfoObj_Default("CT:", obj);
                    string processedObjectBusId = obj.ObjectPuid;
                    // Single throws if there is not exactly one top-level object with this BUSID,
                    // or not exactly one file ending in ".prt" (compared in lower case); the outer
                    // catch then marks the step as ERR.
                    string processedObjectPartFileDPNE = checkoutResults.ToplevelObjects.Where(tlo => tlo.BUSID == processedObjectBusId).Select(tlo => tlo).Single().FilePropertiesCollection.Where(fp => fp.FileDPNE.ToLower().EndsWith(".prt")).Select(fp => fp.FileDPNE).Single();
                    // The predecessor path is passed to the tool as its argument, and its
                    // directory is where ErrorLog.xml is looked for.
                    string predecessorPartFile_DPNE = checkoutResults.ToplevelObjects.Where(tlo => tlo.BUSID == processedObjectBusId).Select(tlo => tlo).Single().ObjectAttributes.XmlDPNE;


                    if (CLAGlobal_Obj_p.Test)
                        predecessorPartFile_DPNE = JF_ToolsFile.FileFindFirstFileInSubDir(CLAGlobal_Obj_p.JobRoot_DP, JF_ToolsFile.ParsePath_NE(predecessorPartFile_DPNE));
                    ToolsCA.PartFile_DPNE_Copyto_PartFileOrig_DPNE(processedObjectPartFileDPNE, TracObjInfo);

                    Tools.LogFilesWrite_zzTracActionInfo_logS($"{TracObjInfo} #Prg:[{SapPlmCompRefDPNE} \"{predecessorPartFile_DPNE}\"]", obj);

                    var PartFileDP = JF_ToolsFile.ParsePath_DP(predecessorPartFile_DPNE);

                    // The default target sits next to the tool executable; the generator's return
                    // value replaces it, and an empty return is treated at 86 as a missing file,
                    // giving code 101.
                    string UGIILoadOptionFileDPNE = Path.Combine(JF_ToolsFile.ParsePath_DP(SapPlmCompRefDPNE), "UGII_LOAD_OPTIONS_CT.def");
                    UGIILoadOptionFileDPNE = ToolsCA.UGII_LOAD_Options_File_Gen_FromTemplate(CLAs_Obj_p.UGII_Load_Options_Template_DPNE, UGIILoadOptionFileDPNE, PartFileDP, "");
                    // Starts as "CT.RUN:" and gets "OK" or "ERR:<code>" appended.
                    var tracActFunDesc = ProcessStepKey_enum.CT.ToString() + ".RUN:";
                    if (!(UGIILoadOptionFileDPNE == ""))
                    {
                        if (!CLAGlobal_Obj_p.Test)
                        {
                            // 120 minutes are passed as 120 * 60 * 1000 = 7,200,000 ms.
                            var TimeOutInMin = 120;
                            #region ... Execute NXCustomTool for PART-File ...
                            Tools.PrintLine(Tools.PrintType_enum.DoPrint, '.');
                            bool bool_NameValue_Param_Verbose = CLAGlobal_Obj_p.Verbose | CLAGlobal_Obj_p.Test;
                            string String_NameValue_Param_StdOut = "";
                            string String_NameValue_Param_StdErr = "";
                            // The tool is started with the quoted predecessor path as its
                            // argument; the label only names the .prt file for output, and a
                            // result code of "0" counts as success.
                            ErrMsg = Tools.ShellExecute(
                                                $@"NxCustomTool:{JF_ToolsFile.ParsePath_NE(processedObjectPartFileDPNE)}",
                                                SapPlmCompRefDPNE,

                                                $"\"{predecessorPartFile_DPNE}\"",
                                                ref bool_NameValue_Param_Verbose,
                                                ref String_NameValue_Param_StdOut,
                                                ref String_NameValue_Param_StdErr,
                                                TimeOutInMin * 60 * 1000,
                                                null).ResultCodeAsString;

                            if (ErrMsg == "0")
                                tracActFunDesc += $"OK";
                            else
                                tracActFunDesc += $"ERR:{ErrMsg}";
                            #endregion ... Execute NXCustomTool for PART-File ...
                        }
                        else
                        {
                            // Test mode assumes success, so the ErrorLog evaluation below still
                            // runs.
                            ErrMsg = "0";
                            tracActFunDesc += $"{"#Test:No Process Done:"}{ErrMsg}";
                        }

                        Tools.LogFilesWrite_zzTracActionInfo_logS($"{TracObjInfo} Res.After Execute NxCustomTool #RCode:[{ErrMsg}] #RMsg:{tracActFunDesc}", obj);

                        // Records an interim step 060 result, "RUN" or "RUN:<code>"; the step is
                        // recorded again at 210 after the log has been evaluated.
                        using (var processResults = ProcessResults.ParseResultsMessageFromObjectData(obj))
                        {
                            try
                            {
                                if (ErrMsg == "0")
                                {
                                    processResults.Step060_CT.Status = ProcessStepStatus.OK;
                                    processResults.Step060_CT.Info = "RUN";
                                }
                                else
                                {
                                    processResults.Step060_CT.Status = ProcessStepStatus.ERR;
                                    processResults.Step060_CT.Info = $"RUN:{ErrMsg}";
                                }
                                ToolsCA.ObjResultReportAddProcessStepResult(obj, processResults.Step060_CT);
                            }
                            catch (Exception)
                            {
                                throw;
                            }
                        }

                        Tools.Pause($"#ToDo: Check Result of CT Process:'Run Prog Result'!! thanks.{Environment.NewLine} please view Data in Dir:{JF_ToolsFile.ParsePath_DP(predecessorPartFile_DPNE)}", false);

                        // Reset so that the error summary built below starts from "CT:".
                        tracActFunDesc = ProcessStepKey_enum.CT.ToString() + ":";
                        eoR.XML_fd_Obj.File_DPNE = Path.Combine(JF_ToolsFile.ParsePath_DP(predecessorPartFile_DPNE), "ErrorLog.xml");
                        if (eoR.XML_fd_Obj.File_Exists)
                            eoR = oS.ReadFromXML_DPNE<errorlog>(eoR.XML_fd_Obj.File_DPNE);
                        try
                        {
                            // Only the first task whose mainpart file name matches the predecessor
                            // file name (ignoring case) decides the result; if no task matches,
                            // ErrMsg keeps the tool's result code.
                            foreach (errorlog.task tas in eoR.tasks)
                            {
                                if (JF_ToolsFile.ParsePath_NE(tas.mainpart).ToLower() == JF_ToolsFile.ParsePath_NE(predecessorPartFile_DPNE).ToLower())
                                {
                                    // The count is compared as the text "0", not as a number.
                                    if (tas.errorcount == "0")
                                    {
                                        ErrMsg = "0";
                                        break;
                                    }
                                    else
                                    {
                                        // Keeps one entry per errorid; the count for a repeated id
                                        // builds up in errorsUnicHappenNTime of the first error
                                        // object stored under that id.
                                        var errorEntries = new Dictionary<string, errorlog.task.error>();
                                        foreach (errorlog.task.error err in tas.errors)
                                        {
                                            if (!errorEntries.ContainsKey(err.errorid))
                                                errorEntries.Add(err.errorid, err);
                                            string tracStrLine = $"#errorid:[{err.errorid}] #description:[{err.decription}]";
                                            Tools.LogFilesWrite_zzTracActionInfo_logS($"{TracObjInfo} {tracStrLine}", obj);
                                            Tools.ObjectDataSetLog.TextLineAdd(Tools.ObjectDataSetLog.LogTyp.ResultReport, obj, $"CT", tracStrLine);

                                            // An error with no data entries counts once, and
                                            // otherwise counts once per data entry. For example,
                                            // E1 with two data entries followed by E1 with none
                                            // gives a count of 3.
                                            if (err.datas.data.Count == 0)
                                            {
                                                errorEntries[err.errorid].errorsUnicHappenNTime += 1;
                                            }
                                            else
                                            {
                                                foreach (string errData in err.datas.data)
                                                {
                                                    errorEntries[err.errorid].errorsUnicHappenNTime += 1;
                                                    tracStrLine = $" |-> #data:[{errData}]";
                                                    Tools.LogFilesWrite_zzTracActionInfo_logS($"{TracObjInfo} {tracStrLine}", obj);
                                                    Tools.ObjectDataSetLog.TextLineAdd(Tools.ObjectDataSetLog.LogTyp.ResultReport, obj, $"CT", tracStrLine);
                                                }
                                            }
                                        }
                                        // Sorting fixes the summary order, e.g.
                                        // "CT:ERR:A(1x);ERR:B(3x)" once the trailing ';' has been
                                        // trimmed.
                                        List<string> keys = errorEntries.Keys.ToList();
                                        keys.Sort();
                                        foreach (string errIdKey in keys)
                                        {
                                            // Set only when at least one errorid exists; if
                                            // errorcount is not "0" but the task lists no errors,
                                            // ErrMsg keeps its earlier value and the summary stays
                                            // "CT:".
                                            ErrMsg = "102";
                                            tracActFunDesc += $"ERR:{errIdKey}({errorEntries[errIdKey].errorsUnicHappenNTime}x);";
                                        }
                                        ErrMsg = ErrMsg.TrimEnd(new char[] { ';' });
                                        tracActFunDesc = tracActFunDesc.TrimEnd(new char[] { ';' });
                                        break;
                                    }
                                }
                            }
                        }
                        catch (Exception) { throw; };
                    }
                    else
                    {
                        // The tool is not run when no load options file could be produced.
                        ErrMsg = "101";  
                        tracActFunDesc = $"ERR:{"fnf:LOpt"}";
                    }



                    // Final step 060 record: OK with empty Info, or ERR with the summary text as
                    // Info.
                    using (var processResults = ProcessResults.ParseResultsMessageFromObjectData(obj))
                    {
                        if (ErrMsg == "0")
                        {
                            processResults.Step060_CT.Status = ProcessStepStatus.OK;
                            processResults.Step060_CT.Info = "";
                        }
                        else
                        {
                            processResults.Step060_CT.Status = ProcessStepStatus.ERR;
                            processResults.Step060_CT.Info = tracActFunDesc;
                        }
                        ToolsCA.ObjResultReportAddProcessStepResult(obj, processResults.Step060_CT);
                    }
                    string logFilePath =
                    logFileNameContent = Tools.LogFilesWrite_zzTracActionInfo_logS($"{TracObjInfo} #RCode:[{ErrMsg}] #RMsg:{tracActFunDesc}", obj);
                    Tools.PrintLine(Tools.PrintType_enum.DoPrint, '-');
                    Tools.Pause($"#ToDo: Check Result of CT Process:'after analysing Process results'!! thanks.{PartFileDP}{Environment.NewLine}" +
                                $"       please view Data in Dir:{PartFileDP}", false);
                }
                catch (Exception exc)
                {
                    Tools.LogFilesWrite_zzTracActionInfo_logS($"RUN EXP:[{JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, exc, $"Processing:{obj.ObjectCliNameCompactInfoForOutput}")}]", obj);
                    using (var processResults = ProcessResults.ParseResultsMessageFromObjectData(obj))
                    {
                        processResults.Step060_CT.Status = ProcessStepStatus.ERR;
                        processResults.Step060_CT.Info = $"EXP:{exc.GetType().Name}";
                        ToolsCA.ObjResultReportAddProcessStepResult(obj, processResults.Step060_CT);
                    }
                }

                // Gives "0" or "CT-<code>", e.g. "CT-102". After an exception ErrMsg holds
                // whatever value it had when the exception was thrown; for a failure at 71 that is
                // "", which gives "CT-".
                if (ErrMsg == "0")
                {
                    obj.ProcessData_Obj.ProcessResultCode = ErrMsg;
                }
                else
                {
                    obj.ProcessData_Obj.ProcessResultCode = $"{ProcessStepKey_enum.CT.ToString()}-{ErrMsg}";
                }
            }
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, $"Saving Results to:[{JobDataXmlFile_DPNE_p.Name}]");
            // The job data, including each object's result code, is saved once after all objects
            // and never in test mode.
            if (!CLAGlobal_Obj_p.Test)
            {
                jdo.WriteToXml(JobDataXmlFile_DPNE_p.FullName);
            }
            #endregion  ... Pruefe '' CT '' ...

        }// End Flow Process NxCustomTool

    } //NxCustomToolFlow




} //Ns
