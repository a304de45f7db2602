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
// - NX's 2D conversion (ugto2d; DxfDwgExport, Custom01Export):  [options] -u= -p= -g= "<UgTo2D.def>"
//   For each part of the definition's INPUT_PARTS_LIST it writes the 2D part named at the same place of
//   OUTPUT_PARTS_LIST into OUTPUT_PARTS_DIR (one "view <body>" line a body) and prints "Writing part: <file>", or
//   "Error: cannot load part <part> for <output name>" when the part cannot be loaded (the run goes on with the next
//   part and ends with exit code 0; 1 only when the definition file cannot be read).
// - the DXF/DWG translator (dxfdwg; DxfDwgExport):  i="<2D part>" o="<file.dxf|.dwg>" l="<log>" [options]
//   Writes the drawing (one TEXT entity a view of the 2D part) and a log; a missing input gives an error log.
// - run_journal (NXJournalExecute):  -pim -u= -p= -g= "<journal>" [-args ...]
//   Runs the journal as far as a stand-in can: it reads it and opens the parts it names ("@DB/<item>/<rev>"); it
//   prints "Journal <file> executed on <part>" or an error for a missing journal or a part that cannot be loaded.
// - the STEP import (step214ug/step203ug; StepToNX):  d="<step214ug.def>"
//   Reads FILE_FILTER (the STEP file), INDIVIDUAL_LIST (the NX part to write) and LOG_FILE from the definition, writes
//   the NX part (a "solid <name>" line for each solid of the STEP file, "solid <name> bad" for a surface model) and a
//   log with the same counters as the STEP export's.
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
            if (args.Any(a => a.EndsWith(".def", StringComparison.OrdinalIgnoreCase) && !a.Contains("=")))
            {
                return UgTo2D(args.Last(a => a.EndsWith(".def", StringComparison.OrdinalIgnoreCase)));
            }
            if (args.Any(a => a.StartsWith("i=")))
            {
                return DxfDwg(args);
            }
            if (args.Contains("-pim"))
            {
                return RunJournal(args);
            }
            if (args.Any(a => a.StartsWith("d=")))
            {
                return StepImport(Value(args, "d"));
            }
            return StepExport(args);
        }

        static Dictionary<string, string> DefRead(string def)
        {
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in File.ReadAllLines(def))
            {
                int eq = line.IndexOf('=');
                if (line.StartsWith("!") || eq < 0) continue;
                values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
            return values;
        }

        static int UgTo2D(string def)
        {
            if (!File.Exists(def))
            {
                Console.WriteLine("Error: definition file not found: " + def);
                return 1;
            }
            var values = DefRead(def);
            string[] inputs = values["INPUT_PARTS_LIST"].Split(',');
            string[] outputs = values["OUTPUT_PARTS_LIST"].Split(',');
            string outputDir = values["OUTPUT_PARTS_DIR"];
            for (int i = 0; i < inputs.Length; i++)
            {
                string part = inputs[i].Trim();
                // a dataset "@DB/<item>/<rev>/<type>/<name>" is the part of its item revision
                string[] names = part.Split('/');
                string itemRev = names.Length > 3 ? string.Join("/", names.Take(3)) : part;
                string partFile;
                string[] content = PartLoad(itemRev, out partFile);
                if (content == null)
                {
                    Console.WriteLine("Error: cannot load part " + part + " for " + outputs[i]);
                    continue;
                }
                string output = Path.Combine(outputDir, outputs[i]);
                File.WriteAllLines(output, new[] { "2D part of " + part }.Concat(Solids(content).Select(s => "view " + s[1])));
                Console.WriteLine("Writing part: " + output);
            }
            return 0;
        }

        static int DxfDwg(string[] args)
        {
            string input = Value(args, "i"), output = Value(args, "o"), log = Value(args, "l");
            if (!File.Exists(input))
            {
                File.WriteAllLines(log, new[] { "*** ERROR: cannot open input part " + input });
                return 1;
            }
            var views = File.ReadAllLines(input).Where(l => l.StartsWith("view ")).Select(l => l.Substring(5)).ToList();
            var dxf = new List<string> { "0", "SECTION", "2", "ENTITIES" };
            foreach (string view in views)
            {
                dxf.AddRange(new[] { "0", "TEXT", "8", "0", "1", view });
            }
            dxf.AddRange(new[] { "0", "ENDSEC", "0", "EOF" });
            File.WriteAllLines(output, dxf);
            File.WriteAllLines(log, new[] { "Input: " + input, "Output: " + output, views.Count + " views translated", "Translation completed" });
            return 0;
        }

        static int RunJournal(string[] args)
        {
            string journal = args.FirstOrDefault(a => !a.StartsWith("-") && File.Exists(a))
                          ?? args.FirstOrDefault(a => !a.StartsWith("-") && !a.Contains("="));
            if (journal == null || !File.Exists(journal))
            {
                Console.Error.WriteLine("run_journal: journal file not found: " + journal);
                return 1;
            }
            string text = File.ReadAllText(journal);
            var parts = System.Text.RegularExpressions.Regex.Matches(text, "@DB/[^\"\\s]+").Cast<System.Text.RegularExpressions.Match>().Select(m => m.Value).Distinct().ToList();
            int code = 0;
            foreach (string part in parts)
            {
                string[] names = part.Split('/');
                string partFile;
                if (PartLoad(names.Length > 3 ? string.Join("/", names.Take(3)) : part, out partFile) == null)
                {
                    Console.Error.WriteLine("run_journal: Error: cannot open part " + part);
                    code = 1;
                    continue;
                }
                Console.WriteLine("Journal " + Path.GetFileName(journal) + " executed on " + part);
            }
            if (parts.Count == 0)
            {
                Console.WriteLine("Journal " + Path.GetFileName(journal) + " executed");
            }
            return code;
        }

        static int StepImport(string def)
        {
            var values = DefRead(def);
            string step = values["FILE_FILTER"], part = values["INDIVIDUAL_LIST"], log = values["LOG_FILE"];
            var lines = new List<string> { "! INFO-     Created: " + DateTime.Now.ToString("ddd MMM d HH:mm:ss yyyy"), "! INFO-     Input file: " + step };
            if (!File.Exists(step))
            {
                lines.Add("! ERROR-    Unable to open file " + step);
                File.WriteAllLines(log, lines);
                return 1;
            }
            string data = File.ReadAllText(step);
            var solids = System.Text.RegularExpressions.Regex.Matches(data, "MANIFOLD_SOLID_BREP\\('([^']*)'").Cast<System.Text.RegularExpressions.Match>().Select(m => m.Groups[1].Value).ToList();
            var sheets = System.Text.RegularExpressions.Regex.Matches(data, "SHELL_BASED_SURFACE_MODEL\\('([^']*)'").Cast<System.Text.RegularExpressions.Match>().Select(m => m.Groups[1].Value).ToList();
            foreach (string sheet in sheets)
            {
                lines.Add("! ERROR-    Body " + sheet + " is not a closed solid, output as sheet");
            }
            File.WriteAllLines(part, solids.Select(n => "solid " + n).Concat(sheets.Select(n => "solid " + n + " bad")));
            lines.Add("! INFO-     Total number of solids input for this translation  : " + (solids.Count + sheets.Count));
            lines.Add("! INFO-     Number of solids processed without problems        : " + solids.Count);
            lines.Add("! INFO-     Number of solids with problems output as sheets    : " + sheets.Count);
            lines.Add("! INFO-     Number of solids not processed                     : 0");
            lines.Add("! INFO-     End of Translation: " + DateTime.Now.ToString("ddd MMM d HH:mm:ss yyyy"));
            File.WriteAllLines(log, lines);
            return 0;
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
