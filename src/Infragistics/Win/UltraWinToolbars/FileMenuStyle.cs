using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The file menu style values.
	/// </summary>
	public enum FileMenuStyle
	{
		ApplicationMenu,
		ApplicationMenu2010,
		None
	}
}
