/*
 * Converts one worksheet chart of the newer chart family (waterfall, funnel, box-and-whisker,
 * histogram, pareto, treemap, sunburst, region map) into a ChartEx chart-space object tree and
 * hands it to that tree's own Save for XML output. Save drives the sequence. It validates the
 * series types, builds the shared chart-data block first, then the title, fill and border, legend
 * and series, and finally the axes. The data block must come before the series because each series
 * finds its data id through the block's per-series dictionary. Formula text for data, names and
 * categories is never built here; it is looked up in the save manager's named-reference map, which
 * must already contain each formula. All helpers are static and keep no state between calls.
 */
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    /// <summary>
    /// Reads/serializes/writes a ChartEx XML file.
    /// </summary>
    internal class ChartExSerializer
    {
        /// <summary>
        /// The sheet is kept for the whole serializer's lifetime; Save reads its workbook and
        /// passes it to every shape, text and color conversion.
        /// </summary>
        public ChartExSerializer(Sheet sheet)
        {
            // A null sheet is accepted here; Save then finds no workbook and writes nothing.
            this.Sheet = sheet;
        }

        /// <summary>
        /// Source sheet of the chart. Its Workbook must be non-null or Save returns before
        /// producing any output.
        /// </summary>
        public Sheet Sheet { get; private set; }

        /// <summary>
        /// Saves the Ignite UI Spreadsheet chart to ChartEx XML.
        /// </summary>
        /// <param name="igChart"></param>
        /// <param name="partManager"></param>
        /// <param name="saveManager"></param>
        /// <param name="writer"></param>
        public void Save(
            // chart:
            WorksheetChart igChart, 

            // required:
            XmlPartManagerBase partManager, 
            
            // dependencies:
            WorkbookSaveManagerExcel2007 saveManager, 
            XmlWriteManager writer)
        {
            // A null chart is silently skipped rather than raising an error, so callers may pass
            // the chart unconditionally.
            if (igChart == null) 
                return;

            // Validation runs before anything else, so an incompatible series layout throws before
            // any XML object is created or written.
            VerifySeries(igChart);

            Sheet srcSheet = this.Sheet;

            // Without a sheet, or with a sheet that has no workbook, the method returns early and
            // writes no part at all.
            Workbook srcWorkbook; if ((srcSheet == null)) srcWorkbook = null;else srcWorkbook = srcSheet.Workbook;
            Workbook srcWb = srcWorkbook;
            if (srcWb == null)
            {
                return;
            }

            // instance of Complex Document ChartEx file being initialized
            var chartSpaceEx = new CT_ChartSpaceEx();

            // convert chart data (no XML output, just transform)
            var namedRefs = saveManager.ChartExNamedReferenceMap;
            // The chart data must be built before the series because To_CT_Series looks up each
            // series in ChartData.DataBySeries to get its dataId. The named-reference map supplies
            // the formula text; values whose formula is not in the map produce no dimension.
            chartSpaceEx.ChartData = To_CT_ChartData(igChart, namedRefs);

            // chartEx
            chartSpaceEx.Chart = new CT_ChartEx();

            // <title>
            if (igChart.ChartTitle != null)
            {
                // Position and alignment come from the title's ElementPosition; the text and shape
                // properties are filled in only when the title reports it should be serialized.
                chartSpaceEx.Chart.Title = To_CT_ChartTitle(igChart.ChartTitle, srcSheet);
            }

            // <plotArea>
            chartSpaceEx.Chart.PlotArea = new CT_PlotAreaEx();
            // The plot-area region is always created even when it ends up with no surface, because
            // the series loop below adds directly into its Series collection.
            chartSpaceEx.Chart.PlotArea.PlotAreaRegion = new CT_PlotAreaRegion();

            // <chartSpace spPr>
            ChartFillBase igChartFill = igChart.ChartArea.Fill;
            // The chart-space shape properties are produced if either fill or border is set; a
            // null member is handed through to the shared DML converter as is.
            ChartBorder igChartBorder = igChart.ChartArea.Border;
            if (igChartFill != null || igChartBorder != null)
            {
                // The last argument is passed as null, as in every shape-properties call in this
                // class.
                chartSpaceEx.SpPr = ChartSerializer.To_CT_ShapeProperties_DML(
                    srcSheet, igChartFill, igChartBorder, null);
            }

            // <plotArea spPr>
            ChartFillBase igPlotAreaFill = igChart.PlotArea.Fill;
            // The plot surface element is only created when the plot area has a fill or a border;
            // otherwise PlotSurface stays unset.
            ChartBorder igPlotAreaBorder = igChart.PlotArea.Border;
            if (igPlotAreaFill != null || igPlotAreaBorder != null)
            {
                // The plot surface only carries shape properties here, so it is built, filled and
                // then attached to the region.
                CT_PlotSurface igPlotArea = new CT_PlotSurface();
                igPlotArea.SpPr = ChartSerializer.To_CT_ShapeProperties_DML(
                    srcSheet, igPlotAreaFill, igPlotAreaBorder, null);
                var chartExPlotArea = igPlotArea;
                chartSpaceEx.Chart.PlotArea.PlotAreaRegion.PlotSurface = chartExPlotArea;
            }

            // A missing legend leaves Chart.Legend unset rather than writing an empty element.
            var legend = igChart.Legend;
            if (legend != null)
            {
                // Position, alignment, overlay, fill and font are converted in To_CT_LegendEx; see
                // there for the fixed text settings it uses.
                chartSpaceEx.Chart.Legend = To_CT_LegendEx(legend, srcSheet);
            }

            // <plotArea series>
            var allSeries = To_CT_Series_List(igChart, chartSpaceEx.ChartData, srcSheet, saveManager);
            // The series come back already linked through OwnerIdx, so they can be appended in the
            // enumeration order of the returned collection.
            foreach (var chartExSeries in allSeries)
            {
                // Each converted series is attached to the same plot-area region created above.
                chartSpaceEx.Chart.PlotArea.PlotAreaRegion.Series.Add(chartExSeries);
            }

            // <plotArea axis>
            chartSpaceEx.Chart.PlotArea.Axes.InitializeFrom(igChart, srcSheet, saveManager);

            // INIT FINISHED, PERFORM XML OUTPUT...
            chartSpaceEx.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/chartSpace");
        }

        #region To_CT_Series_List and CT_Series

        /// <summary>
        /// Converts every series, then does a second pass that links child series to their owners.
        /// The link needs both converted objects to exist, so it cannot be done during the first
        /// loop. Each series gets SerializationIndex equal to its position in SeriesCollection, and
        /// OwnerIdx points at the owner's index. Example: with series [ColumnClustered at 0, Pareto
        /// at 1] where series 1's OwningSeries is series 0, series 1 gets OwnerIdx 0.
        /// </summary>
        private static IEnumerable<CT_Series> To_CT_Series_List(
            WorksheetChart igChart,
            CT_ChartData chartData,
            Sheet sheet,
            WorkbookSaveManager saveManager)
        {
            // Keyed by the source series so the second pass can find the converted object for both
            // a series and its owner.
            var igSeriesToSeriesExMap = new Dictionary<Infragistics.Documents.Excel.Charts.Series, CT_Series>();
            for (int i = 0; i < igChart.SeriesCollection.Count; i++)
            {
                // The loop index becomes the series' SerializationIndex, which is also what
                // OwnerIdx values refer to.
                var igSeries = igChart.SeriesCollection[i];
                var chartExSeries = To_CT_Series(igSeries, i, chartData, sheet, saveManager);
                // Dictionary.Add throws if the same series instance appears twice in the
                // collection.
                igSeriesToSeriesExMap.Add(igSeries, chartExSeries);
            }

            // assign OwnerIdx FKs
            foreach (var igSeries in igChart.SeriesCollection)
            {
                // Only series with an owner get an OwnerIdx; all others leave it unset.
                if (igSeries.OwningSeries != null)
                {
                    // referencing next series:
                    CT_Series referencingSeries = null;
                    CT_Series referencedSeries = null;
                    // TryGetValue leaves the output null when a series was not converted, for
                    // example when To_CT_Series returned null for a null entry.
                    igSeriesToSeriesExMap.TryGetValue(igSeries, out referencingSeries);
                    igSeriesToSeriesExMap.TryGetValue(igSeries.OwningSeries, out referencedSeries);
                    // If the owner is not part of this chart's collection, no link is written
                    // instead of failing.
                    if (referencingSeries != null && referencedSeries != null)
                    {
                        // SerializationIndex is a non-negative collection index, so the cast to
                        // uint keeps its value.
                        referencingSeries.OwnerIdx = (uint)referencedSeries.SerializationIndex;
                    }
                }
            }

            // The dictionary values are returned directly; their order is the order in which the
            // dictionary enumerates them.
            return igSeriesToSeriesExMap.Values;
        }

        /// <summary>
        /// Converts the specified Ignite UI Spreadsheet series to a "ChartEx" XML series.
        /// </summary>
        /// <param name="igSeries"></param>
        /// <param name="index"></param>
        /// <param name="chartData"></param>
        /// <param name="sheet"></param>
        /// <param name="saveManager"></param>
        /// <returns></returns>
        private static CT_Series To_CT_Series(
            Infragistics.Documents.Excel.Charts.Series igSeries,
            int index,
            CT_ChartData chartData,
            Sheet sheet,
            WorkbookSaveManager saveManager)
        {
            // A null series yields null; callers receive it as a map value rather than an
            // exception here.
            if (igSeries == null) return null;

            // The owning chart supplies the chart-level type used to pick the axis id and passed
            // to the layout-properties step.
            var seriesChart = igSeries.Chart;

            // <dataId>
            uint? dataId = null;
            // A series with no explicitly set values or X values has no entry in DataBySeries, so
            // it is written without a dataId.
            CT_Data seriesData = null;
            if (chartData.DataBySeries.TryGetValue(igSeries, out seriesData))
            {
                // The id was assigned in To_CT_ChartData as the data block's position in
                // ChartData.Data.
                dataId = seriesData.Id;
            }

            // The layout id is derived from the series' own chart type, not the chart's.
            var chartExSeries = new CT_Series()
            {
                LayoutId = igSeries.ChartType.To_ST_SeriesLayout(),
                SerializationIndex = index
            };
            // DataId is only created when the series has data, so the element is omitted
            // otherwise.
            if (dataId != null)
            {
                chartExSeries.DataId = new CT_DataId
                {
                    Val = dataId.Value
                };
            }

            // <series axId> (0 or 1)
            var axIdResolved = GetAxisId(igSeries, seriesChart);
            // Treemap, sunburst and region-map charts have no axis id, so their series carry an
            // empty AxisIds list.
            if (axIdResolved != null)
            {
                // At most one axis id is added per series.
                chartExSeries.AxisIds.Add(axIdResolved.Value);
            }

            Infragistics.Documents.Excel.Charts.SeriesName igSeriesName = igSeries.Name;
            // A name with no formula behind it produces no tx element; literal names are not
            // written here.
            if (igSeriesName != null && igSeriesName._formula != null)
            {
                // we need cell ADDRESS (as formula) referencing the cell.
                string refName = null;
                // The formula must already be registered in the save manager's named-reference
                // map; if it is not, the series is written without a name.
                if (saveManager.ChartExNamedReferenceMap.TryGetValue(igSeriesName._formula, out refName))
                {
                    // The name is written as a column-direction formula reference through the
                    // text-data element.
                    chartExSeries.Tx = new CT_Text
                    {
                        TxData = new CT_TextData
                        {
                            F = new CT_Formula
                            {
                                Dir = ST_FormulaDirection.col,
                                Value = refName
                            }
                        }
                    };
                }
            }

            // <spPr>
            var igFill = igSeries.Fill;
            // Line-style series store their outline in Line, others in Border; the same outline
            // slot of spPr receives whichever one applies.
            ChartLineBase igLine = null;
            // The choice of outline source is shared with the deserializer so that reading and
            // writing agree on which property holds the outline.
            if (ChartExDeserializer.UsesLineFill(igSeries.ChartType))
            {
                igLine = igSeries.Line;
            }
            else
            {
                igLine = igSeries.Border;
            }

            // spPr is skipped only when both fill and outline are null.
            if (igFill != null || igLine != null)
            {
                chartExSeries.SpPr = ChartSerializer.To_CT_ShapeProperties_DML(
                    sheet, igFill, igLine, null);
            }

            // <layoutPr>
            chartExSeries.LayoutPr = To_CT_SeriesLayoutProperties(igSeries, seriesChart.ChartType, sheet);

            // <dataPt> elements
            for (int i = 0; i < igSeries.DataPointCollection.Count; i++)
            {
                var igDataPoint = igSeries.DataPointCollection[i];
                if (igDataPoint.Fill != null || igDataPoint.Border != null)
                {
                    CT_DataPoint dataPoint = new CT_DataPoint
                    {
                        Idx = (uint)i,
                        SpPr = ChartSerializer.To_CT_ShapeProperties_DML(
                            sheet, igDataPoint.Fill, igDataPoint.Border, null)
                    };
                    chartExSeries.DataPoints.Add(dataPoint);
                }
            }

            // <DLBs>
            // NOTE: also handles Category/Value showing logic
            if (igSeries.ShowDataLabels)
            {
                var igSeriesDataLabels = igSeries.DataLabels;
                var chartExDataLabels = new CT_DataLabels()
                {
                    Pos = igSeries.DataLabels.LabelPosition.ResolveForChartType(igSeries.ChartType).To_ST_DataLabelPos(),
                    NumFmt = To_CT_NumberFormat(igSeriesDataLabels.NumberFormat, igSeriesDataLabels.NumberFormatLinked),
                    Visibility = To_CT_DataLabelVisibilities(igSeriesDataLabels),
                    Separator = igSeriesDataLabels.Separator,
                    TxPr = ChartSerializer.To_CT_TxPr(
                        sheet,
                        ChartSerializer.To_CT_TextBodyProperties_DML(
                            sheet,
                            igSeriesDataLabels.Rotation,
                            igSeriesDataLabels.HorizontalOverflow,
                            igSeriesDataLabels.VerticalOverflow,
                            igSeriesDataLabels.TextDirection,
                            igSeriesDataLabels.WrapText,
                            igSeriesDataLabels.VerticalAlignment),
                        igSeriesDataLabels.DefaultFont,
                        null,
                        igSeriesDataLabels.ReadingOrder)
                };

                // <dLbls><spPr>
                if (igSeriesDataLabels.Fill != null || igSeriesDataLabels.Border != null)
                {
                    // Label fill and border become the dLbls shape properties only when at least
                    // one of them is set.
                    chartExDataLabels.SpPr = ChartSerializer.To_CT_ShapeProperties_DML(
                        sheet, igSeriesDataLabels.Fill, igSeriesDataLabels.Border, null);
                }

                // <dLbl> elements
                // analyze Series - look for DataPoint's DataLabels where IsDeleted == true,
                // and add 'hidden labels'
                List<int> hiddenDataLabelIndecies = null;
                // Collects the positions of points whose label is marked deleted; the list is only
                // allocated when the first such point appears.
                for (int i = 0; i < igSeries.DataPointCollection.Count; i++)
                {
                    var dataLabel = igSeries.DataPointCollection[i].DataLabel;
                    if (dataLabel != null && dataLabel.IsDeleted)
                    {
                        if (hiddenDataLabelIndecies == null)
                        {
                            hiddenDataLabelIndecies = new List<int>();
                        }
                        hiddenDataLabelIndecies.Add(i);
                    }
                }
                if (hiddenDataLabelIndecies != null && hiddenDataLabelIndecies.Count > 0)
                {
                    // Each deleted label is written as a hidden-label entry carrying only the
                    // point index.
                    foreach (var hiddenIndex in hiddenDataLabelIndecies)
                    {
                        chartExDataLabels.HiddenDataLabels.Add(new CT_DataLabelHidden()
                        {
                            Idx = (uint)hiddenIndex
                        });
                    }
                }

                // Every point that has its own DataLabel object gets a dLbl entry, including
                // points whose label was recorded as hidden above.
                for (int i = 0; i < igSeries.DataPointCollection.Count; i++)
                {
                    Infragistics.Documents.Excel.Charts.DataPoint igDataPoint = igSeries.DataPointCollection[i];
                    Infragistics.Documents.Excel.Charts.DataLabel igDataLabel = igDataPoint.DataLabel;
                    if (igDataLabel != null)
                    {
                        // The loop index becomes the dLbl Idx, matching the dataPt and
                        // hidden-label indices for the same point.
                        var dataLabel = To_CT_DataLabel(igDataLabel, igSeries, i, sheet);
                        chartExDataLabels.DataLabels.Add(dataLabel);
                    }
                }

                // The labels are attached only after hidden and per-point entries are complete.
                chartExSeries.DataLabels = chartExDataLabels;
            }

            // <geoPr>
            if (igSeries.ChartType == ChartType.RegionMap)
            {
                // Region maps need layoutPr to exist. To_CT_SeriesLayoutProperties returns a fresh
                // object for RegionMap because that type is not in its switch.
                SerializeGeoMapSettings(igSeries, chartExSeries, sheet, saveManager);
            }

            return chartExSeries;
        }

        /// <summary>
        /// Called when the series is a map type series: GeoProperties (geoPr), etc
        /// </summary>
        /// <param name="igSeries"></param>
        /// <param name="series"></param>
        /// <param name="sheet"></param>
        /// <param name="saveManager"></param>
        private static void SerializeGeoMapSettings(Infragistics.Documents.Excel.Charts.Series igSeries,
            CT_Series series, 
            Sheet sheet,
            WorkbookSaveManager saveManager)
        {
            // Null inputs are ignored, so the series keeps whatever layout properties it already
            // has.
            if (igSeries == null || series == null)
                return;

            var igSettings = igSeries.GeographicMapSettings;
            // Missing settings are replaced with the library defaults, so a region-map series
            // always gets a geography element.
            if (igSettings == null) igSettings = GeographicMapSettings.CreateDefault();

            // The geo cache is written with no binary payload, a clear element and the provider
            // name; only the provider comes from the settings.
            var geoPr = new CT_Geography()
            {
                Attribution = igSettings.Attribution,
                CultureLanguage = igSettings.CultureLanguage,
                CultureRegion = igSettings.CultureRegion,
                GeoCache = new CT_GeoCache()
                {
                    Binary = null,
                    Clear = new CT_Clear(),
                    Provider = igSettings.Provider
                }
            };

            // Projection and viewed region are optional; when null, the corresponding attributes
            // are left unset.
            if (igSettings.Projection != null)
            {
                geoPr.ProjectionType = igSettings.Projection.Value.To_ST_GeoProjectionType();
            }
            if (igSettings.Area != null)
            {
                geoPr.ViewedRegionType = igSettings.Area.Value.To_ST_GeoMappingLevel();
            }
            // The region label layout is always written, converted from the settings' Labels
            // value. It assumes LayoutPr is non-null, which holds for RegionMap series.
            series.LayoutPr.RegionLabelLayout = new CT_RegionLabelLayout
            {
                Val = igSettings.Labels.To_ST_RegionLabelLayout()
            };

            // With no color settings, neither value-color positions nor value colors are written.
            var igSeriesColors = igSettings.Colors;
            if (igSeriesColors != null)
            {
                // A diverging color scheme is signalled by a position count of 3, matching its
                // minimum, midpoint and maximum stops; other schemes leave the count unset.
                if (igSeriesColors.SeriesColor == GeographicMapSeriesColor.Diverging)
                {
                    series.ValueColorPositions = new CT_ValueColorPositions
                    {
                        Count = 3
                    };
                }

                var minColor = igSeriesColors.Minimum;
                var midColor = igSeriesColors.Midpoint;
                var maxColor = igSeriesColors.Maximum;
                // ValueColors is created only if at least one stop exists, and each stop is filled
                // independently, so a two-stop scheme writes only its minimum and maximum.
                if (minColor != null || midColor != null || maxColor != null)
                {
                    series.ValueColors = new CT_ValueColors();
                    if (minColor != null)
                    {
                        series.ValueColors.MinColor = new CT_SolidColorFillProperties();
                        // Each color is converted through the solid-fill group against the sheet,
                        // which provides the workbook context for theme colors.
                        series.ValueColors.MinColor.Group.InitializeFrom(minColor, sheet);
                    }
                    if (midColor != null)
                    {
                        series.ValueColors.MidColor = new CT_SolidColorFillProperties();
                        series.ValueColors.MidColor.Group.InitializeFrom(midColor, sheet);
                    }
                    if (maxColor != null)
                    {
                        series.ValueColors.MaxColor = new CT_SolidColorFillProperties();
                        series.ValueColors.MaxColor.Group.InitializeFrom(maxColor, sheet);
                    }
                }
            }

            // The geography element is attached last, after the label layout has been set on the
            // same LayoutPr.
            series.LayoutPr.Geography = geoPr;
        }

        /// <summary>
        /// Resolves the "AxisId" value of a Series.
        /// </summary>
        /// <param name="igSeries"></param>
        /// <param name="igChart"></param>
        /// <returns></returns>
        private static ST_AxisId? GetAxisId(Infragistics.Documents.Excel.Charts.Series igSeries, WorksheetChart igChart)
        {
            // The choice depends on the chart's type, not the series' type. For example, the
            // ColumnClustered series of a Pareto chart still takes its own axis id.
            int? axIdValue = null;
            switch (igChart.ChartType)
            {
                case ChartType.Waterfall:
                case ChartType.Funnel:
                case ChartType.BoxAndWhisker:
                case ChartType.Histogram:
                case ChartType.Pareto:
                    // For the five axis-based chart types the series' axis id is used; this
                    // dereferences igSeries.Axis.
                    axIdValue = igSeries.Axis.AxisID;
                    break;

                case ChartType.RegionMap:
                    // Region map, sunburst and treemap write no axis id; they fall through with
                    // the value still null.
                    break;

                case ChartType.Sunburst:
                    break;

                case ChartType.Treemap:
                    break;
            }

            if (axIdValue != null)
            {
                // The integer axis id is reinterpreted as unsigned for the XML type.
                return new ST_AxisId { Value = (uint)axIdValue.Value };
            }
            return null;
        }
        #endregion // To_CT_Series_List and CT_Series

        /// <summary>
        /// Converts the specified Ignite UI Spreadsheet number format settings to their ChartEx XML equivalent.
        /// </summary>
        /// <param name="format"></param>
        /// <param name="sourceLinked"></param>
        /// <returns></returns>
        private static CT_NumberFormat To_CT_NumberFormat(string format, bool sourceLinked)
        {
            // Both values are copied unchanged; a null format code is passed through rather than
            // replaced.
            return new CT_NumberFormat
            {
                FormatCode = format,
                SourceLinked = sourceLinked
            };
        }

        /// <summary>
        /// Called when a <see cref="DataLabel"/> instance exists for a particular <see cref="DataPoint"/> in a <see cref="Series"/>.
        /// </summary>
        /// <param name="igDataLabel"></param>
        /// <param name="igSeries"></param>
        /// <param name="index"></param>
        /// <param name="sheet"></param>
        /// <returns></returns>
        private static CT_DataLabel To_CT_DataLabel(
            Infragistics.Documents.Excel.Charts.DataLabel igDataLabel,
            Infragistics.Documents.Excel.Charts.Series igSeries,
            int index,
            Sheet sheet)
        {
            // A null label yields null, so the caller would add a null entry to the dLbl list.
            if (igDataLabel == null) return null;

            // layout:
            var dataLabel = new CT_DataLabel
            {
                Idx = (uint)index,
                Pos = igDataLabel.LabelPosition.ResolveForChartType(igSeries.ChartType).To_ST_DataLabelPos(),
                NumFmt = To_CT_NumberFormat(igDataLabel.NumberFormat, igDataLabel.NumberFormatLinked),
                Visibility = To_CT_DataLabelVisibilities(igDataLabel),
                Separator = igDataLabel.Separator
            };

            // spPr
            var igFill = igDataLabel.Fill;
            ChartBorder igBorder = igDataLabel.Border;
            // Shape properties are written only when the label has its own fill or border.
            if (igFill != null || igBorder != null)
            {
                dataLabel.SpPr = ChartSerializer.To_CT_ShapeProperties_DML(
                    sheet, igFill, igBorder, null);
            }

            // txPr
            var bodyPr = ChartSerializer.To_CT_TextBodyProperties_DML(
                    sheet,
                    igDataLabel.Rotation,
                    igDataLabel.HorizontalOverflow,
                    igDataLabel.VerticalOverflow,
                    igDataLabel.TextDirection,
                    igDataLabel.WrapText,
                    igDataLabel.VerticalAlignment);

            // When text body properties were produced, shape auto-fit is turned on so the label
            // box grows to fit its text.
            if (bodyPr != null)
            {
                // "Word style" overflow
                bodyPr.Group1.SpAutoFit = new CT_TextShapeAutofit();
            }

            // Unlike the series-level labels, a point label also passes its custom Text, so a
            // point label can carry its own rich text.
            dataLabel.TxPr = ChartSerializer.To_CT_TextBody_DML(
                bodyPr,
                igDataLabel.DefaultFont,
                igDataLabel.Text,
                igDataLabel.ReadingOrder,
                sheet, null, false);

            // An empty list style is attached whenever a text body exists.
            if (dataLabel.TxPr != null)
            {
                dataLabel.TxPr.LstStyle = new CT_TextListStyle_DML();
            }

            return dataLabel;
        }

        /// <summary>
        /// Creates a ChartEx "CT_DataLabelVisibilities"
        /// ("Defined a case where only some labels are shown and what to solve if this occurs.")
        /// </summary>
        /// <param name="igDataLabel"></param>
        /// <returns></returns>
        private static CT_DataLabelVisibilities To_CT_DataLabelVisibilities(Infragistics.Documents.Excel.Charts.DataLabel igDataLabel)
        {
            // Series-level labels always get a visibility object. Point-level labels get one only
            // when at least one flag departs from Default. Each of the three flags is written only
            // when set, with True mapping to true and False to false. Example: ShowValue True with
            // the other two Default gives a visibility object whose only set member is Value =
            // true.
            if (igDataLabel == null) return null;
            
            // The type test separates series-wide labels from a single point's label, which have
            // different rules for returning null.
            var igSeriesDataLabels = igDataLabel as Infragistics.Documents.Excel.Charts.SeriesDataLabels;
            var showDLValues = (igDataLabel.ShowCategoryName != ExcelDefaultableBoolean.Default ||
                                igDataLabel.ShowSeriesName != ExcelDefaultableBoolean.Default ||
                                igDataLabel.ShowValue != ExcelDefaultableBoolean.Default);

            // A point label with all flags at Default contributes nothing, so null is returned and
            // the element is omitted.
            if (igSeriesDataLabels == null && !showDLValues)
                return null;

            CT_DataLabelVisibilities dataLabelVisibilities = new CT_DataLabelVisibilities();

            // Default flags stay unset, so the XML omits them rather than writing false.
            if (igDataLabel.ShowCategoryName != ExcelDefaultableBoolean.Default)
            {
                dataLabelVisibilities.CategoryName = igDataLabel.ShowCategoryName == ExcelDefaultableBoolean.True;
            }
            if (igDataLabel.ShowSeriesName != ExcelDefaultableBoolean.Default)
            {
                dataLabelVisibilities.SeriesName = igDataLabel.ShowSeriesName == ExcelDefaultableBoolean.True;
            }
            if (igDataLabel.ShowValue != ExcelDefaultableBoolean.Default)
            {
                dataLabelVisibilities.Value = igDataLabel.ShowValue == ExcelDefaultableBoolean.True;
            }
            return dataLabelVisibilities;
        }

        /// <summary>
        /// Creates the ChartEx "layoutPr" element of a series, depending on the series' chart type.
        /// </summary>
        /// <param name="igSeries"></param>
        /// <param name="chartChartType"></param>
        /// <param name="sheet"></param>
        /// <returns></returns>
        private static CT_SeriesLayoutProperties To_CT_SeriesLayoutProperties(
            Infragistics.Documents.Excel.Charts.Series igSeries,
            ChartType chartChartType,
            Sheet sheet)
        {
            WorksheetChart.IsChartEx(chartChartType);

            // Branching uses the series' type. Types not listed, such as Sunburst and RegionMap,
            // return an empty properties object that later steps may fill.
            var layoutPr = new CT_SeriesLayoutProperties();
            switch (igSeries.ChartType)
            {
                case ChartType.ColumnClustered:
                    {
                        // A ColumnClustered series with no binning settings is written as
                        // aggregating by category; with binning settings it is written as
                        // histogram bins.
                        var igBinning = igSeries.AxisBinning;
                        if (igBinning == null)
                        {
                            layoutPr.Aggregation = new CT_Aggregation();
                            break;
                        }

                        layoutPr.Binning = new CT_Binning();
                        // Any closed side other than Left maps to right-closed intervals.
                        layoutPr.Binning.IntervalClosed = igBinning.IntervalClosedSide == IntervalClosedSide.Left
                                                    ? ST_IntervalClosedSide.l : ST_IntervalClosedSide.r;

                        // Bin width and bin count are each optional and written independently.
                        if (igBinning.BinWidth.HasValue)
                        {
                            layoutPr.Binning.BinSize = (CT_Double)igBinning.BinWidth.Value;
                        }
                        if (igBinning.NumberOfBins.HasValue)
                        {
                            // The bin count is cast to uint for the XML attribute.
                            layoutPr.Binning.BinCount = (CT_UnsignedInt)(uint)igBinning.NumberOfBins.Value;
                        }

                        // overflow
                        if (igBinning.OverflowThreshold.HasValue)
                        {
                            // An explicit overflow threshold takes precedence. If there is none
                            // but Overflow is on, an empty value is written, which the XML type
                            // treats as automatic. With neither, no overflow bin is written.
                            // Example: OverflowThreshold 100 writes 100 even when Overflow is
                            // false.
                            layoutPr.Binning.Overflow = new ST_DoubleOrAutomatic
                            {
                                Value = igBinning.OverflowThreshold.Value
                            };
                        }
                        else if (igBinning.Overflow)
                        {
                            layoutPr.Binning.Overflow = new ST_DoubleOrAutomatic();
                        }

                        // underflow
                        if (igBinning.UnderflowThreshold.HasValue)
                        {
                            // Underflow follows the same precedence as overflow: explicit
                            // threshold first, then the automatic flag, otherwise nothing.
                            layoutPr.Binning.Underflow = new ST_DoubleOrAutomatic
                            {
                                Value = igBinning.UnderflowThreshold.Value
                            };
                        }
                        else if (igBinning.Underflow)
                        {
                            layoutPr.Binning.Underflow = new ST_DoubleOrAutomatic();
                        }
                    }
                    break;

                case ChartType.BoxAndWhisker:
                    {
                        var igSettings = igSeries.BoxAndWhiskerSettings;
                        // Without settings, the fallback visibilities hide the mean line and inner
                        // points and show the mean markers and outliers.
                        layoutPr.Visibility = new CT_SeriesElementVisibilities
                        {
                            MeanLine = igSettings != null ? igSettings.ShowMeanLine : false,
                            MeanMarker = igSettings != null ? igSettings.ShowMeanMarkers : true,
                            Nonoutliers = igSettings != null ? igSettings.ShowInnerPoints : false,
                            Outliers = igSettings != null ? igSettings.ShowOutlierPoints : true
                        };

                        // Only InclusiveMedian maps to the inclusive quartile method; missing
                        // settings and every other calculation are written as exclusive.
                        ST_QuartileMethod quartileMethod = igSettings == null || igSettings.QuartileCalculation != QuartileCalculation.InclusiveMedian
                                                    ? ST_QuartileMethod.exclusive : ST_QuartileMethod.inclusive;
                        layoutPr.Statistics = new CT_Statistics
                        {
                            QuartileMethod = quartileMethod
                        };
                    }
                    break;

                case ChartType.Funnel:
                    // Funnel series are written with no layoutPr at all.
                    layoutPr = null;
                    break;

                case ChartType.Treemap:
                    // The treemap parent label layout is taken from the series' data labels, which
                    // are dereferenced here whether or not labels are shown.
                    layoutPr.ParentLabelLayout = new CT_ParentLabelLayout
                    {
                        Val = igSeries.DataLabels.ParentLabelLayout.To_ST_ParentLabelLayout()
                    };
                    break;

                case ChartType.Waterfall:
                    {
                        // Connector-line visibility is the only element-visibility flag written
                        // for waterfalls.
                        layoutPr.Visibility = new CT_SeriesElementVisibilities
                        {
                            ConnectorLines = igSeries.ShowWaterfallConnectorLines
                        };

                        bool hasTotals = false;
                        // The first pass only detects whether any point is a total, so the
                        // Subtotals element is created only when it will have entries.
                        for (int i = 0; i < igSeries.DataPointCollection.Count; i++)
                        {
                            if (igSeries.DataPointCollection[i].SetAsTotal)
                            {
                                hasTotals = true;
                                break;
                            }
                        }

                        if (hasTotals)
                        {
                            layoutPr.Subtotals = new CT_Subtotals();
                            // Each total's point index is listed. Example: five points with points
                            // 2 and 4 set as totals give Subtotals Idx [2, 4].
                            for (int i = 0; i < igSeries.DataPointCollection.Count; i++)
                            {
                                var igDataPoint = igSeries.DataPointCollection[i];
                                if (igDataPoint.SetAsTotal)
                                {
                                    layoutPr.Subtotals.Idx.Add((uint)i);
                                }
                            }
                        }
                    }
                    break;
            }

            return layoutPr;
        }

        #region To_CT_ChartTitle and CT_ChartTitle
        /// <summary>
        /// Chart titles get side position and alignment from the ElementPosition, and then the
        /// shared text and shape initialization. Axis titles skip the position step.
        /// </summary>
        private static CT_ChartTitle To_CT_ChartTitle(Infragistics.Documents.Excel.Charts.ChartTitle igTitle, Sheet sheet)
        {
            // A null title yields null, so Chart.Title is left unset.
            if (igTitle == null)
            {
                return null;
            }

            CT_ChartTitle title = new CT_ChartTitle();
            // Overlay and position are set before the serialization check in InitializeTitle, so
            // they are present even when text and shape properties are skipped.
            title.Overlay = igTitle.Overlay;

            ST_SidePos stPos;
            ST_PosAlign stAlign;

            FromElementPosition(igTitle.Position, out stPos, out stAlign);

            title.Pos = stPos;
            title.Align = stAlign;
            InitializeTitle(title, igTitle, sheet, isAxisTitle: false);

            return title;
        }

        /// <summary>
        /// Axis titles have no position or alignment in ChartEx, so only the shared text and shape
        /// initialization is applied. Null input gives null.
        /// </summary>
        public static CT_AxisTitle To_CT_AxisTitle(
            Infragistics.Documents.Excel.Charts.ChartTitle igTitle, Sheet sheet)
        {
            if (igTitle == null)
            {
                return null;
            }

            CT_AxisTitle axisTitle = new CT_AxisTitle();
            InitializeTitle(axisTitle, igTitle, sheet, isAxisTitle: true);
            return axisTitle;
        }

        /// <summary>
        /// Fills shape properties and rich text for either kind of title. It does nothing when
        /// either argument is null or when the title reports it should not be serialized.
        /// isAxisTitle is accepted but does not change the output.
        /// </summary>
        private static void InitializeTitle(ChartExTitleBase title, ChartTitle igTitle, Sheet sheet, bool isAxisTitle)
        {
            if (title == null || igTitle == null) 
                return;

            // When ShouldSerialize is false, the title object is still returned to the caller,
            // just without spPr or tx.
            if (!igTitle.ShouldSerialize()) return;

            // <title><spPr>
            title.SpPr = ChartSerializer.To_CT_ShapeProperties_DML(
                sheet, igTitle.Fill, igTitle.Border, null);

            // <title><txPr>
            var header_BodyPr = ChartSerializer.To_CT_TextBodyProperties_DML(sheet,
                                            igTitle.Rotation,
                                            igTitle.HorizontalOverflow,
                                            igTitle.VerticalOverflow,
                                            igTitle.TextDirection,
                                            igTitle.WrapText,
                                            igTitle.VerticalAlignment);
            // The resolved default font is used so that the title's text body gets an effective
            // font.
            var titleDefaultFont = igTitle.DefaultFontResolved;
            // The title text is written as rich text in the tx element, not as a formula
            // reference.
            title.Tx = new CT_Text()
            {
                Rich = ChartSerializer.To_CT_TextBody_DML(header_BodyPr,
                                            titleDefaultFont,
                                            igTitle.Text,
                                            igTitle.ReadingOrder,
                                            sheet, null, false)
            };
        }
        #endregion // To_CT_ChartTitle and CT_ChartTitle

        #region FromElementPoition
        /// <summary>
        /// Maps a chart element position to a side and an alignment along that side. Any value not
        /// listed, including Custom and Automatic, keeps the defaults top and centred. Example:
        /// TopRight gives side t and align max; LeftBottom gives side l and align max.
        /// </summary>
        private static void FromElementPosition(ElementPosition value, out ST_SidePos pos, out ST_PosAlign align)
        {
            // Defaults are assigned first because out parameters must be set on every path,
            // including the default branch that does not return early.
            pos = ST_SidePos.t;
            align = ST_PosAlign.ctr;

            switch (value)
            {
                // Unlisted enumeration values share this branch and therefore keep the top-centre
                // defaults.
                default:
                case Infragistics.Documents.Excel.Charts.ElementPosition.Custom:
                case Infragistics.Documents.Excel.Charts.ElementPosition.Automatic:
                    // Ignore these values.
                    break;

                case Infragistics.Documents.Excel.Charts.ElementPosition.Left:
                    {
                        pos = ST_SidePos.l;
                        align = ST_PosAlign.ctr;
                        return;
                    }

                case Infragistics.Documents.Excel.Charts.ElementPosition.Right:
                    {
                        pos = ST_SidePos.r;
                        align = ST_PosAlign.ctr;
                        return;
                    }

                case Infragistics.Documents.Excel.Charts.ElementPosition.Bottom:
                    {
                        pos = ST_SidePos.b;
                        align = ST_PosAlign.ctr;
                        return;
                    }

                case Infragistics.Documents.Excel.Charts.ElementPosition.TopLeft:
                    {
                        pos = ST_SidePos.t;
                        // On horizontal sides, min and max mean the left and right ends of the
                        // side.
                        align = ST_PosAlign.min;
                        return;
                    }

                case Infragistics.Documents.Excel.Charts.ElementPosition.TopRight:
                    {
                        pos = ST_SidePos.t;
                        align = ST_PosAlign.max;
                        return;
                    }

                case Infragistics.Documents.Excel.Charts.ElementPosition.BottomLeft:
                    {
                        pos = ST_SidePos.b;
                        align = ST_PosAlign.min;
                        return;
                    }

                case Infragistics.Documents.Excel.Charts.ElementPosition.BottomRight:
                    {
                        pos = ST_SidePos.b;
                        align = ST_PosAlign.max;
                        return;
                    }

                case Infragistics.Documents.Excel.Charts.ElementPosition.LeftTop:
                    {
                        pos = ST_SidePos.l;
                        // On vertical sides, min is the top end and max is the bottom end.
                        align = ST_PosAlign.min;
                        return;
                    }

                case Infragistics.Documents.Excel.Charts.ElementPosition.LeftBottom:
                    {
                        pos = ST_SidePos.l;
                        align = ST_PosAlign.max;
                        return;
                    }

                case Infragistics.Documents.Excel.Charts.ElementPosition.RightTop:
                    {
                        pos = ST_SidePos.r;
                        align = ST_PosAlign.min;
                        return;
                    }

                case Infragistics.Documents.Excel.Charts.ElementPosition.RightBottom:
                    {
                        pos = ST_SidePos.r;
                        align = ST_PosAlign.max;
                        return;
                    }
            }
        }
        #endregion // FromElementPosition

        /// <summary>
        /// Builds one data block per series that has explicitly set values or X values. Ids run
        /// from 0 in the order such series appear. Example: three series where only the middle one
        /// has no explicit data give ids 0 and 1 to the first and third series. Each block is
        /// stored both in a list, for output, and in a dictionary keyed by series, for
        /// To_CT_Series.
        /// </summary>
        private static CT_ChartData To_CT_ChartData(
            WorksheetChart igChart,
            System.Collections.Generic.Dictionary<Formula, string> namedRefs)
        {
            
            // Series order here sets the data ids, so it has to match the order used when the
            // series themselves are written.
            Infragistics.Documents.Excel.Charts.SeriesCollection igSeriesCollection = igChart.SeriesCollection;
            // Create list of Data Map and list of Data for each instance of a ChartEx Chart Series
            // i.e. ChartType.Histogram + ChartType.Pareto = three sets of Data
            CT_ChartData chartData = new CT_ChartData()
            {
                DataBySeries = new System.Collections.Generic.Dictionary<Infragistics.Documents.Excel.Charts.Series, CT_Data>()
            };
            foreach (var igSeries in igSeriesCollection)
            {
                // Only explicitly set values count; otherwise the value is treated as absent, so
                // defaulted data creates no dimension.
                Infragistics.Documents.Excel.Charts.XValues igSeriesXValues = igSeries.IsXValuesExplicitlySet
                                                    ? igSeries.XValues : null;
                Infragistics.Documents.Excel.Charts.SeriesValues igSeriesValues = igSeries.IsValuesExplicitlySet
                                                    ? igSeries.Values : null;

                // Don't create XML <data> element if no data is specified.
                if (igSeriesXValues != null || igSeriesValues != null)
                {
                    var chartExData = new CT_Data();

                    // strDim
                    if (igSeriesXValues != null)
                    {
                        string refName = null;
                        // X values become a category string dimension. The formula must be found
                        // in the named-reference map, or no dimension is written.
                        if (namedRefs.TryGetValue(igSeriesXValues._formula, out refName))
                        {
                            // Row direction is used only when plot-by-rows is set and true; an
                            // unset value counts as column direction.
                            ST_FormulaDirection dir = igSeriesXValues._plotByRows.HasValue && igSeriesXValues._plotByRows.Value
                                                    ? ST_FormulaDirection.row : ST_FormulaDirection.col;
                            chartExData.StrDim = new CT_StringDimension
                            {
                                Type = ST_StringDimensionType.cat,
                                F = new CT_Formula
                                {
                                    Dir = dir,
                                    Value = refName
                                }
                            };
                        }
                    }

                    // numDim
                    if (igSeriesValues != null)
                    {
                        string refName = null;
                        // Values are always written with column direction.
                        if (namedRefs.TryGetValue(igSeriesValues._formula, out refName))
                        {
                            ST_FormulaDirection dir = ST_FormulaDirection.col;

                            // Values that color by secondary category are written as a color
                            // string dimension in place of a numeric one, so such a block has no
                            // numDim.
                            if (igSeriesValues._colorBySecondaryCategoryValues)
                            {
                                chartExData.StrDimColor = new CT_StringDimension
                                {
                                    Type = ST_StringDimensionType.colorStr,
                                    F = new CT_Formula
                                    {
                                        Dir = dir,
                                        Value = refName
                                    }
                                };
                            }
                            else
                            {
                                // The numeric dimension type depends on the series' chart type;
                                // see GetNumericDimensionType.
                                ST_NumericDimensionType numericDimType = GetNumericDimensionType(igSeries.ChartType);

                                chartExData.NumDim = new CT_NumericDimension
                                {
                                    Type = numericDimType,
                                    F = new CT_Formula
                                    {
                                        Dir = dir,
                                        Value = refName
                                    }
                                };
                            }
                        }
                    }

                    // The id is the list count before adding, so ids stay dense and equal the
                    // block's position in Data.
                    uint dataId = (uint)chartData.Data.Count;
                    chartExData.Id = dataId;

                    // use both hash and list because it is faster to index by series using a hash lookup
                    chartData.DataBySeries.Add(igSeries, chartExData);
                    chartData.Data.Add(chartExData);
                }

            }

            return chartData;
        }

        /// <summary>
        /// Sunburst and Treemap values are written as sizes and RegionMap values as color values.
        /// Every other type, Waterfall included, falls through to plain values.
        /// </summary>
        private static ST_NumericDimensionType GetNumericDimensionType(ChartType seriesChartType)
        {
            switch (seriesChartType)
            {
                case ChartType.Sunburst:
                case ChartType.Treemap:
                    return ST_NumericDimensionType.size;

                case ChartType.Waterfall:
                    break;

                case ChartType.RegionMap:
                    return ST_NumericDimensionType.colorVal;
            }

            // default
            return ST_NumericDimensionType.val;
        }

        /// <summary>
        /// Converts legend position, overlay, fill and font. Position and alignment are left unset
        /// when the position has no mapping.
        /// </summary>
        public static CT_LegendEx To_CT_LegendEx(Infragistics.Documents.Excel.Charts.Legend igLegend, Sheet sheet)
        {
            if (igLegend == null) return null;

            var legendEx = new CT_LegendEx();

            // Position and Alignment properties
            var enums = Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx.ChartExExtensions.FromLegendPosition(igLegend.Position);
            if (enums != null)
            {
                legendEx.Pos = enums.Item1;
                legendEx.Align = enums.Item2;
            }

            // Overlay is written whether or not a position was mapped.
            legendEx.Overlay = igLegend.Overlay;

            // add in the legend
            if (igLegend.Fill != null)
            {
                // The shape properties are only produced when a fill exists. The border is passed
                // along in that case but does not trigger spPr on its own.
                legendEx.SpPr = ChartSerializer.To_CT_ShapeProperties_DML(
                    sheet, igLegend.Fill, igLegend.Border, null);
            }
            // The text body is produced only when the legend font needs writing. It always uses
            // clipped overflow, no wrapping, centred vertical alignment and context reading order;
            // only rotation and text direction come from the legend.
            if (igLegend.ShouldSerializeFont())
            {
                CT_TextBodyProperties_DML bodyPr = ChartSerializer.To_CT_TextBodyProperties_DML(
                                                        sheet,
                                                        igLegend.Rotation,
                                                        Infragistics.Documents.Excel.Charts.TextHorizontalOverflow.Clip,
                                                        Infragistics.Documents.Excel.Charts.TextVerticalOverflow.Clip,
                                                        igLegend.TextDirection,
                                                        wrapText: false,
                                                        vAlign: Infragistics.Documents.Excel.Charts.VerticalTitleAlignment.Center);
                var legendDefaultFont = igLegend.DefaultFontResolved;
                // No text is passed, so the body carries only formatting, plus the legend's font
                // fill.
                legendEx.TxPr = ChartSerializer.To_CT_TextBody_DML(bodyPr, legendDefaultFont, null,
                                    Infragistics.Documents.Excel.Charts.ReadingOrder.Context, sheet, igLegend.DefaultFontFill);
            }

            return legendEx;
        }

        /// <summary>
        /// Only the first two series are examined. For most types, the first series must have the
        /// chart's own type. Pareto needs at least two series, with ColumnClustered and Pareto both
        /// among the first two in either order. Histogram needs a ColumnClustered first series.
        /// Example: a Pareto chart with [Pareto, ColumnClustered] passes, while one with only
        /// [ColumnClustered] fails.
        /// </summary>
        private static void VerifySeries(WorksheetChart chart)
        {
            // Verify that all series in the chart are compatible with the chart type.
            // Throw an exception immediately if invalid, since there is no use in going further
            ChartType type = chart.ChartType;

            // Missing series become null so the array built next can have zero, one or two
            // entries.
            Infragistics.Documents.Excel.Charts.Series firstSeries = chart.SeriesCollection.Count > 0 ? chart.SeriesCollection[0] : null;
            Infragistics.Documents.Excel.Charts.Series secondSeries = chart.SeriesCollection.Count > 1 ? chart.SeriesCollection[1] : null;

            // The array holds the types of up to the first two series in collection order.
            ChartType[] chartExSeries = (firstSeries == null || secondSeries == null) ?
                                                    firstSeries == null ? new ChartType[0] :  new ChartType[] { firstSeries.ChartType }
                                                    : new ChartType[] { firstSeries.ChartType, secondSeries.ChartType };

            string errorString = null;
            switch (type)
            {
                default:
                    // An empty chart fails here because no first series exists to match the chart
                    // type.
                    if (chartExSeries.Length < 1 || chartExSeries[0] != type)
                    {
                        errorString = Utilities.GetString("LE_WorksheetChart_Save_Series", type);
                    }
                    break;
                
                case ChartType.Pareto:
                    if (chartExSeries.Length < 2)
                    {
                        errorString = Utilities.GetString("LE_WorksheetChart_Save_Series_Pareto");
                    }
                    else
                    {
                        // Order does not matter for Pareto; each type only needs to appear in one
                        // of the two slots.
                        bool hasClusteredSeries = chartExSeries[0] == ChartType.ColumnClustered ||
                                                    chartExSeries[1] == ChartType.ColumnClustered;
                        bool hasParetoTypeSeries = chartExSeries[0] == ChartType.Pareto ||
                                                    chartExSeries[1] == ChartType.Pareto;
                        if (!(hasClusteredSeries && hasParetoTypeSeries))
                        {
                            errorString = Utilities.GetString("LE_WorksheetChart_Save_Series_Pareto");
                        }
                    }
                    break;

                case ChartType.Histogram:
                    // A histogram's first series must use the clustered-column type, since
                    // histograms are written as a binned ColumnClustered series.
                    if (chartExSeries.Length < 1 || chartExSeries[0] != ChartType.ColumnClustered)
                    {
                        errorString = Utilities.GetString("LE_WorksheetChart_Save_Series", type);
                    }
                    break;
            }
            if (errorString != null)
            {
                // The localized message is thrown as a plain Exception, which stops Save before
                // any output is produced.
                throw new Exception(errorString);
            }
        }
    }
}
