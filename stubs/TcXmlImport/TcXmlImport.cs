// Stand-in for Teamcenter's utility tcxml_import (TcPLMxml_Export_2016_02 -SubAction TcXmlImport starts it by
// -ShellExecProg_DPNE).
// Called as: tcxml_import -low_level -file="<file.tcxml>" -u="<user>" -g="<group>" [-p="<pw>"]
// It imports each object (element with an elemId) of the TCXML file. An object that refers ("#<elemId>") to an object
// the file does not hold cannot be imported. It writes the importer log <file>_importer.log (objects imported and
// failed, and whether the import completed successfully) and the results file <file>_import_results.txt (one line
// "<elemId> <status> <class> <id>" an object; status 0 = imported, 1 = failed). Without a user or a readable file it
// writes the reason to the error output and ends with exit code 1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace TcXmlImport
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var options = UtilityArguments.Parse(args);
            string Get(string name) => options.TryGetValue(name, out string v) ? v : "";

            string error = null;
            if (Get("u") == "") { error = "Login failed: no user given"; }
            else if (!File.Exists(Get("file"))) { error = "TCXML file not found: " + Get("file"); }
            if (error != null)
            {
                Console.Error.WriteLine("tcxml_import: " + error);
                return 1;
            }

            var objects = XDocument.Load(Get("file")).Root.Elements().Where(e => e.Attribute("elemId") != null).ToList();
            var ids = new HashSet<string>(objects.Select(e => e.Attribute("elemId").Value));
            string basePath = Path.Combine(Path.GetDirectoryName(Get("file")), Path.GetFileNameWithoutExtension(Get("file")));
            var results = new List<string> { "# tcxml_import results: elemId status class id" };
            var log = new List<string> { string.Format("tcxml_import started {0:yyyy-MM-dd HH:mm:ss} by {1}", DateTime.Now, Get("u")) };
            int failed = 0;
            foreach (var element in objects)
            {
                string id = string.Join("/", element.Attributes().Where(a => a.Name.LocalName.EndsWith("_id")).Select(a => a.Value));
                var dangling = element.Attributes().Where(a => a.Value.StartsWith("#") && !ids.Contains(a.Value.Substring(1))).Select(a => a.Value).ToList();
                if (dangling.Count == 0)
                {
                    results.Add(string.Format("{0} 0 {1} {2}", element.Attribute("elemId").Value, element.Name.LocalName, id));
                    log.Add(string.Format("Imported {0} {1}", element.Name.LocalName, id));
                }
                else
                {
                    failed++;
                    results.Add(string.Format("{0} 1 {1} {2} reference {3} not found", element.Attribute("elemId").Value, element.Name.LocalName, id, dangling[0]));
                    log.Add(string.Format("ERROR: {0} {1} refers to {2}, which is not in the file", element.Name.LocalName, id, dangling[0]));
                }
            }
            log.Add(string.Format("Number of Objects Imported : {0} of {1}", objects.Count - failed, objects.Count));
            log.Add(string.Format("Number of Objects Import failed : {0} of {1}", failed, objects.Count));
            log.Add(failed == 0 ? "The import operation is completed successfully." : "The import operation is completed with errors.");
            File.WriteAllLines(basePath + "_importer.log", log);
            File.WriteAllLines(basePath + "_import_results.txt", results);
            Console.WriteLine(string.Join(Environment.NewLine, log));
            return 0;
        }
    }
}
