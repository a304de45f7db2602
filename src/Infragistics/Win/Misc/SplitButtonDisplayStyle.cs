using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// How the drop down button shows its split part.
	/// </summary>
	public enum SplitButtonDisplayStyle
	{
		SplitButton,
		DropDownButtonOnly
	}
}
