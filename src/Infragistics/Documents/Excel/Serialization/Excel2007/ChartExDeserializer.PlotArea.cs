/*
 * Builds the plot area part of a chartex object tree while its XML is read. Axes and the plot area
 * region attach to the plot area; the plot surface and series attach to the region; value colours,
 * value colour positions and data points attach to a series. A holder must therefore be pushed by
 * its own handler before the handlers of its children run, or they return without doing anything.
 */
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	// The plot area's children of a chartex part (the plot area region with its plot surface and series, the axes)
	// and a series' value colours, value colour positions and data points: each is attached to the element that holds
	// it and pushed, so its own children find it; an element outside its holder is skipped.
	internal partial class ChartExDeserializer
	{
		public static void LoadPlotAreaRegion(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager manager = partManager as ObjectModelChartExPartManager;
			CT_PlotAreaEx plotArea = Get<CT_PlotAreaEx>(manager, true);
			// With no plot area found, nothing is created or pushed.
			if (plotArea == null)
				return;

			CT_PlotAreaRegion region = new CT_PlotAreaRegion();
			// A second plotAreaRegion element would replace the first on the plot area, though
			// each one is pushed in turn.
			plotArea.PlotAreaRegion = region;
			Push(manager, region);
		}

		public static void LoadAxis(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager manager = partManager as ObjectModelChartExPartManager;
			CT_PlotAreaEx plotArea = Get<CT_PlotAreaEx>(manager, true);
			if (plotArea == null)
				return;

			uint id;
			bool? hidden;
			// The attributes are read before the axis exists. Each axis is appended to Axes, so
			// several axes keep the order they have in the file.
			CT_Axis.Read(manager, out id, out hidden);

			CT_Axis axis = new CT_Axis();
			axis.Id = id;
			axis.Hidden = hidden;
			plotArea.Axes.Add(axis);
			Push(manager, axis);
		}

		public static void LoadPlotSurface(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager manager = partManager as ObjectModelChartExPartManager;
			CT_PlotAreaRegion region = Get<CT_PlotAreaRegion>(manager, true);
			if (region == null)
				return;

			CT_PlotSurface plotSurface = new CT_PlotSurface();
			region.PlotSurface = plotSurface;
			Push(manager, plotSurface);
		}

		public static void LoadSeries(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager manager = partManager as ObjectModelChartExPartManager;
			CT_PlotAreaRegion region = Get<CT_PlotAreaRegion>(manager, true);
			if (region == null)
				return;

			// Unlike the other holders, a series is built by its own Read from the element.
			CT_Series series = CT_Series.Read(manager);
			// Count is taken before Add, so the index is the series' position in read order: the
			// first series gets 0 and the third gets 2.
			series.SerializationIndex = region.Series.Count;
			region.Series.Add(series);
			Push(manager, series);
		}

		public static void LoadValueColors(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager manager = partManager as ObjectModelChartExPartManager;
			CT_Series series = Get<CT_Series>(manager, true);
			if (series == null)
				return;

			CT_ValueColors valueColors = new CT_ValueColors();
			series.ValueColors = valueColors;
			Push(manager, valueColors);
		}

		public static void LoadValueColorPositions(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager manager = partManager as ObjectModelChartExPartManager;
			CT_Series series = Get<CT_Series>(manager, true);
			if (series == null)
				return;

			int? count;
			// The count is nullable and is stored on the positions object as read, whether or not
			// it is present.
			CT_ValueColorPositions.Read(manager, out count);

			CT_ValueColorPositions positions = new CT_ValueColorPositions();
			positions.Count = count;
			series.ValueColorPositions = positions;
			Push(manager, positions);
		}

		public static void LoadDataPt(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager manager = partManager as ObjectModelChartExPartManager;
			CT_Series series = Get<CT_Series>(manager, true);
			if (series == null)
				return;

			uint idx;
			CT_DataPoint.Read(manager, out idx);

			CT_DataPoint dataPoint = new CT_DataPoint();
			dataPoint.Idx = idx;
			// Data points are appended in read order, each keeping the idx read from its element.
			series.DataPoints.Add(dataPoint);
			Push(manager, dataPoint);
		}
	}
}
