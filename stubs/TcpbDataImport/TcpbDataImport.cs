// Stand-in for Teamcenter's data import utility tcpb_data_import (the attribute sync), which NxDataProcessing_2013_09
// -SubAction AttrSync_Custom01 (and AttrSync_Custom02, without -dataset) starts through -ShellExecProg_AttrSync_DPNE with
//   -u="<user>" -p="<pw>" -g="<group>" -input="<csv>" -update_mode=MatchOnly -log="<log>" -dataset=TypeOnlyEnabled [-nodryrun]
// The input file: first line "#<sep>#" names the field separator, "#..." lines are comments, then the attribute line
// (<object>.<attribute>: ITEM, REV, IRM, BVR or DS1 and Teamcenter's attribute name), its repeat, the types line
// ("STRING 64", "DATE %Y-%m-%d:%H-%M") and the records; a record of empty fields is skipped.
// Teamcenter's database is the one named by the environment variables TCSTUB_DB_PROVIDER and TCSTUB_DB_CONNECTION
// (as for the data_share stand-in; tables PITEM, PITEMREVISION, PWORKSPACEOBJECT, PIMANRELATION, PIMANTYPE, PDATASET,
// PRELEASESTATUS, PRELEASE_STATUS_LIST). Each record names its object by ITEM.item_id and REV.item_revision_id (and
// for DS1 the dataset by DS1.object_name, or with -dataset=TypeOnlyEnabled by DS1.object_type, under DS1.relation).
// MatchOnly: only objects that exist are updated, nothing is created. Written are the attributes the database holds:
// object_name and object_desc of the item, revision or dataset, and a release status (release_status with its
// date_released) on the revision or dataset; an attribute the database has no column for (a form's custom
// attributes, IRM.*, BVR.*) is logged as skipped. Without -nodryrun nothing is written (dry run).
// The log (-log) gets one line a record: "Record <n>: <item>/<rev>[ dataset <name>] - <what was done> - SUCCESS",
// or "... - <reason> - FAILED" for an object that is not in the database. Without a login, input file or database
// it writes the reason to standard error and ends with exit code 1; otherwise it ends with 0.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;

