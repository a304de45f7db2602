using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Where the label of a cell stands relative to the cell in a node layout.
	/// </summary>
	public enum NodeLayoutLabelPosition
	{
		Default,
		None,
		Left,
		Right,
		Top,
		Bottom,
		LabelOnly
	}
}
