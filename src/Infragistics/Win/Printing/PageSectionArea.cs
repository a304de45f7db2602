using System;

namespace Infragistics.Win.Printing
{
	/// <summary>
	/// The part of a page section's rectangle: the whole of it, or what lies within its margins, its borders or its
	/// padding.
	/// </summary>
	public enum PageSectionArea
	{
		Whole,
		WithinMargins,
		WithinBorders,
		WithinPadding,
		Overall = Whole
	}
}
