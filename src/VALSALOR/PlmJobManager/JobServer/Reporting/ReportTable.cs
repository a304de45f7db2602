namespace VALSALOR.PlmJobManager.JobServer.Reporting
{
    /// <summary>
    /// One table of the report data, shown as one page of the report preview.
    /// </summary>
    public class ReportTable
    {
    }
}
