// Stand-in for Teamcenter's utility tcxml_export (TcPLMxml_Export_2016_02 -SubAction TcXmlExport starts it by
// -ShellExecProg_DPNE).
// Called as: tcxml_export -item="<id>" [-rev="<rev>"] -low_level -file="<file.tcxml>" -u="<user>" -g="<group>" [-p="<pw>"]
// It exports the item (and the revision, when one is given) as a TCXML file: an Item element and an ItemRevision
// element that refers to it (items_tag="#<elemId>"), and writes the export log beside the file (<file>.log).
// Like the utility it refuses to run without a user, an item or a file, and for an item (or revision) the site's database
// (TCSTUB_DB_PROVIDER, TCSTUB_DB_CONNECTION) does not hold: then it writes the reason to the error output,
// writes no file and ends with exit code 1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace TcXmlExport
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var options = UtilityArguments.Parse(args);
            string Get(string name) => options.TryGetValue(name, out string v) ? v : "";

            string error = null;
            if (Get("u") == "") { error = "Login failed: no user given"; }
            else if (Get("item") == "") { error = "No item given (-item)"; }
            else if (Get("file") == "") { error = "No output file given (-file)"; }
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
            if (error != null)
            {
                Console.Error.WriteLine("tcxml_export: " + error);
                return 1;
            }

            XNamespace ns = "http://www.tcxml.org/Schemas/TCXMLSchema";
            var tcxml = new XElement(ns + "TCXML", new XAttribute("author", Get("u")), new XAttribute("group", Get("g")),
                new XElement(ns + "Item", new XAttribute("elemId", "id1"), new XAttribute("item_id", Get("item"))));
            if (Get("rev") != "")
            {
                tcxml.Add(new XElement(ns + "ItemRevision", new XAttribute("elemId", "id2"), new XAttribute("items_tag", "#id1"),
                    new XAttribute("item_revision_id", Get("rev"))));
            }
            new XDocument(tcxml).Save(Get("file"));
            var log = new List<string>
            {
                string.Format("tcxml_export started {0:yyyy-MM-dd HH:mm:ss}", DateTime.Now),
                string.Format("Exported {0}{1}: {2} objects to {3}", Get("item"), Get("rev") == "" ? "" : "/" + Get("rev"), tcxml.Elements().Count(), Get("file")),
            };
            File.WriteAllLines(Path.ChangeExtension(Get("file"), ".log"), log);
            Console.WriteLine(string.Join(Environment.NewLine, log));
            return 0;
        }
    }
}
