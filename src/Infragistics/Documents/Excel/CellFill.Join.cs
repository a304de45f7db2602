using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	// The part of CellFill that uses the workbook's colour resolution (WorkbookColorInfo.GetResolvedColorInternal):
	// the fill with its colours as plain RGB colours, which the save manager writes for the differential formats of
	// fill filters and sort conditions.
	public abstract partial class CellFill
	{
		/// <summary>
		/// The fill with each colour resolved to an RGB colour of the workbook (theme colours and tints applied).
		/// </summary>
		internal CellFill ToResolvedColorFill( Workbook workbook )
		{
			CellFillPattern pattern = this as CellFillPattern;
			if ( pattern != null )
			{
				return new CellFillPattern(
					CellFill.ToResolvedColorInfo( pattern.BackgroundColorInfo, workbook ),
					CellFill.ToResolvedColorInfo( pattern.PatternColorInfo, workbook ),
					pattern.PatternStyle );
			}

			CellFillGradient gradient = (CellFillGradient)this;
			List<CellFillGradientStop> stops = new List<CellFillGradientStop>();
			foreach ( CellFillGradientStop stop in gradient.Stops )
				stops.Add( new CellFillGradientStop( CellFill.ToResolvedColorInfo( stop.ColorInfo, workbook ), stop.Offset ) );

			CellFillRectangularGradient rectangular = gradient as CellFillRectangularGradient;
			if ( rectangular != null )
				return new CellFillRectangularGradient( rectangular.Left, rectangular.Top, rectangular.Right, rectangular.Bottom, stops.ToArray() );

			return new CellFillLinearGradient( ( (CellFillLinearGradient)gradient ).Angle, stops.ToArray() );
		}

		private static WorkbookColorInfo ToResolvedColorInfo( WorkbookColorInfo colorInfo, Workbook workbook )
		{
			if ( colorInfo == null || colorInfo.IsAutomatic )
				return colorInfo;

			return new WorkbookColorInfo( colorInfo.GetResolvedColorInternal( workbook, true, false ) );
		}
	}
}
