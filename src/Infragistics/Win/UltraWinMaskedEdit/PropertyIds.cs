using System;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// The ids of the properties whose changes the masked edit's objects report in their PropChangeInfo.
	/// </summary>
	public enum PropertyIds
	{
		Appearance,
		DisplayChar,
		DisplayChars,
		InsertMode,
		PromptChar,
		Section,
		SelectedText,
		SelectionLength,
		SelectionStart,
		SpinIncrement
	}
}
