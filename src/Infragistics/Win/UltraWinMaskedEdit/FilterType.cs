using System;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// How a mask section converts the case of typed characters.
	/// </summary>
	public enum FilterType
	{
		Unchanged,
		UpperCase,
		LowerCase
	}
}
