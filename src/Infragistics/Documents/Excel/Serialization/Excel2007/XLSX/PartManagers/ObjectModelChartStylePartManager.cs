using System;
using Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    /// <summary>
    /// Provides custom serialization of the xl/charts/style#.xml parts for the Excel OM.
    /// </summary>
    internal sealed class ObjectModelChartStylePartManager : Infragistics.Documents.OfficeOpenXml.Excel.PartManagers.ChartStylePartManager
    {
        /// <summary>
        /// The singleton instance.
        /// </summary>
        public static readonly ObjectModelChartStylePartManager Instance = new ObjectModelChartStylePartManager();



        private ObjectModelChartStylePartManager()
        {
        }

        /// <summary>
        /// Gets the document manager to use to get context specific data.
        /// </summary>
        public ObjectModelExcelDocumentManager ExcelDocumentManager
        {
            get { return ObjectModelChartStylePartManager.GetExcelDocumentManager(this); }
        }

        /// <summary>
        /// The document management object to use to get context specific data.
        /// </summary>
        private static ObjectModelExcelDocumentManager GetExcelDocumentManager(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
        }

        /// <summary>
        /// Asyncronously loads the part's data.
        /// </summary>
        /// <returns></returns>
        public override Infragistics.Documents.Core.WorkItem<object> Load()
        {
            // The style part is held as raw bytes so it can be written back unchanged.
            return Infragistics.Documents.Core.WorkItem.FromResult((object)
                new Infragistics.Documents.Core.BinaryData(Infragistics.Documents.Core.Utilities.StreamToArray(this.PartStream)));
        }

        /// <summary>
        /// Serializes the xl/charts/style#.xml part.
        /// </summary>
        /// <param name="context"></param>
        protected override Infragistics.Documents.Core.WorkItem SaveCore(Object context)
        {
            Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ChartStyle chartStyle = context as Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ChartStyle;
            if (chartStyle != null)
            {
                chartStyle.Save(this,
                                 this.ExcelDocumentManager.SaveManager,
                                 this.XmlWriteManager,
                                 "http://schemas.microsoft.com/office/drawing/2012/chartStyle/chartStyle");
            }

            return null;
        }

        /// <summary>
        /// Asynchronously serializes the xl/charts/style#.xml part.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override Infragistics.Documents.Core.WorkItem Save(Object context)
        {
            Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ChartStyle chartStyle = context as Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ChartStyle;
            if (chartStyle != null)
            {
                // A parsed chart style is saved through the base pipeline, which calls SaveCore.
                return base.Save(context);
            }

            Excel2007ChartData chartData = context as Excel2007ChartData;
            if (chartData == null)
                return null;

            if (chartData.Style != null)
            {
                // Writes the originally loaded style bytes verbatim; without stored style data the
                // part stays empty.
                PartStream.Write(chartData.Style.Item2.Buffer, 0, chartData.Style.Item2.Buffer.Length);
            }


            return null;
        }

        /// <summary>
        /// Determines if the XML declaration should be written when saving the part.
        /// </summary>
        protected override bool ShouldWriteXmlDeclaration
        {
            // Suppressed so raw bytes copied in Save are not preceded by a declaration of their
            // own.
            get { return false; }
        }
    }
}
