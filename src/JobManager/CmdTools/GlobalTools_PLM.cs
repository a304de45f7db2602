using System;
using VALSALOR.Tools;
using JobManager.CmdTools.Controller;


namespace JobManager.CmdTools 
{
    /// <summary>
    /// Global tools for PLM
    /// </summary>
    public class GlobalTools_PLM
    {
        #region JobMgr_Builder

         
 
        #region NX_OS

        /// <summary>
        /// SET Global OS and NX EnvironmentVariableTarget.Process
        /// </summary>
        /// <param name="tempDir_DP_p"></param>
        public static void TCNXOS_TMP_DIR_SET(string tempDir_DP_p)
        {
            // OS variables are set first so the tool-specific settings below are applied on top of
            // the same work folder for temp, tmp and HOME.
            GlobalTools_OS.OS_TMP_DIR_SET(tempDir_DP_p);
            GlobalTools_TC.TC_TMP_DIR_SET(tempDir_DP_p);
            GlobalTools_NX.NX_DIR_SET(tempDir_DP_p);
        }

        /// <summary>
        /// SET Global OS and TC EnvironmentVariableTarget.Process
        /// </summary>
        /// <param name="tempDir_DP_p"></param>
        public static void TCOS_TMP_DIR_SET(string tempDir_DP_p)
        {

            // Same as the combined setter but without the NX part, so PATH and the NX variables
            // stay untouched.
            GlobalTools_OS.OS_TMP_DIR_SET(tempDir_DP_p);
            GlobalTools_TC.TC_TMP_DIR_SET(tempDir_DP_p);
        }

        /// <summary>
        /// SET Global OS and NX EnvironmentVariableTarget.Process
        /// </summary>
        /// <param name="tempDir_DP_p"></param>
        public static void NXOS_TMP_DIR_SET(string tempDir_DP_p)
        {
            // Same as the combined setter but without the TC temp variables.
            GlobalTools_OS.OS_TMP_DIR_SET(tempDir_DP_p);
            GlobalTools_NX.NX_DIR_SET(tempDir_DP_p);
        }
      
        #endregion

        #endregion 
    }
}
