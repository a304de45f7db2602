// Stand-in for the NX program that writes a part's meta info file for DSC's SAP integration, which
// DSC_SAPIntegration_2017_12's DSC_SAPJT starts (-MetaInfoFileGetProg_DPNE) per checked-out part with
// -MetaInfoFileGetArguments (the tool fills in "#ObjectFs_DPNE#" and the other object values):
//   NxMetaInfo -part=<part file>
// It loads the part (a text file; its attributes are its lines "ATTR.<title>=<value>", as for ../NxCheckBox) and
// writes the meta info file (%UGII_D_ATR_FN_CAD%, else plm_metainf-cad.xml: <MetaInfo> with an <Attribute> per
// attribute) into the part's DIS info folder "<name>,<ext>" beside it ("<name>" when %PLM_ADD_DIR_CUT_EXTENSIONS%
// names prt), and its NX syslog into %UGII_TMP_DIR% (the job sets it to that folder's NXTemp_MetaInf).
// A part that cannot be found: "Failed to load: <part>" on standard output, the syslog says it could not find the
// file, no meta info file; exit code 1 (2 without -part).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace NxMetaInfo
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string part = args.Where(a => a.StartsWith("-part=")).Select(a => a.Substring(6).Trim('"')).FirstOrDefault();
            if (string.IsNullOrEmpty(part))
            {
                Console.Error.WriteLine("NxMetaInfo: -part=<part file> is needed");
                return 2;
            }
            string name = Path.GetFileNameWithoutExtension(part);
            string cut = Environment.GetEnvironmentVariable("PLM_ADD_DIR_CUT_EXTENSIONS") ?? "";
            string dir = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(part)),
                cut.ToLower().Contains("prt") ? name : name + "," + Path.GetExtension(part).TrimStart('.'));
            string tmp = Environment.GetEnvironmentVariable("UGII_TMP_DIR");
            if (string.IsNullOrEmpty(tmp)) { tmp = Path.Combine(dir, "NXTemp_MetaInf"); }
            Directory.CreateDirectory(tmp);

            var syslog = new List<string> { "NX Log File", "Loading part " + part };
            int exit = 0;
            if (!File.Exists(part))
            {
                syslog.Add("Failed to find file using current search options: " + part);
                Console.WriteLine("Failed to load: " + part);
                exit = 1;
            }
            else
            {
                Directory.CreateDirectory(dir);
                string file = Environment.GetEnvironmentVariable("UGII_D_ATR_FN_CAD");
                string meta = Path.Combine(dir, string.IsNullOrEmpty(file) ? "plm_metainf-cad.xml" : file);
                var attributes = File.ReadAllLines(part).Where(l => l.StartsWith("ATTR.") && l.Contains("="))
                    .Select(l => new XElement("Attribute", new XAttribute("title", l.Substring(5, l.IndexOf('=') - 5).Trim()), new XAttribute("value", l.Substring(l.IndexOf('=') + 1).Trim())));
                new XDocument(new XElement("MetaInfo", new XAttribute("part", Path.GetFileName(part)), attributes)).Save(meta);
                syslog.Add("Meta info written to " + meta);
                Console.WriteLine("Meta info of {0} written to {1}", part, meta);
            }
            syslog.Add("End Of session");
            File.WriteAllLines(Path.Combine(tmp, name + "_metainf.syslog"), syslog);
            return exit;
        }
    }
}
