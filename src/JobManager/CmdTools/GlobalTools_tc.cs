using System;


namespace JobManager.CmdTools
{
    /// <summary>
    /// Global TC Tools
    /// </summary>
   public class GlobalTools_TC
    {

       #region TC_DIR
       /// <summary>
       /// Set TC vars to dir
       /// </summary>
        public static void TC_TMP_DIR_SET(string tempDir_DP_p)
        {

            // Both names are set so tools reading either variable use the same folder.
            System.Environment.SetEnvironmentVariable("IMAN_TMP_DIR", tempDir_DP_p, EnvironmentVariableTarget.Process);
            System.Environment.SetEnvironmentVariable("TC_TMP_DIR", tempDir_DP_p, EnvironmentVariableTarget.Process);
        }
       #endregion

    }
}
