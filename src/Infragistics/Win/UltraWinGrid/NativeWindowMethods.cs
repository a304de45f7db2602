using System;
using System.Security;
using System.Runtime.InteropServices;

namespace Infragistics.Win.UltraWinGrid
{
	#region NativeWindowMethods

	/// <summary>
	/// A static class that exposes native window API methods.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	internal static class NativeWindowMethods
	{
		/// <summary>
		/// Windows Messages sent via SendMessage
		/// </summary>
		internal enum WindowMessages
		{
			/// <summary>
			/// Clear
			/// </summary>
			WM_CLEAR                       = 0x0303,

			/// <summary>
			/// Retrieves the text
			/// </summary>
			WM_GETTEXT                     = 0x000D,

			/// <summary>
			/// returns length of the text
			/// </summary>
			WM_GETTEXTLENGTH               = 0x000E,

			/// <summary>
			/// EM Message
			/// </summary>
			EM_GETSEL                      = 0x00B0,

			/// <summary>
			/// EM Message
			/// </summary>
			EM_SETSEL                      = 0x00B1,

			/// <summary>
			/// EM Message
			/// </summary>
			EM_REPLACESEL                  = 0x00C2,
			
			/// <summary>
			/// EM Message
			/// </summary>
			EM_LINEFROMCHAR                = 0x00C9,
			
			/// <summary>
			/// EM Message
			/// </summary>
			EM_LINEINDEX                   = 0x00BB,

			/// <summary>
			/// EM Message
			/// </summary>
			EM_LINELENGTH                  = 0x00C1,

			/// <summary>
			/// EM Message
			/// </summary>
			EM_GETFIRSTVISIBLELINE         = 0x00CE,
			
			/// <summary>
			/// EM Message
			/// </summary>
			EM_GETLINECOUNT                = 0x00BA,
			
			/// <summary>
			/// EM Message
			/// </summary>
			EM_POSFROMCHAR				   = 0x00D6,
			
			/// <summary>
			/// EM Message.
			/// </summary>
			EM_GETCHARFORMAT               = 0x043A,
		}

		#region Private Methods

		/// <summary>
		/// Private so callers go through SetFocusApi; the return value is the handle that held
		/// keyboard focus before the call, or zero if none did.
		/// </summary>
		[DllImport("user32", EntryPoint = "SetFocus")]
		private static extern System.IntPtr SetFocus( System.IntPtr hWnd);
		
		#endregion Private Methods
		
		#region Internal Methods
		
		/// <summary>
		/// Takes screen coordinates in pixels, not client coordinates; returns false if the cursor
		/// could not be moved.
		/// </summary>
		[DllImport("user32", EntryPoint = "SetCursorPos")]
		internal static extern bool SetCursorPos(
			int	x, 
			int	y);

		/// <summary>
		/// Sends the specified message to the window or windows.
		/// </summary>
		/// <param name="hwnd">The window whose window procedure is to receive the message.</param>
		/// <param name="wMsg">The message.</param>
		/// <param name="wParam">The additional msg-specific information.</param>
		/// <param name="lParam">The additional msg-specific information.</param>
		/// <returns>The result of the message processing.The return value is an LRESULT in the range corresponding to the message being sent.</returns>
		[DllImport("user32.dll", CharSet=CharSet.Auto)]
		internal static extern IntPtr SendMessage(
			IntPtr hwnd,
			int wMsg, 
			IntPtr wParam,
			IntPtr lParam);		

		/// <summary>
		/// The SetFocusApi method is a simple wrapper around the user32 SetFocus API.
		/// </summary>
		/// <param name="hWnd">Handle to the window</param>
		/// <returns>The window handle to the window that had the keyboard focus prior to the call, or NULL if there was no previous window.</returns>
		internal static System.IntPtr SetFocusApi( System.IntPtr hWnd )
		{			
			// Thin pass-through kept so the extern declaration can stay private.
			return NativeWindowMethods.SetFocus( hWnd );
		}	
		
		/// <summary>
		/// Sets the cursor position.
		/// </summary>
		/// <param name="screenPosition">The position to set the cursor to</param>
		/// <returns>True if successful.  False otherwise</returns>
		internal static bool SetCursorPosApi(System.Drawing.Point screenPosition)
		{
			// Point is split into its X and Y because the native signature takes two separate
			// ints.
			return NativeWindowMethods.SetCursorPos( screenPosition.X, screenPosition.Y );			
		}

		/// <summary>
		/// Sends the specified message to the window or windows.
		/// </summary>
		/// <param name="hWnd">The window whose window procedure is to receive the message.</param>
		/// <param name="msg">The message.</param>
		/// <param name="wParam">The additional msg-specific information.</param>
		/// <param name="lParam">The additional msg-specific information.</param>
		/// <returns>The result of the message processing.The return value is an LRESULT in the range corresponding to the message being sent.</returns>
		internal static System.IntPtr SendMessageApi(System.IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
		{
			// The meaning of wParam, lParam and the returned value depends entirely on msg;
			// callers must marshal them as the particular message requires.
			return NativeWindowMethods.SendMessage(hWnd, msg, wParam, lParam);			
		}
		#endregion Internal Methods
	}		
        #endregion NativeWindowMethods
}
