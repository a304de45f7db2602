using System;

namespace Infragistics.Win.UltraColorPalette
{
	/// <summary>
	/// The parts of a grid palette row or column whose extent is asked for.
	/// </summary>
	[Flags]
	internal enum ItemExtentOptions
	{
		SpacingBefore = 1,
		SpacingAfter = 2,
		Content = 4,
		Label = 8
	}
}
