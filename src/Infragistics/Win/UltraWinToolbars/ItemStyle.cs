using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The item style values.
	/// </summary>
	public enum ItemStyle
	{
		Button,
		StateButton
	}
}
