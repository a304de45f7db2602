using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class RowsCollection
	{
		#region Header check state

		// The check state of each column's header check box over the rows, and whether it is
		// still valid for the rows' cell values.
		private Dictionary<UltraGridColumn, CheckState> checkStateCache = new Dictionary<UltraGridColumn, CheckState>( );
		private Dictionary<UltraGridColumn, bool> checkStateCacheValidHashTable = new Dictionary<UltraGridColumn, bool>( );

		// The cell of a radio button column checked last among the rows, held weakly.
		private WeakReference lastCheckedRadioButtonCellRef;

		#endregion // Header check state
	}
}
