namespace VALSALOR.PlmJobManager.JobServer.ScriptingDef
{

    /// <summary>
    /// Cond10_JobResults_Get is 3, which equals Cond01 | Cond02, so a bitwise test cannot tell it
    /// apart from both earlier conditions being set.
    /// </summary>
    public enum RunCondition_enum
    {

        /// <summary>
        /// Cond00_Default
        /// </summary>
        Cond00_Default = 0,



        /// <summary>
        /// Cond01_GenNewJob_Bevor_SelectObjectData = 1
        /// </summary>
        Cond01_GenNewJob_Bevor_SelectObjectData = 1 << 0,



        /// <summary>
        /// Cond02_GenNewJob_After_SelectObjectData = 2
        /// </summary>
        Cond02_GenNewJob_After_SelectObjectData = 1 << 1,



        /// <summary>
        /// Cond10_JobResults_Get = 3
        /// </summary>
        Cond10_JobResults_Get = 3,
    }

}
