using System;

namespace Infragistics.Win.Printing
{
	/// <summary>
	/// Identifies the properties of the print document and its page sections in change notifications.
	/// </summary>
	public enum UltraPrintDocumentPropertyIds
	{
		Appearance,
		BorderSides,
		BorderStyle,
		Footer,
		Header,
		Margins,
		Padding,
		Page,
		PageBody,
		PrintColorStyle,
		ReverseTextOnEvenPages,
		TextCenter,
		TextLeft,
		TextRight
	}
}
