/*
 * Resolves job working folders under CLAGlobal.Instance.JobRoot_DP. Each getter builds its path
 * through ProcessDirGet and hands it, with a static backing field, to DirCheckCreate_DP. It then
 * exports that field as a process environment variable and returns it, repeating this work on
 * every read.
 */
using System;
using System.IO;

using VALSALOR.Tools;

namespace JobManager.CmdTools
{
    public class GlobalTools_ProcessDirOrg
    {
        #region P01_DataToProcess_DP
        private static string P01_DataToProcess_DPsv = "";

        public static string P01_DataToProcess_DP
        {
            get
            {
                // The field is passed by ref, so whatever DirCheckCreate_DP leaves in it is what
                // gets exported and returned.
                VALSALOR.Tools.JF_ToolsFile.DirCheckCreate_DP(ProcessDirGet("01-DataToProcess"), ref P01_DataToProcess_DPsv);
                //
                VALSALOR.Tools.JF_Tools_OS.SetEnvironmentVariables(P01_DataToProcess_DPsv, EnvironmentVariableTarget.Process, new string[] { "JobMgr_DataToProcess_DP" });
                return P01_DataToProcess_DPsv;
            }
        }
        #endregion


        #region P02_DataProcessed_DP
        private static string P02_DataProcessed_DPsv = "";

        public static string P02_DataProcessed_DP
        {
            get
            {
                VALSALOR.Tools.JF_ToolsFile.DirCheckCreate_DP(ProcessDirGet("02-DataProcessed"), ref P02_DataProcessed_DPsv);
                //
                VALSALOR.Tools.JF_Tools_OS.SetEnvironmentVariables(P02_DataProcessed_DPsv, EnvironmentVariableTarget.Process, new string[] { "JobMgr_DataProcessed_DP" });
                return P02_DataProcessed_DPsv;
            }
        }
        #endregion


        #region Dir Get
        public static string ProcessDirGet(string Dir_N)
        {
            if (!string.IsNullOrEmpty(Dir_N))
            {
                // For example, a root of C:\Jobs gives C:\Jobs\01-DataToProcess.
                return System.IO.Path.Combine(CLAGlobal.Instance.JobRoot_DP, Dir_N);
            }
            else
            {
                // A null or empty name returns the root itself.
                return CLAGlobal.Instance.JobRoot_DP;
            }
        }
        #endregion

    }
}
