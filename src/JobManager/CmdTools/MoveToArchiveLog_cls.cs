/*
 * Loads a semicolon-separated move-to-archive log into a list of entries holding timestamp, file
 * name, full path and hash, and answers hash lookups against it. The constructor parses the file
 * straight away. If the file is missing or unreadable, MoveToArchiveEntrys is null, and both
 * lookup methods enumerate it, so callers must check it first. Each lookup picks, among the
 * matching entries, the one with the latest timestamp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using VALSALOR.Tools;
using JobManager.CmdTools.Controller;
using JobManager.CmdTools.Contracts;
using JobManager.CmdTools.LongTermArchivement_2014_02;
using VALSALOR.PlmJobManager.JobServer;


namespace JobManager.CmdTools
{
    public class MoveToArchiveLog_cls
    {
        public const String Log_N = "zzMoveToArchive";
        public const String Log_E = ".log";

        List<MoveToArchiveEntry_cls> _MoveToArchiveEntrys;

        /// <summary>
        /// Parses the file at the given path while constructing, so the entries are ready (or null)
        /// as soon as the object exists.
        /// </summary>
        public MoveToArchiveLog_cls(String moveToArchiveLog_DPNE_p)
        {
            MoveToArchiveEntrys = new System.Collections.Generic.List<MoveToArchiveEntry_cls>();
            MoveToArchiveLogParse(moveToArchiveLog_DPNE_p);
        }

        public System.Collections.Generic.List<MoveToArchiveEntry_cls> MoveToArchiveEntrys
        {
            get { return _MoveToArchiveEntrys; }
            set { _MoveToArchiveEntrys = value; }
        }
        /// <summary>
        /// Skips the first line and blank lines. Any line that throws while being split or indexed
        /// is reported and skipped, and the remaining lines are still read.
        /// </summary>
        private void MoveToArchiveLogParse(String moveToArchiveLog_DPNE_p)
        {
            String[] stringLines;

            if (File.Exists(moveToArchiveLog_DPNE_p))
            {
                try
                {
                    stringLines = File.ReadAllLines(moveToArchiveLog_DPNE_p);
                    // Starting at index 1 skips the file's first line.
                    for (Int32 lineNr = 1; lineNr <= stringLines.Length - 1; lineNr += 1)
                    {
                        if (!stringLines[lineNr].Equals(""))
                        {
                            try
                            {
                                // Field 0 holds the timestamp, field 5 is text of the form
                                // key:hash, and field 6 is the file. A line with fewer than seven
                                // fields throws and is skipped by the catch below.
                                String[] dataSet = stringLines[lineNr].Split(';');
                                MoveToArchiveEntry_cls moveToArchiveEntry = new MoveToArchiveEntry_cls();
                                DateTime dateTimeStamp = moveToArchiveEntry.DateTimeStamp;
                                // On a parse failure, TryParseExact sets the stamp to
                                // DateTime.MinValue, so that entry can never be picked as the
                                // latest by the lookups.
                                DateTime.TryParseExact(dataSet[0].Trim(), "yyyy-MM-dd_HH-mm-ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dateTimeStamp);
                                moveToArchiveEntry.DateTimeStamp = dateTimeStamp;
                                // Takes the text between the first and second ':' of field 5. A
                                // field without ':' throws, and the line is skipped.
                                moveToArchiveEntry.hashValue = dataSet[5].Trim().Split(':')[1];
                                // For a "source -> target" field only the part after '>' is kept,
                                // for example "a.stp -> D:\arch\a.stp" becomes "D:\arch\a.stp".
                                if (dataSet[6].Contains(" -> "))
                                {
                                    moveToArchiveEntry.fileName_NE = VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(dataSet[6].Trim().Split('>')[1].Trim());
                                    moveToArchiveEntry.fileName_DPNE = dataSet[6].Trim().Split('>')[1].Trim();
                                }
                                else
                                {
                                    moveToArchiveEntry.fileName_NE = VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(dataSet[6].Trim());
                                    moveToArchiveEntry.fileName_DPNE = dataSet[6].Trim();
                                }
                                MoveToArchiveEntrys.Add(moveToArchiveEntry);
                            }
                            catch (Exception fex)
                            {
                                JobManager.CmdTools.Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, "Error on parsing line [" + stringLines[lineNr] + "] in move to archive log: " + moveToArchiveLog_DPNE_p);
                                JobManager.CmdTools.Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, fex.Message);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A read failure discards all entries, not just the unreadable part.
                    MoveToArchiveEntrys = null;
                    JobManager.CmdTools.Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, "Error on reading move to archive log: " + moveToArchiveLog_DPNE_p);
                    JobManager.CmdTools.Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, ex.Message);
                }
            }
            else
            {
                MoveToArchiveEntrys = null;
                JobManager.CmdTools.Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, "Move to archive log does not exist: " + moveToArchiveLog_DPNE_p);
            }
        }
        /// <summary>
        /// Hashes the file with SHA256HashGet and looks up the log entry whose full path matches
        /// the second argument as a VB Like pattern (*, ?, #, [..]), ignoring case because both
        /// sides are upper-cased.
        /// </summary>
        public bool HashLogValuesEqual(String fileName_DPNE_p, String fileNameInMoveToArchiveLog)
        {
            String fileHash = JobManager.CmdTools.LOTAR_2014_02_01_MoveToArchive_cls.SHA256HashGet(fileName_DPNE_p);
            String hashValueFromLog = "";
            DateTime dateTimeStamp = DateTime.MinValue;

            foreach (MoveToArchiveEntry_cls mae in MoveToArchiveEntrys)
            {
                if (Microsoft.VisualBasic.CompilerServices.LikeOperator.LikeString(mae.fileName_DPNE.ToUpper(), fileNameInMoveToArchiveLog.ToUpper(), Microsoft.VisualBasic.CompareMethod.Binary))
                {
                    // Only a strictly later stamp replaces the current pick, so among equal stamps
                    // the first entry in the file wins.
                    if (DateTime.Compare(dateTimeStamp, mae.DateTimeStamp) < 0)
                    {
                        dateTimeStamp = mae.DateTimeStamp;
                        hashValueFromLog = mae.hashValue;
                    }
                }
            }
            // The stored hash of the newest match is compared with the computed hash by exact,
            // case-sensitive string equality.
            if (hashValueFromLog.Equals(fileHash))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Returns the hash of the latest entry for a file, or "" if nothing matches. With a
        /// wildcard the full path is matched as a pattern, ignoring case. Without one, the file
        /// name with extension is compared exactly and case-sensitively.
        /// </summary>
        public String HashLogValueGet(String fileName_DPNE_p, String wildcard_p = "")
        {
            String fileNameToFind = VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(fileName_DPNE_p);
            String returnHashValue = "";
            DateTime dateTimeStampLast = DateTime.MinValue;
            
            if (!String.IsNullOrEmpty(wildcard_p))
            {
                // Leading '*'s are collapsed to exactly one, so "foo.stp" and "**foo.stp" both
                // become "*foo.stp" and match any path ending in foo.stp.
                wildcard_p = wildcard_p.TrimStart('*');
                wildcard_p = "*" + wildcard_p;
                foreach (MoveToArchiveEntry_cls mae in MoveToArchiveEntrys)
                {
                    if (Microsoft.VisualBasic.CompilerServices.LikeOperator.LikeString(mae.fileName_DPNE.ToLower(), wildcard_p.ToLower(), Microsoft.VisualBasic.CompareMethod.Binary))
                    {
                        if (DateTime.Compare(dateTimeStampLast, mae.DateTimeStamp) < 0)
                        {
                            returnHashValue = mae.hashValue;
                            dateTimeStampLast = mae.DateTimeStamp;
                        }
                    }
                }
            }
            else
            {
                foreach (MoveToArchiveEntry_cls mae in MoveToArchiveEntrys)
                {
                    // Ordinal, case-sensitive comparison: "A.STP" does not match "a.stp" here,
                    // unlike the wildcard path.
                    if (mae.fileName_NE.Equals(fileNameToFind))
                    {
                        if (DateTime.Compare(dateTimeStampLast, mae.DateTimeStamp) < 0)
                        {
                            returnHashValue = mae.hashValue;
                            dateTimeStampLast = mae.DateTimeStamp;
                        }
                    }
                }
            }

            return returnHashValue;
        }

    }



    /// <summary>
    /// Holds one parsed log line. Every field is set in the constructor, so the lookups can call
    /// ToUpper, ToLower and Equals on entries without null checks.
    /// </summary>
    public class MoveToArchiveEntry_cls
    {
        DateTime _DateTimeStamp;
        String _fileName_NE;
        String _fileName_DPNE;
        String _hashValue;

        /// <summary>
        /// MinValue is the lowest possible stamp, so an entry whose stamp was never parsed never
        /// counts as the latest.
        /// </summary>
        public MoveToArchiveEntry_cls()
        {
            DateTimeStamp = DateTime.MinValue;
            fileName_NE = "";
            fileName_DPNE = "";
            hashValue = "";
        }

        public DateTime DateTimeStamp
        {
            get { return _DateTimeStamp; }
            set { _DateTimeStamp = value; }
        }
        
        public String fileName_NE
        {
            get { return _fileName_NE; }
            set { _fileName_NE = value; }
        }
        
        public String fileName_DPNE
        {
            get { return _fileName_DPNE; }
            set { _fileName_DPNE = value; }
        }
        
        public String hashValue
        {
            get { return _hashValue; }
            set { _hashValue = value; }
        }
    }





}
