using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The window messages the core's text box and menu windows handle (values of the Windows API).
	/// </summary>
	internal enum WindowsMessages
	{
		WM_PAINT = 0x000F,
		WM_ERASEBKGND = 0x0014,
		WM_WINDOWPOSCHANGING = 0x0046,
		WM_WINDOWPOSCHANGED = 0x0047,
		WM_NCDESTROY = 0x0082,
		WM_NCCALCSIZE = 0x0083,
		WM_NCPAINT = 0x0085,
		WM_KEYDOWN = 0x0100,
		WM_KEYUP = 0x0101,
		WM_CHAR = 0x0102,
		WM_IME_STARTCOMPOSITION = 0x010D,
		WM_IME_ENDCOMPOSITION = 0x010E,
		WM_IME_COMPOSITION = 0x010F,
		WM_LBUTTONDOWN = 0x0201,
		WM_LBUTTONDBLCLK = 0x0203,
		WM_RBUTTONDOWN = 0x0204,
		WM_RBUTTONDBLCLK = 0x0206,
		WM_CUT = 0x0300,
		WM_PASTE = 0x0302,
		WM_PRINT = 0x0317
	}
}
