using System;
using Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    /// <summary>
    /// Provides custom serialization of the xl/charts/colors#.xml parts for the Excel OM.
    /// </summary>
    internal sealed class ObjectModelChartColorStylePartManager : Infragistics.Documents.OfficeOpenXml.Excel.PartManagers.ChartColorStylePartManager
    {
        /// <summary>
        /// Singleton instance of the class.
        /// </summary>
        public static readonly ObjectModelChartColorStylePartManager Instance = new ObjectModelChartColorStylePartManager();



        private ObjectModelChartColorStylePartManager()
        {
        }

        /// <summary>
        /// Determines if the XML declaration should be written when saving the part.
        /// </summary>
        protected override bool ShouldWriteXmlDeclaration
        {
            // No XML declaration is written, so raw bytes saved by Save are not preceded by a
            // second declaration.
            get { return false; }
        }

        /// <summary>
        /// Asyncronously loads the part's data.
        /// </summary>
        /// <returns></returns>
        public override Infragistics.Documents.Core.WorkItem<object> Load()
        {
            // The colour style is kept as raw bytes so it can be copied unchanged into a saved
            // workbook.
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
            Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ColorStyle colorStyle = context as Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ColorStyle;
            if (colorStyle != null)
            {
                // A parsed colour style goes through the base pipeline, which ends up in SaveCore
                // below.
                return base.Save(context);
            }

            Excel2007ChartData chartData = context as Excel2007ChartData;
            // Any other context leaves the part empty.
            if (chartData == null)
                return null;

            if (chartData.ColorStyle != null)
            {
                // Item2 holds the bytes loaded from the original colors part; Item1 is the
                // relationship data used when the part was created.
                PartStream.Write(chartData.ColorStyle.Item2.Buffer, 0, chartData.ColorStyle.Item2.Buffer.Length);
            }
            

            return null;
        }

        /// <summary>
        /// Serializes the xl/charts/colors#.xml part.
        /// </summary>
        /// <param name="context"></param>
        protected override Infragistics.Documents.Core.WorkItem SaveCore(Object context)
        {
            Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ColorStyle colorStyle = context as Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ColorStyle;
            if (colorStyle != null)
            {
                // The namespace passed here is the root namespace written for the colorStyle
                // element.
                colorStyle.Save(this,
                                this.ExcelDocumentManager.SaveManager,
                                this.XmlWriteManager,
                                "http://schemas.microsoft.com/office/drawing/2012/chartStyle/colorStyle");
            }

            return null;
        }

        /// <summary>
        /// Got the manager for the Excel document.
        /// </summary>
        public ObjectModelExcelDocumentManager ExcelDocumentManager
        {
            get { return ObjectModelChartColorStylePartManager.GetExcelDocumentManager(this); }
        }

        /// <summary>
        /// The document management object to use to get context specific data.
        /// </summary>
        private static ObjectModelExcelDocumentManager GetExcelDocumentManager(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
        }
    }
}
