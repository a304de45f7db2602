// Stand-in for NX's part utility part_utility.exe over a whole folder of native parts, as DSC_SAPIntegration_2017_12's
// DSC_SAPNxPartProcess starts it (-RfProg_DPNE):
//   part_utility [-managed_mode=no] -d "<lookup folder>" -o "<output folder>" [other options] -ll "<log>"
// For every part (*.prt) in the lookup folder (top level) it writes the part again into the output folder with an
// update stamp line and writes the -ll log lines NX writes per part, as the native refile does: "  File Name: <target>"
// followed by "  Status: PASS", or by "  Status: FAIL" and the reason: the part is empty ("Internal error") or the
// target exists read-only ("Read-only part is modified, it will not be possible to save the changes").
// Exit code 0 when every part passed, 1 when one failed, 2 when the lookup folder is missing.
using System;
using System.Collections.Generic;
using System.IO;

namespace NxPartUtility
{
    public static class FolderRun
    {
        public static int Run(string[] args)
        {
            string from = null, to = null, log = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "-d" && i + 1 < args.Length) { from = args[++i]; }
                else if (args[i] == "-o" && i + 1 < args.Length) { to = args[++i]; }
                else if (args[i] == "-ll" && i + 1 < args.Length) { log = args[++i]; }
                else if (args[i] == "-convert_branelor" && i + 1 < args.Length) { i++; }
            }
            if (from == null || !Directory.Exists(from))
            {
                Console.Error.WriteLine("part_utility: lookup folder not found: " + from);
                return 2;
            }
            if (to == null)
            {
                to = from;
            }
            Directory.CreateDirectory(to);

            var lines = new List<string> { "Part Utility" };
            bool failed = false;
            string[] parts = Directory.GetFiles(from, "*.prt", SearchOption.TopDirectoryOnly);
            Array.Sort(parts, StringComparer.OrdinalIgnoreCase);
            foreach (string source in parts)
            {
                string target = Path.Combine(to, Path.GetFileName(source));
                string reason = null;
                if (new FileInfo(source).Length == 0)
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
                    using (var stream = new FileStream(target, FileMode.Create))
                    {
                        stream.Write(part, 0, part.Length);
                        byte[] stamp = System.Text.Encoding.ASCII.GetBytes(string.Format("{0}updated {1:yyyy-MM-dd HH:mm:ss}{0}", Environment.NewLine, DateTime.Now));
                        stream.Write(stamp, 0, stamp.Length);
                    }
                }
                lines.Add("  File Name: " + target);
                lines.Add("  Status: " + (reason == null ? "PASS" : "FAIL"));
                if (reason != null)
                {
                    lines.Add("  " + reason + ".");
                    failed = true;
                }
            }
            if (log != null)
            {
                File.AppendAllLines(log, lines);
            }
            foreach (var line in lines)
            {
                Console.WriteLine(line);
            }
            return failed ? 1 : 0;
        }
    }
}
