using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.AfterCellExitEditMode"/> event.
	/// </summary>
	public delegate void AfterCellExitEditModeEventHandler( object sender, AfterCellExitEditModeEventArgs e );
}
