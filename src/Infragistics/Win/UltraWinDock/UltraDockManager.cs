using System.ComponentModel;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The dock manager: the component that docks controls in panes at the edges of its container. A toolbar the
	/// toolbars manager moves into it leaves its last docked position behind.
	/// </summary>
	public class UltraDockManager : Component
	{
	}
}
