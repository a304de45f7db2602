/*
 * Archives files for each object of class DS in a job package, or deletes them, and logs every
 * action to a log file inside that object's archive directory. Run chooses the package to work on,
 * works out and creates the archive directory for each DS object, reads the file list, and then
 * calls either DeleteFilesFromArchive or MoveFilesToArchive. Those two methods read the per-object
 * state that Run has just set in ActJobMgrDataOrg_DP and ActFilesToPerform, so that state must be
 * set before either is called. Each action writes a row through MoveToArchiveLog; moved rows carry
 * the SHA-256 hash of the source file. Afterwards each DS result is copied to the non-DS objects
 * that share its ItemNameRev, the process states are interpreted, and the job result is written.
 */
using VALSALOR.PlmJobManager.JobServer;
using JobManager.CmdTools.Controller;
using JobManager.CmdTools.LongTermArchivement_2014_02;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using VALSALOR;
using VALSALOR.Tools;
using JobManager.CmdTools.Contracts;
using JobManager.CmdTools;
using JobManager.CmdTools.My;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Threading;

namespace JobManager.CmdTools
{
    /// <summary>
    /// Keeps the argument object and the global job context given to the constructor; the two
    /// private properties below hold the state of the object being handled in the current pass of
    /// Run's loop.
    /// </summary>
    public class LOTAR_2014_02_01_MoveToArchive_cls
    {
        /// <summary>
        /// The Contains checks and the regular expressions further down spell "MoveToArchive" out
        /// literally, so changing this constant alone would stop those tag replacements from
        /// matching.
        /// </summary>
        const string MoveToArchiveKey = "MoveToArchive";
        /// <summary>
        /// Yields 19 characters, which fits the PadRight(19) of the timestamp column in
        /// MoveToArchiveLog.
        /// </summary>
        public const string DateTimeFormat = "yyyy-MM-dd_HH-mm-ss";

        LongTermArchivement_2014_02.CLAs_cls CLAs_Obj;
        ICLAGlobal CLAGlobal_Obj;

        /// <summary>
        /// The ref parameters are only read here, so the fields refer to the same objects the
        /// caller holds.
        /// </summary>
        public LOTAR_2014_02_01_MoveToArchive_cls(ref LongTermArchivement_2014_02.CLAs_cls CLAs_Obj_p, ref ICLAGlobal CLAGlobal_Obj_p)
        {
            CLAs_Obj = CLAs_Obj_p;
            CLAGlobal_Obj = CLAGlobal_Obj_p;
        }

        /// <summary>
        /// The archive directory of the DS object being processed; null after JobMgrDataOrgDirGet
        /// fails, and Run then skips the action for that object.
        /// </summary>
        private string _ActJobMgrDataOrg_DP;
        private string ActJobMgrDataOrg_DP
        {
            get { return _ActJobMgrDataOrg_DP; }
            set { _ActJobMgrDataOrg_DP = value; }
        }

        /// <summary>
        /// Source paths for the current object; an empty list makes delete mode remove the whole
        /// archive directory and makes move mode do nothing.
        /// </summary>
        private List<string> _ActFilesToPerform;
        private List<string> ActFilesToPerform
        {
            get { return _ActFilesToPerform; }
            set { _ActFilesToPerform = value; }
        }


