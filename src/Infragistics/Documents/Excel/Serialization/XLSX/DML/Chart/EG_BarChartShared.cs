/*
 * Holds the child elements shared by bar chart markup and writes them out in a fixed order:
 * direction, grouping, color variation, any number of series and data labels. Children arrive one
 * at a time through SetProperty, keyed by an ElementPropertyIds value, and HasProperty reports
 * which keys the class accepts, so the two switches must list the same ids. Save then writes each
 * non-null child in turn. The three simple values go through static Write helpers on the part
 * manager, each paired with WriteEndElement on the writer. Every series and the data labels are
 * written through their own Save methods.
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
    internal class EG_BarChartShared
	{
		/// <summary>
		/// Creates the series list here, so Ser is never null and SetProperty can append to it
		/// without a check.
		/// </summary>
		public EG_BarChartShared()
		{
            Ser = new System.Collections.Generic.List<CT_BarSer>();
        }
        #region Properties

        public CT_BarDir BarDir { get; set; }
        public CT_BarGrouping Grouping { get; set; }
        public CT_Boolean VaryColors { get; set; }
        /// <summary>
        /// The setter is private, so callers add series to this one list instead of replacing it.
        /// </summary>
        public System.Collections.Generic.List<CT_BarSer> Ser { get; private set; }
        public CT_DLbls DLbls { get; set; }
        #endregion // Properties

        #region Public Methods

        /// <summary>
        /// Writes barDir, grouping, varyColors, every series, then dLbls. The output order follows
        /// the statement order, so moving a block reorders the XML. A null child is skipped, and an
        /// empty Ser list writes no series at all.
        /// </summary>
        public void Save(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            if (null != this.BarDir)
            {
                // Each static Write call is immediately followed by WriteEndElement on the writer,
                // and the two calls stay together for each element.
                CT_BarDir.Write(partManager, 
                    "http://purl.oclc.org/ooxml/drawingml/chart/barDir", this.BarDir.Val);
                writer.WriteEndElement();
            }

            if (null != this.Grouping)
            {
                CT_BarGrouping.Write(partManager,
                    "http://purl.oclc.org/ooxml/drawingml/chart/grouping", this.Grouping.Val);
                writer.WriteEndElement();
            }

            if (null != this.VaryColors)
            {
                CT_Boolean.Write(partManager,
                    "http://purl.oclc.org/ooxml/drawingml/chart/varyColors", "c",
                    (CT_Boolean)(this.VaryColors.ValResolved));
                writer.WriteEndElement();
            }

            // Series are written in the order they were added through SetProperty.
            foreach (CT_BarSer ser in this.Ser)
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
            // The scalar children are replaced on each call, so a repeated id keeps the last
            // value. A value of the wrong type becomes null through the as cast, and ids not
            // listed here are ignored.
            switch (propId)
            {
                case ElementPropertyIds.BarDir:
                    this.BarDir = value as CT_BarDir;
                    break;
                case ElementPropertyIds.DLbls:
                    this.DLbls = value as CT_DLbls;
                    break;
                case ElementPropertyIds.Grouping:
                    this.Grouping = value as CT_BarGrouping;
                    break;
                case ElementPropertyIds.Ser:
                    // Ser accumulates instead of replacing, so three calls with the Ser id yield
                    // three series. A value that is not a CT_BarSer is added as a null entry.
                    this.Ser.Add(value as CT_BarSer);
                    break;
                case ElementPropertyIds.VaryColors:
                    this.VaryColors = value as CT_Boolean;
                    break;
            }
        }
        #endregion // Interface Methods

        public bool HasProperty(ElementPropertyIds propId)
        {
            // Returns true for exactly the five ids that SetProperty handles and false for any
            // other. A new id needs a case in both switches.
            switch (propId)
            {
                case ElementPropertyIds.BarDir:
                case ElementPropertyIds.DLbls:
                case ElementPropertyIds.Grouping:
                case ElementPropertyIds.Ser:
                case ElementPropertyIds.VaryColors:
                    return true;
            }

            return false;
        }
        #endregion // Public Methods
    }
}
