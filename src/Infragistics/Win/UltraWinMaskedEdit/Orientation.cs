using System;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// The direction characters of an edit section are filled in.
	/// </summary>
	public enum Orientation
	{
		LeftToRight,
		RightToLeft
	}
}
