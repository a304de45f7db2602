using System;
using System.Security;
using System.Security.Permissions;
using System.Runtime.InteropServices;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// P/invoke win32 methods that are simple enough not to require security attributes and do
	/// not require any event handling.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	internal class NativeWindowMethods
	{
		// SetFocus
		//
		[DllImport( "user32", EntryPoint = "SetFocus" )]
		private static extern IntPtr SetFocus( IntPtr hWnd );
		/// <summary>
		/// Returns the handle of the window that had focus before the call, or zero when there was
		/// none or the call failed.
		/// </summary>
		internal static IntPtr SetFocusApi( IntPtr hWnd )
		{
			return NativeWindowMethods.SetFocus( hWnd );
		}

	}
}
