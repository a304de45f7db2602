using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;

namespace Infragistics.Win
{
	/// <summary>
	/// The Windows API of the form manager: painting and redrawing a form's frame, its system menu,
	/// system commands, the MDI messages and the desktop window manager's glass frame.
	/// </summary>
	internal static partial class NativeWindowMethods
	{
		#region Constants

		/// <summary>
		/// These are message results as IntPtr, for setting Message.Result.
		/// </summary>
		internal static readonly IntPtr TRUE = new IntPtr(1);
		internal static readonly IntPtr FALSE = IntPtr.Zero;

		internal const int HTCLIENT = 1;

		/// <summary>
		/// The SC_ constants below arrive in wParam of WM_SYSCOMMAND. Windows uses its low four
		/// bits internally, so mask wParam with 0xFFF0 before comparing.
		/// </summary>
		internal const int WM_PAINT = 0x000F;
		internal const int WM_ERASEBKGND = 0x0014;
		internal const int WM_SIZE = 0x0005;
		internal const int WM_SETREDRAW = 0x000B;
		internal const int WM_MOUSEACTIVATE = 0x0021;
		internal const int WM_NCPAINT = 0x0085;
		internal const int WM_SYSCOMMAND = 0x0112;
		internal const int WM_MDIDESTROY = 0x0221;
		internal const int WM_MDIACTIVATE = 0x0222;

		internal const int SC_MINIMIZE = 0xF020;
		internal const int SC_MAXIMIZE = 0xF030;
		internal const int SC_CLOSE = 0xF060;
		internal const int SC_RESTORE = 0xF120;
		internal const int SC_CONTEXTHELP = 0xF180;

		internal const int SWP_NOMOVE = 0x0002;
		internal const int SWP_NOZORDER = 0x0004;
		internal const int SWP_FRAMECHANGED = 0x0020;
		internal const int SWP_NOOWNERZORDER = 0x0200;
		/// <summary>
		/// This is the same flag as SWP_NOOWNERZORDER, so passing both sets nothing extra.
		/// </summary>
		internal const int SWP_NOREPOSITION = SWP_NOOWNERZORDER;

		internal const uint RDW_INVALIDATE = 0x0001;
		internal const uint RDW_INTERNALPAINT = 0x0002;
		internal const uint RDW_ERASE = 0x0004;
		internal const uint RDW_ALLCHILDREN = 0x0080;
		internal const uint RDW_UPDATENOW = 0x0100;
		internal const uint RDW_ERASENOW = 0x0200;
		/// <summary>
		/// RDW_FRAME takes effect only with RDW_INVALIDATE, to include the non-client area.
		/// </summary>
		internal const uint RDW_FRAME = 0x0400;

		/// <summary>
		/// MF_BYCOMMAND is 0. It is the default whenever MF_BYPOSITION is absent, and ORing it in
		/// changes nothing.
		/// </summary>
		internal const uint MF_BYCOMMAND = 0x0000;
		internal const uint MF_GRAYED = 0x0001;
		internal const uint MF_DISABLED = 0x0002;

		/// <summary>
		/// This style paints a window's descendants bottom to top with double buffering.
		/// </summary>
		internal const int WS_EX_COMPOSITED = 0x02000000;

		/// <summary>
		/// These two flags are 0 and are the defaults. Naming them only documents the choice.
		/// </summary>
		internal const uint TPM_LEFTBUTTON = 0x0000;
		internal const uint TPM_TOPALIGN = 0x0000;
		internal const uint TPM_BOTTOMALIGN = 0x0020;
		internal const uint TPM_RETURNCMD = 0x0100;

		#endregion // Constants

		#region Enums

		/// <summary>The WM_NCHITTEST results the form's windows return.</summary>
		internal enum HitTest
		{
			/// <summary>
			/// Transparent passes the hit test to the window beneath it in the same thread.
			/// </summary>
			Transparent = -1,
			Nowhere = 0,
			Client = 1,
			Caption = 2
		}

