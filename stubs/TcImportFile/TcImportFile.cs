// Stand-in for Teamcenter's file import utility (import_file), which NxDataProcessing_2013_09 -SubAction NxFileImport
// starts through -ShellExecProg_DPNE with
//   -u= -p= -g= -f="<file>" -d="<dataset name>" -type="<dataset type>" -ref="<named reference>" -item="<item>"
//   -rev="<revision>" -owner= -group= -status= -rel="<relation>"
// Teamcenter's database stands in the folder named by the environment variable NXSTUB_TC_DB_DP (as for the NX
// translators stand-in). The import copies the file as the dataset's named reference into <db>/<item>_<rev>/<dataset>
// and adds the dataset's line "<dataset>;<type>;<ref>;<relation>;<owner>;<group>;<status>" to
// <db>/<item>_<rev>/datasets.txt (an existing dataset of that name is replaced).
// Exit code 0 when imported; 1 (with the reason on standard error) without a login (-u), without item or revision,
// for a missing file, or for an empty dataset type or named reference (a file type Teamcenter has no dataset for).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TcImportFile
{
    public static class Program
    {
        static string Value(string[] args, string name)
        {
            string arg = args.LastOrDefault(a => a.StartsWith(name + "=", StringComparison.OrdinalIgnoreCase));
            return arg == null ? "" : arg.Substring(name.Length + 1).Trim('"');
        }

        static int Fail(string msg)
        {
            Console.Error.WriteLine("import_file: ERROR: " + msg);
            return 1;
        }

        public static int Main(string[] args)
        {
            string user = Value(args, "-u"), file = Value(args, "-f"), dataset = Value(args, "-d"), type = Value(args, "-type");
            string reference = Value(args, "-ref"), item = Value(args, "-item"), rev = Value(args, "-rev");
            if (user == "")
            {
                return Fail("login failed: no user given (-u)");
            }
            if (item == "" || rev == "")
            {
                return Fail("no item or revision given (-item, -rev)");
            }
            if (!File.Exists(file))
            {
                return Fail("file not found: " + file);
            }
            if (type == "" || reference == "")
            {
                return Fail(string.Format("no dataset type or named reference for {0} (-type, -ref)", file));
            }
            string db = Environment.GetEnvironmentVariable("NXSTUB_TC_DB_DP") ?? "";
            if (db == "" || !Directory.Exists(db))
            {
                return Fail("cannot connect to the database (NXSTUB_TC_DB_DP)");
            }
            if (dataset == "")
            {
                dataset = Path.GetFileName(file);
            }
            string ir_DP = Path.Combine(db, item + "_" + rev);
            Directory.CreateDirectory(ir_DP);
            File.Copy(file, Path.Combine(ir_DP, dataset), true);
            string list = Path.Combine(ir_DP, "datasets.txt");
            var lines = File.Exists(list) ? File.ReadAllLines(list).Where(l => !l.StartsWith(dataset + ";")).ToList() : new List<string>();
            lines.Add(string.Join(";", dataset, type, reference, Value(args, "-rel"), Value(args, "-owner"), Value(args, "-group"), Value(args, "-status")));
            File.WriteAllLines(list, lines);
            Console.WriteLine("import_file: imported {0} as dataset {1} ({2}/{3}) to {4}/{5}", file, dataset, type, reference, item, rev);
            return 0;
        }
    }
}
