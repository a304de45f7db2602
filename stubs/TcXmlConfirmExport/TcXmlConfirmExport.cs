// Stand-in for Teamcenter's utility tcxml_confirm_export (TcPLMxml_Export_2016_02 -SubAction TcXmlConfirmExport starts it
// by -ShellExecProg_DPNE).
// Called as: tcxml_confirm_export -low_level -file="<name>_import_results.txt" -u="<user>" -g="<group>" [-p="<pw>"]
// It confirms to the exporting site the objects (islands) that the import results file lists as imported (status 0):
// it writes them to <name>_confirm_export.txt beside the results file and prints "Number of updated Island are <n>".
// Without a user or a readable file it writes the reason to the error output and ends with exit code 1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TcXmlConfirmExport
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var options = UtilityArguments.Parse(args);
            string Get(string name) => options.TryGetValue(name, out string v) ? v : "";

            string error = null;
            if (Get("u") == "") { error = "Login failed: no user given"; }
            else if (!File.Exists(Get("file"))) { error = "Import results file not found: " + Get("file"); }
            if (error != null)
            {
                Console.Error.WriteLine("tcxml_confirm_export: " + error);
                return 1;
            }

            const string suffix = "_import_results.txt";
            string file = Get("file");
            string basePath = file.EndsWith(suffix) ? file.Substring(0, file.Length - suffix.Length) : Path.Combine(Path.GetDirectoryName(file), Path.GetFileNameWithoutExtension(file));
            var confirmed = File.ReadAllLines(file)
                .Where(l => l.Trim() != "" && !l.StartsWith("#"))
                .Select(l => l.Split(' '))
                .Where(f => f.Length > 1 && f[1] == "0")
                .Select(f => string.Join(" ", f[0], string.Join(" ", f.Skip(2))))
                .ToList();
            File.WriteAllLines(basePath + "_confirm_export.txt", confirmed);
            Console.WriteLine("tcxml_confirm_export by {0}: {1} confirmed", Get("u"), string.Join(", ", confirmed));
            Console.WriteLine("Number of updated Island are {0}", confirmed.Count);
            return 0;
        }
    }
}
