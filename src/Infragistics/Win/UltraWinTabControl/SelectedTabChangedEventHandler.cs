using System;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// Handles the <see cref="UltraTabControlBase.SelectedTabChanged"/> event.
	/// </summary>
	public delegate void SelectedTabChangedEventHandler( object sender, SelectedTabChangedEventArgs e );
}
