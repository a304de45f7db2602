// Stand-in for Matrix's (ENOVIA) program SYS_RefilePart, run by mql.exe (RefileNative_2012_01 -RfResultEvalCustom GB
// starts "exec prog SYS_RefilePart checkin|unlock -i <list>" by -mql_exe_DPNE).
// Matrix's database is the folder named by the environment variable MXSTUB_VAULT_DP: a part known to Matrix is the file
// <name>.prt there, a part checked out (locked) has <name>.prt.lock beside it.
// The list holds one part a line, "<file>;'<message>'" or "<file>;;<check-in time>". checkin: the file is stored in the
// vault (a part not yet in Matrix is created) and its lock removed; a file that does not exist, or a part Matrix knows
// that is not checked out, is refused. unlock: the lock of the part (by its name) is removed; a part not in Matrix or
// not locked is refused. The result of each line, "<file>;<code>;<text>" (code 0 = done), goes to the run log beside
// the list, <list name>_mx_checkin.log or _mx_unlock.log. Without a vault or a readable list it ends with 1.
using System;
using System.Collections.Generic;
using System.IO;

namespace MatrixMql
{
    public static class RefilePart
    {
        public static int Run(string site, string[] words, List<string> output, List<string> errors)
        {
            // words: exec prog SYS_RefilePart <checkin|unlock> -i <list>
            string mode = words.Length > 3 ? words[3].ToLowerInvariant() : "";
            if ((mode != "checkin" && mode != "unlock") || words.Length < 6 || words[4] != "-i")
            {
                errors.Add("Error: SYS_RefilePart: checkin|unlock -i <list> expected");
                return 1;
            }
            string vault = Program.Vault("SYS_RefilePart", site, errors);
            if (vault == null) { return 1; }
            string list = words[5];
            if (!File.Exists(list))
            {
                errors.Add("Error: SYS_RefilePart: list not found: " + list);
                return 1;
            }
            var results = new List<string>();
            foreach (string line in File.ReadAllLines(list))
            {
                if (line.Trim() == "") { continue; }
                string file = line.Split(';')[0];
                string name = Path.GetFileName(file.Replace('\\', '/'));
                string stored = Path.Combine(vault, name);
                string lockFile = stored + ".lock";
                string result;
                if (mode == "checkin")
                {
                    if (!File.Exists(file)) { result = "2;ERR: file not found"; }
                    else if (File.Exists(stored) && !File.Exists(lockFile)) { result = "3;ERR: not checked out"; }
                    else
                    {
                        bool created = !File.Exists(stored);
                        File.Copy(file, stored, true);
                        File.Delete(lockFile);
                        result = created ? "0;created and checked in" : "0;checked in";
                    }
                }
                else
                {
                    if (!File.Exists(stored)) { result = "4;ERR: not found in Matrix"; }
                    else if (!File.Exists(lockFile)) { result = "3;ERR: not checked out"; }
                    else
                    {
                        File.Delete(lockFile);
                        result = "0;unlocked";
                    }
                }
                results.Add(file + ";" + result);
                output.Add("SYS_RefilePart " + mode + " " + name + ": " + result);
            }
            string runLog = Path.Combine(Path.GetDirectoryName(list), Path.GetFileNameWithoutExtension(list) + "_mx_" + mode + ".log");
            File.WriteAllLines(runLog, results);
            return 0;
        }
    }
}
