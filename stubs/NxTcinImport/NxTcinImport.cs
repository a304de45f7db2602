// Stand-in for NX's Teamcenter import utility tcin_import, which NxDataProcessing_2013_09 -SubAction NxToTc_tcin_import
// starts through -ShellExecProg_DPNE with  [<-ShellExecArguments>]-u="<user>" -p="<pw>" -g="<group>" -l="<clone log>"
// (the clone log the tool writes, in the form ug_clone reads, "&LOG Operation_Type: IMPORT_OPERATION" first).
// It imports as NX's clone utility does (the ug_clone stand-in's CloneImport.cs): each part of the log under its clone
// name into the NX database folder NXSTUB_TC_DB_DP and, with TCSTUB_DB_PROVIDER and TCSTUB_DB_CONNECTION, its item,
// revision and dataset into the site's Teamcenter database; one line a part on standard output.
// Without a login (-u), a log, the database folder, or for a log of another operation than import, it writes the
// reason to standard error and ends with exit code 1; likewise, after the others are imported, for a part file that
// does not exist.
using System;
using System.IO;
using System.Linq;

namespace NxTcinImport
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var options = UtilityArguments.Parse(args);
            string Get(string name) => options.TryGetValue(name, out string v) ? v : "";

            string db = Environment.GetEnvironmentVariable("NXSTUB_TC_DB_DP");
            string error = null;
            if (Get("u") == "") { error = "Login failed: no user given (-u)"; }
            else if (Get("l") == "" || !File.Exists(Get("l"))) { error = "Clone log not found: " + Get("l"); }
            else if (!File.ReadLines(Get("l")).Any(l => l.Trim().Replace(" ", "") == "&LOGOperation_Type:IMPORT_OPERATION")) { error = "Not an import log: " + Get("l"); }
            else if (string.IsNullOrEmpty(db) || !Directory.Exists(db)) { error = "No Teamcenter database (NXSTUB_TC_DB_DP)"; }
            if (error != null)
            {
                Console.Error.WriteLine("tcin_import: " + error);
                return 1;
            }

            return CloneImport.Run(Get("l"), db, Get("u"), Get("g"));
        }
    }
}
