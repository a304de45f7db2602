/*
 * Collects performance measurements for a PLM job and reports them through files, an optional HTTP
 * post and the status of each job object, choosing one of four sub-actions from the tool
 * arguments. On the syslog path, MainExecute finds the syslog file by mask and reads it into
 * lines. It keeps only the lines whose start matches a parser begin string, splits them into
 * blocks that each open at a "Loaded and updated" line, and parses each block into one
 * MeasureResult, dropping blocks without a total real value. The results then feed a result file
 * of "set" lines, an import file, an optional post to AppDynamics and each job object's status.
 * The CB path instead matches CB result files to job objects and appends duration rows to a
 * semicolon-separated file. Both paths assign the chosen package to JobData1ToProcess before
 * calling JobData2Result_Write, in that order.
 */
using System;
using Tools = JobManager.CmdTools.Controller.Tools;
using JobManager.CmdTools.Contracts;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using VALSALOR.PlmJobManager.JobServer;
using JobManager.CmdTools.CheckBox;
using JobManager.CmdTools.CBTools;
using VALSALOR.Tools;
using VALSALOR.Tools.CLA;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Net.Http;
using JobManager.CmdTools.My;

namespace JobManager.CmdTools.PLMPerfSyslogParser_2012_01
{
    /// <summary>
    /// Tool entry object: the constructor stores the two argument objects, and MainExecute is the
    /// single call that does the work and returns the outcome as a JF_Return_cls.
    /// </summary>
    public class Main_cls : ICmdTool
    {

        /// <summary>
        /// Tool-specific arguments (masks, thresholds, sub-action, file paths); passed by ref to
        /// the custom sub-action classes, so their constructors could reassign this field.
        /// </summary>
        private CLAs_cls CLAs_Obj;
        /// <summary>
        /// Global job arguments: test flag, result command file, CB parameters, job root and the
        /// job data packages that both paths read and write back.
        /// </summary>
        public ICLAGlobal CLAGlobal_Obj;

        public string VersionStamp
        {
            get
            {
                return "(V2020-01-07.01/S.Garrotix)";
            }
        }

        public string CmdToolName
        {
            get
            {
                return "PLMPerfSyslogParser_2012_01";
            }
        }

        /// <summary>
        /// Exposes the tool arguments through their base type CLA_Base_cls.
        /// </summary>
        public CLA_Base_cls LocalCLAs
        {
            get
            {
                return CLAs_Obj;
            }
        }


        /// <summary>
        /// No null checks are made; MainExecute dereferences both objects, so both must be set
        /// before it runs.
        /// </summary>
        public Main_cls(CLAs_cls CLAs_Obj_p, ICLAGlobal CLAGlobal_Obj_p)
        {
            CLAs_Obj = CLAs_Obj_p;
            CLAGlobal_Obj = CLAGlobal_Obj_p;
        }


