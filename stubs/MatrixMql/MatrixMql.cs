// Stand-in for Matrix's (ENOVIA) command-line program mql.exe (MasterModelGen_2014_03 -SubAction PROCESS_and_EVALUATE
// starts it by -mql_exe_DPNE).
// Called as: mql -b <bootstrap/site> -t -v -c "exec prog <program> <args...>" -stdout:<file> -stderr:<file>; an
// argument of the program that holds spaces is enclosed in double quotes.
// It runs the program the tool calls, SYS_RefileMasterModel <part> <work dir> <result log> <process log>, on Matrix's
// vault, the folder named by MXSTUB_VAULT_DP (a part known to Matrix is <part>.prt there): it makes the master model of
// the part in the work folder (<part>_master.prt, the part's content under a line naming the part and the site), writes
// "<part>;0;Master model generated: <file>" to the result log and the steps to the process log; a part the vault does
// not hold gets "<part>;1;ERR: part <part> not found in Matrix". Another program, missing arguments or no vault give an
// error on the error output and exit code 1, as mql does; -stdout/-stderr receive the output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace MatrixMql
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string site = "", command = "", stdoutFile = null, stderrFile = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "-b" && i + 1 < args.Length && !args[i + 1].StartsWith("-")) { site = args[++i]; }
                else if (args[i] == "-c" && i + 1 < args.Length) { command = args[++i]; }
                else if (args[i].StartsWith("-stdout:")) { stdoutFile = args[i].Substring(8); }
                else if (args[i].StartsWith("-stderr:")) { stderrFile = args[i].Substring(8); }
            }
            var output = new List<string>();
            var errors = new List<string>();
            int rc = Run(site, command.Trim(), output, errors);
            if (stdoutFile != null) { File.WriteAllLines(stdoutFile, output); }
            if (stderrFile != null) { File.WriteAllLines(stderrFile, errors); }
            output.ForEach(Console.WriteLine);
            errors.ForEach(Console.Error.WriteLine);
            return rc;
        }

        /// <summary>Matrix's vault, the folder MXSTUB_VAULT_DP names; null, with the error, when there is none.</summary>
        internal static string Vault(string program, string site, List<string> errors)
        {
            string vault = Environment.GetEnvironmentVariable("MXSTUB_VAULT_DP");
            if (string.IsNullOrEmpty(vault) || !Directory.Exists(vault))
            {
                errors.Add("Error: #1900068: " + program + ": no connection to the vault of site " + site);
                return null;
            }
            return vault;
        }

        private static int Run(string site, string command, List<string> output, List<string> errors)
        {
            // Words are split at spaces; a word in double quotes keeps its spaces.
            var wordList = new List<string>();
            foreach (Match word in Regex.Matches(command, "\"([^\"]*)\"|(\\S+)"))
            {
                wordList.Add(word.Groups[1].Success ? word.Groups[1].Value : word.Groups[2].Value);
            }
            string[] words = wordList.ToArray();
            if (site == "") { errors.Add("Error: #1900068: no bootstrap/site given (-b)"); return 1; }
            if (words.Length < 3 || !words[0].Equals("exec", StringComparison.OrdinalIgnoreCase) || !words[1].Equals("prog", StringComparison.OrdinalIgnoreCase))
            {
                errors.Add("Error: #1500029: command not understood: " + command);
                return 1;
            }
            if (words[2] == "SYS_RefilePart") { return RefilePart.Run(site, words, output, errors); }
            if (words[2] != "SYS_RefileMasterModel")
            {
                errors.Add("Error: #1900068: program '" + words[2] + "' does not exist");
                return 1;
            }
            if (words.Length < 7)
            {
                errors.Add("Error: SYS_RefileMasterModel: part, work dir, result log and process log expected");
                return 1;
            }
            string vault = Vault("SYS_RefileMasterModel", site, errors);
            if (vault == null) { return 1; }
            string part = words[3], workDir = words[4], resultLog = words[5], processLog = words[6];
            string stored = Path.Combine(vault, part + ".prt");
            if (!File.Exists(stored))
            {
                File.WriteAllLines(processLog, new[] { "connect " + site, "refile master model of " + part, "part not found in " + vault });
                File.WriteAllText(resultLog, string.Format("{0};1;ERR: part {0} not found in Matrix\r\n", part));
                output.Add("SYS_RefileMasterModel " + part + ": not found");
                return 0;
            }
            string master = Path.Combine(workDir, part + "_master.prt");
            File.WriteAllText(master, string.Format("master model of {0} (site {1})\r\n{2}", part, site, File.ReadAllText(stored)));
            File.WriteAllLines(processLog, new[] { "connect " + site, "refile master model of " + part, "written " + master });
            File.WriteAllText(resultLog, string.Format("{0};0;Master model generated: {1}\r\n", part, master));
            output.Add("SYS_RefileMasterModel " + part + ": OK");
            return 0;
        }
    }
}
