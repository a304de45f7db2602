using System;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    /// <summary>
    /// Provides custom serialization of the xl/charts/drawing#.xml parts for the Excel OM.
    /// </summary>
    internal sealed class ObjectModelChartUserShapePartManager : Infragistics.Documents.OfficeOpenXml.Excel.PartManagers.ChartUserShapePartManager
    {
        /// <summary>
        /// Singleton instance of the class.
        /// </summary>
        public static readonly ObjectModelChartUserShapePartManager Instance = new ObjectModelChartUserShapePartManager();
        
        

        private ObjectModelChartUserShapePartManager()
        {
        }

        /// <summary>
        /// Asyncronously loads the part's data.
        /// </summary>
        /// <returns></returns>
        public override Infragistics.Documents.Core.WorkItem<object> Load()
        {
            // The drawing part is not parsed; its bytes are kept for writing back with the chart.
            return Infragistics.Documents.Core.WorkItem.FromResult((object)
                new Infragistics.Documents.Core.BinaryData(Infragistics.Documents.Core.Utilities.StreamToArray(this.PartStream)));
        }

        /// <summary>
        /// Asyncronously saves the specified data to the part's stream.
        /// </summary>
        /// <param name="context">This is the object containing the part data.</param>
        /// <returns></returns>
        public override Infragistics.Documents.Core.WorkItem Save(Object context)
        {
            Excel2007ChartData chartData = context as Excel2007ChartData;
            if (chartData == null)
                return null;

            if (chartData.UserShape != null)
            {
                // Without stored user-shape data the part is left empty.
                PartStream.Write(chartData.UserShape.Item2.Buffer, 0, chartData.UserShape.Item2.Buffer.Length);
            }


            return null;
        }
    }
}
