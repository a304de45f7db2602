using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.DataError"/> event.
	/// </summary>
	public delegate void DataErrorEventHandler( object sender, DataErrorEventArgs e );
}
