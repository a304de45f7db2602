using System;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// When a display character is included in the text.
	/// </summary>
	public enum DisplayCharIncludeMethod
	{
		Default,
		Always,
		Never
	}
}
