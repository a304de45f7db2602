namespace JobManager.CmdTools
{
    /// <summary>The start of JobManagerCmdTools.exe: hands the command line to the main controller.</summary>
    public static class Program
    {
        [System.STAThread]
        public static int Main(string[] args)
        {
            var controller = new JobManager.CmdTools.Controller.MainController();
            controller.MainExecute(System.Array.AsReadOnly(args));
            return controller.ExitCode;
        }
    }
}
