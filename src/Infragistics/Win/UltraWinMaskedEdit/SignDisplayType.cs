using System;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// When a number section shows its sign: a '+' in the mask shows it always, else only a minus for
	/// negative values.
	/// </summary>
	internal enum SignDisplayType
	{
		ShowWhenNegative,
		ShowAlways
	}
}
