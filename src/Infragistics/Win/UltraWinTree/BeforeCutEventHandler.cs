using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.BeforeCut"/> event.
	/// </summary>
	public delegate void BeforeCutEventHandler( object sender, BeforeCutEventArgs e );
}
