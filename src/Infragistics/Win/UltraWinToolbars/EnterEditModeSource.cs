using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The enter edit mode source values.
	/// </summary>
	public enum EnterEditModeSource
	{
		ClickOnEditor,
		Unspecified,
		ClickOnLabel
	}
}
