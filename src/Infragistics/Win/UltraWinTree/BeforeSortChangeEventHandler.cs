using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.BeforeSortChange"/> event.
	/// </summary>
	public delegate void BeforeSortChangeEventHandler( object sender, BeforeSortChangeEventArgs e );
}
