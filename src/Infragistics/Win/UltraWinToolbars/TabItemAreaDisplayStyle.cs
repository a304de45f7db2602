using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The tab item area display style values.
	/// </summary>
	public enum TabItemAreaDisplayStyle
	{
		Hidden,
		Default,
		Normal,
		Visible,
		Always
	}
}
