namespace JobManager.CmdTools.RefileNative_2012_01
{
    /// <summary>
    /// The Matrix check-out/check-in run's settings: the site (test or prod) that -MatrixSiteId selects.
    /// </summary>
    public static class UTmxCoRun_Tools
    {
        public enum UTmxCoRun_SaviaSite_enu
        {
            prod,
            test
        }

        public static UTmxCoRun_SaviaSite_enu SaviaSite { get; set; }
    }
}
