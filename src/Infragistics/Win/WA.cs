using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The activation states of WM_ACTIVATE (values of the Windows API).
	/// </summary>
	internal enum WA
	{
		INACTIVE = 0,
		ACTIVE = 1,
		CLICKACTIVE = 2
	}
}
