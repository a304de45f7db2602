using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// What commits the value of a cell to the data source.
	/// </summary>
	public enum CellValueCommittedEventType
	{
		CellDeactivated,
		NodeDeactivated,
		CellLostFocus,
		NodeLostFocus,
		Update,
		LostFocus
	}
}