		/// <summary>The WM_MOUSEACTIVATE results.</summary>
		internal enum MouseActivate
		{
			ACTIVATE = 1,
			/// <summary>
			/// The EAT results activate or skip activation and then discard the mouse message.
			/// </summary>
			ACTIVATEANDEAT = 2,
			NOACTIVATE = 3,
			NOACTIVATEANDEAT = 4
		}

		#endregion // Enums

		#region Structures

		/// <summary>The widths of a window's glass frame on each side.</summary>
		[StructLayout(LayoutKind.Sequential)]
		internal struct MARGINS
		{
			/// <summary>
			/// The order follows the native MARGINS (left, right, top, bottom), not RECT's.
			/// Swapping them would misplace the glass.
			/// </summary>
			public int Left;
			public int Right;
			public int Top;
			public int Bottom;

			internal MARGINS(int left, int right, int top, int bottom)
			{
				this.Left = left;
				this.Right = right;
				this.Top = top;
				this.Bottom = bottom;
			}
		}

		[StructLayout(LayoutKind.Sequential)]
		internal struct PAINTSTRUCT
		{
			public IntPtr hdc;
			public int fErase;
			public RECT rcPaint;
			public int fRestore;
			public int fIncUpdate;
			/// <summary>
			/// This must stay 32 bytes so the marshalled size matches what BeginPaint writes.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			public byte[] rgbReserved;
		}

		/// <summary>The old and new styles of a WM_STYLECHANGING or WM_STYLECHANGED.</summary>
		[StructLayout(LayoutKind.Sequential)]
		internal struct STYLESTRUCT
		{
			public int styleOld;
			public int styleNew;
		}

		#endregion // Structures

		#region Entry points

		[DllImport("user32.dll", EntryPoint = "RedrawWindow")]
		[return: MarshalAs(UnmanagedType.Bool)]
		internal static extern bool RedrawWindowApi(IntPtr hWnd, IntPtr lprcUpdate, IntPtr hrgnUpdate, uint flags);

		[DllImport("user32.dll", EntryPoint = "SetWindowPos")]
		[return: MarshalAs(UnmanagedType.Bool)]
		internal static extern bool SetWindowPosApi(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, int uFlags);

