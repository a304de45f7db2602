/*
 * Turns a tree of chart-extension part objects into XML, and converts between the file's
 * enumerations and the chart model's enumerations. Each Save overload writes one element and then
 * calls the Save for each child, so one call on the chart space root walks the whole tree depth
 * first through the one shared writer. Every method closes the element it opened before it
 * returns, which keeps start and end tags balanced. Children come out in the order of the null
 * checks, and a null child is left out. The InitializeFrom methods work the other way: they fill
 * axis part objects from a chart model before those objects are saved.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Serialization.Excel2007;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	/// Holds only extension methods. The compiler picks the Save overload from each child's
	/// declared type: a single object, a list or a string. That choice decides whether a wrapper
	/// element is written and whether an empty collection writes anything.
	/// </summary>
	internal static class ChartExExtensions
	{
		/// <summary>
		/// Root of the save walk. It opens the chart space element with the cx prefix and declares
		/// the DrawingML main namespace on it, so that namespace is in scope for the shape and text
		/// properties nested below. It then writes the data, chart, shape properties, text
		/// properties, colour-map override, format overrides, print settings and extensions.
		/// </summary>
		public static void Save(this CT_ChartSpaceEx instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "cx");
			writer.WriteNamespaceDeclaration(DrawingMLMain.Instance, false);

			// The order of these checks is the order of the child elements in the file. Moving one
			// check moves its element relative to its siblings.
			if (instance.ChartData != null)
				Save(instance.ChartData, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/chartData");
			if (instance.Chart != null)
				Save(instance.Chart, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/chart");
			if (instance.SpPr != null)
				instance.SpPr.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/spPr");
			if (instance.TxPr != null)
				instance.TxPr.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/txPr");
			if (instance.ClrMapOvr != null)
				Save(instance.ClrMapOvr, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/clrMapOvr");
			if (instance.FmtOvrs != null)
				Save(instance.FmtOvrs, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/fmtOvrs");
			if (instance.PrintSettings != null)
				Save(instance.PrintSettings, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/printSettings");
			if (instance.ExtLst != null)
				Save(instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst");
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the data container: an optional external data link, then the data blocks, then
		/// extensions. Data is handed to the data-block list overload, which writes one data
		/// element per entry with no extra wrapper. A null or empty list adds nothing.
		/// </summary>
		public static void Save(this CT_ChartData instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "cx");

			if (instance.ExternalData != null)
				instance.ExternalData.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/externalData");
			if (instance.Data != null)
				Save(instance.Data, partManager, saveManager, writer);
			if (instance.ExtLst != null)
				Save(instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst");
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the chart element with its title, plot area, legend and extensions in that order.
		/// Each child is optional. A chart that holds only a plot area writes a chart element with
		/// a single plotArea child.
		/// </summary>
		public static void Save(this CT_ChartEx instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "cx");

			if (instance.Title != null)
				Save(instance.Title, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/title");
			if (instance.PlotArea != null)
				Save(instance.PlotArea, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/plotArea");
			if (instance.Legend != null)
				Save(instance.Legend, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/legend");
			if (instance.ExtLst != null)
				Save(instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst");
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// Opens the fmtOvrs element whether or not FmtOvr is set, so a null FmtOvr still leaves an
		/// empty wrapper in the file.
		/// </summary>
		public static void Save(this CT_FormatOverrides instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "cx");

			if (instance.FmtOvr != null)
				Save(instance.FmtOvr, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/fmtOvr");
			
			writer.WriteEndElement();
		}

		public static void Save(this CT_PrintSettingsEx instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
		}

		/// <summary>
		/// The static Write receives the element name and the relationship id and starts the
		/// element. The WriteEndElement at the end of this method closes it. AutoUpdate is saved
		/// through its own type's Save, with the cx prefix passed explicitly.
		/// </summary>
		public static void Save(this CT_ExternalDataEx instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_ExternalData.Write(partManager, elementName, instance.Id);

			if (instance.AutoUpdate != null)
				instance.AutoUpdate.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/autoUpdate", "cx");

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes one data block. The static Write puts the id on the element. Then at most one of
		/// the numeric dimension or the coloured string dimension follows, and then the plain
		/// string dimension. Example: with NumDim and StrDimColor both set, only numDim is written
		/// and StrDimColor is dropped. With NumDim null and both string dimensions set, two strDim
		/// elements are written, the coloured one first.
		/// </summary>
		public static void Save(this CT_Data instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_Data.Write(partManager, elementName, instance.Id);

			if (instance.NumDim != null)
				Save(instance.NumDim, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/numDim");
			else if (instance.StrDimColor != null)
				Save(instance.StrDimColor, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/strDim");
			// StrDim does not depend on the if/else above, so it is written whether or not a
			// numeric or coloured dimension came before it.
			if (instance.StrDim != null)
				Save(instance.StrDim, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/strDim");
			if (instance.ExtLst != null)
				Save(instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst");

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes a numeric dimension: the type attribute, then formula, number format and levels.
		/// Lvl goes through the numeric-level list overload, which writes one lvl element per level
		/// and nothing for an empty list. A dimension with no levels still writes its own element.
		/// </summary>
		public static void Save(this CT_NumericDimension instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_NumericDimension.Write(partManager, elementName, instance.Type);

			if (instance.F != null)
				Save(instance.F, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/f");
			if (instance.Nf != null)
				Save(instance.Nf, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/nf");
			if (instance.Lvl != null)
				Save(instance.Lvl, partManager, saveManager, writer);
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// Same shape as the numeric dimension, but Lvl goes to the string-level list overload.
		/// Each string level whose point list is empty is skipped there entirely.
		/// </summary>
		public static void Save(this CT_StringDimension instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_StringDimension.Write(partManager, elementName, instance.Type);

			if (instance.F != null)
				Save(instance.F, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/f");
			if (instance.Nf != null)
				Save(instance.Nf, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/nf");
			if (instance.Lvl != null)
				Save(instance.Lvl, partManager, saveManager, writer);
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// The static Write takes the direction before the element name, unlike most Write calls in
		/// this class. The formula text then becomes the element's text content.
		/// </summary>
		public static void Save(this CT_Formula instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_Formula.Write(partManager, instance.Dir, elementName);

			writer.WriteValue(instance.Value);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes one string point: Idx becomes the attribute and Value becomes the text content.
		/// </summary>
		public static void Save(this CT_StringValue instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_StringValue.Write(partManager, instance.Idx, elementName);

			writer.WriteValue(instance.Value);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes one numeric point. The value is formatted with the invariant culture, so the
		/// decimal separator is always a period. For example, 1234.5 is written as "1234.5" even
		/// under a culture that would show "1234,5".
		/// </summary>
		public static void Save(this CT_NumericValue instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_NumericValue.Write(partManager, instance.Idx, elementName);

			writer.WriteValue(instance.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes a numeric level: format code, name and point count attributes, then one pt
		/// element per point in list order. PtCount is written as stored, separately from the
		/// number of points that follow. A null point list still writes the lvl element, with no
		/// children.
		/// </summary>
		public static void Save(this CT_NumericLevel instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_NumericLevel.Write(partManager, elementName, instance.FormatCode, instance.Name, instance.PtCount);

			if (instance.Pt != null)
			{
				foreach (var val in instance.Pt)
				{
					Save(val, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/pt");
				}
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the chart title: alignment, overlay and position go on the element, then text,
		/// shape properties, text properties and extensions follow. SpPr and TxPr use their own
		/// types' Save methods, which receive the chartex element names passed here.
		/// </summary>
		public static void Save(this CT_ChartTitle instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_ChartTitle.Write(partManager, elementName, instance.Align, instance.Overlay, instance.Pos);

			if (instance.Tx != null)
				Save(instance.Tx, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/tx");
			if (instance.SpPr != null)
				instance.SpPr.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/spPr");
			if (instance.TxPr != null)
				instance.TxPr.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/txPr");
			if (instance.ExtLst != null)
				Save(instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst");

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the plot area: first the region that holds the series, then every axis in list
		/// order, then shape properties and extensions. Each axis becomes a separate axis element
		/// directly under plotArea, with no wrapper.
		/// </summary>
		public static void Save(this CT_PlotAreaEx instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "cx");

			if (instance.PlotAreaRegion != null)
				Save(instance.PlotAreaRegion, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/plotAreaRegion");
			if (instance.Axes != null && instance.Axes.Count > 0)
			{
				foreach (var val in instance.Axes)
				{
					Save(val, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/axis");
				}
			}
			if (instance.SpPr != null)
				instance.SpPr.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/spPr");
			if (instance.ExtLst != null)
				Save(instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst");
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the legend with alignment, overlay and position attributes. ToLegendPosition and
		/// FromLegendPosition below convert between that side-and-alignment pair and the model's
		/// single legend position.
		/// </summary>
		public static void Save(this CT_LegendEx instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_LegendEx.Write(partManager, elementName, instance.Align, instance.Overlay, instance.Pos);

			if (instance.SpPr != null)
				instance.SpPr.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/spPr");
			if (instance.TxPr != null)
				instance.TxPr.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/txPr");
			if (instance.ExtLst != null)
				Save(instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst");

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes a text element that can hold both a data reference (txData) and rich text, in
		/// that order. To_CT_Tx below carries over only the rich part.
		/// </summary>
		public static void Save(this CT_Text instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "cx");

			if (instance.TxData != null)
				Save(instance.TxData, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/txData");
			if (instance.Rich != null)
				instance.Rich.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/rich");
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes txData with the formula child first and the value child second. Each is optional
		/// and each is written by the overload that matches its type.
		/// </summary>
		public static void Save(this CT_TextData instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "cx");

			if (instance.F != null)
				Save(instance.F, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/f");
			if (instance.V != null)
				Save(instance.V, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/v");
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the plot area region: the plot surface, then one series element per entry of
		/// Series in order, then extensions. A null or empty series list writes no series elements.
		/// </summary>
		public static void Save(this CT_PlotAreaRegion instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "cx");

			if (instance.PlotSurface != null)
				Save(instance.PlotSurface, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/plotSurface");
			if (instance.Series != null)
			{
				foreach (var val in instance.Series)
				{
					Save(val, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/series");
				}
			}
			if (instance.ExtLst != null)
				Save(instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst");
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes one axis. Id and the hidden flag go on the element, then the children follow in a
		/// fixed sequence from scaling to extensions. InitializeFrom below fills either CatScaling
		/// or ValScaling, never both, so an axis built there writes exactly one scaling element.
		/// </summary>
		public static void Save(this CT_Axis instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_Axis.Write(partManager, elementName, instance.Hidden, instance.Id);

			if (instance.CatScaling != null)
				Save(instance.CatScaling, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/catScaling");
			if (instance.ValScaling != null)
				Save(instance.ValScaling, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/valScaling");
			if (instance.Title != null)
				Save(instance.Title, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/title");
			if (instance.Units != null)
				Save(instance.Units, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/units");
			if (instance.MajorGridlines != null)
				Save(instance.MajorGridlines, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/majorGridlines");
			if (instance.MinorGridlines != null)
				Save(instance.MinorGridlines, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/minorGridlines");
			if (instance.MajorTickMarks != null)
				Save(instance.MajorTickMarks, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/majorTickMarks");
			if (instance.MinorTickMarks != null)
				Save(instance.MinorTickMarks, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/minorTickMarks");
			if (instance.TickLabels != null)
				Save(instance.TickLabels, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/tickLabels");
			if (instance.NumFmt != null)
				Save(instance.NumFmt, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/numFmt");
			if (instance.SpPr != null)
				instance.SpPr.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/spPr");
			if (instance.TxPr != null)
				instance.TxPr.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/txPr");
			if (instance.ExtLst != null)
				Save(instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst");

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes an axis title. It has no attributes, so the element is opened directly and only
		/// tx, spPr, txPr and extLst can follow.
		/// </summary>
		public static void Save(this CT_AxisTitle instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, null);

			if (instance.Tx != null)
				Save(instance.Tx, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/tx");
			if (instance.SpPr != null)
				instance.SpPr.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/spPr");
			if (instance.TxPr != null)
				instance.TxPr.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/txPr");
			if (instance.ExtLst != null)
				Save(instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst");

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the plot surface, which holds only shape properties and extensions.
		/// </summary>
		public static void Save(this CT_PlotSurface instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "cx");

			if (instance.SpPr != null)
				instance.SpPr.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/spPr");
			if (instance.ExtLst != null)
				Save(instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst");
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes one series. Format index, hidden flag, owner index, unique id and layout id go on
		/// the element, then the children follow. The data-point loop writes one dataPt per entry
		/// in list order. AxisIds goes to the axis-id list overload, which writes one axisId
		/// element per id with no wrapper and nothing for an empty list.
		/// </summary>
		public static void Save(this CT_Series instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_Series.Write(partManager, elementName, instance.FormatIdx, instance.Hidden, instance.OwnerIdx, instance.UniqueId, instance.LayoutId);

			if (instance.Tx != null)
				Save(instance.Tx, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/tx");
			if (instance.SpPr != null)
				instance.SpPr.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/spPr");
			if (instance.ValueColors != null)
				Save(instance.ValueColors, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/valueColors");
			if (instance.ValueColorPositions != null)
				Save(instance.ValueColorPositions, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/valueColorPositions");
			if (instance.DataPoints != null)
			{
				foreach (var val in instance.DataPoints)
				{
					Save(val, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/dataPt");
				}
			}
			if (instance.DataLabels != null)
				Save(instance.DataLabels, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/dataLabels");
			if (instance.DataId != null)
				Save(instance.DataId, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/dataId");
			if (instance.LayoutPr != null)
				Save(instance.LayoutPr, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/layoutPr");
			if (instance.AxisIds != null)
				Save(instance.AxisIds, partManager, saveManager, writer);
			if (instance.ExtLst != null)
				Save(instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst");

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the minimum, middle and maximum colours, each through its own colour type's Save.
		/// Any subset may be present; the missing ones are left out.
		/// </summary>
		public static void Save(this CT_ValueColors instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "cx");

			if (instance.MinColor != null)
				instance.MinColor.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/minColor");
			if (instance.MidColor != null)
				instance.MidColor.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/midColor");
			if (instance.MaxColor != null)
				instance.MaxColor.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/maxColor");
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the colour positions with a count attribute taken from the instance, then the
		/// min, mid and max positions. For example, Count 2 with only Min and Max set writes count
		/// 2 followed by min and max elements.
		/// </summary>
		public static void Save(this CT_ValueColorPositions instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_ValueColorPositions.Write(partManager, elementName, instance.Count);

			if (instance.Min != null)
				Save(instance.Min, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/min");
			if (instance.Mid != null)
				Save(instance.Mid, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/mid");
			if (instance.Max != null)
				Save(instance.Max, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/max");
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes formatting for one data point, selected by the Idx attribute. Only shape
		/// properties and extensions follow.
		/// </summary>
		public static void Save(this CT_DataPoint instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_DataPoint.Write(partManager, elementName, instance.Idx);

			if (instance.SpPr != null)
				instance.SpPr.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/spPr");
			if (instance.ExtLst != null)
				Save(instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst");

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the series-wide label settings first: position, number format, shape and text
		/// properties, visibility and separator. Then it writes one dataLabel per per-point
		/// override and one dataLabelHidden per hidden point, and finally extensions. Both
		/// per-point lists are skipped when null or empty.
		/// </summary>
		public static void Save(this CT_DataLabels instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_DataLabels.Write(partManager, elementName, instance.Pos);

			if (instance.NumFmt != null)
				Save(instance.NumFmt, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/numFmt");
			if (instance.SpPr != null)
				instance.SpPr.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/spPr");
			if (instance.TxPr != null)
				instance.TxPr.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/txPr");
			if (instance.Visibility != null)
				Save(instance.Visibility, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/visibility");
			if (instance.Separator != null)
				Save(instance.Separator, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/separator");
			if (instance.DataLabels != null && instance.DataLabels.Count > 0)
			{
				foreach (var val in instance.DataLabels)
				{
					Save(val, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/dataLabel");
				}
			}
			if (instance.HiddenDataLabels != null && instance.HiddenDataLabels.Count > 0)
			{
				foreach (var val in instance.HiddenDataLabels)
				{
					Save(val, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/dataLabelHidden");
				}
			}
			if (instance.ExtLst != null)
				Save(instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst");

			writer.WriteEndElement();
		}

		/// <summary>
		/// The element has only the val attribute and no children.
		/// </summary>
		public static void Save(this CT_DataId instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_DataId.Write(partManager, elementName, instance.Val);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the series layout properties in a fixed order, and any subset can be present.
		/// Example: with only Binning and Visibility set, the output is visibility followed by
		/// binning, because visibility is checked first.
		/// </summary>
		public static void Save(this CT_SeriesLayoutProperties instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "cx");

			if (instance.ParentLabelLayout != null)
				Save(instance.ParentLabelLayout, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/parentLabelLayout");
			if (instance.RegionLabelLayout != null)
				Save(instance.RegionLabelLayout, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/regionLabelLayout");
			if (instance.Visibility != null)
				Save(instance.Visibility, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/visibility");
			if (instance.Aggregation != null)
				Save(instance.Aggregation, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/aggregation");
			if (instance.Binning != null)
				Save(instance.Binning, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/binning");
			if (instance.Geography != null)
				Save(instance.Geography, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geography");
			if (instance.Statistics != null)
				Save(instance.Statistics, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/statistics");
			if (instance.Subtotals != null)
				Save(instance.Subtotals, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/subtotals");
			if (instance.ExtLst != null)
				Save(instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst");
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// Five visibility flags go on the element as attributes, and there are no children.
		/// </summary>
		public static void Save(this CT_SeriesElementVisibilities instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_SeriesElementVisibilities.Write(partManager, elementName, instance.ConnectorLines, instance.MeanLine, instance.MeanMarker, instance.Nonoutliers, instance.Outliers);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes an end position. ExtremeValue, Number and Percent are each checked, so the file
		/// gets whichever are set, in that order. The middle position below has no extreme-value
		/// option.
		/// </summary>
		public static void Save(this CT_ValueColorEndPosition instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "cx");

			if (instance.ExtremeValue != null)
				Save(instance.ExtremeValue, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extremeValue");
			if (instance.Number != null)
				Save(instance.Number, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/number");
			if (instance.Percent != null)
				Save(instance.Percent, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/percent");
			
			writer.WriteEndElement();
		}

		public static void Save(this CT_ValueColorMiddlePosition instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "cx");

			if (instance.Number != null)
				Save(instance.Number, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/number");
			if (instance.Percent != null)
				Save(instance.Percent, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/percent");
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// No member of the instance is read, so only the presence of the element reaches the file.
		/// </summary>
		public static void Save(this CT_ExtremeValueColorPosition instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "cx");

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the numeric colour position as its val attribute, with no children.
		/// </summary>
		public static void Save(this CT_NumberColorPosition instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_NumberColorPosition.Write(partManager, elementName, instance.Val);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the percentage colour position as its val attribute, with no children.
		/// </summary>
		public static void Save(this CT_PercentageColorPosition instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_PercentageColorPosition.Write(partManager, elementName, instance.Val);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Format code and the source-linked flag go on the element as attributes. An axis filled
		/// by InitializeFrom always has this set from its tick-label number format.
		/// </summary>
		public static void Save(this CT_NumberFormat instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_NumberFormat.Write(partManager, elementName, instance.SourceLinked, instance.FormatCode);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Category name, series name and value visibility flags go on the element as attributes.
		/// </summary>
		public static void Save(this CT_DataLabelVisibilities instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_DataLabelVisibilities.Write(partManager, elementName, instance.CategoryName, instance.SeriesName, instance.Value);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes a string as the text content of an element with the cx prefix. Any child whose
		/// declared type is string comes here, and the string list overload also calls this once
		/// per item.
		/// </summary>
		public static void Save(this string instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "cx");

			writer.WriteValue(instance);
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// Takes the same children as the series-wide data labels, without the nested lists. The
		/// static Write receives both the position and the index of the point the override applies
		/// to.
		/// </summary>
		public static void Save(this CT_DataLabel instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_DataLabel.Write(partManager, elementName, instance.Pos, instance.Idx);

			if (instance.NumFmt != null)
				Save(instance.NumFmt, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/numFmt");
			if (instance.SpPr != null)
				instance.SpPr.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/spPr");
			if (instance.TxPr != null)
				instance.TxPr.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/txPr");
			if (instance.Visibility != null)
				Save(instance.Visibility, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/visibility");
			if (instance.Separator != null)
				Save(instance.Separator, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/separator");
			if (instance.ExtLst != null)
				Save(instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst");

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes only the index of a point whose label is hidden.
		/// </summary>
		public static void Save(this CT_DataLabelHidden instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_DataLabelHidden.Write(partManager, elementName, instance.Idx);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the parent label layout value as the val attribute. ToParentLabelLayout and
		/// To_ST_ParentLabelLayout below convert it to and from the model.
		/// </summary>
		public static void Save(this CT_ParentLabelLayout instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_ParentLabelLayout.Write(partManager, elementName, instance.Val);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the region label layout value as the val attribute. To_GeographicMapLabels and
		/// To_ST_RegionLabelLayout below convert it to and from the model.
		/// </summary>
		public static void Save(this CT_RegionLabelLayout instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_RegionLabelLayout.Write(partManager, elementName, instance.Val);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes an empty aggregation element. No member of the instance is read.
		/// </summary>
		public static void Save(this CT_Aggregation instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "cx");

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the interval-closed side, overflow and underflow as attributes, then bin size and
		/// bin count as children. Both children are saved with the cx prefix passed explicitly to
		/// their own Save.
		/// </summary>
		public static void Save(this CT_Binning instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_Binning.Write(partManager, elementName, instance.IntervalClosed, instance.Overflow, instance.Underflow);

			if (instance.BinSize != null)
				instance.BinSize.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/binSize", "cx");
			if (instance.BinCount != null)
				instance.BinCount.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/binCount", "cx");

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the map settings as attributes: projection, viewed region, attribution, culture
		/// language and culture region. The cached geographic data follows as a geoCache child.
		/// </summary>
		public static void Save(this CT_Geography instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_Geography.Write(partManager, elementName, instance.ProjectionType, instance.ViewedRegionType, instance.Attribution, instance.CultureLanguage, instance.CultureRegion);

			if (instance.GeoCache != null)
				Save(instance.GeoCache, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geoCache");

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the quartile method as the only attribute.
		/// </summary>
		public static void Save(this CT_Statistics instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_Statistics.Write(partManager, elementName, instance.QuartileMethod);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes one idx element per subtotal index, in list order. Each raw index is wrapped in a
		/// temporary CT_UnsignedInt so that type's Save can format it. For example, Idx {2, 5}
		/// writes two idx elements holding 2 and 5. A null list leaves the subtotals element empty.
		/// </summary>
		public static void Save(this CT_Subtotals instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "cx");

			if (instance.Idx != null)
			{
				foreach (var val in instance.Idx)
				{
					var temp = new CT_UnsignedInt { Val = val };
					temp.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/idx", "cx");
				}
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the cache provider as an attribute, then the binary child before the clear child.
		/// </summary>
		public static void Save(this CT_GeoCache instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_GeoCache.Write(partManager, elementName, instance.Provider);

			if (instance.Binary != null)
				Save(instance.Binary, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/binary");
			if (instance.Clear != null)
				Save(instance.Clear, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/clear");

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes up to four groups of cached geographic lookup results. Each property is handed to
		/// the list overload of its type, which writes its own plural wrapper and one result
		/// element per entry, and writes nothing when its list is null or empty.
		/// </summary>
		public static void Save(this CT_Clear instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "cx");

			if (instance.GeoLocationQueryResults != null)
				Save(instance.GeoLocationQueryResults, partManager, saveManager, writer);
			if (instance.GeoDataEntityQueryResults != null)
				Save(instance.GeoDataEntityQueryResults, partManager, saveManager, writer);
			if (instance.GeoDataPointToEntityQueryResults != null)
				Save(instance.GeoDataPointToEntityQueryResults, partManager, saveManager, writer);
			if (instance.GeoChildEntitiesQueryResults != null)
				Save(instance.GeoChildEntitiesQueryResults, partManager, saveManager, writer);

			writer.WriteEndElement();
		}

		/// <summary>
		/// This overload and the three after it share one shape: open the element named by the
		/// caller, hand the inner result list to its list overload, then close.
		/// </summary>
		public static void Save(this CT_GeoLocationQueryResults instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "cx");

			if (instance.GeoLocationQueryResult != null)
			{
				Save(instance.GeoLocationQueryResult, partManager, saveManager, writer);
			}

			writer.WriteEndElement();
		}

		public static void Save(this CT_GeoDataEntityQueryResults instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "cx");

			if (instance.GeoDataEntityQueryResult != null)
			{
				Save(instance.GeoDataEntityQueryResult, partManager, saveManager, writer);
			}

			writer.WriteEndElement();
		}

		public static void Save(this CT_GeoDataPointToEntityQueryResults instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "cx");

			if (instance.GeoDataPointToEntityQueryResult != null)
			{
				Save(instance.GeoDataPointToEntityQueryResult, partManager, saveManager, writer);
			}

			writer.WriteEndElement();
		}

		public static void Save(this CT_GeoChildEntitiesQueryResults instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "cx");

			if (instance.GeoChildEntitiesQueryResult != null)
			{
				Save(instance.GeoChildEntitiesQueryResult, partManager, saveManager, writer);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes one location lookup result: the query first, then the locations it returned.
		/// </summary>
		public static void Save(this CT_GeoLocationQueryResult instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "cx");

			if (instance.GeoLocationQuery != null)
				Save(instance.GeoLocationQuery, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geoLocationQuery");
			if (instance.GeoLocations != null)
				Save(instance.GeoLocations, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geoLocations");
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the query fields as attributes: two administrative districts, country or region,
		/// postal code and entity type.
		/// </summary>
		public static void Save(this CT_GeoLocationQuery instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_GeoLocationQuery.Write(partManager, elementName, instance.AdminDistrict1, instance.AdminDistrict2, instance.CountryRegion, instance.PostalCode, instance.EntityType);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Wraps a single geoLocation child. The wrapper is written even when that child is null.
		/// </summary>
		public static void Save(this CT_GeoLocations instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "cx");

			if (instance.GeoLocation != null)
				Save(instance.GeoLocation, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geoLocation");
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes latitude, longitude, entity name and entity type as attributes, then an optional
		/// address child.
		/// </summary>
		public static void Save(this CT_GeoLocation instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_GeoLocation.Write(partManager, elementName, instance.Latitude, instance.Longitude, instance.EntityName, instance.EntityType);

			if (instance.Address != null)
				Save(instance.Address, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/address");

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes all seven address fields as attributes, with no children.
		/// </summary>
		public static void Save(this CT_Address instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_Address.Write(partManager, elementName, instance.Address1, instance.AdminDistrict1, instance.AdminDistrict2, instance.CountryRegion, instance.IsoCountryCode, instance.Locality, instance.PostalCode);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes one entity lookup result: the entity query, then the geographic data found for
		/// it.
		/// </summary>
		public static void Save(this CT_GeoDataEntityQueryResult instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "cx");

			if (instance.GeoDataEntityQuery != null)
				Save(instance.GeoDataEntityQuery, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataEntityQuery");
			if (instance.GeoData != null)
				Save(instance.GeoData, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geoData");
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the entity id and entity type as attributes.
		/// </summary>
		public static void Save(this CT_GeoDataEntityQuery instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_GeoDataEntityQuery.Write(partManager, elementName, instance.EntityId, instance.EntityType);

			writer.WriteEndElement();
		}

		public static void Save(this CT_GeoData instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_GeoData.Write(partManager, elementName, instance.East, instance.EntityId, instance.EntityName, instance.North, instance.South, instance.West);

			if (instance.GeoPolygons != null)
				Save(instance.GeoPolygons, partManager, saveManager, writer);
			if (instance.Copyrights != null)
				Save(instance.Copyrights, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/copyright", "http://schemas.microsoft.com/office/drawing/2014/chartex/copyrights", "cx");

			writer.WriteEndElement();
		}

		/// <summary>
		/// A null or empty polygon list writes nothing, not even the wrapper. Otherwise the polygon
		/// list overload writes the geoPolygons wrapper itself, with one geoPolygon per entry.
		/// </summary>
		public static void Save(this CT_GeoPolygons instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName = "http://schemas.microsoft.com/office/drawing/2014/chartex/geoPolygons")
		{
			var list = instance.GeoPolygon;
			if (list == null || list.Count == 0)
				return;
			Save(list, partManager, saveManager, writer);
		}

		public static void Save(this CT_Copyrights instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "cx");

			if (instance.Copyright != null)
				Save(instance.Copyright, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/copyright", null, null);
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the point count, ring data and polygon id as attributes, with no children.
		/// </summary>
		public static void Save(this CT_GeoPolygon instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_GeoPolygon.Write(partManager, elementName, instance.NumPoints, instance.PcaRings, instance.PolygonId);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the data-point query first and the entity query second; each is optional.
		/// </summary>
		public static void Save(this CT_GeoDataPointToEntityQueryResult instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "cx");

			if (instance.GeoDataPointQuery != null)
				Save(instance.GeoDataPointQuery, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataPointQuery");
			if (instance.GeoDataPointToEntityQuery != null)
				Save(instance.GeoDataPointToEntityQuery, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataPointToEntityQuery");
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the entity type, latitude and longitude as attributes.
		/// </summary>
		public static void Save(this CT_GeoDataPointQuery instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_GeoDataPointQuery.Write(partManager, elementName, instance.EntityType, instance.Latitude, instance.Longitude);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the entity id and entity type as attributes.
		/// </summary>
		public static void Save(this CT_GeoDataPointToEntityQuery instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_GeoDataPointToEntityQuery.Write(partManager, elementName, instance.EntityId, instance.EntityType);

			writer.WriteEndElement();
		}

		/// <summary>
		/// GeoChildEntities goes to the hierarchy-entity list overload with the geoChildEntities
		/// list name and the cx prefix, so the entities get one wrapper. An empty list writes no
		/// wrapper.
		/// </summary>
		public static void Save(this CT_GeoChildEntitiesQueryResult instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "cx");

			if (instance.GeoChildEntitiesQuery != null)
				Save(instance.GeoChildEntitiesQuery, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geoChildEntitiesQuery");
			if (instance.GeoChildEntities != null)
				Save(instance.GeoChildEntities, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geoChildEntities", "cx");
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the entity id as an attribute, then one entityType element per entry of
		/// GeoChildTypes, in list order.
		/// </summary>
		public static void Save(this CT_GeoChildEntitiesQuery instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_GeoChildEntitiesQuery.Write(partManager, elementName, instance.EntityId);

			if (instance.GeoChildTypes != null)
			{
				foreach (var val in instance.GeoChildTypes)
				{
					Save(val, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/entityType");
				}
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Wraps one geoHierarchyEntity element per entry. A null list leaves the wrapper empty.
		/// </summary>
		public static void Save(this CT_GeoChildEntities instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "cx");

			if (instance.GeoHierarchyEntity != null)
			{
				foreach (var val in instance.GeoHierarchyEntity)
				{
					Save(val, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geoHierarchyEntity");
				}
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Wraps one entityType element per entry. A null list leaves the wrapper empty.
		/// </summary>
		public static void Save(this CT_GeoChildTypes instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "cx");

			if (instance.EntityType != null)
			{
				foreach (var val in instance.EntityType)
				{
					Save(val, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/entityType");
				}
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the enum value as text. ToString on an enum gives the member's identifier, so the
		/// spelling of that identifier is exactly what appears in the file.
		/// </summary>
		public static void Save(this ST_EntityType instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "cx");

			writer.WriteValue(instance.ToString());
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the entity id, name and type as attributes, with no children.
		/// </summary>
		public static void Save(this CT_GeoHierarchyEntity instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_GeoHierarchyEntity.Write(partManager, elementName, instance.EntityId, instance.EntityName, instance.EntityType);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the gap width as the only attribute. InitializeFrom stores it as a ratio, not a
		/// percentage.
		/// </summary>
		public static void Save(this CT_CategoryAxisScaling instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_CategoryAxisScaling.Write(partManager, elementName, instance.GapWidth);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the major unit, maximum, minimum and minor unit as attributes. A limit left null
		/// by InitializeFrom stands for an automatic value.
		/// </summary>
		public static void Save(this CT_ValueAxisScaling instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_ValueAxisScaling.Write(partManager, elementName, instance.MajorUnit, instance.Max, instance.Min, instance.MinorUnit);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the unit attribute, then an optional units label and extensions.
		/// </summary>
		public static void Save(this CT_AxisUnits instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_AxisUnits.Write(partManager, elementName, instance.Unit);

			if (instance.UnitsLabel != null)
				Save(instance.UnitsLabel, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/unitsLabel");
			if (instance.ExtLst != null)
				Save(instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst");
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// Gridlines carry only shape properties and extensions.
		/// </summary>
		public static void Save(this CT_Gridlines instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "cx");

			if (instance.SpPr != null)
				instance.SpPr.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/spPr");
			if (instance.ExtLst != null)
				Save(instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst");
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the tick mark type attribute. To_ST_TickMarksType below produces this value from
		/// the model.
		/// </summary>
		public static void Save(this CT_TickMarks instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_TickMarks.Write(partManager, elementName, instance.Type);

			if (instance.ExtLst != null)
				Save(instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst");

			writer.WriteEndElement();
		}

		/// <summary>
		/// Only extensions can follow. InitializeFrom always creates an empty instance, so every
		/// axis built there writes a tickLabels element.
		/// </summary>
		public static void Save(this CT_TickLabels instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "cx");

			if (instance.ExtLst != null)
				Save(instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst");
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the units label's text, shape properties, text properties and extensions.
		/// To_CT_AxisUnitsLabel fills either Tx or TxPr, not both.
		/// </summary>
		public static void Save(this CT_AxisUnitsLabel instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "cx");

			if (instance.Tx != null)
				Save(instance.Tx, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/tx");
			if (instance.SpPr != null)
				instance.SpPr.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/spPr");
			if (instance.TxPr != null)
				instance.TxPr.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/txPr");
			if (instance.ExtLst != null)
				Save(instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst");
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the index of the element being overridden, then its shape properties and
		/// extensions.
		/// </summary>
		public static void Save(this CT_FormatOverride instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_FormatOverride.Write(partManager, elementName, instance.Idx);

			if (instance.SpPr != null)
				instance.SpPr.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/spPr");
			if (instance.ExtLst != null)
				Save(instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst");

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the align-with-margins, different-first and different-odd-even flags as
		/// attributes. The six header and footer texts follow in odd, even, first order, each
		/// through the string overload.
		/// </summary>
		public static void Save(this CT_HeaderFooter instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_HeaderFooter.Write(partManager, elementName, instance.AlignWithMargins, instance.DifferentFirst, instance.DifferentOddEven);

			if (instance.OddHeader != null)
				Save(instance.OddHeader, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/oddHeader");
			if (instance.OddFooter != null)
				Save(instance.OddFooter, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/oddFooter");
			if (instance.EvenHeader != null)
				Save(instance.EvenHeader, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/evenHeader");
			if (instance.EvenFooter != null)
				Save(instance.EvenFooter, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/evenFooter");
			if (instance.FirstHeader != null)
				Save(instance.FirstHeader, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/firstHeader");
			if (instance.FirstFooter != null)
				Save(instance.FirstFooter, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/firstFooter");

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes all six margins as attributes: bottom, footer, header, left, right and top.
		/// </summary>
		public static void Save(this CT_PageMargins instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_PageMargins.Write(partManager, elementName, instance.B, instance.Footer, instance.Header, instance.L, instance.R, instance.T);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the nine page setup values as attributes, with no children.
		/// </summary>
		public static void Save(this CT_PageSetup instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_PageSetup.Write(partManager, elementName, instance.BlackAndWhite, instance.Copies, instance.Draft, instance.FirstPageNumber, instance.HorizontalDpi, instance.Orientation, instance.PaperSize, instance.UseFirstPageNumber, instance.VerticalDpi);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes only the uri attribute; no inner content is written for an extension.
		/// </summary>
		public static void Save(this CT_Extension instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_Extension.Write(partManager, elementName, instance.Uri);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Unlike the numeric level, this method returns before writing anything when there are no
		/// points. A string dimension can therefore end up with no lvl child at all.
		/// </summary>
		public static void Save(this CT_StringLevel instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			var ptList = instance.Pt;

			if (ptList == null || ptList.Count == 0)
				return;

			CT_StringLevel.Write(partManager, elementName, instance.Name, instance.PtCount);

			foreach (var val in ptList)
			{
				Save(val, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/pt");
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes all twelve colour slots as attributes. The extension list here is written in the
		/// DrawingML main namespace rather than the chartex namespace.
		/// </summary>
		public static void Save(this CT_ColorMapping instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_ColorMapping.Write(partManager, elementName, instance.Accent1, instance.Accent2, instance.Accent3, instance.Accent4, instance.Accent5, instance.Accent6, instance.Bg1, instance.Bg2, instance.FolHlink, instance.Hlink, instance.Tx1, instance.Tx2);

			if (instance.ExtLst != null)
				instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");

			writer.WriteEndElement();
		}

		/// <summary>
		/// A null or empty list writes nothing, so no empty fmtOvrs element appears. Otherwise the
		/// wrapper is written with one fmtOvr per entry.
		/// </summary>
		internal static void Save(this List<CT_FormatOverride> instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName = "http://schemas.microsoft.com/office/drawing/2014/chartex/fmtOvrs")
		{
			if (instance == null || instance.Count == 0)
				return;
			writer.WriteStartElement(elementName, "cx");
			foreach (var val in instance)
			{
				Save(val, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/fmtOvr");
			}
			writer.WriteEndElement();
		}
		/// <summary>
		/// Same rule as the format overrides: extLst is written only when there is at least one
		/// extension, each as an ext element.
		/// </summary>
		internal static void Save(this List<CT_Extension> instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName = "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst")
		{
			if (instance == null || instance.Count == 0)
				return;
			writer.WriteStartElement(elementName, "cx");
			foreach (var val in instance)
			{
				Save(val, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/ext");
			}
			writer.WriteEndElement();
		}
		/// <summary>
		/// Writes the data elements straight into the current parent with no wrapper. ChartData
		/// relies on this so the data elements sit directly under chartData.
		/// </summary>
		internal static void Save(this List<CT_Data> instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer)
		{
			if (instance == null || instance.Count == 0)
				return;
			foreach (var val in instance)
			{
				Save(val, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/data");
			}
		}
		/// <summary>
		/// Writes one lvl per numeric level, with no wrapper.
		/// </summary>
		internal static void Save(this List<CT_NumericLevel> instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer)
		{
			if (instance == null || instance.Count == 0)
				return;
			foreach (var val in instance)
			{
				Save(val, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/lvl");
			}
		}
		/// <summary>
		/// Writes one lvl per string level with no wrapper. Levels with no points produce nothing.
		/// </summary>
		internal static void Save(this List<CT_StringLevel> instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer)
		{
			if (instance == null || instance.Count == 0)
				return;
			foreach (var val in instance)
			{
				Save(val, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/lvl");
			}
		}
		/// <summary>
		/// Each axis id writes its own axisId element through its type's Save, with no wrapper.
		/// </summary>
		internal static void Save(this List<ST_AxisId> instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer)
		{
			if (instance == null || instance.Count == 0)
				return;
			foreach (var val in instance)
			{
				val.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/axisId");
			}
		}
		/// <summary>
		/// This overload and the three after it share one pattern: skip a null or empty list, open
		/// a fixed plural wrapper, write one result per entry, then close.
		/// </summary>
		internal static void Save(this List<CT_GeoLocationQueryResult> instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer)
		{
			if (instance == null || instance.Count == 0)
				return;
			writer.WriteStartElement("http://schemas.microsoft.com/office/drawing/2014/chartex/geoLocationQueryResults", "cx");
			foreach (var val in instance)
			{
				Save(val, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geoLocationQueryResult");
			}
			writer.WriteEndElement();
		}
		internal static void Save(this List<CT_GeoDataEntityQueryResult> instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer)
		{
			if (instance == null || instance.Count == 0)
				return;
			writer.WriteStartElement("http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataEntityQueryResults", "cx");
			foreach (var val in instance)
			{
				Save(val, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataEntityQueryResult");
			}
			writer.WriteEndElement();
		}
		internal static void Save(this List<CT_GeoDataPointToEntityQueryResult> instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer)
		{
			if (instance == null || instance.Count == 0)
				return;
			writer.WriteStartElement("http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataPointToEntityQueryResults", "cx");
			foreach (var val in instance)
			{
				Save(val, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataPointToEntityQueryResult");
			}
			writer.WriteEndElement();
		}
		internal static void Save(this List<CT_GeoChildEntitiesQueryResult> instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer)
		{
			if (instance == null || instance.Count == 0)
				return;
			writer.WriteStartElement("http://schemas.microsoft.com/office/drawing/2014/chartex/geoChildEntitiesQueryResults", "cx");
			foreach (var val in instance)
			{
				Save(val, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geoChildEntitiesQueryResult");
			}
			writer.WriteEndElement();
		}
		/// <summary>
		/// An empty or null listElementName means the items go straight into the current element.
		/// CT_GeoChildEntitiesQueryResult passes geoChildEntities, so its entities are wrapped. The
		/// flag is computed once, so the closing tag is written exactly when the opening one was.
		/// </summary>
		internal static void Save(this List<CT_GeoHierarchyEntity> instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer,
			string listElementName, string nsPrefix)
		{
			if (instance == null || instance.Count == 0)
				return;
			bool wroteList = !string.IsNullOrEmpty(listElementName);
			if (wroteList)
				writer.WriteStartElement(listElementName, nsPrefix);
			foreach (var val in instance)
			{
				Save(val, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geoHierarchyEntity");
			}
			if (wroteList)
				writer.WriteEndElement();
		}
		/// <summary>
		/// Writes the geoPolygons wrapper and one geoPolygon per entry. A null or empty list writes
		/// nothing, not even the wrapper.
		/// </summary>
		internal static void Save(this List<CT_GeoPolygon> instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer)
		{
			if (instance == null || instance.Count == 0)
				return;
			writer.WriteStartElement("http://schemas.microsoft.com/office/drawing/2014/chartex/geoPolygons", "cx");
			foreach (var val in instance)
			{
				Save(val, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geoPolygon");
			}
			writer.WriteEndElement();
		}
		internal static void Save(this List<string> instance, XmlPartManagerBase partManager, 
			WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer,
			string itemElementName, string listElementname, string nsPrefix)
		{
			if (instance == null || instance.Count == 0)
				return;
			bool wroteList = !string.IsNullOrEmpty(listElementname);
			if (wroteList)
				writer.WriteStartElement(listElementname, nsPrefix);
			foreach (var val in instance)
			{
				Save(val, partManager, saveManager, writer, itemElementName);
			}
			if (wroteList)
				writer.WriteEndElement();
		}
		/// <summary>
		/// Maps file label positions to the model: t becomes Above and b becomes Below. Any value
		/// without a case becomes Default.
		/// </summary>
		public static Infragistics.Documents.Excel.Charts.DataLabelPosition ToDataLabelPosition(this ST_DataLabelPos instance)
		{
			switch (instance)
			{
				case ST_DataLabelPos.bestFit: return Infragistics.Documents.Excel.Charts.DataLabelPosition.BestFit;
				case ST_DataLabelPos.b: return Infragistics.Documents.Excel.Charts.DataLabelPosition.Below;
				case ST_DataLabelPos.ctr: return Infragistics.Documents.Excel.Charts.DataLabelPosition.Center;
				case ST_DataLabelPos.inBase: return Infragistics.Documents.Excel.Charts.DataLabelPosition.InsideBase;
				case ST_DataLabelPos.inEnd: return Infragistics.Documents.Excel.Charts.DataLabelPosition.InsideEnd;
				case ST_DataLabelPos.l: return Infragistics.Documents.Excel.Charts.DataLabelPosition.Left;
				case ST_DataLabelPos.outEnd: return Infragistics.Documents.Excel.Charts.DataLabelPosition.OutsideEnd;
				case ST_DataLabelPos.r: return Infragistics.Documents.Excel.Charts.DataLabelPosition.Right;
				case ST_DataLabelPos.t: return Infragistics.Documents.Excel.Charts.DataLabelPosition.Above;
				default: return Infragistics.Documents.Excel.Charts.DataLabelPosition.Default;
			}
		}
		/// <summary>
		/// Default and any unlisted value fall back to outEnd. A round trip of Default therefore
		/// comes back as OutsideEnd, while every other listed position round trips exactly.
		/// </summary>
		public static ST_DataLabelPos To_ST_DataLabelPos(this Infragistics.Documents.Excel.Charts.DataLabelPosition instance)
		{
			switch (instance)
			{
				case Infragistics.Documents.Excel.Charts.DataLabelPosition.Center: return ST_DataLabelPos.ctr;
				case Infragistics.Documents.Excel.Charts.DataLabelPosition.InsideBase: return ST_DataLabelPos.inBase;
				case Infragistics.Documents.Excel.Charts.DataLabelPosition.InsideEnd: return ST_DataLabelPos.inEnd;
				case Infragistics.Documents.Excel.Charts.DataLabelPosition.Left: return ST_DataLabelPos.l;
				case Infragistics.Documents.Excel.Charts.DataLabelPosition.Right: return ST_DataLabelPos.r;
				case Infragistics.Documents.Excel.Charts.DataLabelPosition.Above: return ST_DataLabelPos.t;
				case Infragistics.Documents.Excel.Charts.DataLabelPosition.Below: return ST_DataLabelPos.b;
				case Infragistics.Documents.Excel.Charts.DataLabelPosition.BestFit: return ST_DataLabelPos.bestFit;
				case Infragistics.Documents.Excel.Charts.DataLabelPosition.OutsideEnd: return ST_DataLabelPos.outEnd;
				default:
					return ST_DataLabelPos.outEnd;
			}
		}

		/// <summary>
		/// On the left and right sides, min alignment selects the top corner and max the bottom
		/// corner. For example, (r, min) gives TopRight and (l, max) gives BottomLeft. Top and
		/// bottom ignore the alignment, and an unknown side gives Top.
		/// </summary>
		public static Infragistics.Documents.Excel.Charts.LegendPosition ToLegendPosition(this ST_SidePos pos, ST_PosAlign align)
		{
			switch (pos)
			{
				case ST_SidePos.l:
					switch (align)
					{
						case ST_PosAlign.max: return Infragistics.Documents.Excel.Charts.LegendPosition.BottomLeft;
						case ST_PosAlign.min: return Infragistics.Documents.Excel.Charts.LegendPosition.TopLeft;
						default: return Infragistics.Documents.Excel.Charts.LegendPosition.Left;
					}
				case ST_SidePos.t: return Infragistics.Documents.Excel.Charts.LegendPosition.Top;
				case ST_SidePos.r:
					switch (align)
					{
						case ST_PosAlign.max: return Infragistics.Documents.Excel.Charts.LegendPosition.BottomRight;
						case ST_PosAlign.min: return Infragistics.Documents.Excel.Charts.LegendPosition.TopRight;
						default: return Infragistics.Documents.Excel.Charts.LegendPosition.Right;
					}
				case ST_SidePos.b: return Infragistics.Documents.Excel.Charts.LegendPosition.Bottom;
				default: return Infragistics.Documents.Excel.Charts.LegendPosition.Top;
			}
		}

		/// <summary>
		/// Returns null for Custom and Default, so the caller has to handle a missing pair. Every
		/// other listed value yields a side with ctr, min or max alignment. For example,
		/// BottomRight gives (r, max), which ToLegendPosition maps back to BottomRight. A value
		/// with no case keeps the starting pair (b, ctr).
		/// </summary>
		public static Tuple<ST_SidePos, ST_PosAlign> FromLegendPosition(this Infragistics.Documents.Excel.Charts.LegendPosition instance)
		{
			ST_SidePos pos = ST_SidePos.b;
			ST_PosAlign align = ST_PosAlign.ctr;
			switch (instance)
			{
				case Infragistics.Documents.Excel.Charts.LegendPosition.Bottom: pos = ST_SidePos.b; align = ST_PosAlign.ctr; break;
				case Infragistics.Documents.Excel.Charts.LegendPosition.Left: pos = ST_SidePos.l; align = ST_PosAlign.ctr; break;
				case Infragistics.Documents.Excel.Charts.LegendPosition.Right: pos = ST_SidePos.r; align = ST_PosAlign.ctr; break;
				case Infragistics.Documents.Excel.Charts.LegendPosition.Top: pos = ST_SidePos.t; align = ST_PosAlign.ctr; break;
				case Infragistics.Documents.Excel.Charts.LegendPosition.TopRight: pos = ST_SidePos.r; align = ST_PosAlign.min; break;
				case Infragistics.Documents.Excel.Charts.LegendPosition.Custom: return null;
				case Infragistics.Documents.Excel.Charts.LegendPosition.TopLeft: pos = ST_SidePos.l; align = ST_PosAlign.min; break;
				case Infragistics.Documents.Excel.Charts.LegendPosition.BottomLeft: pos = ST_SidePos.l; align = ST_PosAlign.max; break;
				case Infragistics.Documents.Excel.Charts.LegendPosition.BottomRight: pos = ST_SidePos.r; align = ST_PosAlign.max; break;
				case Infragistics.Documents.Excel.Charts.LegendPosition.Default: return null;
			}
			return Tuple.Create(pos, align);
		}

		/// <summary>
		/// in, out and cross map to Inside, Outside and Cross. none and any unknown value give
		/// None.
		/// </summary>
		public static Infragistics.Documents.Excel.Charts.TickMark ToTickMark(this ST_TickMarksType instance)
		{
			switch (instance)
			{
				case ST_TickMarksType._in: return Infragistics.Documents.Excel.Charts.TickMark.Inside;
				case ST_TickMarksType._out: return Infragistics.Documents.Excel.Charts.TickMark.Outside;
				case ST_TickMarksType.cross: return Infragistics.Documents.Excel.Charts.TickMark.Cross;
				case ST_TickMarksType.none:
				default: return Infragistics.Documents.Excel.Charts.TickMark.None;
			}
		}

		/// <summary>
		/// The reverse of ToTickMark. None and any unlisted value give none, so the four named
		/// values round trip exactly.
		/// </summary>
		public static ST_TickMarksType To_ST_TickMarksType(this Infragistics.Documents.Excel.Charts.TickMark instance)
		{
			switch (instance)
			{
				case Infragistics.Documents.Excel.Charts.TickMark.Inside: return ST_TickMarksType._in;
				case Infragistics.Documents.Excel.Charts.TickMark.Outside: return ST_TickMarksType._out;
				case Infragistics.Documents.Excel.Charts.TickMark.Cross: return ST_TickMarksType.cross;
				default:
				case Infragistics.Documents.Excel.Charts.TickMark.None: return ST_TickMarksType.none;
			}
		}

		/// <summary>
		/// Most cases map name for name. billions becomes ThousandMillions and trillions becomes
		/// MillionMillions, and To_ST_AxisUnit below maps them back. Any unknown value gives None.
		/// </summary>
		public static Infragistics.Documents.Excel.Charts.DisplayUnit ToDisplayUnit(this ST_AxisUnit instance)
		{
			switch (instance)
			{
				case ST_AxisUnit.hundreds: return Infragistics.Documents.Excel.Charts.DisplayUnit.Hundreds;
				case ST_AxisUnit.thousands: return Infragistics.Documents.Excel.Charts.DisplayUnit.Thousands;
				case ST_AxisUnit.tenThousands: return Infragistics.Documents.Excel.Charts.DisplayUnit.TenThousands;
				case ST_AxisUnit.hundredThousands: return Infragistics.Documents.Excel.Charts.DisplayUnit.HundredThousands;
				case ST_AxisUnit.millions: return Infragistics.Documents.Excel.Charts.DisplayUnit.Millions;
				case ST_AxisUnit.tenMillions: return Infragistics.Documents.Excel.Charts.DisplayUnit.TenMillions;
				case ST_AxisUnit.hundredMillions: return Infragistics.Documents.Excel.Charts.DisplayUnit.HundredMillions;
				case ST_AxisUnit.billions: return Infragistics.Documents.Excel.Charts.DisplayUnit.ThousandMillions;
				case ST_AxisUnit.trillions: return Infragistics.Documents.Excel.Charts.DisplayUnit.MillionMillions;
				case ST_AxisUnit.percentage: return Infragistics.Documents.Excel.Charts.DisplayUnit.Percentage;
				default: return Infragistics.Documents.Excel.Charts.DisplayUnit.None;
			}
		}
		/// <summary>
		/// Copies only the rich text into the classic chart text type, so any txData reference is
		/// not carried over. A null input gives null.
		/// </summary>
		public static Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Tx To_CT_Tx(this CT_Text instance)
		{
			if (instance == null)
				return null;
			var retval = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Tx();
			retval.Rich = instance.Rich;
			return retval;
		}
		/// <summary>
		/// none and banner map directly, and every other value gives Overlapping. The reverse
		/// method below uses the same default, so the three model values round trip exactly.
		/// </summary>
		public static Infragistics.Documents.Excel.Charts.ParentLabelLayout ToParentLabelLayout(this ST_ParentLabelLayout instance)
		{
			switch (instance)
			{
				case ST_ParentLabelLayout.none: return Infragistics.Documents.Excel.Charts.ParentLabelLayout.None;
				case ST_ParentLabelLayout.banner: return Infragistics.Documents.Excel.Charts.ParentLabelLayout.Banner;
				default: return Infragistics.Documents.Excel.Charts.ParentLabelLayout.Overlapping;
			}
		}
		public static ST_ParentLabelLayout To_ST_ParentLabelLayout(this Infragistics.Documents.Excel.Charts.ParentLabelLayout instance)
		{
			switch (instance)
			{
				case Infragistics.Documents.Excel.Charts.ParentLabelLayout.None: return ST_ParentLabelLayout.none;
				case Infragistics.Documents.Excel.Charts.ParentLabelLayout.Banner: return ST_ParentLabelLayout.banner;
				default: return ST_ParentLabelLayout.overlapping;
			}
		}
		/// <summary>
		/// Each listed chart type maps to its own layout; for example, Pareto gives paretoLine.
		/// ColumnClustered and any type without a case give clusteredColumn.
		/// </summary>
		public static ST_SeriesLayout To_ST_SeriesLayout(this ChartType instance)
		{
			switch (instance)
			{
				case ChartType.BoxAndWhisker: return ST_SeriesLayout.boxWhisker;
				case ChartType.Funnel: return ST_SeriesLayout.funnel;
				case ChartType.Pareto: return ST_SeriesLayout.paretoLine;
				case ChartType.Sunburst: return ST_SeriesLayout.sunburst;
				case ChartType.Treemap: return ST_SeriesLayout.treemap;
				case ChartType.Waterfall: return ST_SeriesLayout.waterfall;
				case ChartType.RegionMap: return ST_SeriesLayout.regionMap;
				case ChartType.ColumnClustered:
				default: return ST_SeriesLayout.clusteredColumn;
			}
		}
		/// <summary>
		/// Rebuilds the axis list from the chart. It clears the list, picks candidate axes by chart
		/// type, and adds one CT_Axis for each non-null candidate in candidate order. Box and
		/// whisker, histogram, waterfall and funnel use the primary category and value axes, and
		/// Pareto adds the secondary value axis as a third. Sunburst, treemap, region map and any
		/// other type return right after the clear, which leaves the list empty. A null list is
		/// left untouched.
		/// </summary>
		public static void InitializeFrom(this List<CT_Axis> instance, WorksheetChart igChart, Sheet sheet, WorkbookSaveManagerExcel2007 saveManager)
		{
			if (instance == null)
				return;
			instance.Clear();
			var axisCandidates = new List<Axis>();
			switch (igChart.ChartType)
			{
				case ChartType.BoxAndWhisker:
				case ChartType.Histogram:
				case ChartType.Waterfall:
					// A candidate can be null. The loop below skips null entries, so a missing
					// axis just means one fewer axis element.
					axisCandidates.Add(igChart.AxisCollection[AxisType.Category, AxisGroup.Primary]);
					axisCandidates.Add(igChart.AxisCollection[AxisType.Value, AxisGroup.Primary]);
					break;
				case ChartType.Funnel:
					axisCandidates.Add(igChart.AxisCollection[AxisType.Category, AxisGroup.Primary]);
					axisCandidates.Add(igChart.AxisCollection[AxisType.Value, AxisGroup.Primary]);
					break;
				case ChartType.Pareto:
					axisCandidates.Add(igChart.AxisCollection[AxisType.Category, AxisGroup.Primary]);
					axisCandidates.Add(igChart.AxisCollection[AxisType.Value, AxisGroup.Primary]);
					axisCandidates.Add(igChart.AxisCollection[AxisType.Value, AxisGroup.Secondary]);
					break;
				case ChartType.Sunburst:
				case ChartType.Treemap:
				case ChartType.RegionMap:
				default:
					return;
			}

			if (axisCandidates.Count == 0)
				return;

			foreach (var axis in axisCandidates)
			{
				if (axis != null)
				{
					var newAxis = new CT_Axis();
					newAxis.InitializeFrom(axis, igChart, sheet, saveManager);
					instance.Add(newAxis);
				}
			}
		}

		/// <summary>
		/// Fills one file axis from a model axis: id and hidden flag, scaling for its type, display
		/// units for value axes, gridlines, number format, line and text formatting, tick marks and
		/// title. A null model axis leaves the instance unchanged.
		/// </summary>
		public static void InitializeFrom(this CT_Axis instance, Axis igAxis, WorksheetChart igChart, Sheet sheet, WorkbookSaveManagerExcel2007 saveManager)
		{
			if (igAxis == null)
				return;

			instance.Id = (uint)igAxis.AxisID;
			// Hidden is the negation of Visible, so a visible axis writes hidden as false.
			instance.Hidden = !igAxis.Visible;
			
			double? gapWidth;
			double? max;
			double? min;
			ST_AxisUnit? axisUnit;

			// Category axes get only catScaling, and every other axis type gets only valScaling.
			if (igAxis.Type == AxisType.Category)
			{
				gapWidth = null;
				// The model keeps gap width as a percentage and the file takes a ratio, so
				// GapWidth 150 becomes 1.5. A null gap width stays null inside a non-null
				// ST_GapWidthRatio.
				if (igAxis.GapWidth != null)
					gapWidth = igAxis.GapWidth.Value / 100.0;
				instance.CatScaling = new CT_CategoryAxisScaling() { GapWidth = new ST_GapWidthRatio { Value = gapWidth } };
			}
			else
			{
				max = null;
				min = null;
				// Only explicitly set limits are written, and an automatic limit stays null. For
				// example, a manual maximum of 500 with an automatic minimum gives Max 500 and Min
				// null.
				if (!igAxis.MaximumScaleIsAuto)
					max = igAxis.MaximumScale;
				if (!igAxis.MinimumScaleIsAuto)
					min = igAxis.MinimumScale;
				instance.ValScaling = new CT_ValueAxisScaling { Max = new ST_DoubleOrAutomatic { Value = max }, Min = new ST_DoubleOrAutomatic { Value = min } };

				// Process display units
				axisUnit = To_ST_AxisUnit(igAxis.DisplayUnit);
				// To_ST_AxisUnit returns null for None, in which case no units element is created.
				// Custom maps to hundreds, and the custom value itself survives only in the label
				// text built by To_CT_AxisUnitsLabel.
				if (axisUnit != null)
				{
					instance.Units = new CT_AxisUnits { Unit = axisUnit.Value };

					// Display unit label.
					if (igAxis.DisplayUnitLabel != null)
						instance.Units.UnitsLabel = To_CT_AxisUnitsLabel(igAxis, sheet, saveManager);
					
				}
			}
			// Gridlines are created only when the model has a line format for them.
			// To_CT_ShapeProperties_DML converts that format into shape properties.
			if (igAxis.MajorGridLines != null)
				instance.MajorGridlines = new CT_Gridlines { SpPr = ChartSerializer.To_CT_ShapeProperties_DML(sheet, null, igAxis.MajorGridLines, null) };
			if (igAxis.MinorGridLines != null)
				instance.MinorGridlines = new CT_Gridlines { SpPr = ChartSerializer.To_CT_ShapeProperties_DML(sheet, null, igAxis.MinorGridLines, null) };
			// The number format is always set, so every axis built here writes numFmt.
			// igAxis.TickLabels must be non-null here and in the text-property step below.
			instance.NumFmt = new CT_NumberFormat { FormatCode = igAxis.TickLabels.NumberFormat, SourceLinked = igAxis.TickLabels.NumberFormatLinked };

			// Line and Fill are actually a ShapeProperties element. Yay.
			if (igAxis.TickLines != null)
				instance.SpPr = ChartSerializer.To_CT_ShapeProperties_DML(sheet, null, igAxis.TickLines, null);

			// Rotation and Font are actually a TextBody element.
			FormattedString text = null;
			// Text properties are built only when ShouldSerializeTextProperties returns true;
			// otherwise the axis gets no txPr.
			var labels = igAxis.TickLabels;
			if (labels.ShouldSerializeTextProperties())
			{
				double rotation = -1000;
				var labelsTextBody = ChartSerializer.To_CT_TextBodyProperties_DML(sheet, rotation, null, TextVerticalOverflow.Ellipsis, TextDirection.Horizontal, true, VerticalTitleAlignment.Center);
				instance.TxPr = ChartSerializer.To_CT_TextBody_DML(labelsTextBody, labels.FontResolved, text, labels.ReadingOrder, sheet, null, true);
			}

			// tickLabels, majorTickMarks and minorTickMarks are always set, so these elements
			// appear for every axis built here, even when both tick marks are none.
			instance.TickLabels = new CT_TickLabels();
			ST_TickMarksType minorTickMark = igAxis.MinorTickMark.To_ST_TickMarksType();
			ST_TickMarksType majorTickMark = igAxis.MajorTickMark.To_ST_TickMarksType();
			instance.MajorTickMarks = new CT_TickMarks { Type = majorTickMark };
			instance.MinorTickMarks = new CT_TickMarks { Type = minorTickMark };
			// The axis title is converted only when the model axis has one.
			var title = igAxis.AxisTitle;
			if (title != null)
			{
				instance.Title = ChartExSerializer.To_CT_AxisTitle(title, sheet);
			}
		}

		/// <summary>
		/// Builds the units label: shape properties from the label's fill and border, then either
		/// rich text or text properties alone. Returns null when the axis or its label is null.
		/// </summary>
		private static CT_AxisUnitsLabel To_CT_AxisUnitsLabel(Axis igAxis, Sheet sheet, WorkbookSaveManagerExcel2007 saveManager)
		{
			var label = igAxis?.DisplayUnitLabel;
			if (label == null)
				return null;
			
			// Horizontal and vertical overflow are both clip. Rotation, text direction and
			// wrapping come from the label.
			CT_TextBodyProperties_DML bodyProperties = ChartSerializer.To_CT_TextBodyProperties_DML(sheet, label.Rotation, TextHorizontalOverflow.Clip, TextVerticalOverflow.Clip, label.TextDirection, label.WrapText, null);

			CT_AxisUnitsLabel retVal = new CT_AxisUnitsLabel
			{
				SpPr = ChartSerializer.To_CT_ShapeProperties_DML(sheet, label.Fill, label.Border, null)
			};

			// Thankfully, in ChartEx, we can serialize label.Text with sting replacements.
			FormattedString label_Text = label.Text;

			// If label.Text is null, a string representing the display unit used is
			// serialized instead; there is no way to override the label name.
			if (label_Text == null)
			{
				// A custom unit shows its raw value formatted in the current culture. For example,
				// 2500.5 becomes "2500.5" under en-US and "2500,5" under de-DE. This is display
				// text, unlike the invariant formatting used for numeric points.
				if (igAxis.DisplayUnit == DisplayUnit.Custom)
				{
					label_Text = new FormattedString(igAxis.DisplayUnitCustom.ToString(System.Globalization.CultureInfo.CurrentCulture));
				}
				else
				{
					// Other units use the save manager's localized name. A null name leaves the
					// text null, and control then falls to the text-properties branch.
					var name = saveManager.GetLocalizedDisplayUnitDisplayString(igAxis.DisplayUnit);
					if (name != null)
						label_Text = new FormattedString(name);
				}
			}

			// When there is text, the font and the text go together into rich text under tx. When
			// there is none, only txPr carries the font and reading order.
			if (label_Text != null)
			{
				CT_TextBody_DML dmlBodyWithText = ChartSerializer.To_CT_TextBody_DML(bodyProperties, label.DefaultFont, label_Text, label.ReadingOrder, sheet, null, false);

				retVal.Tx = new CT_Text
				{
					Rich = dmlBodyWithText
				};
			}
			else
			{
				retVal.TxPr = ChartSerializer.To_CT_TextBody_DML(bodyProperties, label.DefaultFont, null, label.ReadingOrder, sheet, null, false);
			}

			return retVal;
		}

		/// <summary>
		/// None and any unlisted value return null, which means no units element. Custom shares the
		/// hundreds case, so a custom unit is written as hundreds in the unit attribute.
		/// </summary>
		public static ST_AxisUnit? To_ST_AxisUnit(DisplayUnit instance)
		{
			switch (instance)
			{
				case DisplayUnit.None:
					return null;
				case DisplayUnit.Custom:
				case DisplayUnit.Hundreds:
					return ST_AxisUnit.hundreds;
				case DisplayUnit.HundredMillions:
					return ST_AxisUnit.hundredMillions;
				case DisplayUnit.HundredThousands:
					return ST_AxisUnit.hundredThousands;
				case DisplayUnit.MillionMillions:
					return ST_AxisUnit.trillions;
				case DisplayUnit.Millions:
					return ST_AxisUnit.millions;
				case DisplayUnit.Percentage:
					return ST_AxisUnit.percentage;
				case DisplayUnit.TenMillions:
					return ST_AxisUnit.tenMillions;
				case DisplayUnit.TenThousands:
					return ST_AxisUnit.tenThousands;
				case DisplayUnit.ThousandMillions:
					return ST_AxisUnit.billions;
				case DisplayUnit.Thousands:
					return ST_AxisUnit.thousands;
				default:
					return null;
			}
		}
		/// <summary>
		/// mercator, miller and robinson map directly, and any other value gives Albers. The
		/// reverse below defaults to albers, so all four model projections round trip exactly.
		/// </summary>
		public static Infragistics.Documents.Excel.Charts.GeographicMapProjection To_GeographicMapProjection(this ST_GeoProjectionType instance)
		{
			switch (instance)
			{
				case ST_GeoProjectionType.mercator: return Infragistics.Documents.Excel.Charts.GeographicMapProjection.Mercator;
				case ST_GeoProjectionType.miller: return Infragistics.Documents.Excel.Charts.GeographicMapProjection.Miller;
				case ST_GeoProjectionType.robinson: return Infragistics.Documents.Excel.Charts.GeographicMapProjection.Robinson;
				default: return Infragistics.Documents.Excel.Charts.GeographicMapProjection.Albers;
			}
		}
		public static ST_GeoProjectionType To_ST_GeoProjectionType(this Infragistics.Documents.Excel.Charts.GeographicMapProjection instance)
		{
			switch (instance)
			{
				case Infragistics.Documents.Excel.Charts.GeographicMapProjection.Mercator: return ST_GeoProjectionType.mercator;
				case Infragistics.Documents.Excel.Charts.GeographicMapProjection.Miller: return ST_GeoProjectionType.miller;
				case Infragistics.Documents.Excel.Charts.GeographicMapProjection.Robinson: return ST_GeoProjectionType.robinson;
				default: return ST_GeoProjectionType.albers;
			}
		}
		/// <summary>
		/// countryRegion and any unlisted value give CountryOrRegion. Every other level maps name
		/// for name.
		/// </summary>
		public static Infragistics.Documents.Excel.Charts.GeographicMappingArea To_GeographicMappingArea(this ST_GeoMappingLevel instance)
		{
			switch (instance)
			{
				case ST_GeoMappingLevel.dataOnly: return Infragistics.Documents.Excel.Charts.GeographicMappingArea.DataOnly;
				case ST_GeoMappingLevel.postalCode: return Infragistics.Documents.Excel.Charts.GeographicMappingArea.PostalCode;
				case ST_GeoMappingLevel.county: return Infragistics.Documents.Excel.Charts.GeographicMappingArea.County;
				case ST_GeoMappingLevel.state: return Infragistics.Documents.Excel.Charts.GeographicMappingArea.State;
				case ST_GeoMappingLevel.countryRegionList: return Infragistics.Documents.Excel.Charts.GeographicMappingArea.MultipleCountriesOrRegions;
				case ST_GeoMappingLevel.world: return Infragistics.Documents.Excel.Charts.GeographicMappingArea.World;
				case ST_GeoMappingLevel.countryRegion:
				default: return Infragistics.Documents.Excel.Charts.GeographicMappingArea.CountryOrRegion;
			}
		}
		/// <summary>
		/// Any unlisted model value falls back to dataOnly, whereas an unknown file value read by
		/// the method above falls back to CountryOrRegion. All listed values round trip exactly.
		/// </summary>
		public static ST_GeoMappingLevel To_ST_GeoMappingLevel(this Infragistics.Documents.Excel.Charts.GeographicMappingArea instance)
		{
			switch (instance)
			{
				case Infragistics.Documents.Excel.Charts.GeographicMappingArea.PostalCode: return ST_GeoMappingLevel.postalCode;
				case Infragistics.Documents.Excel.Charts.GeographicMappingArea.County: return ST_GeoMappingLevel.county;
				case Infragistics.Documents.Excel.Charts.GeographicMappingArea.State: return ST_GeoMappingLevel.state;
				case Infragistics.Documents.Excel.Charts.GeographicMappingArea.CountryOrRegion: return ST_GeoMappingLevel.countryRegion;
				case Infragistics.Documents.Excel.Charts.GeographicMappingArea.MultipleCountriesOrRegions: return ST_GeoMappingLevel.countryRegionList;
				case Infragistics.Documents.Excel.Charts.GeographicMappingArea.World: return ST_GeoMappingLevel.world;
				default:
				case Infragistics.Documents.Excel.Charts.GeographicMappingArea.DataOnly: return ST_GeoMappingLevel.dataOnly;
			}
		}
		/// <summary>
		/// bestFitOnly and showAll map directly. none and any unknown value give None, and the
		/// reverse below defaults to none in the same way.
		/// </summary>
		public static Infragistics.Documents.Excel.Charts.GeographicMapLabels To_GeographicMapLabels(this ST_RegionLabelLayout instance)
		{
			switch (instance)
			{
				case ST_RegionLabelLayout.bestFitOnly: return Infragistics.Documents.Excel.Charts.GeographicMapLabels.BestFit;
				case ST_RegionLabelLayout.showAll: return Infragistics.Documents.Excel.Charts.GeographicMapLabels.ShowAll;
				case ST_RegionLabelLayout.none:
				default: return Infragistics.Documents.Excel.Charts.GeographicMapLabels.None;
			}
		}
		public static ST_RegionLabelLayout To_ST_RegionLabelLayout(this Infragistics.Documents.Excel.Charts.GeographicMapLabels instance)
		{
			switch (instance)
			{
				case Infragistics.Documents.Excel.Charts.GeographicMapLabels.BestFit: return ST_RegionLabelLayout.bestFitOnly;
				case Infragistics.Documents.Excel.Charts.GeographicMapLabels.ShowAll: return ST_RegionLabelLayout.showAll;
				default:
				case Infragistics.Documents.Excel.Charts.GeographicMapLabels.None: return ST_RegionLabelLayout.none;
			}
		}
	}
}
