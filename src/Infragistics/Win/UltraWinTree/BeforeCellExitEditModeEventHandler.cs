using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.BeforeCellExitEditMode"/> event.
	/// </summary>
	public delegate void BeforeCellExitEditModeEventHandler( object sender, BeforeCellExitEditModeEventArgs e );
}
