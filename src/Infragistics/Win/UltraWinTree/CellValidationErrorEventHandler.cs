using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.CellValidationError"/> event.
	/// </summary>
	public delegate void CellValidationErrorEventHandler( object sender, CellValidationErrorEventArgs e );
}
