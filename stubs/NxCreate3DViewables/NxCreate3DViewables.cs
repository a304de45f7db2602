// Stand-in for DSC's JT generation program NX_Create3DViewables.exe, which DSC_SAPIntegration_2017_12's DSC_SAPJT
// starts (-JTGenProg_DPNE) per checked-out part:
//   NX_Create3DViewables -d "<DIS info folder>" [-JTGenArguments]
// The DIS info folder "<name>,<ext>" beside the part holds "<name>.di", whose FILENAME= line names the part (in the
// folder above); without it the part is "<name>.<ext>" there. A part's bodies are its lines "solid <name>" (as for the
// translators' stand-in, ../NxTranslators). It writes what the NX session writes: the NX syslog in %UGII_TMP_DIR%
// (the job sets it to the folder's NXTemp_JT), the run log convlogs/NX_Create3DViewables_<name>.log and, for a part
// with solids, the JT file <name>.jt (one line a body) in the folder and the translator's log
// convlogs/converter_logs/<name>.jt.log (its header, the "////" line, then "Successfully generated jt data").
// A part without solids: the run log says "NX Partfile contains no geometry, nothing to convert" and no JT is written.
// A part that cannot be found: the syslog and the run log say so. Exit code 0 when a JT was written or the part has
// no geometry, 1 when the part was not found, 2 without -d.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace NxCreate3DViewables
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string dir = null;
            for (int i = 0; i < args.Length - 1; i++)
            {
                if (args[i] == "-d") { dir = args[i + 1].Trim('"'); }
            }
            if (dir == null || !Directory.Exists(dir))
            {
                Console.Error.WriteLine("NX_Create3DViewables: -d <DIS info folder> is needed (not found: " + dir + ")");
                return 2;
            }

            string part = PartOf(dir);
            string name = Path.GetFileNameWithoutExtension(part);
            string tmp = Environment.GetEnvironmentVariable("UGII_TMP_DIR");
            if (string.IsNullOrEmpty(tmp)) { tmp = Path.Combine(dir, "NXTemp_JT"); }
            Directory.CreateDirectory(tmp);
            string convlogs = Path.Combine(dir, "convlogs");
            Directory.CreateDirectory(Path.Combine(convlogs, "converter_logs"));

            var syslog = new List<string> { "NX Log File", "Current working directory is " + dir, "Loading part " + part };
            var runLog = new List<string> { "NX_Create3DViewables (stand-in) " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "Input part: " + part };
            int exit = 0;
            if (!File.Exists(part))
            {
                syslog.Add("Failed to find file using current search options: " + part);
                runLog.Add("Failed to load part " + part);
                exit = 1;
            }
            else
            {
                var solids = File.ReadAllLines(part).Select(l => l.Trim()).Where(l => l.StartsWith("solid ")).Select(l => l.Substring(6).Trim()).ToList();
                syslog.Add(string.Format("Part {0} loaded, {1} solid bodies", part, solids.Count));
                if (solids.Count == 0)
                {
                    runLog.Add("NX Partfile contains no geometry, nothing to convert");
                }
                else
                {
                    string jt = Path.Combine(dir, name + ".jt");
                    File.WriteAllLines(jt, solids.Select(s => "JT body " + s));
                    File.WriteAllLines(Path.Combine(convlogs, "converter_logs", name + ".jt.log"), new[]
                    {
                        "NX to JT translator (stand-in)",
                        "Input file: " + part,
                        "Output file: " + jt,
                        "////////////////////////////////////////",
                        string.Format("{0} bodies written", solids.Count),
                        "Successfully generated jt data",
                    });
                    runLog.Add("JT file written: " + jt);
                }
            }
            syslog.Add("End Of session");
            File.WriteAllLines(Path.Combine(tmp, name + ".syslog"), syslog);
            File.WriteAllLines(Path.Combine(convlogs, "NX_Create3DViewables_" + name + ".log"), runLog);
            foreach (var line in runLog) { Console.WriteLine(line); }
            return exit;
        }

        /// <summary>The part of a DIS info folder: the FILENAME= of its .di file, else "&lt;name&gt;.&lt;ext&gt;" of "&lt;name&gt;,&lt;ext&gt;".</summary>
        static string PartOf(string dir)
        {
            string parent = Path.GetDirectoryName(Path.GetFullPath(dir).TrimEnd(Path.DirectorySeparatorChar));
            foreach (string di in Directory.GetFiles(dir, "*.di"))
            {
                string line = File.ReadAllLines(di).FirstOrDefault(l => l.StartsWith("FILENAME="));
                if (line != null) { return Path.Combine(parent, line.Substring(9).Trim()); }
            }
            string folder = Path.GetFileName(Path.GetFullPath(dir).TrimEnd(Path.DirectorySeparatorChar));
            int comma = folder.LastIndexOf(',');
            return Path.Combine(parent, comma > 0 ? folder.Substring(0, comma) + "." + folder.Substring(comma + 1) : folder);
        }
    }
}
