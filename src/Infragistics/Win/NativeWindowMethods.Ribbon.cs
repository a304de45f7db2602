using System;
using System.Runtime.InteropServices;

namespace Infragistics.Win
{
	/// <summary>
	/// The Windows API of the ribbon: its caption's hit test code, the layered key tip window and the beep for a key
	/// that matches no key tip.
	/// </summary>
	internal static partial class NativeWindowMethods
	{
		internal const int HTCAPTION = 2;
		internal const int SWP_NOSENDCHANGING = 0x0400;
		internal const int WS_DISABLED = 0x08000000;

		[DllImport("user32.dll", EntryPoint = "MessageBeep")]
		[return: MarshalAs(UnmanagedType.Bool)]
		internal static extern bool MessageBeepApi(uint uType);

		[DllImport("user32.dll", EntryPoint = "ReleaseDC")]
		internal static extern int ReleaseDCApi(IntPtr hWnd, IntPtr hDC);
	}
}
