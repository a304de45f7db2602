// Stand-in for the Teamcenter utility that changes the owner and group of item revisions (CustomCmdTools_2016_04
// -SubAction ChangeOwnerShipIrToI starts it by -ChangeOwnerShipProg_DPNE).
// Called as: change_owner [-cfg=<cfg> -m=items] -i=<input> -o=<log> -r=<repeat file> -u="<user>" -p="<pw>" -g="<group>"
// The input file's first line is the header ("!~ItemID~RevID~Owner~Group": '!' marks it, '~' is the delimiter); each
// further line (lines starting with '#' and empty lines are skipped) is one record, numbered by its line in the file
// (the first record is 0002). For each record it looks the item and revision up in the site's database (provider and
// connection string in the environment variables TCSTUB_DB_PROVIDER and TCSTUB_DB_CONNECTION; Teamcenter's tables
// PITEM, PITEMREVISION, PPOM_USER, PPOM_GROUP, PPOM_APPLICATION_OBJECT), sets the revision's owning user and group and
// writes to the log "(nnnn) ITEM FOUND <id>" or "(nnnn) ITEM NOT FOUND <id>", then "(nnnn) <id> / <rev> REV UPDATED",
// "REV NOT FOUND" or "REV UPDATE Failed"; a failure is followed by its error between two "------" lines.
// Records that failed go to the repeat file. Without a login it writes no log and ends with exit code 1.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;

namespace TcChangeOwner
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var options = UtilityArguments.Parse(args);
            string Get(string name) => options.TryGetValue(name, out string v) ? v : "";

            string error = null;
            if (Get("u") == "" || Get("p") == "") { error = "Login failed: no user or password given"; }
            else if (Get("i") == "" || !File.Exists(Get("i"))) { error = "Input file not found: " + Get("i"); }
            else if (Get("o") == "") { error = "No log file given (-o)"; }
            else if (Environment.GetEnvironmentVariable("TCSTUB_DB_PROVIDER") == null) { error = "No database connection (TCSTUB_DB_PROVIDER)"; }
            if (error != null)
            {
                Console.Error.WriteLine("change_owner: " + error);
                return 1;
            }

            var log = new List<string> { string.Format("change_owner started {0:yyyy/MM/dd HH:mm:ss} by {1}", DateTime.Now, Get("u")) };
            var repeat = new List<string>();
            string[] lines = File.ReadAllLines(Get("i"));
            string[] columns = null;
            using (var db = TcSiteDatabase.Open())
            {
                for (int n = 0; n < lines.Length; n++)
                {
                    string line = lines[n].Trim();
                    if (line == "" || line.StartsWith("#")) { continue; }
                    if (line.StartsWith("!"))
                    {
                        columns = line.TrimStart('!').TrimStart('~').Split('~');
                        continue;
                    }
                    if (columns == null) { continue; }
                    string[] values = line.Split('~');
                    string Value(string column)
                    {
                        int c = Array.IndexOf(columns, column);
                        return c >= 0 && c < values.Length ? values[c] : "";
                    }
                    string record = string.Format("({0:D4})", n + 1);
                    string itemId = Value("ItemID"), rev = Value("RevID");
                    string item = Scalar(db, "SELECT puid FROM PITEM WHERE pitem_id = @p0", itemId);
                    if (item == null)
                    {
                        log.Add(string.Format("{0} ITEM NOT FOUND {1}", record, itemId));
                        Failure(log, "[ITK__GetItemFromAttribute] No item found with the identifier '" + itemId + "'.");
                        repeat.Add(line);
                        continue;
                    }
                    log.Add(string.Format("{0} ITEM FOUND {1}", record, itemId));
                    string revision = Scalar(db, "SELECT puid FROM PITEMREVISION WHERE ritems_tagu = @p0 AND pitem_revision_id = @p1", item, rev);
                    if (revision == null)
                    {
                        log.Add(string.Format("{0} {1} / {2} REV NOT FOUND", record, itemId, rev));
                        Failure(log, "[ITK__GetRevision] No revision '" + rev + "' found of item '" + itemId + "'.");
                        repeat.Add(line);
                        continue;
                    }
                    string user = Scalar(db, "SELECT puid FROM PPOM_USER WHERE puser_id = @p0", Value("Owner"));
                    string group = Scalar(db, "SELECT puid FROM PPOM_GROUP WHERE pname = @p0", Value("Group"));
                    if (user == null || group == null)
                    {
                        log.Add(string.Format("{0} {1} / {2} REV UPDATE Failed", record, itemId, rev));
                        Failure(log, string.Format("[ITK_change_owner 515]: Attempt to alter owner of revision '{0}' of item '{1}' failed: no user '{2}' or group '{3}'.",
                            rev, itemId, Value("Owner"), Value("Group")));
                        repeat.Add(line);
                        continue;
                    }
                    TcSiteDatabase.Execute(db, "UPDATE PPOM_APPLICATION_OBJECT SET rowning_useru = @p0, rowning_groupu = @p1 WHERE puid = @p2", user, group, revision);
                    log.Add(string.Format("{0} {1} / {2} REV UPDATED", record, itemId, rev));
                }
            }
            File.WriteAllLines(Get("o"), log);
            if (Get("r") != "" && repeat.Count > 0)
            {
                File.WriteAllLines(Get("r"), repeat);
            }
            return 0;
        }

        private static void Failure(List<string> log, string message)
        {
            log.Add("------");
            log.Add("ERROR " + message);
            log.Add("------");
        }

        private static string Scalar(DbConnection db, string sql, params string[] values)
        {
            var rows = TcSiteDatabase.Query(db, sql, values);
            return rows.Count == 0 || rows[0][0] == "" ? null : rows[0][0];
        }
    }
}
