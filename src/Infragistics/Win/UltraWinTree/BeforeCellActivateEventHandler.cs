using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.BeforeCellActivate"/> event.
	/// </summary>
	public delegate void BeforeCellActivateEventHandler( object sender, BeforeCellActivateEventArgs e );
}
