using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The task pane navigation tool type values.
	/// </summary>
	public enum TaskPaneNavigationToolType
	{
		Home,
		Back,
		Forward
	}
}