        /// <summary>
        /// ResultCode 1 means no syslog file, 2 means the import config could not be read, and 3
        /// means no measurement blocks were found; any exception is stored in Ex with a general
        /// message instead of being rethrown.
        /// </summary>
        public JF_Return_cls MainExecute()
        {
            JF_Return_cls Return_Obj = new JF_Return_cls();
            // Declared before the try so the export writer further down can still use the path
            // read from the config.
            string exportConfigFileDpNe = "";

            try
            {
                // Runs for every sub-action; an empty string comes back when nothing matches or
                // the mask is unusable, and File.Exists on it is false, which leads to result code
                // 1 below.
                var syslogFile = FindSyslogFile(CLAs_Obj.SyslogFindMask);


                // Stays -1 when user counting is off, and that -1 is written as-is into the result
                // file and the import file.
                long userCount = -1;
                if (CLAs_Obj.UserCount)
                {
                    if (CLAGlobal_Obj.Test)
                    {
                        // Test mode skips the real query; Random.Next(2, 50) excludes the upper
                        // bound, so the count is 2 to 49.
                        userCount = new Random().Next(2, 50);
                    }
                    else
                    {
                        userCount = TcListUsers.GetUserCount(CLAs_Obj.IgnoreMultipleLoggedInUsers, "list_users");
                    }
                }

                // Only PerfSyslogGet builds Return_Obj here. The other sub-actions replace
                // it with their tool's result.
                switch (CLAs_Obj.SubAction_Enum)
                {
                    case CLAs_cls.SubAction_Enums.ViaNxSyslog:
                        // Stays null when the syslog file is missing or the config lookup fails,
                        // because only the data branch assigns it.
                        MeasureResults masureResults = null;
                        if (!File.Exists(syslogFile))
                        {
                            Return_Obj.ResultCode = 1;
                            Return_Obj.ErrMsg = "fnf.:NX.syslog file found:[" + CLAs_Obj.SyslogFindMask + "]";
                        }
                        else
                        {
                            // Get ExportFilepath for Performance data from PLMPerfConfigXml file
                            bool exportConfigFileFound = true;
                            try
                            {
                                // Any exception from reading the import config XML is turned into
                                // result code 2, and the export step is then skipped through the
                                // flag below.
                                exportConfigFileDpNe = PLMPerformanceAnalyseImportConfig_cls.GetExportFile_DPNE(CLAs_Obj.ImportConfigXml, CLAs_Obj.ImportConfigName);
                            }
                            catch (Exception ex)
                            {
                                Return_Obj.ResultCode = 2;
                                Return_Obj.ErrMsg = "fnf.:PLMPerfConfigXml";
                                // The exception text is appended with a CRLF separator, so the
                                // cause is kept beside the short ErrMsg.
                                Return_Obj.ResultMsgAdd(ex.Message.ToString(),"\r\n");
                                exportConfigFileFound = false;
                            }

                            if (exportConfigFileFound)
                            {
                                // Collect Perf message data in measure-By-Time-Data
                                masureResults = GetMeasureResultsFromNxSyslogFile(syslogFile);

                                // Count is zero when every block lacked a total real value, or
                                // when no line started with "Loaded and updated".
                                if (masureResults.Count < 1)
                                {
                                    Return_Obj.ResultCode = 3;
                                    Return_Obj.ErrMsg = "no Perf.Res data found in Nx.syslog";
                                    Return_Obj.ResultMsgAdd(String.Format("in:{0}",syslogFile),"\r\n");
                                }
                                else    // Data found
                                {
                                    // Write Result-Data to result file
                                    if (!String.IsNullOrEmpty(CLAGlobal_Obj.ReturnResultCmdFile))
                                    {
                                        // Maxima start at 0, so a value at or below 0 never raises
                                        // them; if no measurement exceeds 0, the written maximum
                                        // is 0.
                                        double LoadUpdCpuRealMAX = 0;
                                        bool LoadUpdCpuRealSendMail = false;
                                        double LoadUpdCpuMAX = 0;
                                        bool LoadUpdCpuSendMail = false;
                                        double TotalRealMAX = 0;
                                        bool TotalRealSendMail = false;
                                        using (StreamWriter swResultFile = new StreamWriter(CLAGlobal_Obj.ReturnResultCmdFile))
                                        {
                                            // set Max-Values for measurements
                                            for (int i = 0; i <= (masureResults.Count - 1); i++)
                                            {
                                                // A null measurement value compares false here and
                                                // is skipped, so it raises neither a maximum nor a
                                                // mail flag.
                                                if (masureResults[i].LoadUpdCpuReal > LoadUpdCpuRealMAX)
                                                {
                                                    LoadUpdCpuRealMAX = JF_Tools.CTypeTry<double>(masureResults[i].LoadUpdCpuReal);
                                                }

                                                if (masureResults[i].LoadUpdCpu > LoadUpdCpuMAX)
                                                {
                                                    LoadUpdCpuMAX = JF_Tools.CTypeTry<double>(masureResults[i].LoadUpdCpu);
                                                }

                                                if (masureResults[i].CpuTOTALReal > TotalRealMAX)
                                                {
                                                    TotalRealMAX = JF_Tools.CTypeTry<double>(masureResults[i].CpuTOTALReal);
                                                }

                                                // sendMail if at least one vlaue is greeter than the IF
                                                if (masureResults[i].LoadUpdCpuReal > CLAs_Obj.LoadUpdCpuReal_SendMail_IFGT
                                                    && CLAs_Obj.LoadUpdCpuReal_SendMail_IFGT >= 0)
                                                {
                                                    // Set once any single measurement exceeds the
                                                    // threshold and never cleared. A negative threshold
                                                    // turns the check off, because the >= 0 test then
                                                    // always fails. Example: threshold 30 with values 12
                                                    // and 45 gives true at the second value.
                                                    LoadUpdCpuRealSendMail = true;
                                                }

                                                if (masureResults[i].LoadUpdCpu > CLAs_Obj.LoadUpdCpu_SendMail_IFGT
                                                    && CLAs_Obj.LoadUpdCpu_SendMail_IFGT >= 0)
                                                {
                                                    LoadUpdCpuSendMail = true;
                                                }

                                                if (masureResults[i].CpuTOTALReal > CLAs_Obj.TotalReal_SendMail_IFGT
                                                    && CLAs_Obj.TotalReal_SendMail_IFGT >= 0)
                                                {
                                                    TotalRealSendMail = true;
                                                }
                                            }

                                            // write if values will be OK oder an error in sendMail 
                                            swResultFile.WriteLine(String.Format("set PLMPerf_LoadUpdCpuReal_IFGT={0}", CLAs_Obj.LoadUpdCpuReal_SendMail_IFGT));
                                            // The thresholds are echoed next to the results so a
                                            // consumer of the result file can compare them without
                                            // the tool arguments.
                                            swResultFile.WriteLine(String.Format("set PLMPerf_LoadUpdCpu_IFGT={0}", CLAs_Obj.LoadUpdCpu_SendMail_IFGT));
                                            swResultFile.WriteLine(String.Format("set PLMPerf_TotalReal_IFGT={0}", CLAs_Obj.TotalReal_SendMail_IFGT));

                                            // WriteLine adds its own newline after the two breaks
                                            // in the string, so each group of lines is followed by
                                            // blank lines.
                                            swResultFile.WriteLine("\r\n");

                                            swResultFile.WriteLine(String.Format("set PLMPerf_LoadUpdCpuRealMax={0}", LoadUpdCpuRealMAX));
                                            swResultFile.WriteLine(String.Format("set PLMPerf_LoadUpdCpuMax={0}", LoadUpdCpuMAX));
                                            swResultFile.WriteLine(String.Format("set PLMPerf_TotalRealMax={0}", TotalRealMAX));

                                            swResultFile.WriteLine("\r\n");

                                            // write last measure Data
                                            swResultFile.WriteLine("set PLMPerf_Users=" + userCount.ToString());
                                            // Only entry 0 supplies the single-value lines; the
                                            // Count check above guarantees that it exists in this
                                            // branch.
                                            swResultFile.WriteLine("set PLMPerf_LoadUpdCpuReal=" + masureResults[0].LoadUpdCpuReal.ToString());
                                            swResultFile.WriteLine("set PLMPerf_LoadUpdCpu=" + masureResults[0].LoadUpdCpu.ToString());
                                            swResultFile.WriteLine("set PLMPerf_TotalReal=" + masureResults[0].CpuTOTALReal.ToString());

                                            swResultFile.WriteLine("set PLMPerf_UGMGRReal=" + masureResults[0].CpuUGMGRReal.ToString());
                                            swResultFile.WriteLine("set PLMPerf_PDIReal=" + masureResults[0].CpuPDIReal.ToString());
                                            swResultFile.WriteLine("set PLMPerf_SQLReal=" + masureResults[0].CpuSQLReal.ToString());

                                            swResultFile.WriteLine("\r\n");

                                            // write global result
                                            swResultFile.WriteLine(String.Format("set PLMPerf_LoadUpdCpuReal_SendMail_IFGT={0}", LoadUpdCpuRealSendMail.ToString().ToLower()));
                                            // Booleans are lower-cased, so the file holds "true"
                                            // or "false" rather than "True" or "False".
                                            swResultFile.WriteLine(String.Format("set PLMPerf_LoadUpdCpu_SendMail_IFGT={0}", LoadUpdCpuSendMail.ToString().ToLower()));
                                            swResultFile.WriteLine(String.Format("set PLMPerf_TotalReal_SendMail_IFGT={0}", TotalRealSendMail.ToString().ToLower()));
                                        }
                                    }

                                    // Write Performance Number to Import File

                                    using (PerformanceAnalyseImportFileWriter_cls w = new PerformanceAnalyseImportFileWriter_cls(exportConfigFileDpNe))
                                    {
                                        if (masureResults.Count > 0)
                                        {
                                            w.WriteResults(masureResults, userCount);
                                            // Reports the export path after WriteResults has
                                            // passed every measurement and the user count to the
                                            // import file writer.
                                            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintOK,
                                                "Perf.Results Exportet to",exportConfigFileDpNe);
                                        }
                                        else
                                        {
                                            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR,
                                                "Perf.Results Not Exportet to",exportConfigFileDpNe);
                                        }
                                    }

                                    // Runs only when a metric name was given. The async void call
                                    // is not awaited, so MainExecute goes on once the method
                                    // reaches its first await, and its exceptions are handled
                                    // inside it.
                                    if (!String.IsNullOrEmpty(CLAs_Obj.AppDynMetricName))
                                    {
                                        MasureResultsToAppDynamics(masureResults);
                                    }
                                }
                            }
                        }

                        // This status update runs whether the syslog steps succeeded or failed, as
                        // long as there is job data to process.
                        if (CLAGlobal_Obj.JobData1ToProcess != null)
                        {
                            // Alle Objects nehmen
                            bool objectDataSet_TakeAll = false;
                            JobDataObjectsPackage_cls JobDataPackage_WriteResults;
                            // Uses the objects already written by a previous step when there are
                            // any; otherwise it takes every object to process and resets each one
                            // to an unknown state first.
                            if (CLAGlobal_Obj.JobData2Result.ObjectDataSet_Obj.Count > 0)
                            {
                                JobDataPackage_WriteResults = CLAGlobal_Obj.JobData2Result;
                            }
                            else
                            {
                                JobDataPackage_WriteResults = CLAGlobal_Obj.JobData1ToProcess;
                                objectDataSet_TakeAll = true;
                            }

                            foreach (var odItem in JobDataPackage_WriteResults.ObjectDataSet_Obj.Values)
                            {
                                // Copied into a local because a foreach iteration variable cannot
                                // be passed by ref to ProcessStateInterpreted below.
                                var od = odItem;

                                // Nur eine CAD-Cli in Bearbeitung?
                                if (!String.IsNullOrEmpty(CLAs_Obj.ObjectCliName))
                                {
                                    // UGMASTER objects are matched by the IR name parsed from
                                    // their CLI name, other types by the CLI name itself; objects
                                    // that do not match are skipped and left unchanged.
                                    if (od.ObjectType == VALSALOR.PlmJobManager.JobServer.NameMapping.UgDataSetTypeNamesTc_Enum.UGMASTER.ToString())
                                    {
                                        // nur CAD-Daten auswerten, wenn sie zu dem Teil gehört.
                                        if (!CLAs_Obj.ObjectCliName.Equals(od.ObjectCliNameParse_Obj.IrNameCLI)) continue;
                                    }
                                    else // andere Type's
                                    {
                                        if (!CLAs_Obj.ObjectCliName.Equals(od.ObjectCliName)) continue;
                                    }
                                }

                                if (objectDataSet_TakeAll)
                                {
                                    od.ProcessData_Obj.ProcessResultCode = "UNK";
                                    od.ProcessData_Obj.ProcessResultMsg = "UNK-100";
                                }


                                // On success, the text of measurement 0 and, if counting is on,
                                // the user count are appended, and the codes are set to 0 both as
                                // a number and as a string.
                                if (Return_Obj.ResultIsEverythingOk)
                                {
                                    od.ProcessData_Obj.ProcessResultExtendedData += String.Format("PDMPerf:[{0}]",masureResults[0].ToString());
                                    if (CLAs_Obj.UserCount)
                                    {
                                        od.ProcessData_Obj.ProcessResultExtendedData += String.Format(" // UserCount:[{0}]", userCount);
                                    }

                                    od.ProcessData_Obj.ProcessResultMsg += String.Format("[PDMPerf:OK]");
                                    od.ProcessData_Obj.ProcessResultCodeBinary = 0;
                                    od.ProcessData_Obj.ProcessResultCode = od.ProcessData_Obj.ProcessResultCodeBinary.ToString();
                                }
                                else
                                {
                                    // Display ERR
                                    od.ProcessData_Obj.ProcessResultMsg += String.Format("[PDMPerf:ERR {0}]",Return_Obj.ErrMsg);
                                    // The tool's own code is copied over, for example 3 when the
                                    // syslog held no measurement blocks, so the job result shows
                                    // why it failed.
                                    od.ProcessData_Obj.ProcessResultCodeBinary = Return_Obj.ResultCode;
                                    od.ProcessData_Obj.ProcessResultCode = od.ProcessData_Obj.ProcessResultCodeBinary.ToString();
                                    //Display Log-Data
                                    od.ProcessData_Obj.ProcessResultExtendedData += String.Format("PDMPerf:[{0}]",Return_Obj.ResultMsgLast);
                                }

                                od.ObjectDataTableProcStateCol = CLAGlobal_Obj.JobData1ToProcess.JobData_Obj.ProcessProcStateCol; // for interpretation copy;
                                // The interpreter receives the object by ref along with the job
                                // data, and its answer becomes the object's current status.
                                od.ObjectProcStateColStatusCur = Tools.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref od, CLAGlobal_Obj.JobData1ToProcess.JobData_Obj);
                                od.ProcessData_Obj.ProcessTimeStart = CLAGlobal_Obj.JobData1ToProcess.JobData_Obj.ProcessEntireTimeStart;
                                // 2014-12-09 set END time to NOW
                                od.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;

                                // One trace block per object holds start, end, process column,
                                // interpreted status and message.
                                Tools.LogFilesWrite_zzTracActionInfo_logS(String.Format("Start..: {0}",od.ProcessData_Obj.ProcessTimeStart));
                                Tools.LogFilesWrite_zzTracActionInfo_logS(String.Format("End....: {0}",od.ProcessData_Obj.ProcessTimeEnd));
                                Tools.LogFilesWrite_zzTracActionInfo_logS(String.Format("ProcCol: {0}",od.ObjectDataTableProcStateCol));
                                Tools.LogFilesWrite_zzTracActionInfo_logS(String.Format("Status.: {0}",od.ObjectProcStateColStatusCur));
                                Tools.LogFilesWrite_zzTracActionInfo_logS(String.Format("Result.: {0}",od.ProcessData_Obj.ProcessResultMsg));
                            }

                            // Daten für das JobResult-file setzen
                            CLAGlobal_Obj.JobData1ToProcess = JobDataPackage_WriteResults;
                            // Must follow the assignment on the line above, so that the package
                            // chosen earlier, not the original input, is what gets written as the
                            // job result.
                            CLAGlobal_Obj.JobData2Result_Write();
                        }
                        break;

