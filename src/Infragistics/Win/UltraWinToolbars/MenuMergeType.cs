using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The menu merge type values.
	/// </summary>
	public enum MenuMergeType
	{
		Add,
		MergeItems,
		Replace,
		Default,
		Remove
	}
}
