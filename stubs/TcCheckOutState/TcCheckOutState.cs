// Stand-in for the Teamcenter utility that lists and sets check-out states, which NXUpdateStructure_2018_12
// -SubAction UpdateStructure starts from the job server's scripts folder (-ShellExecProg_DPNE, relative to
// Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts) with -u= -p=|-pf= -g= -r= and
//   -Action="ListOnly" -Object="<@DB/item or CLI name>" -ObjectTypes=* -SubObjects=All
//           -coStatusSaveOutputFile="<out>" -coStatusReportFile="<report>" -log="<log>"
//   -Action="RestoreCheckoutState" -coStatusRestoreInputFile="<in>" -onlyIfCoUserNotLoggedin=yes|no
//           -coStatusReportFile="<report>" -log="<log>"
// An object is named by its CLI name: @DB/<item>, @DB/<item>/<rev>, @DB/<item>/<rev>/<type or master>/<dataset name>
// or @DB/<item>/<rev>/BOMView Revision/<name> (the revision's BOM view revision). State lines, in the output file and
// in the report, are "<CLI name>;<1 checked out|0 not>;<user>;<reason>". ListOnly writes the state of the object and,
// with -SubObjects=All, of everything under it (revisions, their datasets and BOM view revisions); the report gets
// the same lines. RestoreCheckoutState takes lines of that form: 1 checks the object out to the user with the reason
// (a check-out of another user is transferred), 0 checks it in; the report gets the state of each object afterwards.
// Teamcenter's database is the one named by TCSTUB_DB_PROVIDER and TCSTUB_DB_CONNECTION (as for the data_share
// stand-in: PITEM, PITEMREVISION, PWORKSPACEOBJECT, PIMANRELATION, PDATASET, PSTRUCTURE_REVISIONS, PPOM_USER); the
// check-outs are ImanReservation rows, table PIMANRESERVATION (reserved object, user, reason), made when missing.
// No other Teamcenter session exists here, so -onlyIfCoUserNotLoggedin never holds a transfer back.
// An object or user that is not in the database gets an "ERROR: ..." line in the log (which the tool reads).
// Without a login, an action it knows or its files it writes the reason to standard error and ends with 1.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;

namespace TcCheckOutState
{
    public static class Program
    {
        static DbConnection Db;

        public static int Main(string[] args)
        {
            var options = UtilityArguments.Parse(args);
            string Get(string name) => options.TryGetValue(name, out string v) ? v : "";

            string action = Get("Action"), error = null;
            if (Get("u") == "" || (Get("p") == "" && Get("pf") == "")) { error = "login failed: no user or password given"; }
            else if (Get("log") == "" || Get("coStatusReportFile") == "") { error = "-log and -coStatusReportFile are needed"; }
            else if (action == "ListOnly" && (Get("Object") == "" || Get("coStatusSaveOutputFile") == "")) { error = "ListOnly needs -Object and -coStatusSaveOutputFile"; }
            else if (action == "RestoreCheckoutState" && !File.Exists(Get("coStatusRestoreInputFile"))) { error = "input file not found: " + Get("coStatusRestoreInputFile"); }
            else if (action != "ListOnly" && action != "RestoreCheckoutState") { error = "unknown action: " + action; }
            else if (Environment.GetEnvironmentVariable("TCSTUB_DB_PROVIDER") == null) { error = "no database connection (TCSTUB_DB_PROVIDER)"; }
            if (error != null)
            {
                Console.Error.WriteLine("tc_co_state: " + error);
                return 1;
            }

            var log = new List<string> { string.Format("{0:yyyy/MM/dd HH:mm:ss} {1} user {2} group {3} role {4}", DateTime.Now, action, Get("u"), Get("g"), Get("r")) };
            var report = new List<string>();
            using (Db = TcSiteDatabase.Open())
            {
                Execute("CREATE TABLE IF NOT EXISTS PIMANRESERVATION (puid TEXT PRIMARY KEY, rreserved_objectu TEXT, ruseru TEXT, preason TEXT)");
                if (action == "ListOnly")
                {
                    var objects = Resolve(Get("Object"));
                    if (objects.Count == 0) { log.Add("ERROR: object " + Get("Object") + " not found"); }
                    if (objects.Count > 0 && Get("SubObjects").Equals("All", StringComparison.OrdinalIgnoreCase))
                    {
                        objects.AddRange(SubObjects(objects[0]));
                    }
                    foreach (var obj in objects)
                    {
                        report.Add(StateLine(obj[0], obj[1]));
                    }
                    log.Add(string.Format("{0} object(s) listed", report.Count));
                    File.WriteAllLines(Get("coStatusSaveOutputFile"), report);
                }
                else
                {
                    foreach (string line in File.ReadAllLines(Get("coStatusRestoreInputFile")).Where(l => l.Trim() != ""))
                    {
                        string[] fields = line.Split(';');
                        string cliName = fields[0], flag = fields.Length > 1 ? fields[1] : "0";
                        string user = fields.Length > 2 ? fields[2] : "", reason = fields.Length > 3 ? fields[3] : "";
                        var obj = Resolve(cliName).FirstOrDefault();
                        if (obj == null) { log.Add("ERROR: object " + cliName + " not found"); continue; }
                        var holder = Query("SELECT u.puser_id FROM PIMANRESERVATION r JOIN PPOM_USER u ON u.puid = r.ruseru WHERE r.rreserved_objectu = @p0", obj[1]);
                        if (flag == "1")
                        {
                            var userRow = Query("SELECT puid FROM PPOM_USER WHERE puser_id = @p0", user);
                            if (userRow.Count == 0) { log.Add("ERROR: user " + user + " not found, " + cliName + " not checked out"); report.Add(StateLine(cliName, obj[1])); continue; }
                            Execute("DELETE FROM PIMANRESERVATION WHERE rreserved_objectu = @p0", obj[1]);
                            Execute("INSERT INTO PIMANRESERVATION (puid, rreserved_objectu, ruseru, preason) VALUES (@p0, @p1, @p2, @p3)",
                                "res_" + Guid.NewGuid().ToString("N").Substring(0, 12), obj[1], userRow[0][0], reason);
                            log.Add(holder.Count == 0 ? string.Format("{0} checked out to {1}", cliName, user)
                                : string.Format("{0} check-out transferred from {1} to {2} (not logged in)", cliName, holder[0][0], user));
                        }
                        else
                        {
                            Execute("DELETE FROM PIMANRESERVATION WHERE rreserved_objectu = @p0", obj[1]);
                            log.Add(holder.Count == 0 ? cliName + " was not checked out" : string.Format("{0} checked in (was checked out to {1})", cliName, holder[0][0]));
                        }
                        report.Add(StateLine(cliName, obj[1]));
                    }
                }
            }
            File.WriteAllLines(Get("coStatusReportFile"), report);
            File.WriteAllLines(Get("log"), log);
            Console.WriteLine(string.Join(Environment.NewLine, log));
            return 0;
        }

