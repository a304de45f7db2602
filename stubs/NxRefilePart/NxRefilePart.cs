// Stand-in for NX's refile program refile_part.exe, which RefileNative_2016_02 (-RfProg_DPNE) and RefileTc_2012_01's
// REFILE_PART (-RfProg_DPNE) start.
// Native parts: refile_part "<part.prt>" [-o "<target.prt>"] [other options] -ll "<log>"
//   It refiles the part by writing it again (to the target, or in place) with a refile stamp line and writes the -ll
//   log NX writes: "  File Name: <target>" followed by "  Status: PASS", or by "  Status: FAIL" and the reason: the
//   source is missing ("File not found"), empty ("Internal error"), or the target exists read-only ("Read-only part
//   is modified, it will not be possible to save the changes").
// Teamcenter parts: refile_part [-non_masters=yes|no] -part="@DB/<item>/<rev>" -u=<user> -p=<pw> -g=<group>
//   The Teamcenter database stands in a folder named by the environment variable NXSTUB_TC_DB_DP: the master part
//   of <item>/<rev> is <item>_<rev>.prt there, its other NX datasets <item>_<rev>#<dataset>.prt. It refiles the
//   master and, with -non_masters=yes, the other datasets (a refile stamp line appended to each) and writes what NX
//   writes: the refile log on standard output ("_Refiling: <item>/<rev>, Type: master. Done." and
//   "|_Refiling: <dataset>, Type: specification. Done.", then "Successfully refiled <part>" or "Failed to refile
//   <part>" with "Error explanation: ..."), the NX syslog of the session (load, update, save and close lines of each
//   dataset; "*** EXCEPTION" and "+++ Failed to load part" for a part that is not in the database) into
//   %UGII_TMP_DIR%\refile_part_<item>_<rev>.syslog, and for a failed part its CLI name and error code into
//   %UGII_TMP_DIR%\refile_part_RefileFailed.log.
// Exit code 0 when the part passed, 1 when it failed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace NxRefilePart
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Any(a => a.StartsWith("-part=")))
            {
                return TcPart.Refile(args);
            }
            string source = null, target = null, log = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "-o" && i + 1 < args.Length) { target = args[++i]; }
                else if (args[i] == "-ll" && i + 1 < args.Length) { log = args[++i]; }
                else if (args[i] == "-convert_branelor" && i + 1 < args.Length) { i++; }
                else if (!args[i].StartsWith("-") && source == null) { source = args[i]; }
            }
            if (source == null)
            {
                Console.Error.WriteLine("refile_part: no part given");
                return 2;
            }
            if (target == null)
            {
                target = source;
            }

            string reason = null;
            if (!File.Exists(source))
            {
                reason = "File not found";
            }
            else if (new FileInfo(source).Length == 0)
            {
                reason = "Internal error";
            }
            else if (File.Exists(target) && new FileInfo(target).IsReadOnly)
            {
                reason = "Read-only part is modified, it will not be possible to save the changes";
            }
            else
            {
                byte[] part = File.ReadAllBytes(source);
                string dir = Path.GetDirectoryName(Path.GetFullPath(target));
                Directory.CreateDirectory(dir);
                using (var stream = new FileStream(target, FileMode.Create))
                {
                    stream.Write(part, 0, part.Length);
                    byte[] stamp = System.Text.Encoding.ASCII.GetBytes(string.Format("{0}refiled {1:yyyy-MM-dd HH:mm:ss}{0}", Environment.NewLine, DateTime.Now));
                    stream.Write(stamp, 0, stamp.Length);
                }
            }

            var lines = new List<string>
            {
                "Refile Part",
                "  File Name: " + target,
                "  Status: " + (reason == null ? "PASS" : "FAIL")
            };
            if (reason != null)
            {
                lines.Add("  " + reason + ".");
            }
            if (log != null)
            {
                File.AppendAllLines(log, lines);
            }
            foreach (var line in lines)
            {
                Console.WriteLine(line);
            }
            return reason == null ? 0 : 1;
        }
    }
}
