using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The grab handle style values.
	/// </summary>
	public enum GrabHandleStyle
	{
		Default,
		None,
		OfficeXP,
		Office2013,
		Office2003,
		Office2000
	}
}
