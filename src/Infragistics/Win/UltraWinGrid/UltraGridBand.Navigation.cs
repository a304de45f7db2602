using System;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridBand
	{
		#region GetFirstVisibleCol / GetLastVisibleCol

		/// <summary>
		/// The band's first visible column in the column scroll region (null for any region), in
		/// the order of its headers.
		/// </summary>
		internal UltraGridColumn GetFirstVisibleCol( ColScrollRegion csr, bool includeNonActivateable )
		{
			return this.GetFirstVisibleCol( csr, includeNonActivateable, false );
		}

		/// <summary>
		/// The band's first visible column in the column scroll region (null for any region), in
		/// tab order when byTabKey is true, else in the order of its headers.
		/// </summary>
		internal UltraGridColumn GetFirstVisibleCol( ColScrollRegion csr, bool includeNonActivateable, bool byTabKey )
		{
			List<UltraGridColumn> columns = this.GetNavigableColumns( csr, includeNonActivateable, byTabKey );
			return columns.Count > 0 ? columns[0] : null;
		}

		/// <summary>
		/// The band's last visible column in the column scroll region (null for any region), in
		/// the order of its headers.
		/// </summary>
		internal UltraGridColumn GetLastVisibleCol( ColScrollRegion csr, bool includeNonActivateable )
		{
			return this.GetLastVisibleCol( csr, includeNonActivateable, false );
		}

		internal UltraGridColumn GetLastVisibleCol( ColScrollRegion csr, bool includeNonActivateable, bool byTabKey )
		{
			List<UltraGridColumn> columns = this.GetNavigableColumns( csr, includeNonActivateable, byTabKey );
			return columns.Count > 0 ? columns[ columns.Count - 1 ] : null;
		}

		#endregion // GetFirstVisibleCol / GetLastVisibleCol

		#region GetRelatedVisibleCol

		internal UltraGridColumn GetRelatedVisibleCol( UltraGridColumn column, NavigateType navigateType, bool includeNonActivateable )
		{
			return this.GetRelatedVisibleCol( column, navigateType, includeNonActivateable, false );
		}

		/// <summary>
		/// The visible column the navigation type leads to from the column: the first or last
		/// column, the next or previous one (in tab order when byTabKey is true, else in the order
		/// of the headers), or the column above or below it in its header's levels. Null when
		/// there is none in that direction.
		/// </summary>
		internal UltraGridColumn GetRelatedVisibleCol( UltraGridColumn column, NavigateType navigateType, bool includeNonActivateable, bool byTabKey )
		{
			switch ( navigateType )
			{
				case NavigateType.First:
					return this.GetFirstVisibleCol( null, includeNonActivateable, byTabKey );

				case NavigateType.Last:
					return this.GetLastVisibleCol( null, includeNonActivateable, byTabKey );

				case NavigateType.Next:
				case NavigateType.Prev:
				{
					if ( null == column )
						return NavigateType.Next == navigateType
							? this.GetFirstVisibleCol( null, includeNonActivateable, byTabKey )
							: this.GetLastVisibleCol( null, includeNonActivateable, byTabKey );

					List<UltraGridColumn> columns = this.GetNavigableColumns( null, includeNonActivateable, byTabKey );
					int index = columns.IndexOf( column );
					if ( index < 0 )
						return null;

					index += NavigateType.Next == navigateType ? 1 : -1;
					return index >= 0 && index < columns.Count ? columns[ index ] : null;
				}

				case NavigateType.Above:
				case NavigateType.Topmost:
				case NavigateType.Below:
				case NavigateType.Bottommost:
				{
					if ( null == column )
						return null;

					// The levels of a column are those of its group when the band shows groups.
					HeaderBase header = this.GroupsDisplayed && null != column.Group
						? column.Group.Header
						: column.Header;

					if ( NavigateType.Above == navigateType || NavigateType.Topmost == navigateType )
						return header.GetVisibleColAbove( column, NavigateType.Topmost == navigateType, includeNonActivateable );

					return header.GetVisibleColBelow( column, NavigateType.Bottommost == navigateType, includeNonActivateable );
				}
			}

			return null;
		}

		/// <summary>
		/// The visible columns a user can move between, in the column scroll region (null for
		/// any): in tab order, without the columns the tab key skips, when byTabKey is true;
		/// else in the order of the headers, each group's columns in its order.
		/// </summary>
		private List<UltraGridColumn> GetNavigableColumns( ColScrollRegion csr, bool includeNonActivateable, bool byTabKey )
		{
			List<UltraGridColumn> columns = new List<UltraGridColumn>( );

			if ( byTabKey )
			{
				foreach ( HeaderBase header in this.TabOrderedColumns )
				{
					UltraGridColumn column = header.Column;
					if ( null != column && column.TabStop && !column.HiddenResolved
						&& ( includeNonActivateable || !header.IsDisabled )
						&& UltraGridBand.IsHeaderInRegion( header, csr ) )
						columns.Add( column );
				}

				return columns;
			}

			foreach ( HeaderBase header in this.OrderedHeaders )
			{
				if ( !UltraGridBand.IsHeaderInRegion( header, csr ) )
					continue;

				for ( UltraGridColumn column = header.GetFirstVisibleCol( includeNonActivateable );
					null != column; column = header.GetNextVisibleCol( column, includeNonActivateable ) )
					columns.Add( column );
			}

			return columns;
		}

		private static bool IsHeaderInRegion( HeaderBase header, ColScrollRegion csr )
		{
			if ( null == csr )
				return true;

			ColScrollRegion exclusive = header.ExclusiveColScrollRegionResolved;
			return null == exclusive || exclusive == csr;
		}

		#endregion // GetRelatedVisibleCol
	}
}