        public JF_Return_cls Run()
        {
            // firstRun is set when the result package is still empty; the input package is then
            // processed and each DS result is reset before the action.
            bool firstRun = false;

            JobDataObjectsPackage_cls JobData2Object_Obj;
            if (CLAGlobal_Obj.JobData2Result.ObjectDataSet_Obj.Count > 0)
            {
                JobData2Object_Obj = CLAGlobal_Obj.JobData2Result;
            }
            else
            {
                JobData2Object_Obj = CLAGlobal_Obj.JobData1ToProcess;
                firstRun = true;
            }

            // Only DS objects are archived; objects of other classes get their results copied from
            // the matching DS object after the loop.
            List<ObjectData_cls> dsList = new List<ObjectData_cls>();
            List<ObjectData_cls> irList = new List<ObjectData_cls>();
            List<ObjectData_cls> iList = new List<ObjectData_cls>();
            foreach (ObjectData_cls objectDataSet_Obj in JobData2Object_Obj.ObjectDataSet_Obj.Values)
            {
                if (objectDataSet_Obj.ObjectClass.Equals("DS"))
                    dsList.Add(objectDataSet_Obj);
                else if (objectDataSet_Obj.ObjectClass.Equals("IR"))
                    irList.Add(objectDataSet_Obj);
                else if (objectDataSet_Obj.ObjectClass.Equals("I"))
                    iList.Add(objectDataSet_Obj);
            }

            foreach (ObjectData_cls dsObject in dsList)
            {
                ObjectData_cls objectDataSet_Obj = dsObject;
                // An empty ObjectCliName argument selects every DS object; otherwise the names are
                // compared case-insensitively.
                if (String.IsNullOrEmpty(CLAs_Obj.ObjectCliName) || objectDataSet_Obj.ObjectCliName.ToUpper().Equals(CLAs_Obj.ObjectCliName.ToUpper()))
                {
                    if (firstRun)
                    {
                        objectDataSet_Obj.ProcessData_Obj.ProcessResultMsg = "";
                        objectDataSet_Obj.ProcessData_Obj.ProcessResultCode = "0";
                    }
                    // With CustomErrResultCodeBit set, the incoming code is saved and reset to
                    // "0", so any nonzero code after the action means this run failed. A code that
                    // is not an integer is saved as 0, because TryParse sets its out value to 0 on
                    // failure.
                    int defaultErrResultCode = 0;
                    if (CLAs_Obj.CustomErrResultCodeBit != 0)
                    {
                        int.TryParse(objectDataSet_Obj.ProcessData_Obj.ProcessResultCode, out defaultErrResultCode);
                        objectDataSet_Obj.ProcessData_Obj.ProcessResultCode = "0";
                    }
                    // Returns null if the directory cannot be created, and in that case the result
                    // code has already been set to "99".
                    ActJobMgrDataOrg_DP = JobMgrDataOrgDirGet(ref objectDataSet_Obj, CLAGlobal_Obj.JobMgrDataOrg_Root_DP, CLAs_Obj.SubDir);
                    
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, string.Format("JobMgrDataOrg_DP evaluated for {0}", objectDataSet_Obj.ObjectCliNameForOutput), ActJobMgrDataOrg_DP, true);

                    if (ActJobMgrDataOrg_DP != null)
                    {
                        // The input list is read again for each object, because lines of the form
                        // "name;path" apply only to the object with that name.
                        ActFilesToPerform = FilesToPerformGet(objectDataSet_Obj.ObjectCliName);

                        if (CLAs_Obj.Delete)
                        {
                            DeleteFilesFromArchive(ref objectDataSet_Obj);
                        }
                        else
                        {
                            MoveFilesToArchive(ref objectDataSet_Obj);
                        }

                        // On failure the code is built from the saved code and the bit; on success
                        // the saved code is restored, so a saved 5 comes back as "5".
                        if (CLAs_Obj.CustomErrResultCodeBit != 0)
                        {
                            if (!objectDataSet_Obj.ProcessData_Obj.ProcessResultCode.Equals("0"))
                            {
                                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Default Result code without CustomErrResultCode: " + objectDataSet_Obj.ProcessData_Obj.ProcessResultCode.ToString());
                                objectDataSet_Obj.ProcessData_Obj.ProcessResultCode = LOTAR_Tools_cls.GetResultCodeForCustomErrResultCodeBite(defaultErrResultCode, CLAs_Obj.CustomErrResultCodeBit);
                                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Result code with CustomErrResultCode...........: " + objectDataSet_Obj.ProcessData_Obj.ProcessResultCode.ToString());

                            }
                            else
                            {
                                objectDataSet_Obj.ProcessData_Obj.ProcessResultCode = defaultErrResultCode.ToString();
                            }
                        }
                    }
                }
            }

