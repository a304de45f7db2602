using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Handles the grid's BeforeColumnChooserDisplayed event.
	/// </summary>
	public delegate void BeforeColumnChooserDisplayedEventHandler( object sender, BeforeColumnChooserDisplayedEventArgs e );
}
