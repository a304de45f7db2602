// Stand-in for Siemens NX CheckBox (NxCheckBox_64_xx.exe), which CBTools_2012_05 (-SubAction CBExtractExecute) finds
// in the CheckBox bin folder of the job server's settings (-NXCB_exe_NE), copies to BinL and starts (or starts as the
// start script -NXCB_CustomStart_cmd_NE, when one is found under the job folder) with:
//   -partList="<01-NXCBInputList.txt>" -log="<02-NXCBLog.txt>" -result="<03-NXCBResult.csv>" -outdir="<dir>"
//   <-NXCB_JobParaBase> [<-NXCB_JobParaCgm> -ExtractCGM_toDir="<dir>"]
// NX parts cannot be had here, so a part is a text file of "key=value" lines: the part named "@DB/<item>/<rev>" is
// <parts dir>/<item>_<rev>.prt (the parts dir is given by -partsdir=<dir> among the base parameters), a part named by a
// path is that file. Keys: Units, Description, NXRelease, Volume, Bodies, ATTR.<titel> (a part attribute),
// History.<n> (line n, 1 to 15, of the part's save history as NX prints it, e.g. "2 12 Jul 2007 11:59 NT Intel user NX 4.0.3.3"),
// Sheet.<name> (a drawing sheet: "LINE x1 y1 x2 y2" items separated by ';', in mm), Error.<section> (the section
// PL, UF, PH, MD, AS, DR, EN or CGM fails with this message), Component.<instance> (a component of the assembly, level 1:
// its part file; its handle is made from the instance name, so it is the same in each extraction).
// For each part of the list it writes what NX CheckBox writes: the part's sections in the log ("Loading part", the
// name NX loaded it under, then per section its start line and its end line, or the error line of a failed section),
// the CheckBox XML (<outdir>/<item>_<rev>.xml, with the times it loaded, updated and extracted the part) and the
// NX syslog named in it, a CGM file per sheet (<xml name>_<sheet>.cgm, holding the sheet's items) when CGM output
// is asked for, and a line "<part>;<code>;<message>;<xml file>" in the result file. A part that cannot be loaded
// gets the load error in the log, code 1 in the result file and no XML. Exit code 0 when the list was worked
// through (the parts' results are in the result file), 2 when the call lacks a needed parameter.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace NxCheckBox
{
    public static class Program
    {
        static readonly string[][] Sections =
        {
            new[] { "UF", "Update: All Features", "Update: All Features ---> passed" },
            new[] { "PH", "Part Header Section", "Part Header Section --> passed" },
            new[] { "MD", "Check_Model Section", "Check_Model Section --> passed" },
            new[] { "AS", "Check_Assembly Section", "Check_Assembly Section --> passed" },
            new[] { "DR", "Check_Drawing Section", "Check_Drawing Section --> passed" },
            new[] { "EN", "Check_Entities Section", "Check_Entities Section --> passed" },
        };

        public static int Main(string[] args)
        {
            var options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string arg in args)
            {
                int eq = arg.IndexOf('=');
                if (arg.StartsWith("-") && eq > 0)
                {
                    options[arg.Substring(1, eq - 1)] = arg.Substring(eq + 1).Trim('"');
                }
            }
            string partList = Get(options, "partList"), log = Get(options, "log"), result = Get(options, "result");
            string outDir = Get(options, "outdir"), partsDir = Get(options, "partsdir"), cgmDir = Get(options, "ExtractCGM_toDir");
            if (partList == "" || log == "" || result == "" || outDir == "" || !File.Exists(partList))
            {
                Console.Error.WriteLine("NX CheckBox: -partList (an existing file), -log, -result and -outdir are needed");
                return 2;
            }
            Directory.CreateDirectory(outDir);

            var logLines = new List<string> { "NX CheckBox (stand-in) " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) };
            var resultLines = new List<string> { "ObjectCli;ResultCode;ResultMsg;CBxml" };
            foreach (string part in File.ReadAllLines(partList).Select(l => l.Trim()).Where(l => l != ""))
            {
                string baseName = BaseName(part);
                string partFile = part.StartsWith("@") ? Path.Combine(partsDir, baseName + ".prt") : part;
                logLines.Add("Loading part " + part);
                if (!File.Exists(partFile))
                {
                    logLines.Add(string.Format("*** ERROR: cannot load part {0} -> in line 1 (File not found: {1})", part, partFile));
                    resultLines.Add(part + ";1;ERR:Part not loaded;");
                    continue;
                }
                var times = new Dictionary<string, string> { { "StartLoadPartDateTime", Now() } };
                var data = ReadPart(partFile);
                times["EndLoadPartDateTime"] = Now();
                string error;
                if (data.TryGetValue("Error.PL", out error))
                {
                    logLines.Add("*** ERROR: " + error);
                    resultLines.Add(part + ";1;ERR:" + error + ";");
                    continue;
                }
                logLines.Add("partname = " + NxPartName(part));

                bool passed = true;
                times["StartUpdateDateTime"] = Now();
                foreach (var section in Sections)
                {
                    logLines.Add(section[1]);
                    if (data.TryGetValue("Error." + section[0], out error))
                    {
                        logLines.Add("*** ERROR: " + error);
                        passed = false;
                    }
                    else
                    {
                        logLines.Add(section[2]);
                    }
                }

                times["EndUpdateDateTime"] = Now();
                string xml = Path.Combine(outDir, baseName + ".xml");
                string syslog = Path.Combine(outDir, baseName + ".syslog");
                if (cgmDir != "")
                {
                    Directory.CreateDirectory(cgmDir);
                    foreach (var sheet in data.Where(d => d.Key.StartsWith("Sheet.")))
                    {
                        string cgm = Path.Combine(cgmDir, baseName + "_" + sheet.Key.Substring(6) + ".cgm");
                        logLines.Add("CGM: " + cgm);
                        if (data.TryGetValue("Error.CGM", out error))
                        {
                            logLines.Add("*** ERROR: " + error);
                            passed = false;
                            continue;
                        }
                        File.WriteAllLines(cgm, sheet.Value.Split(';').Select(i => i.Trim()).Where(i => i != ""));
                        logLines.Add("--> passed");
                    }
                }
                WriteSyslog(syslog, part, data);
                times["EndDateTime"] = Now();
                WriteXml(xml, syslog, part, data, times);
                logLines.Add("write_xml " + xml);
                logLines.Add("write_xml_end Section --> passed");
                resultLines.Add(string.Format("{0};{1};{2};{3}", part, passed ? "0" : "1", passed ? "OK" : "WRN:section failed", xml));
            }
            File.AppendAllLines(log, logLines);
            File.WriteAllLines(result, resultLines);
            return 0;
        }

        static string Get(Dictionary<string, string> options, string key)
        {
            string value;
            return options.TryGetValue(key, out value) ? value : "";
        }

        /// <summary>
        /// The name NX gives the loaded part: a Teamcenter item revision "@DB/4711/A" is loaded as its master
        /// model "@DB/4711/A/master"; a part file keeps its path.
        /// </summary>
        static string NxPartName(string part)
        {
            if (part.StartsWith("@DB/") && part.Substring(4).Split('/').Length == 2)
            {
                return part + "/master";
            }
            return part;
        }

        /// <summary>"@DB/4711/A" gives "4711_A", a path its file name without extension.</summary>
        static string BaseName(string part)
        {
            if (part.StartsWith("@DB/"))
            {
                return string.Join("_", part.Substring(4).Split('/').Take(2));
            }
            return Path.GetFileNameWithoutExtension(part);
        }

        static Dictionary<string, string> ReadPart(string file)
        {
            var data = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in File.ReadAllLines(file))
            {
                int eq = line.IndexOf('=');
                if (eq > 0 && !line.TrimStart().StartsWith("#"))
                {
                    data[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                }
            }
            return data;
        }

        static string Value(Dictionary<string, string> data, string key, string defaultValue = "")
        {
            string value;
            return data.TryGetValue(key, out value) ? value : defaultValue;
        }

        static void WriteSyslog(string syslog, string part, Dictionary<string, string> data)
        {
            string release = Value(data, "NXRelease", "NX 12.0.2");
            File.WriteAllLines(syslog, new[]
            {
                "NX Log File",
                "UGII_PRODUCT_NAME NX",
                "UGII_FULL_VERSION " + release.Replace("NX ", "v"),
                "Loading part " + part,
                "End Of session",
            });
        }

        /// <summary>The time stamp NX CheckBox writes into the run data ("yyyy-MM-dd HH:mm:ss").</summary>
        static string Now() => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

        static void WriteXml(string xml, string syslog, string part, Dictionary<string, string> data, Dictionary<string, string> times)
        {
            var settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
            using (var w = XmlWriter.Create(xml, settings))
            {
                w.WriteStartElement("PLMJobManager_CheckBoxData");
                w.WriteStartElement("ProgramData");
                w.WriteElementString("ProgramName", "NX CheckBox");
                w.WriteElementString("ProgramRelease", "stand-in");
                w.WriteEndElement();
                w.WriteStartElement("RunData");
                w.WriteElementString("Action", "extract");
                w.WriteElementString("StartDateTime", times["StartLoadPartDateTime"]);
                foreach (string key in new[] { "StartLoadPartDateTime", "EndLoadPartDateTime", "StartUpdateDateTime", "EndUpdateDateTime" })
                {
                    w.WriteElementString(key, times[key]);
                }
                w.WriteEndElement();
                w.WriteStartElement("NxData");
                w.WriteElementString("NXRelease", Value(data, "NXRelease", "NX 12.0.2"));
                w.WriteElementString("NXSyslogfilename", syslog);
                w.WriteEndElement();
                w.WriteStartElement("CheckBoxData");
                w.WriteStartElement("PartHeader");
                w.WriteElementString("Units", Value(data, "Units", "mm"));
                w.WriteElementString("PartDescription", Value(data, "Description"));
                w.WriteStartElement("Attributes");
                foreach (var attribute in data.Where(d => d.Key.StartsWith("ATTR.")))
                {
                    w.WriteStartElement("Attribute");
                    w.WriteElementString("Titel", attribute.Key.Substring(5));
                    w.WriteElementString("Value", attribute.Value);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
                w.WriteElementString("CliName", part);
                for (int n = 1; n <= 15; n++)
                {
                    string history;
                    if (data.TryGetValue("History." + n, out history))
                    {
                        w.WriteElementString("PartHistory_" + n, history);
                    }
                }
                w.WriteEndElement();
                w.WriteStartElement("ModelData");
                w.WriteStartElement("PrototypeAnalysis");
                w.WriteElementString("Volume", Value(data, "Volume", "0"));
                w.WriteElementString("VolumeBodies_n", Value(data, "Bodies", "0"));
                w.WriteEndElement();
                w.WriteEndElement();
                var components = data.Where(d => d.Key.StartsWith("Component.")).ToList();
                if (components.Count > 0)
                {
                    w.WriteStartElement("AssemblyData");
                    w.WriteStartElement("Components");
                    foreach (var component in components)
                    {
                        w.WriteStartElement("Component");
                        w.WriteElementString("Handle", component.Key.Substring(10) + "001");
                        w.WriteElementString("InstanceName", component.Key.Substring(10));
                        w.WriteElementString("File", component.Value);
                        w.WriteElementString("ComponentLevel", "1");
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                    w.WriteEndElement();
                }
                w.WriteStartElement("Drawings");
                foreach (var sheet in data.Where(d => d.Key.StartsWith("Sheet.")))
                {
                    w.WriteStartElement("Drawing");
                    w.WriteElementString("Name", sheet.Key.Substring(6));
                    w.WriteEndElement();
                }
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteStartElement("RunDataPerformance");
                w.WriteElementString("EndDateTime", times["EndDateTime"]);
                w.WriteEndElement();
                w.WriteEndElement();
            }
        }
    }
}
