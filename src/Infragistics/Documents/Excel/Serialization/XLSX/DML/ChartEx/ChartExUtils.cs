/*
 * Answers per-chart-type questions for the extended-chart serializer: whether axes are written,
 * whether axis ids are written, and which namespace the chart uses. Each answer is a switch on
 * ChartType with a catch-all default.
 */
using Infragistics.Documents.Excel.Charts;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    class ChartExUtils
    {
        /// <summary>
        /// Returns false for BoxAndWhisker, Sunburst and Treemap, and true for every other type.
        /// For example, Waterfall and Funnel both return true.
        /// </summary>
        public static bool SerializeAxes( ChartType chartType )
        {
            switch ( chartType )
            {
                case ChartType.BoxAndWhisker:
                case ChartType.Sunburst:
                case ChartType.Treemap:
                {
                    return false;
                }

                default:
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Gives the same answer as SerializeAxes for every type, but the two switches are
        /// separate, so a change to one does not change the other.
        /// </summary>
        public static bool SerializeAxisIds( ChartType chartType )
        {
            switch ( chartType )
            {
                case ChartType.BoxAndWhisker:
                case ChartType.Sunburst:
                case ChartType.Treemap:
                {
                    return false;
                }

                default:
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Six types share one namespace, while Funnel and FunnelClustered each get a different
        /// one. Any type not listed, such as a standard chart type, falls to the default and gets
        /// an empty string, so a caller must handle that case.
        /// </summary>
        public static string GetNamespaceName( ChartType chartType )
        {
            switch ( chartType )
            {
                case ChartType.BoxAndWhisker:
                case ChartType.Waterfall:
                case ChartType.RegionMap:
                case ChartType.Sunburst:
                case ChartType.Treemap:
                case ChartType.FunnelStacked:
                {
                    return "http://schemas.microsoft.com/office/drawing/2015/9/8/chartex";
                }

                case ChartType.Funnel:
                {
                    return "http://schemas.microsoft.com/office/drawing/2015/10/21/chartex";
                }

                case ChartType.FunnelClustered:
                {
                    return "http://schemas.microsoft.com/office/drawing/2016/5/10/chartex";
                }

                default:
                {
                    return string.Empty;
                }
            }
        }
    }
}
