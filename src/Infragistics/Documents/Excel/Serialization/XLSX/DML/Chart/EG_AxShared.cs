/*
 * Holds the child elements that all chart axis kinds share and writes them back as chart XML.
 * SetProperty stores each element as it arrives by id, and HasProperty tells which ids belong to
 * this group. Save writes the elements that are not null, in the fixed order the chart schema
 * gives this axis group. Nothing is validated: any element left null, including the axis ids, is
 * simply skipped on output.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    using Core = Infragistics.Documents.OfficeOpenXml.Core;

    internal class EG_AxShared
    {
        #region Constructor
        /// <summary>
        /// All properties start null, so a new instance writes no elements until SetProperty fills
        /// some.
        /// </summary>
        public EG_AxShared(){}
        #endregion

        #region Properties
        /// <summary>
        /// AxId identifies this axis and CrossAx names the axis it crosses; a chart pairs axes by
        /// matching these two values. Both are unsigned ints written with the same "c" argument.
        /// </summary>
        public CT_UnsignedInt AxId { get; set; }
        public CT_Scaling Scaling { get; set; }
        public CT_Boolean Delete { get; set; }
        public CT_AxPos AxPos { get; set; }
        public CT_ChartLines MajorGridlines { get; set; }
        public CT_ChartLines MinorGridlines { get; set; }
        public CT_Title Title { get; set; }
        public CT_NumFmt_Chart NumFmt { get; set; }
        public CT_TickMark MajorTickMark { get; set; }
        public CT_TickMark MinorTickMark { get; set; }
        public CT_TickLblPos TickLblPos { get; set; }
        public CT_ShapeProperties_DML SpPr { get; set; }
        public CT_TextBody_DML TxPr { get; set; }
        public CT_UnsignedInt CrossAx { get; set; }
        /// <summary>
        /// Crosses and CrossesAt both describe where this axis crosses the other one. Crosses holds
        /// a named position and CrossesAt a numeric value.
        /// </summary>
        public CT_Crosses Crosses { get; set; }
        public CT_Double CrossesAt { get; set; }
        #endregion 

        #region Methods

        #region Save
        /// <summary>
        /// Each element is written only when its property is not null, and the calls follow the
        /// sequence the schema defines for the axis group; moving a call changes the element order
        /// in the output. The simple value types (CT_Boolean, CT_UnsignedInt, CT_Double) write
        /// themselves and take an extra "c" argument. The complex types go through the
        /// DMLChartExtensions or DMLExtensions helpers instead.
        /// </summary>
        public void Save(Core.PartManagers.XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, Core.XmlWriteManager writer, String elementName)
        {
            if (this.AxId != null)
                this.AxId.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/axId", "c");

            if (this.Scaling != null)
                DMLChartExtensions.Save(this.Scaling, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/scaling");

            if (this.Delete != null)
                this.Delete.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/delete", "c");

            if (this.AxPos != null)
                DMLChartExtensions.Save(this.AxPos, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/axPos");

            if (this.MajorGridlines != null)
                DMLChartExtensions.Save(this.MajorGridlines, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/majorGridlines");

            if (this.MinorGridlines != null)
                DMLChartExtensions.Save(this.MinorGridlines, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/minorGridlines");

            // Title comes after both gridline elements and before numFmt in the schema sequence.
            // That is why it is written here, even though SetProperty handles it in a different
            // place in its switch.
            if (this.Title != null)
                DMLChartExtensions.Save(this.Title, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/title");

            if (this.NumFmt != null)
                DMLChartExtensions.Save(this.NumFmt, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/numFmt");

            if (this.MajorTickMark != null)
                DMLChartExtensions.Save(this.MajorTickMark, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/majorTickMark");

            if (this.MinorTickMark != null)
                DMLChartExtensions.Save(this.MinorTickMark, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/minorTickMark");

            if (this.TickLblPos != null)
                DMLChartExtensions.Save(this.TickLblPos, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/tickLblPos");
            
            // Shape properties use the general DMLExtensions helper rather than the chart helper,
            // but they are still written under the chart-namespace name spPr.
            if (this.SpPr != null)
                DMLExtensions.Save(this.SpPr, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

            if (this.TxPr != null)
                this.TxPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/txPr");

            if (this.CrossAx != null)
                this.CrossAx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/crossAx", "c");

            // Crosses and CrossesAt are written last, after crossAx, with Crosses first.
            if (this.Crosses != null)
                DMLChartExtensions.Save(this.Crosses, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/crosses");

            if (this.CrossesAt != null)
                this.CrossesAt.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/crossesAt", "c");
        }
        #endregion // Save

        #region SetProperty
        /// <summary>
        /// The order of the cases here does not matter, because each id maps to exactly one
        /// property; only the order in Save affects the output. Each as cast yields null for a
        /// value of another type, which clears the property. An id that is not listed leaves
        /// everything unchanged. A second call with the same id replaces the first value.
        /// </summary>
        public void SetProperty(Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Core.ElementPropertyIds.AxId:
                    this.AxId = value as CT_UnsignedInt;
                    break;

                case Core.ElementPropertyIds.Scaling:
                    this.Scaling = value as CT_Scaling;
                    break;

                
                case Core.ElementPropertyIds.Delete:
                    this.Delete = value as CT_Boolean;
                    break;

                case Core.ElementPropertyIds.AxPos:
                    this.AxPos = value as CT_AxPos;
                    break;

                case Core.ElementPropertyIds.MajorGridlines:
                    this.MajorGridlines = value as CT_ChartLines;
                    break;

                case Core.ElementPropertyIds.MinorGridlines:
                    this.MinorGridlines = value as CT_ChartLines;
                    break;

                case Core.ElementPropertyIds.NumFmt:
                    this.NumFmt = value as CT_NumFmt_Chart;
                    break;

                case Core.ElementPropertyIds.MajorTickMark:
                    this.MajorTickMark = value as CT_TickMark;
                    break;

                case Core.ElementPropertyIds.MinorTickMark:
                    this.MinorTickMark = value as CT_TickMark;
                    break;

                case Core.ElementPropertyIds.TickLblPos:
                    this.TickLblPos = value as CT_TickLblPos;
                    break;

                case Core.ElementPropertyIds.SpPr:
                    this.SpPr = value as CT_ShapeProperties_DML;
                    break;

                case Core.ElementPropertyIds.Title:
                    this.Title = value as CT_Title;
                    break;

                case Core.ElementPropertyIds.TxPr:
                    this.TxPr = value as CT_TextBody_DML;
                    break;
                
                case Core.ElementPropertyIds.CrossAx:
                    this.CrossAx = value as CT_UnsignedInt;
                    break;

                case Core.ElementPropertyIds.Crosses:
                    this.Crosses = value as CT_Crosses;
                    break;

                case Core.ElementPropertyIds.CrossesAt:
                    this.CrossesAt = value as CT_Double;
                    break;
            }
        } 
        #endregion // SetProperty

        #region HasProperty
        /// <summary>
        /// Returns true for exactly the sixteen ids that SetProperty stores. Keep this list and
        /// SetProperty's cases in step, or an id could be reported as accepted yet dropped, or
        /// stored but never reported.
        /// </summary>
        public bool HasProperty(Core.ElementPropertyIds propId)
        {
            switch (propId)
            {
                case Core.ElementPropertyIds.AxId:
                case Core.ElementPropertyIds.Scaling:
                case Core.ElementPropertyIds.Delete:
                case Core.ElementPropertyIds.AxPos:
                case Core.ElementPropertyIds.MajorGridlines:
                case Core.ElementPropertyIds.MinorGridlines:
                case Core.ElementPropertyIds.Title:
                case Core.ElementPropertyIds.NumFmt:
                case Core.ElementPropertyIds.MajorTickMark:
                case Core.ElementPropertyIds.MinorTickMark:
                case Core.ElementPropertyIds.TickLblPos:
                case Core.ElementPropertyIds.SpPr:
                case Core.ElementPropertyIds.TxPr:
                case Core.ElementPropertyIds.CrossAx:
                case Core.ElementPropertyIds.Crosses:
                case Core.ElementPropertyIds.CrossesAt:
                    return true;
            }

            return false;
        } 
        #endregion // HasProperty

        #endregion
    }
}
