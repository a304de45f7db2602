using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The allow duplicates values.
	/// </summary>
	public enum AllowDuplicates
	{
		Always,
		Never,
		AllowMergePlaceholderDuplicates
	}
}
