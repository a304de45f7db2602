namespace GettingSettingsFromElastic.ExportToTree
{
    /// <summary>
    /// Settings of the settings tree export.
    /// </summary>
    public static class ServerParams
    {
        /// <summary>
        /// Key id of the native-easy flow: the name of the master node the job trees hang under.
        /// </summary>
        public static int intNativeEasyFlowKeyID;

        /// <summary>
        /// Prints a snippet of each node as the tree is built.
        /// </summary>
        public static bool debugMessageFlag;
    }
}
