using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The vertical display style values.
	/// </summary>
	public enum VerticalDisplayStyle
	{
		ShowAsButton,
		Hide
	}
}
