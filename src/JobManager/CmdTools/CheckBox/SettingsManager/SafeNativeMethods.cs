using System;
using System.Runtime.InteropServices;
using System.Text;

namespace JobManager.CmdTools.CheckBox.SettingsManager
{
    /// <summary>
    /// The Windows shell calls of the settings manager.
    /// </summary>
    internal static class SafeNativeMethods
    {
        /// <summary>
        /// The icon of the program a file opens with (shell32); iconPath may be rewritten to the icon's file.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        internal static extern IntPtr ExtractAssociatedIcon(HandleRef hInst, StringBuilder iconPath, ref int index);
    }
}
