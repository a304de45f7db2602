using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Infragistics.Documents.Excel
{
	// A gradient fill - its stops in the order of their offsets (ECMA-376 Part 1 18.8.24 gradientFill: at least two
	// stops); the kind of gradient is the derived class (linear at an angle, or rectangular from an inner rectangle to
	// the cell's edges).

	/// <summary>
	/// A fill of a cell that blends colors from stop to stop.
	/// </summary>
	public abstract class CellFillGradient : CellFill
	{
		#region Member Variables

		private readonly ReadOnlyCollection<CellFillGradientStop> stops;

		#endregion // Member Variables

		#region Constructor

		internal CellFillGradient( CellFillGradientStop[] stops )
		{
			if ( stops == null )
				throw new ArgumentNullException( "stops" );

			if ( stops.Length < 2 )
				throw new ArgumentException( "A gradient fill needs at least two stops.", "stops" );

			List<CellFillGradientStop> sorted = new List<CellFillGradientStop>( stops.Length );
			foreach ( CellFillGradientStop stop in stops )
			{
				if ( stop == null )
					throw new ArgumentNullException( "stops" );

				// A stable insert by offset keeps stops at the same offset in the given order.
				int index = sorted.Count;
				while ( index > 0 && sorted[ index - 1 ].Offset > stop.Offset )
					index--;

				sorted.Insert( index, stop );
			}

			this.stops = new ReadOnlyCollection<CellFillGradientStop>( sorted );
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The stops of the gradient in the order of their offsets.
		/// </summary>
		public ReadOnlyCollection<CellFillGradientStop> Stops
		{
			get { return this.stops; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Whether the other gradient has the same stops.
		/// </summary>
		internal bool HasSameStops( CellFillGradient other )
		{
			if ( other == null || other.stops.Count != this.stops.Count )
				return false;

			for ( int i = 0; i < this.stops.Count; i++ )
			{
				if ( !this.stops[ i ].Equals( other.stops[ i ] ) )
					return false;
			}

			return true;
		}

		/// <summary>
		/// A hash of the stops.
		/// </summary>
		internal int GetStopsHashCode()
		{
			int hash = this.stops.Count;
			foreach ( CellFillGradientStop stop in this.stops )
				hash = ( hash * 31 ) ^ stop.GetHashCode();

			return hash;
		}

		#endregion // Methods
	}
}
