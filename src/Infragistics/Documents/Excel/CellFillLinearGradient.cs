namespace Infragistics.Documents.Excel
{
	// A linear gradient - the colors blend along a line at the angle (degrees clockwise from left-to-right, ECMA-376
	// Part 1 18.8.24 gradientFill degree).

	/// <summary>
	/// A fill of a cell that blends its colors along a line.
	/// </summary>
	public sealed class CellFillLinearGradient : CellFillGradient
	{
		#region Member Variables

		private readonly double angle;

		#endregion // Member Variables

		#region Constructor

		public CellFillLinearGradient( double angle, params CellFillGradientStop[] stops )
			: base( stops )
		{
			this.angle = angle;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The angle of the gradient in degrees, clockwise from left to right.
		/// </summary>
		public double Angle
		{
			get { return this.angle; }
		}

		#endregion // Properties

		#region Methods

		public override bool Equals( object obj )
		{
			CellFillLinearGradient other = obj as CellFillLinearGradient;
			return other != null && this.angle == other.angle && this.HasSameStops( other );
		}

		public override int GetHashCode()
		{
			return this.angle.GetHashCode() ^ this.GetStopsHashCode();
		}

		#endregion // Methods
	}
}
