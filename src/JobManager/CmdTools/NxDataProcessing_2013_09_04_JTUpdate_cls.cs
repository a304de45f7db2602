/*
 * Prepares and evaluates JT update jobs for every object in the current job. InputListGen presets
 * each object's result code and message. It then appends the object's IrNameCLI to the SP or AP
 * list file according to its type. JTLogFileEval finds each object's log under LogFilesDir,
 * renames it to ".txt" if it has no extension, and parses it. Both public methods end the same
 * way: each object gets the job's state column, an interpreted status and an end time, the job
 * gets an overall end time, and JobData2Result_Write supplies the return value.
 */
using System;
using System.IO;
using VALSALOR.Tools;
using JobManager.CmdTools.Controller;
using JobManager.CmdTools.Contracts;
using JobManager.CmdTools.NxDataProcessing_2013_09;
using VALSALOR.PlmJobManager.JobServer;

namespace JobManager.CmdTools
{
    public class NxDataProcessing_2013_09_04_JTUpdate_cls
    {
        /// <summary>
        /// Supplies the two list-file paths and the log directory.
        /// </summary>
        private NxDataProcessing_2013_09.CLAs_cls CLAs_Obj;
        /// <summary>
        /// Holds the job data whose object set both passes iterate and which writes the final
        /// result.
        /// </summary>
        private ICLAGlobal CLAGlobal_Obj;

        public NxDataProcessing_2013_09_04_JTUpdate_cls(ref NxDataProcessing_2013_09.CLAs_cls CLAs_Obj_p, ref ICLAGlobal CLAGlobal_Obj_p)
        {
            CLAs_Obj = CLAs_Obj_p;
            CLAGlobal_Obj = CLAGlobal_Obj_p;

        }

        // Generiert die Eingabelisten fuer die JT-Update Tasks
        public JF_Return_cls InputListGen()
        {
            string objectType;
            foreach (ObjectData_cls objectData_Obj in CLAGlobal_Obj.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                // Code "1" and the default message are set for every object, so an object whose
                // type matches no case below still has a defined state when interpreted.
                objectData_Obj.ProcessData_Obj.ProcessResultCode = "1";            // Initialized for state interpretition
                objectData_Obj.ProcessData_Obj.ProcessResultMsg = "[JT-TcUpdate:unknown]";            // Initialized for state interpretition
                objectType = objectData_Obj.ObjectUgMaster_Type.ToUpper();
                // The type is uppercased first, so "sp" and "Sp" both go to the SP list. Any type
                // other than SP or AP is written nowhere.
                switch (objectType)
                {
                    case "SP":
                        WriteInputList(objectData_Obj.ObjectCliNameParse_Obj.IrNameCLI, CLAs_Obj.ObjectList_SP_DPNE);
                        break;
                    case "AP":
                        WriteInputList(objectData_Obj.ObjectCliNameParse_Obj.IrNameCLI, CLAs_Obj.ObjectList_AP_DPNE);
                        break;
                }
            }
            // State interpretation runs as a second pass, only after all input lines have been
            // written.
            ProcessStateInterpreted_cls processStateInterpreted_Obj = new ProcessStateInterpreted_cls();
            foreach (ObjectData_cls objectData_Cur in CLAGlobal_Obj.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                ObjectData_cls objectData_Obj = objectData_Cur;
                objectData_Obj.ObjectDataTableProcStateCol = CLAGlobal_Obj.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                objectData_Obj.ObjectProcStateColStatusCur = processStateInterpreted_Obj.ProcessStateInterpreted(ref objectData_Obj, CLAGlobal_Obj.JobData1ToProcess.JobData_Obj);
                objectData_Obj.ProcessData_Obj.ProcessTimeEnd = DateTime.Now;
            }

            CLAGlobal_Obj.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateTime.Now;

            return CLAGlobal_Obj.JobData2Result_Write();

        }

        /// <summary>
        /// Appends one line to the given file, creating its directory first if needed. Errors from
        /// either step are printed and not rethrown, so a failed write leaves no trace in the
        /// object's result. The file is never truncated, so repeated calls add lines.
        /// </summary>
        private void WriteInputList(string line_p, string file_DPNE_p)
        {
            string file_DP;

            file_DP = VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(file_DPNE_p);
            if (!Directory.Exists(file_DP))
            {
                try
                {
                    Directory.CreateDirectory(file_DP);
                }
                catch (Exception ex)
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, ex.Message);
                }
            }