            // Runs over all DS objects, including those skipped by the name filter, and copies
            // every result field to each non-DS object with the same ItemNameRev.
            foreach (ObjectData_cls objectDataSet_Obj in dsList)
            {
                foreach (ObjectData_cls objectDataSet_Obj_KVP in JobData2Object_Obj.ObjectDataSet_Obj.Values)
                {
                    if (!objectDataSet_Obj_KVP.ObjectClass.Equals("DS") && objectDataSet_Obj.ObjectIr.ItemNameRev.Equals(objectDataSet_Obj_KVP.ObjectIr.ItemNameRev))
                    {
                        objectDataSet_Obj_KVP.ProcessData_Obj.ProcessResultCode = objectDataSet_Obj.ProcessData_Obj.ProcessResultCode;
                        objectDataSet_Obj_KVP.ProcessData_Obj.ProcessResultMsg = objectDataSet_Obj.ProcessData_Obj.ProcessResultMsg;
                        objectDataSet_Obj_KVP.ProcessData_Obj.ProcessResultExtendedData = objectDataSet_Obj.ProcessData_Obj.ProcessResultExtendedData;
                        objectDataSet_Obj_KVP.ProcessData_Obj.ProcessResultLink = objectDataSet_Obj.ProcessData_Obj.ProcessResultLink;
                        objectDataSet_Obj_KVP.ProcessData_Obj.ProcessState = objectDataSet_Obj.ProcessData_Obj.ProcessState;
                        objectDataSet_Obj_KVP.ProcessData_Obj.ProcessResultHasWarning = objectDataSet_Obj.ProcessData_Obj.ProcessResultHasWarning;
                    }
                }
            }

            // Every object, whatever its class, gets its state column, its interpreted state and
            // an end time before the package is written.
            ProcessStateInterpreted_cls ProcessStateInterpreted_Obj = new ProcessStateInterpreted_cls();
            foreach (ObjectData_cls objectData in JobData2Object_Obj.ObjectDataSet_Obj.Values)
            {
                ObjectData_cls objectDataSet_Obj = objectData;
                objectDataSet_Obj.ObjectDataTableProcStateCol = JobData2Object_Obj.JobData_Obj.ProcessProcStateCol;
                objectDataSet_Obj.ObjectProcStateColStatusCur = ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref objectDataSet_Obj, JobData2Object_Obj.JobData_Obj);

                objectDataSet_Obj.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
            }
            JobData2Object_Obj.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;

            // The processed package replaces the global input package before the result is
            // written.
            CLAGlobal_Obj.JobData1ToProcess = JobData2Object_Obj;

