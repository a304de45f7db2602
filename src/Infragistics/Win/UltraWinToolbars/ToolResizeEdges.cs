using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The tool resize edges values.
	/// </summary>
	[Flags]
	public enum ToolResizeEdges
	{
		None = 0,
		Left = 1,
		Right = 2,
		Top = 4,
		Bottom = 8,
		Undefined = 16
	}
}
