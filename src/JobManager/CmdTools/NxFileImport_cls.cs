/*
 * Imports each job object's file through an external command-line program, one run per object. Run
 * walks the objects of JobData1ToProcess, copies the "FileImp" result group into each and builds
 * its metadata; when the metadata succeeds, it calls RunForObjects, which wraps
 * NxFileImportExecute in log banners. NxFileImportExecute works out the dataset type, reference
 * and name from the file extension and metadata, and builds a double-quoted argument list with
 * EscapeArgValue. It then sets the temp directories, runs the program with a timeout and records
 * the outcome in the object's "FileImp" section. Two strings filled by ShellExecute through ref
 * parameters are appended to two log files in the job temp directory.
 */
namespace JobManager.CmdTools
{
    using JobManagerResultSections;
    using Microsoft.VisualBasic.CompilerServices;
    using System;
    using System.IO;
    using System.Text;

    public class NxFileImport_cls
    {
        /// <summary>
        /// Both log paths sit directly in the job temp directory, so every object processed in one
        /// job appends to the same two files.
        /// </summary>
        private string CmdErrorOutputLogGet(string tempDir_DP_p) =>
                                            Path.Combine(
                                                tempDir_DP_p,
                                                "CMDErrorOutputLog.txt");

        private string CmdJobLogGet(string tempDir_DP_p) =>
                                    Path.Combine(
                                                tempDir_DP_p,
                                                "CMDJobLog.txt");

        /// <summary>
        /// Builds one template group "FileImp" with a "MetaData" and a "FileImp" section, both with
        /// code "0". Run copies this group into every object, and the two section fields are later
        /// passed to ResSecGet to reach that object's copies.
        /// </summary>
        public NxFileImport_cls(ref NxDataProcessing_2013_09.CLAs_cls CLAs_Obj_p)
        {
            ResGroupDefault = new ResultSecs_cls("FileImp", "0");
            RSecMetaData = ResGroupDefault.AddNewResultSection("MetaData", "0");
            RSecNx2Tc = ResGroupDefault.AddNewResultSection("FileImp", "0");

            CLAs_Obj = CLAs_Obj_p;
        }

        /// <summary>
        /// Escapes a value for use between double quotes on a Windows command line. Backslashes are
        /// counted and held back: before a quote they are doubled plus one so the quote stays
        /// literal, and before any other character they are written unchanged. Example: a\"b
        /// becomes a\\\"b. Null or empty input gives an empty string, so a missing value yields an
        /// empty quoted argument.
        /// </summary>
        private static string EscapeArgValue(object value)
        {
            string text = Convert.ToString(value);
            if (string.IsNullOrEmpty(text))
            {
                return "";
            }
            StringBuilder escaped = new StringBuilder();
            int backslashes = 0;
            foreach (char ch in text)
            {
                if (ch == '\\')
                {
                    backslashes++;
                    continue;
                }
                if (ch == '"')
                {
                    escaped.Append('\\', backslashes * 2 + 1);
                }
                else
                {
                    escaped.Append('\\', backslashes);
                }
                escaped.Append(ch);
                backslashes = 0;
            }
            // Trailing backslashes are doubled so the caller's closing quote is not escaped:
            // C:\dir\ becomes C:\dir\\.
            escaped.Append('\\', backslashes * 2);
            return escaped.ToString();
        }

        /// <summary>
        /// Maps the lower-cased extension, compared ordinally, to the -ref value. Any extension
        /// other than .pdf, .dxf or .xls gives null, which EscapeArgValue turns into an empty
        /// -ref="".
        /// </summary>
        private string GetTcReference(string Obj_DPNE)
        {
            string extension = VALSALOR.Tools.JF_ToolsFile.ParsePath_E(Obj_DPNE).ToLower();
            if (Operators.CompareString(extension, ".pdf", false) == 0)
            {
                return "PDF_Reference";
            }
            if (Operators.CompareString(extension, ".dxf", false) == 0)
            {
                return "DXF";
            }
            if (Operators.CompareString(extension, ".xls", false) == 0)
            {
                return "XLS";
            }
            return null;
        }

