using System;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// Which state button items are exclusive of each other.
	/// </summary>
	public enum StateButtonCheckStyle
	{
		Default,
		DefaultForControlStyle,
		ExclusiveWithinGroup,
		ExclusiveWithinControl
	}
}
