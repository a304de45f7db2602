using System;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
	// A pattern fill - the background color of the cell and the color of the pattern's lines or dots (ECMA-376 Part 1
	// 18.8.32 patternFill, with the pattern types of 18.18.55 ST_PatternType). The file formats store the colors as
	// fgColor (the pattern) and bgColor (the background), except that a solid fill of a cell format keeps its color in
	// fgColor, while a solid fill of a differential format (dxf) keeps it in bgColor; the callers pass the colors as
	// the file has them together with the format they belong to, and read them back in the same form.

	/// <summary>
	/// A fill of a cell with a pattern over a background color.
	/// </summary>
	public sealed class CellFillPattern : CellFill
	{
		#region Member Variables

		private readonly WorkbookColorInfo backgroundColorInfo;
		private readonly WorkbookColorInfo patternColorInfo;
		private readonly FillPatternStyle patternStyle;

		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// A pattern fill of the background color and the pattern's color.
		/// </summary>
		public CellFillPattern( WorkbookColorInfo backgroundColorInfo, WorkbookColorInfo patternColorInfo, FillPatternStyle patternStyle )
			: this( backgroundColorInfo, patternColorInfo, patternStyle, null, false )
		{
		}

		/// <summary>
		/// A pattern fill; with areColorsInFileFormat, the colors are the file's bgColor and fgColor of a fill of the
		/// format (see <see cref="GetFileFormatBackgroundColorInfo"/>).
		/// </summary>
		internal CellFillPattern( WorkbookColorInfo backgroundColorInfo, WorkbookColorInfo patternColorInfo, FillPatternStyle patternStyle, WorksheetCellFormatData formatData, bool areColorsInFileFormat )
		{
			Utilities.VerifyEnumValue( patternStyle );

			if ( areColorsInFileFormat && CellFillPattern.AreFileColorsSwapped( patternStyle, formatData ) )
			{
				WorkbookColorInfo fileBackground = backgroundColorInfo;
				backgroundColorInfo = patternColorInfo;
				patternColorInfo = fileBackground;
			}

			this.backgroundColorInfo = backgroundColorInfo;
			this.patternColorInfo = patternColorInfo;
			this.patternStyle = patternStyle;
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// The color of the cell behind the pattern (null: automatic).
		/// </summary>
		public WorkbookColorInfo BackgroundColorInfo
		{
			get { return this.backgroundColorInfo; }
		}

		/// <summary>
		/// The color of the pattern (null: automatic).
		/// </summary>
		public WorkbookColorInfo PatternColorInfo
		{
			get { return this.patternColorInfo; }
		}

		/// <summary>
		/// The pattern.
		/// </summary>
		public FillPatternStyle PatternStyle
		{
			get { return this.patternStyle; }
		}

		#endregion // Properties

		#region Methods

		// A solid fill of a cell or style format keeps its color in the file's fgColor; that of a differential format
		// (or of none) in bgColor, as the other patterns keep their background.
		private static bool AreFileColorsSwapped( FillPatternStyle patternStyle, WorksheetCellFormatData formatData )
		{
			return patternStyle == FillPatternStyle.Solid &&
				formatData != null &&
				formatData.Type != WorksheetCellFormatType.DifferentialFormat;
		}

		public override bool Equals( object obj )
		{
			CellFillPattern other = obj as CellFillPattern;
			if ( other == null )
				return false;

			return this.patternStyle == other.patternStyle &&
				object.Equals( this.backgroundColorInfo, other.backgroundColorInfo ) &&
				object.Equals( this.patternColorInfo, other.patternColorInfo );
		}

		public override int GetHashCode()
		{
			int hash = (int)this.patternStyle;

			if ( this.backgroundColorInfo != null )
				hash ^= this.backgroundColorInfo.GetHashCode() << 1;

			if ( this.patternColorInfo != null )
				hash ^= this.patternColorInfo.GetHashCode() << 2;

			return hash;
		}

		/// <summary>
		/// The color the file stores as the fill's bgColor for a fill of the format.
		/// </summary>
		internal WorkbookColorInfo GetFileFormatBackgroundColorInfo( WorksheetCellFormatData formatData )
		{
			return CellFillPattern.AreFileColorsSwapped( this.patternStyle, formatData ) ? this.patternColorInfo : this.backgroundColorInfo;
		}

		/// <summary>
		/// The color the file stores as the fill's fgColor for a fill of the format.
		/// </summary>
		internal WorkbookColorInfo GetFileFormatForegroundColorInfo( WorksheetCellFormatData formatData )
		{
			return CellFillPattern.AreFileColorsSwapped( this.patternStyle, formatData ) ? this.backgroundColorInfo : this.patternColorInfo;
		}

		#endregion // Methods
	}
}
