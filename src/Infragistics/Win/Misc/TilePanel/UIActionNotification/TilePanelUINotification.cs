using System;

namespace Infragistics.Win.Misc.TilePanel.UIActionNotification
{
	/// <summary>
	/// The notifications of the tile panel's UI action notifier.
	/// </summary>
	public enum TilePanelUINotification
	{
		TileHeaderButtonClicking,
		TileHeaderButtonClicked
	}
}
