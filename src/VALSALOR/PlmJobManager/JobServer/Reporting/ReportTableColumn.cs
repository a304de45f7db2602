namespace VALSALOR.PlmJobManager.JobServer.Reporting
{
    /// <summary>
    /// A column of a report table, as the preview lists its visible ones.
    /// </summary>
    public class ReportTableColumn
    {
    }
}
