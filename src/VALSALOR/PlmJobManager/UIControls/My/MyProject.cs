namespace VALSALOR.PlmJobManager.UIControls.My
{
    /// <summary>
    /// The VB "My" objects of the UI controls' files: My.MyProject.Computer is the job server's
    /// (JobServer.My.jv).
    /// </summary>
    internal static class MyProject
    {
        internal static VALSALOR.PlmJobManager.JobServer.My.AppComputer Computer
        {
            get { return VALSALOR.PlmJobManager.JobServer.My.jv.Computer; }
        }
    }
}
