using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// How the navigation bar writes the full path of a location.
	/// </summary>
	public enum FullPathFormat
	{
		EditMode,
		AllAncestors
	}
}
