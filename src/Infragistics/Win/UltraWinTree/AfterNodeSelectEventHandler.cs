using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.AfterSelect"/> event.
	/// </summary>
	public delegate void AfterNodeSelectEventHandler( object sender, SelectEventArgs e );
}