        /// <summary>
        /// Same extension test as GetTcReference, but for -type; for "Part.XLS" the type is "EXCEL"
        /// while the reference is "XLS".
        /// </summary>
        private string getTcType(string Obj_DPNE)
        {
            string extension = VALSALOR.Tools.JF_ToolsFile.ParsePath_E(Obj_DPNE).ToLower();
            if (Operators.CompareString(extension, ".pdf", false) == 0)
            {
                return "PDF";
            }
            if (Operators.CompareString(extension, ".dxf", false) == 0)
            {
                return "DXF";
            }
            if (Operators.CompareString(extension, ".xls", false) == 0)
            {
                return "EXCEL";
            }
            return null;
        }

        /// <summary>
        /// Runs the import program for one object and stores the outcome in that object's "FileImp"
        /// section. Exceptions are caught here, so Run goes on with the next object.
        /// </summary>
        private void NxFileImportExecute(VALSALOR.PlmJobManager.JobServer.ObjectData_cls Object_cur, PLMMetaData_cls MetaData_p)
        {
            string jobTemp_DP = CLAs_Obj.JobTemp_DP;
            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintMSG, "Import Files to", "Teamcenter", true, "");
            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintMSG, "File", VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(Object_cur.ObjectFs_DPNE), true, "");
            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintMSG, "via", VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(CLAs_Obj.ShellExecProg_DPNE), true, "");
            string tcType = getTcType(Object_cur.ObjectFs_DPNE);
            string tcReference = GetTcReference(Object_cur.ObjectFs_DPNE);
            // The extension keeps its dot, as the comparisons above show: TcName "A100" and file
            // "x.pdf" give "A100.pdf".
            string datasetName = MetaData_p.TcName + VALSALOR.Tools.JF_ToolsFile.ParsePath_E(Object_cur.ObjectFs_DPNE);

            // Single quotes are stripped from both ends of the configured base arguments before
            // the generated options are appended. Every generated value is escaped and wrapped in
            // double quotes.
            string arguments = CLAs_Obj.ShellExecArguments.Trim(new char[] { '\'' });
            arguments = arguments + string.Format("-u=\"{0}\" -p=\"{1}\" -g=\"{2}\" -f=\"{3}\" -d=\"{4}\" ",
                                            new object[] {
                                                EscapeArgValue(CLAGlobal.Instance.u),
                                                EscapeArgValue(CLAGlobal.Instance.p),
                                                EscapeArgValue(CLAGlobal.Instance.g),
                                                EscapeArgValue(Object_cur.ObjectFs_DPNE), EscapeArgValue(datasetName)
                                            });
            arguments = arguments + string.Format(
                                        "-type=\"{0}\" -ref=\"{1}\" -item=\"{2}\" ",
                                        new object[] { EscapeArgValue(tcType), EscapeArgValue(tcReference), EscapeArgValue(MetaData_p.TcName) });
            arguments = arguments + string.Format(
                                        "-rev=\"{0}\" -owner=\"{1}\" -group=\"{2}\" -status=\"{3}\" -rel=\"{4}\"",
                                        new object[] {
                                                        EscapeArgValue(MetaData_p.Revision),
                                                        EscapeArgValue(CLAs_Obj.DS_Owner),
                                                        EscapeArgValue(CLAs_Obj.DS_Group),
                                                        EscapeArgValue(CLAs_Obj.State),
                                                        EscapeArgValue(CLAs_Obj.Relation)
                                                    });
            string CMDErrorOutputLog = "";
            string CMDErrorOutputLineOld = "";
            // The timeout is given in minutes and passed on in whole milliseconds, so 5 gives
            // 300000. The checked cast inside the try throws OverflowException above int.MaxValue
            // milliseconds (about 35791 minutes), and the catch below then handles it.
            TimeSpan span = TimeSpan.FromMinutes(CLAs_Obj.ShellExecMaxDuration_min);
            string cMDJobLogPath = CmdJobLogGet(jobTemp_DP);
            string cMDErrorOutputLogPath = CmdErrorOutputLogGet(jobTemp_DP);
            // Starts as a fresh result. In test mode, or when an exception comes before
            // ShellExecute returns, the result section reads this untouched object.
            VALSALOR.Tools.JF_Return_cls ssFileImport_Res_r = new VALSALOR.Tools.JF_Return_cls();
            try
            {
                // The temp directory setters run before the program starts.
                NxTcTempVariablesSet(jobTemp_DP);
                if (!CLAGlobal.Instance.Test)
                {
                    bool shellExecFlag = false;
                    ssFileImport_Res_r = Controller.Tools.ShellExecute(
                                                                        "Nx to Tc FileImport",
                                                                        CLAs_Obj.ShellExecProg_DPNE,
                                                                        arguments,
                                                                        ref shellExecFlag,
                                                                        ref CMDErrorOutputLog,
                                                                        ref CMDErrorOutputLineOld,
                                                                        checked((int) Math.Round(Math.Floor(span.TotalMilliseconds))),
                                                                        null,
                                                                        null,
                                                                        "",
                                                                        "","");
                }
                // On failure the section takes the code and message from ShellExecute, and
                // "NxFileImport failed" is added to its extended message.
                if (ssFileImport_Res_r.ResultIsEverythingOk)
                {
                    ResultSec_cls okResultSec = Object_cur.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecNx2Tc);
                    okResultSec.SetDefaultOk(null);
                }
                else
                {
                    ResultSec_cls errResultSec = Object_cur.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecNx2Tc);
                    errResultSec.ResCode = ssFileImport_Res_r.ResultCodeAsString;
                    errResultSec.ResMsg = ssFileImport_Res_r.ResultMsg;
                    errResultSec.ResMsgExtendet.Append("NxFileImport failed");
                }
            }
            catch (Exception exception)
            {
                // The VB runtime error state is set and then cleared around the handling. The
                // section gets the code and message of ssFileImport_Res_r as they stood when the
                // exception was thrown.
                ProjectData.SetProjectError(exception);
                ResultSec_cls excResultSec = Object_cur.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecNx2Tc);
                excResultSec.ResCode = ssFileImport_Res_r.ResultCodeAsString;
                excResultSec.ResMsg = ssFileImport_Res_r.ResultMsg;
                ssFileImport_Res_r.Ex = exception;
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, "EXP FileImport:", true, "");
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, exception.Message, true, "");                
                ProjectData.ClearProjectError();

            }
            // Each log append has its own try, so a failed write to one file neither blocks the
            // other nor leaves the method. The first ref string from ShellExecute goes to
            // CMDJobLog.txt and the second to CMDErrorOutputLog.txt.
            try
            {
                File.AppendAllText(cMDJobLogPath, CMDErrorOutputLog);
            }
            catch (Exception writeException)
            {
                ProjectData.SetProjectError(writeException);
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, string.Format("Error on writing file: {0}", cMDJobLogPath), true, "");
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, writeException.Message, true, "");
                ProjectData.ClearProjectError();
            }
            try
            {
                File.AppendAllText(cMDErrorOutputLogPath,
                CMDErrorOutputLineOld);
            }
            catch (Exception writeException)
            {
                ProjectData.SetProjectError(writeException);
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, string.Format("Error on writing file: {0}", cMDErrorOutputLogPath), true, "");
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, writeException.Message, true, "");
                ProjectData.ClearProjectError();
            }
            // Pause runs after every object, whether the import succeeded, failed or threw.
            Controller.Tools.Pause("After NxFileImport", false);
        }

        private void NxTcTempVariablesSet(string tempDir_DP_p)
        {
            GlobalTools_OS.OS_TMP_DIR_SET(tempDir_DP_p);
            GlobalTools_TC.TC_TMP_DIR_SET(tempDir_DP_p);
            GlobalTools_NX.NX_DIR_SET(tempDir_DP_p, "");
        }

        /// <summary>
        /// The metadata result decides whether each object is imported. The return value is the
        /// written job result, not any per-object result.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls Run()
        {
            VALSALOR.Tools.JF_Return_cls  ressFileImport_Res_r =  new VALSALOR.Tools.JF_Return_cls() ;
            string jobTemp_DP = this.CLAs_Obj.JobTemp_DP;
            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls Object_cur in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                // Each object gets its own copy of the "FileImp" group, so the ResSecGet calls
                // below act on that object's sections.
                Object_cur.ProcessData_Obj.ResGroupCopyAdd(ref this.ResGroupDefault, true, false);
                VALSALOR.PlmJobManager.JobServer.ObjectData_cls ssObject_cur = Object_cur;
                string ObjectFs_DPNE =  ssObject_cur.ObjectFs_DPNE;
                               // The metadata constructor takes the path by ref and may change it.
                               // The path it leaves is written back to the object, so the import
                               // uses that path.
                               PLMMetaData_cls _MetaData_Res_r = new PLMMetaData_cls(ref ObjectFs_DPNE, null, CLAs_Obj);
                ssObject_cur.ObjectFs_DPNE = ObjectFs_DPNE;
                PLMMetaData_cls  MetaData_Res_r = _MetaData_Res_r;
                // On a metadata failure the MetaData section gets code "11" and the message, and
                // no import is attempted for that object.
                if (!MetaData_Res_r.Result.ResultIsEverythingOk)
                {
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, string.Format("{0} MetaData: ", Object_cur.ObjectIr.ir_puid) + MetaData_Res_r.Result.ResultMsg, true, "");
                    ResultSec_cls metaDataErrResultSec = Object_cur.ProcessData_Obj.ResGroups.Default.ResSecGet(this.RSecMetaData);
                    metaDataErrResultSec.ResCode = "11";
                    metaDataErrResultSec.ResMsg = MetaData_Res_r.Result.ResultMsg;
                    continue;
                }
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintOK, string.Format("{0}: ", MetaData_Res_r.SourceMetadata_fd) + MetaData_Res_r.Result.ResultMsg, true, "");
                ResultSec_cls metaDataOkResultSec = Object_cur.ProcessData_Obj.ResGroups.Default.ResSecGet(this.RSecMetaData);
                metaDataOkResultSec.SetDefaultOk(null);
                this.RunForObjects(Object_cur, MetaData_Res_r);
            }
            return CLAGlobal.Instance.JobData2Result_Write();
        }

        
        /// <summary>
        /// Run copies the result group into the object before calling this. The banners name the
        /// configured program path.
        /// </summary>
        public void RunForObjects(VALSALOR.PlmJobManager.JobServer.ObjectData_cls Object_cur,
                                  PLMMetaData_cls           MetaData_p)
        {
            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "", true, "");
            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("############# Start FileImport to Teamcenter via [{0}] #############", CLAs_Obj.ShellExecProg_DPNE), true, "");
            NxFileImportExecute(Object_cur, MetaData_p);
            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("############# End FileImport to Teamcenter [{0}] #############", CLAs_Obj.ShellExecProg_DPNE), true, "");
        }

        /// <summary>
        /// CLAs_Obj supplies the temp directory, program path, base arguments, timeout and the
        /// owner, group, state and relation values. ResGroupDefault is the template group, and
        /// RSecMetaData and RSecNx2Tc are its sections.
        /// </summary>
        private NxDataProcessing_2013_09.CLAs_cls CLAs_Obj;
        private ResultSecs_cls ResGroupDefault;
        private ResultSec_cls RSecMetaData;
        private ResultSec_cls RSecNx2Tc;
    }
}
