/*
 * Converts chart model objects (titles, trendlines, data labels, fills, borders and fonts) into
 * DrawingML chart serialization objects. The title, trendline and data label converters build one
 * text body properties object first and hand that same object to both the text builder and the
 * text properties builder. Fills are mapped by testing for a solid fill, then a gradient fill,
 * then an empty fill; any other fill type leaves the fill unset. Line properties combine a width
 * in points, converted to EMUs, with an optional preset dash. The collection converters return
 * null when a series has nothing to write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	partial class ChartSerializer
	{
		
		/// <summary>
		/// Builds a text body with exactly one paragraph. Its properties come from the default font
		/// and reading order, and the text in fs becomes that paragraph's runs. When fs is null the
		/// paragraph has properties but no runs, which is how the text-properties variant is
		/// produced.
		/// </summary>
		public static Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextBody_DML To_CT_TextBody_DML(
			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextBodyProperties_DML bodyPr,
			IWorkbookFont defaultFont,
			FormattedString fs,
			Infragistics.Documents.Excel.Charts.ReadingOrder readingOrder,
			Sheet sheet, 
			Infragistics.Documents.Excel.Charts.ChartFillBase defaultFontFill = null, 
			bool setEndParaRpr = false)
		{
			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextBody_DML retVal = null;

			retVal = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextBody_DML
			{ 
				BodyPr = bodyPr
			};

			#region Populate P (Paragraph)

			var p = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextParagraph_DML
			{
				PPr = To_CT_TextParagraphProperties_DML(sheet, defaultFont, readingOrder)
			};

			// Replaces the DefRPr that To_CT_TextParagraphProperties_DML already set without a
			// fill, so the paragraph defaults carry defaultFontFill.
			p.PPr.DefRPr = To_CT_TextCharacterProperties_DML(sheet, defaultFont, defaultFontFill);
			if (setEndParaRpr)
			{
				// The as-cast yields null if DefRPr is not this concrete type. Otherwise
				// EndParaRPr and DefRPr refer to one object, so a later change to either one shows
				// in both.
				p.EndParaRPr = p.PPr.DefRPr as Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextCharacterProperties_DML;
			}

			retVal.P.Add(p); 
			#endregion // Populate P (Paragraph)

			if (fs != null)
			{
				// Each formatting run becomes one DrawingML run. For example, a string with two
				// runs yields two runs that carry their own substrings.
				var formattingRuns = fs.GetFormattingRunsInternal();

				if (formattingRuns.Length > 0)
				{
					foreach (var fr in formattingRuns)
					{
						IWorkbookFont runFont = null;
						// A run without its own font gets a null RPr, so it has no character
						// properties of its own and relies on the paragraph defaults.
						if (fr.HasFont)
							runFont = fr.GetFont(sheet.Workbook);

						var r = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_RegularTextRun_DML
						{
							RPr = runFont != null ? To_CT_TextCharacterProperties_DML(sheet, runFont) : null,
							T = fr.UnformattedString,
						};

						p.Runs.Add(new Infragistics.Documents.Excel.Serialization.XLSX.DML.EG_TextRun { R = r });
					}
				}
				else
				{
					// A string with no formatting runs is still written, as one plain run holding
					// the whole unformatted text and no run properties.
					var r = new Serialization.XLSX.DML.CT_RegularTextRun_DML
					{
						T = fs.UnformattedString,
					};

					p.Runs.Add(new Infragistics.Documents.Excel.Serialization.XLSX.DML.EG_TextRun { R = r });
				}
			}

			return retVal;
		}

		/// <summary>
		/// Produces the text-properties body used beside rich text: fs is passed as null, so the
		/// paragraph has no runs, and setEndParaRpr keeps its default of false.
		/// </summary>
		public static Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextBody_DML To_CT_TxPr(
			Sheet sheet,
			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextBodyProperties_DML bodyPr,
			IWorkbookFont defaultFont,
			Infragistics.Documents.Excel.Charts.ChartFillBase defaultFontFill,
			Infragistics.Documents.Excel.Charts.ReadingOrder readingOrder)
		{
			return To_CT_TextBody_DML(bodyPr,
				defaultFont,
				null,
				readingOrder,
				sheet,
				defaultFontFill);
		}

		public static Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextParagraphProperties_DML To_CT_TextParagraphProperties_DML(
			Sheet sheet,
			IWorkbookFont defaultFont,
			Infragistics.Documents.Excel.Charts.ReadingOrder readingOrder)
		{
			// Rtl is derived from the reading order by DMLChartExtensions.ToBoolean. DefRPr is
			// built without a fill, and To_CT_TextBody_DML overwrites it afterwards.
			var retVal = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextParagraphProperties_DML
			{
				DefRPr = To_CT_TextCharacterProperties_DML(sheet, defaultFont),
				Rtl = Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.DMLChartExtensions.ToBoolean(readingOrder)
			};

			return retVal;
		}

		public static Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_LineProperties_DML To_CT_LineProperties_DML(Sheet sheet, Infragistics.Documents.Excel.Charts.ChartBorder border)
		{
			// Uses the border's own LineStyle as the dash style, so a null LineStyle produces no
			// dash preset.
			return To_CT_LineProperties_DML(
				sheet, 
				border,
				border.LineStyle
			);
		}

		public static Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_LineProperties_DML To_CT_LineProperties_DML(
			Sheet sheet,
			Infragistics.Documents.Excel.Charts.ChartLineBase line,
			Infragistics.Documents.Excel.Charts.BorderLineStyle? lineStyle)
		{
			// A null line falls back to a 0.75 point width. At the standard 12700 EMUs per point,
			// that width is 9525 EMUs.
			double lineWidth = line == null ? 0.75 : line.WidthInPoints;
			int lineWidthEMUs = Utilities.PointsToEMU(lineWidth);
			// W stays null and the width is carried by WidthInEMUs.
			var retVal = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_LineProperties_DML
			{
				W = null,
				WidthInEMUs = lineWidthEMUs,
			};

			// A dash preset is written only when a style is given. A null style leaves the dash
			// group untouched.
			if (lineStyle.HasValue)
			{
				var group4 = retVal.Group_Dash;
				group4.PrstDash = new Infragistics.Documents.OfficeOpenXml.Core.CT_PresetLineDashProperties()
				{
					Val = lineStyle.Value.To_ST_LineWidth(),
				};
			}

			if (line != null)
			{
				// The casts are chained, so only the first matching fill type is used and each
				// later cast is skipped once an earlier one succeeds.
				var fillAsSolid = line.Fill as Infragistics.Documents.Excel.Charts.ChartSolidFill;
				var fillAsGradient = fillAsSolid != null ? null : line.Fill as Infragistics.Documents.Excel.Charts.ChartGradientFill;
				var fillAsEmpty = fillAsSolid != null || fillAsGradient != null ? null : line.Fill as Infragistics.Documents.Excel.Charts.ChartEmptyFill;

				// A fill of any other type, or a null Fill, leaves Group_Fill empty.
				if (fillAsSolid != null)
				{
					retVal.Group_Fill.SolidFill = To_CT_SolidColorFillProperties(sheet, fillAsSolid);
				}
				else if (fillAsGradient != null)
				{
					retVal.Group_Fill.GradFill = To_CT_GradientFillProperties(sheet, fillAsGradient);
				}
				else if (fillAsEmpty != null)
				{
					retVal.Group_Fill.NoFill = To_CT_NoFillProperties(sheet, fillAsEmpty);
				}
			}

			return retVal;
		}

		public static Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ShapeProperties_DML To_CT_ShapeProperties_DML(
			Sheet sheet,
			Infragistics.Documents.Excel.Charts.ChartFillBase igFill,
			Infragistics.Documents.Excel.Charts.ChartLineBase igLine = null,
			Infragistics.Documents.Excel.Charts.BorderLineStyle? igLineStyle = null)
		{
			// An explicit igLineStyle always wins. When none is given, the line's own
			// LineStyleInternal is converted instead, if it has a value.
			if (!igLineStyle.HasValue && igLine != null && igLine.LineStyleInternal.HasValue)
			{
				igLineStyle = igLine.LineStyleInternal.Value.ToBorderLineStyle();
			}

			var retVal = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ShapeProperties_DML();

			var fillAsSolid = igFill as Infragistics.Documents.Excel.Charts.ChartSolidFill;
			var fillAsGradient = fillAsSolid != null ? null : igFill as Infragistics.Documents.Excel.Charts.ChartGradientFill;
			var fillAsEmpty = fillAsSolid != null || fillAsGradient != null ? null : igFill as Infragistics.Documents.Excel.Charts.ChartEmptyFill;

			// The fill is chosen in the same order as for lines: solid, then gradient, then empty.
			// A null igFill leaves Group2 unset.
			if (fillAsSolid != null)
			{
				var fill = To_CT_SolidColorFillProperties(sheet, fillAsSolid);
				retVal.Group2.SolidFill = fill;
			}
			else if (fillAsGradient != null)
			{
				var fill = To_CT_GradientFillProperties(sheet, fillAsGradient);
				retVal.Group2.GradFill = fill;
			}
			else if (fillAsEmpty != null)
			{
				var fill = To_CT_NoFillProperties(sheet, fillAsEmpty);
				retVal.Group2.NoFill = fill;
			}

			// Ln is written only when a line is supplied, so a fill-only shape has no line
			// properties.
			if (igLine != null)
			{
				retVal.Ln = To_CT_LineProperties_DML(sheet, igLine, igLineStyle);
			}

			// Every shape property set returned here carries an empty effect list.
			retVal.Group3.EffectLst = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectList();

			return retVal;
		}

		public static Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Title To_CT_Title(Sheet sheet, Infragistics.Documents.Excel.Charts.ChartTitle igTitle)
		{
			if (igTitle == null)
				return null;

			// These body properties are passed to both Tx and TxPr below, so rotation, overflow,
			// direction, wrapping and alignment match in both.
			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextBodyProperties_DML txPr = To_CT_TextBodyProperties_DML(
				sheet,
				igTitle.Rotation,
				igTitle.HorizontalOverflow,
				igTitle.VerticalOverflow,
				igTitle.TextDirection,
				igTitle.WrapText,
				igTitle.VerticalAlignment
			);

			var retVal = new Serialization.XLSX.DML.Chart.CT_Title
			{
				Overlay = igTitle.Overlay,
				Layout = To_CT_Layout(sheet, igTitle.Position, igTitle.Left, igTitle.Top, null, null, false, true),
				SpPr = To_CT_ShapeProperties_DML(sheet, igTitle.Fill, igTitle.Border, null),
				Tx = To_CT_Tx(sheet, txPr, igTitle.DefaultFont, null, igTitle.Text, igTitle.ReadingOrder, igTitle.FormulaInternal),
				TxPr = To_CT_TxPr(sheet, txPr, igTitle.DefaultFont, null, igTitle.ReadingOrder),
			};

			return retVal;
		}

		public static Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Trendline To_CT_Trendline(Sheet sheet, Infragistics.Documents.Excel.Charts.Trendline igTrendline)
		{
			if (igTrendline == null)
				return null;

			// A Backward or Forward value of 0 omits the element entirely. For example, Forward =
			// 2 writes a forward period of 2, while Forward = 0 writes nothing.
			var retVal = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Trendline
			{
				TrendlineType = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_TrendlineType()
				{
					Val = igTrendline.TrendlineType.To_ST_TrendlineType(),
				},

				Backward = (igTrendline.Backward == 0 ? null : new Infragistics.Documents.Excel.Serialization.XLSX.CT_Double { Val = igTrendline.Backward }),
				Forward = (igTrendline.Forward == 0 ? null : new Infragistics.Documents.Excel.Serialization.XLSX.CT_Double { Val = igTrendline.Forward }),
				Name = igTrendline.Name
			};

			// The intercept is written only when the model holds a value for it.
			if (igTrendline.Intercept != null) retVal.Intercept = igTrendline.Intercept.Value;

			if (igTrendline.Label != null)
			{
				var CT_TrendlineLbl = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_TrendlineLbl
				{
					Layout = To_CT_Layout(sheet, igTrendline.Label.Position, igTrendline.Label.Left, igTrendline.Label.Top, null, null, false, false)
				};

				// A number format is written only for a non-empty format string.
				if (!string.IsNullOrEmpty(igTrendline.Label.NumberFormat))
				{
					CT_TrendlineLbl.NumFmt = To_CT_NumFmt(igTrendline.Label);
				}

				Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextBodyProperties_DML txPr = To_CT_TextBodyProperties_DML(
					sheet,
					igTrendline.Label.Rotation,
					igTrendline.Label.HorizontalOverflow,
					igTrendline.Label.VerticalOverflow,
					igTrendline.Label.TextDirection,
					igTrendline.Label.WrapText,
					igTrendline.Label.VerticalAlignment
				);

				CT_TrendlineLbl.Tx = To_CT_Tx(sheet, txPr, igTrendline.Label.DefaultFont, null, igTrendline.Label.Text, igTrendline.Label.ReadingOrder, igTrendline.Label.FormulaInternal);
				CT_TrendlineLbl.TxPr = To_CT_TxPr(sheet, txPr, igTrendline.Label.DefaultFont, null, igTrendline.Label.ReadingOrder);

				// Label shape properties are written only when the label has a fill or a border.
				if (igTrendline.Label.Fill != null || igTrendline.Label.Border != null)
				{
					CT_TrendlineLbl.SpPr = To_CT_ShapeProperties_DML(sheet, igTrendline.Label.Fill, igTrendline.Label.Border, null);
				}

				retVal.TrendlineLbl = CT_TrendlineLbl;
			}

			// Without a label, the equation and R-squared flags are written as false.
			retVal.DispEq = igTrendline.Label == null ? false : igTrendline.Label.DisplayEquation;
			retVal.DispRSqr = igTrendline.Label == null ? false : igTrendline.Label.DisplayRSquared;

			// Period is written only for moving averages and Order only for polynomials. In an
			// unchecked context the byte casts keep the low eight bits, so 300 becomes 44.
			switch (igTrendline.TrendlineType)
			{
				case Charts.TrendlineType.MovingAverage:
					retVal.Period = new Serialization.XLSX.DML.Chart.CT_Period() { Val = (byte)igTrendline.Period };
					break;
				case Charts.TrendlineType.Polynomial:
					retVal.Order = new Serialization.XLSX.DML.Chart.CT_Order() { Val = (byte) igTrendline.Order };
					break;
			}

			if (igTrendline.Line != null)
			{
				// This shape properties object holds only the line. No fill or effect list is set
				// here, unlike the result of To_CT_ShapeProperties_DML.
				retVal.SpPr = new Serialization.XLSX.DML.CT_ShapeProperties_DML();
				Charts.BorderLineStyle borderLineStyle = igTrendline.Line.LineStyle.ToBorderLineStyle();

				retVal.SpPr.Ln = To_CT_LineProperties_DML(sheet, igTrendline.Line, borderLineStyle);
			}

			return retVal;
		}

		public static System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Trendline> To_CT_Trendline_List(Sheet sheet, Infragistics.Documents.Excel.Charts.Series igSeries)
		{
			// Returns null rather than an empty list when there is no series, when the series has
			// no trendlines, or when the chart type is 3D.
			if (igSeries == null || !igSeries.HasTrendlines)
				return null;

			WorksheetChart chart = igSeries.Chart;
			if (chart != null && WorksheetChart.Is3D(chart.ChartType))
				return null;

			// The list capacity is preset to the collection count. Any item that converts to null
			// is skipped, so the list can end up shorter than that count.
			var retVal = new System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Trendline>(igSeries.TrendlineCollection.Count);
			foreach (Infragistics.Documents.Excel.Charts.Trendline igTrendline in igSeries.TrendlineCollection)
			{
				var ctTrendline = To_CT_Trendline(sheet, igTrendline);
				if (ctTrendline != null)
					retVal.Add(ctTrendline);
			}

			return retVal;
		}

		public static Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DLbls To_CT_DLbls(
			Sheet sheet,
			Infragistics.Documents.Excel.Charts.Series igSeries)
		{
			// Returns null when the series is absent or data labels are turned off.
			if (igSeries == null || !igSeries.ShowDataLabels)
				return null;

			var retVal = new Serialization.XLSX.DML.Chart.CT_DLbls();
			retVal.ExtLst = new Serialization.XLSX.CT_ExtensionList();

			var dataPoints = igSeries.DataPointCollection;
			// Only data points that have their own label produce a DLbl. Each DLbl is keyed by its
			// point's position, so a label on the third point gets Idx 2.
			for (int index = 0; index < dataPoints.Count; index++)
			{
				Charts.DataPoint p = dataPoints[index];
				if (p.DataLabel != null)
				{
					var dlbl = To_CT_DLbl(p.DataLabel, igSeries, index, sheet);
					retVal.DLbl.Add(dlbl);
				}
			}

			var igDataLabels = igSeries.DataLabels;

			if (igDataLabels != null)
			{
				retVal.Group.Group.InitializeFrom(
					igDataLabels,
					igSeries,
					sheet
				);
			}

			retVal.Group.ShowLeaderLines = igDataLabels.ShowLeaderLines;

			// The extension records the leader-line flag, and it sets ShowDataLabelsRange to true
			// only when the series has a non-empty data labels range string.
			var ctExtension = new Serialization.XLSX.DML.Chart.CT_Extension_DataLabels
			{
				Uri = "{CE6537A1-D6FC-4f65-9D91-7224C49458BB}",
				ShowLeaderLines = igSeries.DataLabels.ShowLeaderLines,
				ShowDataLabelsRange = !string.IsNullOrEmpty(igDataLabels.DataLabelsRangeString),
			};

			// Leader line formatting goes into the extension only when the series has leader
			// lines.
			if (igSeries.LeaderLines != null)
				ctExtension.LeaderLines = To_CT_ChartLines(sheet, igSeries.Chart, igSeries.LeaderLines);
			retVal.ExtLst.List.Add(ctExtension);

			return retVal;
		}

		public static Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DLbl To_CT_DLbl(Charts.DataLabel igLabel, Charts.Series igSeries, int index, Sheet sheet)
		{
			// Idx is the zero-based position of the point within the series' data point
			// collection.
			var retVal = new Serialization.XLSX.DML.Chart.CT_DLbl()
			{
				Idx = (uint)index,
			};

			retVal.Group.Group.InitializeFrom(
				igLabel,
				igSeries,
				sheet
			);

			// A manual X/Y layout is written only when Left or Top is positive. With Left = 0 and
			// Top = 0.1, Y is set and X is written as 0.
			if (igLabel.Left > 0 || igLabel.Top > 0)
			{
				retVal.Group.Layout = new Serialization.XLSX.DML.Chart.CT_Layout()
				{
					ManualLayout = new Serialization.XLSX.DML.Chart.CT_ManualLayout()
					{
						X = igLabel.Left,
						Y = igLabel.Top
					}
				};
			}

			Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Layout measuredLayout = null;
			// Width and height do not go into the main layout. They go into the layout of the
			// extension below.
			if (igLabel.Width > 0 || igLabel.Height > 0)
			{
				measuredLayout = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Layout()
				{
					ManualLayout = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ManualLayout()
					{
						W = igLabel.Width,
						H = igLabel.Height
					}
				};
			}

			var serializeDataLabelsRange = !string.IsNullOrEmpty(igSeries.DataLabels.DataLabelsRangeString);
			// The extension list is created only when there is a measured size or a data labels
			// range to record. Otherwise ExtLst stays unset.
			if (measuredLayout != null || serializeDataLabelsRange)
			{
				retVal.ExtLst = new System.Collections.Generic.List<Serialization.XLSX.CT_Extension>();
				var ctExtension = new Serialization.XLSX.DML.Chart.CT_Extension_DataLabels
				{
					Layout = measuredLayout,
					ShowDataLabelsRange = serializeDataLabelsRange,
				};
				retVal.ExtLst.Add(ctExtension);
			}

			// Rich text is written only for labels with explicit Text. Vertical alignment is
			// passed as null, and the resolved default font is used.
			if (igLabel.Text != null)
			{
				Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextBodyProperties_DML txPr =
					To_CT_TextBodyProperties_DML(sheet,
						igLabel.Rotation,
						igLabel.HorizontalOverflow,
						igLabel.VerticalOverflow,
						igLabel.TextDirection,
						igLabel.WrapText,
						null
					);

				retVal.Group.Tx = To_CT_Tx(sheet, txPr, igLabel.DefaultFontResolved, null, igLabel.Text, igLabel.ReadingOrder, igLabel.FormulaInternal);
			}

			return retVal;
		}
	}
}
