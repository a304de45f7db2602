/*
 * Finds a running process by executable name plus a case-insensitive match on either its main
 * window title or text in its command line, returning the first match or null. The command line is
 * read through a WMI query, and a process's main window state is changed through the user32
 * ShowWindow function.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Management;

namespace VALSALOR.Tools
{
    public class JF_Process
    {
        /// <summary>
        /// Values match the Win32 nCmdShow constants; several names share a value.
        /// </summary>
        public enum SHOW_WINDOW
        {
            SW_HIDE = 0,
            SW_SHOWNORMAL = 1,
            SW_NORMAL = 1,
            SW_SHOWMINIMIZED = 2,
            SW_SHOWMAXIMIZED = 3,
            SW_MAXIMIZE = 3,
            SW_SHOWNOACTIVATE = 4,
            SW_SHOW = 5,
            SW_MINIMIZE = 6,
            SW_SHOWMINNOACTIVE = 7,
            SW_SHOWNA = 8,
            SW_RESTORE = 9,
            SW_SHOWDEFAULT = 10,
            SW_FORCEMINIMIZE = 11,
            SW_MAX = 11
        }

        [DllImport("user32", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        private static extern int ShowWindow(IntPtr handle, int nCmdShow);

        public static Process ProcessByNameAndWindowTitleGet(
            string processName_p,
            string windowTitle_p)
        {
            // Title comparison is full, case-insensitive equality.
            return Process.GetProcessesByName(processName_p)
                .Where(proc => proc.MainWindowTitle.ToUpper().Equals(windowTitle_p.ToUpper()))
                .FirstOrDefault();
        }

        public static Process ProcessByNameAndCommandLineContentGet(
            string processName_p,
            string commandLineContent_p)
        {
            // A process whose command line cannot be read yields an empty string, which matches
            // only an empty search text.
            return Process.GetProcessesByName(processName_p)
                .Where(proc => CommandLineGet(proc).ToUpper().Contains(commandLineContent_p.ToUpper()))
                .FirstOrDefault();
        }

        /// <summary>
        /// Starts with the executable path from MainModule, then appends each CommandLine value
        /// from the WMI Win32_Process query for the process ID, each followed by a space. Any
        /// failure, such as no access to another process's module, returns an empty string.
        /// </summary>
        public static string CommandLineGet(Process process_p)
        {
            try
            {
                var commandLine = new StringBuilder(process_p.MainModule.FileName);
                commandLine.Append(" ");
                using (var searcher = new ManagementObjectSearcher(
                    "SELECT CommandLine FROM Win32_Process WHERE ProcessId = " + process_p.Id))
                {
                    foreach (ManagementObject @object in searcher.Get())
                    {
                        commandLine.Append(@object["CommandLine"]);
                        commandLine.Append(" ");
                    }
                }
                return commandLine.ToString();
            }
            catch
            {
                return ""; ;
            }
        }

        /// <summary>
        /// Passes the process's main window handle and the enum value to the native call; its
        /// return value is discarded.
        /// </summary>
        public static void ShowWindow(Process process_p,SHOW_WINDOW ShowWindow_p)
        {
            try
            {
                ShowWindow(process_p.MainWindowHandle, (int)ShowWindow_p);
            }
            catch (Exception ex)
            {
                throw ex; 
            }
        }
    }
}
