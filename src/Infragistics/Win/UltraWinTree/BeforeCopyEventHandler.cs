using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.BeforeCopy"/> event.
	/// </summary>
	public delegate void BeforeCopyEventHandler( object sender, BeforeCopyEventArgs e );
}
