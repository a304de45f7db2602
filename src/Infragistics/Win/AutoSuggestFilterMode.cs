using System;

namespace Infragistics.Win
{
	/// <summary>
	/// How the auto-suggest list filters its items against the typed text.
	/// </summary>
	public enum AutoSuggestFilterMode
	{
		Default,
		StartsWith,
		Contains
	}
}
