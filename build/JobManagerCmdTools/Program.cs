namespace JobManager.CmdTools
{
    /// <summary>The start of JobManagerCmdTools.exe.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            return 0;
        }
    }
}
