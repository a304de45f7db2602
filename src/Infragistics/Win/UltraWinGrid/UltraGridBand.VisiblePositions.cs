using System;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridBand
	{
		#region SetVisiblePosition

		/// <summary>
		/// Moves the column header to newPos in the ordered column headers, then regroups fixed and non-fixed
		/// headers and renumbers the visible positions; the column may end up at another index than newPos.
		/// </summary>
		internal void SetVisiblePosition( UltraGridColumn column, int newPos, ref bool changed )
		{
			changed = false;

			int currPosition = this.GetVisiblePosition( column );
			if ( newPos == currPosition || currPosition < 0 )
				return;

			HeadersCollection headers = this.OrderedColumnHeaders;
			headers.InternalRemove( column.Header );
			headers.InternalInsert( Math.Min( Math.Max( newPos, 0 ), headers.Count ), column.Header );

			if ( this.UseFixedHeaders )
				UltraGridBand.EnsureFixedHeadersBeforeNonFixed( headers );

			UltraGridBand.SetVisiblePositionsToActual( headers );

			changed = true;
		}

		#endregion // SetVisiblePosition

		#region GetVisiblePosition

		/// <summary>
		/// The index of the column's header in the ordered column headers; -1 when the column belongs to another band
		/// or is not in the list.
		/// </summary>
		internal int GetVisiblePosition( UltraGridColumn column )
		{
			if ( column.Band != this )
				return -1;

			return this.OrderedColumnHeaders.IndexOf( column.Header );
		}

		#endregion // GetVisiblePosition
	}
}
