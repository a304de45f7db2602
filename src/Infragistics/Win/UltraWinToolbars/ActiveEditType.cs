using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The active edit type values.
	/// </summary>
	public enum ActiveEditType
	{
		Caption,
		Key,
		Shortcut,
		Category,
		None
	}
}
