using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.BeforeCellDeactivate"/> event.
	/// </summary>
	public delegate void BeforeCellDeactivateEventHandler( object sender, BeforeCellDeactivateEventArgs e );
}
