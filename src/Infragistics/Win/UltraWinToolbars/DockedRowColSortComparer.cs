using System.Collections.Generic;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Orders the toolbars of a dock area by their docked row, then by their docked column within it: the order in
	/// which the dock area builds its rows again after customizing.
	/// </summary>
	internal class DockedRowColSortComparer : IComparer<UltraToolbar>
	{
		public int Compare( UltraToolbar x, UltraToolbar y )
		{
			if ( ReferenceEquals( x, y ) )
				return 0;

			if ( x == null )
				return -1;

			if ( y == null )
				return 1;

			int result = x.DockedRowInternal.CompareTo( y.DockedRowInternal );

			if ( result == 0 )
				result = x.DockedColumnInternal.CompareTo( y.DockedColumnInternal );

			return result;
		}
	}
}
