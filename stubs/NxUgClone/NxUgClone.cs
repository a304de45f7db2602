// Stand-in for NX's clone utility ug_clone, which NxDataProcessing_2013_09 -SubAction NxToTc_UG_Clone starts through
// -ShellExecProg_DPNE with  -pim="yes" -u= -p= -g= -o="<operation>" -l="<clone log>"  (the log the tool writes:
// "&LOG Default_Cloning_Action: OVERWRITE|USE_EXISTING", then per part "&LOG Part:" or "&LOG TOP_ASSEMBLY Part:"
// "<file>" and "&LOG Naming_Technique: USER_NAME Clone_Name: @DB/<item>/<rev>").
// Teamcenter's database stands in the folder named by the environment variable NXSTUB_TC_DB_DP (as for the NX
// translators stand-in): the master part of <item>/<rev> is <item>_<rev>.prt there; with TCSTUB_DB_PROVIDER and
// TCSTUB_DB_CONNECTION also in the site's database. For the import operation each part of the log is imported under
// its clone name (CloneImport.cs: part file, item, revision and dataset); an existing part is kept with USE_EXISTING
// (or a part's own Cloning_Action USE_EXISTING) and replaced with OVERWRITE. One line a part goes to standard output.
// Without a login (-u, -pim=yes), a log or the database folder, for another operation than import, or for a part
// file that does not exist, it writes the reason to standard error and ends with exit code 1.
using System;
using System.Collections.Generic;
using System.IO;

namespace NxUgClone
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var options = UtilityArguments.Parse(args);
            string Get(string name) => options.TryGetValue(name, out string v) ? v : "";

            string db = Environment.GetEnvironmentVariable("NXSTUB_TC_DB_DP");
            string error = null;
            if (Get("u") == "" || !Get("pim").Equals("yes", StringComparison.OrdinalIgnoreCase)) { error = "Login failed: no user given (-u, -pim=yes)"; }
            else if (!Get("o").Equals("import", StringComparison.OrdinalIgnoreCase)) { error = "Operation not supported: " + Get("o"); }
            else if (Get("l") == "" || !File.Exists(Get("l"))) { error = "Clone log not found: " + Get("l"); }
            else if (string.IsNullOrEmpty(db) || !Directory.Exists(db)) { error = "No Teamcenter database (NXSTUB_TC_DB_DP)"; }
            if (error != null)
            {
                Console.Error.WriteLine("ug_clone: " + error);
                return 1;
            }

            return CloneImport.Run(Get("l"), db, Get("u"), Get("g"));
        }
    }
}
