using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The extended window styles the transparency helpers' windows take (values of the Windows API).
	/// </summary>
	[Flags]
	internal enum ExtendedWindowStyles
	{
		WS_EX_TOOLWINDOW = 0x00000080
	}
}
