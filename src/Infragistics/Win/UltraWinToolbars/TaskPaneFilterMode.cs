using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The task pane filter mode values.
	/// </summary>
	public enum TaskPaneFilterMode
	{
		OnlyIncludeNonTaskPaneTools
	}
}
