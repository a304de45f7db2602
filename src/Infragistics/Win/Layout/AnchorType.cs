using System;

namespace Infragistics.Win.Layout
{
	/// <summary>
	/// Where an item is anchored inside its cell when it does not fill it.
	/// </summary>
	public enum AnchorType
	{
		Center,
		Left,
		Top,
		Right,
		Bottom
	}
}
