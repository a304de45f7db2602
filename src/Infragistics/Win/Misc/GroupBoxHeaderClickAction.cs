using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// What a click on the header of an expandable group box does.
	/// </summary>
	public enum GroupBoxHeaderClickAction
	{
		Default,
		None,
		ToggleExpansion
	}
}
