/*
 * Decides whether a part dataset's history matches the reference history kept in the shared field
 * partHistoryMetric, and if so runs RemoveFileFromDataset.exe to take the part file out of the
 * dataset. It then reads the tool's one-line log and turns it into a result code, a message and
 * extended data on the ObjectData_cls passed by ref. Besides the shared history list, it shares
 * the flag reverseList, the run flags on CLAs_Obj and the login values on CLAGlobal.Instance.
 * DeletePartFile must wait for the external process to exit before the log is evaluated. It also
 * writes both histories to a text log and defines the section descriptors used by
 * NXSyslogObjectSectionParser_cls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.XPath;
using JobManager.CmdTools.Contracts;
using static JobManager.CmdTools.CheckBox.Data_cls;
using static JobManager.CmdTools.CheckBox.Data_cls.PartHeader_cls;
using static JobManager.CmdTools.CheckBox.Data_cls.PartHeader_cls.PartHistoryItem_cls;
using static JobManager.CmdTools.Controller.Tools;
using JobManager.CmdTools.CheckBox;
using System.Xml.Serialization;

namespace JobManager.CmdTools.CBTools_2012_05
{
    public partial class Main_cls : ICmdTool
    {
        /// <summary>
        /// Returns true only when the dataset history begins with every reference entry in the same
        /// order and any extra entries are allowed. Both lists are reversed in place before
        /// comparing, so the caller's list is left reversed afterwards, and a second call on the
        /// same list flips it back. For example, with 3 reference entries and 5 dataset entries,
        /// indices 0 to 2 must match exactly, index 3 must be refiled, and index 4 must be refiled
        /// or mention External User Function.
        /// </summary>
        private bool CheckPartHistory_Custom(
            List<PartHistoryItem_cls> partHisto1_p
            )
        {
            bool CheckPartHistory_Custom = false;

            // Reverses the caller's list itself, not a copy, so the pairwise loop below compares
            // from the far end of each history.
            partHisto1_p.Reverse();

            // The reference list is a shared field, so it is reversed only on the first call and
            // reverseList is cleared so that later calls don't flip it back. Setting reverseList
            // to true again re-arms this reversal.
            if (reverseList)
            {
                partHistoryMetric.Reverse();
                reverseList = false;
            }

            // Only the first partHistoryMetric.Count entries are compared pairwise. A dataset list
            // with fewer entries cannot hold the reference history.
            if (partHisto1_p.Count < partHistoryMetric.Count)
            {
                CheckPartHistory_Custom = false;
                return CheckPartHistory_Custom;
            }

            // Indexing by the reference count is in range because the count check above has
            // already returned false for shorter dataset lists.
            for (int i = 0; i <= partHistoryMetric.Count - 1; i++)
            {
                // An entry matches only if number, date and the text after the date all agree. The
                // dates must be exactly equal, and the text is compared ordinally with null
                // treated as empty, so case or whitespace differences count as a mismatch.
                if ((partHisto1_p[i].Num != partHistoryMetric[i].Num) || (DateTime.Compare(partHisto1_p[i].PartHistoryDate, partHistoryMetric[i].PartHistoryDate) != 0) || (string.CompareOrdinal(partHisto1_p[i].PartHistoryTextAfterDate ?? "", partHistoryMetric[i].PartHistoryTextAfterDate ?? "") != 0))
                {
                    // Prints both sides of the first mismatching pair, including the raw date
                    // strings, so a mismatch caused by date parsing can be told apart from a real
                    // difference.
                    PrintMsg(PrintType_enum.DoPrint, "debug 1");

                    PrintMsg(PrintType_enum.DoPrint, string.Format("metric num.: '{0}'", partHistoryMetric[i].Num.ToString()));
                    PrintMsg(PrintType_enum.DoPrint, string.Format("dataset num: '{0}'", partHisto1_p[i].Num.ToString()));

                    PrintMsg(PrintType_enum.DoPrint, string.Format("metric date.: '{0}'", partHistoryMetric[i].PartHistoryDate.ToString()));
                    PrintMsg(PrintType_enum.DoPrint, string.Format("dataset date: '{0}'", partHisto1_p[i].PartHistoryDate.ToString()));

                    PrintMsg(PrintType_enum.DoPrint, string.Format("metric date_str.: '{0}'", partHistoryMetric[i].PartHistoryDate_str));
                    PrintMsg(PrintType_enum.DoPrint, string.Format("dataset date_str: '{0}'", partHisto1_p[i].PartHistoryDate_str));

                    PrintMsg(PrintType_enum.DoPrint, string.Format("metric text.: '{0}'", partHistoryMetric[i].PartHistoryTextAfterDate));
                    PrintMsg(PrintType_enum.DoPrint, string.Format("dataset text: '{0}'", partHisto1_p[i].PartHistoryTextAfterDate));

                    CheckPartHistory_Custom = false;
                    return CheckPartHistory_Custom;
                }
            }

            // Entries past the reference length are tolerated only if they are refiled, apart from
            // one exception for the very last entry.
            if (partHisto1_p.Count != partHistoryMetric.Count)
            {
                for (int j = partHistoryMetric.Count; j <= partHisto1_p.Count - 1; j++)
                {
                    // Refiled entries are skipped without any check, so any number of them may
                    // follow the reference entries.
                    if (partHisto1_p[j].isRefiled == false)
                    {
                        // Only the final, non-refiled extra entry gets the External User Function
                        // exception, which is checked by upper-casing both strings.
                        if (j == partHisto1_p.Count - 1)
                        {
                            if (partHisto1_p[j].PartHistoryText.ToUpper().Contains("External User Function".ToUpper()))
                            {
                                continue;
                            }

                            PrintMsg(PrintType_enum.DoPrint, "debug 2");
                            PrintMsg(PrintType_enum.DoPrint, string.Format("dataset text..: '{0}'", partHisto1_p[j].PartHistoryText));
                            PrintMsg(PrintType_enum.DoPrint, string.Format("dataset refile: '{0}'", partHisto1_p[j].isRefiled.ToString()));

                            CheckPartHistory_Custom = false;
                            return CheckPartHistory_Custom;
                        }

                        // A non-refiled extra entry that is not the last one always fails the
                        // check, whatever its text says.
                        PrintMsg(PrintType_enum.DoPrint, "debug 3");
                        PrintMsg(PrintType_enum.DoPrint, string.Format("dataset text..: '{0}'", partHisto1_p[j].PartHistoryText));
                        PrintMsg(PrintType_enum.DoPrint, string.Format("dataset refile: '{0}'", partHisto1_p[j].isRefiled.ToString()));
                        CheckPartHistory_Custom = false;
                        return CheckPartHistory_Custom;
                    }
                }
            }

            // Reached only when every reference entry matched and every extra entry was refiled or
            // was the allowed last entry. An empty reference list with any dataset list also lands
            // here if the extras qualify.
            CheckPartHistory_Custom = true;

            return CheckPartHistory_Custom;
        }



        /// <summary>
        /// Builds the command line for RemoveFileFromDataset.exe and either reports a dry run or
        /// runs the tool and evaluates its log. Every outcome is written to ProcessResultCode and
        /// ProcessResultMsg on the object passed by ref, and all of these messages carry the prefix
        /// partHist:equal.
        /// </summary>
        private void DeletePartFile(
            ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectData_obj_p,
            string archive_DP_p
            )
        {
            // The log sits in the archive folder and is named after the part file name passed
            // through ParsePath_N. RemoveFileFromDatasetLogFileEval reads this same path after the
            // process exits.
            string removeFileFromDataset_log_DPNE = Path.Combine(archive_DP_p, string.Format("RemoveFileFromDataset-{0}_prt.log", VALSALOR.Tools.JF_ToolsFile.ParsePath_N(objectData_obj_p.ObjectFs_NE)));
            string exportPRT_to_DP = Path.Combine(archive_DP_p, objectData_obj_p.ObjectFs_NE);

            // The tool is expected in the job root folder. If it is missing, Start throws and the
            // catch below records result code 2.
            string exe_DPNE = Path.Combine(CLAGlobal.Instance.JobRoot_DP, "RemoveFileFromDataset.exe");
            string arguments_fmt = "-u={0} -p={1} -g={2} -puid={3} -log_DPNE={4} -exportPRT_to_DP={5}";
            string arguments_str = string.Format(arguments_fmt, QuoteArgument(CLAGlobal.Instance.u), QuoteArgument(CLAGlobal.Instance.p), QuoteArgument(CLAGlobal.Instance.g), QuoteArgument(objectData_obj_p.ObjectPuid), QuoteArgument(removeFileFromDataset_log_DPNE), QuoteArgument(exportPRT_to_DP));
            // Same arguments as the line above but with the password replaced by asterisks. Only
            // this masked string is ever printed.
            string argumentsLog_str = string.Format(arguments_fmt, QuoteArgument(CLAGlobal.Instance.u), QuoteArgument("****"), QuoteArgument(CLAGlobal.Instance.g), QuoteArgument(objectData_obj_p.ObjectPuid), QuoteArgument(removeFileFromDataset_log_DPNE), QuoteArgument(exportPRT_to_DP));

            // A global dry run never starts the process and reports code -1. No log file is read
            // in this case.
            if (CLAs_Obj.DryRun)
            {
                PrintMsg(PrintType_enum.DoPrint, string.Format("Dryrun, no execution of the program{0}program: {1}{0}arguments: {2}{0}", Environment.NewLine, exe_DPNE, argumentsLog_str));
                objectData_obj_p.ProcessData_Obj.ProcessResultCode = "-1";
                objectData_obj_p.ProcessData_Obj.ProcessResultMsg = "[partHist:equal][prtFileDelete:DryRun]";
                return;
            }

            // A tool-only dry run still starts the process but passes -dryrun. The log evaluation
            // then skips the remove step when grading the result.
            if (CLAs_Obj.RemoveFileFromDataset_DryRun)
            {
                arguments_str = arguments_str + " -dryrun";
                argumentsLog_str = argumentsLog_str + " -dryrun";
            }

            ProcessStartInfo removefile_processInfo = new ProcessStartInfo();
            removefile_processInfo.FileName = exe_DPNE;
            removefile_processInfo.Arguments = arguments_str;

            PrintMsg(PrintType_enum.DoPrint, string.Format("Before remove file from dataset{0}program: {1}{0}arguments: {2}{0}", Environment.NewLine, removefile_processInfo.FileName, argumentsLog_str));

            try
            {
                Process removefile_process = new Process();
                removefile_process.StartInfo = removefile_processInfo;
                removefile_process.Start();
                // WaitForExit blocks until the tool has finished, so its log file is complete
                // before it is parsed. The exit code is not read, and the outcome comes only from
                // the log.
                removefile_process.WaitForExit();
                removefile_process.Close();

                // Any exception from starting the process or from this evaluation is caught below
                // and overrides the result with code 2.
                RemoveFileFromDatasetLogFileEval(ref objectData_obj_p, removeFileFromDataset_log_DPNE);
            }
            catch (Exception ex)
            {
                PrintMsg(PrintType_enum.DoPrintERR, "Error on deleting part file from dataset");
                PrintMsg(PrintType_enum.DoPrintEXC, ex.Message);
                // Code 2 marks a failure, so the job result shows that the history matched but the
                // deletion could not be run.
                objectData_obj_p.ProcessData_Obj.ProcessResultCode = "2";
                objectData_obj_p.ProcessData_Obj.ProcessResultMsg = "[partHist:equal][prtFileDelete:ERR:exeption on execute]";
            }

            return;
        }

        /// <summary>
        /// Wraps a value in double quotes so that it reaches the started program as one argument,
        /// with quotes and backslashes kept as given. A null value becomes two quote characters,
        /// which passes an empty argument.
        /// </summary>
        private static string QuoteArgument(string value_p)
        {
            // Each quote is escaped and the run of backslashes before it is doubled, because such
            // backslashes would otherwise escape the quote. For example, a\"b becomes a\\\"b.
            string escaped_str = Regex.Replace(value_p ?? "", @"(\\*)""", @"$1$1\""");
            // Trailing backslashes are doubled because the closing quote added next would
            // otherwise be escaped by them. For example, C:\dir\ becomes "C:\dir\\".
            escaped_str = Regex.Replace(escaped_str, @"(\\+)$", @"$1$1");
            return "\"" + escaped_str + "\"";
        }

        /// <summary>
        /// Grades the RemoveFileFromDataset run from the first line of its log, which holds
        /// semicolon-separated key and value fields. The four steps dataset, named reference, file
        /// export and remove each get a value from that line. The result code is -1 or -2 in a tool
        /// dry run, and 1 or 2 otherwise.
        /// </summary>
        private void RemoveFileFromDatasetLogFileEval(
            ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectData_obj_p,
            string logFile_DPNE_p
            )
        {
            RemoveFileFromDataset_cls removeFileFromDatasetObj = new RemoveFileFromDataset_cls();

            string removeFileFromDatasetLogText_str = "";
            try
            {
                // Only the first line is used. A missing file or an empty file (index out of
                // range) ends here with code 2, and no extended data is added.
                removeFileFromDatasetLogText_str = File.ReadAllLines(logFile_DPNE_p)[0];
            }
            catch (Exception ex)
            {
                objectData_obj_p.ProcessData_Obj.ProcessResultCode = "2";
                objectData_obj_p.ProcessData_Obj.ProcessResultMsg = "[partHist:equal][prtFileDelete:ERR: exeption on parsing log file]";
                PrintMsg(PrintType_enum.DoPrintERR, "Error on reading RemoveFileFromDataset log file");
                PrintMsg(PrintType_enum.DoPrintEXC, ex.Message);

                return;
            }

            try
            {
                // Fields are matched by a case-insensitive StartsWith against each key. A field
                // that matches a key but has no colon throws inside the loop and is silently
                // skipped, so that step keeps its initial value.
                string[] removeFileFromDatasetLogText_split_str_arr = removeFileFromDatasetLogText_str.Split(new char[] { ';' });
                for (int i = 0; i <= removeFileFromDatasetLogText_split_str_arr.Length - 1; i++)
                {
                    string logContent_str = removeFileFromDatasetLogText_split_str_arr[i];
                    try
                    {
                        if (logContent_str.ToUpper().StartsWith(removeFileFromDatasetObj.dataset.key.ToUpper()))
                        {
                            // The value is the second colon-separated part, so any text after a
                            // further colon in the same field is dropped. A later field with the
                            // same key overwrites an earlier one.
                            removeFileFromDatasetObj.dataset.value = logContent_str.Split(new char[] { ':' })[1];
                        }

                        if (logContent_str.ToUpper().StartsWith(removeFileFromDatasetObj.namedRef.key.ToUpper()))
                        {
                            removeFileFromDatasetObj.namedRef.value = logContent_str.Split(new char[] { ':' })[1];
                        }

                        if (logContent_str.ToUpper().StartsWith(removeFileFromDatasetObj.fileExp.key.ToUpper()))
                        {
                            removeFileFromDatasetObj.fileExp.value = logContent_str.Split(new char[] { ':' })[1];
                        }

                        if (logContent_str.ToUpper().StartsWith(removeFileFromDatasetObj.remove.key.ToUpper()))
                        {
                            removeFileFromDatasetObj.remove.value = logContent_str.Split(new char[] { ':' })[1];
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }

            // The remove step is left out of the dry-run grading because no file is actually
            // removed in that mode.
            if (CLAs_Obj.RemoveFileFromDataset_DryRun)
            {
                if (removeFileFromDatasetObj.dataset.value.ToUpper().Equals("OK") && removeFileFromDatasetObj.namedRef.value.ToUpper().Equals("OK") && removeFileFromDatasetObj.fileExp.value.ToUpper().Equals("OK"))
                {
                    objectData_obj_p.ProcessData_Obj.ProcessResultCode = "-1";
                    objectData_obj_p.ProcessData_Obj.ProcessResultMsg = "[partHist:equal][prtFileDelete:OK:DryRun]";
                }
                else
                {
                    objectData_obj_p.ProcessData_Obj.ProcessResultCode = "-2";
                    objectData_obj_p.ProcessData_Obj.ProcessResultMsg = "[partHist:equal][prtFileDelete:ERR:DryRun]";
                }
            }
            else if (removeFileFromDatasetObj.dataset.value.ToUpper().Equals("OK") && removeFileFromDatasetObj.namedRef.value.ToUpper().Equals("OK") && removeFileFromDatasetObj.fileExp.value.ToUpper().Equals("OK") && removeFileFromDatasetObj.remove.value.ToUpper().Equals("OK"))
            {
                // Code 1 requires all four steps to report OK, compared without regard to case.
                objectData_obj_p.ProcessData_Obj.ProcessResultCode = "1";
                objectData_obj_p.ProcessData_Obj.ProcessResultMsg = "[partHist:equal][prtFileDelete:OK]";
            }
            else
            {
                // Code 2 is given if any one step reports anything other than OK.
                objectData_obj_p.ProcessData_Obj.ProcessResultCode = "2";
                objectData_obj_p.ProcessData_Obj.ProcessResultMsg = "[partHist:equal][prtFileDelete:ERR]";
            }

            // Extended data is appended to whatever is already there, one bracketed key and value
            // per step, with colons trimmed from both ends of the key.
            objectData_obj_p.ProcessData_Obj.ProcessResultExtendedData += string.Format("[{0}:{1}]", removeFileFromDatasetObj.dataset.key.Trim(new char[] { ':' }), removeFileFromDatasetObj.dataset.value);
            objectData_obj_p.ProcessData_Obj.ProcessResultExtendedData += string.Format("[{0}:{1}]", removeFileFromDatasetObj.namedRef.key.Trim(new char[] { ':' }), removeFileFromDatasetObj.namedRef.value);
            objectData_obj_p.ProcessData_Obj.ProcessResultExtendedData += string.Format("[{0}:{1}]", removeFileFromDatasetObj.fileExp.key.Trim(new char[] { ':' }), removeFileFromDatasetObj.fileExp.value);
            // The remove step is listed only when it was actually performed.
            if (!CLAs_Obj.RemoveFileFromDataset_DryRun)
            {
                objectData_obj_p.ProcessData_Obj.ProcessResultExtendedData += string.Format("[{0}:{1}]", removeFileFromDatasetObj.remove.key.Trim(new char[] { ':' }), removeFileFromDatasetObj.remove.value);
            }
        }

        /// <summary>
        /// Writes a side-by-side text log: first the dataset's history under its CliName, then the
        /// reference history under the label Metric/A. Each list is written in the order it has at
        /// call time, and CheckPartHistory_Custom reverses these lists in place. Any I/O error is
        /// printed and swallowed, so the file may be left partly written.
        /// </summary>
        private void WritePartHistoriesToLogFile(
            PartHeader_cls partHeader1_p,
            string logfile_DPNE_p
            )
        {
            try
            {
                // The file is deleted first because every later write appends to it.
                if (File.Exists(logfile_DPNE_p))
                {
                    File.Delete(logfile_DPNE_p);
                }

                // Column headings are German and written once for each of the two lists.
                string histoLablels_str = "Version Gespeichert Am  Maschine Anwender Programm" + Environment.NewLine;
                string headingLine_str = "------- --------------  -------- -------- --------" + Environment.NewLine;

                File.AppendAllText(logfile_DPNE_p, "CliName: " + partHeader1_p.CliName + Environment.NewLine);
                File.AppendAllText(logfile_DPNE_p, histoLablels_str);
                File.AppendAllText(logfile_DPNE_p, headingLine_str);

                foreach (PartHistoryItem_cls historyItem_obj in partHeader1_p.PartHistory_Data.PartHistoryList)
                {
                    string leadingSpaces_str = "";
                    // Indentation shrinks by one space for each extra digit of Num: 7 gets six
                    // spaces, 42 gets five and 1234 gets three. Negative numbers or numbers of
                    // 10000 and above match no case and get no padding.
                    switch (historyItem_obj.Num)
                    {
                        case var case1 when 0 <= case1 && case1 <= 9:
                            {
                                leadingSpaces_str = "      ";
                                break;
                            }

                        case var case2 when 10 <= case2 && case2 <= 99:
                            {
                                leadingSpaces_str = "     ";
                                break;
                            }

                        case var case3 when 100 <= case3 && case3 <= 999:
                            {
                                leadingSpaces_str = "    ";
                                break;
                            }

                        case var case4 when 1000 <= case4 && case4 <= 9999:
                            {
                                leadingSpaces_str = "   ";
                                break;
                            }
                    }

                    File.AppendAllText(logfile_DPNE_p, leadingSpaces_str + historyItem_obj.PartHistoryText + Environment.NewLine);

                }

                File.AppendAllText(logfile_DPNE_p, Environment.NewLine);
                File.AppendAllText(logfile_DPNE_p, "CliName: Metric/A" + Environment.NewLine);
                File.AppendAllText(logfile_DPNE_p, histoLablels_str);
                File.AppendAllText(logfile_DPNE_p, headingLine_str);
                // Reference lines use a fixed indent instead of one taken from Num. The first
                // three lines (i1 0 to 2) get five spaces and all later lines get six.
                int i1 = 0;
                foreach (PartHistoryItem_cls historyItem_obj in partHistoryMetric)
                {
                    string spc_str = "     ";
                    if (i1 > 2)
                    {
                        spc_str = "      ";
                    }
                    File.AppendAllText(logfile_DPNE_p, spc_str + historyItem_obj.PartHistoryText + Environment.NewLine);
                    i1 = i1 + 1;
                }
            }
            catch (Exception ex)
            {
                // Errors are only printed, and the caller gets no sign that the log is incomplete.
                PrintMsg(PrintType_enum.DoPrintERR, "Error on writing part histories to log file");
                PrintMsg(PrintType_enum.DoPrintEXC, ex.Message);
            }
        }

        /// <summary>
        /// Describes one kind of log section by a short name, the text that opens it, the text that
        /// closes it and the error code to report if it fails. It also carries the start and end
        /// line numbers and the found flags for that section.
        /// </summary>
        public class ObjectSectionCBLog_cls
        {
            private string _SectionNameShort;
            public string SectionNameShort
            {
                get
                {
                    return _SectionNameShort;
                }
                set
                {
                    _SectionNameShort = value;
                }
            }
            private int _SectionStartAtLine;
            public int SectionStartAtLine
            {
                get
                {
                    return _SectionStartAtLine;
                }
                set
                {
                    _SectionStartAtLine = value;
                }
            }
            private int _SectionEndAtLine;
            public int SectionEndAtLine
            {
                get
                {
                    return _SectionEndAtLine;
                }
                set
                {
                    _SectionEndAtLine = value;
                }
            }
            private string _SectionStartKey;
            public string SectionStartKey
            {
                get
                {
                    return _SectionStartKey;
                }
                set
                {
                    _SectionStartKey = value;
                }
            }
            private string _SectionEndKey;
            public string SectionEndKey
            {
                get
                {
                    return _SectionEndKey;
                }
                set
                {
                    _SectionEndKey = value;
                }
            }
            private string _SectionErrorText;
            public string SectionErrorText
            {
                get
                {
                    return _SectionErrorText;
                }
                set
                {
                    _SectionErrorText = value;
                }
            }
            private string _SectionErrorCode;
            public string SectionErrorCode
            {
                get
                {
                    return _SectionErrorCode;
                }
                set
                {
                    _SectionErrorCode = value;
                }
            }
            private bool _SectionHasStart;
            public bool SectionHasStart
            {
                get
                {
                    return _SectionHasStart;
                }
                set
                {
                    _SectionHasStart = value;
                }
            }
            private bool _SectionHasEnd;
            public bool SectionHasEnd
            {
                get
                {
                    return _SectionHasEnd;
                }
                set
                {
                    _SectionHasEnd = value;
                }
            }
            /// <summary>
            /// Flags start false, the error text starts empty and the line numbers stay 0. The
            /// error code is first set to 0 and then overwritten at once by the argument.
            /// </summary>
            public ObjectSectionCBLog_cls(string sectionNameShort_p, string sectionStartKey_p, string sectionEndKey_p, string sectionErrorCode_p)
            {
                SectionErrorText = "";
                SectionErrorCode = "0";
                SectionHasStart = false;
                SectionHasEnd = false;

                SectionNameShort = sectionNameShort_p;
                SectionStartKey = sectionStartKey_p;
                SectionEndKey = sectionEndKey_p;
                SectionErrorCode = sectionErrorCode_p;
            }
        }

        /// <summary>
        /// Holds the lines of one object's section together with its CLI name, error and result
        /// text, the XML file path and whether writing the XML succeeded. It also carries a fresh
        /// set of section descriptors, so the found flags of one object never leak into another.
        /// </summary>
        public class ObjectSection_cls
        {
            private List<string> _SectionText_Lines;
            public List<string> SectionText_Lines
            {
                get
                {
                    return _SectionText_Lines;
                }
                set
                {
                    _SectionText_Lines = value;
                }
            }
            private string _ObjectCli;
            public string ObjectCli
            {
                get
                {
                    return _ObjectCli;
                }
                set
                {
                    _ObjectCli = value;
                }
            }
            private string _ErrTxt;
            public string ErrTxt
            {
                get
                {
                    return _ErrTxt;
                }
                set
                {
                    _ErrTxt = value;
                }
            }
            private string _ResultMsg;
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
            /// <summary>
            /// Filled by the constructor with 13 descriptors in a fixed order.
            /// </summary>
            private List<ObjectSectionCBLog_cls> _ClassificatedSections;
            public List<ObjectSectionCBLog_cls> ClassificatedSections
            {
                get
                {
                    return _ClassificatedSections;
                }
                set
                {
                    _ClassificatedSections = value;
                }
            }
            private string _xmlFile_DPNE;
            public string xmlFile_DPNE
            {
                get
                {
                    return _xmlFile_DPNE;
                }
                set
                {
                    _xmlFile_DPNE = value;
                }
            }
            private bool _WriteXmlOK;
            public bool WriteXmlOK
            {
                get
                {
                    return _WriteXmlOK;
                }
                set
                {
                    _WriteXmlOK = value;
                }
            }

            /// <summary>
            /// Every string starts empty rather than null and WriteXmlOK starts false, so callers
            /// can append to them or test them without null checks.
            /// </summary>
            public ObjectSection_cls()
            {
                SectionText_Lines = new List<string>();
                ObjectCli = "";
                ErrTxt = "";
                ResultMsg = "";
                ClassificatedSections = new List<ObjectSectionCBLog_cls>();
                xmlFile_DPNE = "";
                WriteXmlOK = false;

                // Short names and codes are not unique. Both feature-update variants share UF and
                // CBExtr-03, and US and SAVE share CBExtr-12.
                var classificatedSection_obj_01 = new ObjectSectionCBLog_cls(sectionNameShort_p: "PL", sectionStartKey_p: "Loading part", sectionEndKey_p: "partname =", sectionErrorCode_p: "CBExtr-02");
                var classificatedSection_obj_02 = new ObjectSectionCBLog_cls(sectionNameShort_p: "UF", sectionStartKey_p: "Update: All Features", sectionEndKey_p: "Update: All Features ---> passed", sectionErrorCode_p: "CBExtr-03");
                var classificatedSection_obj_03 = new ObjectSectionCBLog_cls(sectionNameShort_p: "UF", sectionStartKey_p: "Update: Via Feature Replay", sectionEndKey_p: "Update: Via Feature Replay ---> passed", sectionErrorCode_p: "CBExtr-03");
                var classificatedSection_obj_04 = new ObjectSectionCBLog_cls(sectionNameShort_p: "US", sectionStartKey_p: "Update: Structure Sync", sectionEndKey_p: "Update: Structure Sync ---> passed", sectionErrorCode_p: "CBExtr-12");
                var classificatedSection_obj_05 = new ObjectSectionCBLog_cls(sectionNameShort_p: "UD", sectionStartKey_p: "Update: Drawing views", sectionEndKey_p: "Update: Drawing views ---> passed", sectionErrorCode_p: "CBExtr-04");
                var classificatedSection_obj_06 = new ObjectSectionCBLog_cls(sectionNameShort_p: "PH", sectionStartKey_p: "Part Header Section", sectionEndKey_p: "Part Header Section --> passed", sectionErrorCode_p: "CBExtr-05");
                var classificatedSection_obj_07 = new ObjectSectionCBLog_cls(sectionNameShort_p: "MD", sectionStartKey_p: "Check_Model Section", sectionEndKey_p: "Check_Model Section --> passed", sectionErrorCode_p: "CBExtr-06");
                var classificatedSection_obj_08 = new ObjectSectionCBLog_cls(sectionNameShort_p: "AS", sectionStartKey_p: "Check_Assembly Section", sectionEndKey_p: "Check_Assembly Section --> passed", sectionErrorCode_p: "CBExtr-07");
                var classificatedSection_obj_09 = new ObjectSectionCBLog_cls(sectionNameShort_p: "DR", sectionStartKey_p: "Check_Drawing Section", sectionEndKey_p: "Check_Drawing Section --> passed", sectionErrorCode_p: "CBExtr-08");
                var classificatedSection_obj_10 = new ObjectSectionCBLog_cls(sectionNameShort_p: "EN", sectionStartKey_p: "Check_Entities Section", sectionEndKey_p: "Check_Entities Section --> passed", sectionErrorCode_p: "CBExtr-09");
                // CBXml uses the same start key as PL but a later end key, so it spans from
                // loading the part to the end of XML writing. CGM and SAVE use the generic end key
                // --> passed, which other sections' end keys also contain.
                var classificatedSection_obj_11 = new ObjectSectionCBLog_cls(sectionNameShort_p: "CBXml", sectionStartKey_p: "Loading part", sectionEndKey_p: "write_xml_end Section --> passed", sectionErrorCode_p: "CBExtr-10");
                var classificatedSection_obj_12 = new ObjectSectionCBLog_cls(sectionNameShort_p: "CGM", sectionStartKey_p: "CGM: ", sectionEndKey_p: "--> passed", sectionErrorCode_p: "CBExtr-11");
                var classificatedSection_obj_13 = new ObjectSectionCBLog_cls(sectionNameShort_p: "SAVE", sectionStartKey_p: "Save: ", sectionEndKey_p: "--> passed", sectionErrorCode_p: "CBExtr-12");

                // The order of insertion is the order of ClassificatedSections, so anything that
                // walks the list sees PL first and SAVE last.
                ClassificatedSections.Add(classificatedSection_obj_01);
                ClassificatedSections.Add(classificatedSection_obj_02);
                ClassificatedSections.Add(classificatedSection_obj_03);
                ClassificatedSections.Add(classificatedSection_obj_04);
                ClassificatedSections.Add(classificatedSection_obj_05);
                ClassificatedSections.Add(classificatedSection_obj_06);
                ClassificatedSections.Add(classificatedSection_obj_07);
                ClassificatedSections.Add(classificatedSection_obj_08);
                ClassificatedSections.Add(classificatedSection_obj_09);
                ClassificatedSections.Add(classificatedSection_obj_10);
                ClassificatedSections.Add(classificatedSection_obj_11);
                ClassificatedSections.Add(classificatedSection_obj_12);
                ClassificatedSections.Add(classificatedSection_obj_13);
            }

            /// <summary>
            /// Shows only the CLI name, so two objects with the same name print the same.
            /// </summary>
            public override string ToString()
            {
                return string.Format("ObjectCli:{0}", ObjectCli);
            }
        }

        public partial class NXSyslogObjectSectionParser_cls
        {
            /// <summary>
            /// One entry for each object section found in the syslog.
            /// </summary>
            private List<ObjectSection_cls> _ObjectsSections;
            public List<ObjectSection_cls> ObjectsSections
            {
                get
                {
                    return _ObjectsSections;
                }
                set
                {
                    _ObjectsSections = value;
                }
            }

            /// <summary>
            /// The list is created before ParseSections is called, so parsing always starts from an
            /// empty list and the property is never null afterwards.
            /// </summary>
            public NXSyslogObjectSectionParser_cls(string nxSyslog_DPNE)
            {
                ObjectsSections = new List<ObjectSection_cls>();
                ParseSections(nxSyslog_DPNE);
            }
        }
    }
}
