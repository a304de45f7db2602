/*
 * Builds the in-memory model of a chartex drawing part from the XML element handlers a part
 * manager calls while it reads that part. LoadChartSpace opens the part by pushing a
 * ChartExDeserializer and an empty CT_ChartSpaceEx onto the manager's context. Each child handler
 * then looks up its parent model object with Get, attaches a new object to it, and usually pushes
 * that object so deeper elements can find their own parent. Handlers shared by several parents
 * instead ask SerializationUtils.GetISupportSetPropertyImpl for an object of one of the listed
 * types and set the value by ElementPropertyIds. LoadChartSpace_End finishes the part by storing
 * the chart space in the workbook's ChartDeserializationCache.
 */
namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using System;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
    using Infragistics.Documents.Excel.Serialization.XLSX;
    using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
    using Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx;
    using Infragistics.Documents.Excel.Serialization.XLSX.DML;

    internal partial class ChartExDeserializer
    {
        /// <summary>
        /// Must run before any other handler here, since they all find their parent through the
        /// objects pushed by this one. The deserializer is pushed first, and its PartName is the
        /// short name of the part the document manager is reading.
        /// </summary>
        public static void LoadChartSpace(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager manager = partManager as ObjectModelChartExPartManager;
            ChartExDeserializer serializer = new ChartExDeserializer(manager);
            serializer.PartName = SerializationUtils.GetShortPartName(manager.ExcelDocumentManager.ActivePart.Uri);
            Push(manager, serializer);
            CT_ChartSpaceEx chartSpace = new CT_ChartSpaceEx();
            Push(manager, chartSpace);
        }

        /// <summary>
        /// Gets back the deserializer and the chart space pushed by LoadChartSpace, registers the
        /// chart space's named references with the load manager, and links the shared Excel 2007
        /// chart data. The cache is created lazily on the first chartex part of a workbook. Charts
        /// are keyed by part name, so each part name can be added only once.
        /// </summary>
        public static void LoadChartSpace_End(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager manager = partManager as ObjectModelChartExPartManager;
            ChartExDeserializer serializer = Get<ChartExDeserializer>(manager, true);
            CT_ChartSpaceEx chartSpace = Get<CT_ChartSpaceEx>(partManager, true);
            PopulateNamedReferenceTable(manager.ExcelDocumentManager.LoadManager, chartSpace.NamedReferences);
            chartSpace.Excel2007ChartData = manager.ExcelDocumentManager.Excel2007ChartData;
            if (serializer.Workbook.ChartDeserializationCache == null)
            {
                serializer.Workbook.ChartDeserializationCache = new ChartDeserializationCache();
            }
            serializer.Workbook.ChartDeserializationCache._Charts.Add(serializer.PartName, chartSpace);
        }

        /// <summary>
        /// The chart data object is attached and pushed only when a chart space is found, so
        /// LoadData and LoadExternalData can then locate it as their parent.
        /// </summary>
        public static void LoadChartData(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager manager = partManager as ObjectModelChartExPartManager;
            CT_ChartData chartData = new CT_ChartData();
            CT_ChartSpaceEx chartSpace = Get<CT_ChartSpaceEx>(manager, true);
            if (chartSpace != null)
            {
                chartSpace.ChartData = chartData;
                Push(manager, chartData);
            }
        }

        /// <summary>
        /// The chart object becomes the parent that LoadTitle, LoadPlotArea and LoadLegend look up.
        /// </summary>
        public static void LoadChart(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager manager = partManager as ObjectModelChartExPartManager;
            CT_ChartEx chart = new CT_ChartEx();
            CT_ChartSpaceEx chartSpace = Get<CT_ChartSpaceEx>(manager, true);
            if (chartSpace != null)
            {
                chartSpace.Chart = chart;
                Push(manager, chart);
            }
        }

        public static void LoadSpPr(XmlPartManagerBase partManager)
        {
            // Candidate owners of a shape properties element; GetISupportSetPropertyImpl picks one
            // of these types from the context to receive the value.
            Type[] types = new Type[] { typeof(CT_ChartSpaceEx), typeof(CT_ChartTitle), typeof(CT_PlotAreaEx), typeof(CT_PlotSurface), typeof(CT_Series), typeof(CT_DataPoint), typeof(CT_DataLabels), typeof(CT_DataLabel), typeof(CT_Axis), typeof(CT_AxisTitle), typeof(CT_AxisUnitsLabel), typeof(CT_Gridlines), typeof(CT_LegendEx), typeof(CT_FormatOverride) };
            ObjectModelChartExPartManager manager = partManager as ObjectModelChartExPartManager;
            ST_BlackWhiteMode? bwMode = new ST_BlackWhiteMode?();
            // The black-and-white mode attribute is read from the current element and copied onto
            // the new shape properties.
            CT_ShapeProperties_DML.Read(manager, out bwMode);
            CT_ShapeProperties_DML item = new CT_ShapeProperties_DML {
                BwMode = bwMode
            };
            ISupportSetProperty property = SerializationUtils.GetISupportSetPropertyImpl(manager, types, false);
            if (property != null)
            {
                property.SetProperty(ElementPropertyIds.SpPr, item);
            }
            // Pushed even when no owner was found, so the element's children still have an object
            // to fill.
            Push(manager, item);
        }

        public static void LoadTxPr(XmlPartManagerBase partManager)
        {
            // Only these eight types can own text properties, a narrower set than for shape
            // properties.
            Type[] types = new Type[] { typeof(CT_ChartSpaceEx), typeof(CT_ChartTitle), typeof(CT_DataLabels), typeof(CT_DataLabel), typeof(CT_Axis), typeof(CT_AxisTitle), typeof(CT_AxisUnitsLabel), typeof(CT_LegendEx) };
            ObjectModelChartExPartManager manager = partManager as ObjectModelChartExPartManager;
            CT_TextBody_DML item = new CT_TextBody_DML();
            ISupportSetProperty property = SerializationUtils.GetISupportSetPropertyImpl(manager, types, false);
            if (property != null)
            {
                property.SetProperty(ElementPropertyIds.TxPr, item);
            }
            Push(manager, item);
        }

        public static void LoadClrMapOvr(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager manager = partManager as ObjectModelChartExPartManager;
            // The color mapping is built from the element's attributes, but it is attached and
            // pushed only when a chart space is present.
            CT_ColorMapping item = CT_ColorMapping.Read(manager);
            CT_ChartSpaceEx chartSpace = Get<CT_ChartSpaceEx>(manager, true);
            if (chartSpace != null)
            {
                chartSpace.ClrMapOvr = item;
                Push(manager, item);
            }
        }

        public static void LoadFmtOvrs(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager manager = partManager as ObjectModelChartExPartManager;
            // Unlike the sibling handlers, the wrapper is not assigned to the chart space; it is
            // given the chart space's existing FmtOvrs value, so whatever is filled in through it
            // goes into that value.
            CT_FormatOverrides item = new CT_FormatOverrides();
            CT_ChartSpaceEx chartSpace = Get<CT_ChartSpaceEx>(manager, true);
            if (chartSpace != null)
            {
                item.FmtOvr = chartSpace.FmtOvrs;
                Push(manager, item);
            }
        }

        public static void LoadPrintSettings(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager manager = partManager as ObjectModelChartExPartManager;
            // Attached and pushed only under a chart space; with no chart space the print settings
            // are dropped.
            CT_PrintSettingsEx item = new CT_PrintSettingsEx();
            CT_ChartSpaceEx chartSpace = Get<CT_ChartSpaceEx>(manager, true);
            if (chartSpace != null)
            {
                chartSpace.PrintSettings = item;
                Push(manager, item);
            }
        }

        public static void LoadExtLst(XmlPartManagerBase partManager)
        {
            // The broadest owner list in this file, since an extension list may appear under
            // nearly every chartex element.
            Type[] types = new Type[] { typeof(CT_ChartSpaceEx), typeof(CT_ChartData), typeof(CT_Data), typeof(CT_ChartEx), typeof(CT_ChartTitle), typeof(CT_PlotAreaEx), typeof(CT_PlotAreaRegion), typeof(CT_PlotSurface), typeof(CT_Series), typeof(CT_DataPoint), typeof(CT_DataLabels), typeof(CT_DataLabel), typeof(CT_SeriesLayoutProperties), typeof(CT_Axis), typeof(CT_AxisTitle), typeof(CT_AxisUnits), typeof(CT_AxisUnitsLabel), typeof(CT_Gridlines), typeof(CT_TickMarks), typeof(CT_TickLabels), typeof(CT_LegendEx), typeof(CT_FormatOverride) };
            ObjectModelChartExPartManager manager = partManager as ObjectModelChartExPartManager;
            CT_ExtensionList item = new CT_ExtensionList();
            ISupportSetProperty property = SerializationUtils.GetISupportSetPropertyImpl(manager, types, false);
            if (property != null)
            {
                property.SetProperty(ElementPropertyIds.ExtLst, item);
            }
            Push(manager, item);
        }

        public static void LoadExternalData(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager manager = partManager as ObjectModelChartExPartManager;
            bool? autoUpdate = new bool?();
            string id = null;
            // Reads the autoUpdate attribute as a nullable flag and the relationship id of the
            // external data.
            CT_ExternalData.Read(manager, out autoUpdate, out id);
            CT_ExternalDataEx item = new CT_ExternalDataEx {
                Id = id
            };
            // AutoUpdate is assigned only when the attribute was present; otherwise the new object
            // keeps its own default.
            if (autoUpdate.HasValue)
            {
                item.AutoUpdate = autoUpdate.Value;
            }
            // The external data object is never pushed, so nested elements get no context object
            // from this handler.
            CT_ChartData chartData = Get<CT_ChartData>(manager, true);
            if (chartData != null)
            {
                chartData.ExternalData = item;
            }
        }

        public static void LoadData(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager manager = partManager as ObjectModelChartExPartManager;
            uint id = 0;
            // The id attribute is stored on the new data object; any number of data elements can
            // be added to the chart data's list.
            CT_Data.Read(manager, out id);
            CT_Data data = new CT_Data {
                Id = id
            };
            CT_ChartData chartData = Get<CT_ChartData>(manager, true);
            if (chartData != null)
            {
                chartData.Data.Add(data);
                Push(manager, data);
            }
        }

        public static void LoadNumDim(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager manager = partManager as ObjectModelChartExPartManager;
            // Numeric and string dimensions attach to the most recently found CT_Data; with none,
            // the element is skipped and nothing is pushed.
            CT_Data data = Get<CT_Data>(manager, true);
            if (data != null)
            {
                ST_NumericDimensionType type = 0;
                CT_NumericDimension.Read(manager, out type);
                CT_NumericDimension item = new CT_NumericDimension {
                    Type = type
                };
                data.NumDim = item;
                Push(manager, item);
            }
        }

        public static void LoadStrDim(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager manager = partManager as ObjectModelChartExPartManager;
            CT_Data data = Get<CT_Data>(manager, true);
            if (data != null)
            {
                ST_StringDimensionType type = 0;
                CT_StringDimension.Read(manager, out type);
                CT_StringDimension item = new CT_StringDimension {
                    Type = type
                };
                // The dimension type decides the slot: cat goes to StrDim and colorStr to
                // StrDimColor. Any other type is attached to neither, yet the item is still pushed
                // so its f and nf children have an owner.
                switch (type)
                {
                    case ST_StringDimensionType.cat:
                        data.StrDim = item;
                        break;

                    case ST_StringDimensionType.colorStr:
                        data.StrDimColor = item;
                        break;
                }
                Push(manager, item);
            }
        }

        public static void LoadF(XmlPartManagerBase partManager)
        {
            // A formula can belong to a numeric dimension, a string dimension or text data,
            // whichever of these GetISupportSetPropertyImpl finds.
            Type[] types = new Type[] { typeof(CT_NumericDimension), typeof(CT_StringDimension), typeof(CT_TextData) };
            ObjectModelChartExPartManager manager = partManager as ObjectModelChartExPartManager;
            CT_Formula item = CT_Formula.Read(manager);
            ISupportSetProperty property = SerializationUtils.GetISupportSetPropertyImpl(manager, types, false);
            if (property != null)
            {
                property.SetProperty(ElementPropertyIds.F, item);
            }
            Push(manager, item);
        }

        public static void LoadNf(XmlPartManagerBase partManager)
        {
            // Read with CT_Formula.Read, the same reader as LoadF, but stored under the Nf
            // property and accepted only by the two dimension types.
            Type[] types = new Type[] { typeof(CT_NumericDimension), typeof(CT_StringDimension) };
            ObjectModelChartExPartManager manager = partManager as ObjectModelChartExPartManager;
            CT_Formula item = CT_Formula.Read(manager);
            ISupportSetProperty property = SerializationUtils.GetISupportSetPropertyImpl(manager, types, false);
            if (property != null)
            {
                property.SetProperty(ElementPropertyIds.Nf, item);
            }
            Push(manager, item);
        }

        public static void LoadLvl(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager manager = partManager as ObjectModelChartExPartManager;
            // Levels are added only under a numeric dimension; a level with no numeric dimension
            // on the context is ignored.
            CT_NumericDimension numRef = Get<CT_NumericDimension>(manager, true);
            if (numRef != null)
            {
                uint ptCount = 0;
                string formatCode = null;
                string name = null;
                // Reads the point count, format code and name attributes of the level, which are
                // copied into the new level before it is added and pushed for LoadPt.
                CT_NumericLevel.Read(partManager, out ptCount, out formatCode, out name);
                CT_NumericLevel item = new CT_NumericLevel {
                    FormatCode = formatCode,
                    Name = name,
                    PtCount = ptCount
                };
                numRef.Lvl.Add(item);
                Push(manager, item);
            }
        }

        public static void LoadPt(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager manager = partManager as ObjectModelChartExPartManager;
            CT_NumericLevel cache = Get<CT_NumericLevel>(manager, true);
            if (cache != null)
            {
                // Attributes of the point come from CT_NumericValue.Read, while its number comes
                // from the element's text.
                CT_NumericValue ptSpecifiedData = CT_NumericValue.Read(manager);
                string s = partManager.XmlReadManager.CurrentElementValue;
                double result = 0.0;
                // Parsed with the invariant culture and float style, so "1.5E3" gives 1500; text
                // that fails to parse, such as "1,5", leaves result at 0.0 because TryParse sets
                // it to zero on failure.
                double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out result);
                ptSpecifiedData.Value = result;
                // Points are appended in document order and never pushed, as a point element
                // carries no child handled here.
                cache.Pt.Add(ptSpecifiedData);
            }
        }

        public static void LoadTitle(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager manager = partManager as ObjectModelChartExPartManager;
            object item = null;
            // An axis on the context takes priority, so a title inside an axis becomes a
            // CT_AxisTitle. Both lookups here pass false as the second argument, unlike most
            // handlers in this file.
            CT_Axis axis = Get<CT_Axis>(manager, false);
            if (axis != null)
            {
                CT_AxisTitle title = new CT_AxisTitle();
                axis.Title = title;
                item = title;
            }
            else
            {
                // The chart title's attributes are read even when no chart is found; in that case
                // it is discarded.
                CT_ChartTitle chartTitle = CT_ChartTitle.Read(manager);
                CT_ChartEx chart = Get<CT_ChartEx>(manager, false);
                if (chart != null)
                {
                    chart.Title = chartTitle;
                    item = chartTitle;
                }
            }
            // Nothing is pushed when neither an axis nor a chart was found, so the title's
            // children have no title object to attach to.
            if (item != null)
            {
                Push(manager, item);
            }
        }

        public static void LoadPlotArea(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager manager = partManager as ObjectModelChartExPartManager;
            // The plot area is attached to the chart and pushed so plot area elements beneath it,
            // such as shape properties and extensions, can find it.
            CT_ChartEx chart = Get<CT_ChartEx>(manager, true);
            if (chart != null)
            {
                CT_PlotAreaEx item = new CT_PlotAreaEx();
                chart.PlotArea = item;
                Push(manager, item);
            }
        }

        public static void LoadLegend(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager manager = partManager as ObjectModelChartExPartManager;
            CT_ChartEx chart = Get<CT_ChartEx>(manager, true);
            if (chart != null)
            {
                // The legend is built from the element's attributes, replaces any legend already
                // set on the chart, and is pushed for its own shape and text properties.
                CT_LegendEx item = CT_LegendEx.Read(manager);
                chart.Legend = item;
                Push(manager, item);
            }
        }

        public static void LoadTx(XmlPartManagerBase partManager)
        {
            // Text can belong to a chart title, a series, an axis title or an axis units label;
            // the f child of this text is later set on it via CT_TextData in LoadF.
            Type[] types = new Type[] { typeof(CT_ChartTitle), typeof(CT_Series), typeof(CT_AxisTitle), typeof(CT_AxisUnitsLabel) };
            ObjectModelChartExPartManager manager = partManager as ObjectModelChartExPartManager;
            CT_Text item = new CT_Text();
            ISupportSetProperty property = SerializationUtils.GetISupportSetPropertyImpl(manager, types, false);
            if (property != null)
            {
                property.SetProperty(ElementPropertyIds.Tx, item);
            }
            // Pushed whether or not an owner was found, matching the other shared handlers here.
            Push(manager, item);
        }
    }
}
