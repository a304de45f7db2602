using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// Handles the <see cref="UltraTabControlBase.BeforeNewTabButtonClicked"/> event.
	/// </summary>
	public delegate void BeforeNewTabButtonClickedEventHandler( object sender, CancelEventArgs e );
}
