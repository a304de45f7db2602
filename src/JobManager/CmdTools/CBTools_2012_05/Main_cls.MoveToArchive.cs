/*
 * Archives job result files and records each archive step in semicolon-separated log files; the
 * same class also reads process-monitor results, writes a part list file and reads black and white
 * pixel counts from a histogram text. The default archive path finds the result XML (the given
 * path first, else a search under the output directory), works out archive names, copies the XML
 * and moves each listed CGM file through FileToArchiv. FileToArchiv creates the target directory,
 * copies or moves the file, checks that the target exists and logs the outcome through
 * MoveToArchiv_LogFileWrite. That log writer keeps two fields across calls so a header row is
 * written only when a log path changes to a file that does not exist yet. After archiving, the
 * object's result code, link, process state and timestamps are filled from the global job data.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;

namespace JobManager.CmdTools.CBTools_2012_05
{
    using JobManager.CmdTools.CBTools;
    using JobManager.CmdTools.Contracts;
    using Tools = JobManager.CmdTools.Controller.Tools;

    public partial class Main_cls : ICmdTool
    {
        /// <summary>
        /// Main log path seen on the previous MoveToArchiv_LogFileWrite call; the header check for
        /// that log runs again only when CLAGlobal.Instance.LogFile differs from it.
        /// </summary>
        private string bjv;
        /// <summary>
        /// Second log path passed on the previous call; an empty argument also overwrites it, so
        /// the next non-empty path is always checked for a header.
        /// </summary>
        private string bju;

        /// <summary>
        /// Appends one fixed-width row (time, host, user, source, action, target) to the main log
        /// and, when Log2_DPNE is given, the same row to that second file, writing a header row
        /// first to any new file.
        /// </summary>
        private void MoveToArchiv_LogFileWrite(string ObjectFrom,
                                               string ActionInfo,
                                               string ObjectTo_p,
                                               string Log2_DPNE = "")
        {
            // Time stamp for the first column, formatted by the file tool helper in the
            // year-month-day-hour-minute-second style.
            string dttm = VALSALOR.Tools.JF_ToolsFile.DateTimeForFileExtend(DateTime.Now, VALSALOR.Tools.JF_ToolsFile.DateTimeFormat_enum.Format_YYYY_MM_DD_H_M_S);
            string mylog = "";
            try
            {
                // Header row with the same column widths as the data rows. PadRight only pads and
                // never cuts, so a longer value (for example a 90-character source path) widens
                // its column in that row.
                mylog = "DateTime Stamp".PadRight(19) + " ;" +
                        "HostName".PadRight(12) + " ;" +
                        "UserName".PadRight(12) + " ;" +
                        "ObjectFrom".PadRight(70) + " ;" +
                        "ActionInfo".PadRight(24) + " ;" +
                        "ObjectTo";

                // The header is written only when the main log path has changed since the previous
                // call and that file is missing. On a first call bjv is null and is compared as
                // "", so an empty LogFile path skips the existence check.
                if ((bjv ?? "") != (CLAGlobal.Instance.LogFile ?? ""))
                {
                    if (File.Exists(CLAGlobal.Instance.LogFile) == false)
                    {
                        Tools.LogFilesWrite(mylog, true);
                    }
                }
                // Recorded after the check so later calls with the same log path skip the file
                // system lookup.
                bjv = CLAGlobal.Instance.LogFile;

                if (!string.IsNullOrEmpty(Log2_DPNE))
                {
                    // Same rule for the second log: a header goes in only when the path is new
                    // since the previous call and the file does not exist yet.
                    if ((bju ?? "") != Log2_DPNE)
                    {
                        if (File.Exists(Log2_DPNE) == false)
                        {
                            Tools.TextFileWrite(Log2_DPNE, mylog, true, true);
                        }
                    }
                }
                bju = Log2_DPNE;

                // Every entry starts with a line break, so each one begins a new line after the
                // previous entry; only "\n" is used when IsRunningInMono reports true.
                string newLine = "\r\n";
                if (VALSALOR.Tools.JF_Tools.IsRunningInMono())
                {
                    newLine = "\n";
                }

                // A null target would throw in the string concatenation's later handling, so it is
                // replaced by a marker text that shows up in the log.
                if (ObjectTo_p == null)
                {
                    ObjectTo_p = "Err:ObjectTo is Nothing chk!!";
                }
                // The string returned by LogFilesWrite is what is copied to the second log, so
                // both files get the same text. A null ObjectFrom or ActionInfo throws at PadRight
                // and ends in the catch below.
                mylog = Tools.LogFilesWrite(newLine + dttm.PadRight(19) + " ;" +
                                            Environment.MachineName.PadRight(12) + " ;" +
                                            VALSALOR.Tools.JF_Tools_OS.UserNameGet().PadRight(12) + " ;" +
                                            ObjectFrom.PadRight(70) + " ;" +
                                            ActionInfo.PadRight(24) + " ;" +
                                            ObjectTo_p, true);
                if (!string.IsNullOrEmpty(Log2_DPNE))
                {
                    Tools.TextFileWrite(Log2_DPNE, mylog, true, true);
                }
            }
            catch (Exception ex)
            {
                // Logging failures are only printed; they never reach the caller, so an archive
                // step does not fail because its log could not be written.
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("logWrite ex.Msg:[{0}]", ex.Message));
            }
        }


        /// <summary>
        /// Copies or moves one file to its archive path and returns the outcome, which is OK only
        /// when the target file exists afterwards. Every call writes one log row on success or two
        /// on failure, in both the main log and a log beside the target.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls FileToArchiv(VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSet_Obj_p,
                                                   string FileSource_DPNE,
                                                   string FileDest_DPNE,
                                                   bool copyFile = false)
        {
            VALSALOR.Tools.JF_Return_cls rtrn = new VALSALOR.Tools.JF_Return_cls();
            // Second log path: the ParsePath_DP part of the destination combined with the
            // ParsePath_NE part of the global log file name, so each archive folder gets its own
            // copy of the log entries.
            string LogDest_DPNE = Path.Combine(VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(FileDest_DPNE), VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(CLAGlobal.Instance.LogFile));

            try
            {
                Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "FileToArchiv", "");
                Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "FileSource", FileSource_DPNE);
                Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "FileFileDest", FileDest_DPNE);
                Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "LogDest_DPNE", LogDest_DPNE);

                // The copy or move is tried only if DirCreate reports success; otherwise rtrn
                // keeps the DirCreate result and that result is what gets logged as an error.
                rtrn = VALSALOR.Tools.JF_ToolsFile.DirCreate(VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(FileDest_DPNE));
                Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "DirDestCreate", VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(FileDest_DPNE));
                Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "DirDestCreate Result", rtrn.ResultMsgEvaluate);

                if (rtrn.ResultIsEverythingOk)
                {
                    // Test mode or copyFile=true leaves the source in place. Both calls overwrite
                    // an existing target.
                    if (CLAGlobal.Instance.Test || copyFile)
                    {
                        Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "FileToArchiv", "!! Test is active files we do copy the file !!");
                        Microsoft.VisualBasic.FileIO.FileSystem.CopyFile(FileSource_DPNE, FileDest_DPNE, true);
                    }
                    else
                    {
                        Microsoft.VisualBasic.FileIO.FileSystem.MoveFile(FileSource_DPNE, FileDest_DPNE, true);
                    }

                    // Success is judged by the target existing, not by the copy or move call. An
                    // existing target resets the result to OK, even after an earlier overwrite.
                    if (File.Exists(FileDest_DPNE))
                    {
                        rtrn.ResetResultValuesToOk();
                    }
                    else
                    {
                        rtrn.ErrMsg_enum = VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0103_FileSystem;
                        rtrn.ErrMsg = "cannot move file into archiv";
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the copy or move are stored on the result rather than thrown, so
                // the logging below still runs.
                rtrn.Ex = ex;
            }

            try
            {
                // On failure a second row records ResultMsgEvaluate so the reason appears next to
                // the paths.
                if (rtrn.ResultIsEverythingOk)
                {
                    MoveToArchiv_LogFileWrite(ObjectDataSet_Obj_p.ObjectCliName, "FileToArchiv:OK", FileSource_DPNE + "->" + FileDest_DPNE, LogDest_DPNE);
                }
                else
                {
                    MoveToArchiv_LogFileWrite(ObjectDataSet_Obj_p.ObjectCliName, "FileToArchiv:ERR", FileSource_DPNE + "->" + FileDest_DPNE, LogDest_DPNE);
                    MoveToArchiv_LogFileWrite(ObjectDataSet_Obj_p.ObjectCliName, "FileToArchiv:ERR", rtrn.ResultMsgEvaluate, LogDest_DPNE);
                }
            }
            catch (Exception ex)
            {
                // Also runs when ObjectDataSet_Obj_p is null and ObjectCliName throws. It replaces
                // any exception stored by the first try.
                rtrn.Ex = ex;
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "FileToArchiv:EXP", ex.Message);
            }
            return rtrn;
        }

        /// <summary>
        /// Archives the result XML and the CGM files for one object and then sets the object's
        /// result code, link, state and timestamps. CB_Result_Obj_p is updated with the found
        /// source path and the archive path, so the caller sees both. Returns the first archive
        /// failure, if any.
        /// </summary>
        private VALSALOR.Tools.JF_Return_cls CBDataOrg_MoveToArchiv_UseDefaultMethod(VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSet_p,
                                                                              ref CB_Result_cls CB_Result_Obj_p,
                                                                              ReadOnlyCollection<string> CgmFilesList_p)
        {
            VALSALOR.Tools.JF_Return_cls rtrn = new VALSALOR.Tools.JF_Return_cls();
            string cgmDest = "";
            VALSALOR.Tools.JF_Return_cls rtrnFirstErr = null;

            try
            {
                Tools.PrintLine(Tools.PrintType_enum.DoPrint, '.', "");
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "CB Files", "Move to archiv");
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "CB File Name extendet with", CLAs_Obj.CBDataOrg_MoveToArchiv_WithNameExt);
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Processing Object", ObjectDataSet_p.ObjectCliNameCompactInfoForOutput);

                // The stored XML path is used when that file exists; otherwise the first file
                // named CBxml_NE under CBPara_outdir is used. The result is written back to
                // CBxml_DPNE, so a failed search leaves it empty.
                CB_Result_Obj_p.CBxmlSourceFound_fd.File_DPNE = JobFileFind(CB_Result_Obj_p.CBxml_DPNE, CLAs_Obj.CBPara_outdir, CB_Result_Obj_p.CBxml_NE);
                CB_Result_Obj_p.CBxml_DPNE = CB_Result_Obj_p.CBxmlSourceFound_fd.File_DPNE;

                // A corrupt XML is archived under a name with "_ERROR" added after the configured
                // name extension, so it can be told apart from good results.
                if (CB_Result_Obj_p.XmlIsCorrupt)
                {
                    CB_Result_Obj_p.CBxmlArchiv_fd.File_DPNE = CBDataArchivOrg_Obj.CBDataOrg_DPNE(ObjectDataSet_p, CLAs_Obj.CBDataOrg_MoveToArchiv_WithNameExt + "_ERROR", ".xml");
                }
                else
                {
                    CB_Result_Obj_p.CBxmlArchiv_fd.File_DPNE = CBDataArchivOrg_Obj.CBDataOrg_DPNE(ObjectDataSet_p, CLAs_Obj.CBDataOrg_MoveToArchiv_WithNameExt, ".xml");
                }
                // Cleared before any result is set, so a message from an earlier step on the same
                // object does not carry over.
                ObjectDataSet_p.ProcessData_Obj.ProcessResultMsg = "";

                // No XML found: the object is marked with result code 4 and an empty link, and the
                // missing file name becomes the error message. No archiving is tried.
                if (string.IsNullOrEmpty(CB_Result_Obj_p.CBxmlSourceFound_fd.File_DPNE))
                {
                    rtrn.ErrMsg_enum = VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0101_FileNotFound;
                    rtrn.ErrMsg = CB_Result_Obj_p.CBxml_NE;
                    ObjectDataSet_p.ProcessData_Obj.ProcessResultLink = "";
                    ObjectDataSet_p.ProcessData_Obj.ProcessResultCodeBinary = 4;
                    ObjectDataSet_p.ProcessData_Obj.ProcessResultCode = ObjectDataSet_p.ProcessData_Obj.ProcessResultCodeBinary.ToString();
                    // jetzt auch ProcStateCol und dann per Helper den Status gewinnen !
                    ObjectDataSet_p.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol; // Hint !! die fehlenden anderen Steps in ProcessProcStateCol setzen dafür der Helper !
                    // The object's state is worked out from the process state columns just copied
                    // from the job data, so those columns must be set first.
                    ObjectDataSet_p.ObjectProcStateColStatusCur = Tools.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref ObjectDataSet_p, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);

                    ObjectDataSet_p.ProcessData_Obj.ProcessTimeStart = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeStart;
                    ObjectDataSet_p.ProcessData_Obj.ProcessTimeEnd = DateTime.Now;
                }
                else
                {
                    try
                    {
                        if (CLAs_Obj.MoveFilesToArchiv)
                        {
                            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "CB.xml from", CB_Result_Obj_p.CBxmlSourceFound_fd.File_DPNE);
                            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "CB.xml to", CB_Result_Obj_p.CBxmlArchiv_fd.File_DPNE);
                            // The XML is passed with copyFile=true, so it is always copied and its
                            // source stays in place, while CGM files below are moved unless test
                            // mode is on.
                            rtrn = FileToArchiv(ObjectDataSet_p, CB_Result_Obj_p.CBxmlSourceFound_fd.File_DPNE, CB_Result_Obj_p.CBxmlArchiv_fd.File_DPNE, true);
                            if (!rtrn.ResultIsEverythingOk && rtrnFirstErr == null)
                            {
                                rtrnFirstErr = rtrn;
                            }
                            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Move result", rtrn.ResultMsgEvaluate);
                        }

                        if (CgmFilesList_p != null)
                        {
                            foreach (string cgm in CgmFilesList_p)
                            {
                                // The archive path is computed for every CGM even when
                                // MoveFilesToArchiv is off; it is then not used.
                                cgmDest = CBDataArchivOrg_Obj.CBDataOrgGenforArchivFile_DPNE(ObjectDataSet_p, CLAs_Obj.CBDataOrg_MoveToArchiv_WithNameExt, cgm);
                                if (CLAs_Obj.MoveFilesToArchiv)
                                {
                                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "CB.cgm from", cgm);
                                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "CB.cgm to", cgmDest);
                                    // rtrn is overwritten for each file; the first failure is
                                    // kept and used for the success check below.
                                    rtrn = FileToArchiv(ObjectDataSet_p, cgm, cgmDest);
                                    if (!rtrn.ResultIsEverythingOk && rtrnFirstErr == null)
                                    {
                                        rtrnFirstErr = rtrn;
                                    }
                                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Move result", rtrn.ResultMsgEvaluate);
                                }
                            }
                        }
                        else
                        {
                            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "CB.cgm", "NO");
                        }
                        // The first failing file decides the overall result. For example, with
                        // three CGMs where only the second fails, the method returns the second
                        // file's error, not the third file's OK.
                        if (rtrnFirstErr != null)
                        {
                            rtrn = rtrnFirstErr;
                        }
                    }
                    catch (Exception ex)
                    {
                        rtrn.Ex = ex;
                    }

                    // Result code, link, state and times are set only when archiving succeeded.
                    // After a failure the object keeps only the cleared message.
                    if (rtrn.ResultIsEverythingOk)
                    {
                        // A link to the archive is set only when no earlier step has put a
                        // non-zero binary code on the object.
                        if (ObjectDataSet_p.ProcessData_Obj.ProcessResultCodeBinary == 0)
                        {
                            ObjectDataSet_p.ProcessData_Obj.ProcessResultLink = CBDataArchivOrg_Obj[ObjectDataSet_p];
                        }

                        ObjectDataSet_p.ProcessData_Obj.ProcessResultCodeBinary += 0;
                        // The text code mirrors the binary code, for example 0 becomes "0".
                        ObjectDataSet_p.ProcessData_Obj.ProcessResultCode = ObjectDataSet_p.ProcessData_Obj.ProcessResultCodeBinary.ToString();
                        // jetzt auch ProcStateCol und dann per Helper den Status gewinnen !
                        ObjectDataSet_p.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol; // Hint !! die fehlenden anderen Steps in ProcessProcStateCol setzen dafür der Helper !
                        ObjectDataSet_p.ObjectProcStateColStatusCur = Tools.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref ObjectDataSet_p, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);

                        ObjectDataSet_p.ProcessData_Obj.ProcessTimeStart = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeStart;
                        ObjectDataSet_p.ProcessData_Obj.ProcessTimeEnd = DateTime.Now;
                    }
                }
            }
            catch (Exception ex)
            {
                rtrn.Ex = ex;

                string mystr = VALSALOR.Tools.JF_ErrHandler_cls.MyAppl_ExToStr(VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex, "CBDataOrg_MoveToArchiv_UseDefaultMethod");
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "EXP", mystr);
                // The exception text goes only to the main log: the empty second path skips the
                // per-archive log and also resets the remembered second log path.
                this.MoveToArchiv_LogFileWrite(ObjectDataSet_p.ObjectCliNameForOutput, "ex.MSG", mystr, "");
            }
            return rtrn;
        }


        /// <summary>
        /// Returns the given full path if it names an existing file; otherwise the search result
        /// for the file name under the directory. The caller treats a null or empty result as "not
        /// found".
        /// </summary>
        private string JobFileFind(string FileSearchFor_DPNE_p,
                                   string FileSearchFor_DP_p,
                                   string FileSearchFor_NE_p)
        {
            string rtrn = "";

            if (!string.IsNullOrEmpty(FileSearchFor_DPNE_p) && File.Exists(FileSearchFor_DPNE_p))
            {
                rtrn = FileSearchFor_DPNE_p;
            }
            else
            {
                rtrn = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(FileSearchFor_DP_p, FileSearchFor_NE_p);
            }

            return rtrn;
        }


        public VALSALOR.Tools.JF_Return_cls Result_LogFileAnalyse_r
        {
            get
            {
                return _Result_LogFileAnalyse_r;
            }
            set
            {
                _Result_LogFileAnalyse_r = value;
            }
        }


        /// <summary>
        /// Look at the PMonLog files and analyse the Results
        /// </summary>
        /// <param name="objectData_obj_p"></param>
        /// <param name="pMonLogFile_DPNE_p"></param>
        private void PMonLogResultAnalyse(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectData_obj_p,
                                          string pMonLogFile_DPNE_p)
        {
            // A null or empty path means monitoring is off for this run; the object's result is
            // left unchanged.
            if (string.IsNullOrEmpty(pMonLogFile_DPNE_p))
            {
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "Process Monitor Analyse", "is not active");
                return;
            }

            if (File.Exists(pMonLogFile_DPNE_p))
            {
                VALSALOR.Tools.ProcessMonitoring.Results.ProcessMonitoringResults logStr = null;
                logStr = VALSALOR.Tools.ProcessMonitoring.Results.ProcessMonitoringResults.FromFile(pMonLogFile_DPNE_p);
                // A file that FromFile cannot turn into a result object is reported, and the
                // object's message and code stay as they are.
                if (logStr != null)
                {
                    // ProcessResultMsg must not be null here, because ToUpper is called on it with
                    // no catch. A message starting with "P." in any case, such as "p.running", is
                    // dropped before the tag is added; other text is kept and the tag is appended,
                    // for example "done" becomes "done[JC:OK]".
                    if (objectData_obj_p.ProcessData_Obj.ProcessResultMsg.ToUpper().StartsWith("P."))
                    {
                        objectData_obj_p.ProcessData_Obj.ProcessResultMsg = "";
                    }

                    switch (logStr.EndType)
                    {
                        case VALSALOR.Tools.ProcessMonitoring.Results.ProcessEndType.Normal:
                            objectData_obj_p.ProcessData_Obj.ProcessResultMsg += "[JC:OK]";
                            break;
                        // A terminated process overwrites the result code with "JC-100" and tags
                        // the end type and terminate reason, for example "[JC:ERR
                        // Terminated:<reason>]".
                        case VALSALOR.Tools.ProcessMonitoring.Results.ProcessEndType.Terminated:
                            objectData_obj_p.ProcessData_Obj.ProcessResultMsg += string.Format("[JC:ERR {0}:{1}]", logStr.EndType.ToString(), logStr.TerminateReason);
                            objectData_obj_p.ProcessData_Obj.ProcessResultCode = "JC-100";
                            break;
                        // Any other end type counts as a warning and not an error: the code stays
                        // unchanged and the warning flag is set.
                        default:
                            objectData_obj_p.ProcessData_Obj.ProcessResultMsg += string.Format("[JC:WRN {0}:{1}]", logStr.EndType.ToString(), logStr.TerminateReason);
                            objectData_obj_p.ProcessData_Obj.ProcessResultHasWarning = true;
                            break;
                    }
                }
                else
                {
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "Process Monitor Analyse Issue", string.Format("Could not load Process Monitor Results from file {0}]", pMonLogFile_DPNE_p));
                }
            }
            else
            {
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "Process Monitor Analyse skipped", string.Format("PMonLog file [{0}] does not exist", pMonLogFile_DPNE_p));
            }
        }


        /// <summary>
        /// the Result for the Actual Partliste Generation
        /// </summary>
        /// <remarks></remarks>
        public VALSALOR.Tools.JF_Return_cls Result_NXCBPara_partListGen_r
        {
            get
            {
                return _Result_NXCBPara_partListGen_r;
            }
            set
            {
                _Result_NXCBPara_partListGen_r = value;
            }
        }


        /// <summary>
        /// Writes a part list to the file configured in CBPara_partListGen: one name entry for each
        /// "DS" object in the job package, then one for the single object if it is also "DS". The
        /// match is case-sensitive, and an object in both sources gets two entries.
        /// </summary>
        private VALSALOR.Tools.JF_Return_cls NXCBInputListGen(ref VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls JobData1ToProcess_p,
                                                        ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSet_p,
                                                        string NXNativParts_DP_p)
        {
            VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls fileProc = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(CLAs_Obj.CBPara_partListGen);
            if (JobData1ToProcess_p != null)
            {
                foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls objDataSet in JobData1ToProcess_p.ObjectDataSet_Obj.Values)
                {
                    if (objDataSet.ObjectClass == "DS")
                    {
                        fileProc.ListOfString_AddString(CBMethodes.ObjectCliNameForCB_get(objDataSet, CBConfig_Settings_Obj, NXNativParts_DP_p));
                    }
                }
            }

            if (ObjectDataSet_p != null)
            {
                if (ObjectDataSet_p.ObjectClass == "DS")
                {
                    fileProc.ListOfString_AddString(CBMethodes.ObjectCliNameForCB_get(ObjectDataSet_p, CBConfig_Settings_Obj, NXNativParts_DP_p));
                }
            }

            fileProc.FileWriteAllText(false);

            // The result is both kept in Result_NXCBPara_partListGen_r and returned, so later
            // readers of the property see the same outcome as this caller.
            Result_NXCBPara_partListGen_r = fileProc.Result;

            return fileProc.Result;
        }


        /// <summary>
        /// the Result for the Actual PartHistoryCheck
        /// </summary>
        /// <remarks></remarks>
        public VALSALOR.Tools.JF_Return_cls Result_PartHistoryCheck_r
        {
            get
            {
                return _Result_PartHistoryCheck_r;
            }
            set
            {
                _Result_PartHistoryCheck_r = value;
            }
        }


        /// <summary>
        /// Reads the black and white pixel counts from a histogram text file and returns them with
        /// their sum, the black share per million and a run code: 0 OK, 1 when both counts are
        /// zero, 2 when reading or parsing threw.
        /// </summary>
        public HistoResult_cls HistoParseResults(string HistoFile_DPNE)
        {
            long BlackPoints = 0;
            long WhitePoints = 0;
            long PercWhite = 0;
            long Sum = 0;
            int RunResult = 0;

            HistoResult_cls HistoResult_Obj_l = new HistoResult_cls();

            try
            {
                string histoString = Microsoft.VisualBasic.FileIO.FileSystem.ReadAllText(HistoFile_DPNE);
                // Lines are split on CRLF or LF.
                string[] histoFileAsStr = histoString.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);

                int i = 0;
                while (i < histoFileAsStr.Length)
                {
                    string chkLine = histoFileAsStr[i];
                    // Each line is split on ':' and the first token is taken as the pixel count of
                    // a line ending in the black or white colour tag.
                    string[] lineTokens = chkLine.Trim().Split(new char[] { ':' });
                    if (chkLine.Trim().EndsWith("#000000 black") && lineTokens.Length > 0)
                    {
                        // A first token that is not a number throws here and ends in the catch
                        // with code 2.
                        BlackPoints = Microsoft.VisualBasic.CompilerServices.Conversions.ToLong(lineTokens[0].Trim());
                    }
                    if (chkLine.Trim().EndsWith("#FFFFFF white") && lineTokens.Length > 0)
                    {
                        WhitePoints = Microsoft.VisualBasic.CompilerServices.Conversions.ToLong(lineTokens[0].Trim());
                    }

                    // Scanning stops once both counts are above zero. A count that parses to 0
                    // does not stop the scan, and a later matching line can replace it.
                    if (BlackPoints > 0 && WhitePoints > 0)
                    {
                        break;
                    }

                    i += 1;
                }
                // checked makes an overflowing sum throw instead of wrapping, which ends in the
                // catch.
                Sum = checked(BlackPoints + WhitePoints);

                if (Sum > 0)
                {
                    // The value stored as HistoPPm is black points per million of all points,
                    // despite the variable name. Example: black 250, white 999750 gives sum
                    // 1000000 and 250. The multiplication is done in long under checked, so more
                    // than about 9.2e12 black points throws.
                    PercWhite = checked((long)Math.Round(BlackPoints * 1000000 / (double)Sum));
                }
                else
                {
                    PercWhite = 0;
                }

                HistoResult_Obj_l.HistoBlackPoints = BlackPoints;
                HistoResult_Obj_l.HistoWhitePoints = WhitePoints;
                HistoResult_Obj_l.HistoSum = Sum;
                HistoResult_Obj_l.HistoPPm = PercWhite;

                // A zero sum means neither colour line was found with a non-zero count. The counts
                // are still stored as 0, and the code is 1.
                if (Sum > 0)
                {
                    RunResult = 0;
                    HistoResult_Obj_l.RunResultCode = RunResult;
                    HistoResult_Obj_l.RunResultMessage = "OK";
                }
                else
                {
                    RunResult += 1;
                    HistoResult_Obj_l.RunResultCode = RunResult;
                    HistoResult_Obj_l.RunResultMessage = "Err:Sum of Black/Withe Points=0: Hint: [maybe wrong file must contain line:'   2772: (  0,  0,  0) #000000 black' and or line:'17421464: (255,255,255) #FFFFFF white']";
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a missing file, sets code 2 and -1 in every count field,
                // so callers can tell it apart from a file that was read but had no colour lines.
                RunResult += 2;
                HistoResult_Obj_l.HistoBlackPoints = -1;
                HistoResult_Obj_l.HistoWhitePoints = -1;
                HistoResult_Obj_l.HistoSum = -1;
                HistoResult_Obj_l.HistoPPm = -1;
                HistoResult_Obj_l.RunResultCode = RunResult;
                HistoResult_Obj_l.RunResultMessage = ex.Message;
            }

            return HistoResult_Obj_l;
        }
    }
}
