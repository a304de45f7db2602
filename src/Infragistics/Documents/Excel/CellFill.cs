using System;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
	// The fill of a cell - a pattern (CellFillPattern, ECMA-376 Part 1 18.8.32 patternFill) or a gradient
	// (CellFillLinearGradient, CellFillRectangularGradient, 18.8.24 gradientFill). Fills are immutable and compared by
	// value.

	/// <summary>
	/// The fill of a cell: a pattern or a gradient.
	/// </summary>
	public abstract partial class CellFill
	{
		#region Static Variables

		private static readonly CellFill noColor = new CellFillPattern( null, null, FillPatternStyle.None, null, false );

		#endregion // Static Variables

		#region Constructor

		internal CellFill()
		{
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The fill of a cell without one: no pattern, no color.
		/// </summary>
		public static CellFill NoColor
		{
			get { return CellFill.noColor; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// A solid fill of the color.
		/// </summary>
		public static CellFill CreateSolidFill( System.Drawing.Color color )
		{
			return CellFill.CreateSolidFill( new WorkbookColorInfo( color ) );
		}

		/// <summary>
		/// A solid fill of the color.
		/// </summary>
		public static CellFill CreateSolidFill( WorkbookColorInfo colorInfo )
		{
			if ( colorInfo == null )
				throw new ArgumentNullException( "colorInfo" );

			return new CellFillPattern( colorInfo, null, FillPatternStyle.Solid, null, false );
		}

		#endregion // Methods
	}
}
