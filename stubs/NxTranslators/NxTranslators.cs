// Stand-in for NX's batch translators that NxDataProcessing_2013_09 starts through -ShellExecProg_DPNE:
// - the STEP export (ugstep214/ugstep203; StepExport):  "<part>" o="<file.stp>" l="<log>" [options] -u= -p= -g=
// - the Parasolid export program (ParaSolidExport):     [options] -part="<part>" -ExpoType=<SP|AP> -paraSolidOutPutFile="<file.x_t>" -asInfoFile="<file>" -u= -p= -g=
// The part is a Teamcenter part "@DB/<item>/<rev>" (the database stands in the folder named by the environment variable
// NXSTUB_TC_DB_DP, the master part of <item>/<rev> being <item>_<rev>.prt there, as for the refile stand-in) or a part
// file path. A part's bodies are its lines "solid <name>" (a solid body) and "solid <name> bad" (a solid the translator
// cannot write as a solid; the STEP export writes it as a sheet with an error line).
// STEP: writes the STEP file with one entity per body (none when the part has no solid) and the translator's log
// with the counters of solids input, processed without problems, output as sheets and not processed, and the end of
// translation line. A part that cannot be loaded: the log says so ("! ERROR- ...") and ends without the end line.
// Parasolid: writes the .x_t with the solid bodies (solids with problems are left out with an error line on standard
// output) and the info file with the part, type and bodies; a part that cannot be loaded gives an error line.
// Exit code 0 when the part was loaded, 1 when not.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace NxTranslators
{
    public static class Program
    {
        static string Value(string[] args, string name)
        {
            string arg = args.LastOrDefault(a => a.StartsWith(name + "=", StringComparison.OrdinalIgnoreCase));
            return arg == null ? "" : arg.Substring(name.Length + 1).Trim('"');
        }

        /// <summary>The lines of the part, or null when it cannot be loaded.</summary>
        static string[] PartLoad(string part, out string partFile)
        {
            partFile = part;
            if (part.StartsWith("@DB/"))
            {
                string[] ir = part.Substring(4).Split('/');
                partFile = Path.Combine(Environment.GetEnvironmentVariable("NXSTUB_TC_DB_DP") ?? "", ir[0] + "_" + (ir.Length > 1 ? ir[1] : "") + ".prt");
            }
            return File.Exists(partFile) ? File.ReadAllLines(partFile) : null;
        }

        static List<string[]> Solids(string[] lines)
        {
            return lines.Select(l => l.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                        .Where(w => w.Length >= 2 && w[0] == "solid").ToList();
        }

        public static int Main(string[] args)
        {
            if (args.Any(a => a.StartsWith("-paraSolidOutPutFile=", StringComparison.OrdinalIgnoreCase)))
            {
                return ParasolidExport(args);
            }
            return StepExport(args);
        }

        static int StepExport(string[] args)
        {
            string part = args.FirstOrDefault(a => !a.StartsWith("-") && !a.Contains("=")) ?? "";
            string output = Value(args, "o");
            string log = Value(args, "l");
            string stamp = DateTime.Now.ToString("ddd MMM d HH:mm:ss yyyy");
            var lines = new List<string> { "! INFO-     Created: " + stamp, "! INFO-     Data Version: 198", "! INFO-     Input part: " + part };
            string partFile;
            string[] content = PartLoad(part, out partFile);
            int code = 0;
            if (content == null)
            {
                lines.Add("! ERROR-    Unable to open part " + part + " (" + partFile + "): File not found");
                code = 1;
            }
            else
            {
                var solids = Solids(content);
                var good = solids.Where(s => s.Length < 3 || s[2] != "bad").ToList();
                var bad = solids.Where(s => s.Length >= 3 && s[2] == "bad").ToList();
                foreach (var s in bad)
                {
                    lines.Add("! ERROR-    Solid " + s[1] + " could not be written as a solid, output as sheet");
                }
                if (solids.Count > 0)
                {
                    var step = new List<string> { "ISO-10303-21;", "HEADER;", "FILE_NAME('" + Path.GetFileName(output) + "');", "ENDSEC;", "DATA;" };
                    int id = 1;
                    step.AddRange(good.Select(s => string.Format("#{0}=MANIFOLD_SOLID_BREP('{1}',#0);", id++, s[1])));
                    step.AddRange(bad.Select(s => string.Format("#{0}=SHELL_BASED_SURFACE_MODEL('{1}',());", id++, s[1])));
                    step.AddRange(new[] { "ENDSEC;", "END-ISO-10303-21;" });
                    File.WriteAllLines(output, step);
                }
                lines.Add("! INFO-     Total number of solids input for this translation  : " + solids.Count);
                lines.Add("! INFO-     Number of solids processed without problems        : " + good.Count);
                lines.Add("! INFO-     Number of solids with problems output as sheets    : " + bad.Count);
                lines.Add("! INFO-     Number of solids not processed                     : 0");
                lines.Add("! INFO-     End of Translation: " + DateTime.Now.ToString("ddd MMM d HH:mm:ss yyyy"));
            }
            File.WriteAllLines(log, lines);
            Console.WriteLine("STEP export of " + part + (code == 0 ? " done" : " failed"));
            return code;
        }

        static int ParasolidExport(string[] args)
        {
            string part = Value(args, "-part");
            string output = Value(args, "-paraSolidOutPutFile");
            string info = Value(args, "-asInfoFile");
            string partFile;
            string[] content = PartLoad(part, out partFile);
            Console.WriteLine("Parasolid export of " + part + " (" + Value(args, "-ExpoType") + ")");
            if (content == null)
            {
                Console.WriteLine("Error: part " + part + " could not be loaded: File not found");
                return 1;
            }
            var solids = Solids(content);
            var good = solids.Where(s => s.Length < 3 || s[2] != "bad").ToList();
            foreach (var s in solids.Except(good))
            {
                Console.WriteLine("Error: body " + s[1] + " is not a valid solid and was not exported");
            }
            if (good.Count > 0)
            {
                File.WriteAllLines(output, new[] { "**PARASOLID !\"#$%&'()*+,-./:;<=>?@[\\]^_`{|}~0123456789**", "**PART1;", "T51 : TRANSMIT FILE created by NX" }
                    .Concat(good.Select(s => "BODY " + s[1])));
            }
            if (!string.IsNullOrEmpty(info))
            {
                File.WriteAllLines(info, new[] { "Part: " + part, "Type: " + Value(args, "-ExpoType"), "Bodies: " + good.Count }.Concat(good.Select(s => "Body: " + s[1])));
            }
            Console.WriteLine(good.Count + " bodies exported");
            return 0;
        }
    }
}
