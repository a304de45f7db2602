// Stand-in for the Teamcenter utility that sets a release status on an item revision (TCTools_2019_07 -SubAction SetStatus
// starts it once per object by -ShellExecProg_DPNE; its own extra options come through -ShellExecArguments).
// Called as: tc_set_status -item="<id>" -rev="<rev>" [-transfermode=...] [-status="<status>"] -u="<user>" -p="<pw>" | -pf="<file>" -g="<group>"
// It sets the status (default "Released") on the item revision in the site's database (TCSTUB_DB_PROVIDER,
// TCSTUB_DB_CONNECTION: a PRELEASESTATUS row in the revision's PRELEASE_STATUS_LIST) and appends
// "<item>/<rev>;<status>;<user>;<group>" to set_status.log in the Teamcenter temp folder (TC_TMP_DIR, which the tool
// points at the object's folder). Without a login (user and password or password file), without item and revision,
// or for an item revision the database does not hold, it sets nothing and ends with exit code 1, as the utility does.
using System;
using System.Collections.Generic;
using System.IO;

namespace TcSetStatus
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var options = UtilityArguments.Parse(args);
            string Get(string name) => options.TryGetValue(name, out string v) ? v : "";

            if (Get("u") == "" || (Get("p") == "" && Get("pf") == ""))
            {
                Console.Error.WriteLine("tc_set_status: login failed: no user or password given");
                return 1;
            }
            if (Get("item") == "" || Get("rev") == "")
            {
                Console.Error.WriteLine("tc_set_status: no item revision given (-item, -rev)");
                return 1;
            }
            string status = Get("status") == "" ? "Released" : Get("status");
            using (var db = TcSiteDatabase.Open())
            {
                string revision = TcSiteDatabase.ItemOrRevision(db, Get("item"), Get("rev"));
                if (revision == null)
                {
                    Console.Error.WriteLine("tc_set_status: item revision {0}/{1} not found", Get("item"), Get("rev"));
                    return 1;
                }
                string statusPuid = "rs" + Guid.NewGuid().ToString("N");
                string seq = TcSiteDatabase.Query(db, "SELECT COUNT(*) FROM PRELEASE_STATUS_LIST WHERE puid = @p0", revision)[0][0];
                TcSiteDatabase.Execute(db, "INSERT INTO PRELEASESTATUS (puid, pname, pdate_released) VALUES (@p0, @p1, @p2)", statusPuid, status, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                TcSiteDatabase.Execute(db, "INSERT INTO PRELEASE_STATUS_LIST (puid, pseq, pvalu_0) VALUES (@p0, @p1, @p2)", revision, seq, statusPuid);
            }
            string line = string.Format("{0}/{1};{2};{3};{4}", Get("item"), Get("rev"), status, Get("u"), Get("g"));
            string dir = Environment.GetEnvironmentVariable("TC_TMP_DIR");
            if (string.IsNullOrEmpty(dir)) { dir = Directory.GetCurrentDirectory(); }
            File.AppendAllText(Path.Combine(dir, "set_status.log"), line + Environment.NewLine);
            Console.WriteLine("Status set: " + line);
            return 0;
        }
    }
}
