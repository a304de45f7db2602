// Stand-in for the Teamcenter utility RemoveFileFromDataset.exe, which CBTools_2012_05 (-SubAction CBCompair_Custom03)
// starts from the job folder for a part whose save history marks it, as:
//   RemoveFileFromDataset -u="<user>" -p="<password>" -g="<group>" -puid="<dataset puid>" -log_DPNE="<log>"
//     -exportPRT_to_DP="<export path>" [-dryrun]
// Teamcenter cannot be had here, so its volume is a folder beside this program: TcVolume/<dataset puid>/ holds the
// dataset's named reference files. It finds the dataset (DS), its part file (NamedRef), exports it to the export path
// (a folder: the file keeps its name; FileExp), removes it from the dataset unless -dryrun (Remove) and writes the one
// log line the tool reads: "DS:<OK|NotFound>;NamedRef:<OK|NotFound>;ExportFile:<file>;FileExp:<OK|ERR>;Remove:<OK|DryRun|ERR>".
// Exit code 0 when every step asked for passed, else 1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace RemoveFileFromDataset
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            bool dryRun = false;
            foreach (string arg in args)
            {
                int eq = arg.IndexOf('=');
                if (arg.Equals("-dryrun", StringComparison.OrdinalIgnoreCase))
                {
                    dryRun = true;
                }
                else if (arg.StartsWith("-") && eq > 0)
                {
                    options[arg.Substring(1, eq - 1)] = arg.Substring(eq + 1).Trim('"');
                }
            }
            string puid, log, export;
            if (!options.TryGetValue("puid", out puid) || !options.TryGetValue("log_DPNE", out log) || !options.TryGetValue("exportPRT_to_DP", out export))
            {
                Console.Error.WriteLine("RemoveFileFromDataset: -puid, -log_DPNE and -exportPRT_to_DP are needed");
                return 2;
            }

            string ds = "NotFound", namedRef = "NotFound", exportFile = "", fileExp = "ERR", remove = "ERR";
            string dataset = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TcVolume", puid);
            string part = null;
            if (Directory.Exists(dataset))
            {
                ds = "OK";
                part = Directory.GetFiles(dataset, "*.prt").OrderBy(f => f).FirstOrDefault();
            }
            if (part != null)
            {
                namedRef = "OK";
                exportFile = Directory.Exists(export) || export.EndsWith("/") || export.EndsWith("\\") ? Path.Combine(export, Path.GetFileName(part)) : export;
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(exportFile)));
                    File.Copy(part, exportFile, true);
                    fileExp = "OK";
                    if (dryRun)
                    {
                        remove = "DryRun";
                    }
                    else
                    {
                        File.Delete(part);
                        remove = "OK";
                    }
                }
                catch (IOException ex)
                {
                    Console.Error.WriteLine("RemoveFileFromDataset: " + ex.Message);
                }
            }
            File.WriteAllText(log, string.Format("DS:{0};NamedRef:{1};ExportFile:{2};FileExp:{3};Remove:{4}", ds, namedRef, exportFile, fileExp, remove) + Environment.NewLine);
            return ds == "OK" && namedRef == "OK" && fileExp == "OK" && remove != "ERR" ? 0 : 1;
        }
    }
}
