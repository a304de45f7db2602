namespace VALSALOR.PlmJobManager.JobServer.Reporting
{
    /// <summary>
    /// A report layout file, as IReportFileManager hands it out and IReportPrinter prints or designs it.
    /// </summary>
    public class ReportFile
    {
    }
}
