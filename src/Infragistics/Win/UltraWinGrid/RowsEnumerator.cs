using System.Collections;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Enumerates the rows of a rows collection that meet a criteria (all of them without one).
	/// </summary>
	internal class RowsEnumerator : IEnumerator
	{
		private IEnumerator enumerator;

		internal RowsEnumerator( RowsCollection rows, IMeetsCriteria meetsCriteria )
		{
			IEnumerator rowEnumerator = new RowEnumerator( rows );
			this.enumerator = null == meetsCriteria ? rowEnumerator : new GridUtils.MeetsCriteriaEnumerator( rowEnumerator, meetsCriteria );
		}

		/// <summary>
		/// The current row.
		/// </summary>
		public UltraGridRow Current
		{
			get { return (UltraGridRow)this.enumerator.Current; }
		}

		object IEnumerator.Current
		{
			get { return this.enumerator.Current; }
		}

		/// <summary>
		/// Moves to the next row that meets the criteria.
		/// </summary>
		public bool MoveNext( )
		{
			return this.enumerator.MoveNext( );
		}

		/// <summary>
		/// Starts over.
		/// </summary>
		public void Reset( )
		{
			this.enumerator.Reset( );
		}
	}
}
