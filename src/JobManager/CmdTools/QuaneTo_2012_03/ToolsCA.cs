/*
 * Helpers for a part-processing run. They log a step result to an object's result report, build a
 * trace prefix for an object, generate a load-options file from a template with path placeholders
 * filled in, and keep a "_Orig" copy of a part file. The generator passes each template line
 * through ReplacePartFileNameGitter, writes the file and then sets process-level environment
 * variables. Those variables reach only reads and child processes that come after the call.
 */
using System;
using Microsoft.VisualBasic;

namespace JobManager.CmdTools.QuaneTo_2012_03
{
    public class ToolsCA
    {
        public ToolsCA()
        {
        }

        /// <summary>
        /// Logs the status[:info] text with the step's Description as the label, and returns the
        /// same text.
        /// </summary>
        public static string ObjResultReportAddProcessStepResult(VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj_p, JobManager.CmdTools.QuaneTo_2012_03.Process.ProcessStep procRes_Step_p)
        {
            // The step text is passed as a format argument, so a "{" or "}" in Info is kept
            // as it is.
            string result = string.Format("{0}", procRes_Step_p.ResultMsgPartStatusAndInfoGet());

            JobManager.CmdTools.Controller.Tools.ObjectDataSetLog.TextLineAdd(JobManager.CmdTools.Controller.Tools.ObjectDataSetLog.LogTyp.ResultReport, ObjectDataSetCur_Obj_p, procRes_Step_p.Description, result, true, true);
            return result;
        }



        public static string TracInfoObj_Default(string Titel, VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj)
        {
            string Result;
            // For example, the title "Refile" gives "Refile #Part:[...]" with the object's compact
            // output name inside the brackets.
            Result = string.Format("{0} #Part:[{1}]", Titel, ObjectDataSetCur_Obj.ObjectCliNameCompactInfoForOutput);
            return Result;
        }

