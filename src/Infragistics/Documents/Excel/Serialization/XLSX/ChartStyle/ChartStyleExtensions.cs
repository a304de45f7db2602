/*
 * Writes the chart style objects to XML. Each Save extension opens its element, writes only the
 * children that are not null in a fixed order, and closes the element with writer.WriteEndElement.
 * Most overloads open through the type's static Write, which emits the start tag and attributes
 * and leaves it open. Every Save must therefore end exactly the element it started, or later
 * output nests inside it. The opening calls go through partManager.XmlWriteManager while the
 * closing calls use writer, so both must be the same write manager for the tags to pair up.
 * Nesting follows the object graph, with each child's own Save writing inside its parent's open
 * element.
 */
using System.Globalization;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
    internal static class ChartStyleExtensions
    {
        #region CT_ColorStyle
        /// <summary>
        /// Writes the specified instance to the specified <see cref="XmlWriteManager"/> instance.
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> instance being used to save the document part.</param>
        /// <param name="saveManager">The save manager.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance .</param>
        /// <param name="elementName">Name of the element.</param>
        public static void Save(this CT_ColorStyle instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Write puts id and meth on the start tag. The DrawingML namespace declaration must
            // come next, while that tag is still open, before any color element is written.
            CT_ColorStyle.Write(partManager, elementName, instance.Id, instance.Meth);
            writer.WriteNamespaceDeclaration(DrawingMLMain.Instance, false);
            // Colors come first, in list order, each saved without an element name being passed.
            // For a CreateDefault instance this writes accent1 through accent6.
            if (instance.Colors != null)
            {
                foreach (var e in instance.Colors)
                    e.Save(partManager, saveManager, writer);
            }
            // Each variation becomes a cs variation child after all the colors. The
            // CT_ColorStyleVariation overload below opens and closes it.
            if (instance.Variations != null)
            {
                foreach (var e in instance.Variations)
                    e.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/variation");
            }
            // extLst goes last, after the variations.
            if (instance.ExtLst != null)
                instance.ExtLst.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/extLst");
            // Closes the element that CT_ColorStyle.Write opened.
            writer.WriteEndElement();
        }
        #endregion //CT_ColorStyle

        #region CT_ColorStyleVariation
        /// <summary>
        /// Writes the specified instance to the specified <see cref="XmlWriteManager"/> instance.
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> instance being used to save the document part.</param>
        /// <param name="saveManager">The save manager.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance .</param>
        /// <param name="elementName">Name of the element.</param>
        public static void Save(this CT_ColorStyleVariation instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Unlike the other overloads, this one opens its element directly, because a variation
            // has no attributes.
            writer.WriteStartElement(elementName, "cs");
            // The group is saved with a null element name, and whatever it writes lands inside
            // this variation element. A null group leaves the variation empty.
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);
            writer.WriteEndElement();
        }
        #endregion //CT_ColorStyleVariation

        #region CT_ChartStyle
        /// <summary>
        /// Writes the specified instance to the specified <see cref="XmlWriteManager"/> instance.
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> instance being used to save the document part.</param>
        /// <param name="saveManager">The save manager.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance .</param>
        /// <param name="elementName">Name of the element.</param>
        public static void Save(this CT_ChartStyle instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Write emits the start tag with only the id attribute and leaves it open. The
            // DrawingML namespace declaration is then added to that open tag before any entry is
            // written.
            CT_ChartStyle.Write(partManager, elementName, instance.Id);
            partManager.XmlWriteManager.WriteNamespaceDeclaration(DrawingMLMain.Instance, false);
            // Entries are written in alphabetical order of their local names, from axisTitle
            // through wall, with extLst last. A new entry must be inserted at its place in this
            // chain to keep that order in the output. A null entry is simply omitted.
            if (instance.AxisTitle != null)
                instance.AxisTitle.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/axisTitle");
            if (instance.CategoryAxis != null)
                instance.CategoryAxis.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/categoryAxis");
            if (instance.ChartArea != null)
                instance.ChartArea.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/chartArea");
            if (instance.DataLabel != null)
                instance.DataLabel.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/dataLabel");
            if (instance.DataLabelCallout != null)
                instance.DataLabelCallout.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/dataLabelCallout");
            if (instance.DataPoint != null)
                instance.DataPoint.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/dataPoint");
            if (instance.DataPoint3D != null)
                instance.DataPoint3D.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/dataPoint3D");
            if (instance.DataPointLine != null)
                instance.DataPointLine.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/dataPointLine");
            if (instance.DataPointMarker != null)
                instance.DataPointMarker.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/dataPointMarker");
            if (instance.DataPointMarkerLayout != null)
                instance.DataPointMarkerLayout.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/dataPointMarkerLayout");
            if (instance.DataPointWireframe != null)
                instance.DataPointWireframe.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/dataPointWireframe");
            if (instance.DataTable != null)
                instance.DataTable.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/dataTable");
            if (instance.DownBar != null)
                instance.DownBar.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/downBar");
            if (instance.DropLine != null)
                instance.DropLine.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/dropLine");
            if (instance.ErrorBar != null)
                instance.ErrorBar.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/errorBar");
            if (instance.Floor != null)
                instance.Floor.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/floor");
            if (instance.GridlineMajor != null)
                instance.GridlineMajor.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/gridlineMajor");
            if (instance.GridlineMinor != null)
                instance.GridlineMinor.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/gridlineMinor");
            if (instance.HiLoLine != null)
                instance.HiLoLine.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/hiLoLine");
            if (instance.LeaderLine != null)
                instance.LeaderLine.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/leaderLine");
            if (instance.Legend != null)
                instance.Legend.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/legend");
            if (instance.PlotArea != null)
                instance.PlotArea.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/plotArea");
            if (instance.PlotArea3D != null)
                instance.PlotArea3D.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/plotArea3D");
            if (instance.SeriesAxis != null)
                instance.SeriesAxis.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/seriesAxis");
            if (instance.SeriesLine != null)
                instance.SeriesLine.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/seriesLine");
            if (instance.Title != null)
                instance.Title.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/title");
            if (instance.Trendline != null)
                instance.Trendline.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/trendline");
            if (instance.TrendlineLabel != null)
                instance.TrendlineLabel.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/trendlineLabel");
            if (instance.UpBar != null)
                instance.UpBar.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/upBar");
            if (instance.ValueAxis != null)
                instance.ValueAxis.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/valueAxis");
            if (instance.Wall != null)
                instance.Wall.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/wall");
            if (instance.ExtLst != null)
                instance.ExtLst.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/extLst");
            // Closes the element that CT_ChartStyle.Write opened, after extLst.
            writer.WriteEndElement();
        }
        #endregion //CT_ChartStyle

        #region CT_StyleEntry
        /// <summary>
        /// Writes the specified instance to the specified <see cref="XmlWriteManager"/> instance.
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> instance being used to save the document part.</param>
        /// <param name="saveManager">The save manager.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance .</param>
        /// <param name="elementName">Name of the element.</param>
        public static void Save(this CT_StyleEntry instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Write opens the element with the mods attribute. The children then follow in this
            // order: lnRef, lineWidthScale, fillRef, effectRef, fontRef, spPr, defRPr, bodyPr,
            // extLst.
            CT_StyleEntry.Write(partManager, elementName, instance.Mods);
            if (instance.LnRef != null)
                instance.LnRef.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/lnRef");
            // A LineWidthScale of 0 is treated as unset and writes nothing, so a scale of exactly
            // zero cannot be saved. Any other value, including a negative one, is written.
            if (instance.LineWidthScale != 0)
            {
                // lineWidthScale carries its value as element text rather than as an attribute, so
                // it is opened, filled and closed right here.
                writer.WriteStartElement("http://schemas.microsoft.com/office/drawing/2012/chartStyle/lineWidthScale", "cs");
                // Invariant formatting keeps the text the same whatever the current thread's
                // culture is.
                writer.WriteValue(instance.LineWidthScale.ToString(CultureInfo.InvariantCulture));
                writer.WriteEndElement();
            }
            if (instance.FillRef != null)
                instance.FillRef.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/fillRef");
            if (instance.EffectRef != null)
                instance.EffectRef.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/effectRef");
            if (instance.FontRef != null)
                instance.FontRef.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/fontRef");
            if (instance.SpPr != null)
                instance.SpPr.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/spPr");
            if (instance.DefRPr != null)
                instance.DefRPr.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/defRPr");
            if (instance.BodyPr != null)
                instance.BodyPr.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/bodyPr");
            if (instance.ExtLst != null)
                instance.ExtLst.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/extLst");
            // Closes the entry element that CT_StyleEntry.Write opened.
            writer.WriteEndElement();
        }
        #endregion //CT_StyleEntry

        #region CT_MarkerLayout
        /// <summary>
        /// Writes the specified instance to the specified <see cref="XmlWriteManager"/> instance.
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> instance being used to save the document part.</param>
        /// <param name="saveManager">The save manager.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance .</param>
        /// <param name="elementName">Name of the element.</param>
        public static void Save(this CT_MarkerLayout instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Write puts Size and Symbol on the start tag. There are no children, so the element
            // is closed at once and comes out empty.
            CT_MarkerLayout.Write(partManager, elementName, instance.Size, instance.Symbol);
            writer.WriteEndElement();
        }
        #endregion //CT_MarkerLayout

        #region CT_StyleReference
        /// <summary>
        /// Writes the specified instance to the specified <see cref="XmlWriteManager"/> instance.
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> instance being used to save the document part.</param>
        /// <param name="saveManager">The save manager.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance .</param>
        /// <param name="elementName">Name of the element.</param>
        public static void Save(this CT_StyleReference instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Write opens the element with the mods and idx attributes. The style color, if
            // present, is written before the group's color transforms.
            CT_StyleReference.Write(partManager, elementName, instance.Mods, instance.Idx);
            if (instance.StyleClr != null)
                instance.StyleClr.Save(partManager, saveManager, writer);
            // The group is saved with a null element name, so its output goes directly inside this
            // reference element.
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);
            // Closes the reference element that CT_StyleReference.Write opened.
            writer.WriteEndElement();
        }
        #endregion //CT_StyleReference

        #region CT_FontReference_ChartStyle
        /// <summary>
        /// Writes the specified instance to the specified <see cref="XmlWriteManager"/> instance.
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> instance being used to save the document part.</param>
        /// <param name="saveManager">The save manager.</param>
        /// <param name="writer">The <see cref="XmlWriteManager"/> instance .</param>
        /// <param name="elementName">Name of the element.</param>
        public static void Save(this CT_FontReference_ChartStyle instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Follows the same sequence as the CT_StyleReference overload: mods and idx on the
            // start tag, then the style color, then the group, then the end tag.
            CT_FontReference_ChartStyle.Write(partManager, elementName, instance.Mods, instance.Idx);
            if (instance.StyleClr != null)
                instance.StyleClr.Save(partManager, saveManager, writer);
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);
            // Closes the element that CT_FontReference_ChartStyle.Write opened.
            writer.WriteEndElement();
        }
        #endregion //CT_FontReference_ChartStyle
    }
}
