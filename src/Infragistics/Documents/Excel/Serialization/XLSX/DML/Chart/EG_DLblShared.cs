/*
 * Holds the label settings shared by a single data label and by a chart's data-label collection,
 * and writes them back as chart XML. SetProperty stores elements by id, HasProperty lists the
 * accepted ids, and Save writes the ones that are not null, in the chart schema's order for this
 * group. Group_DLbl and Group_DLbls each own one instance: they forward the ids they do not handle
 * to it and call its Save as part of their own.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    using Core = Infragistics.Documents.OfficeOpenXml.Core;

    internal class EG_DLblShared
    {
        #region Constructor
        /// <summary>
        /// Every property starts null, so a fresh instance writes nothing.
        /// </summary>
        public EG_DLblShared(){}
        #endregion

        #region Properties
        public CT_NumFmt_Chart NumFmt { get; set; }
        public CT_ShapeProperties_DML SpPr { get; set; }
        public CT_TextBody_DML TxPr { get; set; }
        public CT_DLblPos DLblPos { get; set; }
        /// <summary>
        /// The six Show flags are separate CT_Boolean elements. A null flag is left out of the
        /// output rather than written as false.
        /// </summary>
        public CT_Boolean ShowLegendKey { get; set; }
        public CT_Boolean ShowVal { get; set; }
        public CT_Boolean ShowCatName { get; set; }
        public CT_Boolean ShowSerName { get; set; }
        public CT_Boolean ShowPercent { get; set; }
        public CT_Boolean ShowBubbleSize { get; set; }
        /// <summary>
        /// Separator is kept as a plain string rather than a wrapper type, so it is stored from a
        /// string value and written through WriteValue.
        /// </summary>
        public string Separator { get; set; }
        #endregion

        #region Methods

        #region SetProperty
        /// <summary>
        /// Each as cast gives null for a value of another type; for Separator, this means a value
        /// that is not a string clears it. Ids not listed are ignored. This matters because
        /// Group_DLbl and Group_DLbls send every id they do not handle to this method, so unknown
        /// ids end here without effect.
        /// </summary>
        public void SetProperty(Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Core.ElementPropertyIds.DLblPos:
                    this.DLblPos = value as CT_DLblPos;
                    break;

                case Core.ElementPropertyIds.NumFmt:
                    this.NumFmt = value as CT_NumFmt_Chart;
                    break;

                case Core.ElementPropertyIds.Separator:
                    this.Separator = value as string;
                    break;

                case Core.ElementPropertyIds.ShowBubbleSize:
                    this.ShowBubbleSize = value as CT_Boolean;
                    break;

                case Core.ElementPropertyIds.ShowCatName:
                    this.ShowCatName = value as CT_Boolean;
                    break;

                case Core.ElementPropertyIds.ShowLegendKey:
                    this.ShowLegendKey = value as CT_Boolean;
                    break;

                case Core.ElementPropertyIds.ShowPercent:
                    this.ShowPercent = value as CT_Boolean;
                    break;

                case Core.ElementPropertyIds.ShowSerName:
                    this.ShowSerName = value as CT_Boolean;
                    break;

                case Core.ElementPropertyIds.ShowVal:
                    this.ShowVal = value as CT_Boolean;
                    break;

                case Core.ElementPropertyIds.SpPr:
                    this.SpPr = value as CT_ShapeProperties_DML;
                    break;

                case Core.ElementPropertyIds.TxPr:
                    this.TxPr = value as CT_TextBody_DML;
                    break;
            }
        }
        #endregion // SetProperty

        #region HasProperty
        /// <summary>
        /// Returns true for the eleven ids that SetProperty stores. The wrapping groups fall back
        /// to this answer for ids they do not claim themselves, so an id missing here is also
        /// reported as unsupported by them.
        /// </summary>
        public bool HasProperty(Core.ElementPropertyIds propId)
        {
            switch (propId)
            {
                case Core.ElementPropertyIds.DLblPos:
                case Core.ElementPropertyIds.NumFmt:
                case Core.ElementPropertyIds.Separator:
                case Core.ElementPropertyIds.ShowBubbleSize:
                case Core.ElementPropertyIds.ShowCatName:
                case Core.ElementPropertyIds.ShowLegendKey:
                case Core.ElementPropertyIds.ShowPercent:
                case Core.ElementPropertyIds.ShowSerName:
                case Core.ElementPropertyIds.ShowVal:
                case Core.ElementPropertyIds.SpPr:
                case Core.ElementPropertyIds.TxPr:
                    return true; 
            }

            return false;
        }
        #endregion // HasProperty

        #region Save
        /// <summary>
        /// Writes in schema order: number format, shape and text properties, label position, the
        /// six Show flags, then the separator. Callers invoke this between their own elements:
        /// Group_DLbl calls it after layout and tx, and Group_DLbls calls it before its leader-line
        /// elements. This order must therefore fit theirs.
        /// </summary>
        public void Save(Core.PartManagers.XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, Core.XmlWriteManager writer, String elementName)
        {
            if (this.NumFmt != null)
                DMLChartExtensions.Save(this.NumFmt, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/numFmt");

            if (this.SpPr != null)
                DMLExtensions.Save(this.SpPr, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

            if (this.TxPr != null)
                this.TxPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/txPr");

            if (this.DLblPos != null)
                DMLChartExtensions.Save(this.DLblPos, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLblPos");
            
            if (this.ShowLegendKey != null)
                this.ShowLegendKey.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/showLegendKey", "c");

            if (this.ShowVal != null)
                this.ShowVal.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/showVal", "c");

            if (this.ShowCatName != null)
                this.ShowCatName.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/showCatName", "c");

            if (this.ShowSerName != null)
                this.ShowSerName.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/showSerName", "c");

            if (this.ShowPercent != null)
                this.ShowPercent.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/showPercent", "c");

            if (this.ShowBubbleSize != null)
                this.ShowBubbleSize.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/showBubbleSize", "c");

            // This is the only string-valued child. It has no wrapper object that can write
            // itself, so it goes through the generic WriteValue helper with the same "c" argument
            // the wrapper types use.
            if (this.Separator != null)
                XLSX.DML.DMLExtensions.WriteValue(this.Separator, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/separator", "c");
        }
        #endregion // Save

        #endregion
    }
}
