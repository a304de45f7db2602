using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The label menu display style values.
	/// </summary>
	public enum LabelMenuDisplayStyle
	{
		Header,
		Default,
		Standard
	}
}
