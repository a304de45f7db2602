using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.ColumnSetGenerated"/> event.
	/// </summary>
	public delegate void ColumnSetGeneratedEventHandler( object sender, ColumnSetGeneratedEventArgs e );
}
