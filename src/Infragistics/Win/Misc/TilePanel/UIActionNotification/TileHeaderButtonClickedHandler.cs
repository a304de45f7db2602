using System;

namespace Infragistics.Win.Misc.TilePanel.UIActionNotification
{
	/// <summary>
	/// Handles the event that passes a <see cref="TileHeaderButtonClickedEventArgs"/>.
	/// </summary>
	public delegate void TileHeaderButtonClickedHandler( object sender, TileHeaderButtonClickedEventArgs e );
}