        /// <summary>The object a CLI name names: its CLI name and puid (none when it is not in the database).</summary>
        static List<string[]> Resolve(string cliName)
        {
            var found = new List<string[]>();
            string[] parts = cliName.StartsWith("@DB/") ? cliName.Substring(4).Split(new[] { '/' }, 4) : new string[0];
            if (parts.Length == 0) { return found; }
            var item = Query("SELECT puid FROM PITEM WHERE pitem_id = @p0", parts[0]);
            if (item.Count == 0) { return found; }
            if (parts.Length == 1) { found.Add(new[] { cliName, item[0][0] }); return found; }
            var rev = Query("SELECT puid FROM PITEMREVISION WHERE ritems_tagu = @p0 AND pitem_revision_id = @p1", item[0][0], parts[1]);
            if (rev.Count == 0) { return found; }
            if (parts.Length == 2) { found.Add(new[] { cliName, rev[0][0] }); return found; }
            if (parts.Length < 4) { return found; }
            if (parts[2].Equals("BOMView Revision", StringComparison.OrdinalIgnoreCase))
            {
                var bvr = Query("SELECT pvalu_0 FROM PSTRUCTURE_REVISIONS WHERE puid = @p0", rev[0][0]);
                if (bvr.Count > 0) { found.Add(new[] { cliName, bvr[0][0] }); }
                return found;
            }
            string type = parts[2].Equals("master", StringComparison.OrdinalIgnoreCase) ? "UGMASTER" : parts[2];
            var dataset = Query("SELECT d.puid FROM PIMANRELATION r JOIN PDATASET d ON d.puid = r.rsecondary_objectu JOIN PWORKSPACEOBJECT w ON w.puid = d.puid " +
                "WHERE r.rprimary_objectu = @p0 AND w.pobject_type = @p1 AND w.pobject_name = @p2", rev[0][0], type, parts[3]);
            if (dataset.Count > 0) { found.Add(new[] { cliName, dataset[0][0] }); }
            return found;
        }

        /// <summary>Everything under an item or revision: revisions, their datasets and BOM view revisions.</summary>
        static List<string[]> SubObjects(string[] obj)
        {
            var found = new List<string[]>();
            string[] parts = obj[0].Substring(4).Split('/');
            var revisions = parts.Length == 1
                ? Query("SELECT puid, pitem_revision_id FROM PITEMREVISION WHERE ritems_tagu = @p0", obj[1])
                : parts.Length == 2 ? new List<string[]> { new[] { obj[1], parts[1] } } : new List<string[]>();
            foreach (var rev in revisions)
            {
                string revName = "@DB/" + parts[0] + "/" + rev[1];
                if (parts.Length == 1) { found.Add(new[] { revName, rev[0] }); }
                foreach (var ds in Query("SELECT d.puid, w.pobject_type, w.pobject_name FROM PIMANRELATION r JOIN PDATASET d ON d.puid = r.rsecondary_objectu " +
                    "JOIN PWORKSPACEOBJECT w ON w.puid = d.puid WHERE r.rprimary_objectu = @p0", rev[0]))
                {
                    found.Add(new[] { revName + "/" + ds[1] + "/" + ds[2], ds[0] });
                }
                foreach (var bvr in Query("SELECT pvalu_0 FROM PSTRUCTURE_REVISIONS WHERE puid = @p0", rev[0]))
                {
                    found.Add(new[] { revName + "/BOMView Revision/" + parts[0] + "/" + rev[1] + "-view", bvr[0] });
                }
            }
            return found;
        }

        static string StateLine(string cliName, string puid)
        {
            var holder = Query("SELECT u.puser_id, r.preason FROM PIMANRESERVATION r JOIN PPOM_USER u ON u.puid = r.ruseru WHERE r.rreserved_objectu = @p0", puid);
            return holder.Count == 0 ? cliName + ";0;;" : string.Format("{0};1;{1};{2}", cliName, holder[0][0], holder[0][1]);
        }

        static List<string[]> Query(string sql, params string[] p) => TcSiteDatabase.Query(Db, sql, p);

        static void Execute(string sql, params string[] p) => TcSiteDatabase.Execute(Db, sql, p);
    }
}
