/*
 * Each group whose flag is in the options has its values read through the resolved properties (the
 * format's own value, else its style's, else that of a cell without any format) and written back
 * through the setters, so each write goes through SetValue, adds the group to FormatOptions and
 * calls the value-change callback; the font group is not handled here.
 */
namespace Infragistics.Documents.Excel
{
	internal partial class WorksheetCellFormatData
	{
		/// <summary>
		/// Sets the values of the groups of the options to the values the format shows, so that they stay the format's
		/// own when the groups it takes from its style are reset.
		/// </summary>
		internal void CacheResolvedFormatOptionsValues( WorksheetCellFormatOptions options, WorksheetCellFormatData style )
		{
			if ( ( options & WorksheetCellFormatOptions.ApplyAlignmentFormatting ) != 0 )
			{
				// With neither the format nor its style setting them, Alignment resolves to
				// General and Rotation to 0, not the unset Default and -1, so both are stored as
				// set values.
				this.Alignment = this.AlignmentResolved;
				this.VerticalAlignment = this.VerticalAlignmentResolved;
				this.WrapText = this.WrapTextResolved;
				this.Rotation = this.RotationResolved;
				this.Indent = this.IndentResolved;
				this.ShrinkToFit = this.ShrinkToFitResolved;
			}

			if ( ( options & WorksheetCellFormatOptions.ApplyBorderFormatting ) != 0 )
			{
				this.TopBorderStyle = this.TopBorderStyleResolved;
				this.BottomBorderStyle = this.BottomBorderStyleResolved;
				this.LeftBorderStyle = this.LeftBorderStyleResolved;
				this.RightBorderStyle = this.RightBorderStyleResolved;
				this.DiagonalBorderStyle = this.DiagonalBorderStyleResolved;
				this.DiagonalBorders = this.DiagonalBordersResolved;
				this.TopBorderColorInfo = this.TopBorderColorInfoResolved;
				this.BottomBorderColorInfo = this.BottomBorderColorInfoResolved;
				this.LeftBorderColorInfo = this.LeftBorderColorInfoResolved;
				this.RightBorderColorInfo = this.RightBorderColorInfoResolved;
				this.DiagonalBorderColorInfo = this.DiagonalBorderColorInfoResolved;
			}

			// An unset fill resolves to CellFill.NoColor, which is not null, so it is stored as
			// set.
			if ( ( options & WorksheetCellFormatOptions.ApplyFillFormatting ) != 0 )
				this.Fill = this.FillResolved;

			if ( ( options & WorksheetCellFormatOptions.ApplyNumberFormatting ) != 0 )
				this.FormatString = this.FormatStringResolved;

			// An unset Locked resolves to True.
			if ( ( options & WorksheetCellFormatOptions.ApplyProtectionFormatting ) != 0 )
				this.Locked = this.LockedResolved;
		}
	}
}
