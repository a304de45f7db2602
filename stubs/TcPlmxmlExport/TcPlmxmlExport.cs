// Stand-in for Teamcenter's utility plmxml_export.exe (TcPLMxml_Export_2016_02 -SubAction EXPORT starts it by -ShellExecProg_DPNE).
// Called as: plmxml_export -item="<id>" -rev="<rev>" -transfermode="<mode>" -export_bom="yes|no" -rev_rule="<rule>"
//            -xml_file="<file.xml>" -log="<log>" [more options] -u="<user>" -p="<password>" | -pf="<file>" -g="<group>"
// It exports the item (and the revision, when one is given) as a PLM XML file (Product and ProductRevision, written with
// the transfer mode and revision rule it was given) and writes the export log. Like the utility it refuses to run without
// a login (user and password or password file), without an item, or without a transfer mode, and for an item (or
// revision) the site's database (TCSTUB_DB_PROVIDER, TCSTUB_DB_CONNECTION) does not hold: then it writes the
// reason to the log and to the error output, writes no XML file and ends with exit code 1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;

namespace TcPlmxmlExport
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var options = UtilityArguments.Parse(args);
            string Get(string name) => options.TryGetValue(name, out string v) ? v : "";

            var log = new List<string> { string.Format("plmxml_export started {0:yyyy-MM-dd HH:mm:ss}", DateTime.Now) };
            string error = null;
            if (Get("u") == "" || (Get("p") == "" && Get("pf") == "")) { error = "Login failed: no user or password given"; }
            else if (Get("item") == "") { error = "No item given (-item)"; }
            else if (Get("transfermode") == "") { error = "No transfer mode given (-transfermode)"; }
            else if (Get("xml_file") == "") { error = "No output file given (-xml_file)"; }
            else
            {
                using (var db = TcSiteDatabase.Open())
                {
                    if (TcSiteDatabase.ItemOrRevision(db, Get("item"), Get("rev")) == null)
                    {
                        error = string.Format("Item {0}{1} not found", Get("item"), Get("rev") == "" ? "" : "/" + Get("rev"));
                    }
                }
            }

            if (error == null)
            {
                string xml = string.Format(
                    "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<PLMXML xmlns=\"http://www.plmxml.org/Schemas/PLMXMLSchema\" author=\"{0}\" date=\"{1:yyyy-MM-dd}\">\r\n" +
                    "  <Header transferContext=\"{2}\" revisionRule=\"{3}\" exportBom=\"{4}\" />\r\n" +
                    "  <Product id=\"id1\" productId=\"{5}\" />\r\n" +
                    (Get("rev") == "" ? "" : "  <ProductRevision id=\"id2\" masterRef=\"#id1\" revision=\"{6}\" group=\"{7}\" />\r\n") + "</PLMXML>\r\n",
                    Esc(Get("u")), DateTime.Now, Esc(Get("transfermode")), Esc(Get("rev_rule")), Esc(Get("export_bom")), Esc(Get("item")), Esc(Get("rev")), Esc(Get("g")));
                File.WriteAllText(Get("xml_file"), xml);
                log.Add(string.Format("Exported {0}{1} to {2}", Get("item"), Get("rev") == "" ? "" : "/" + Get("rev"), Get("xml_file")));
                log.Add("plmxml_export finished: OK");
            }
            else
            {
                log.Add("ERROR: " + error);
                Console.Error.WriteLine("plmxml_export: " + error);
            }
            if (Get("log") != "")
            {
                File.WriteAllLines(Get("log"), log);
            }
            Console.WriteLine(string.Join(Environment.NewLine, log));
            return error == null ? 0 : 1;
        }

        private static string Esc(string text) => SecurityElement.Escape(text);
    }
}