            try
            {
                // AppendAllText creates the file if it does not exist yet.
                File.AppendAllText(file_DPNE_p, line_p + Environment.NewLine);
            }
            catch (Exception ex)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, ex.Message);
            }
        }

        // Jt Log File suchen und analysieren
        public JF_Return_cls JTLogFileEval()
        {
            NxDataProcessing_2013_09_05_JTLogEval_cls updateLog_Obj = new NxDataProcessing_2013_09_05_JTLogEval_cls();
            string jtLogFile = "";

            foreach (ObjectData_cls objectData_Cur in CLAGlobal_Obj.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                ObjectData_cls objectData_Obj = objectData_Cur;
                // JtLogFileGet returns "" when the search throws, so File.Exists is false and the
                // object falls into the "102" branch.
                jtLogFile = JtLogFileGet(CLAs_Obj.LogFilesDir, ref objectData_Obj);
                if (File.Exists(jtLogFile))
                {
                    // Starts as the found path and is switched to the ".txt" name only for a log
                    // without an extension.
                    string jtLogFile_New = jtLogFile;   // Wiederholung im Durchlauf wir das FileRenen abgefangen.
                    try
                    {
                        if (JF_ToolsFile.ParsePath_E(jtLogFile).Equals(""))
                        {
                            jtLogFile_New = String.Format("{0}.txt", jtLogFile);
                            // The final true overwrites an existing ".txt" file of the same name.
                            Microsoft.VisualBasic.FileIO.FileSystem.MoveFile(jtLogFile, jtLogFile_New, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0103_FileSystem, ex, "Moving file"));
                    }

                    // The parser writes its findings into the object passed by ref.
                    updateLog_Obj.JTLogFileParse(jtLogFile_New, ref objectData_Obj, JTGen.TCUpdate);
                }
                else
                {
                    objectData_Obj.ProcessData_Obj.ProcessResultMsg = "[JTLog:ERR:No JT log file found!]";            // Initialized for state interpretition
                    // Code "102" and its message mark objects without a matching log for the state
                    // interpretation below.
                    objectData_Obj.ProcessData_Obj.ProcessResultCode = "102";            // Initialized for state interpretition
                }

            }
            ProcessStateInterpreted_cls processStateInterpreted_Obj = new ProcessStateInterpreted_cls();
            foreach (ObjectData_cls objectData_Cur in CLAGlobal_Obj.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                ObjectData_cls objectData_Obj = objectData_Cur;
                objectData_Obj.ObjectDataTableProcStateCol = CLAGlobal_Obj.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                objectData_Obj.ObjectProcStateColStatusCur = processStateInterpreted_Obj.ProcessStateInterpreted(ref objectData_Obj, CLAGlobal_Obj.JobData1ToProcess.JobData_Obj);
                objectData_Obj.ProcessData_Obj.ProcessTimeEnd = DateTime.Now;
            }
            CLAGlobal_Obj.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateTime.Now;

            return CLAGlobal_Obj.JobData2Result_Write();

        }

        // Find JT log file
        private string JtLogFileGet(string jtLog_DP, ref ObjectData_cls objectDataSet_Obj_p)
        {
            string jtLogFile = "";
            try
            {
                // For ItemName "A100" and Rev "B" the pattern is "A100*B*log*", and the first
                // match found in the directory's subdirectories is taken.
                jtLogFile = JF_ToolsFile.FileFindFirstFileInSubDir(jtLog_DP, String.Format(String.Format("{0}*{1}*log*", objectDataSet_Obj_p.ObjectIr.ItemName, objectDataSet_Obj_p.ObjectIr.Rev)));
                Tools.PrintMsg(Tools.PrintType_enum.Verbose, String.Format("JTLogFile [{0}]", jtLogFile));
            }
            catch (Exception ex)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, ex.Message);
            }

            // The result is "" if the search threw.
            return jtLogFile;
        }
    }
}