		[DllImport("user32.dll", EntryPoint = "PostMessage")]
		[return: MarshalAs(UnmanagedType.Bool)]
		internal static extern bool PostMessageApi(HandleRef hWnd, int msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", EntryPoint = "IsWindowVisible")]
		[return: MarshalAs(UnmanagedType.Bool)]
		internal static extern bool IsWindowVisibleApi(IntPtr hWnd);

		[DllImport("user32.dll", EntryPoint = "GetMenu")]
		internal static extern IntPtr GetMenuApi(IntPtr hWnd);

		[DllImport("user32.dll", EntryPoint = "SetMenu")]
		[return: MarshalAs(UnmanagedType.Bool)]
		internal static extern bool SetMenuApi(IntPtr hWnd, IntPtr hMenu);

		[DllImport("user32.dll", EntryPoint = "GetMenuState")]
		internal static extern uint GetMenuStateApi(IntPtr hMenu, uint uId, uint uFlags);

		[DllImport("user32.dll", EntryPoint = "GetMenuString", CharSet = CharSet.Auto)]
		internal static extern int GetMenuStringApi(IntPtr hMenu, uint uIDItem, [MarshalAs(UnmanagedType.LPTStr)] ref StringBuilder lpString, int nMaxCount, uint uFlag);

		[DllImport("user32.dll", EntryPoint = "TrackPopupMenuEx")]
		internal static extern int TrackPopupMenuExApi(IntPtr hMenu, uint uFlags, int x, int y, IntPtr hWnd, IntPtr lptpm);

		[DllImport("user32.dll", EntryPoint = "AdjustWindowRectEx")]
		[return: MarshalAs(UnmanagedType.Bool)]
		internal static extern bool AdjustWindowRectExApi(ref RECT lpRect, int dwStyle, bool bMenu, int dwExStyle);

		/// <summary>
		/// SetLastError lets Marshal.GetLastWin32Error report why hooking failed. The HookProc
		/// delegate must stay referenced until it is unhooked, or the garbage collector may free
		/// it.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "SetWindowsHookEx", SetLastError = true)]
		internal static extern IntPtr SetWindowsHookExApi(int idHook, HookProc lpfn, IntPtr hMod, int dwThreadId);

		[DllImport("user32.dll", EntryPoint = "UnhookWindowsHookEx")]
		[return: MarshalAs(UnmanagedType.Bool)]
		internal static extern bool UnhookWindowsHookExApi(IntPtr hhk);

		[DllImport("user32.dll", EntryPoint = "CallNextHookEx")]
		internal static extern IntPtr CallNextHookExApi(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Each BeginPaint must be matched by EndPaint with the same PAINTSTRUCT.
		/// </summary>
		[DllImport("user32.dll")]
		internal static extern IntPtr BeginPaint(IntPtr hWnd, out PAINTSTRUCT lpPaint);

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		internal static extern bool EndPaint(IntPtr hWnd, ref PAINTSTRUCT lpPaint);

		/// <summary>
		/// This returns an HRESULT, and 0 means success.
		/// </summary>
		[DllImport("dwmapi.dll", EntryPoint = "DwmExtendFrameIntoClientArea")]
		internal static extern int DwmExtendFrameIntoClientAreaApi(IntPtr hWnd, ref MARGINS pMarInset);

		[DllImport("dwmapi.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		internal static extern bool DwmDefWindowProc(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam, out int plResult);

		/// <summary>
		/// dwmapi.dll exists only from Windows 6.0, so calls go through IsDWMCompositionEnabled.
		/// </summary>
		[DllImport("dwmapi.dll")]
		private static extern int DwmIsCompositionEnabled([MarshalAs(UnmanagedType.Bool)] out bool pfEnabled);

		#endregion // Entry points

		#region Helpers

		/// <summary>
		/// Whether the desktop window manager composes the desktop (glass); false where it is absent.
		/// </summary>
		internal static bool IsDWMCompositionEnabled
		{
			get
			{
				// The version check avoids loading dwmapi.dll where it cannot exist. The catch
				// blocks cover systems that pass the check but still lack it.
				if (Environment.OSVersion.Platform != PlatformID.Win32NT || Environment.OSVersion.Version.Major < 6)
					return false;

				try
				{
					bool enabled;
					// A failing HRESULT counts as not composed, whatever the out value holds.
					return DwmIsCompositionEnabled(out enabled) == S_OK && enabled;
				}
				catch (DllNotFoundException)
				{
					return false;
				}
				catch (EntryPointNotFoundException)
				{
					return false;
				}
			}
		}

		/// <summary>
		/// A size packed into an lParam as WM_SIZE carries it: the width in the low word, the height in the high word.
		/// </summary>
		internal static IntPtr EncodeSize(Size size)
		{
			// For example, Size(300, 200) gives (200 << 16) | 300 = 13107500. Only the width is
			// masked, so a height above 32767 sets the sign bit and the result is negative.
			return new IntPtr((size.Height << 16) | (size.Width & 0xFFFF));
		}

		/// <summary>
		/// The bits of <paramref name="bits"/> that are set in the value.
		/// </summary>
		internal static long FindBitsInType(IntPtr value, int bits)
		{
			// The cast to uint keeps a mask with bit 31 set from sign-extending to 64 bits. A bits
			// value of int.MinValue tests bit 31 alone.
			return value.ToInt64() & (uint)bits;
		}

		/// <summary>
		/// The value with the bits set.
		/// </summary>
		internal static IntPtr AddBits(IntPtr value, int bits)
		{
			// The mask is cast to uint for the same reason, so the upper 32 bits of the value are
			// never set by it.
			return new IntPtr(value.ToInt64() | (uint)bits);
		}

		#endregion // Helpers
	}
}