            return CLAGlobal_Obj.JobData2Result_Write();
        }






        /// <summary>
        /// Joins the root returned by Tools with SubDir when SubDir is not "" and creates the
        /// directory if needed. If creation throws, it appends error tags to the message and the
        /// extended data, sets code "99" and returns null.
        /// </summary>
        public static string JobMgrDataOrgDirGet(ref ObjectData_cls objectDataSet_Obj_p, string JobMgrDataOrg_Root_DP_p, string SubDir_p)
        {
            string JobMgrDataOrgDir_Return = "";
            JobMgrDataOrgDir_Return = Tools.JobMgrDataOrg_ObjectDataSet_GetRootDir_DP(objectDataSet_Obj_p, JobMgrDataOrg_Root_DP_p);
            
            if (!SubDir_p.Equals(""))
                JobMgrDataOrgDir_Return = Path.Combine(JobMgrDataOrgDir_Return, SubDir_p);

            try {
                if (!Directory.Exists(JobMgrDataOrgDir_Return))
                    Directory.CreateDirectory(JobMgrDataOrgDir_Return);
            } catch (Exception ex){
                objectDataSet_Obj_p.ProcessData_Obj.ProcessResultMsg += string.Format("[{0}:ERR Creating JobMgrDataOrgDir]", MoveToArchiveKey);
                objectDataSet_Obj_p.ProcessData_Obj.ProcessResultExtendedData += string.Format("[{0}:ERR Creating JobMgrDataOrgDir '{1}']", MoveToArchiveKey, JobMgrDataOrgDir_Return);

                objectDataSet_Obj_p.ProcessData_Obj.ProcessResultCode = "99";
                JobMgrDataOrgDir_Return = null;
            }

            Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "method: JobMgrDataOrgDirGet, value: JobMgrDataOrgDir", JobMgrDataOrgDir_Return, true);

            return JobMgrDataOrgDir_Return;
        }

        /// <summary>
        /// An input list that is missing or unreadable gives an empty list. A line without ';'
        /// applies to every object. A line "A1;f.pdf" yields "f.pdf" only for an object whose name
        /// is exactly "A1" (case-sensitive, unlike Run's filter); any fields after the second are
        /// ignored.
        /// </summary>
        List<string> FilesToPerformGet(string ObjectCliName)
        {
            List<string> ActFilesToPerform_Tmp = new List<string>();
            List<string> filesToPerform = new List<string>();
            try {
                filesToPerform.AddRange(File.ReadAllLines(CLAs_Obj.InputList));
            } catch (Exception ex) { }

            foreach (string fileToPerform in filesToPerform)
            {
                bool addThisFile = true;
                string addFile = fileToPerform;

                if (fileToPerform.Contains(";"))
                {
                    addThisFile = false;

                    try
                    {
                        // A line containing ';' always splits into at least two parts, so index 1
                        // exists whenever this comparison is reached.
                        if (fileToPerform.Split(';')[0].Equals(ObjectCliName))
                        {
                            addFile = fileToPerform.Split(';')[1];
                            addThisFile = true;
                        }
                    }
                    catch (Exception ex){ }
                }

                if (addThisFile)
                    ActFilesToPerform_Tmp.Add(addFile);
            }

            return ActFilesToPerform_Tmp;
        }

        /// <summary>
        /// With an empty list it deletes the whole archive directory recursively, log file
        /// included, and writes no log row. Otherwise it deletes each listed path as given and logs
        /// each one. Listed paths that do not exist are skipped without an error, unlike in
        /// MoveFilesToArchive.
        /// </summary>
        void DeleteFilesFromArchive(ref ObjectData_cls objectDataSet_Obj_p)
        {
            bool perfState = true;
            if (ActFilesToPerform.Count == 0)
            {
                try
                {
                    Directory.Delete(ActJobMgrDataOrg_DP, true);
                }
                catch (Exception ex)
                {
                    perfState = false;
                    objectDataSet_Obj_p.ProcessData_Obj.ProcessResultExtendedData += string.Format("[{0}:ERR on deleting dir '{1}']", MoveToArchiveKey, ActJobMgrDataOrg_DP);
                }
            }
            else
            {

                foreach (string actFileToPerf in ActFilesToPerform)
                {
                    if (File.Exists(actFileToPerf))
                    {
                        try
                        {
                            File.Delete(actFileToPerf);

                            // A failed log write also marks the whole action as failed.
                            perfState &= MoveToArchiveLog(ref objectDataSet_Obj_p, ActionNameEnum.DeletedFromFile, ActionStateEnum.OK, actFileToPerf, 
                                                         CLAs_Obj.SubDir, ActJobMgrDataOrg_DP);
                        }
                        catch (Exception ex)
                        {
                            perfState = false;

                            MoveToArchiveLog(ref objectDataSet_Obj_p, ActionNameEnum.DeletedFromFile, ActionStateEnum.ERR, actFileToPerf, 
                                                         CLAs_Obj.SubDir, ActJobMgrDataOrg_DP);

                            objectDataSet_Obj_p.ProcessData_Obj.ProcessResultExtendedData += string.Format("[{0}:ERR on deleting file '{1}']", MoveToArchiveKey, actFileToPerf);
                        }
                    }
                }
            }
            // Regex.Replace swaps every "[MoveToArchive:...]" tag for the summary tag, so
            // "[MoveToArchive:ERR on deleting file 'a']" becomes "[MoveToArchive:ERR]". The lazy
            // match stops at the first ']'.
            if (perfState == false)
            {
                string errTag = string.Format("[{0}:ERR]", MoveToArchiveKey);
                if (objectDataSet_Obj_p.ProcessData_Obj.ProcessResultExtendedData.Contains("[MoveToArchive"))
                    objectDataSet_Obj_p.ProcessData_Obj.ProcessResultExtendedData = new Regex(@"\[MoveToArchive:.*?\]").Replace(objectDataSet_Obj_p.ProcessData_Obj.ProcessResultExtendedData, errTag);
                else
                    objectDataSet_Obj_p.ProcessData_Obj.ProcessResultExtendedData += errTag;
                
                // "100" marks a failed action; Run may then map it through CustomErrResultCodeBit.
                objectDataSet_Obj_p.ProcessData_Obj.ProcessResultCode = "100";
            }
            else
            {
                string okTag = string.Format("[{0}:OK]", MoveToArchiveKey);
                if (objectDataSet_Obj_p.ProcessData_Obj.ProcessResultExtendedData.Contains("[MoveToArchive"))
                    objectDataSet_Obj_p.ProcessData_Obj.ProcessResultExtendedData = new Regex(@"\[MoveToArchive:.*?\]").Replace(objectDataSet_Obj_p.ProcessData_Obj.ProcessResultExtendedData, okTag);
                else
                    objectDataSet_Obj_p.ProcessData_Obj.ProcessResultExtendedData += okTag;
            }
        }

        /// <summary>
        /// Copies each listed file that exists into the archive directory, or into FileSubDir
        /// inside it, and overwrites a file of the same name. It logs each copy with the source
        /// hash and deletes the source unless CopyOnly is set. Any failure ends in code "100" and
        /// an ERR summary tag.
        /// </summary>
        void MoveFilesToArchive(ref ObjectData_cls objectDataSet_Obj_p)
        {
            bool perfState = true;

            // With a search pattern set, the link first points to the archive directory; later it
            // is replaced by each copied file whose name contains the pattern, case-insensitively,
            // so the last such file wins.
            if (!CLAs_Obj.ResultLinkSearchPattern.Equals(""))
                objectDataSet_Obj_p.ProcessData_Obj.ProcessResultLink = ActJobMgrDataOrg_DP;

            foreach (string actFileToPerf in ActFilesToPerform)
            {
                if (File.Exists(actFileToPerf))
                {
                    string destDir = ActJobMgrDataOrg_DP;
                    if (!string.IsNullOrEmpty(CLAs_Obj.FileSubDir))
                    {
                        destDir = Path.Combine(destDir, CLAs_Obj.FileSubDir);
                    }
                    // If this creation fails, the error shows up at File.Copy below, which is then
                    // logged as ERR.
                    if (!Directory.Exists(destDir))
                    {
                        try {
                            Directory.CreateDirectory(destDir);
                        } catch (Exception ex) { }
                    }

                    string destFileName = Path.Combine(destDir, JF_ToolsFile.ParsePath_NE(actFileToPerf));

                    // The check runs before copying, so the log tells a first archive apart from
                    // an overwrite.
                    ActionNameEnum actionName = ActionNameEnum.FileToArchive;
                    if (File.Exists(destFileName))
                        actionName = ActionNameEnum.ReplacedInArchive;

                    // The hash is taken from the source before the copy. After repeated failures
                    // it is "", and the row is still written with an empty hash.
                    string hashValue = SHA256HashGet(actFileToPerf);


                    try
                    {
                        Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, actFileToPerf + " copy to", destFileName, true);

                        File.Copy(actFileToPerf, destFileName, true);

                        if (!CLAs_Obj.ResultLinkSearchPattern.Equals("") && JF_ToolsFile.ParsePath_NE(destFileName).ToUpper().Contains(CLAs_Obj.ResultLinkSearchPattern.ToUpper()))
                            objectDataSet_Obj_p.ProcessData_Obj.ProcessResultLink = destFileName;

                        perfState &= MoveToArchiveLog(ref objectDataSet_Obj_p, actionName, ActionStateEnum.OK, actFileToPerf, CLAs_Obj.SubDir, ActJobMgrDataOrg_DP, destFileName, hashValue);
                    }
                    catch (Exception ex)
                    {
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Error on copying file " + JF_ToolsFile.ParsePath_NE(actFileToPerf));
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Exception:" + Environment.NewLine + ex.Message);

                        perfState = false;

                        MoveToArchiveLog(ref objectDataSet_Obj_p, actionName, ActionStateEnum.ERR, actFileToPerf, CLAs_Obj.SubDir, ActJobMgrDataOrg_DP, destFileName, hashValue);
                        // Skipping the rest of the iteration keeps the source file when its copy
                        // failed.
                        continue;
                    }

                    // Without CopyOnly the source is removed after a successful copy, which turns
                    // the copy into a move. Delete errors are ignored.
                    if (!CLAs_Obj.CopyOnly)
                    {
                        try {
                            File.Delete(actFileToPerf); }
                        catch (Exception ex) { }
                    }
                }
                else
                {
                    // A listed source that does not exist counts as a failure here, and a row with
                    // an empty destination is logged.
                    perfState = false;
                    objectDataSet_Obj_p.ProcessData_Obj.ProcessResultExtendedData += string.Format("[{0}:ERR file '{1}' doesn't exist]", MoveToArchiveKey, actFileToPerf);

                    Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("ERR file '{0}' doesn't exist]", actFileToPerf));

                    MoveToArchiveLog(ref objectDataSet_Obj_p, ActionNameEnum.FileToArchive, ActionStateEnum.ERR, actFileToPerf, CLAs_Obj.SubDir, ActJobMgrDataOrg_DP);
                }
            }

            // The same tag collapsing as in DeleteFilesFromArchive: each "[MoveToArchive:...]" tag
            // becomes "[MoveToArchive:OK]" or "[MoveToArchive:ERR]".
            if (perfState == false)
            {
                string errTag = string.Format("[{0}:ERR]", MoveToArchiveKey);
                if (objectDataSet_Obj_p.ProcessData_Obj.ProcessResultExtendedData.Contains("[MoveToArchive"))
                    objectDataSet_Obj_p.ProcessData_Obj.ProcessResultExtendedData = new Regex(@"\[MoveToArchive:.*?\]").Replace(objectDataSet_Obj_p.ProcessData_Obj.ProcessResultExtendedData, errTag);
                else
                    objectDataSet_Obj_p.ProcessData_Obj.ProcessResultExtendedData += errTag;
                
                objectDataSet_Obj_p.ProcessData_Obj.ProcessResultCode = "100";
            }
            else
            {
                string okTag = string.Format("[{0}:OK]", MoveToArchiveKey);
                if (objectDataSet_Obj_p.ProcessData_Obj.ProcessResultExtendedData.Contains("[MoveToArchive"))
                    objectDataSet_Obj_p.ProcessData_Obj.ProcessResultExtendedData = new Regex(@"\[MoveToArchive:.*?\]").Replace(objectDataSet_Obj_p.ProcessData_Obj.ProcessResultExtendedData, okTag);
                else
                    objectDataSet_Obj_p.ProcessData_Obj.ProcessResultExtendedData += okTag;
            }

        }


        /// <summary>
        /// The member names are written into the log through ToString, so renaming one changes the
        /// log text.
        /// </summary>
        public enum ActionNameEnum
        {
            DeletedFromFile = 0,
            FileToArchive = 1,
            ReplacedInArchive = 2
        }

        /// <summary>
        /// Written into the log as "Action:State", for example "FileToArchive:OK".
        /// </summary>
        public enum ActionStateEnum
        {
            ERR = 0,
            OK = 1
        }

        /// <summary>
        /// Writes the header only when the log file does not exist yet, then appends one row, and
        /// returns whether that row was written. Columns are padded to 19, 12, 12, 70, 30 and 100
        /// characters; PadRight never truncates, so a longer value widens its column.
        /// </summary>
        public static bool MoveToArchiveLog(
            ref ObjectData_cls objectDataSet_Obj_p,
            ActionNameEnum actionName_p, 
            ActionStateEnum actionState_p, 
            string sourceFile_p, 
            string subDir_p,
            string actJobMgrDataOrg_DP_p,
            string destFile_p = "", 
            string hashValue_p = ""
            )
        {
            DateTime dtNow = DateTime.Now;
            string dateString = dtNow.ToString(DateTimeFormat);

            string logLine = "";
            string logFileDPNE = MoveToArchiveLog_DPNE_get(actJobMgrDataOrg_DP_p, subDir_p);
            // Each row starts with the newline and the header has none, so the file never ends
            // with a line break. Under Mono the newline is "\n".
            string newLine = "\r\n";
            if (VALSALOR.Tools.JF_Tools.IsRunningInMono())
                newLine = "\n";

            logLine = "DateTime Stamp".PadRight(19) + " ;";
            logLine += "HostName".PadRight(12) + " ;";
            logLine += "UserName".PadRight(12) + " ;";
            logLine += "ObjectFrom".PadRight(70) + " ;";
            logLine += "ActionInfo".PadRight(30) + " ;";
            logLine += "HASH".PadRight(100) + " ;";
            logLine += "From -> To";

            // The result of the header write is not part of the return value; only the row write
            // counts.
            if (!File.Exists(logFileDPNE))
                MoveToArchiveLogWrite(logLine, logFileDPNE);

            string fromToText = "";
            // Delete rows show only the source; the other actions show "source -> destination".
            if (actionName_p == ActionNameEnum.DeletedFromFile)
                fromToText = sourceFile_p;
            else 
                fromToText = string.Format("{0} -> {1}", sourceFile_p, destFile_p);


            logLine = newLine + dateString.PadRight(19) + " ;";
            logLine += MyProject.Computer.Name.PadRight(12) + " ;";
            logLine += VALSALOR.Tools.JF_Tools_OS.UserNameGet().PadRight(12) + " ;";
            logLine += objectDataSet_Obj_p.ObjectCliName.PadRight(70) + " ;";
            logLine += string.Format("{0}:{1}", actionName_p.ToString(), actionState_p.ToString()).PadRight(30) + " ;";
            // "SHA-256:" plus 64 hex digits is 72 characters, padded to 100; an empty hash gives
            // just "SHA-256:".
            logLine += string.Format("SHA-256:{0}", hashValue_p).PadRight(100) + " ;";
            logLine += fromToText;

            return MoveToArchiveLogWrite(logLine, logFileDPNE);
        }

        /// <summary>
        /// The log lies inside the archive directory: "zzMoveToArchive.log", or
        /// "zzMoveToArchive_X.log" for subDir "X".
        /// </summary>
        public static string MoveToArchiveLog_DPNE_get(string actJobMgrDataOrg_DP_p, string subDir_p = "")
        {
            string logFilename = "zzMoveToArchive";
            if (!subDir_p.Equals(""))
                logFilename = logFilename + "_" + subDir_p;

            return Path.Combine(actJobMgrDataOrg_DP_p, logFilename + ".log");
        }

        /// <summary>
        /// AppendAllText creates the file when it is missing. On an exception it prints the path,
        /// the text and the message, and returns false.
        /// </summary>
        public static bool MoveToArchiveLogWrite(string LogText_p, string Log_DPNE_p)
        {
            bool procState = true;

            try
            {                
                File.AppendAllText(Log_DPNE_p, LogText_p);

            }
            catch (Exception ex)
            {
                procState = false;

                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("Error on writing to file: [{0}]", Log_DPNE_p));
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("Text: [{0}]", LogText_p));
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message);
                
            }

            return procState;
        }

        /// <summary>
        /// Returns 128 uppercase hex digits, or "" on any exception.
        /// </summary>
        private string SHA512HashGet(string file_DPNE_p)
        {
            string returnString = "";
            try
            {
                SHA512Managed SHA512Managed = new SHA512Managed();
                FileStream fileStream = new FileStream(file_DPNE_p, FileMode.Open);
                SHA512Managed.ComputeHash(fileStream);
                fileStream.Close();
                byte[] hashResult = SHA512Managed.Hash;
                StringBuilder strB = new StringBuilder();

                foreach (byte actByte in hashResult)
                {
                    // "X2" gives two uppercase hex digits per byte, so byte 10 becomes "0A".
                    strB.Append(string.Format("{0:X2}", actByte));
                }
                returnString = strB.ToString();

            }
            catch (Exception ex)
            {
            }

            return returnString;
        }

        /// <summary>
        /// Returns 64 uppercase hex digits. After an exception, such as the file being in use, it
        /// waits 5 seconds and calls itself with trys_p + 1. Starting from 0, that makes at most
        /// five attempts and about 20 seconds of waiting before it gives up and returns "".
        /// </summary>
        public static string SHA256HashGet(string file_DPNE_p, int trys_p = 0)
        {
            string returnString = "";

            Tools.PrintMsg(Tools.PrintType_enum.Verbose, "");
            Tools.PrintMsg(Tools.PrintType_enum.Verbose, "Start get Hash Value");
            Tools.PrintMsg(Tools.PrintType_enum.Verbose, "File: " + file_DPNE_p);

            try
            {
                SHA256Managed SHA256Managed = new SHA256Managed();
                FileStream fileStream = new FileStream(file_DPNE_p, FileMode.Open);
                SHA256Managed.ComputeHash(fileStream);
                fileStream.Close();
                byte[] hashResult = SHA256Managed.Hash;
                StringBuilder strB = new StringBuilder();

                foreach (byte actByte in hashResult)
                {
                    strB.Append(string.Format("{0:X2}", actByte));
                }
                returnString = strB.ToString();

                Tools.PrintMsg(Tools.PrintType_enum.Verbose, "Hash Value [" + returnString + "]");
            }
            catch (Exception ex)
            {
                // Attempts 0 to 3 retry; the fifth attempt prints the error and falls through with
                // "".
                if (trys_p < 4)
                {
                    Tools.PrintMsg(Tools.PrintType_enum.Verbose, "Error on generating HashValue: " + ex.Message);
                    Tools.PrintMsg(Tools.PrintType_enum.Verbose, "Wait 5 Seconds and retry to get the hash value");
                    Thread.Sleep(5000);
                    return SHA256HashGet(file_DPNE_p, trys_p + 1);
                }
                else
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on generating HashValue for file: " + file_DPNE_p);
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message);
                }                
            }

            Tools.PrintMsg(Tools.PrintType_enum.Verbose, "End get Hash Value");

            return returnString;
        }
    }
}
