using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace VALSALOR.Tools
{
    /// <summary>
    /// Operating system helpers: environment variables, the PATH variable, user name, local
    /// addresses, the explorer.
    /// </summary>
    public static class JF_Tools_OS
    {
        private const string PathVarName = "PATH";

        /// <summary>
        /// Sets each named environment variable to the same value, e.g. a temp folder for "temp",
        /// "tmp" and "UGII_TMP_DIR".
        /// </summary>
        public static void SetEnvironmentVariables(string Value_p, EnvironmentVariableTarget Target_p, params string[] VarNames_p)
        {
            if (VarNames_p == null)
            {
                return;
            }
            foreach (string VarName_l in VarNames_p)
            {
                if (!string.IsNullOrEmpty(VarName_l))
                {
                    Environment.SetEnvironmentVariable(VarName_l, Value_p, Target_p);
                }
            }
        }

        /// <summary>
        /// The value of an environment variable; "" when it is not set.
        /// </summary>
        public static string GetEnvironmentVariable(string VarName_p, EnvironmentVariableTarget Target_p = EnvironmentVariableTarget.Process)
        {
            return Environment.GetEnvironmentVariable(VarName_p, Target_p) ?? "";
        }

        public static string UserNameGet()
        {
            return Environment.UserName;
        }

        /// <summary>
        /// The IPv4 addresses of this computer.
        /// </summary>
        public static string[] GetLocalIPs()
        {
            try
            {
                return Dns.GetHostAddresses(Dns.GetHostName())
                    .Where(a => a.AddressFamily == AddressFamily.InterNetwork)
                    .Select(a => a.ToString())
                    .ToArray();
            }
            catch (SocketException)
            {
                return new string[0];
            }
        }

        /// <summary>
        /// Opens the folder in the Windows explorer.
        /// </summary>
        public static void DirShowWithExplorer(string Dir_DP_p)
        {
            Process.Start("explorer.exe", "\"" + Dir_DP_p + "\"");
        }

        #region PATH

        private static List<string> PathParts(string Value_p)
        {
            return (Value_p ?? "").Split(new char[] { Path.PathSeparator }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Trim())
                .Where(p => p != "")
                .ToList();
        }

        private static bool PathPartEquals(string Part1_p, string Part2_p)
        {
            return string.Equals(Part1_p.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar),
                                 Part2_p.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar),
                                 StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Puts a folder into the PATH of this process: at the front, or at the end with
        /// AtEnd_p. A folder already in the PATH is moved there rather than listed twice.
        /// </summary>
        public static void PathInsertPathPart(string Dir_DP_p, bool AtEnd_p)
        {
            PathInsertPath2(Dir_DP_p, AtEnd_p, true, false, "");
        }

        /// <summary>
        /// Puts a folder (or several, separated like the PATH) into an environment variable of
        /// this process ("" means PATH): at the front or at the end; RemoveExisting_p takes an
        /// earlier entry of the same folder out first; OnlyIfDirExists_p skips missing folders.
        /// </summary>
        public static void PathInsertPath2(string Dir_DP_p, bool AtEnd_p, bool RemoveExisting_p, bool OnlyIfDirExists_p, string VarName_p)
        {
            string varName_l = string.IsNullOrEmpty(VarName_p) ? PathVarName : VarName_p;
            List<string> parts_l = PathParts(Environment.GetEnvironmentVariable(varName_l, EnvironmentVariableTarget.Process));
            List<string> newParts_l = PathParts(Dir_DP_p);
            if (OnlyIfDirExists_p)
            {
                newParts_l = newParts_l.Where(p => Directory.Exists(p)).ToList();
            }
            if (newParts_l.Count == 0)
            {
                return;
            }
            if (RemoveExisting_p)
            {
                parts_l.RemoveAll(p => newParts_l.Any(n => PathPartEquals(p, n)));
            }
            else
            {
                newParts_l.RemoveAll(n => parts_l.Any(p => PathPartEquals(p, n)));
            }
            if (AtEnd_p)
            {
                parts_l.AddRange(newParts_l);
            }
            else
            {
                parts_l.InsertRange(0, newParts_l);
            }
            Environment.SetEnvironmentVariable(varName_l, string.Join(Path.PathSeparator.ToString(), parts_l), EnvironmentVariableTarget.Process);
        }

        /// <summary>
        /// Cleans an environment variable that holds folders ("" means PATH): drops empty and
        /// repeated entries, and with RemoveMissingDirs_p the folders that do not exist.
        /// </summary>
        public static void PathEnvCleanUp(bool RemoveMissingDirs_p, string VarName_p = "", EnvironmentVariableTarget Target_p = EnvironmentVariableTarget.Process)
        {
            string varName_l = string.IsNullOrEmpty(VarName_p) ? PathVarName : VarName_p;
            List<string> parts_l = PathParts(Environment.GetEnvironmentVariable(varName_l, Target_p));
            var clean_l = new List<string>();
            foreach (string part_l in parts_l)
            {
                if (clean_l.Any(c => PathPartEquals(c, part_l)))
                {
                    continue;
                }
                if (RemoveMissingDirs_p && !Directory.Exists(Environment.ExpandEnvironmentVariables(part_l)))
                {
                    continue;
                }
                clean_l.Add(part_l);
            }
            Environment.SetEnvironmentVariable(varName_l, string.Join(Path.PathSeparator.ToString(), clean_l), Target_p);
        }

        #endregion

        public static class OsInfo
        {
            public static bool Is64BitOperatingSystem()
            {
                return Environment.Is64BitOperatingSystem;
            }
        }
    }
}
