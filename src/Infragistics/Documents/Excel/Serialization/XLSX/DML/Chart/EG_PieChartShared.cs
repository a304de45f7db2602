/*
 * Holds the child elements shared by pie chart markup and writes them out in a fixed order: color
 * variation, any number of series and data labels. Children are supplied one at a time through
 * SetProperty with an ElementPropertyIds key, and HasProperty names the accepted keys. Save writes
 * each non-null child: varyColors through a static Write helper paired with WriteEndElement, then
 * each series and the data labels through their own Save methods.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Xml.Schema;

using ex = Infragistics.Documents.Excel;

using Infragistics.Documents.OfficeOpenXml;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    internal class EG_PieChartShared
	{
		public EG_PieChartShared()
		{
            // Created here so Ser is never null and SetProperty can append without checking.
            Ser = new System.Collections.Generic.List<CT_PieSer>();
        }
        #region Properties
        
        public CT_Boolean VaryColors { get; set; }
        public System.Collections.Generic.List<CT_PieSer> Ser { get; private set; }
        public CT_DLbls DLbls { get; set; }
        #endregion // Properties

        #region Public Methods

        /// <summary>
        /// Writes varyColors, then every series in insertion order, then dLbls. Null children are
        /// skipped, and an empty Ser list writes no series element.
        /// </summary>
        public void Save(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            if (null != this.VaryColors)
            {
                CT_Boolean.Write(partManager,
                    "http://purl.oclc.org/ooxml/drawingml/chart/varyColors", "c",
                    (CT_Boolean)(this.VaryColors.ValResolved));
                writer.WriteEndElement();
            }

            foreach (CT_PieSer ser in this.Ser)
            {
                ser.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/ser");
            }

            if (null != this.DLbls)
            {
                this.DLbls.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");
            }
        }
        #region Interface Methods

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Later calls overwrite VaryColors and DLbls, while Ser grows by one entry per call.
            // An object of another type is stored or appended as null, and any other id does
            // nothing.
            switch (propId)
            {
                case ElementPropertyIds.DLbls:
                    this.DLbls = value as CT_DLbls;
                    break;
                case ElementPropertyIds.Ser:
                    this.Ser.Add(value as CT_PieSer);
                    break;
                case ElementPropertyIds.VaryColors:
                    this.VaryColors = value as CT_Boolean;
                    break;
           }
        }
        #endregion // Interface Methods

        public bool HasProperty(ElementPropertyIds propId)
        {
            // Accepts the same three ids that SetProperty handles, so the two switches must change
            // together.
            switch (propId)
            {
                case ElementPropertyIds.DLbls:
                case ElementPropertyIds.Ser:
                case ElementPropertyIds.VaryColors:
                    return true;
            }

            return false;
        }
        #endregion // Public Methods
    }
}
