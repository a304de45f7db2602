/*
 * The run method works in three stages. First it calls NxBOM_Analyse.RunShared on each top-level
 * *_cyretix.prt file. Then, for each of those files, it reads the "_APStrc.txt" file beside it and
 * collects one token from every line naming a _cyretix.prt file. It runs the external program to
 * write the renamed copy and deletes the original once the copy exists. Last, for every pair of
 * files where one file's collected tokens equal the other's full old path, it runs the program on
 * the renamed file with -change_name. Each failing step replaces ReturnV. Log lines are kept in
 * memory and written to a fixed file at the end.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Diagnostics;
using VALSALOR.Tools;
using static VALSALOR.Tools.JF_ToolsFile;

namespace VALSALOR.PlmJobManager.JobServer
{
    /// <summary>
    /// Renames every top-level "_cyretix.prt" file in a folder to the same name without "_cyretix" through
    /// an external utility, then rewrites the name references between the renamed assemblies.
    /// </summary>
    public class NxNativeRenamePrt_cls
    {
        /// <summary>
        /// Static, so the one shared instance from RunShared and any new instance share this map; a
        /// new constructor call replaces it, and a second run on the same instance keeps old keys
        /// and overwrites the entry of a repeated path.
        /// </summary>
        private static Dictionary<string, List<string>> AllRenamedParts;
        /// <summary>
        /// Instance field replaced at the start of each run. A later failure overwrites an earlier
        /// one, so only the last failure is returned.
        /// </summary>
        JF_Return_cls ReturnV;
        /// <summary>
        /// Created on the first RunShared call and reused afterwards.
        /// </summary>
        private static NxNativeRenamePrt_cls _NxNativeRenamePrt_cls;

        public NxNativeRenamePrt_cls()
        {
            AllRenamedParts = new Dictionary<string, List<string>>();
        }

        public static JF_Return_cls RunShared(string Path_DP_p, string ProgExec)
        {
            if (_NxNativeRenamePrt_cls == null)
            { _NxNativeRenamePrt_cls = new NxNativeRenamePrt_cls(); }

            // The shared instance keeps the static map across calls, so a later run also revisits
            // keys recorded by earlier runs.
            return _NxNativeRenamePrt_cls.run(Path_DP_p, ProgExec);

        }
        public JF_Return_cls run(string Path_DP_p, string ProgExec)
        {
            // Created with an empty path, so it only gathers lines until FileWriteAllText at the
            // end names the target file.
            JF_FileProcessing_cls logFile = new JF_ToolsFile.JF_FileProcessing_cls("");
            ReturnV = new JF_Return_cls();

            IEnumerable<string> PrtFiles = Directory.EnumerateFiles(Path_DP_p, "*.prt", SearchOption.AllDirectories);
            Regex regex = new Regex(".*_af$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
            PrtFiles.Where(prtFile =>
            {
                if (!prtFile.EndsWith("_cyretix.prt", StringComparison.InvariantCultureIgnoreCase))
                    return regex.IsMatch(prtFile);
                return true;
            });

            // Without a SearchOption, GetFiles looks in the given folder only, not in subfolders.
            // The array holds file paths despite its name.
            String[] allDirs = Directory.GetFiles(Path_DP_p, "*_cyretix.prt");
            foreach (string item in allDirs)
            {
                logFile.ListOfString_AddString($"erstelle struktur für {item}");
                // This whole loop finishes before any rename, so the analysis sees every file
                // under its old _cyretix name.
                NxBOM_Analyse.RunShared(item, true.ToString(), true, false);
            }

            foreach (string item in allDirs)
            {
                // Example: "C:\x\4656387-03_cyretix.prt" gives the structure file
                // "C:\x\4656387-03_cyretix_APStrc.txt" read below, assuming ParsePath_N returns the
                // name without extension.
                string strcFileName = JF_ToolsFile.ParsePath_N(item) + "_APStrc.txt";
                string strcDPNE = Path.Combine(JF_ToolsFile.ParsePath_DP(item), strcFileName);
                
                JF_FileProcessing_cls strcFile = new JF_ToolsFile.JF_FileProcessing_cls(strcDPNE);
                strcFile.FileReadAllText();
                logFile.ListOfString_AddString($"struct_DPNE= {strcDPNE}");

                List<string> subItems = new List<string>();
                foreach (var line in strcFile.ListOfString)
                {
                    // Lower-cased first, so the suffix matches in any letter case.
                    if (line.ToLower().Contains("_cyretix.prt"))
                    {
                        // Split() with no arguments splits on whitespace and keeps empty entries
                        // between repeated spaces, so those entries count toward the
                        // third-from-last index. A matching line with fewer than three parts
                        // throws IndexOutOfRangeException. That happens outside the try block and
                        // ends the run.
                        string[] linearr1 = line.Split();
                        string nat = linearr1[linearr1.Length - 3];
                        logFile.ListOfString_AddString($"füge der datei {item} folgende line: {nat}");

                        subItems.Add(nat);
                    }
                }

                string itemNew_NE = JF_ToolsFile.Parse_N_StrRemoveFromEnd(item, "_cyretix");
                string itemNew = Path.Combine(JF_ToolsFile.ParsePath_DP(item), itemNew_NE);// 4656387-03.prt

                JF_Return_cls localReturn = new JF_Return_cls();
                string executeCommand = ProgExec;
                // Paths are quoted, so a path containing spaces stays one argument.
                string Args = $"\"{item}\" -o \"{itemNew}\"";

                logFile.ListOfString_AddString($"arg: {Args}");

                var info = new ProcessStartInfo(executeCommand, Args);
                // Redirecting standard output requires UseShellExecute to be false.
                info.UseShellExecute = false;
                info.CreateNoWindow = false;
                info.RedirectStandardOutput = true;

                try
                {
                    Process process = new Process();
                    process.StartInfo = info;

                    process.Start();
                    // Output is read to its end before WaitForExit, so a full output pipe cannot
                    // stall the child while this thread waits.
                    string rbOutput = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    int rbReturncode = process.ExitCode;
                    // A nonzero exit code is recorded, but the loop goes on to the next file.
                    if (rbReturncode != 0)
                    { localReturn.ErrMsg = $"ExitCode:{process.ExitCode}."; ReturnV = localReturn; }

                    // Keyed by the old full path. The entry is stored even after a nonzero exit
                    // code, so the cross-reference stage below still uses this file.
                    AllRenamedParts[item] = subItems;
                    // The original is deleted only when the new file exists, so a failed
                    // conversion leaves the _cyretix file in place.
                    if (File.Exists(itemNew))
                    {
                        File.Delete(item);
                    }

                    logFile.ListOfString_AddString(item + " wurde umbenannt");
                }
                catch (Exception ex)
                {
                    localReturn.Ex = ex;
                    ReturnV = localReturn;
                }
            }

            // Compares every pair of keys, so n renamed files give n·(n−1) ordered pairs. Example:
            // if A's tokens contain B's full old path, the pair key1=B, key2=A rewrites A's new
            // file, changing the reference from B's old name to B's new name.
            foreach (var key1 in AllRenamedParts.Keys)
            {
                string key1New_N = JF_ToolsFile.Parse_N_StrRemoveFromEnd(key1, "_cyretix");
                string key1New = Path.Combine(JF_ToolsFile.ParsePath_DP(key1), key1New_N);
                foreach (var key2 in AllRenamedParts.Keys)
                {
                    // Self-pairs are skipped, so a file whose tokens name itself triggers no
                    // change_name run.
                    if (String.Compare(key1, key2, ignoreCase: true) != 0)
                    {
                        string key2New_N = JF_ToolsFile.Parse_N_StrRemoveFromEnd(key2, "_cyretix");
                        string key2New = Path.Combine(JF_ToolsFile.ParsePath_DP(key2), key2New_N);

                        foreach (var item in AllRenamedParts[key2])
                        {
                            // The match is on the full path, ignoring case. A bare file name in
                            // the structure file does not match. Each equal token starts one run,
                            // so duplicate tokens repeat the same change.
                            if (String.Compare(item, key1, ignoreCase: true) == 0)
                            {
                                JF_Return_cls localReturn = new JF_Return_cls();
                                //change name ist exklusive nicht-inkrementell
                                //key2—-Datei key2new - datei key1 nach key1new
                                string executeCommand = ProgExec;
                                // Input and output are the same renamed file, so it is rewritten
                                // in place.
                                string Args = $"\"{key2New}\" -o \"{key2New}\"";
                                
                                // Example: "-change_name 4656387-03_cyretix.prt 4656387-03.prt".
                                Args = Args + $" -change_name \"{JF_ToolsFile.ParsePath_NE(key1)}\" \"{JF_ToolsFile.ParsePath_NE(key1New)}\"";

                                logFile.ListOfString_AddString($"arg: {Args}");

                                var info = new ProcessStartInfo(executeCommand, Args);
                                info.UseShellExecute = false;
                                info.CreateNoWindow = false;
                                info.RedirectStandardOutput = true;
                                
                                    try
                                    {
                                        Process process = new Process();
                                        process.StartInfo = info;

                                        process.Start();
                                        string rbOutput = process.StandardOutput.ReadToEnd();
                                        process.WaitForExit();
                                        int rbReturncode = process.ExitCode;
                                        if (rbReturncode != 0)
                                        { localReturn.ErrMsg = $"ExitCode:{process.ExitCode}."; ReturnV = localReturn; }
                                    // Logged for every run that starts, including ones with a
                                    // nonzero exit code.
                                    logFile.ListOfString_AddString($"key1New: {JF_ToolsFile.ParsePath_N(key2New)} changename: {JF_ToolsFile.ParsePath_N(key1)} to {JF_ToolsFile.ParsePath_N(key1New)} ResCode: {process.ExitCode}");
                                    }
                                    catch (Exception ex)
                                    {
                                        localReturn.Ex = ex;
                                        ReturnV = localReturn;
                                    }
                            }
                        }
                    }
                }
            }

            // The log is written only here. An exception thrown outside the try blocks ends the
            // run before this line and loses the log.
            logFile.FileWriteAllText(@"V:\CustomersDataL\SampleCustomer\ExcangeFolder\90-ConvertedToNx-renametest\logile.txt", false);
            // ReturnV stays an OK result unless a rename step failed.
            return ReturnV;
        }
    }
}
