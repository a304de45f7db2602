/*
 * Converts each series of a worksheet chart into the DrawingML chart series element for its chart
 * family (line, area, pie, scatter, radar, bubble, surface) when a workbook is saved in the Excel
 * 2007 format. Every series builder first calls InitializeGroup to write the shared index, plot
 * order, name and shape properties. It then attaches category or x data, values, error bars,
 * markers, trendlines, labels, per-point formats and extensions through helpers of this partial
 * class. To_CT_DPt_List and To_CT_BandFmts fall back to contrasting fills keyed by point or band
 * index. The pie overload of InitializeGroup loops the chart's series and uses each position as
 * the series index.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.OfficeOpenXml.Core;
using CT_DPt = Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DPt;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    internal partial class ChartSerializer
    {

        #region To_CT_LineSer

        /// <summary>
        /// Builds a line series element; the chart's 3D flag decides whether the shared group takes
        /// the series Fill and Border or, for 2D charts, the series Line as its only outline.
        /// </summary>
        public static Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_LineSer To_CT_LineSer(
            WorksheetChart igChart,
            Infragistics.Documents.Excel.Charts.Series igSeries,
            uint index,
            WorkbookSaveManagerExcel2007 saveManager)
        {
            Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_LineSer ctLineSer = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_LineSer();

            Sheet sheet = igChart.Sheet;
            Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.EG_SerShared group = ctLineSer.Group;
            // Passed as useFillAndBorder below, so a 2D line chart goes down the line-only path of
            // InitializeGroup, where any fill is dropped.
            bool is3D = WorksheetChart.Is3D(igChart.ChartType);

            // Retained the participation of igSeries into the serialization of the series format in the chart sheet.
            InitializeGroup(group, sheet, igSeries, saveManager, index, is3D);

            #region Cat

            Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_AxDataSource ctAxDataSource = To_CT_AxDataSource(igChart, igSeries);

            ctLineSer.Cat = ctAxDataSource;

            #endregion // Cat

            #region Values
            Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_NumDataSource ctNumDataSource = To_CT_NumDataSource(igChart, igSeries);

            ctLineSer.Val = ctNumDataSource;
            #endregion //Values

            #region ErrorBars
            // Assigned as a single element rather than a list; it stays null when the series has
            // no error bars, because To_CT_ErrorBars returns null then.
            ctLineSer.ErrBars = To_CT_ErrorBars(igChart, igSeries);
            #endregion //ErrorBars

            #region Smooth
            // Takes the series' own Smooth value, whereas the scatter builder writes
            // SmoothResolved.
            ctLineSer.Smooth = igSeries.Smooth;
            #endregion //Smooth

            #region Marker
            // The marker is built from the series' raw MarkerStyle and MarkerFill and the series'
            // own chart type; the radar builder passes the chart's type instead.
            ctLineSer.Marker = To_CT_Marker_Chart(sheet, igSeries.MarkerStyle, igSeries.MarkerSizeResolved, igSeries.MarkerFill, igSeries.MarkerBorder, igSeries.ChartType);



            #endregion //Marker

            #region Trendline

            ctLineSer.Trendline = To_CT_Trendline_List(sheet, igSeries);

            #endregion //Trendline

            #region DLbls

            ctLineSer.DLbls = To_CT_DLbls(sheet, igSeries);

            #endregion //DLbls

            #region DPt

            ctLineSer.DPt = To_CT_DPt_List(sheet, igSeries);

            #endregion //DPt

            #region ExtLst
            // The element's current ExtLst is handed to the helper and its result replaces it.
            ctLineSer.ExtLst = To_CT_Extension_List(sheet, igSeries, ctLineSer.ExtLst);
            #endregion //ExtLst

            return ctLineSer;
        }
        #endregion //To_CT_LineSer

        #region To_CT_AreaSer

        /// <summary>
        /// Builds an area series element; the group always uses the series Fill and Border, so area
        /// series are written as filled shapes with an outline.
        /// </summary>
        public static Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_AreaSer To_CT_AreaSer(
            WorksheetChart igChart,
            Infragistics.Documents.Excel.Charts.Series igSeries,
            uint index,
            WorkbookSaveManagerExcel2007 saveManager)
        {
            Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_AreaSer ctAreaSer = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_AreaSer();

            Sheet sheet = igChart.Sheet;
            Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.EG_SerShared group = ctAreaSer.Group;

            // Retained the participation of igSeries into the serialization of the series format in the chart sheet.
            InitializeGroup(group, sheet, igSeries, saveManager, index, true);

            #region Cat

            Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_AxDataSource ctAxDataSource = To_CT_AxDataSource(igChart, igSeries);

            ctAreaSer.Cat = ctAxDataSource;

            #endregion // Cat

            #region Values
            Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_NumDataSource ctNumDataSource = To_CT_NumDataSource(igChart, igSeries);

            ctAreaSer.Val = ctNumDataSource;
            #endregion //Values

            #region ErrorBars
            // Holds null when the series has no error bars; the list is only created for a real
            // element, so ErrBars stays unset otherwise.
            Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ErrBars ctErrBars = To_CT_ErrorBars(igChart, igSeries);
            if (ctErrBars != null)
            {
                ctAreaSer.ErrBars = new List<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ErrBars>();
                ctAreaSer.ErrBars.Add(ctErrBars);
            }
            #endregion //ErrorBars

            #region PictureOptions

            // Picture options are always written for an area series and are filled from the series
            // itself.
            ctAreaSer.PictureOptions = new CT_PictureOptions();
            ctAreaSer.PictureOptions.SetPicOptions(igSeries);

            #endregion //PictureOptions

            #region Trendline

            ctAreaSer.Trendline = To_CT_Trendline_List(sheet, igSeries);

            #endregion //Trendline

            #region DLbls

            ctAreaSer.DLbls = To_CT_DLbls(sheet, igSeries);

            #endregion //DLbls

            #region DPt

            ctAreaSer.DPt = To_CT_DPt_List(sheet, igSeries);

            #endregion //DPt

            #region ExtLst
            ctAreaSer.ExtLst = To_CT_Extension_List(sheet, igSeries, ctAreaSer.ExtLst);
            #endregion //ExtLst

            return ctAreaSer;
        }
        #endregion //To_CT_AreaSer

        #region To_CT_PieSer

        /// <summary>
        /// Builds a pie series element with Fill and Border always used, plus per-point formats,
        /// categories, values, explosion, labels and extensions.
        /// </summary>
        public static Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PieSer To_CT_PieSer(
            WorksheetChart igChart,
            Infragistics.Documents.Excel.Charts.Series igSeries,
            uint index,
            WorkbookSaveManagerExcel2007 saveManager)
        {
            Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PieSer ctPieSer = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PieSer();

            Sheet sheet = igChart.Sheet;
            Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.EG_SerShared group = ctPieSer.Group;

            // Retained the participation of igSeries into the serialization of the series format in the chart sheet.
            InitializeGroup(group, sheet, igSeries, saveManager, index, true);

            #region DPt

            ctPieSer.DPt = To_CT_DPt_List(sheet, igSeries);

            #endregion //DPt

            #region Cat

            Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_AxDataSource ctAxDataSource = To_CT_AxDataSource(igChart, igSeries);

            ctPieSer.Cat = ctAxDataSource;

            #endregion // Cat

            #region Values
            Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_NumDataSource ctNumDataSource = To_CT_NumDataSource(igChart, igSeries);

            ctPieSer.Val = ctNumDataSource;
            #endregion //Values

            #region Explosion

            // A null resolved explosion leaves the Explosion element out; a value such as 25 is
            // written as Val 25.
            int? explosion = igSeries.ExplosionResolved;
            if (explosion.HasValue)
                ctPieSer.Explosion = new CT_UnsignedInt() { Val = (uint)explosion.Value };

            #endregion //Explosion

            #region DLbls

            ctPieSer.DLbls = To_CT_DLbls(sheet, igSeries);

            #endregion //DLbls

            #region DPt

            ctPieSer.DPt = To_CT_DPt_List(sheet, igSeries);

            #endregion //DPt

            #region ExtLst
            ctPieSer.ExtLst = To_CT_Extension_List(sheet, igSeries, ctPieSer.ExtLst);
            #endregion //ExtLst

            return ctPieSer;
        }
        #endregion //To_CT_PieSer

        #region To_CT_ScatterSer

        // Takes in the first series from which to fetch the xvalues from.
        //
        public static Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ScatterSer To_CT_ScatterSer(
            WorksheetChart igChart,
            Infragistics.Documents.Excel.Charts.Series igSeries,
            Infragistics.Documents.Excel.Charts.Series firstSeries,
            uint index,
            WorkbookSaveManagerExcel2007 saveManager,
			// Specifically pass in whether we are serializing out a combo chart. If we are serializing a combo,
			// then we should not be serializing the xvals.
			//
			bool isCombo = false
        )
        {
            // Builds a scatter series element; the group always goes through the line-only path,
            // so the series Line becomes the outline and any series fill is not written to the
            // group.
            Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ScatterSer ctScatterSer = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ScatterSer();

            Sheet sheet = igChart.Sheet;
            Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.EG_SerShared group = ctScatterSer.Group;
            // Only the plain XYScatter type counts here; it asks InitializeGroup to write NoFill
            // on the outline when the line has no fill, leaving the markers visible without a
            // connecting line.
            bool isXY = (igChart.ChartType == ChartType.XYScatter);

            // Retained the participation of igSeries into the serialization of the series format in the chart sheet.
            InitializeGroup(group, sheet, igSeries, saveManager, index, useFillAndBorder: false, useNoFillForLineIfNull: isXY);

			#region Xval

			// If we are serializing out a combo chart, then we should not be serializing the xvals.
			//
			if ( !isCombo )
			{
				// The x values come from firstSeries, which the scatter chart passes as the series
				// itself; when it has no XValues, its Values stand in as the x data.
				Infragistics.Documents.Excel.Charts.SeriesValuesBase xvalues = ( firstSeries.XValues == null ) ? firstSeries.Values : firstSeries.XValues;
				// For a non-combo chart the x data comes from firstSeries: its XValues when set,
				// otherwise its Values.
				Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_AxDataSource ctAxDataSource = To_CT_AxDataSource( igChart, xvalues );

				// When isCombo is true this assignment is skipped and XVal stays unset on the
				// element.
				ctScatterSer.XVal = ctAxDataSource;
			}

			#endregion // Cat

			#region Yvalues
			Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_NumDataSource ctNumDataSource = To_CT_NumDataSource(igChart, igSeries);

            ctScatterSer.YVal = ctNumDataSource;
            #endregion //Yvalues

            #region ErrorBars

            ctScatterSer.ErrBars = new List<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ErrBars>();
			ctScatterSer.ErrBars.Add( To_CT_ErrorBars( igChart, igSeries ) );

            #endregion //ErrorBars

            #region Smooth
			// Uses the resolved smoothing value, unlike the line builder, which reads Smooth
			// directly.
			ctScatterSer.Smooth = igSeries.SmoothResolved;
            #endregion //Smooth

            #region Marker
            Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Marker_Chart ctMarkerChart = null;

            // Specifically check for these two chart types. In other instances we have the None marker style
            // and we need to resolve it to something. Basically if the marker style is not None, it gets
            // resolved to be displayed and it should be serialized out.
            //
            if ( igSeries.ChartType != ChartType.XYScatterLinesNoMarkers && igSeries.ChartType != ChartType.XYScatterSmoothNoMarkers )
            {
                // The marker fill falls back in order: MarkerFill, then the Line's fill when a
                // Line exists (that fill may itself be null), then a contrasting fill keyed by the
                // series index; for example, index 2 with no marker fill and no line gives
                // GetContrastingFill(igSeries, 2).
                ChartFillBase markerFill = igSeries.MarkerFill ?? ( igSeries.Line != null ? igSeries.Line.Fill : GetContrastingFill( igSeries, (int)index ) );

                MarkerStyle markerStyle = igSeries.MarkerStyle;
                // None is turned into Automatic on a local copy only, so the marker element is
                // still written for these chart types; the series' MarkerStyle itself is
                // unchanged.
                if ( markerStyle == MarkerStyle.None )
                    markerStyle = MarkerStyle.Automatic;

                ctMarkerChart = To_CT_Marker_Chart(sheet, markerStyle, igSeries.MarkerSizeResolved, markerFill, igSeries.MarkerBorder, igSeries.ChartType);
            }
            else
            {
                // The two no-marker scatter types get an explicit none symbol instead of a marker
                // built from the series settings.
                CT_Marker_Chart ct_marker_Chart = new CT_Marker_Chart();
                ct_marker_Chart.Symbol = new CT_MarkerStyle() { Val = ST_MarkerStyle.none };
                ctMarkerChart = ct_marker_Chart;
            }

            // Minimum line width used when the series has no line.
            //
            int scatterChartLineMinWidthInEMU = Utilities.PointsToEMU(2.25);

            // Tests the series' original MarkerStyle, not the local copy remapped to Automatic
            // above, so a plain XYScatter series whose style is None still reaches this branch.
            if(igChart.ChartType == ChartType.XYScatter && igSeries.MarkerStyle == MarkerStyle.None)
            {
				int seriesLineWidthInEMU;
				if ( igSeries.Line == null )
					seriesLineWidthInEMU = scatterChartLineMinWidthInEMU;
				else
					seriesLineWidthInEMU = Utilities.PointsToEMU( igSeries.Line.WidthInPoints );

				// Replaces the shape properties written by InitializeGroup outright, so the fills
				// and outline set there are discarded for this case.
				group.SpPr = new CT_ShapeProperties_DML();
				group.SpPr.Group2.ClearAllFills( );
                // The outline keeps a flat cap and the chosen width, e.g. 2.25 points converted to
                // EMU when there is no Line, but the next step gives it no fill.
                group.SpPr.Ln = new CT_LineProperties_DML { Cap = ST_LineCap.flat, WidthInEMUs = seriesLineWidthInEMU };
				group.SpPr.Ln.Group_Fill.NoFill = new CT_NoFillProperties();
            }

            ctScatterSer.Marker = ctMarkerChart;

            #endregion //Marker

            #region Trendline

            ctScatterSer.Trendline = To_CT_Trendline_List(sheet, igSeries);

            #endregion //Trendline

            #region DLbls

            ctScatterSer.DLbls = To_CT_DLbls(sheet, igSeries);

            #endregion //DLbls

            #region DPt

            ctScatterSer.DPt = To_CT_DPt_List(sheet, igSeries);

            #endregion //DPt

            #region ExtLst
            ctScatterSer.ExtLst = To_CT_Extension_List(sheet, igSeries, ctScatterSer.ExtLst);
            #endregion //ExtLst

            return ctScatterSer;
        }
        #endregion //To_CT_ScatterSer

        #region To_CT_RadarSer

        /// <summary>
        /// Builds a radar series element; only the filled radar type uses Fill and Border, while
        /// the other radar types take the series Line as outline.
        /// </summary>
        public static Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_RadarSer To_CT_RadarSer(
            WorksheetChart igChart,
            Infragistics.Documents.Excel.Charts.Series igSeries,
            uint index,
            WorkbookSaveManagerExcel2007 saveManager)
        {
            Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_RadarSer ctRadarSer = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_RadarSer();

            Sheet sheet = igChart.Sheet;
            Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.EG_SerShared group = ctRadarSer.Group;

            // Retained the participation of igSeries into the serialization of the series format in the chart sheet.
            InitializeGroup(group, sheet, igSeries, saveManager, index, igChart.ChartType == ChartType.RadarFilled );

            #region Marker
            // Unlike the line builder, the marker is resolved against the chart's type rather than
            // the series' own type.
            ctRadarSer.Marker = To_CT_Marker_Chart(sheet, igSeries.MarkerStyle, igSeries.MarkerSizeResolved, igSeries.MarkerFill, igSeries.MarkerBorder, igChart.ChartType);

            #endregion //Marker

            #region Cat

            Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_AxDataSource ctAxDataSource = To_CT_AxDataSource(igChart, igSeries);

            ctRadarSer.Cat = ctAxDataSource;

            #endregion // Cat

            #region Values
            Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_NumDataSource ctNumDataSource = To_CT_NumDataSource(igChart, igSeries);

            ctRadarSer.Val = ctNumDataSource;
            #endregion //Values

            #region DLbls

            ctRadarSer.DLbls = To_CT_DLbls(sheet, igSeries);

            #endregion //DLbls

            #region DPt

            ctRadarSer.DPt = To_CT_DPt_List(sheet, igSeries);

            #endregion //DPt

            #region ExtLst
            ctRadarSer.ExtLst = To_CT_Extension_List(sheet, igSeries, ctRadarSer.ExtLst);
            #endregion //ExtLst

            return ctRadarSer;
        }
        #endregion //To_CT_RadarSer

        #region To_CT_BubbleSer

        // For bubble chart we will need the 3d flag so we only write that out if its a 3d bubble chart
        //
        private static Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_BubbleSer To_CT_BubbleSer(
            WorksheetChart igChart,
            Infragistics.Documents.Excel.Charts.Series igSeries,
            uint index,
            bool is3D,
            WorkbookSaveManagerExcel2007 saveManager
        )
        {
            // Builds a bubble series element with Fill and Border always used; is3D and the
            // series' chart type both control the Bubble3D flag.
            Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_BubbleSer ctBubbleSer = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_BubbleSer();

            Sheet sheet = igChart.Sheet;
            Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.EG_SerShared group = ctBubbleSer.Group;

            // Retained the participation of igSeries into the serialization of the series format in the chart sheet.
            InitializeGroup(group, sheet, igSeries, saveManager, index, true);

            #region BubbleSize
            // Without explicit BubbleSizes the sizes come from the series-only overload; otherwise
            // the BubbleSizes values are converted with the series passed alongside.
            ctBubbleSer.BubbleSize = igSeries.BubbleSizes == null
                ? To_CT_NumDataSource_BubbleSizes(igChart, igSeries)
                : To_CT_NumDataSource(igChart, igSeries.BubbleSizes, igSeries);
            #endregion //BubbleSize

            #region XVal

            // The x data is built from the series itself through the same overload other builders
            // use for categories, not from a first series as in the scatter builder.
            ctBubbleSer.XVal = To_CT_AxDataSource(igChart, igSeries);
            #endregion //XVal

            #region YVal

            ctBubbleSer.YVal = To_CT_NumDataSource(igChart, igSeries);
            #endregion //YVal


            #region ErrorBars

            // Because To_CT_ErrorBars returns null only when ErrorBars is null, the inner check
            // passes whenever this block runs and the list ends with exactly one element.
            if (igSeries.ErrorBars != null)
            {
                ctBubbleSer.ErrBars = new List<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ErrBars>();
                
                Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ErrBars ctErrBars = To_CT_ErrorBars(igChart, igSeries);
                if (ctErrBars != null)
                {
                    ctBubbleSer.ErrBars = new List<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ErrBars>();
                    ctBubbleSer.ErrBars.Add(ctErrBars);
                }
            }
            #endregion //ErrorBars

            #region Bubble3D

            // Bubble3D is only ever set to true here; when neither this nor the later check
            // applies, the element is left unset rather than written as false.
            if (is3D)
                ctBubbleSer.Bubble3D = (Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean)true;
            #endregion //Bubble3D

            #region Trendline

            ctBubbleSer.Trendline = To_CT_Trendline_List(sheet, igSeries);
            #endregion //Trendline

            #region DLbls

            ctBubbleSer.DLbls = To_CT_DLbls(sheet, igSeries);
            #endregion //DLbls

            #region DPt

            ctBubbleSer.DPt = To_CT_DPt_List(sheet, igSeries);
            #endregion //DPt

            #region ExtLst

			ctBubbleSer.ExtLst = To_CT_Extension_List( sheet, igSeries, ctBubbleSer.ExtLst );
			#endregion //ExtLst

			// A series with the 3D bubble effect always serializes out the Bubble3D flag.
			//
			if ( igSeries.ChartType == ChartType.Bubble3DEffect )
				ctBubbleSer.Bubble3D = (Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean)true;

            // Reached after the Bubble3DEffect check, so a series of that type gets the flag even
            // when is3D was false.
            return ctBubbleSer;
        }
        #endregion //To_CT_BubbleSer

        #region To_CT_SurfaceSer

        /// <summary>
        /// Builds a surface series element that carries only the shared group, categories and
        /// values; no markers, error bars, labels, per-point formats or extensions are written for
        /// it.
        /// </summary>
        private static Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_SurfaceSer To_CT_SurfaceSer(
            WorksheetChart igChart,
            Infragistics.Documents.Excel.Charts.Series igSeries,
            uint index,
            bool is3D,
            WorkbookSaveManagerExcel2007 saveManager
        )
        {
            Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_SurfaceSer ctSurfaceSer = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_SurfaceSer();

            Sheet sheet = igChart.Sheet;
            Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.EG_SerShared group = ctSurfaceSer.Group;

            // Retained the participation of igSeries into the serialization of the series format in the chart sheet.
            InitializeGroup(group, sheet, igSeries, saveManager, index, true);

            #region Cat

            Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_AxDataSource ctAxDataSource = To_CT_AxDataSource(igChart, igSeries);

            ctSurfaceSer.Cat = ctAxDataSource;

            #endregion // Cat

            #region Values
            Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_NumDataSource ctNumDataSource = To_CT_NumDataSource(igChart, igSeries);

            ctSurfaceSer.Val = ctNumDataSource;
            #endregion //Values

            return ctSurfaceSer;
        }
        #endregion //To_CT_SurfaceSer

        #region To_CT_DPt_List

        /// <summary>
        /// Returns null for a null series; otherwise returns a list that is possibly empty and
        /// holds only the points whose ShouldSerialize(false) is true.
        /// </summary>
        private static List<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DPt> To_CT_DPt_List(
            Sheet sheet,
            Infragistics.Documents.Excel.Charts.Series igSeries
        )
        {
            if (igSeries == null)
                return null;

            WorksheetChart chart = igSeries.Chart;

            bool bubble3D = igSeries.ChartType == ChartType.Bubble3DEffect;
            // A series that belongs to no chart is treated as varying colors.
            bool varyColors = chart == null ? true : chart.VaryColors;

            DataPointCollection dataPoints = igSeries.DataPointCollection;
            List<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DPt> list = new List<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DPt>(dataPoints.Count);

            // Idx records the point's position in the collection, so gaps are allowed: with points
            // 0 to 4 where only 1 and 3 need saving, two elements with Idx 1 and 3 are produced.
            for (int i = 0; i < dataPoints.Count; i++)
            {
                DataPoint dataPoint = dataPoints[i];
                if (dataPoint.ShouldSerialize(false))
                {
                    ChartFillBase fill = dataPoint.FillResolved;
                    // A point with no resolved fill gets a contrasting fill keyed by its own index
                    // only when colors vary; otherwise the fill stays null and only the border is
                    // written.
                    if (null == fill && varyColors)
                        fill = GetContrastingFill(igSeries, i);

                    ChartBorder border = dataPoint.BorderResolved;

                    Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DPt ctDPt = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DPt();

                    ctDPt.Idx = new CT_UnsignedInt() { Val = (uint)i };
                    ctDPt.SpPr = To_CT_ShapeProperties_DML(sheet, fill, border);

                    // The resolved explosion is always written for a saved point, as an unsigned
                    // value.
                    ctDPt.Explosion = new CT_UnsignedInt() { Val = (uint)dataPoint.ExplosionResolved };
                    ctDPt.Bubble3D = bubble3D;
                    ctDPt.InvertIfNegative = dataPoint.InvertIfNegativeResolved;

					// Check SupportsDataPointMarkers to determine if the point markers are supported.
					//
					bool supportsDataPointMarkers = WorksheetChart.SupportsDataPointMarkers( igSeries.ChartType );

					// Chart types without per-point markers get a null Marker, so no marker
					// element is written for their points.
					ctDPt.Marker = !supportsDataPointMarkers
						? null
						: To_CT_Marker_Chart( sheet, dataPoint.MarkerStyleResolved, dataPoint.MarkerSizeResolved, dataPoint.MarkerFillResolved, dataPoint.MarkerBorderResolved );

                    // Picture options are copied from the data point rather than the series.
                    ctDPt.PictureOptions.SetPicOptions(dataPoint);

                    list.Add(ctDPt);
                }
            }

            return list;
        }
        #endregion //To_CT_DPt_List

        #region To_CT_BandFmts

        // A 3d chart will require that the band formats be specified for each of the series.
        //
        private static Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_BandFmts To_CT_BandFmts(
            Sheet sheet,
            WorksheetChart igChart)
        {
            // Finds the longest Values array across all series, skipping series without values;
            // series of 3 and 5 values give 5 band formats, indices 0 to 4, and an empty
            // collection gives an empty BandFmt list.
            int count = 0;
            foreach (Series igSeries in igChart.SeriesCollection)
            {
                var igSeriesValues = igSeries.Values;
                object[] igValues = null == igSeriesValues ? null : igSeriesValues.GetValues();
                if (igValues != null && igValues.Length > count)
                    count = igValues.Length;
            }

            CT_BandFmts ctBandFmts = new CT_BandFmts();
            ctBandFmts.BandFmt = new List<CT_BandFmt>();

            for (int i = 0; i < count; i++)
            {
                // Each band gets a solid contrasting fill keyed by its band index with the chart
                // as owner, and no border.
                ChartSolidFill fill = GetContrastingFill(igChart, i);

                CT_BandFmt ctBandFmt = new CT_BandFmt();
                ctBandFmt.Idx = new CT_UnsignedInt() { Val = (uint)i };
                ctBandFmt.SpPr = To_CT_ShapeProperties_DML(sheet, fill, null);

                ctBandFmts.BandFmt.Add(ctBandFmt);
            }

            return ctBandFmts;
        }
        #endregion //To_CT_BandFmts

        #region InitializeGroup

        /// <summary>
        /// Fills the part shared by every series element: Idx from the caller's index, plot order,
        /// name and shape properties. useFillAndBorder picks filled-shape mode or line-only mode,
        /// and useNoFillForLineIfNull applies only in line-only mode.
        /// </summary>
        private static void InitializeGroup(
            Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.EG_SerShared group,
            Sheet sheet,
            Infragistics.Documents.Excel.Charts.Series igSeries,
            WorkbookSaveManagerExcel2007 saveManager,
            uint index,
            bool useFillAndBorder,
            bool useNoFillForLineIfNull = false
            )
        {
            // Idx is the caller's position value, while Order below comes from the collection's
            // resolved plot order; the two can differ.
            group.Idx = index;

            SeriesCollection seriesCollection = igSeries.Chart == null ? null : igSeries.Chart.SeriesCollection;
            uint? igOrder = null;
            // A series that belongs to no chart has no collection to resolve against, so Order is
            // left unset.
            if (null != seriesCollection)
                igOrder = seriesCollection.GetResolvedPlotOrder(igSeries);

            if (igOrder != null)
                group.Order = igOrder.Value;

            // Tx is written only for a named series; the name is converted with the sheet and save
            // manager.
            if (igSeries.Name != null)
                group.Tx = DMLChartUtils.To_CT_SerTx(igSeries.Name, sheet, saveManager);

			
			// In line-only mode fill is null and the outline comes from the series Line; in filled
			// mode both Fill and Border come from the series.
			ChartFillBase fill = useFillAndBorder ? igSeries.Fill : null;
			ChartLineBase border = useFillAndBorder ? igSeries.Border : ( igSeries.Line );
           
            #region Line and Fill

            
            if ( !useFillAndBorder )
            {
                // A missing Line is replaced by a new ChartLine used only for this conversion, so
                // line-only mode always passes a non-null outline.
                if ( border == null )
                    border = new ChartLine();

				// Make sure the series.Fill overrides seriesline.Fill.
				// 
				if ( null == border.Fill )
					border.Fill = fill;

                // Clearing fill ensures line-only series write no shape fill, only the outline.
                fill = null;
            }

            group.SpPr = To_CT_ShapeProperties_DML(sheet, fill, border);

			#endregion //  Line and Fill

			#region Default colors

			// In line-only mode border can no longer be null here, so the test comes down to
			// whether the line has a fill.
			if ( !useFillAndBorder && useNoFillForLineIfNull )
			{
				if ( null == border || null == border.Fill )
				{
					// If the line has no fill, serialize out NoFill on the line.
					//
					if ( group.SpPr.Ln == null )
						group.SpPr.Ln = new CT_LineProperties_DML();

					// Writes an explicit NoFill on the outline, creating the line properties first
					// if the shape conversion left none.
					group.SpPr.Ln.Group_Fill.SetNoFill();
				}
			}

			#endregion // Default colors
		}
        #endregion //InitializeGroup

        #region InitializeGroup
        /// <summary>
        /// Pie overload: copies the chart's VaryColors flag and appends one pie series per entry,
        /// using its position as the index, e.g. the third series gets index 2.
        /// </summary>
        private static void InitializeGroup(
            Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.EG_PieChartShared group,
            WorksheetChart igChart,
            Sheet sheet,
            WorkbookSaveManagerExcel2007 saveManager
            )
        {
            group.VaryColors = igChart.VaryColors;

            for (int i = 0; i < igChart.SeriesCollection.Count; i++)
            {
                Infragistics.Documents.Excel.Charts.Series igSeries = igChart.SeriesCollection[i];

				Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PieSer ctPieSer = To_CT_PieSer( igChart, igSeries, (uint)i, saveManager );
				group.Ser.Add(ctPieSer);
            }
        }
        #endregion //InitializeGroup


		#region GetContrastingFill
		/// <summary>
		/// Delegates to Utilities; callers here pass either a series with a series or point index,
		/// or the chart with a band index.
		/// </summary>
		public static ChartSolidFill GetContrastingFill( IChartObject owner, int index )
		{
			return Utilities.GetContrastingFill( owner, index );
		}
		#endregion // GetContrastingFill



		#region To_CT_ErrorBars

		/// <summary>
		/// Returns null when the series has no error bars; otherwise writes direction, value type
		/// and value, applies the fill to the outline only when one is set, and always writes the
		/// width and end cap.
		/// </summary>
		private static Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ErrBars To_CT_ErrorBars(WorksheetChart igChart, Infragistics.Documents.Excel.Charts.Series igSeries)
		{
			Sheet sheet = igChart.Sheet;
			ErrorBars errorBars = igSeries.ErrorBars;
			if ( null == errorBars )
				return null;

			Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ErrBars ctErrBars = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ErrBars();
			// Direction and value type are mapped to their schema enumerations through extension
			// methods.
			ctErrBars.ErrBarType = new CT_ErrBarType() { Val = errorBars.Direction.To_ST_ErrBarType() };
			ctErrBars.ErrValType = new CT_ErrValType() { Val = errorBars.ErrorValueType.To_ST_ErrValType() };
			ctErrBars.Val = errorBars.Value;

			// The shape and line properties are created only when missing, so the fill and width
			// below always have a line to attach to.
			if ( null == ctErrBars.SpPr )
				ctErrBars.SpPr = new CT_ShapeProperties_DML();
			if ( null == ctErrBars.SpPr.Ln )
				ctErrBars.SpPr.Ln = new CT_LineProperties_DML();
			if ( null != errorBars.Fill )
			{
				ctErrBars.SpPr.Ln.Group_Fill.SetFill( errorBars.Fill, sheet );
			}

			// Always serialize the line width so defaults are handled correctly in Excel
			//
			ctErrBars.SpPr.Ln.WidthInEMUs = Utilities.PointsToEMU( errorBars.WidthInPoints );
			// NoEndCap is true only for the NoCap style; every other end style writes false.
			ctErrBars.NoEndCap = errorBars.EndStyle == EndStyleCap.NoCap;
			return ctErrBars;
		}
		#endregion //To_CT_ErrorBars
	}
}
