using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.BeforeCheck"/> event.
	/// </summary>
	public delegate void BeforeCheckEventHandler( object sender, BeforeCheckEventArgs e );
}
