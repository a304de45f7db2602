using System;
using System.Text;
using Infragistics.Documents.Excel.Charts;

namespace Infragistics.Documents.Excel
{
	// The helpers the chart model calls: the kind of plot of a chart type, the automatic colours of series and
	// points, and the fonts of chart text resolved through their defaults.
	internal static partial class Utilities
	{
		#region GetContrastingFill

		/// <summary>
		/// The automatic fill of the series or data point at the index: the six accent colours of the theme in turn,
		/// darker on the second round, lighter on the third, and so on.
		/// </summary>
		internal static ChartSolidFill GetContrastingFill( IChartObject owner, int index )
		{
			if ( index < 0 )
				index = 0;

			const int AccentCount = 6;
			WorkbookThemeColorType accent = (WorkbookThemeColorType)( (int)WorkbookThemeColorType.Accent1 + index % AccentCount );
			int round = index / AccentCount;

			if ( round == 0 )
				return ChartSolidFill.Create( accent );

			// Odd rounds darken the colour, even rounds lighten it; each further pair of rounds moves it further.
			double step = Math.Min( 0.2 * ( ( round + 1 ) / 2 ), 0.8 );

			if ( round % 2 == 1 )
				return ChartSolidFill.Create( accent, null, 1 - step, null );

			return ChartSolidFill.Create( accent, null, 1 - step, step );
		}

		#endregion // GetContrastingFill

		#region MergeWorkbookFont

		/// <summary>
		/// A font with each value taken from the first of the fonts (in their order) that sets it; null fonts are
		/// skipped.
		/// </summary>
		internal static IWorkbookFont MergeWorkbookFont( IWorkbookFont[] fonts, Workbook workbook )
		{
			WorkbookFontProxy result = new WorkbookFontProxy( new WorkbookFontData( workbook ) );

			foreach ( IWorkbookFont font in fonts )
			{
				if ( font == null )
					continue;

				if ( result.Bold == ExcelDefaultableBoolean.Default )
					result.Bold = font.Bold;

				if ( result.ColorInfo == null )
					result.ColorInfo = font.ColorInfo;

				if ( result.Height < 0 )
					result.Height = font.Height;

				if ( result.Italic == ExcelDefaultableBoolean.Default )
					result.Italic = font.Italic;

				if ( string.IsNullOrEmpty( result.Name ) )
					result.Name = font.Name;

				if ( result.Strikeout == ExcelDefaultableBoolean.Default )
					result.Strikeout = font.Strikeout;

				if ( result.SuperscriptSubscriptStyle == FontSuperscriptSubscriptStyle.Default )
					result.SuperscriptSubscriptStyle = font.SuperscriptSubscriptStyle;

				if ( result.UnderlineStyle == FontUnderlineStyle.Default )
					result.UnderlineStyle = font.UnderlineStyle;
			}

			return result;
		}

		#endregion // MergeWorkbookFont

		#region ResolveFontColor

		/// <summary>
		/// The colour of the font, or the theme colour where the font sets none.
		/// </summary>
		internal static WorkbookColorInfo ResolveFontColor( IWorkbookFont font, WorkbookThemeColorType defaultColor )
		{
			if ( font != null && font.ColorInfo != null )
				return font.ColorInfo;

			return new WorkbookColorInfo( defaultColor );
		}

		#endregion // ResolveFontColor

		#region StringifyChartTypes

		/// <summary>
		/// The names of the chart types joined by the separator.
		/// </summary>
		internal static string StringifyChartTypes( ChartType[] chartTypes, string separator )
		{
			if ( chartTypes == null )
				return string.Empty;

			StringBuilder sb = new StringBuilder();

			for ( int i = 0; i < chartTypes.Length; i++ )
			{
				if ( i > 0 )
					sb.Append( separator );

				sb.Append( chartTypes[ i ].ToString() );
			}

			return sb.ToString();
		}

		#endregion // StringifyChartTypes

		#region ToSeriesType

		/// <summary>
		/// The kind of plot a series of the chart type is drawn as.
		/// </summary>
		internal static SeriesType ToSeriesType( ChartType chartType )
		{
			switch ( chartType )
			{
				case ChartType.Area:
				case ChartType.Area3D:
				case ChartType.Area3DStacked:
				case ChartType.Area3DStacked100:
				case ChartType.AreaStacked:
				case ChartType.AreaStacked100:
					return SeriesType.Area;

				case ChartType.Line:
				case ChartType.Line3D:
				case ChartType.LineMarkers:
				case ChartType.LineMarkersStacked:
				case ChartType.LineMarkersStacked100:
				case ChartType.LineStacked:
				case ChartType.LineStacked100:
				case ChartType.StockHLC:
				case ChartType.StockOHLC:
				case ChartType.StockVHLC:
				case ChartType.StockVOHLC:
					return SeriesType.Line;

				case ChartType.Pie:
				case ChartType.Pie3D:
				case ChartType.Pie3DExploded:
				case ChartType.PieExploded:
				case ChartType.PieOfPie:
				case ChartType.BarOfPie:
				case ChartType.Doughnut:
				case ChartType.DoughnutExploded:
				case ChartType.Sunburst:
					return SeriesType.Pie;

				case ChartType.Radar:
				case ChartType.RadarFilled:
				case ChartType.RadarMarkers:
					return SeriesType.Radar;

				case ChartType.Surface:
				case ChartType.SurfaceTopView:
				case ChartType.SurfaceTopViewWireframe:
				case ChartType.SurfaceWireframe:
					return SeriesType.Surface;

				case ChartType.XYScatter:
				case ChartType.XYScatterLines:
				case ChartType.XYScatterLinesNoMarkers:
				case ChartType.XYScatterSmooth:
				case ChartType.XYScatterSmoothNoMarkers:
					return SeriesType.Scatter;

				case ChartType.Bubble:
				case ChartType.Bubble3DEffect:
					return SeriesType.Bubble;

				// Columns, bars, cones, cylinders, pyramids and the other chart types are drawn as bars.
				default:
					return SeriesType.Bar;
			}
		}

		#endregion // ToSeriesType
	}
}
