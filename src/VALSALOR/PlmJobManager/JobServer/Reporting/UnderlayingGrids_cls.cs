namespace VALSALOR.PlmJobManager.JobServer.Reporting
{
    /// <summary>
    /// The grids a report preview shows its pages in, as the preview and its manager hand them out.
    /// </summary>
    public class UnderlayingGrids_cls
    {
    }
}
