using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The flags of SetWindowPos; the values are the SWP_ flags of user32.
	/// </summary>
	[Flags]
	internal enum SWP
	{
		NOSIZE = 0x0001,
		NOMOVE = 0x0002,
		NOZORDER = 0x0004,
		NOACTIVATE = 0x0010,
		SHOWWINDOW = 0x0040,
		HIDEWINDOW = 0x0080
	}
}
