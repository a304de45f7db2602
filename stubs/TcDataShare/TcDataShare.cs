// Stand-in for Teamcenter Multi-Site's utility data_share (TcMultiSite_2012_02 -SubAction DataShare starts it by
// -ShellExecProg_DPNE), together with the importing site's IDSM server that takes what it sends.
// Called as: data_share [-f=send -site=<target>] -report="<report>" -filename="<input list>" -u="<user>" -p="<pw>" -g="<group>"
//            [-owning_user="<user>"]
// The input list holds one item id (or item id/revision) a line. For each it looks the item up in the site's database
// (provider and connection string in the environment variables TCSTUB_DB_PROVIDER and TCSTUB_DB_CONNECTION; the
// tables are Teamcenter's: PITEM, PITEMREVISION, PWORKSPACEOBJECT, PIMANRELATION, PDATASET, PREF_LIST_0, PIMANFILE,
// PIMANVOLUME) and writes the report line "<id> <name> SUCCESS", or "<id> not found FAILED".
// Like the utility it writes its export log data_share_<time>.log and its syslog into TC_TMP_DIR: one line
// "- exported <puid>, <id> <name> (<class>Impl)" per object sent (the item, its revisions, their datasets).
// The importing site fetches each dataset's files from the volume: the import log idsm_<time>.log, written into the
// folder named by TCSTUB_IDSM_LOG_DP, holds "- imported <puid>, <id> <name> (<class>Impl)" for each object taken, and
// "- failed ..." for a dataset one of whose files is not in the volume.
// Without a login (user and password) it logs the reason, writes no report and ends with exit code 1.
using System;
using System.Collections.Generic;
using System.IO;

namespace TcDataShare
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var options = UtilityArguments.Parse(args);
            string Get(string name) => options.TryGetValue(name, out string v) ? v : "";

            string tmp = Environment.GetEnvironmentVariable("TC_TMP_DIR") ?? Directory.GetCurrentDirectory();
            string stamp = DateTime.Now.ToString("yyyyMMdd_HHmmss_fff");
            var syslog = new List<string> { string.Format("data_share started {0:yyyy/MM/dd HH:mm:ss} by {1}", DateTime.Now, Get("u")) };
            string error = null;
            if (Get("u") == "" || Get("p") == "") { error = "Login failed: no user or password given"; }
            else if (Get("filename") == "" || !File.Exists(Get("filename"))) { error = "Input file not found: " + Get("filename"); }
            else if (Get("report") == "") { error = "No report file given (-report)"; }
            else if (Environment.GetEnvironmentVariable("TCSTUB_DB_PROVIDER") == null) { error = "No database connection (TCSTUB_DB_PROVIDER)"; }
            if (error != null)
            {
                syslog.Add("ERROR: " + error);
                Console.Error.WriteLine("data_share: " + error);
                File.WriteAllLines(Path.Combine(tmp, "data_share_" + stamp + ".syslog"), syslog);
                return 1;
            }

            var report = new List<string>();
            var exported = new List<string>();
            var imported = new List<string>();
            using (var db = TcSiteDatabase.Open())
            {
                foreach (string line in File.ReadAllLines(Get("filename")))
                {
                    string id = line.Trim();
                    if (id == "") { continue; }
                    string itemId = id.Split('/')[0];
                    string rev = id.Contains("/") ? id.Substring(id.IndexOf('/') + 1) : null;
                    var item = TcSiteDatabase.Query(db, "SELECT i.puid, w.pobject_name FROM PITEM i JOIN PWORKSPACEOBJECT w ON w.puid = i.puid WHERE i.pitem_id = @p0", itemId);
                    if (item.Count == 0)
                    {
                        report.Add(string.Format("{0,-30} not found FAILED", id));
                        syslog.Add("Item " + id + " not found in the local database");
                        continue;
                    }
                    string time = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                    Send(exported, imported, time, item[0][0], itemId + " " + item[0][1], "Item", true);
                    foreach (var ir in TcSiteDatabase.Query(db, "SELECT r.puid, r.pitem_revision_id, w.pobject_name FROM PITEMREVISION r JOIN PWORKSPACEOBJECT w ON w.puid = r.puid WHERE r.ritems_tagu = @p0", item[0][0]))
                    {
                        if (rev != null && !rev.Equals(ir[1])) { continue; }
                        Send(exported, imported, time, ir[0], itemId + "/" + ir[1] + " " + ir[2], "ItemRevision", true);
                        foreach (var ds in TcSiteDatabase.Query(db, "SELECT d.puid, w.pobject_name FROM PIMANRELATION r JOIN PDATASET d ON d.puid = r.rsecondary_objectu JOIN PWORKSPACEOBJECT w ON w.puid = d.puid WHERE r.rprimary_objectu = @p0", ir[0]))
                        {
                            string missing = null;
                            foreach (var file in TcSiteDatabase.Query(db, "SELECT v.punix_path_name, f.psd_path_name, f.pfile_name FROM PREF_LIST_0 l JOIN PIMANFILE f ON f.puid = l.pvalu_0 JOIN PIMANVOLUME v ON v.puid = f.rvolume_tagu WHERE l.puid = @p0", ds[0]))
                            {
                                string file_DPNE = Path.Combine(file[0], file[1], file[2]);
                                if (!File.Exists(file_DPNE)) { missing = file_DPNE; }
                            }
                            Send(exported, imported, time, ds[0], ds[1], "Dataset", missing == null);
                            if (missing != null)
                            {
                                imported.Add(string.Format("{0} - failed {1}, {2} (DatasetImpl): file {3} not found in volume", time, ds[0], ds[1], missing));
                            }
                        }
                    }
                    report.Add(string.Format("{0,-30} {1} SUCCESS", id, item[0][1]));
                }
            }
            File.WriteAllLines(Get("report"), report);
            File.WriteAllLines(Path.Combine(tmp, "data_share_" + stamp + ".log"), exported);
            string idsm_DP = Environment.GetEnvironmentVariable("TCSTUB_IDSM_LOG_DP");
            if (!string.IsNullOrEmpty(idsm_DP) && imported.Count > 0)
            {
                Directory.CreateDirectory(idsm_DP);
                File.WriteAllLines(Path.Combine(idsm_DP, "idsm_" + stamp + ".log"), imported);
            }
            syslog.Add(string.Format("{0} objects sent to site {1}", exported.Count, Get("site")));
            File.WriteAllLines(Path.Combine(tmp, "data_share_" + stamp + ".syslog"), syslog);
            Console.WriteLine(string.Join(Environment.NewLine, report));
            return 0;
        }

        private static void Send(List<string> exported, List<string> imported, string time, string puid, string text, string type, bool taken)
        {
            exported.Add(string.Format("{0} - exported {1}, {2} ({3}Impl)", time, puid, text, type));
            if (taken)
            {
                imported.Add(string.Format("{0} - imported {1}, {2} ({3}Impl)", time, puid, text, type));
            }
        }
    }
}