        /// <summary>
        /// Returns the options file path when at least one line was written and the write reported
        /// success. Otherwise it returns an empty string, and any exception also gives an empty
        /// string. PATH is still adjusted when the template produced no lines.
        /// </summary>
        public static string UGII_LOAD_Options_File_Gen_FromTemplate(string UGII_LOAD_Options_Template_DPNE_p, string UGII_LOAD_Options_DPNE_p, string NxProcess_DP, string PartFile_DPNE)
        {
            // Read file
            VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls JF_FileProcessingTpl_Obj = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(UGII_LOAD_Options_Template_DPNE_p);
            VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls JF_FileProcessing_UGII_LOAD_Opt_Obj = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(UGII_LOAD_Options_DPNE_p);
            try
            {
                {
                    // The output list is cleared first so that its lines come only from this
                    // template.
                    JF_FileProcessing_UGII_LOAD_Opt_Obj.ListOfString.Clear();
                    JF_FileProcessingTpl_Obj.FileReadAllText();
                    {
                        foreach (string StringCur in JF_FileProcessingTpl_Obj.ListOfString)
                        {
                            // Backslashes are doubled before substitution, so C:\nx\run is written
                            // as C:\\nx\\run. Both values are the same on every pass of the loop.
                            string tmpNxProcess_DP = NxProcess_DP.Replace(@"\", @"\\");
                            string tmpPartFile_DPNE = PartFile_DPNE.Replace(@"\", @"\\");
                            JF_FileProcessing_UGII_LOAD_Opt_Obj.ListOfString_AddString(ReplacePartFileNameGitter(StringCur, ref tmpNxProcess_DP, ref tmpPartFile_DPNE));
                        }
                    }
                    // Write
                    if ((JF_FileProcessing_UGII_LOAD_Opt_Obj.nLines > 0L))
                    {
                        JF_FileProcessing_UGII_LOAD_Opt_Obj.FileWriteAllText(false);
                    }
                    if (JF_FileProcessing_UGII_LOAD_Opt_Obj.nLines > 0L & JF_FileProcessing_UGII_LOAD_Opt_Obj.Result.ResultIsEverythingOk)
                    {
                        // The variable is set for this process only, so later reads here and child
                        // processes started afterwards see it.
                        Environment.SetEnvironmentVariable("UGII_LOAD_OPTIONS", UGII_LOAD_Options_DPNE_p, System.EnvironmentVariableTarget.Process);
                    }
                    else
                    {
                        UGII_LOAD_Options_DPNE_p = "";
                    }
                }
                string UGII_ROOT_DIR = Environment.GetEnvironmentVariable("UGII_ROOT_DIR");
                string Path_VarOld_Jam = Environment.GetEnvironmentVariable("PATH");
                // The root directory is put at the front of PATH only when PATH does not already
                // contain it as a substring, so repeated calls add it once.
                if (!string.IsNullOrEmpty(UGII_ROOT_DIR))
                {
                    if (!Path_VarOld_Jam.Contains(UGII_ROOT_DIR))
                    {
                        Environment.SetEnvironmentVariable("PATH", UGII_ROOT_DIR + ";" + Path_VarOld_Jam, EnvironmentVariableTarget.Process);
                    }
                }

            }
            catch (Exception)
            {
                UGII_LOAD_Options_DPNE_p = "";
            }
            return UGII_LOAD_Options_DPNE_p;
        }


        /// <summary>
        /// Each token is replaced only when its source value is non-empty, so an empty part path
        /// leaves the #PartFile_...# tokens in the text. The ref parameters are read but never
        /// changed. Finally every pair of single quotes becomes a double quote, so
        /// ''#PartFile_DPNE#'' becomes the path in double quotes.
        /// </summary>
        public static string ReplacePartFileNameGitter(string Value_p, ref string NxProcess_DP, ref string PartFile_DPNE)

        {
            string result = Value_p;
            if (!string.IsNullOrEmpty(NxProcess_DP))
            {
                result = result.Replace("#NxProcess_DP#", NxProcess_DP);
            }
            if (!string.IsNullOrEmpty(PartFile_DPNE))
            {
                result = result.Replace("#PartFile_NE#", VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(PartFile_DPNE));
                result = result.Replace("#PartFile_E#", VALSALOR.Tools.JF_ToolsFile.ParsePath_E(PartFile_DPNE));
                result = result.Replace("#PartFile_N#", VALSALOR.Tools.JF_ToolsFile.ParsePath_N(PartFile_DPNE));
                result = result.Replace("#PartFile_DP#", VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(PartFile_DPNE));
                result = result.Replace("#PartFile_DPN#", VALSALOR.Tools.JF_ToolsFile.ParsePath_DPN(PartFile_DPNE));
                result = result.Replace("#PartFile_DPNE#", PartFile_DPNE);
            }
            result = result.Replace("''", "\"");
            return result;
        }


        /// <summary>
        /// Copies the part file to the path built by ParsePath_NExtendAtEnd with "_Orig", but only
        /// when File_Exists is false, so a later call keeps the earlier copy. If the copy fails,
        /// File_DPNE is set to an empty string and the exception text is logged.
        /// </summary>
        public static VALSALOR.Tools.JF_FileDef_cls PartFile_DPNE_Copyto_PartFileOrig_DPNE(string PartFile_DPNE_p, string TracInfoObj_Default_p)
        {
            VALSALOR.Tools.JF_FileDef_cls PartOrig_FileDef_Obj = new VALSALOR.Tools.JF_FileDef_cls(VALSALOR.Tools.JF_ToolsFile.ParsePath_NExtendAtEnd(PartFile_DPNE_p, "_Orig"));
            if (!PartOrig_FileDef_Obj.File_Exists)
            {
                try
                {
                    JobManager.CmdTools.Controller.Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, '.', "");
                    JobManager.CmdTools.Controller.Tools.LogFilesWrite_zzTracActionInfo_logS($"{TracInfoObj_Default_p} #Copy _Orig.Prt:[{PartFile_DPNE_p}->{PartOrig_FileDef_Obj.File_DPNE}]");
                    System.IO.File.Copy(PartFile_DPNE_p, PartOrig_FileDef_Obj.File_DPNE, true);
                    JobManager.CmdTools.Controller.Tools.LogFilesWrite_zzTracActionInfo_logS($"{TracInfoObj_Default_p} #Copy _Orig.Prt:OK:[{PartOrig_FileDef_Obj.File_DPNE}]");
                }
                catch (Exception ex)
                {
                    PartOrig_FileDef_Obj.File_DPNE = "";
                    JobManager.CmdTools.Controller.Tools.LogFilesWrite_zzTracActionInfo_logS($"{TracInfoObj_Default_p} #Copy _Orig.Prt:EXP:[{VALSALOR.Tools.JF_ErrHandler_cls.MyAppl_ExToStr(VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex, "")}]");
                }
            }
            return PartOrig_FileDef_Obj;
        }

    }

}
