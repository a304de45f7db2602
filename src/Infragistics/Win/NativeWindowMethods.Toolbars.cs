using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Infragistics.Win.UltraWinToolbars;

namespace Infragistics.Win
{
	/// <summary>
	/// The Windows API of the toolbars manager: the key and mouse messages its message filter and mouse hook read,
	/// the hook's structure, the translation of a key to its characters (keeping a pending dead key), focus, capture,
	/// cursor and foreground calls, a reparented tree's tooltip owner, and the caption buttons' bounds a glass ribbon
	/// asks the window manager for.
	/// </summary>
	internal static partial class NativeWindowMethods
	{
		#region Messages and hook codes

		internal const int WM_KEYDOWN = 0x0100;
		internal const int WM_KEYUP = 0x0101;
		internal const int WM_SYSKEYDOWN = 0x0104;
		internal const int WM_SYSKEYUP = 0x0105;

		internal const int WM_NCMOUSEMOVE = 0x00A0;
		internal const int WM_NCLBUTTONUP = 0x00A2;
		internal const int WM_NCLBUTTONDBLCLK = 0x00A3;
		internal const int WM_NCRBUTTONUP = 0x00A5;
		internal const int WM_NCRBUTTONDBLCLK = 0x00A6;
		internal const int WM_NCMBUTTONUP = 0x00A8;
		internal const int WM_NCMBUTTONDBLCLK = 0x00A9;
		internal const int WM_MOUSEFIRST = 0x0200;
		internal const int WM_LBUTTONDBLCLK = 0x0203;
		internal const int WM_RBUTTONDBLCLK = 0x0206;
		internal const int WM_MBUTTONDBLCLK = 0x0209;

		/// <summary>
		/// The hook code of a message the hook procedure must process (the message is being removed from the queue).
		/// </summary>
		internal const int HC_ACTION = 0;

		#endregion // Messages and hook codes

		#region MOUSEHOOKSTRUCT

		/// <summary>
		/// What a WH_MOUSE hook receives: the cursor's screen position and the window the message is for.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		internal struct MOUSEHOOKSTRUCT
		{
			public POINT pt;
			public IntPtr hwnd;
			public uint wHitTestCode;
			public IntPtr dwExtraInfo;
		}

		#endregion // MOUSEHOOKSTRUCT

		#region Keys

		[DllImport("user32.dll", EntryPoint = "ToUnicode")]
		internal static extern int ToUnicodeApi(int wVirtKey, int wScanCode, byte[] lpKeyState, [Out] byte[] pwszBuff, int cchBuff, int wFlags);

		[DllImport("user32.dll", EntryPoint = "GetKeyboardState")]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool GetKeyboardStateApi(byte[] lpKeyState);

		[DllImport("user32.dll", EntryPoint = "MapVirtualKey")]
		private static extern int MapVirtualKeyApi(int uCode, int uMapType);

		/// <summary>
		/// The characters the virtual key in <paramref name="wParam"/> types with the keyboard's present state.
		/// Translating a dead key leaves it pending in the keyboard's buffer; the key is translated a second time to
		/// take it out again, so the key's own message still finds the buffer as it was. A dead key gives no
		/// characters and its <paramref name="deadKeyInfo"/> (null for other keys), with which the caller can put
		/// it back.
		/// </summary>
		internal static char[] VKeyToAscii(IntPtr wParam, out DeadKeyInfo deadKeyInfo)
		{
			return VKeyToAscii(wParam, false, out deadKeyInfo);
		}

		/// <summary>
		/// As <see cref="VKeyToAscii(IntPtr, out DeadKeyInfo)"/>; with <paramref name="leaveDeadKeyPending"/> a dead
		/// key stays in the keyboard's buffer (a key the manager handled consumes the state its message would have).
		/// </summary>
		internal static char[] VKeyToAscii(IntPtr wParam, bool leaveDeadKeyPending, out DeadKeyInfo deadKeyInfo)
		{
			deadKeyInfo = null;

			int virtualKey = wParam.ToInt32();
			byte[] keyState = new byte[256];

			if (!GetKeyboardStateApi(keyState))
				return new char[0];

			int scanCode = MapVirtualKeyApi(virtualKey, 0);

			// Room for four UTF-16 characters.
			byte[] buffer = new byte[8];
			int count = ToUnicodeApi(virtualKey, scanCode, keyState, buffer, 4, 0);

			if (count < 0)
			{
				deadKeyInfo = new DeadKeyInfo(virtualKey, scanCode, keyState);

				if (!leaveDeadKeyPending)
					ToUnicodeApi(virtualKey, scanCode, keyState, new byte[8], 4, 0);

				return new char[0];
			}

			char[] characters = new char[count];

			for (int i = 0; i < count; i++)
				characters[i] = (char)(buffer[2 * i] | (buffer[2 * i + 1] << 8));

			return characters;
		}

		#endregion // Keys

		#region Windows, focus, capture and cursor

		[DllImport("user32.dll", EntryPoint = "GetFocus")]
		internal static extern IntPtr GetFocusApi();

		[DllImport("user32.dll", EntryPoint = "SetCapture")]
		internal static extern IntPtr SetCaptureApi(IntPtr hWnd);

		[DllImport("user32.dll", EntryPoint = "SetCursorPos")]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool SetCursorPosApi(int x, int y);

		/// <summary>
		/// Moves the cursor to <paramref name="screenPosition"/>.
		/// </summary>
		internal static bool SetCursorPosApi(Point screenPosition)
		{
			return SetCursorPosApi(screenPosition.X, screenPosition.Y);
		}

		[DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
		[return: MarshalAs(UnmanagedType.Bool)]
		internal static extern bool SetForegroundWindowApi(IntPtr hWnd);

		[DllImport("user32.dll", EntryPoint = "WindowFromPoint")]
		private static extern IntPtr WindowFromPointApi(POINT point);

		/// <summary>
		/// The window at <paramref name="screenPoint"/>.
		/// </summary>
		internal static IntPtr WindowFromPointApi(Point screenPoint)
		{
			return WindowFromPointApi(new POINT(screenPoint));
		}

		/// <summary>
		/// Asks the desktop window manager for an attribute of a window that is a rectangle (the caption buttons'
		/// bounds, for one). Returns 0 (S_OK) when it answered.
		/// </summary>
		[DllImport("dwmapi.dll", EntryPoint = "DwmGetWindowAttribute")]
		internal static extern int DwmGetWindowAttributeApi(IntPtr hwnd, uint dwAttribute, ref RECT pvAttribute, uint cbAttribute);

		/// <summary>
		/// Makes the tooltip window of <paramref name="tree"/> owned by the tree's top level window again (after the
		/// tree moved to another parent, the tooltip would otherwise stay owned by the old one).
		/// </summary>
		internal static void ResetTreeTooltips(System.Windows.Forms.TreeView tree)
		{
			const int TVM_GETTOOLTIPS = 0x1119;

			if (tree == null || !tree.IsHandleCreated)
				return;

			IntPtr tooltip = SendMessageApi(tree.Handle, TVM_GETTOOLTIPS, IntPtr.Zero, IntPtr.Zero);

			if (tooltip == IntPtr.Zero)
				return;

			System.Windows.Forms.Control topLevel = tree.TopLevelControl;
			IntPtr owner = topLevel != null && topLevel.IsHandleCreated ? topLevel.Handle : tree.Handle;

			SetWindowLong(tooltip, GWL_HWNDPARENT, owner);
		}

		#endregion // Windows, focus, capture and cursor
	}
}
