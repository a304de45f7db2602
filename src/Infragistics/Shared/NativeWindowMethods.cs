using System;
using System.Security;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;


namespace Infragistics.Shared
{
	/// <summary>
	/// NativeWindowMethods
	/// </summary>
	[SuppressUnmanagedCodeSecurityAttribute()]
	[ComVisibleAttribute(false)]
	[SecurityCritical]
	internal static class NativeWindowMethods
	{
		/// <summary>
		/// BITSPIXEL
		/// </summary>
		internal const int BITSPIXEL = 12;		

		#region GetDeviceCaps
		/// <summary>
		/// BITSPIXEL is the GetDeviceCaps index for color bits per pixel.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "GetDeviceCaps", ExactSpelling = true, CharSet = CharSet.Auto)]
		private static extern int GetDeviceCaps (IntPtr hDC, int nIndex);

		/// <summary>
		/// NoInlining keeps the P/Invoke call inside its own method.
		/// </summary>
		[MethodImpl( MethodImplOptions.NoInlining )]
		internal static int GetDeviceCapsApi( IntPtr hDC, int nIndex )
		{
			return GetDeviceCaps( hDC, nIndex );
		}
		#endregion

		#region StartContainerResize

		/// <summary>
		/// The hit test code of a window's bottom right corner.
		/// </summary>
		internal const int HTBOTTOMRIGHT = Infragistics.Win.NativeWindowMethods.HTBOTTOMRIGHT;

		/// <summary>
		/// Starts the system's sizing of the container from the border of the hit test code.
		/// </summary>
		internal static IntPtr StartContainerResize(System.Windows.Forms.Control container, int hitTest)
		{
			return Infragistics.Win.NativeWindowMethods.StartContainerResize(container, hitTest);
		}

		#endregion
	}
}
