using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The file menu button style values.
	/// </summary>
	public enum FileMenuButtonStyle
	{
		Orb,
		TabShaped,
		None
	}
}
