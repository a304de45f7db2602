using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The task pane tool resize mode values.
	/// </summary>
	public enum TaskPaneToolResizeMode
	{
		Default,
		AutoSizeBothDimensions
	}
}
