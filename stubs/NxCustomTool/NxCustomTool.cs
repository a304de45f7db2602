// Stand-in for the customer's NX update tool (the program -NxCustomToolToProcessOneObject_DPNE names) that
// QuaneTo_2012_03 -NxCustomToolExecute starts once per checked-out part: NxCustomTool "<main part>".
// NX parts cannot be had here, so a part is a text file of "key=value" lines, as for the NX CheckBox stand-in
// (stubs/NxCheckBox). The tool loads the main part and its components ("Component.<instance>=<part file>"): a
// component file that is not rooted is looked up in the folders of the load options NX gets through the environment
// variable UGII_LOAD_OPTIONS (lines "Search_Dir = "<dir>"", as the tool's load options template writes them), then
// in the main part's folder. A part that loaded with all its components is upgraded and saved: it gets the next save
// history line (History.<n>, "<n> <date> <time> <os> <user> NX 7.5 (custom upgrade)"). Then it writes ErrorLog.xml
// beside the main part, the log the tool evaluates: one task (date, time, mainpart, errorcount) with an error per
// finding (errorid, decription, a data line per item): "PartLoad" (main part missing or empty) or "CompNotFound"
// (each component not found). Exit code 0 when the part was worked on (its findings are in the log), 1 when the main
// part could not be loaded, 2 when no part was given.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace NxCustomTool
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0 || args[0].Trim('"') == "")
            {
                Console.Error.WriteLine("NX custom tool: the main part is needed");
                return 2;
            }
            string mainPart = Path.GetFullPath(args[0].Trim('"'));
            var errors = new List<KeyValuePair<string, string[]>>();
            List<string> lines = File.Exists(mainPart) ? File.ReadAllLines(mainPart).ToList() : new List<string>();
            if (!lines.Any(l => l.Trim() != ""))
            {
                errors.Add(new KeyValuePair<string, string[]>("PartLoad", new[] { mainPart }));
            }
            else
            {
                var searchDirs = SearchDirs();
                searchDirs.Add(Path.GetDirectoryName(mainPart));
                var notFound = new List<string>();
                foreach (string line in lines.Where(l => l.StartsWith("Component.")))
                {
                    int eq = line.IndexOf('=');
                    string file = line.Substring(eq + 1).Trim();
                    bool found = Path.IsPathRooted(file) ? File.Exists(file) : searchDirs.Any(d => File.Exists(Path.Combine(d, file)));
                    Console.WriteLine("Loading component {0} ({1}): {2}", line.Substring(10, eq - 10).Trim(), file, found ? "loaded" : "not found");
                    if (!found) notFound.Add(line.Substring(10, eq - 10).Trim() + ":" + file);
                }
                if (notFound.Count > 0)
                {
                    errors.Add(new KeyValuePair<string, string[]>("CompNotFound", notFound.ToArray()));
                }
                else
                {
                    int n = lines.Count(l => l.StartsWith("History.")) + 1;
                    lines.Add(string.Format(CultureInfo.InvariantCulture, "History.{0}={0} {1:dd MMM yyyy HH:mm} Linux {2} NX 7.5 (custom upgrade)", n, DateTime.Now, Environment.UserName));
                    File.WriteAllLines(mainPart, lines);
                    Console.WriteLine("Saved {0}", mainPart);
                }
            }
            WriteErrorLog(Path.Combine(Path.GetDirectoryName(mainPart), "ErrorLog.xml"), mainPart, errors);
            return errors.Any(e => e.Key == "PartLoad") ? 1 : 0;
        }

        /// <summary>The search folders of the load options file UGII_LOAD_OPTIONS names (Search_Dir = "&lt;dir&gt;").</summary>
        static List<string> SearchDirs()
        {
            var dirs = new List<string>();
            string options = Environment.GetEnvironmentVariable("UGII_LOAD_OPTIONS");
            if (string.IsNullOrEmpty(options) || !File.Exists(options)) return dirs;
            foreach (string line in File.ReadAllLines(options))
            {
                int eq = line.IndexOf('=');
                if (eq > 0 && line.Substring(0, eq).Trim().Equals("Search_Dir", StringComparison.OrdinalIgnoreCase))
                {
                    dirs.Add(line.Substring(eq + 1).Trim().Trim('"').Replace(@"\\", @"\"));
                }
            }
            return dirs;
        }

        static void WriteErrorLog(string file, string mainPart, List<KeyValuePair<string, string[]>> errors)
        {
            var settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
            using (var w = XmlWriter.Create(file, settings))
            {
                w.WriteStartElement("errorlog");
                w.WriteStartElement("tasks");
                w.WriteStartElement("task");
                w.WriteElementString("date", DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
                w.WriteElementString("time", DateTime.Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture));
                w.WriteElementString("mainpart", mainPart);
                w.WriteElementString("errorcount", errors.Sum(e => e.Value.Length).ToString(CultureInfo.InvariantCulture));
                w.WriteStartElement("errors");
                foreach (var error in errors)
                {
                    w.WriteStartElement("error");
                    w.WriteElementString("errorid", error.Key);
                    w.WriteElementString("decription", error.Key == "PartLoad" ? "Part could not be loaded" : "Component part not found");
                    w.WriteStartElement("datas");
                    foreach (string data in error.Value)
                    {
                        w.WriteElementString("data", data);
                    }
                    w.WriteEndElement();
                    w.WriteEndElement();
                }
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
            }
        }
    }
}
