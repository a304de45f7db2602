using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.PasteError"/> event.
	/// </summary>
	public delegate void PasteErrorEventHandler( object sender, PasteErrorEventArgs e );
}
