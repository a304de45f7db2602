using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Whether the columns are sized to fill the width of the control.
	/// </summary>
	public enum AutoFitColumns
	{
		Default,
		ResizeAllColumns
	}
}
