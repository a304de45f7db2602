/*
 * Holds window message numbers as int constants, so code that handles messages can name them
 * rather than write raw numbers.
 */
using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The window messages the core's text box and menu windows handle (values of the Windows API).
	/// </summary>
	internal static class WindowsMessages
	{
		internal const int WM_PAINT = 0x000F;
		internal const int WM_ERASEBKGND = 0x0014;
		/// <summary>
		/// CHANGING is sent before a window's position or size changes and CHANGED after, one value
		/// apart.
		/// </summary>
		internal const int WM_WINDOWPOSCHANGING = 0x0046;
		internal const int WM_WINDOWPOSCHANGED = 0x0047;
		internal const int WM_NCDESTROY = 0x0082;
		internal const int WM_NCCALCSIZE = 0x0083;
		internal const int WM_NCPAINT = 0x0085;
		internal const int WM_KEYDOWN = 0x0100;
		internal const int WM_KEYUP = 0x0101;
		internal const int WM_CHAR = 0x0102;
		internal const int WM_IME_STARTCOMPOSITION = 0x010D;
		internal const int WM_IME_ENDCOMPOSITION = 0x010E;
		internal const int WM_IME_COMPOSITION = 0x010F;
		internal const int WM_LBUTTONDOWN = 0x0201;
		/// <summary>
		/// Each double-click value sits two above its button-down value: 0x0201 to 0x0203, 0x0204
		/// to 0x0206.
		/// </summary>
		internal const int WM_LBUTTONDBLCLK = 0x0203;
		internal const int WM_RBUTTONDOWN = 0x0204;
		internal const int WM_RBUTTONDBLCLK = 0x0206;
		internal const int WM_CUT = 0x0300;
		internal const int WM_PASTE = 0x0302;
		internal const int WM_PRINT = 0x0317;
	}
}
