using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.BeforeCellEnterEditMode"/> event.
	/// </summary>
	public delegate void BeforeCellEnterEditModeEventHandler( object sender, BeforeCellEnterEditModeEventArgs e );
}
