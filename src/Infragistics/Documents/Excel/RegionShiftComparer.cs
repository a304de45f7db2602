using System;
using System.Collections.Generic;
using System.Linq;

#region Infragistics Documents:Excel Object Model
using Infragistics.Documents.Excel;
#endregion //Infragistics Documents:Excel Object Model

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Class that compares two ranges when one or both are intersecting with a shift                                                                                               <para/>
	/// and the sorting order so that the shifting can occur properly. The algorithm will compare two ranges so that the one we are shifting "away from" comes first. <para />
	/// This allows us to not overwrite any cells with those below them. (shifting up).                                                                                              <para />
	/// </summary>
	/// <typeparam name="T">The region type.</typeparam>
	internal class RegionShiftComparer<T> : IComparer<T> where T : WorksheetRegion
	{
		#region Fields

		bool _ascending; // << is the sort ascending or descending depending on the shift direction <<
		bool _columnSort; // << is this a column/horizontal shift or a row/vertical shift <<

		#endregion //Fields

		#region Constructor

		/// <summary>
		/// Constructor for the compare class.
		/// </summary>
		/// <param name="operation">The cell shift operation being performed.</param>
		internal RegionShiftComparer( CellShiftOperation operation )
		{
			// A horizontal shift orders by first column, a vertical one by first row.
			this._columnSort = !operation.IsVertical;
			// A shift of zero or less sorts ascending and a positive shift sorts descending, so
			// the region being shifted away from comes first and moved cells don't overwrite cells
			// not yet moved.
			this._ascending = operation.ShiftAmount < 1;
		}
		#endregion //Constructor

		#region Methods

		#region Compare

		/// <summary>
		/// Performs the comparison of two ranges for sorting.
		/// </summary>
		/// <param name="x">Range x.</param>
		/// <param name="y">Range y.</param>
		/// <returns>A signed value that indicates the relative order of range x and range y.</returns>
		public int Compare( T x, T y )
		{
			// Only the first row or column is compared, so regions sharing it compare equal and
			// may come out in either order.
			int xval = this._columnSort ? x.FirstColumn : x.FirstRow;
			int yval = this._columnSort ? y.FirstColumn : y.FirstRow;

			int retval = xval.CompareTo( yval );

			return this._ascending ? retval : -retval;
		}
		#endregion //Compare

		#endregion //Methods
	}
}
