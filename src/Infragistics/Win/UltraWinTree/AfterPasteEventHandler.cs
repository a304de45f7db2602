using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.AfterPaste"/> event.
	/// </summary>
	public delegate void AfterPasteEventHandler( object sender, AfterPasteEventArgs e );
}
