using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.AfterSortChange"/> event.
	/// </summary>
	public delegate void AfterSortChangeEventHandler( object sender, AfterSortChangeEventArgs e );
}
