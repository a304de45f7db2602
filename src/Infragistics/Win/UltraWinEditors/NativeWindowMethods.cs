/*
 * Wraps three user32 functions (SetFocus, SendMessage and GetKeyState) in internal static methods
 * and lists message codes for edit and rich edit controls; UltraRadioButton's OnEnter calls
 * GetKeyStateApi to tell whether Tab is held.
 */
#region Using directives

using System;
using System.Runtime.InteropServices;
using System.Security;

using Infragistics.Shared;

#endregion Using directives

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// NativeWindowMethods
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical()]
	internal class NativeWindowMethods
	{
		#region WindowMessages

		/// <summary>
		/// Values are Win32 message identifiers, cast to int and passed as wMsg to SendMessageApi.
		/// </summary>
		internal enum WindowMessages
		{
			WM_CLEAR = 0x0303,
			WM_GETTEXT = 0x000D,
			WM_GETTEXTLENGTH = 0x000E,
			// richtext messages
			EM_GETSEL = 0x00B0,
			EM_SETSEL = 0x00B1,
			EM_REPLACESEL = 0x00C2,
			EM_LINEFROMCHAR = 0x00C9,
			EM_LINEINDEX = 0x00BB,
			EM_LINELENGTH = 0x00C1,
			EM_GETFIRSTVISIBLELINE = 0x00CE,
			EM_GETLINECOUNT = 0x00BA,
			EM_POSFROMCHAR = 0xD6,
			EM_GETCHARFORMAT = 0x041A,
		}

		#endregion WindowMessages

		#region Set Focus
		[DllImport("user32", EntryPoint = "SetFocus")]
		private static extern IntPtr SetFocus(IntPtr hWnd);

		internal static IntPtr SetFocusApi(IntPtr hWnd)
		{
			return SetFocus(hWnd);
		}
		#endregion //Set Focus

		/// <summary>
		/// CharSet.Auto selects the Unicode or ANSI entry point, and IntPtr parameters match the
		/// process pointer width.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
		internal static extern IntPtr SendMessage(
			IntPtr hwnd,
			int wMsg,
			IntPtr wParam,
			IntPtr lParam);

		internal static IntPtr SendMessageApi(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
		{
			return SendMessage(hWnd, msg, wParam, lParam);
		}

		#region GetKeyState
		[DllImport("user32.dll", EntryPoint = "GetKeyState")]
		private static extern short GetKeyState(int nVirtKey);

		/// <summary>
		/// The high bit of the result is set while the key is down, so a negative value means
		/// pressed and zero or more means released.
		/// </summary>
		internal static short GetKeyStateApi(int nVirtKey)
		{
			return GetKeyState(nVirtKey);
		}
		#endregion //GetKeyState
	}
}
