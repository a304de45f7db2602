using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The tool orientation values.
	/// </summary>
	public enum ToolOrientation
	{
		BaseOnToolbarOrientation,
		Vertical,
		Default
	}
}
