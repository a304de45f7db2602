using System;

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// An action of a scroll bar.
	/// </summary>
	public enum ScrollBarAction
	{
		SmallIncrement,
		SmallDecrement,
		LargeIncrement,
		LargeDecrement,
		First,
		Last
	}
}
