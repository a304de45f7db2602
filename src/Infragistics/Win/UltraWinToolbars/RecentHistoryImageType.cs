using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The recent history image type values.
	/// </summary>
	public enum RecentHistoryImageType
	{
		Back,
		Forward,
		Selected
	}
}
