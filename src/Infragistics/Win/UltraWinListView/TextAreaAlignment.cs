using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Where the text stands relative to the image of an item in the iconic views.
	/// </summary>
	public enum TextAreaAlignment
	{
		Default,
		None,
		Left,
		Right,
		Top,
		Bottom
	}
}
