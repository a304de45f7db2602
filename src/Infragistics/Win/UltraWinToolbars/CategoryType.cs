using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The category type values.
	/// </summary>
	public enum CategoryType
	{
		AllCommands,
		UserDefined,
		UnassignedCommands
	}
}
