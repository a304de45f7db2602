using System;

namespace Infragistics.Win
{
	/// <summary>
	/// How a combo editor completes the typed text from its list.
	/// </summary>
	public enum AutoCompleteMode
	{
		Default,
		None,
		Append,
		Suggest,
		SuggestAppend
	}
}
