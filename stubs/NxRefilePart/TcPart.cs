// Stand-in for NX's refile_part.exe and part_utility.exe: the run on a Teamcenter part (see NxRefilePart.cs and
// ../NxPartUtility/NxPartUtility.cs). The two programs write the same logs with their own wording.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace NxRefilePart
{
    /// <summary>
    /// Unlike the NX programs, which load, update and save parts through the Teamcenter
    /// Integration, this stub finds each part as a file in the NXSTUB_TC_DB_DP folder, appends a
    /// text stamp line to it and only writes the syslog lines NX would; the syslog header is always
    /// the same fixed text, not that of the running installation, and any missing master gets the
    /// same error code.
    /// </summary>
    public static class TcPart
    {
        const string MasterType = "\"UG master part file\"";
        const string NonMasterType = "\"UG part file\"";

        static string Value(string[] args, string name)
        {
            string arg = args.LastOrDefault(a => a.StartsWith(name + "="));
            return arg == null ? "" : arg.Substring(name.Length + 1).Trim('"');
        }

        /// <summary>The wording of a program's log: refile_part's or part_utility's.</summary>
        public class Wording
        {
            public string Program, Operation, Succeeded, Failed, FailedLog;
        }

        public static readonly Wording RefilePart = new Wording { Program = "refile_part.exe", Operation = "_Refiling: ", Succeeded = "Successfully refiled ", Failed = "Failed to refile ", FailedLog = "refile_part_RefileFailed.log" };
        public static readonly Wording PartUtility = new Wording { Program = "part_utility.exe", Operation = "_Part Utility operation: ", Succeeded = "Part Utility operation succeed for ", Failed = "Part Utility operation failed for ", FailedLog = "part_utility_NxPartUtilFailed.log" };

        public static int Refile(string[] args)
        {
            return Run(args, RefilePart);
        }

        public static int Run(string[] args, Wording w)
        {
            string part = Value(args, "-part");
            string itemRev = part.StartsWith("@DB/") ? part.Substring(4) : part;
            string[] ir = itemRev.Split('/');
            string item = ir[0], rev = ir.Length > 1 ? ir[1] : "";
            bool nonMasters = Value(args, "-non_masters").Equals("yes", StringComparison.OrdinalIgnoreCase);
            string db = Environment.GetEnvironmentVariable("NXSTUB_TC_DB_DP") ?? "";
            string tmp = Environment.GetEnvironmentVariable("UGII_TMP_DIR") ?? Directory.GetCurrentDirectory();
            Directory.CreateDirectory(tmp);

            var log = new List<string> { w.Program + " " + string.Join(" ", args.Where(a => !a.StartsWith("-p=") && !a.StartsWith("-pf="))) };
            var syslog = new List<string>
            {
                "NX 12.0.2.9 see https://example.invalid for details. Maintenance Pack",
                "UGII_PRODUCT_NAME NX",
                "UGII_FULL_VERSION v12.0.2.9",
                "UGII_MAJOR_VERSION 12",
                "Teamcenter Integration: Version: 12.2",
                "Teamcenter Integration Load Options Are:",
                "  Load components: As saved"
            };

            string master = Path.Combine(db, string.Format("{0}_{1}.prt", item, rev));
            string masterSpec = string.Format("%UGMGR=V2.0 PN={0} PRN={1} AT={2}", item, rev, MasterType);
            syslog.Add(string.Format("Loading \"{0}\"", masterSpec));
            int exitCode = 0;
            if (!File.Exists(master))
            {
                syslog.Add("*** EXCEPTION: Error code 641009 in line 388 of ugmgr_part.c at " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                syslog.Add("+++ Failed to load part " + itemRev);
                log.Add(string.Format("{0}{1}, Type: master. Failed.", w.Operation, itemRev));
                log.Add(w.Failed + part);
                log.Add(string.Format("Error explanation: Part {0} was not found in the database", itemRev));
                File.AppendAllLines(Path.Combine(tmp, w.FailedLog), new[] { "@DB/" + itemRev, "ERR.Code: 641009 Part not found in the database", "" });
                exitCode = 1;
            }
            else
            {
                RefileDataset(master, masterSpec, true, syslog);
                log.Add(string.Format("{0}{1}, Type: master. Done.", w.Operation, itemRev));
                if (nonMasters)
                {
                    foreach (string dataset in Directory.GetFiles(db, string.Format("{0}_{1}#*.prt", item, rev)).OrderBy(f => f))
                    {
                        string name = Path.GetFileNameWithoutExtension(dataset).Substring(item.Length + rev.Length + 2);
                        string spec = string.Format("%UGMGR=V2.0 PN={0} PRN={1} AT={2} AN={3}", item, rev, NonMasterType, name);
                        syslog.Add("Teamcenter Integration Load Options Are:");
                        syslog.Add(string.Format("Loading \"{0}\"", spec));
                        RefileDataset(dataset, spec, false, syslog);
                        log.Add(string.Format("|{0}{1}, Type: specification. Done.", w.Operation, name));
                    }
                }
                log.Add(w.Succeeded + part);
            }
            syslog.Add("End Of session");

            File.WriteAllLines(Path.Combine(tmp, string.Format("{0}_{1}_{2}.syslog", Path.GetFileNameWithoutExtension(w.Program), item, rev)), syslog);
            foreach (string line in log)
            {
                Console.WriteLine(line);
            }
            return exitCode;
        }

        static void RefileDataset(string file, string spec, bool display, List<string> syslog)
        {
            File.AppendAllText(file, string.Format("{0}refiled {1:yyyy-MM-dd HH:mm:ss}{0}", Environment.NewLine, DateTime.Now));
            syslog.Add("Loaded and updated part " + spec);
            syslog.Add("CONTEXT: Displaying Part " + spec);
            if (display)
            {
                syslog.Add("Loaded and displayed " + spec);
            }
            syslog.Add("Completed save of " + spec);
            syslog.Add("CONTEXT: Undisplaying Part " + spec);
            syslog.Add("Closing/deleting " + spec);
        }
    }
}
