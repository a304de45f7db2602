/*
 * Prepares the current process's environment for running NX jobs. It creates the temp folder if
 * needed and points the temp, home and NX temp variables at it. It also sets the job manager log,
 * refile and BinL folder variables, and adds NX install folders to PATH the first time it runs.
 * The static flag keeps that PATH change to once per process, and the lazily built file definition
 * gives the path of the part-name edit tool under UGII_BASE_DIR.
 */
using System;
using System.IO;
using System.Security.Principal;
using VALSALOR.Tools;

namespace JobManager.CmdTools
{
    /// <summary>
    /// Global NX Tools
    /// </summary>
    public class GlobalTools_NX
    {
        #region NX_DIR
        /// <summary>
        /// Set Envs for NX apps
        /// </summary>
        /// <param name="tempDir_DP_p"></param>
        public static void NX_DIR_SET(string tempDir_DP_p, string NXCachePath_Use_DP_p ="")
        {
            JF_Tools_OS.PathEnvCleanUp(true, "", EnvironmentVariableTarget.Process);
            {
                string NXV1 = CLAGlobal.Instance.NXVerInfo2Full;
            }
            // Creation errors are swallowed, so the variables below are still set to this path
            // even when the folder could not be made.
            if (!Directory.Exists(tempDir_DP_p))
            {
                try
                {
                    Directory.CreateDirectory(tempDir_DP_p);
                }
                catch (Exception)
                {
                }
            }

            //SET ENV      
            JF_Tools_OS.SetEnvironmentVariables(tempDir_DP_p, EnvironmentVariableTarget.Process, "temp", "tmp", "HOME", "UGII_TMP_DIR", "UGII_UGSOLIDS_TMP", "JobMgr_Log_DP");
            System.Environment.SetEnvironmentVariable("UGII_KEEP_SYSTEM_LOG", "TRUE", EnvironmentVariableTarget.Process);
            //REFILE
            CLAGlobal.Instance.UGII_LOAD_OPTIONS_ENVSet();
            CLAGlobal.Instance.UGII_LOCAL_USER_DEFAULTS_ENVSet();
            JF_Tools_OS.SetEnvironmentVariables(JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P01_RefileLog_DP, EnvironmentVariableTarget.Process, "JobMgr_PULog_DP");
            // The not-yet-processed and processed refile folders are each exported under two
            // names, so tools reading either name get the same path.
            JF_Tools_OS.SetEnvironmentVariables(JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P02_PNone_DP, EnvironmentVariableTarget.Process, "JobMgr_NxDataToProcess_DP", "JobMgr_RfNONE_DP");
            JF_Tools_OS.SetEnvironmentVariables(JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P03_PDone_DP, EnvironmentVariableTarget.Process, "JobMgr_NxDataProcessed_DP", "JobMgr_RfDONE_DP");
            // BinL_DP with an empty part returns the BinL folder itself and creates it if missing.
            JF_Tools_OS.SetEnvironmentVariables(GlobalTools_OS.BinL_DP(""), EnvironmentVariableTarget.Process, "JobMgr_BinL_DP");






            // The default empty argument leaves any existing cache variable untouched.
            if (!string.IsNullOrEmpty(NXCachePath_Use_DP_p))
            {
                System.Environment.SetEnvironmentVariable(VALSALOR.PlmJobManager.JobServer.GlobalConstants.NX_Env.JobMgr_NXCachePath_DP, NXCachePath_Use_DP_p, EnvironmentVariableTarget.Process);
            }

            if (CLAGlobal.Instance.UGII_BASE_DIR != null)
            {
                // PATH changes only on the first call in this process where UGII_BASE_DIR is set,
                // and later calls skip it even if the NX folders changed. The bin folder is
                // preferred, and the root folder is added only when the bin folder is empty.
                if (!NX_UGII_BASE_DIR_SET_Already)
                {
                    JF_Tools_OS.PathInsertPathPart(CLAGlobal.Instance.UGII_BASE_DIR, false);
                    if (!string.IsNullOrEmpty(CLAGlobal.Instance.UGII_NXBIN_DIR)) 
                    {
                        JF_Tools_OS.PathInsertPathPart(CLAGlobal.Instance.UGII_NXBIN_DIR , false);
                    }
                    else if (!string.IsNullOrEmpty(CLAGlobal.Instance.UGII_ROOT_DIR))
                    {
                        JF_Tools_OS.PathInsertPathPart(CLAGlobal.Instance.UGII_ROOT_DIR, false);
                    }
                            

                    NX_UGII_BASE_DIR_SET_Already = true;
                }

            }
        }
        private static bool NX_UGII_BASE_DIR_SET_Already = false;
        #endregion
        #region NX_TOOLS
        public static VALSALOR.Tools.JF_FileDef_cls ug_edit_part_names_fd
        {
            get
            {
                if (ug_edit_part_names_fd_p == null)
                {
                    // %UGII_BASE_DIR% is expanded only on first access, so later changes to that
                    // variable do not alter the stored path.
                    ug_edit_part_names_fd_p = new JF_FileDef_cls(JF_ToolsString.StringEnvironValuesGet(@"%UGII_BASE_DIR%\UGII\ug_edit_part_names.exe"));
                }
                return ug_edit_part_names_fd_p;
            }
        } 
        private static VALSALOR.Tools.JF_FileDef_cls ug_edit_part_names_fd_p; 
        #endregion

    }
}
