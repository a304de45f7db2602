using System;

namespace Infragistics.Documents.Excel
{
	// A stop of a gradient fill - a color at an offset from 0 (start) to 1 (end) along the gradient (ECMA-376 Part
	// 1 18.8.38 stop, position).

	/// <summary>
	/// A color at a position of a gradient fill.
	/// </summary>
	public sealed class CellFillGradientStop
	{
		#region Member Variables

		private readonly WorkbookColorInfo colorInfo;
		private readonly double offset;

		#endregion // Member Variables

		#region Constructors

		public CellFillGradientStop( System.Drawing.Color color, double offset )
			: this( new WorkbookColorInfo( color ), offset )
		{
		}

		public CellFillGradientStop( WorkbookColorInfo colorInfo, double offset )
		{
			if ( colorInfo == null )
				throw new ArgumentNullException( "colorInfo" );

			this.colorInfo = colorInfo;
			this.offset = offset;
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// The color at the stop.
		/// </summary>
		public WorkbookColorInfo ColorInfo
		{
			get { return this.colorInfo; }
		}

		/// <summary>
		/// The position of the stop: 0 at the start of the gradient, 1 at its end.
		/// </summary>
		public double Offset
		{
			get { return this.offset; }
		}

		#endregion // Properties

		#region Methods

		public override bool Equals( object obj )
		{
			CellFillGradientStop other = obj as CellFillGradientStop;
			return other != null && this.offset == other.offset && this.colorInfo.Equals( other.colorInfo );
		}

		public override int GetHashCode()
		{
			return this.offset.GetHashCode() ^ ( this.colorInfo.GetHashCode() << 1 );
		}

		#endregion // Methods
	}
}
