/*
 * Converts chart series data, fills, layouts and text formatting from the workbook's chart model
 * into DrawingML chart objects ready to be serialized. Category data becomes either a single-level
 * string cache or, when the x-values span more than one column, a multi-level string cache built
 * one level per column. Numeric data goes through To_CT_NumRef, which turns each value into text
 * and writes anything non-numeric as zero. Wherever a source formula exists, it is rendered in A1
 * style, stripped of its equals sign and stored as the reference beside the cached values. The
 * fill, layout and text helpers each build a fresh object and mostly set only the properties whose
 * source values differ from their defaults.
 */
using System.Collections.Generic;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Serialization.Excel2007;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	internal partial class ChartSerializer
	{
		#region To_CT_AxDataSource
		/// <summary>
		/// Builds the category-axis data for a series from its XValues, returning null when there
		/// are no x-values or when they flatten to an empty array. The flat value array holds the
		/// whole source area row by row, and the area width decides between a plain string cache
		/// and a multi-level one.
		/// </summary>
		private static Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_AxDataSource To_CT_AxDataSource(WorksheetChart igChart, Infragistics.Documents.Excel.Charts.Series igSeries)
		{
			Infragistics.Documents.Excel.Charts.XValues igXValues;
			object[] values;
			List<List<string>> lists;
			int num;

			Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_AxDataSource result;
			//
			// Generate category label
			//

			igXValues = igSeries.XValues;
			if (igXValues == null)
				return null;

			values = igXValues.GetValuesFlat();
			if (values == null || values.Length == 0)
				return null;

			result = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_AxDataSource();
			// A source area wider than one column means each column is its own category level, as
			// in grouped labels such as a year column beside a quarter column.
			bool multiCategory = igXValues._areaWidth > 1;

			if (multiCategory)
			{
				#region CategoryGroups
				// This is the number of points in each level, not the number of levels; for
				// example, 6 values in an area 2 wide give 3 points per level, and the division
				// rounds down.
				int numberOfVerticalLevels = values.Length / igXValues._areaWidth;
				result.MultiLvlStrRef = new CT_MultiLvlStrRef();
				result.MultiLvlStrRef.MultiLvlStrCache = new CT_MultiLvlStrData() { PtCount = (uint)numberOfVerticalLevels };

				CT_Lvl ctLevel = null;

				// build up the level data from the flat (y-axis) series of labels 
				// most of the work is creating a list of series of labels for each level of x-axis 
				lists = new List<List<string>>(igXValues._areaWidth);
				for (int x = 0; x < igXValues._areaWidth; x++)
				{
					lists.Add(new List<string>(numberOfVerticalLevels));
				}

				// Values are dealt out by column using i modulo the width; with width 2 and flat
				// values [a, x, b, y, c, z], the first list gets a, b, c and the second gets x, y,
				// z.
				for (int i = 0; i < values.Length; i++)
				{
					num = i % igXValues._areaWidth;
					// Null cells are cached as empty strings so every point keeps its index.
					string constant = values[i] == null ? string.Empty : values[i].ToString();
					lists[num].Add(constant);
				}

				// step through each level and add the list of labels
				for (int i = 0; i < lists.Count; i++)
				{
					var list = lists[i];
					// Each column list becomes one level, appended in column order, so the first
					// source column becomes the first Lvl.
					ctLevel = new CT_Lvl() { Pt = new List<CT_StrVal>() };
					result.MultiLvlStrRef.MultiLvlStrCache.Lvl.Add(ctLevel);

					for (int j = 0; j < list.Count; j++)
					{
						// Point indexes restart at zero within each level, so they match row
						// positions inside the column.
						ctLevel.Pt.Add(new CT_StrVal() { Idx = (uint)j, V = list[j] });
					}
				}

				#endregion CategoryGroups
			}
			else
			{
				// Single-column case: one string cache whose point count equals the number of
				// values.
				result.StrRef = new CT_StrRef() { StrCache = new CT_StrData() };
				result.StrRef.StrCache.PtCount = (uint)values.Length;
				// The empty-array return above guarantees that this list is created, so the loop
				// below always has a list to add to.
				if (values.Length > 0)
					result.StrRef.StrCache.Pt = new List<CT_StrVal>();

				for (int i = 0; i < values.Length; i++)
				{
					string constant = values[i] == null ? string.Empty : values[i].ToString();
					result.StrRef.StrCache.Pt.Add(new CT_StrVal() { Idx = (uint)i, V = constant });
				}
			}

			// The reference is written without its leading equals sign, in A1 style as the file
			// stores every reference.
			if (igXValues._formula != null)
			{
				string formula = igXValues._formula.ToString(CellReferenceMode.A1);
				formula = SerializationUtils.RemoveEqualsSign(formula);
				// The formula goes on whichever reference type was built above, so the cached
				// values and the reference stay on the same element.
				if (multiCategory)
				{
					if (result.MultiLvlStrRef == null)
						result.MultiLvlStrRef = new CT_MultiLvlStrRef();

					result.MultiLvlStrRef.F = formula;
				}
				else
				{
					if (result.StrRef == null)
						result.StrRef = new CT_StrRef();

					result.StrRef.F = formula;
				}
			}

			return result;
		}
		#endregion // To_CT_AxDataSource

		#region To_CT_AxDataSource
		/// <summary>
		/// Builds axis data from any series value set. Only XValues whose data type is Number take
		/// the numeric path used for scatter-style x-values; everything else, including plain
		/// y-values, is written as a single-level string cache. Null or empty values give null.
		/// </summary>
		private static Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_AxDataSource To_CT_AxDataSource(WorksheetChart igChart, Infragistics.Documents.Excel.Charts.SeriesValuesBase yValues)
		{

			#region Check and Generate category label

			if (yValues == null)
				return null;

			string formula = null;

			object[] values = yValues.GetValues();

			if (values == null || values.Length == 0)
				return null;


			#endregion // Get Values

			Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_AxDataSource result = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_AxDataSource();

			Infragistics.Documents.Excel.Charts.XValues igXValues = yValues as Infragistics.Documents.Excel.Charts.XValues;
			// if we'r dealing with the xvalues of a scatter chart, which contain numbers
			if (igXValues != null && igXValues._dataType == Infragistics.Documents.Excel.Charts.XValuesDataType.Number)
			{

				#region CT_NumDataSource

				// values is non-empty at this point, and To_CT_NumRef returns null only for null
				// or empty input, so NumRef is set when the formula is assigned below.
				result.NumRef = To_CT_NumRef(values);

				#region Formula
				if (yValues._formula != null)
				{
					formula = yValues._formula.ToString(CellReferenceMode.A1);
					formula = SerializationUtils.RemoveEqualsSign(formula);
					result.NumRef.F = formula;
				}
				#endregion // Formula

				return result;

				#endregion // CT_NumDataSource
			}
			else
			{
				#region CT_StrDataSource

				// Same single-level string cache as the category overload, but read through
				// GetValues, so no multi-level split is ever made here.
				result.StrRef = new CT_StrRef() { StrCache = new CT_StrData() };
				result.StrRef.StrCache.PtCount = (uint)values.Length;
				if (values.Length > 0)
					result.StrRef.StrCache.Pt = new List<CT_StrVal>();

				for (int i = 0; i < values.Length; i++)
				{
					string constant = values[i] == null ? string.Empty : values[i].ToString();
					result.StrRef.StrCache.Pt.Add(new CT_StrVal() { Idx = (uint)i, V = constant });
				}

				#region Formula

				if (yValues._formula != null)
				{
					formula = yValues._formula.ToString(CellReferenceMode.A1);
					formula = SerializationUtils.RemoveEqualsSign(formula);
					if (result.StrRef == null)
						result.StrRef = new CT_StrRef();

					result.StrRef.F = formula;
				}

				#endregion // Formula

				return result;
				#endregion // CT_StrDataSource
			}


		}
		#endregion // To_CT_AxDataSource

		#region To_CT_NumDataSource
		/// <summary>
		/// Convenience overload that takes the numeric data from the series' own Values.
		/// </summary>
		private static Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_NumDataSource To_CT_NumDataSource(WorksheetChart igChart, Infragistics.Documents.Excel.Charts.Series igSeries)
		{
			return To_CT_NumDataSource(igChart, igSeries.Values, igSeries);
		}

		/// <summary>
		/// Unlike the axis overloads, this does not return null for an empty value array: the
		/// result then has no NumRef, unless a formula exists, in which case a NumRef holding only
		/// the reference is created.
		/// </summary>
		private static Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_NumDataSource To_CT_NumDataSource(WorksheetChart igChart, Infragistics.Documents.Excel.Charts.SeriesValues yValues, Infragistics.Documents.Excel.Charts.Series igSeries)
		{
			if (yValues == null)
				return null;

			string formula = null;

			Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_NumDataSource result = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_NumDataSource();

			object[] values = yValues.GetValues();

			result.NumRef = To_CT_NumRef(values);

			#region Formula

			if (yValues._formula != null)
			{
				formula = yValues._formula.ToString(CellReferenceMode.A1);
				formula = SerializationUtils.RemoveEqualsSign(formula);
				if (result.NumRef == null)
					result.NumRef = new CT_NumRef();

				result.NumRef.F = formula;
			}

			#endregion // Formula

			return result;
		}
		#endregion // To_CT_NumDataSource
		#region To_CT_NumDataSource_BubbleSizes
		/// <summary>
		/// Produces literal bubble-size data with "General" formatting and one point per series
		/// value, using the value indexes only; every size is the same constant and no formula
		/// reference is written. It returns null when the series has no values object.
		/// </summary>
		private static Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_NumDataSource To_CT_NumDataSource_BubbleSizes(WorksheetChart igChart, Infragistics.Documents.Excel.Charts.Series igSeries)
		{
			Infragistics.Documents.Excel.Charts.SeriesValues yValues = igSeries.Values;

			if (yValues == null)
				return null;

			Sheet sheet = igChart.Sheet;


			CT_NumDataSource result = new CT_NumDataSource()
			{
				NumLit = new CT_NumData()
				{
					Pt = new List<CT_NumVal>(),
					FormatCode = "General",
				}
			};

			List<CT_NumVal> vals = result.NumLit.Pt;
			object[] values = yValues.GetValues();
			for (int i = 0; i < values.Length; i++)
			{
				CT_NumVal val = new CT_NumVal()
				{
					Idx = (uint)i,
					V = "1", // HACK: Excel doesn't support bubble sizes unless a specific bubble size is specified for each bubble, so it has to be hacked for us :)
				};
				vals.Add(val);
			}

			return result;
		}
		#endregion // To_CT_NumDataSource_BubbleSizes

		#region To_CT_NumRef
		/// <summary>
		/// Turns raw values into a numeric cache whose point count equals the array length, or
		/// returns null for a null or empty array. Each value is converted with ToString before the
		/// numeric check; for example, [3, "abc"] is cached as "3" and "0", so the point count and
		/// the indexes still match the source.
		/// </summary>
		public static Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_NumRef To_CT_NumRef(object[] values)
		{
			Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_NumRef result = null;

			if (values != null && values.Length > 0)
			{
				result = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_NumRef() { NumCache = new CT_NumData() { PtCount = (uint)values.Length } };
				result.NumCache.Pt = new List<CT_NumVal>();

				for (int i = 0; i < values.Length; i++)
				{
					string constant = values[i] == null ? string.Empty : values[i].ToString();

					// non-numeric values are written as zero
					if (!SerializationUtils.IsNumber(constant))
						constant = "0";

					result.NumCache.Pt.Add(new CT_NumVal() { Idx = (uint)i, V = constant });
				}
			}

			return result;
		}
		#endregion // To_CT_NumRef

		#region To_CT_SolidColorFillProperties
		/// <summary>
		/// Returns null when the fill has no color; otherwise the color is written into the
		/// result's color group using the sheet for context.
		/// </summary>
		public static Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SolidColorFillProperties To_CT_SolidColorFillProperties(Sheet sheet, Infragistics.Documents.Excel.Charts.ChartSolidFill igFill)
		{
			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SolidColorFillProperties result = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SolidColorFillProperties();

			WorkbookColorInfo colorInfo = igFill.Color;
			if (colorInfo == null)
				return null;

			DMLChartExtensions.InitializeFrom(result.Group, colorInfo, sheet);

			return result;
		}
		#endregion // To_CT_SolidColorFillProperties

		#region To_CT_GradientFillProperties
		/// <summary>
		/// Copies each gradient stop in the order GetStops returns it, converting its position to a
		/// DrawingML percentage and its color through the same color conversion used by solid
		/// fills.
		/// </summary>
		public static Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GradientFillProperties To_CT_GradientFillProperties(Sheet sheet, Infragistics.Documents.Excel.Charts.ChartGradientFill igFill)
		{
			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GradientFillProperties result = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GradientFillProperties()
			{
				GsLst = new List<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GradientStop>()
			};

			foreach (Infragistics.Documents.Excel.Charts.GradientStop igStop in igFill.GetStops())
			{
				double percent = ST_PositiveFixedPercentage.ToPercent(igStop.Position);

				Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GradientStop stop = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GradientStop()
				{
					Pos = new ST_PositiveFixedPercentage((ST_Percentage)percent)
				};

				DMLChartExtensions.InitializeFrom(stop.Group, igStop.Color, sheet);
				result.GsLst.Add(stop);
			}

			// A zero angle leaves the linear shade element out; any other angle is converted from
			// degrees to DrawingML angle units and marked as scaled.
			if (igFill.Angle != 0d)
			{
				result.Group.Lin = new CT_LinearShadeProperties()
				{
					Ang = ST_Angle.DegreesToUnits(igFill.Angle),
					Scaled = true,
				};
			}

			// A path shade is added only when the gradient type maps to one, so linear gradients
			// carry only the Lin element set above.
			ST_PathShadeType? pathShadeType = DMLChartExtensions.To_ST_PathShadeType(igFill.GradientType);
			if (pathShadeType.HasValue)
				result.Group.Path = new CT_PathShadeProperties() { Path = pathShadeType.Value };

			return result;
		}
		#endregion // To_CT_GradientFillProperties

		#region To_CT_NoFillProperties
		/// <summary>
		/// The source fill carries no data to copy, so an empty no-fill element always results.
		/// </summary>
		public static Infragistics.Documents.OfficeOpenXml.Core.CT_NoFillProperties To_CT_NoFillProperties(Sheet sheet, Infragistics.Documents.Excel.Charts.ChartEmptyFill igFill)
		{
			return new Infragistics.Documents.OfficeOpenXml.Core.CT_NoFillProperties();
		}
		#endregion // To_CT_NoFillProperties

		#region To_CT_Layout
		/// <summary>
		/// Only the Custom position produces a manual layout; every other position returns an empty
		/// layout. left and top become X and Y, while width and height are written only when
		/// supplied.
		/// </summary>
		public static Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Layout To_CT_Layout(Sheet sheet, Infragistics.Documents.Excel.Charts.ElementPosition position, double left, double top, double? width = null, double? height = null, bool inside = false, bool edgeMode = true)
		{
			Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Layout result = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Layout();

			if (position == Infragistics.Documents.Excel.Charts.ElementPosition.Custom)
			{
				CT_ManualLayout manualLayout = new CT_ManualLayout()
				{
					X = (CT_Double)left,
					Y = (CT_Double)top,
				};

				if (width.HasValue)
					manualLayout.W = (CT_Double)width.Value;

				if (height.HasValue)
					manualLayout.H = (CT_Double)height.Value;

				// Edge mode is the default and applies to both X and Y, so the values are read as
				// positions rather than offsets.
				if (edgeMode)
				{
					manualLayout.XMode = new CT_LayoutMode() { Val = ST_LayoutMode.edge };
					manualLayout.YMode = new CT_LayoutMode() { Val = ST_LayoutMode.edge };
				}

				// inside targets the inner plot area instead of the outer one.
				if (inside)
					manualLayout.LayoutTarget = new CT_LayoutTarget() { Val = ST_LayoutTarget.inner };

				result.ManualLayout = manualLayout;
			}

			return result;
		}
		#endregion // To_CT_Layout

		#region To_CT_TextCharacterProperties_DML
		/// <summary>
		/// Builds run properties from a workbook font, skipping each attribute left at its Default
		/// value so that it is inherited rather than forced.
		/// </summary>
		private static Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextCharacterProperties_DML To_CT_TextCharacterProperties_DML(Sheet sheet, IWorkbookFont igFont, Infragistics.Documents.Excel.Charts.ChartFillBase fontFill = null)
		{
			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextCharacterProperties_DML result = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextCharacterProperties_DML();

			// Font height is kept in twips and converted to the hundredths of a point used for
			// DrawingML sizes; zero or a negative height leaves the size unset.
			if (igFont.Height > 0)
				result.Sz = SerializationUtils.TwipsToHundredthPoints(igFont.Height);

			if (igFont.Bold != ExcelDefaultableBoolean.Default)
				result.B = igFont.Bold == ExcelDefaultableBoolean.True;

			if (igFont.Italic != ExcelDefaultableBoolean.Default)
				result.I = igFont.Italic == ExcelDefaultableBoolean.True;

			if (igFont.Strikeout != ExcelDefaultableBoolean.Default)
				result.Strike = igFont.Strikeout == ExcelDefaultableBoolean.True ? ST_TextStrikeType.sngStrike : ST_TextStrikeType.noStrike;

			if (igFont.UnderlineStyle != FontUnderlineStyle.Default)
				result.U = DMLChartExtensions.To_ST_TextUnderlineType(igFont.UnderlineStyle);

			if (igFont.SuperscriptSubscriptStyle != FontSuperscriptSubscriptStyle.Default)
			{
				// Baseline percentages are in thousandths of a percent, so superscript raises the
				// text by 30% and subscript lowers it by 25%; None writes an explicit zero shift.
				switch (igFont.SuperscriptSubscriptStyle)
				{
					case FontSuperscriptSubscriptStyle.None:
						result.Baseline = (ST_Percentage)0d;
						break;

					case FontSuperscriptSubscriptStyle.Superscript:
						result.Baseline = (ST_Percentage)30000d;
						break;

					case FontSuperscriptSubscriptStyle.Subscript:
						result.Baseline = (ST_Percentage)(-25000d);
						break;
				}
			}

			// An empty font name falls back to the theme minor Latin font; the East Asian and
			// complex-script fonts always use the theme minor fonts.
			result.Latin = new CT_TextFont() { Typeface = string.IsNullOrEmpty(igFont.Name) ? "+mn-lt" : igFont.Name };
			result.Ea = new CT_TextFont() { Typeface = "+mn-ea" };
			result.Cs = new CT_TextFont() { Typeface = "+mn-cs" };

			// An explicit font fill takes precedence, and the font's own color is written as a
			// solid fill only when no fill was given.
			bool useFontColor = true;
			if (fontFill != null)
			{
				ChartSerializerExtensions.SetFill<EG_FillProperties>(result.Group_Fill, fontFill, sheet);
				useFontColor = false;
			}

			if (useFontColor && igFont.ColorInfo != null)
				result.Group_Fill.SolidFill = DMLChartExtensions.To_CT_SolidColorFillProperties(igFont.ColorInfo, sheet);

			return result;
		}
		#endregion // To_CT_TextCharacterProperties_DML

		#region To_CT_TextBodyProperties_DML
		/// <summary>
		/// Builds text body properties, omitting rotation when it is zero and the text direction
		/// when it is the enum default. Wrapping is always written, as square or none.
		/// </summary>
		public static Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextBodyProperties_DML To_CT_TextBodyProperties_DML(Sheet sheet, double rotation, Infragistics.Documents.Excel.Charts.TextHorizontalOverflow? horizontalOverflow, Infragistics.Documents.Excel.Charts.TextVerticalOverflow? verticalOverflow, Infragistics.Documents.Excel.Charts.TextDirection textDirection, bool wrapText, Infragistics.Documents.Excel.Charts.VerticalTitleAlignment? vAlign)
		{
			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextBodyProperties_DML result = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextBodyProperties_DML();

			if (rotation != 0d)
				result.Rot = ST_Angle.DegreesToUnits(rotation);

			if (textDirection != default(Infragistics.Documents.Excel.Charts.TextDirection))
				result.Vert = DMLChartExtensions.To_ST_TextVerticalType(textDirection);

			if (verticalOverflow.HasValue)
				result.VertOverflow = DMLChartExtensions.To_ST_TextVertOverflowType(verticalOverflow.Value);

			result.Wrap = wrapText ? ST_TextWrappingType.square : ST_TextWrappingType.none;

			if (horizontalOverflow.HasValue)
				result.HorzOverflow = DMLChartExtensions.To_ST_TextHorzOverflowType(horizontalOverflow.Value);

			if (vAlign.HasValue)
			{
				result.Anchor = DMLChartExtensions.To_ST_TextAnchoringType(vAlign.Value);

				// A centered anchor also sets the horizontal-centering flag, so the text block is
				// centered both ways.
				if (result.Anchor == ST_TextAnchoringType.ctr)
					result.AnchorCtr = true;
			}

			return result;
		}
		#endregion // To_CT_TextBodyProperties_DML

		#region To_CT_Tx
		/// <summary>
		/// Returns null when there is neither formatted text nor a formula. Both may be present, in
		/// which case the result has a reference with only its formula and a rich text body built
		/// with the given body properties, default font and reading order.
		/// </summary>
		public static Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Tx To_CT_Tx(Sheet sheet, Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextBodyProperties_DML bodyPr, IWorkbookFont defaultFont, Infragistics.Documents.Excel.Charts.ChartFillBase defaultFontFill, FormattedString fs, Infragistics.Documents.Excel.Charts.ReadingOrder readingOrder, SingleTargetFormula formula)
		{
			if (fs == null && formula == null)
				return null;

			Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Tx result = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Tx();

			// Like the data references above, this formula is written without its equals sign
			// at the start.
			if (formula != null)
				result.StrRef = new CT_StrRef() { F = SerializationUtils.RemoveEqualsSign(formula.ToString(CellReferenceMode.A1)) };

			if (fs != null)
				result.Rich = To_CT_TextBody_DML(bodyPr, defaultFont, fs, readingOrder, sheet, null, false);

			return result;
		}
		#endregion // To_CT_Tx
	}
}
