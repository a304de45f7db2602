using System;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// Which characters the text of a masked value includes.
	/// </summary>
	public enum MaskMode
	{
		Raw,
		IncludeLiterals,
		IncludePromptChars,
		IncludeBoth,
		IncludeLiteralsWithPadding
	}
}
