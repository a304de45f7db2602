/*
 * Exposes the user32 SetFocus and SetCursorPos functions through internal static wrappers, so tree
 * code can give keyboard focus to a native window handle or move the mouse pointer to a screen
 * point, with unmanaged-code security checks suppressed.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Drawing;

namespace Infragistics.Win.UltraWinTree
{
#region SuppressUnmanagedCodeSecurityAttribute
/// <summary> Native Wndproc related methods.
/// </summary>
[System.Security.SuppressUnmanagedCodeSecurity]
[System.Security.SecurityCritical]
internal class NativeWindowMethods
{
    #region Enums
    /// <summary>
    /// WM_GETOBJECT is the message Windows sends to ask a window for its accessibility object.
    /// </summary>
    internal enum WindowMessages : int
    {
        WM_GETOBJECT = 0x3D,    // 61
    }
    #endregion //Enums

    #region NativeMethods
    /// <summary>
    /// Sets the keyboard focus to the specified window.
    /// </summary>
    /// <param name="hWnd">IntPtr</param>
    /// <returns>Returns IntPtr value</returns>
    [DllImport("user32", EntryPoint = "SetFocus")]
    static extern IntPtr SetFocus(IntPtr hWnd);

    [DllImport("user32", EntryPoint = "SetCursorPos")]
    internal static extern bool SetCursorPos(int x, int y);
    #endregion
    internal static IntPtr SetFocusApi(IntPtr hWnd)
    {
        return SetFocus(hWnd);
    }
    /// <summary>
    /// Splits the Point into the separate X and Y screen coordinates that the native call takes.
    /// </summary>
    internal static bool SetCursorPosApi(Point screenPosition)
    {
        return SetCursorPos(screenPosition.X, screenPosition.Y);
    }
}
#endregion
}
