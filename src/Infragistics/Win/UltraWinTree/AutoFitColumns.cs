using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Whether the columns are sized to fill the width of the control.
	/// </summary>
	public enum AutoFitColumns
	{
		None,
		ResizeAllColumns
	}
}
