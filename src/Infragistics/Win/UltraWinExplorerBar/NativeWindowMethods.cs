using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// This class provides native methods that give control when Native window Focus is lost due 
	/// the Nav pane quick customize window form activation.
	/// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [System.Security.SecurityCritical]
	internal class NativeWindowMethods
	{

		/// <summary>
		/// Win32 SetFocus moves keyboard focus to the window and returns the handle that had focus
		/// before, or zero.
		/// </summary>
		[DllImport( "user32", EntryPoint="SetFocus" )]
		private static extern IntPtr SetFocus(IntPtr hWnd);

		/// <summary>
		/// Wrapper that lets the rest of the control reach the private extern.
		/// </summary>
		internal static IntPtr SetFocusApi(IntPtr hWnd)       
		{
			return SetFocus(hWnd);
		}
	}
}
