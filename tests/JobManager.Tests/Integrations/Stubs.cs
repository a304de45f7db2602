using System;
using System.Diagnostics;
using System.IO;

namespace JobManager.Tests.Integrations
{
    /// <summary>
    /// The stand-in programs of stubs/ (built by the test project) and the test data of this folder.
    /// </summary>
    internal static class Stubs
    {
        static string RepoRoot_DP
        {
            get
            {
                var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "stubs")))
                {
                    dir = dir.Parent;
                }
                return dir.FullName;
            }
        }

        /// <summary>stubs/&lt;Name&gt;/bin/Debug/net48/&lt;Name&gt;.exe.</summary>
        public static string Exe_DPNE(string name)
        {
            return Exe_DPNE(name, name);
        }

        /// <summary>stubs/&lt;project&gt;/bin/Debug/net48/&lt;exe&gt;.exe (see RefileJob.Stub_DPNE).</summary>
        public static string Exe_DPNE(string project, string exe)
        {
            return Refile.RefileJob.Stub_DPNE(project, exe + ".exe");
        }

        public static string TestData_DP(string name)
        {
            return Path.Combine(RepoRoot_DP, "tests", "JobManager.Tests", "Integrations", "TestData", name);
        }

        /// <summary>Starts a stand-in program (under mono where it runs) without waiting for it.</summary>
        public static Process Start(string name, string arguments)
        {
            var info = new ProcessStartInfo(Exe_DPNE(name), arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                CreateNoWindow = true,
            };
            return Process.Start(info);
        }
    }
}
