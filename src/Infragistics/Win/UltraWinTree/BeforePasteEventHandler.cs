using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Handles the <see cref="UltraTree.BeforePaste"/> event.
	/// </summary>
	public delegate void BeforePasteEventHandler( object sender, BeforePasteEventArgs e );
}
