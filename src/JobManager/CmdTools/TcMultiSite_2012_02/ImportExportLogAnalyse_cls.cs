/*
 * Compares an import log against its export log and records which exported entries never appear as
 * imported. The constructor does all the work in a fixed order. It parses both logs into distinct
 * entry lists, collecting item ids from the import log along the way, and compares them. It then
 * moves the import log next to the export log, deletes the leftovers from its old directory and
 * writes the differences to a file in the job temp directory. Callers read the outcome from
 * logsAreEqual, ResultMsg, importedItemIds and tempDirName. File system errors after parsing are
 * swallowed, while a failure to read either log propagates out of the constructor.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.VisualBasic.Devices;
using VALSALOR.Tools;


namespace JobManager.CmdTools.TcMultiSite_2012_02
{
    class ImportExportLogAnalyse_cls
    {
        private string _exportLog_DPNE;
        private string _importLog_DPNE;
        private List<string> _exportLog_ParsedLines;
        private List<string> _importLog_ParsedLines;
        private bool _logsAreEqual;
        private string _ResultMsg;
        private string _missingObjectsAtImportLog_NE;
        private string _jobTemp_DP;
        private string _tempDirName;
        private List<string> _importedItemIds;

        public string exportLog_DPNE
        {
            get
            {
                return _exportLog_DPNE;
            }
            set
            {
                _exportLog_DPNE = value;
            }
        }
        public string importLog_DPNE
        {
            get
            {
                return _importLog_DPNE;
            }
            set
            {
                _importLog_DPNE = value;
            }
        }
        public List<string> exportLog_ParsedLines
        {
            get
            {
                return _exportLog_ParsedLines;
            }
            set
            {
                _exportLog_ParsedLines = value;
            }
        }
        public List<string> importLog_ParsedLines
        {
            get
            {
                return _importLog_ParsedLines;
            }
            set
            {
                _importLog_ParsedLines = value;
            }
        }
        public bool logsAreEqual
        {
            get
            {
                return _logsAreEqual;
            }
            set
            {
                _logsAreEqual = value;
            }
        }
        public string ResultMsg
        {
            get
            {
                return _ResultMsg;
            }
            set
            {
                _ResultMsg = value;
            }
        }
        public string missingObjectsAtImportLog_NE
        {
            get
            {
                return _missingObjectsAtImportLog_NE;
            }
            set
            {
                _missingObjectsAtImportLog_NE = value;
            }
        }
        public string jobTemp_DP
        {
            get
            {
                return _jobTemp_DP;
            }
            set
            {
                _jobTemp_DP = value;
            }
        }
        public string tempDirName
        {
            get
            {
                return _tempDirName;
            }
            set
            {
                _tempDirName = value;
            }
        }
        public List<string> importedItemIds
        {
            get
            {
                return _importedItemIds;
            }
            set
            {
                _importedItemIds = value;
            }
        }

        /// <summary>
        /// Defaults are set before parsing because ParseLogFileLines adds to importedItemIds and
        /// EvaluateImportExportLogFiles appends to ResultMsg.
        /// </summary>
        public ImportExportLogAnalyse_cls(
            string importLog_DPNE_p, 
            string exportLog_DPNE_p, 
            string jobTemp_DP_p)
        {
            logsAreEqual = true;
            ResultMsg = "";
            missingObjectsAtImportLog_NE = "missing_objects_at_import.log";
            jobTemp_DP = "";
            tempDirName = "";
            importedItemIds = new List<string>();

            jobTemp_DP = jobTemp_DP_p;
            importLog_DPNE = importLog_DPNE_p;
            exportLog_DPNE = exportLog_DPNE_p;
            // Both logs must be parsed before MoveImportLogToJobTempDir, which moves the import
            // log away and deletes matching files at its old location.
            importLog_ParsedLines = ParseLogFileLines(importLog_DPNE, ImportExport.imported);
            exportLog_ParsedLines = ParseLogFileLines(exportLog_DPNE, ImportExport.exported);
            EvaluateImportExportLogFiles();
            MoveImportLogToJobTempDir();
            CreateMissingObjectsAtImportLog();
        }

        /// <summary>
        /// Returns the distinct entries, in first-seen order, of lines containing "- " plus the
        /// enum name ("imported" or "exported"); other lines are skipped. For import logs it also
        /// collects item ids into importedItemIds.
        /// </summary>
        private List<string> ParseLogFileLines(
            string logFile_DPNE_p,
            ImportExport importExport_p)
        {
            List<string> Result_Li = new List<string>();
            string[] logFileLines_StrArray = File.ReadAllLines(logFile_DPNE_p);
            for (int i = 0; i <= -1 + logFileLines_StrArray.Length; i++)
            {
                string logFileLine_Str = logFileLines_StrArray[i];
                string lineToEvaluate_Str = "";
                if (logFileLine_Str.Contains("- " + importExport_p.ToString()))
                {
                    // Keeps the text after the marker; the +2 skips the "- " in front of the enum
                    // name.
                    lineToEvaluate_Str = logFileLine_Str.Substring(logFileLine_Str.IndexOf("- " + importExport_p.ToString()) + importExport_p.ToString().Length + 2).Trim();
                    // Entries with a comma and parentheses are shortened to their first comma part
                    // plus the first parenthesised group. Example: "Part01, rev A (ItemImpl)"
                    // gives "Part01(ItemImpl)", while "Part01 (ItemImpl), x" keeps "Part01
                    // (ItemImpl)". A ")" before the first "(" gives a negative length, and
                    // Substring throws outside any catch.
                    if (lineToEvaluate_Str.Contains(",") && lineToEvaluate_Str.Contains("(") & lineToEvaluate_Str.Contains(")"))
                    {
                        if (lineToEvaluate_Str.Split(new char[] { ',' })[0].Contains("(") & lineToEvaluate_Str.Split(new char[] { ',' })[0].Contains(")"))
                        {
                            lineToEvaluate_Str = lineToEvaluate_Str.Split(new char[] { ',' })[0].Trim();
                        }
                        else
                        {
                            lineToEvaluate_Str = lineToEvaluate_Str.Split(new char[] { ',' })[0].Trim() + lineToEvaluate_Str.Substring(lineToEvaluate_Str.IndexOf("("), (lineToEvaluate_Str.IndexOf(")") - lineToEvaluate_Str.IndexOf("(")) + 1);
                        }
                    }
                }
                if (!lineToEvaluate_Str.Equals("") && !Result_Li.Contains(lineToEvaluate_Str))
                {
                    Result_Li.Add(lineToEvaluate_Str);
                }

                if (importExport_p == ImportExport.imported)
                {
                    try
                    {
                        // Example: "... - imported Part01, 000123 rev A (ItemImpl)" cuts out " -
                        // imported Part01, 000123 rev A ", keeps what follows the first comma and
                        // takes its first word, "000123".
                        if (logFileLine_Str.Contains(" - imported") && logFileLine_Str.Contains("(ItemImpl)"))
                        {
                            string substring_String = logFileLine_Str.Substring(logFileLine_Str.IndexOf(" - imported"), logFileLine_Str.IndexOf("(ItemImpl)") - logFileLine_Str.IndexOf(" - imported"));
                            substring_String = substring_String.Substring(substring_String.IndexOf(",") + 1).Trim();
                            substring_String = substring_String.Trim().Split(new char[] { ' ' })[0].Trim();
                            if (!importedItemIds.Contains(substring_String))
                            {
                                importedItemIds.Add(substring_String);
                            }
                        }
                    }
                    catch (Exception parseException)
                    {
                        // Lines that break the substring arithmetic, such as "(ItemImpl)" before
                        // the marker, are skipped; setting and at once clearing the VB project
                        // error leaves no error recorded.
                        ProjectData.SetProjectError(parseException);
                        ProjectData.ClearProjectError();
                    }
                }
            }
            return Result_Li;
        }
        
        /// <summary>
        /// Only export entries missing from the import entries count; extra import entries are
        /// ignored, and an empty export log leaves logsAreEqual true.
        /// </summary>
        private void EvaluateImportExportLogFiles()
        {
            foreach (string exportLogLine_Str in exportLog_ParsedLines)
            {
                if (!importLog_ParsedLines.Contains(exportLogLine_Str))
                {
                    logsAreEqual = false;
                    ResultMsg = ResultMsg + exportLogLine_Str + " not in import log " + Environment.NewLine;
                }
            }
        }

        private void MoveImportLogToJobTempDir()
        {
            try
            {
                // The target is the export log's directory with the import log's file name; if the
                // move throws, a copy is tried, and a failed copy is ignored as well.
                System.IO.File.Move(this.importLog_DPNE, System.IO.Path.Combine(JF_ToolsFile.ParsePath_DP(exportLog_DPNE), JF_ToolsFile.ParsePath_NE(this.importLog_DPNE)));
            }
            catch (Exception moveException)
            {
                ProjectData.SetProjectError(moveException);
                try
                {
                    System.IO.File.Copy(this.importLog_DPNE, System.IO.Path.Combine(JF_ToolsFile.ParsePath_DP(exportLog_DPNE), JF_ToolsFile.ParsePath_NE(this.importLog_DPNE)));
                }
                catch (Exception copyException)
                {
                    ProjectData.SetProjectError(copyException);
                    ProjectData.ClearProjectError();
                }
                ProjectData.ClearProjectError();
            }
            // Then removes every file in the import log's original directory whose name starts
            // with ParsePath_N of the import log path, which also removes the original when only
            // the copy succeeded; files that cannot be deleted are left in place.
            string[] files_DP_StrArray = Directory.GetFiles(JF_ToolsFile.ParsePath_DP(this.importLog_DPNE), JF_ToolsFile.ParsePath_N(this.importLog_DPNE) + "*", SearchOption.TopDirectoryOnly);
            for (int i = 0; i <= -1 + files_DP_StrArray.Length; i++)
            {
                string file_DP_Str = files_DP_StrArray[i];
                try
                {
                    System.IO.File.Delete(file_DP_Str);
                }
                catch (Exception deleteException)
                {
                    ProjectData.SetProjectError(deleteException);
                    ProjectData.ClearProjectError();
                }
            }
        }

        private void CreateMissingObjectsAtImportLog()
        {
            // Writes only when differences were found; only in that case is tempDirName set to the
            // last segment of jobTemp_DP, and a failed write leaves no file and no error.
            if (!logsAreEqual && !ResultMsg.Equals(""))
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(jobTemp_DP);
                    tempDirName = directoryInfo.Name.ToString();
                string filename = Path.Combine(directoryInfo.FullName.ToString(), missingObjectsAtImportLog_NE);
                try
                {
                    System.IO.File.WriteAllText(filename, ResultMsg);
                }
                catch (Exception writeException)
                {
                    ProjectData.SetProjectError(writeException);
                    ProjectData.ClearProjectError();
                }
            }
        }
    }
}
