using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Handles the <see cref="UltraListView.EditError"/> event.
	/// </summary>
	public delegate void EditErrorEventHandler( object sender, EditErrorEventArgs e );
}
