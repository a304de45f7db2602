using System;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// The slots of the masked editor's properties in its style property cache.
	/// </summary>
	internal enum StylePropertyMask
	{
		SelectedTextBackColor,
		SelectedTextForeColor
	}
}
