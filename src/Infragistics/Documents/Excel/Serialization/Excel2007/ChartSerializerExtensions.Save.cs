/*
 * Turns an in-memory chart model into chart XML by walking it from the top down, with one Save
 * extension method for each model type. CT_ChartSpace is the outermost type handled here: it
 * writes the chart-space element and passes control to CT_Chart, which saves the title, walls,
 * legend and plot area. The plot area then saves each chart-type group and its axes. A container
 * type opens an element on the shared XmlWriteManager, saves each non-null child in a fixed order
 * and then closes its element, so every child ends up nested inside its parent. A single-value
 * type passes its Val to a static Write on its own class through the part manager, then closes the
 * element through the writer.
 */
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

#pragma warning disable 1591 // disable xml comment warnings

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	#region Save 

    internal static partial class ChartSerializerExtensions
    {		
		/// <summary>
		/// Writes a layout element whose only possible child is the manual layout. The start and
		/// end tags are written unconditionally, so when ManualLayout is null the output still
		/// contains an empty layout element.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Layout instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.ManualLayout != null)
				instance.ManualLayout.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/manualLayout");

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the manual layout. The target and the four mode children come first, then the
		/// four position and size children, matching the chart schema's sequence for this element.
		/// Each child is optional and is skipped when null.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ManualLayout instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.LayoutTarget != null)
				instance.LayoutTarget.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/layoutTarget");

			if (instance.XMode != null)
				instance.XMode.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/xMode");

			if (instance.YMode != null)
				instance.YMode.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/yMode");

			if (instance.WMode != null)
				instance.WMode.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/wMode");

			if (instance.HMode != null)
				instance.HMode.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/hMode");

			// X, Y, W and H use a Save overload with one more argument than the mode children
			// above, passed as null here.
			if (instance.X != null)
				instance.X.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/x", null);

			if (instance.Y != null)
				instance.Y.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/y", null);

			if (instance.W != null)
				instance.W.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/w", null);

			if (instance.H != null)
				instance.H.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/h", null);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Hands the namespace-qualified element name and Val to the type's static Write through
		/// partManager, then closes the open element through writer. Write and WriteEndElement must
		/// stay paired: this relies on Write leaving its element open, and removing either call
		/// would unbalance the nesting of every element written after it.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_LayoutMode instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_LayoutMode.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Uses the same Write-then-close pattern as the layout-mode Save, here for the layout
		/// target value.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_LayoutTarget instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_LayoutTarget.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Uses the same Write-then-close pattern; the chart space's Lang child is saved through
		/// this method.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_TextLanguageID instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_TextLanguageID.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the chart-space element. With writeNamespaceDeclaration left at its default of
		/// true, the DrawingML main and chart namespaces are declared on this element, so every
		/// descendant written below can use them. Passing false leaves those declarations to
		/// whatever element encloses this one.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ChartSpace instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName, bool writeNamespaceDeclaration = true)
		{
			writer.WriteStartElement(elementName);

			if (writeNamespaceDeclaration)
			{
				writer.WriteNamespaceDeclaration(DrawingMLMain.Instance, false);
				writer.WriteNamespaceDeclaration(DrawingMLChart.Instance, false);
			}

			// Children follow the chart-space sequence: date1904, lang and roundedCorners, then
			// the chart body, then shape and text properties. Moving one of these blocks changes
			// the element order in the output. Date1904 and RoundedCorners, like several children
			// elsewhere in this class, are saved through an overload that takes an extra "c"
			// argument.
			if (instance.Date1904 != null)
				instance.Date1904.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/date1904", "c");

			if (instance.Lang != null)
				instance.Lang.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/lang");

			if (instance.RoundedCorners != null)
				instance.RoundedCorners.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/roundedCorners", "c");

			// The chart body, holding the title, walls, plot area and legend, is written by the
			// CT_Chart Save below.
			if (instance.Chart != null)
				instance.Chart.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/chart");

			// Shape properties are saved by calling DMLExtensions.Save as a plain static method
			// with the model passed explicitly. Every spPr child in this class is written this
			// way.
			if (instance.SpPr != null)
				Serialization.XLSX.DML.DMLExtensions.Save(instance.SpPr, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

			if (instance.TxPr != null)
				instance.TxPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/txPr");

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the chart element, saving its optional children in schema order: title,
		/// autoTitleDeleted, the 3D view, the floor, side and back walls, the plot area, the legend
		/// and the display options. A null child is left out entirely rather than written as an
		/// empty element.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Chart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Title != null)
				instance.Title.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/title");

			if (instance.AutoTitleDeleted != null)
				instance.AutoTitleDeleted.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/autoTitleDeleted", "c");

			if (instance.View3D != null)
				instance.View3D.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/view3D");

			if (instance.Floor != null)
				instance.Floor.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/floor");

			if (instance.SideWall != null)
				instance.SideWall.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/sideWall");

			if (instance.BackWall != null)
				instance.BackWall.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/backWall");

			// The plot area carries every chart-type group and every axis; see the CT_PlotArea
			// Save.
			if (instance.PlotArea != null)
				instance.PlotArea.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/plotArea");

			if (instance.Legend != null)
				instance.Legend.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/legend");

			if (instance.PlotVisOnly != null)
				instance.PlotVisOnly.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/plotVisOnly", "c");

			// DispBlanksAs is a single-value child written through its own Write. Its neighbours
			// PlotVisOnly and ShowDLblsOverMax instead use the overload that takes the extra "c"
			// argument.
			if (instance.DispBlanksAs != null)
				instance.DispBlanksAs.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dispBlanksAs");

			if (instance.ShowDLblsOverMax != null)
				instance.ShowDLblsOverMax.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/showDLblsOverMax", "c");

			writer.WriteEndElement();
		}

		/// <summary>
		/// Uses the same Write-then-close pattern as the other single-value types, here for the
		/// DispBlanksAs value.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DispBlanksAs instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_DispBlanksAs.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes a legend element. The position comes first, then every legend entry in list
		/// order, then the layout, overlay, shape properties and text properties. A null
		/// LegendEntry list and an empty one both produce no legendEntry elements.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Legend instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.LegendPos != null)
				instance.LegendPos.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/legendPos");

			if (instance.LegendEntry != null)
			{
				foreach (CT_LegendEntry entry in instance.LegendEntry)
				{
					entry.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/legendEntry");
				}
			}

			if (instance.Layout != null)
				instance.Layout.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/layout");

			if (instance.Overlay != null)
				instance.Overlay.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/overlay", "c");

			if (instance.SpPr != null)
				Serialization.XLSX.DML.DMLExtensions.Save(instance.SpPr, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

			if (instance.TxPr != null)
				instance.TxPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/txPr");

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes one legend entry: its index, the delete flag, then the group. Group.Save receives
		/// null as the element name, unlike the other children here. Whatever it writes is placed
		/// inside this legendEntry element, because it runs between the start and end calls.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_LegendEntry instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Idx != null)
				instance.Idx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/idx", "c");

			if (instance.Delete != null)
				instance.Delete.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/delete", "c");

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Uses the same Write-then-close pattern, here for the legend position value.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_LegendPos instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_LegendPos.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes a surface element containing thickness, shape properties and picture options, in
		/// that order. Each part is optional, so with nothing set the element is written empty.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Surface instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Thickness != null)
				instance.Thickness.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/thickness", "c");

			if (instance.SpPr != null)
				Serialization.XLSX.DML.DMLExtensions.Save(instance.SpPr, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

			// SetPicOptions and SetShowProps in ChartSerializerExtensions fill a
			// CT_PictureOptions. They set the PictureFormat and PictureStackUnit values that the
			// two single-value methods below write.
			if (instance.PictureOptions != null)
				instance.PictureOptions.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/pictureOptions");

			writer.WriteEndElement();
		}

		/// <summary>
		/// Uses the same Write-then-close pattern, here for the picture format value.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PictureFormat instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_PictureFormat.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Uses the same Write-then-close pattern, here for the picture stack unit value.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PictureStackUnit instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_PictureStackUnit.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the plot area in this order: layout, then every chart-type group that is set,
		/// then all axes, then shape properties. Several model properties share one element name;
		/// for example, AreaChart and AreaChart2 both produce an areaChart element. A plot area can
		/// therefore hold more than one group of the same kind, written in the fixed property order
		/// shown here.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PlotArea instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Layout != null)
				instance.Layout.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/layout");

			if (instance.AreaChart != null)
				instance.AreaChart.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/areaChart");

			// AreaChart2 is saved under the same areaChart name. When both are set, two sibling
			// areaChart elements appear, with AreaChart first.
			if (instance.AreaChart2 != null)
				instance.AreaChart2.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/areaChart");

			if (instance.Area3DChart != null)
				instance.Area3DChart.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/area3DChart");

			if (instance.LineChart != null)
				instance.LineChart.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/lineChart");

			if (instance.LineChart2 != null)
				instance.LineChart2.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/lineChart");

			if (instance.Line3DChart != null)
				instance.Line3DChart.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/line3DChart");

			if (instance.BarChart != null)
				instance.BarChart.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/barChart");

			if (instance.BarChart2 != null)
				instance.BarChart2.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/barChart");

			if (instance.StockChart != null)
				instance.StockChart.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/stockChart");

			if (instance.RadarChart != null)
				instance.RadarChart.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/radarChart");

			// RadarChart through RadarChart4 all produce radarChart elements. The numeric suffix
			// selects only which property is saved, not which element name is used.
			if (instance.RadarChart2 != null)
				instance.RadarChart2.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/radarChart");

			if (instance.RadarChart3 != null)
				instance.RadarChart3.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/radarChart");

			if (instance.RadarChart4 != null)
				instance.RadarChart4.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/radarChart");

			if (instance.ScatterChart != null)
				instance.ScatterChart.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/scatterChart");

			// ScatterChart through ScatterChart4 likewise all produce scatterChart elements, in
			// property order.
			if (instance.ScatterChart2 != null)
				instance.ScatterChart2.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/scatterChart");

			if (instance.ScatterChart3 != null)
				instance.ScatterChart3.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/scatterChart");

			if (instance.ScatterChart4 != null)
				instance.ScatterChart4.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/scatterChart");

			if (instance.PieChart != null)
				instance.PieChart.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/pieChart");

			if (instance.PieChart2 != null)
				instance.PieChart2.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/pieChart");

			if (instance.Pie3DChart != null)
				instance.Pie3DChart.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/pie3DChart");

			if (instance.DoughnutChart != null)
				instance.DoughnutChart.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/doughnutChart");

			if (instance.DoughnutChart2 != null)
				instance.DoughnutChart2.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/doughnutChart");

			if (instance.Bar3DChart != null)
				instance.Bar3DChart.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/bar3DChart");

			if (instance.OfPieChart != null)
				instance.OfPieChart.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/ofPieChart");

			if (instance.OfPieChart2 != null)
				instance.OfPieChart2.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/ofPieChart");

			if (instance.SurfaceChart != null)
				instance.SurfaceChart.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/surfaceChart");

			if (instance.Surface3DChart != null)
				instance.Surface3DChart.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/surface3DChart");

			if (instance.BubbleChart != null)
				instance.BubbleChart.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/bubbleChart");

			// Axes is iterated without a null check, so it must be non-null even when the plot
			// area has no axes. No element name is passed, so each IAxis writes under a name of
			// its own choosing.
			foreach (IAxis axis in instance.Axes)
			{
				axis.Save(partManager, saveManager, writer);
			}

			// Shape properties come after all chart groups and axes, as the last child of the plot
			// area.
			if (instance.SpPr != null)
				Serialization.XLSX.DML.DMLExtensions.Save(instance.SpPr, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes a bar chart group: the group's own children, gap width, overlap, each
		/// series-lines entry, then one axId element for each entry in AxId, in list order.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_BarChart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			// Group.Save again receives null as its element name. Whatever it writes comes right
			// after the bar chart start tag and before gapWidth.
			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			if (instance.GapWidth != null)
				instance.GapWidth.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/gapWidth");

			if (instance.Overlap != null)
				instance.Overlap.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/overlap");

			if (instance.SerLines != null)
			{
				foreach (CT_ChartLines serLines in instance.SerLines)
				{
					serLines.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/serLines");
				}
			}

			// Each axis id becomes its own axId element, saved through the overload that takes
			// "c". A null AxId writes no axis ids. The same loop appears in every group below that
			// carries axes.
			if (instance.AxId != null)
			{
				foreach (Infragistics.Documents.Excel.Serialization.XLSX.CT_UnsignedInt axId in instance.AxId)
				{
					axId.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/axId", "c");
				}
			}

			writer.WriteEndElement();
		}
		/// <summary>
		/// Writes a line chart group in this order: group children, high-low lines, marker, the
		/// smooth flag, then the axis ids.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_LineChart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			if (instance.HiLowLines != null)
				instance.HiLowLines.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/hiLowLines");

			if (instance.Marker != null)
				instance.Marker.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/marker");

			if (instance.Smooth != null)
				instance.Smooth.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/smooth", "c");

			if (instance.AxId != null)
			{
				foreach (Infragistics.Documents.Excel.Serialization.XLSX.CT_UnsignedInt axId in instance.AxId)
				{
					axId.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/axId", "c");
				}
			}

			writer.WriteEndElement();
		}
		/// <summary>
		/// Writes an area chart group holding only the group children and the axis ids.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_AreaChart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			if (instance.AxId != null)
			{
				foreach (Infragistics.Documents.Excel.Serialization.XLSX.CT_UnsignedInt axId in instance.AxId)
				{
					axId.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/axId", "c");
				}
			}

			writer.WriteEndElement();
		}
		/// <summary>
		/// Writes a pie chart group: group children followed by the first-slice angle. No AxId loop
		/// appears here.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PieChart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			if (instance.FirstSliceAng != null)
				instance.FirstSliceAng.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/firstSliceAng");

			writer.WriteEndElement();
		}
		/// <summary>
		/// Writes a doughnut chart group in the same way as the pie chart Save, adding the hole
		/// size after the first-slice angle.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DoughnutChart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			if (instance.FirstSliceAng != null)
				instance.FirstSliceAng.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/firstSliceAng");

			if (instance.HoleSize != null)
				instance.HoleSize.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/holeSize");

			writer.WriteEndElement();
		}
		/// <summary>
		/// Uses the same Write-then-close pattern, here for the doughnut group's HoleSize.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_HoleSize instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_HoleSize.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Uses the same Write-then-close pattern, here for the FirstSliceAng of pie and doughnut
		/// groups.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_FirstSliceAng instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_FirstSliceAng.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Writes a lines element that holds only shape properties; when SpPr is null the element
		/// is empty. The bar and of-pie groups use it for each serLines entry.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ChartLines instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.SpPr != null)
				Serialization.XLSX.DML.DMLExtensions.Save(instance.SpPr, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

			writer.WriteEndElement();
		}
		/// <summary>
		/// Uses the same Write-then-close pattern, here for a gap amount value.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_GapAmount instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_GapAmount.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Uses the same Write-then-close pattern, here for the bar chart's overlap value.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Overlap instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_Overlap.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Writes a title in this order: text, layout, overlay flag, shape properties and text
		/// properties. Every part is optional, so a title with nothing set is written as an empty
		/// title element.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Title instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Tx != null)
				instance.Tx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/tx");

			if (instance.Layout != null)
				instance.Layout.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/layout");

			if (instance.Overlay != null)
				instance.Overlay.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/overlay", "c");

			if (instance.SpPr != null)
				Serialization.XLSX.DML.DMLExtensions.Save(instance.SpPr, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

			if (instance.TxPr != null)
				instance.TxPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/txPr");

			writer.WriteEndElement();
		}
		/// <summary>
		/// Writes a tx element from a string reference, rich text, or both. The two checks are
		/// independent, and StrRef is written first when it is set.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Tx instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.StrRef != null)
				instance.StrRef.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/strRef");

			if (instance.Rich != null)
				instance.Rich.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/rich");

			writer.WriteEndElement();
		}
		/// <summary>
		/// Writes the 3D view settings in schema order: X rotation, height percent, Y rotation,
		/// depth percent, the RAngAx flag and perspective. RAngAx is the only one of these saved
		/// through the overload that takes "c".
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_View3D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.RotX != null)
				instance.RotX.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/rotX");

			if (instance.HPercent != null)
				instance.HPercent.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/hPercent");

			if (instance.RotY != null)
				instance.RotY.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/rotY");

			if (instance.DepthPercent != null)
				instance.DepthPercent.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/depthPercent");

			if (instance.RAngAx != null)
				instance.RAngAx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/rAngAx", "c");

			if (instance.Perspective != null)
				instance.Perspective.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/perspective");

			writer.WriteEndElement();
		}
		/// <summary>
		/// Uses the same Write-then-close pattern, here for the X rotation value.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_RotX instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_RotX.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Uses the same Write-then-close pattern, here for the height percent value.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_HPercent instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_HPercent.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Uses the same Write-then-close pattern, here for the Y rotation value.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_RotY instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_RotY.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Uses the same Write-then-close pattern, here for the depth percent value.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DepthPercent instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_DepthPercent.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Uses the same Write-then-close pattern, here for the perspective value.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Perspective instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_Perspective.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes a radar chart group: style, vary-colors flag, each series in list order, data
		/// labels, then axis ids. This group has no Group property, so its series and labels are
		/// saved directly here.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_RadarChart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.RadarStyle != null)
				instance.RadarStyle.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/radarStyle");

			if (instance.VaryColors != null)
				instance.VaryColors.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/varyColors", "c");

			if (instance.Ser != null)
			{
				foreach (CT_RadarSer radarSer in instance.Ser)
				{
					radarSer.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/ser");
				}
			}

			if (instance.DLbls != null)
				instance.DLbls.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");

			if (instance.AxId != null)
			{
				foreach (Infragistics.Documents.Excel.Serialization.XLSX.CT_UnsignedInt axId in instance.AxId)
				{
					axId.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/axId", "c");
				}
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Uses the same Write-then-close pattern, here for the radar style value.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_RadarStyle instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_RadarStyle.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes one radar series in this order: group children, marker, per-point overrides, data
		/// labels, categories and values.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_RadarSer instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			if (instance.Marker != null)
				instance.Marker.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/marker");

			// Each data-point override becomes its own dPt element, in list order. A null list
			// writes none.
			if (instance.DPt != null)
			{
				foreach (CT_DPt dPt in instance.DPt)
				{
					dPt.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dPt");
				}
			}

			if (instance.DLbls != null)
				instance.DLbls.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");

			if (instance.Cat != null)
				instance.Cat.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/cat");

			if (instance.Val != null)
				instance.Val.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/val");

			writer.WriteEndElement();

		}

		/// <summary>
		/// Writes a bubble chart group: vary-colors flag, each series, data labels, then the bubble
		/// options (Bubble3D, BubbleScale, ShowNegBubbles, SizeRepresents), and finally the axis
		/// ids.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_BubbleChart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.VaryColors != null)
				instance.VaryColors.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/varyColors", "c");

			if (instance.Ser != null)
			{
				foreach (CT_BubbleSer bubbleSer in instance.Ser)
				{
					bubbleSer.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/ser");
				}
			}

			if (instance.DLbls != null)
				instance.DLbls.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");

			if (instance.Bubble3D != null)
				instance.Bubble3D.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/bubble3D", "c");

			if (instance.BubbleScale != null)
				instance.BubbleScale.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/bubbleScale");

			if (instance.ShowNegBubbles != null)
				instance.ShowNegBubbles.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/showNegBubbles", "c");

			if (instance.SizeRepresents != null)
				instance.SizeRepresents.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/sizeRepresents");

			if (instance.AxId != null)
			{
				foreach (Infragistics.Documents.Excel.Serialization.XLSX.CT_UnsignedInt axId in instance.AxId)
				{
					axId.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/axId", "c");
				}
			}
			writer.WriteEndElement();
		}
		/// <summary>
		/// Writes one bubble series in schema order: group children, invert flag, data points, data
		/// labels, trendlines and error bars, then x values, y values, bubble sizes and the
		/// bubble3D flag.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_BubbleSer instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			if (instance.InvertIfNegative != null)
				instance.InvertIfNegative.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/invertIfNegative", "c");

			if (instance.DPt != null)
			{
				foreach (CT_DPt dPt in instance.DPt)
				{
					dPt.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dPt");
				}
			}

			if (instance.DLbls != null)
				instance.DLbls.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");

			// Each trendline becomes its own trendline element, in list order.
			if (instance.Trendline != null)
			{
				foreach (CT_Trendline trendline in instance.Trendline)
				{
					trendline.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/trendline");
				}
			}

			// Each error-bar entry is written in list order.
			if (instance.ErrBars != null && instance.ErrBars.Count > 0)
			{
				foreach (var errBars in instance.ErrBars)
				{
					errBars.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/errBars");
				}
			}

			// XVal, YVal and BubbleSize are each saved through their own type's Save. A null one
			// is simply absent from the series.
			if (instance.XVal != null)
				instance.XVal.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/xVal");

			if (instance.YVal != null)
				instance.YVal.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/yVal");

			if (instance.BubbleSize != null)
				instance.BubbleSize.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/bubbleSize");

			if (instance.Bubble3D != null)
				instance.Bubble3D.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/bubble3D", "c");

			writer.WriteEndElement();
		}

		/// <summary>
		/// Uses the same Write-then-close pattern, here for the bubble scale value.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_BubbleScale instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_BubbleScale.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Uses the same Write-then-close pattern, here for the SizeRepresents value.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_SizeRepresents instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_SizeRepresents.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes a surface chart group holding only the group children and the axis ids.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_SurfaceChart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			if (instance.AxId != null)
			{
				foreach (Infragistics.Documents.Excel.Serialization.XLSX.CT_UnsignedInt axId in instance.AxId)
				{
					axId.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/axId", "c");
				}
			}

			writer.WriteEndElement();
		}
		/// <summary>
		/// Writes one surface series: group children first, then categories and values.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_SurfaceSer instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			if (instance.Cat != null)
				instance.Cat.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/cat");

			if (instance.Val != null)
				instance.Val.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/val");

			writer.WriteEndElement();
		}
		/// <summary>
		/// Writes a 3D bar group in this order: group children, gap width, gap depth, shape, then
		/// the axis ids.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Bar3DChart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			if (instance.GapWidth != null)
				instance.GapWidth.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/gapWidth");

			if (instance.GapDepth != null)
				instance.GapDepth.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/gapDepth");

			if (instance.Shape != null)
				instance.Shape.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/shape");

			if (instance.AxId != null)
			{
				foreach (Infragistics.Documents.Excel.Serialization.XLSX.CT_UnsignedInt axId in instance.AxId)
				{
					axId.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/axId", "c");
				}
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes a 3D line group: group children, gap depth, then the axis ids.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Line3DChart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			if (instance.GapDepth != null)
				instance.GapDepth.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/gapDepth");

			if (instance.AxId != null)
			{
				foreach (Infragistics.Documents.Excel.Serialization.XLSX.CT_UnsignedInt axId in instance.AxId)
				{
					axId.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/axId", "c");
				}
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes a 3D pie group containing only the group children. When Group is null, the
		/// pie3DChart element is written empty.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Pie3DChart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes a 3D surface group holding only the group children and the axis ids.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Surface3DChart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			if (instance.AxId != null)
			{
				foreach (Infragistics.Documents.Excel.Serialization.XLSX.CT_UnsignedInt axId in instance.AxId)
				{
					axId.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/axId", "c");
				}
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes an of-pie group. Here OfPieType comes before the group children. It is followed
		/// by gap width, split type, split position, second pie size and each series-lines entry.
		/// No axis ids are written.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_OfPieChart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.OfPieType != null)
				instance.OfPieType.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/ofPieType");

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			if (instance.GapWidth != null)
				instance.GapWidth.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/gapWidth");

			if (instance.SplitType != null)
				instance.SplitType.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/splitType");

			// SplitPos uses the Save overload with an extra argument, passed as null, just as X,
			// Y, W and H do in the manual layout.
			if (instance.SplitPos != null)
				instance.SplitPos.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/splitPos", null);

			if (instance.SecondPieSize != null)
				instance.SecondPieSize.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/secondPieSize");

			if (instance.SerLines != null)
			{
				foreach (CT_ChartLines serLines in instance.SerLines)
				{
					serLines.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/serLines");
				}
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Uses the same Write-then-close pattern, here for the of-pie type value.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_OfPieType instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_OfPieType.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Uses the same Write-then-close pattern, here for the split type value.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_SplitType instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_SplitType.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Writes a 3D area group: group children, gap depth, then the axis ids.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Area3DChart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			if (instance.GapDepth != null)
				instance.GapDepth.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/gapDepth");

			if (instance.AxId != null)
			{
				foreach (Infragistics.Documents.Excel.Serialization.XLSX.CT_UnsignedInt axId in instance.AxId)
				{
					axId.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/axId", "c");
				}
			}

			writer.WriteEndElement();
		}
		/// <summary>
		/// Uses the same Write-then-close pattern, here for the second pie size value.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_SecondPieSize instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_SecondPieSize.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Writes a stock chart group: each series (typed as CT_LineSer), data labels, drop lines,
		/// high-low lines, up-down bars, axis ids and the extension list. It has no Group property,
		/// so each series is saved directly in list order.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_StockChart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Ser != null)
			{
				foreach (CT_LineSer ser in instance.Ser)
				{
					ser.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/ser");
				}
			}

			if (instance.DLbls != null)
				instance.DLbls.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");

			if (instance.DropLines != null)
				instance.DropLines.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dropLines");

			if (instance.HiLowLines != null)
				instance.HiLowLines.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/hiLowLines");

			if (instance.UpDownBars != null)
				instance.UpDownBars.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/upDownBars");

			if (instance.AxId != null)
			{
				foreach (Infragistics.Documents.Excel.Serialization.XLSX.CT_UnsignedInt axID in instance.AxId)
				{
					axID.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/axId", "c");
				}
			}

			// The extension list is saved by calling ChartExExtensions.Save statically with the
			// model as the first argument.
			if (instance.ExtLst != null)
				Serialization.XLSX.DML.ChartEx.ChartExExtensions.Save(instance.ExtLst, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/extLst");

			writer.WriteEndElement();
		}
		/// <summary>
		/// Writes the up-down bars element: gap width, up bars, down bars, then the extension list,
		/// each optional.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_UpDownBars instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.GapWidth != null)
				instance.GapWidth.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/gapWidth");

			if (instance.UpBars != null)
				instance.UpBars.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/upBars");

			if (instance.DownBars != null)
				instance.DownBars.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/downBars");

			if (instance.ExtLst != null)
				Serialization.XLSX.DML.ChartEx.ChartExExtensions.Save(instance.ExtLst, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/extLst");

			writer.WriteEndElement();
		}
		/// <summary>
		/// Writes a CT_UpDownBar element holding only shape properties. When SpPr is null the
		/// element is empty.
		/// </summary>
		public static void Save(this Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_UpDownBar instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.SpPr != null)
				Serialization.XLSX.DML.DMLExtensions.Save(instance.SpPr, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

			writer.WriteEndElement();
		}
	}
    
    #endregion // Save

}
