using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.AfterDelete"/> event.
	/// </summary>
	public delegate void ChangedEventHandler( object sender, EventArgs e );
}
