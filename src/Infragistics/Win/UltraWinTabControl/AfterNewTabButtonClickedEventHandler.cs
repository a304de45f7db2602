using System;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// Handles the <see cref="UltraTabControlBase.AfterNewTabButtonClicked"/> event.
	/// </summary>
	public delegate void AfterNewTabButtonClickedEventHandler( object sender, TabEventArgs e );
}
