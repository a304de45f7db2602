// Stand-in for NX's native refile program refile_part.exe (RefileNative_2016_02 starts it by -RfProg_DPNE).
// Called as: refile_part "<part.prt>" [-o "<target.prt>"] [other options] -ll "<log>"
// It refiles the part by writing it again (to the target, or in place) with a refile stamp line and
// writes the -ll log NX writes: "  File Name: <target>" followed by "  Status: PASS", or by
// "  Status: FAIL" and the reason: the source is missing ("File not found"), empty ("Internal error"),
// or the target exists read-only ("Read-only part is modified, it will not be possible to save the changes").
// Exit code 0 when the part passed, 1 when it failed.
using System;
using System.Collections.Generic;
using System.IO;

namespace NxRefilePart
{
    public static class Program
    {
        public static int Main(string[] args)
        {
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
