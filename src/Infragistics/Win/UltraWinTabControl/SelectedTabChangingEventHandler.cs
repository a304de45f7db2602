using System;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// Handles the <see cref="UltraTabControlBase.SelectedTabChanging"/> event.
	/// </summary>
	public delegate void SelectedTabChangingEventHandler( object sender, SelectedTabChangingEventArgs e );
}
