using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Where the expansion indicator of an expandable group box shows.
	/// </summary>
	public enum GroupBoxExpansionIndicator
	{
		Default,
		None,
		Near,
		Far
	}
}
