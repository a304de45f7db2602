using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Extended window styles; the values are the WS_EX_ styles of user32.
	/// </summary>
	[Flags]
	internal enum WS_EX
	{
		TOPMOST = 0x00000008,
		TOOLWINDOW = 0x00000080,
		LAYERED = 0x00080000,
		NOACTIVATE = 0x08000000
	}
}
