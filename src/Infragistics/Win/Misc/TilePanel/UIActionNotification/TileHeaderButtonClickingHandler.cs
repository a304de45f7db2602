using System;

namespace Infragistics.Win.Misc.TilePanel.UIActionNotification
{
	/// <summary>
	/// Handles the event that passes a <see cref="TileHeaderButtonClickingEventArgs"/>.
	/// </summary>
	public delegate void TileHeaderButtonClickingHandler( object sender, TileHeaderButtonClickingEventArgs e );
}
