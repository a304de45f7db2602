using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.AfterCopy"/> event.
	/// </summary>
	public delegate void AfterCopyEventHandler( object sender, AfterCopyEventArgs e );
}