namespace TcpbDataImport
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var options = UtilityArguments.Parse(args);
            string Get(string name) => options.TryGetValue(name, out string v) ? v : "";

            string error = null;
            if (Get("u") == "" || Get("p") == "") { error = "login failed: no user or password given"; }
            else if (Get("input") == "" || !File.Exists(Get("input"))) { error = "input file not found: " + Get("input"); }
            else if (Get("log") == "") { error = "no log file given (-log)"; }
            else if (Environment.GetEnvironmentVariable("TCSTUB_DB_PROVIDER") == null) { error = "no database connection (TCSTUB_DB_PROVIDER)"; }
            if (error != null)
            {
                Console.Error.WriteLine("tcpb_data_import: " + error);
                return 1;
            }
            bool write = options.ContainsKey("nodryrun");
            bool typeOnly = Get("dataset").Equals("TypeOnlyEnabled", StringComparison.OrdinalIgnoreCase);

            var lines = File.ReadAllLines(Get("input"));
            char sep = lines.Length > 0 && lines[0].Length == 3 && lines[0][0] == '#' && lines[0][2] == '#' ? lines[0][1] : ';';
            var body = lines.Skip(1).Where(l => !l.StartsWith("#")).ToList();
            var log = new List<string>
            {
                string.Format("tcpb_data_import {0:yyyy/MM/dd HH:mm:ss} user {1} group {2}", DateTime.Now, Get("u"), Get("g")),
                string.Format("input {0}, update mode {1}, {2}", Get("input"), Get("update_mode"), write ? "nodryrun" : "dry run: nothing is written")
            };
            if (body.Count < 3)
            {
                log.Add("input file has no attribute and type lines");
                File.WriteAllLines(Get("log"), log);
                Console.Error.WriteLine("tcpb_data_import: input file has no attribute and type lines");
                return 1;
            }
            string[] columns = body[0].Split(sep).Select(c => c.Trim()).ToArray();
            string[] types = body[2].Split(sep).Select(c => c.Trim()).ToArray();

            using (var db = TcSiteDatabase.Open())
            {
                int record = 0;
                foreach (string line in body.Skip(3))
                {
                    record++;
                    string[] fields = line.Split(sep);
                    if (fields.All(f => f.Trim() == "")) { continue; }
                    var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    for (int i = 0; i < columns.Length && i < fields.Length; i++)
                    {
                        if (!values.ContainsKey(columns[i])) { values[columns[i]] = fields[i].Trim(); }
                    }
                    string V(string column) => values.TryGetValue(column, out string v) ? v : "";
                    string DateOf(string column)
                    {
                        int i = Array.FindIndex(columns, c => c.Equals(column, StringComparison.OrdinalIgnoreCase));
                        string type = i >= 0 && i < types.Length ? types[i] : "";
                        if (V(column) == "" || !type.StartsWith("DATE ")) { return V(column); }
                        string format = type.Substring(5).Replace("%Y", "yyyy").Replace("%m", "MM").Replace("%d", "dd").Replace("%H", "HH").Replace("%M", "mm").Replace("%S", "ss");
                        return DateTime.ParseExact(V(column), format, CultureInfo.InvariantCulture).ToString("yyyy-MM-dd HH:mm:ss");
                    }

                    string item = V("ITEM.item_id"), rev = V("REV.item_revision_id");
                    string head = string.Format("Record {0}: {1}/{2}", record, item, rev);
                    var itemRow = TcSiteDatabase.Query(db, "SELECT puid FROM PITEM WHERE pitem_id = @p0", item);
                    if (itemRow.Count == 0) { log.Add(head + " - item not found - FAILED"); continue; }
                    var revRow = TcSiteDatabase.Query(db, "SELECT puid FROM PITEMREVISION WHERE ritems_tagu = @p0 AND pitem_revision_id = @p1", itemRow[0][0], rev);
                    if (revRow.Count == 0) { log.Add(head + " - item revision not found - FAILED"); continue; }
                    var targets = new Dictionary<string, string> { { "ITEM", itemRow[0][0] }, { "REV", revRow[0][0] } };

                    if (columns.Any(c => c.StartsWith("DS1.", StringComparison.OrdinalIgnoreCase)))
                    {
                        string sql = "SELECT d.puid, w.pobject_name FROM PIMANRELATION r JOIN PIMANTYPE t ON t.puid = r.rrelation_typeu JOIN PDATASET d ON d.puid = r.rsecondary_objectu " +
                            "JOIN PWORKSPACEOBJECT w ON w.puid = d.puid WHERE r.rprimary_objectu = @p0 AND t.ptype_name = @p1 AND " + (typeOnly ? "w.pobject_type = @p2" : "w.pobject_name = @p2");
                        var dataset = TcSiteDatabase.Query(db, sql, revRow[0][0], V("DS1.relation"), typeOnly ? V("DS1.object_type") : V("DS1.object_name"));
                        if (dataset.Count == 0)
                        {
                            log.Add(string.Format("{0} dataset {1} ({2}, {3}) - dataset not found - FAILED", head, V("DS1.object_name"), V("DS1.object_type"), V("DS1.relation")));
                            continue;
                        }
                        targets["DS1"] = dataset[0][0];
                        head += " dataset " + dataset[0][1];
                    }

                    var done = new List<string>();
                    var skipped = new List<string>();
                    foreach (string column in columns.Distinct(StringComparer.OrdinalIgnoreCase))
                    {
                        int dot = column.IndexOf('.');
                        string target = dot < 0 ? "" : column.Substring(0, dot).ToUpperInvariant(), attribute = column.Substring(dot + 1);
                        if (column.Equals("ITEM.item_id", StringComparison.OrdinalIgnoreCase) || column.Equals("REV.item_revision_id", StringComparison.OrdinalIgnoreCase)
                            || (target == "DS1" && (attribute == "object_type" || attribute == "relation" || (typeOnly ? false : attribute == "object_name")))
                            || attribute == "date_released" || V(column) == "")
                        {
                            continue;
                        }
                        if (!targets.TryGetValue(target, out string puid) || !(attribute == "object_name" || attribute == "object_desc" || attribute == "release_status"))
                        {
                            skipped.Add(column);
                            continue;
                        }
                        if (attribute == "release_status")
                        {
                            string date = DateOf(target + ".date_released");
                            var has = TcSiteDatabase.Query(db, "SELECT s.puid FROM PRELEASE_STATUS_LIST l JOIN PRELEASESTATUS s ON s.puid = l.pvalu_0 WHERE l.puid = @p0 AND s.pname = @p1", puid, V(column));
                            if (has.Count > 0) { done.Add(string.Format("{0} already {1}", target, V(column))); continue; }
                            if (write)
                            {
                                string status = "rs_" + Guid.NewGuid().ToString("N").Substring(0, 12);
                                TcSiteDatabase.Execute(db, "INSERT INTO PRELEASESTATUS (puid, pname, pdate_released) VALUES (@p0, @p1, @p2)", status, V(column), date);
                                string seq = TcSiteDatabase.Query(db, "SELECT COUNT(*) FROM PRELEASE_STATUS_LIST WHERE puid = @p0", puid)[0][0];
                                TcSiteDatabase.Execute(db, "INSERT INTO PRELEASE_STATUS_LIST (puid, pseq, pvalu_0) VALUES (@p0, @p1, @p2)", puid, seq, status);
                            }
                            done.Add(string.Format("{0} status {1} {2}", target, V(column), date));
                        }
                        else
                        {
                            if (write)
                            {
                                TcSiteDatabase.Execute(db, "UPDATE PWORKSPACEOBJECT SET p" + attribute + " = @p0 WHERE puid = @p1", V(column), puid);
                            }
                            done.Add(string.Format("{0}.{1}='{2}'", target, attribute, V(column)));
                        }
                    }
                    log.Add(string.Format("{0} - {1}{2}{3} - SUCCESS", head, write ? "set " : "would set ", done.Count == 0 ? "nothing" : string.Join(", ", done),
                        skipped.Count == 0 ? "" : "; skipped (no such attribute in the database): " + string.Join(", ", skipped)));
                }
            }
            File.WriteAllLines(Get("log"), log);
            Console.WriteLine(string.Join(Environment.NewLine, log));
            return 0;
        }
    }
}
