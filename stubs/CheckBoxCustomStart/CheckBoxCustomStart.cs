// Stand-in for the customer's CheckBox start script that GB_SAPIntegration_2017_01 starts for each CheckBox step
// (-CheckBox_CustomStart_DPNE; Tools_cls.GB_SAPJobProcessNxCheckBoxActionStart) with eleven quoted values:
//   P01 CBVerUse (Ver1/Ver2)       P02 NXVerUse (NXVer1/NXVer2)      P03 the part list zzCB01_InputPartList.txt
//   P04 the step's result folder (<job folder>\11-CB1_LoadCompNo, 12-CB2_LoadCompYes, 13-CBc12, 14-CB3_LoadCompYes, 15-CBc23)
//   P05 the folder of the parts     P06 the NX cache folder           P07 NxCB_Extract or CB_Compare
//   P08 CB1/CB2/CBc12/CB3/CBc23     P09 NotUsed/LoadCompNo/LoadCompYes P10 ON/OFF (move the CheckBox data to the archive)
//   P11 the CheckBox configuration (CBMgrConfig.xml)
// Afterwards the tool moves the job folder's JobData2Result.xml into P04 and reads per object [PL:], [NX.Syslog:] (the
// extractions) and [AS:] (the compare): the keys the job manager's own CBTools_2012_05 writes. So the step is done by
// JobManagerCmdTools.exe (%JobMgr_Root_DP%\03-BinPublic.ClientServer, CLAGlobal.Settings.JobManagerCmdToolsRoot_DP) as the
// job manager runs a CheckBox step (DSC_SAPIntegration_2017_12 Tools_cls ExecuteNxCheckBox/ExecuteCheckBoxCompare):
//   NxCB_Extract: -SubAction CBExtractExecute (NX CheckBox over the parts of P05 into P04), then, with P10 ON,
//                 -SubAction CBMoveCBFilesToCBArchiv (the evaluation of NX CheckBox's log, result and XML files, and
//                 the move into the archive as extraction P01);
//   CB_Compare:   -SubAction CBResultGen (the compare of the configuration's two extractions).
// The job folder is P04's parent; the job server's and the CheckBox settings are those the configuration names
// (JobServerSettingsXml, CheckBoxSettingsXml; relative to the configuration's folder, as the CheckBox settings manager
// reads them); the load options file is NXCB_LOAD_OPTIONS_<P09>.def (CBTools' -NXCB_UGII_LOAD_OPTIONS_NE). CBTools'
// command line takes no parts or cache folder (NXNativParts_DP, NXNativeCachePath_Use_DP have no parameter): its part
// list names the job's parts by file name (SAP file name schema of the configuration), so the extraction runs in P05,
// where NX CheckBox loads them from; P06 is not used. P02 selects the site's NX installation, which no CBTools argument
// takes; P03 is the list CBTools writes itself from the job's objects, P08 the folder name already in P04.
// Exit code: that of the first run that fails, else 0; 2 when a value is missing.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace CheckBoxCustomStart
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 11)
            {
                Console.Error.WriteLine("CheckBox start script: 11 values are needed (P01-P11), got " + args.Length);
                return 2;
            }
            string cbVer = args[0], resData = args[3].TrimEnd('\\', '/'), parts = args[4];
            string action = args[6], loadOption = args[8], moveToArchive = args[9], cbConfig = args[10];
            string root = Environment.GetEnvironmentVariable("JobMgr_Root_DP");
            if (string.IsNullOrEmpty(root) || resData == "")
            {
                Console.Error.WriteLine("CheckBox start script: %JobMgr_Root_DP% and P04 are needed");
                return 2;
            }
            string cmdTools = Path.Combine(root, "03-BinPublic.ClientServer", "JobManagerCmdTools.exe");

            var common = new List<string> { "-Action", "CBTools_2012_05", "-JobRoot_DP", Path.GetDirectoryName(resData), "-CBConfigXml", cbConfig };
            if (File.Exists(cbConfig))
            {
                var config = XDocument.Load(cbConfig).Root;
                string serverSettings = Setting(config, "JobServerSettingsXml", cbConfig);
                if (serverSettings != "")
                {
                    common.AddRange(new[] { "-JM_Setting_DPNE", serverSettings, "-JobMgr_Setting_UNIX_DPNE", serverSettings });
                }
                string cbSettings = Setting(config, "CheckBoxSettingsXml", cbConfig);
                if (cbSettings != "")
                {
                    common.AddRange(new[] { "-CB_Setting_DPNE", cbSettings });
                }
            }

            var runs = new List<List<string>>();
            if (action == "NxCB_Extract")
            {
                var extract = new List<string>(common) { "-SubAction", "CBExtractExecute", "-NXCB_CBDataAndProcessSubDir_pp", Path.GetFileName(resData) };
                if (loadOption != "NotUsed")
                {
                    extract.AddRange(new[] { "-NXCB_UGII_LOAD_OPTIONS_NE", "NXCB_LOAD_OPTIONS_" + loadOption + ".def" });
                }
                runs.Add(extract);
                if (moveToArchive == "ON")
                {
                    // the files NxCheckBoxExtractRun gives NX CheckBox in the step's folder
                    runs.Add(new List<string>(common) { "-SubAction", "CBMoveCBFilesToCBArchiv",
                        "-CBPara_result", Path.Combine(resData, "03-NXCBResult.csv"), "-CBPara_outdir", resData, "-CBPara_ExtractCGM_toDir", resData,
                        "-CBPara_log", Path.Combine(resData, "02-NXCBLog.txt"), "-CBMgrConfigXml_usesCBVer", cbVer.ToUpperInvariant() });
                }
            }
            else if (action == "CB_Compare")
            {
                runs.Add(new List<string>(common) { "-SubAction", "CBResultGen" });
            }
            else
            {
                Console.Error.WriteLine("CheckBox start script: unknown CheckBox action " + action);
                return 2;
            }

            foreach (var run in runs)
            {
                var info = new ProcessStartInfo(cmdTools, string.Join(" ", run.Select(a => "\"" + a + "\""))) { UseShellExecute = false };
                if (action == "NxCB_Extract" && Directory.Exists(parts))
                {
                    // CBTools takes no parts folder on its command line (NXNativParts_DP is no parameter): its list names
                    // the parts by file name (SAP file name schema), which NX CheckBox loads from its working folder
                    info.WorkingDirectory = parts;
                }
                Console.WriteLine("CheckBox start script: " + cmdTools + " " + info.Arguments);
                using (var process = Process.Start(info))
                {
                    process.WaitForExit();
                    if (process.ExitCode != 0)
                    {
                        return process.ExitCode;
                    }
                }
            }
            return 0;
        }

        /// <summary>A settings file the configuration names, relative to the configuration's folder.</summary>
        static string Setting(XElement config, string name, string cbConfig)
        {
            string value = ((string)config.Element(name) ?? "").Trim();
            return value == "" ? "" : Path.Combine(Path.GetDirectoryName(Path.GetFullPath(cbConfig)), value);
        }
    }
}
