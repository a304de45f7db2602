/*
 * Converts chart model settings into DrawingML chart serialization objects: markers, number
 * formats, up/down bars and axis ID lists. Each method is static and builds a new object from its
 * inputs. The marker and up/down bar conversions both pass the sheet, fill and border to
 * To_CT_ShapeProperties_DML to produce shape properties. The first three conversions return null
 * when there is nothing to write, while the axis list comes back empty instead.
 */
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Documents.Excel.Serialization.Excel2007 {
    internal partial class ChartSerializer {
        #region To_CT_Marker_Chart

        /// <summary>
        /// When a chart type is given and the style is Automatic, the explicit style for that type
        /// replaces it if one exists. The result is null when the style is still Automatic and
        /// size, fill and border are all null, so no marker element is written.
        /// </summary>
        public static CT_Marker_Chart To_CT_Marker_Chart(
            Sheet sheet,
            MarkerStyle markerStyle,
            int? markerSize,
            ChartFillBase markerFill,
            ChartBorder markerBorder,
            ChartType? chartType = null) {

            CT_Marker_Chart markerChart = null;
            MarkerStyle? chartOverrideStyle = null;

            if (chartType != null) {
                chartOverrideStyle = WorksheetChart.GetExplicitMarkerStyle(chartType.Value);
            }

            //if we can't deduce an override marker style, just leave it null.
            if (markerStyle == MarkerStyle.Automatic && chartOverrideStyle != null) {
                markerStyle = chartOverrideStyle.Value;
            }

            // Any single non-default value is enough to create the element, and shape properties
            // are then attached even if both fill and border are null.
            if (
                markerStyle != MarkerStyle.Automatic
                || markerSize != null
                || markerFill != null
                || markerBorder != null) {

                markerChart = new CT_Marker_Chart() {
                    SpPr = To_CT_ShapeProperties_DML(sheet, markerFill, markerBorder)
                };

                if (markerSize != null) {
                    markerChart.Size = new CT_MarkerSize() {
                        Val = (byte)markerSize.Value
                    };
                }

                // An Automatic style leaves Symbol unset, so only size or shape properties
                // describe the marker.
                if (markerStyle != MarkerStyle.Automatic) {
                    markerChart.Symbol = new CT_MarkerStyle() {
                        Val = markerStyle.To_ST_MarkerStyle()
                    };
                }

            }

            return markerChart;
        }

        #endregion To_CT_Marker_Chart

        #region To_CT_NumFmt

        /// <summary>
        /// A null label gives null, so callers can pass a missing label straight through.
        /// </summary>
        public static CT_NumFmt_Chart To_CT_NumFmt(ChartLabelBase label) {
            if (label == null) {
                return null;
            }
            return ChartSerializer.To_CT_NumFmt(label.NumberFormat, label.NumberFormatLinked);
        }

        /// <summary>
        /// A null or empty code yields null only when allowNull is true, and otherwise becomes
        /// "General". For example, ("", true) produces FormatCode "General" with SourceLinked true.
        /// </summary>
        public static CT_NumFmt_Chart To_CT_NumFmt(string formatCode, bool sourceLinked, bool allowNull = false) {

            //General is the fallback format code,
            //we need to check if the format code is null or empty
            //and allow null is set to false
            if (string.IsNullOrEmpty(formatCode)) {

                if (allowNull) {
                    return null;
                }

                formatCode = "General";
            }

            var numFmt = new CT_NumFmt_Chart {
                FormatCode = formatCode,
                SourceLinked = sourceLinked
            };

            return numFmt;
        }

        #endregion To_CT_NumFmt

        #region To_CT_UpDownBars

        /// <summary>
        /// A null input gives null. Otherwise both up and down bars are written, each with its own
        /// fill and border.
        /// </summary>
        public static CT_UpDownBars To_CT_UpDownBars(Infragistics.Documents.Excel.Charts.UpDownBars igUpDownBars, Sheet sheet) {
            if (igUpDownBars == null) {
                return null;
            }

            var updownbars = new CT_UpDownBars {
                GapWidth = new CT_GapAmount() { Val = (ushort)igUpDownBars.GapWidth }
            };

            var igUpBar = igUpDownBars.UpBar;
            var igDownBar = igUpDownBars.DownBar;

            updownbars.UpBars = new CT_UpDownBar() { SpPr = To_CT_ShapeProperties_DML(sheet, igUpBar.Fill, igUpBar.Border) };
            updownbars.DownBars = new CT_UpDownBar() { SpPr = To_CT_ShapeProperties_DML(sheet, igDownBar.Fill, igDownBar.Border) };

            return updownbars;

        }

        #endregion To_CT_UpDownBars

        /// <summary>
        /// Collects axis IDs in list order. Series axes are skipped unless excludeSeriesAxis is
        /// false, and axes outside axisGroup are skipped when a group is given. For example, with a
        /// category, value and series axis and the defaults, two IDs result. An empty list yields
        /// an empty result.
        /// </summary>
        internal static List<CT_UnsignedInt> ToAxIdList(List<Axis> axes, AxisGroup? axisGroup = null, bool excludeSeriesAxis = true) {

            List<CT_UnsignedInt> axIds = new List<CT_UnsignedInt>();

            for (int i = 0; i < axes.Count; i++) {
                Axis axis = axes[i];

                if (excludeSeriesAxis && axis.Type == AxisType.SeriesAxis) {
                    continue;
                }

                if (axisGroup != null && axis.AxisGroup != axisGroup) {
                    continue;
                }

                axIds.Add(new CT_UnsignedInt() { Val = (uint)axis.AxisID });

            }

            return axIds;
        }

    }
}
