using System;

namespace Infragistics.Win.Misc.TilePanel.UIActionNotification
{
	/// <summary>
	/// Notifies listeners of the tile panel's UI actions.
	/// </summary>
	public interface IUIActionNotifier
	{
		event TileHeaderButtonClickedHandler TileHeaderButtonClicked;
		event TileHeaderButtonClickingHandler TileHeaderButtonClicking;
	}
}
