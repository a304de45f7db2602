using System;
using System.Collections;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Orders columns by their visible position in a view; columns without a position (-1) follow the others.
	/// </summary>
	internal class ColumnVisiblePositionComparer : IComparer
	{
		private UltraListViewStyle view;

		internal ColumnVisiblePositionComparer( UltraListViewStyle view )
		{
			this.view = view;
		}

		public int Compare( object x, object y )
		{
			int positionX = ( (UltraListViewColumnBase)x ).SettingsResolved.GetVisiblePosition( this.view );
			int positionY = ( (UltraListViewColumnBase)y ).SettingsResolved.GetVisiblePosition( this.view );

			if ( positionX < 0 )
				positionX = int.MaxValue;
			if ( positionY < 0 )
				positionY = int.MaxValue;

			return positionX.CompareTo( positionY );
		}
	}
}
