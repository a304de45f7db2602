namespace Infragistics.Documents.Excel
{
	// A rectangular (path) gradient - the colors blend from an inner rectangle out to the edges of the cell; the
	// rectangle's edges are fractions of the cell from 0 to 1 (ECMA-376 Part 1 18.8.24 gradientFill type="path" with
	// left, right, top, bottom).

	/// <summary>
	/// A fill of a cell that blends its colors from an inner rectangle to the cell's edges.
	/// </summary>
	public sealed class CellFillRectangularGradient : CellFillGradient
	{
		#region Member Variables

		private readonly double left;
		private readonly double top;
		private readonly double right;
		private readonly double bottom;

		#endregion // Member Variables

		#region Constructor

		public CellFillRectangularGradient( double left, double top, double right, double bottom, params CellFillGradientStop[] stops )
			: base( stops )
		{
			this.left = left;
			this.top = top;
			this.right = right;
			this.bottom = bottom;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The bottom edge of the inner rectangle (0: top of the cell, 1: bottom).
		/// </summary>
		public double Bottom
		{
			get { return this.bottom; }
		}

		/// <summary>
		/// The left edge of the inner rectangle (0: left of the cell, 1: right).
		/// </summary>
		public double Left
		{
			get { return this.left; }
		}

		/// <summary>
		/// The right edge of the inner rectangle (0: left of the cell, 1: right).
		/// </summary>
		public double Right
		{
			get { return this.right; }
		}

		/// <summary>
		/// The top edge of the inner rectangle (0: top of the cell, 1: bottom).
		/// </summary>
		public double Top
		{
			get { return this.top; }
		}

		#endregion // Properties

		#region Methods

		public override bool Equals( object obj )
		{
			CellFillRectangularGradient other = obj as CellFillRectangularGradient;
			return other != null &&
				this.left == other.left && this.top == other.top && this.right == other.right && this.bottom == other.bottom &&
				this.HasSameStops( other );
		}

		public override int GetHashCode()
		{
			return this.left.GetHashCode() ^ ( this.top.GetHashCode() << 1 ) ^ ( this.right.GetHashCode() << 2 ) ^
				( this.bottom.GetHashCode() << 3 ) ^ this.GetStopsHashCode();
		}

		#endregion // Methods
	}
}
