using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The reference of a data row. While a cell reference writes a calculated value to one of its
	/// cells, the row's cells are not notified of the change again.
	/// </summary>
	internal class RowReference : RowReferenceBase
	{
		internal bool inCellReferenceValueSet;

		internal RowReference( UltraGridRow row ) : base( row )
		{
		}
	}
}
