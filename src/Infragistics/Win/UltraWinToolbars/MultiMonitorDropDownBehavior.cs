using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The multi monitor drop down behavior values.
	/// </summary>
	public enum MultiMonitorDropDownBehavior
	{
		Default
	}
}
