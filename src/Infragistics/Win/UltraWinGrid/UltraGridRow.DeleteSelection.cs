using System;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridRow
	{
		#region Selection around a removed row

		/// <summary>
		/// Raises BeforeSelectChange when the row is selected and is about to leave the grid, the way deleting
		/// rows does; true when it was raised.
		/// </summary>
		internal bool FireBeforeSelectionChangeForRowAboutToBeDeleted( UltraGrid grid )
		{
			if ( null == grid || !this.Selected )
				return false;

			grid.FireEvent( GridEventIds.BeforeSelectChange,
				new BeforeSelectChangeEventArgs( typeof( UltraGridRow ), new Selected( ) ) );

			return true;
		}

		/// <summary>
		/// Raises AfterSelectChange once the row is gone when BeforeSelectChange was raised for it.
		/// </summary>
		internal void FireAfterSelectionChangeForRowThatWasDeleted( UltraGrid grid, bool beforeSelectionChangeFired )
		{
			if ( null == grid || !beforeSelectionChangeFired )
				return;

			grid.FireEvent( GridEventIds.AfterSelectChange, new AfterSelectChangeEventArgs( typeof( UltraGridRow ) ) );
		}

		#endregion // Selection around a removed row
	}
}
