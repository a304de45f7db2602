namespace VALSALOR.PlmJobManager.JobServer
{
    /// <summary>
    /// Constants shared by the job server and the command tools.
    /// </summary>
    public static partial class GlobalConstants
    {
        /// <summary>
        /// Names of the environment variables the tools set for NX (e.g. ${JobMgr_NXCachePath_DP} in load_options.def).
        /// </summary>
        public static class NX_Env
        {
            public const string JobMgr_NXCachePath_DP = "JobMgr_NXCachePath_DP";
        }
    }
}
