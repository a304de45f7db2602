using System;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// When the control shows its scroll bar.
	/// </summary>
	public enum ScrollbarStyle
	{
		Default,
		Automatic,
		Always,
		Auto,
		Never,
		Normal,
		NoAutoErase
	}
}
