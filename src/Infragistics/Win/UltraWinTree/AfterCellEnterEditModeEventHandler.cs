using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.AfterCellEnterEditMode"/> event.
	/// </summary>
	public delegate void AfterCellEnterEditModeEventHandler( object sender, AfterCellEnterEditModeEventArgs e );
}
