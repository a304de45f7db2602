using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.CellValueChanged"/> event.
	/// </summary>
	public delegate void CellValueChangedEventHandler( object sender, CellValueChangedEventArgs e );
}
