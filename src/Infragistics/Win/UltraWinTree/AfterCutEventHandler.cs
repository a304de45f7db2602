using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.AfterCut"/> event.
	/// </summary>
	public delegate void AfterCutEventHandler( object sender, AfterCutEventArgs e );
}