                    case CLAs_cls.SubAction_Enums.ViaNxCB:
                        // Uses only the user count from above; its own JF_Return_cls replaces the
                        // one built here.
                        Return_Obj = CBPDMPerf_WriteToFile(userCount);
                        break;

                    case CLAs_cls.SubAction_Enums.ViaCustomProg:
                        // Receives the tool arguments by ref, and its Run result becomes the
                        // tool's result.
                        Return_Obj = (new PerfMeasurementViaCustomProg(ref CLAs_Obj)).Run();
                        break;
                        
                    case CLAs_cls.SubAction_Enums.ViaCustom01ASMTCPerf:
                        Return_Obj = (new Custom01_ASMTCPerf_cls(ref CLAs_Obj)).Run();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Only ErrMsg and Ex are set here; ResultCode keeps whatever value an earlier step
                // gave it.
                Return_Obj.ErrMsg = "there was an error while processing PLMPerfSyslog parsing. see exception details.";
                Return_Obj.Ex = ex;
            }

            return Return_Obj;
        }


        /// <summary>
        /// Tries the configured host and then the default host by ping. It sends one metric per
        /// measurement as JSON in a POST and prints the outcome; it never returns a result to
        /// MainExecute.
        /// </summary>
        async void MasureResultsToAppDynamics(MeasureResults masureResults_p)
        {
            try
            {

                string url = CLAs_Obj.AppDynWebHostUrl;
                
                // Ping needs a bare host name, so the scheme, port and path are stripped first by
                // HostNameForPingGet.
                if( ! My.MyProject.Computer.Network.Ping(HostNameForPingGet(url)) )
                {
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "AppDynWebHost available", String.Format("FALSE [WebHost:{0}]", url));
                    url = CLAs_Obj.AppDynDefaultWebHostUrl;

                    if (!My.MyProject.Computer.Network.Ping(HostNameForPingGet(url)))
                    {
                        Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "AppDynWebHost available", String.Format("FALSE [Default WebHost:{0}]", url));
                        // If both hosts fail the ping, nothing is sent and only the two error
                        // lines are printed.
                        return;
                    }
                }

                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintOK, "AppDynWebHost available", String.Format("TRUE [{0}]", url));

                var appDynamicDataList = new List<AppDynamicData_cls>();

                foreach (var item in masureResults_p)
                {
                    // The null test is on LoadUpdCpuReal, while the posted value comes from
                    // CpuTOTALReal.
                    if (item.LoadUpdCpuReal != null)
                    {
                        var appDynamicData = new AppDynamicData_cls();

                        appDynamicData.metricName = CLAs_Obj.AppDynMetricName;
                        // Seconds are converted to whole milliseconds, for example 2.5 becomes
                        // 2500; Convert.ToInt32 rounds any fraction of a millisecond.
                        appDynamicData.value = Convert.ToInt32(TimeSpan.FromSeconds(double.Parse(item.CpuTOTALReal.ToString())).TotalMilliseconds);

                        appDynamicDataList.Add(appDynamicData);
                    }
                }

                // The list is passed by ref to the JSON builder; the JSON string that comes back
                // is both printed and posted.
                string json = AppDynamicData_cls.PerfLogDataListToJson(ref appDynamicDataList);
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "AppDynamics Rest URL", url);
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "AppDynamics Json Content", json);

                var httpClient = new HttpClient();
                // A 20-second timeout bounds the POST; a timeout raises an exception that the
                // catch below prints.
                httpClient.Timeout = new TimeSpan(0, 0, 20);

                var content = new StringContent(json, Encoding.UTF8, "application/json");
                // From here on the method runs after MainExecute may already have returned,
                // because the caller does not wait for it.
                var result = await httpClient.PostAsync(url, content);

                if (result.IsSuccessStatusCode)
                {
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "AppDyn data sended", "OK");
                }
                else
                {
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "AppDyn data not sended ",
                        String.Format("ERR, Staus-Code: {0}", result.StatusCode));
                }
            }
            catch (Exception ex)
            {
                // Ping, parse, conversion and HTTP failures all end here and are printed, not
                // rethrown.
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC,ex,"ex on sending Perf data to App Dynamics");
            }
        }

        /// <summary>
        /// get Hostname from URL e.g.
        /// https://appdyn-host.example:8080/controller/rest/applications/TC/metric-data?output=JSON
        /// --> appdyn-host.example
        /// </summary>
        /// <param name="hostNameURL_p"></param>
        /// <returns></returns>
        string HostNameForPingGet(string hostNameURL_p)
        {
            string retVal = hostNameURL_p;

            if (retVal.StartsWith("https://"))
            {
                retVal = retVal.Substring("https://".Length);
            }

            if (retVal.StartsWith("http://"))
            {
                retVal = retVal.Substring("http://".Length);
            }

            // The port is cut at the first colon, which also removes any path behind the port.
            if (retVal.Contains(":"))
            {
                retVal = retVal.Substring(0, retVal.IndexOf(':'));
            }

            // Any path that remains after the host name is cut off here.
            if (retVal.Contains("/"))
            {
                retVal = retVal.Substring(0, retVal.IndexOf('/'));
            }

            return retVal;
        }


        // TypeSpec-ToolMethode: Write PDM-Performance File for CAD-Team
        private JF_Return_cls CBPDMPerf_WriteToFile(long userCount_p) {
            // Reads the CB result list and, for each job object, finds the first CB result that
            // matches it. It writes that result's performance row through PDMPerfWrite and sets
            // the object status, then writes the job result.
            JF_Return_cls Return_Obj = new JF_Return_cls();

            try
            {
                List<CB_Result_cls> CBResults_List = new List<CB_Result_cls>();



                // When the given CB result path does not exist, the first file with the same name
                // and extension under the job root replaces it in the global arguments.
                if (System.IO.File.Exists(CLAGlobal_Obj.CBPara_result) == false)
                {
                    CLAGlobal_Obj.CBPara_result = JF_ToolsFile.FileFindFirstFileInSubDir(
                        JF_ToolsFile.ParsePath_DP(CLAGlobal_Obj.JobRoot_DP),
                                   new string[] { JF_ToolsFile.ParsePath_NE(CLAGlobal_Obj.CBPara_result) }
                        );
                }


                // Load CB-Result Data from Parameter
                CBResults_List = CBMethodes.CBResultReadFromFiles(CLAGlobal_Obj.CBPara_result);

                // Daten holen wo weitergearbeitet werden soll
                //  Wurde bereits in vorherigen Prozess -WriteResults geschieben, oder alle nehmen

                bool objectDataSet_takeAll = false;
                JobDataObjectsPackage_cls JobDataPackage_WriteResults;
                // The same choice as in the syslog path: reuse objects already written, or take
                // every object and reset its status.
                if (CLAGlobal_Obj.JobData2Result.ObjectDataSet_Obj.Count > 0)
                {
                    JobDataPackage_WriteResults = CLAGlobal_Obj.JobData2Result;
                }
                else
                {
                    JobDataPackage_WriteResults = CLAGlobal_Obj.JobData1ToProcess;
                    objectDataSet_takeAll = true;
                }

                // Write CB-Results to JObDataSet for Import to here  // ObjectData_cls can be a item of Masterpartlist ad so it is not within ActionData

                foreach (ObjectData_cls od1Item in JobDataPackage_WriteResults.ObjectDataSet_Obj.Values)
                {
                    ObjectData_cls od1 = od1Item;

                    if (objectDataSet_takeAll)
                    {
                        // These reset strings differ from those used on the syslog path: here the
                        // code is "unk-100" and the message is "UNK".
                        od1.ProcessData_Obj.ProcessResultCode = "unk-100";
                        od1.ProcessData_Obj.ProcessResultMsg = "UNK";
                    }


                    // Each CB result scanned before a match, or all of them when none matches, has
                    // ObjectCLIRefObjFound set to false. This reset is repeated for every object,
                    // so a flag set true for one object can be cleared again while a later object
                    // is scanned.
                    foreach (CB_Result_cls cbR1 in CBResults_List)
                    {

                        // Garant rule if no Result is found in result-file Status must be NOT OK
                        cbR1.ObjectCLIRefObjFound = false;
                       
                        // Daten von von CB holen
                        if (CBMethodes.ObjectCli_DataSet_compare_with_CBResults(od1, cbR1, null, ""))
                        {
                            cbR1.ObjectCLIRefObjFound = true;
                            // result-file Path for CB-Data is COMMAND_PATH and not Integation-Data-Path, so the fileName have to be massaged to Domain-DP
                            cbR1.CBxml_DPNE = JF_ToolsFile.FileFindFirstFileInSubDir(
                                                CLAGlobal_Obj.JobRoot_DP,
                                                new string[] { JF_ToolsFile.ParsePath_NE(cbR1.CBxml_DPNE) }
                                             );
                            
                            // When no CB file is found under the job root, the loop stops and the
                            // object keeps its reset status, so a later action still sees it as
                            // unprocessed.
                            if (String.IsNullOrEmpty(cbR1.CBxml_DPNE))
                            {
                                // no CB-File was choosed on Layout-Part-Selection-LB
                                // Do Nothing, Status of ObjectData_cls must be Uncgecked for the next Action
                                break; // with foreach (CB_Result_cls CBResult in CBResults_List)
                            }

                            // Return_Obj is overwritten for each matched object, so the method
                            // returns the result of the last object that reached this call, or a
                            // fresh object if none did.
                            Return_Obj = PDMPerfWrite(cbR1.CBxml_DPNE, CLAs_Obj.PDMPerfFile_DPNE, userCount_p);

                            if (Return_Obj.ResultIsEverythingOk)
                            {
                                // CbUg-Exec OK, CbUg-Write after Exec OK, Write OK
                                od1.ProcessData_Obj.ProcessResultMsg += String.Format("[PDMPerf:OK]");
                                od1.ProcessData_Obj.ProcessResultExtendedData += String.Format("PDMPerf:[{0}]", Return_Obj.ResultMsg);
                                // Success sets the codes, copies the process column, interprets
                                // the state and stamps the start and end times; the failure branch
                                // below only sets the message and the code "100".
                                od1.ProcessData_Obj.ProcessResultCode = "0";
                                od1.ProcessData_Obj.ProcessResultCodeBinary = 0;
                                od1.ObjectDataTableProcStateCol = CLAGlobal_Obj.JobData1ToProcess.JobData_Obj.ProcessProcStateCol; // for interpretation copy;
                                od1.ObjectProcStateColStatusCur = Tools.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref od1, CLAGlobal_Obj.JobData1ToProcess.JobData_Obj);
                                od1.ProcessData_Obj.ProcessTimeStart = CLAGlobal_Obj.JobData1ToProcess.JobData_Obj.ProcessEntireTimeStart;
                                // 2014-12-09 set END time to NOW
                                od1.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;

                            }
                            else
                            {
                                // Display ERR
                                od1.ProcessData_Obj.ProcessResultMsg += String.Format("[PDMPerf:ERR]");
                                od1.ProcessData_Obj.ProcessResultCode = "100";
                            }
                            // Only the first matching CB result is used for an object; any later
                            // matches are ignored.
                            break; // with foreach (CB_Result_cls CBResult in CBResults_List)
                        }
                        // else untouchted for Updat
                    }
                }

                // Daten für das JobResult-file setzen
                CLAGlobal_Obj.JobData1ToProcess = JobDataPackage_WriteResults;
                CLAGlobal_Obj.JobData2Result_Write();
            }
            catch (Exception ex)
            {
                // An exception here also skips JobData2Result_Write, so the job result is not
                // written for this run.
                Return_Obj.Ex = ex;
            }
            return Return_Obj;
        }


        // TypeSpec-ToolMethode: PDM-Performance of one CBxml file
        public JF_Return_cls PDMPerfWrite(string CB_DataFile_DPNE_p, string PDMPerf_DPNE_p, long userCount_p) {
            // Reads one CB XML file and derives three durations from it. It adds two semicolon
            // rows for the PDM performance file and returns a summary message. The XML read
            // happens before the try, so its exceptions reach the caller's catch.
            var migrationItemCbData = new Data_cls();
            JF_Return_cls Return_Obj = new JF_Return_cls();
            // The durations come from the run data of the CB data file.
            migrationItemCbData.ReadFromXMLFile(CB_DataFile_DPNE_p);
            // Wraps the target file; a header line is queued first only when the file does not
            // exist yet.
            var JF_FileProcessing = new JF_ToolsFile.JF_FileProcessing_cls(PDMPerf_DPNE_p);

            // The counter is local and starts at 0, so the two rows of every call are numbered 1
            // and 2.
            int counter = 0;

            try
            {
                // Write Data to PDMPerf-File
                if (!JF_FileProcessing.FileDef.File_Exists) 
                {JF_FileProcessing.ListOfString_AddString(@"MessungNr;Datum;Zeit;Users;LoadUpdCpuReal;LoadUpdCpu;TotalReal;UGMGRReal;PDIReal;SQLReal");}

                DateTime EndLoadPartDateTime = migrationItemCbData.Data.RunData.EndLoadPartDateTime_AsDateTime;
                // Duration() makes the span positive even if the end lies before the start.
                // Example: a start at 10:00:00 and an end at 10:00:30 give 30 seconds.
                TimeSpan tDurationPartLoad = new TimeSpan(EndLoadPartDateTime.Subtract(migrationItemCbData.Data.RunData.StartLoadPartDateTime_AsDateTime).Duration().Ticks);

                TimeSpan tDurationCbUgExec = (new TimeSpan(migrationItemCbData.Data.RunDataPerformance.DurationTimeSpan.Ticks));

                // The entire duration runs from the part-load start to the performance end and
                // spans both phases.
                TimeSpan tDurationEntire = new TimeSpan(migrationItemCbData.Data.RunDataPerformance.EndDateTime_AsDateTime.Subtract(migrationItemCbData.Data.RunData.StartLoadPartDateTime_AsDateTime).Duration().Ticks);

                counter = counter + 1;
                // Row 1 puts the part-load seconds in the LoadUpdCpuReal column, -1 in LoadUpdCpu
                // and TotalReal, and then part-load, CbUg execution and entire seconds in the last
                // three columns; date and time come from the performance end.
                JF_FileProcessing.ListOfString_AddString(String.Format("{0};{1};{2};{3};{4};{5};{6};{7};{8};{9}",
                    counter,
                            migrationItemCbData.Data.RunDataPerformance.EndDateTime_AsDateTime.ToString("dd.MM.yyyy"),
                            migrationItemCbData.Data.RunDataPerformance.EndDateTime_AsDateTime.ToString("HH:mm:ss"),
                            userCount_p,
                            tDurationPartLoad.TotalSeconds,
                            -1,
                            -1,
                            tDurationPartLoad.TotalSeconds,
                            tDurationCbUgExec.TotalSeconds,
                            tDurationEntire.TotalSeconds));


                // Outout in a file like the other logFiles 

                counter = counter + 1;
                // Row 2 differs from row 1 only in its number and in putting the entire duration
                // in the LoadUpdCpuReal column.
                JF_FileProcessing.ListOfString_AddString(String.Format("{0};{1};{2};{3};{4};{5};{6};{7};{8};{9}",
                    counter,
                            migrationItemCbData.Data.RunDataPerformance.EndDateTime_AsDateTime.ToString("dd.MM.yyyy"),
                            migrationItemCbData.Data.RunDataPerformance.EndDateTime_AsDateTime.ToString("HH:mm:ss"),
                            userCount_p,
                            tDurationEntire.TotalSeconds,
                            -1,
                            -1,
                            tDurationPartLoad.TotalSeconds,
                            tDurationCbUgExec.TotalSeconds,
                            tDurationEntire.TotalSeconds));

                JF_FileProcessing.FileWriteAllText(true);

                // ResultMsg is set only after the file write above succeeded. Example:
                // "Load/Extract/Entire:[30/12.5/45 sec] Users:[-1]" when users were not counted.
                Return_Obj.ResultMsg =
                    String.Format("Load/Extract/Entire:[{0}/{1}/{2} sec] Users:[{3}]",
                    tDurationPartLoad.TotalSeconds,
                        tDurationCbUgExec.TotalSeconds,
                        tDurationEntire.TotalSeconds,
                        userCount_p
                    );
            }
            catch (Exception ex)
            {
                Return_Obj.Ex = ex;
            }
            return Return_Obj;
        }


        // **********************************************************************************
        // ***************************************************************** SpecToolMethodes P

        public MeasureResults GetMeasureResultsFromNxSyslogFile(string syslogFile)
        {
            // The same parser object supplies the begin strings for filtering and parses the lines
            // of each block.
            ISyslogLineParsers syslogLineParsers = new SyslogLineParsers();

            var lines = ReadFileToLines(syslogFile);
            // Lines whose start matches no begin string are dropped before splitting, so a "Loaded
            // and updated" line survives only if a begin string matches it.
            lines = FilterLines(lines, syslogLineParsers);

            var linesByMeasure = SplitLinesByMeasures(lines);

            var masureResults = GetMeasureResults(linesByMeasure, syslogLineParsers);

            // The timestamp is the file's last write time, not a time read from the log lines.
            masureResults.DateTime = File.GetLastWriteTime(syslogFile);

            return masureResults;
        }


        /// <summary>
        /// Splits the mask into a directory and a file pattern, for example "C:\Temp\*.syslog" into
        /// "C:\Temp" and "*.syslog", and returns the first match. A mask without a directory or a
        /// null mask makes GetFiles throw, which yields an empty string.
        /// </summary>
        public string FindSyslogFile(string syslogFileMask)
        {
            try
            {
                var path = Path.GetDirectoryName(syslogFileMask);
                var nxSyslogMask = Path.GetFileName(syslogFileMask);

                var files = Directory.GetFiles(path, nxSyslogMask);
                if (files.Length > 0)
                {
                    return files[0];
                }
                return string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public IEnumerable<string> ReadFileToLines(string SyslogFileDPNE)
        {
            // The whole file is read at once, and filtering and splitting work on that result.
            return JF_Tools.FileToStringArray(SyslogFileDPNE);
        }

        public IEnumerable<string> FilterLines(IEnumerable<string> lines, ISyslogLineParsers syslogLineParsers)
        {
            var filterStrings = new List<string>();
            foreach (var lineParser in syslogLineParsers.LineBeginStrings)
            {
                // The trailing "*" turns each begin string into a prefix pattern for the VB Like
                // operator; any ?, # or [ inside a begin string would also act as a wildcard.
                filterStrings.Add(lineParser + "*");
            }

            return FilterLines(lines, filterStrings);
        }

        public IEnumerable<string> FilterLines(IEnumerable<string> lines, IEnumerable<string> filterStrings)
        {
            var resultLines = new List<string>();
            foreach (var line in lines)
            {

                // Binary comparison makes the match case-sensitive. A line matching several
                // patterns is added once for each match, so it can appear more than once.
                foreach (var filterString in filterStrings)
                {
                    // Pattern prüfen
                    if (LikeOperator.LikeString(line, filterString, CompareMethod.Binary))
                    {
                        resultLines.Add(line);
                    }
                }
            }
            return resultLines;
        }

        public IList<IEnumerable<string>> SplitLinesByMeasures(IEnumerable<string> lines)
        {
            // Null until the first "Loaded and updated" line, so lines before it belong to no
            // block and are dropped. Example: A, "Loaded and updated X", B, "Loaded and updated Y"
            // gives two blocks: [LX, B] and [LY].
            List<string> linesOfOneMeasure = null;
            var linesByMeasure = new List<IEnumerable<string>>();
            foreach (var line in lines)
            {
                if (line.StartsWith("Loaded and updated"))
                {
                    linesOfOneMeasure = new List<string>();
                    linesByMeasure.Add(linesOfOneMeasure);
                }

                if (linesOfOneMeasure != null)
                {
                    linesOfOneMeasure.Add(line);
                }
            }
            return linesByMeasure;
        }

        public MeasureResults GetMeasureResults(IList<IEnumerable<string>> linesByMeasure, ISyslogLineParsers syslogLineParsers)
        {
            var masureResults = new MeasureResults();
            foreach (var linesOfOneMeasure in linesByMeasure)
            {
                var masureResult = GetMeasureResult(linesOfOneMeasure, syslogLineParsers);
                // A block whose parsed total real value stayed null is discarded, so Count counts
                // only blocks that have one.
                if (masureResult.CpuTOTALReal != null)
                {
                    masureResults.Add(masureResult);
                }
            }
            return masureResults;
        }

        public MeasureResult GetMeasureResult(IEnumerable<string> linesOfOneMeasure, ISyslogLineParsers syslogLineParsers)
        {
            // Each block starts from a fresh result; ParseLine fills it by ref, line by line in
            // block order.
            var masureResult = new MeasureResult();

            foreach (var line in linesOfOneMeasure)
            {
                syslogLineParsers.ParseLine(line, ref masureResult);
            }

            return masureResult;
        }

    }
}
