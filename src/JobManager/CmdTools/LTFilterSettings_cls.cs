/*
 * Reads filter rules from semicolon-delimited files in a settings directory and tests an object's
 * data against them. The constructor finds the settings files matching a mask, sorts them, and
 * parses each one into an LTFilterSetting_cls. Each LTFilterSetting_cls keeps separate Start and
 * Ingest lists of LTFilter_cls rows, and each row's values come either inline or from referenced
 * value files. CheckLTFilterSettings keeps only the settings whose file name names the object's
 * type and runs the chosen list as an AND of white-list, black-list and date rules. It returns the
 * first setting whose rules all pass, or null. Caught load errors clear LoadSettingsOK, while rows
 * with an unknown source or logic are only logged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;
using JobManager.CmdTools.Controller;
using Microsoft.VisualBasic.FileIO;

namespace JobManager.CmdTools
{
    public class LTFilterSettings_cls
    {
        /// <summary>
        /// One entry per settings file that parsed without an exception, in sorted path order.
        /// CheckLTFilterSettings walks this list and returns the first match, so this order decides
        /// which file wins when several match.
        /// </summary>
        private List<LTFilterSetting_cls> _FilterSettings;
        public List<LTFilterSetting_cls> FilterSettings
        {
            get { return _FilterSettings; }
            set { _FilterSettings = value; }
        }

        /// <summary>
        /// Starts true and is cleared by any exception caught while listing, reading or parsing
        /// files. Rows dropped for an unknown source or logic name only log an error and leave it
        /// true.
        /// </summary>
        private bool _LoadSettingsOK;
        public bool LoadSettingsOK
        {
            get { return _LoadSettingsOK; }
            set { _LoadSettingsOK = value; }
        }

        /// <summary>
        /// Settings directory. LoadFilterSettings searches it for filter files, and ValuesGet uses
        /// it to resolve value-file references.
        /// </summary>
        private string _Y_LT_Settings_DP;
        private string Y_LT_Settings_DP
        {
            get { return _Y_LT_Settings_DP; }
            set { _Y_LT_Settings_DP = value; }
        }

        /// <summary>
        /// A file applies to an object type only if its name also contains "-TYPE-". For example,
        /// LT-Filter-Settings-ABC-1.csv applies to ObjectType "abc", because CheckLTFilterSettings
        /// upper-cases both sides.
        /// </summary>
        private const string FilterSettingsFileMask = "LT-Filter-Settings-*.csv";

        public LTFilterSettings_cls(string Y_LT_Settings_DP_p)
        {
            FilterSettings = new List<LTFilterSetting_cls>();
            LoadSettingsOK = true;
            Y_LT_Settings_DP = "";

            // Must be set before LoadFilterSettings runs, because both the file search and
            // ValuesGet read this directory.
            Y_LT_Settings_DP = Y_LT_Settings_DP_p;
            LoadFilterSettings();
        }

        /// <summary>
        /// Lists the matching files with SearchTopLevelOnly and sorts them so that files load in a
        /// fixed order. If the listing fails, no file is parsed and FilterSettings stays empty.
        /// </summary>
        private void LoadFilterSettings()
        {
            List<string> filterFilesInSettingsDir = new List<string>();

            try
            {
                filterFilesInSettingsDir.AddRange(JF_ToolsFile.FileFindAllFilesInSubDir(Y_LT_Settings_DP, FilterSettingsFileMask, Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly));
                filterFilesInSettingsDir.Sort();
            }
            catch (Exception e)
            {
                LoadSettingsOK = false;
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on getting LT-Filter-Settings_*.csv files", true);
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, e.Message, true);
                return;
            }

            // Each file is parsed on its own, so a failure in one file drops only that file's
            // setting.
            foreach (string filterFile_DPNE in filterFilesInSettingsDir)
                ParseFilterSettingsFile(filterFile_DPNE);

        }

        /// <summary>
        /// Expected columns are: 0 source name, 1 Start flag, 2 Ingest flag, 3 logic name, 4
        /// remark, and 5 onward values. The first row is a header and is skipped. The setting is
        /// added to FilterSettings only after the whole file is read, so any exception discards
        /// everything parsed from that file.
        /// </summary>
        private void ParseFilterSettingsFile(string filterFile_DPNE_p)
        {
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Start: parsing file [" + filterFile_DPNE_p + "]", true);

            LTFilterSetting_cls LTFilterSetting_obj = new LTFilterSetting_cls();
            LTFilterSetting_obj.FileName_NE = JF_ToolsFile.ParsePath_NE(filterFile_DPNE_p);
            List<string> linesOfFile = new List<string>();

            try
            {
                linesOfFile.AddRange(File.ReadAllLines(filterFile_DPNE_p));

                using (TextFieldParser parser = new TextFieldParser(filterFile_DPNE_p))
                {
                    parser.TextFieldType = FieldType.Delimited;
                    parser.SetDelimiters(new string[] { ";" });
                    // The first row read by the parser is the header and produces no filter.
                    bool isFirstLine = true;

                    while (!parser.EndOfData)
                    {
                        // A new filter per row, so filters added to the lists never share state
                        // between rows.
                        LTFilter_cls LTFilter_obj = new LTFilter_cls();
                        string[] lineValues = parser.ReadFields();

                        if (isFirstLine)
                        {
                            isFirstLine = false;
                            continue;
                        }

                        // Rows whose first column is empty, such as ";X;;white;note;A", are
                        // skipped silently.
                        if (lineValues == null || lineValues.Length < 1 | string.IsNullOrEmpty(lineValues[0]))
                            continue;

                        // A dot in the source name is written as an underscore to match the enum
                        // member names, so "O.Type" becomes "O_Type" and maps to
                        // LTFilterSource.O_Type.
                        string sourceTypeName = lineValues[0].Replace('.', '_');

                        bool corretSource = false;

                        // Compares case-insensitively against every LTFilterSource member name and
                        // takes the first match.
                        foreach (LTFilterSource s in System.Enum.GetValues(typeof(LTFilterSource)))
                        {
                            if (s.ToString().ToUpper().Equals(sourceTypeName.ToUpper()))
                            {
                                corretSource = true;
                                LTFilter_obj.Source = s;
                                break;
                            }
                        }

                        // A row with an unrecognised source is logged and dropped, but
                        // LoadSettingsOK stays true.
                        if (!corretSource)
                        {
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error: source [" + sourceTypeName + "] is not defined", true);
                            continue;
                        }

                        // Only "x" or "X" sets a flag, and anything else leaves it false. A row
                        // with fewer than five fields makes these index reads throw, and the outer
                        // catch then drops the whole file and clears LoadSettingsOK.
                        if (lineValues[1].ToUpper().Equals("X"))
                            LTFilter_obj.Start = true;

                        if (lineValues[2].ToUpper().Equals("X"))
                            LTFilter_obj.Ingest = true;

                        string logicToCheck = lineValues[3];

                        bool corretLogic = false;

                        // Logic names are matched case-insensitively against LTFilterLogic, so
                        // "White" selects LTFilterLogic.white.
                        foreach (LTFilterLogic s in System.Enum.GetValues(typeof(LTFilterLogic)))
                        {
                            if (s.ToString().ToUpper().Equals(logicToCheck.ToUpper()))
                            {
                                corretLogic = true;
                                LTFilter_obj.Logic = s;
                                break;
                            }
                        }

                        if (!corretLogic)
                        {
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error: logic [" + logicToCheck + "] is not defined", true);
                            continue;
                        }

                        LTFilter_obj.Remark = lineValues[4];

                        // Columns from index 5 onward are expanded into the filter's value list by
                        // ValuesGet.
                        LTFilter_obj.Values = ValuesGet(lineValues);

                        // A row flagged for both Start and Ingest goes into both lists as the same
                        // object. A row flagged for neither is parsed but used in neither list.
                        if (LTFilter_obj.Start)
                            LTFilterSetting_obj.StartFilterSettings.Add(LTFilter_obj);

                        if (LTFilter_obj.Ingest)
                            LTFilterSetting_obj.IngestFilterSettings.Add(LTFilter_obj);
                    }
                }
            }
            catch (Exception e)
            {
                // The setting built so far is dropped because the Add below is skipped.
                LoadSettingsOK = false;
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on reading file [" + filterFile_DPNE_p + "]", true);
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, e.Message, true);
                return;
            }

            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "End: parsing file [" + filterFile_DPNE_p + "]", true);
            FilterSettings.Add(LTFilterSetting_obj);
        }

        /// <summary>
        /// Builds a value list from every column after index 4. Each column is first treated as a
        /// file path under the settings directory. If that file exists, each non-blank trimmed line
        /// becomes a value; otherwise the trimmed column text itself does. For example, columns
        /// "AB*" and "list.txt", where list.txt holds "X1", a blank line and "X2 ", give ["AB*",
        /// "X1", "X2"]. Errors clear LoadSettingsOK but let the remaining columns continue.
        /// </summary>
        private List<string> ValuesGet(string[] values_p)
        {
            List<string> values = new List<string>();

            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "", true);
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Start: parsing values for line [" + String.Join(";", values_p) + "]", true);

            for (int i = 5; i <= values_p.Length - 1; i++)
            {
                try
                {
                    string DP_FE_OR_NE = values_p[i];
                    // Path.Combine returns the column unchanged when it is a rooted path, so
                    // absolute value-file paths also work.
                    string DP_NE = Path.Combine(Y_LT_Settings_DP, DP_FE_OR_NE);

                    if (File.Exists(DP_NE))
                    {
                        try
                        {
                            string[] linesInFile = File.ReadAllLines(DP_NE);
                            for (int j = 0; j < linesInFile.Length; j++)
                            {
                                string value = linesInFile[j];
                                if (!string.IsNullOrEmpty(value.Trim()))
                                    values.Add(value.Trim());
                            }
                        }
                        catch (Exception e)
                        {
                            LoadSettingsOK = false;
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on reading file [" + DP_NE + "]", true);
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, e.Message, true);
                        }
                    }
                    else
                    {
                        // Blank columns, such as trailing separators, add no value.
                        if (!string.IsNullOrEmpty(DP_FE_OR_NE.Trim()))
                            values.Add(DP_FE_OR_NE.Trim());
                    }
                }
                catch (Exception e)
                {
                    LoadSettingsOK = false;
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on parsing values for line [" + String.Join(";", values_p) + "]", true);
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, e.Message, true);
                }

            }

            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "End: parsing values for line [" + String.Join(";", values_p) + "]", true);
            return values;
        }

        /// <summary>
        /// Selects every setting whose file name contains "-" + ObjectType + "-", compared
        /// case-insensitively. For each one it takes the Start or Ingest list and returns the first
        /// setting whose rules all pass. It returns null when no file matches or every matching
        /// file fails. A matching file with an empty list for the requested kind passes
        /// automatically.
        /// </summary>
        public LTFilterSetting_cls CheckLTFilterSettings(ref ObjectData_cls objectDataSet_obj_p, ref ObjectData_cls itemRef_obj_p, JMgrDRALERIAId_cls JobMgrDraleriaId_obj_p, FilterCheckType FilterCheckType_p)
        {
            foreach (LTFilterSetting_cls LTFilterSetting_obj in FilterSettings)
            {
                if (!LTFilterSetting_obj.FileName_NE.ToUpper().Contains("-" + objectDataSet_obj_p.ObjectType.ToUpper() + "-"))
                    continue;

                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "", true);
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Start: checking filters for file [" + LTFilterSetting_obj.FileName_NE + "]", true);

                List<LTFilter_cls> LTFilters_toCheck = new List<LTFilter_cls>();

                // Any FilterCheckType other than Start and Ingest keeps the empty list created
                // above, and an empty list counts as a pass.
                switch (FilterCheckType_p)
                {
                    case FilterCheckType.Start:
                        LTFilters_toCheck = LTFilterSetting_obj.StartFilterSettings;
                        break;
                    case FilterCheckType.Ingest:
                        LTFilters_toCheck = LTFilterSetting_obj.IngestFilterSettings;
                        break;
                }

                bool result = CheckAllFiltersTrue(ref LTFilters_toCheck, ref objectDataSet_obj_p, ref itemRef_obj_p, JobMgrDraleriaId_obj_p);
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Total Result [" + result.ToString() + "] for file [" + LTFilterSetting_obj.FileName_NE + "]", true);
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "End: checking filters for file [" + LTFilterSetting_obj.FileName_NE + "]", true);

                if (result)
                    return LTFilterSetting_obj;
            }

            return null;
        }

        /// <summary>
        /// ANDs the rules in list order and returns false at the first failing rule, so later rules
        /// are neither evaluated nor logged. Rules with unknown or Info logic are skipped. A logic
        /// value not handled by the switch leaves checkresult true.
        /// </summary>
        private bool CheckAllFiltersTrue(ref List<LTFilter_cls> filtersToCheck, ref ObjectData_cls objectDataSet_obj_p, ref ObjectData_cls itemRef_obj_p, JMgrDRALERIAId_cls jobMgrDraleriaId_obj_p)
        {
            foreach (LTFilter_cls LTFilters_obj in filtersToCheck)
            {
                if (LTFilters_obj.Logic == LTFilterLogic.unknown | LTFilters_obj.Logic == LTFilterLogic.Info)
                    continue;

                // A null source value, for example from LT_Supplement, makes the white, black and
                // date checks all return false through their exception handling.
                string valueToCheck = SourceValueGet(LTFilters_obj.Source, ref objectDataSet_obj_p, ref itemRef_obj_p, jobMgrDraleriaId_obj_p);

                bool checkresult = true;

                switch (LTFilters_obj.Logic)
                {
                    case LTFilterLogic.white:
                        checkresult = WhiteListCheck(LTFilters_obj, valueToCheck);
                        PrintCheckResult(checkresult, LTFilters_obj, valueToCheck);
                        break;
                    case LTFilterLogic.black:
                        checkresult = BlackListCheck(LTFilters_obj, valueToCheck);
                        PrintCheckResult(checkresult, LTFilters_obj, valueToCheck);
                        break;
                    case LTFilterLogic.older:
                    case LTFilterLogic.newer:
                        checkresult = DateCheck(LTFilters_obj, valueToCheck);
                        PrintCheckResult(checkresult, LTFilters_obj, valueToCheck);
                        break;
                }

                if (!checkresult)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Parses the object's value and the filter's first value with the same
        /// "dd.MM.yyyy_HH:mm:ss" pattern and compares them strictly. For example, with filter
        /// 01.01.2020_00:00:00 and object 02.01.2020_00:00:00, newer is true and older is false.
        /// Equal dates fail both checks. A parse failure on either side fails the rule.
        /// </summary>
        private bool DateCheck(LTFilter_cls LTFilter_obj_p, string valueToCheck_p)
        {
            DateTime dateToCheckAgainst = DateTime.MinValue;
            try
            {
                // SourceValueGet writes O_Rel_Date with this same pattern, so the release date
                // round-trips through this parse.
                dateToCheckAgainst = DateTime.ParseExact(valueToCheck_p, "dd.MM.yyyy_HH:mm:ss", null);
            }
            catch (Exception e)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on parsing String [" + valueToCheck_p + "] to date. Format hast to be dd.MM.yyyy_HH:mm:ss", true);
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, e.Message, true);
                return false;
            }

            DateTime dateValueFromFilter = DateTime.MinValue;
            try
            {
                dateValueFromFilter = DateTime.ParseExact(LTFilter_obj_p.Values[0], "dd.MM.yyyy_HH:mm:ss", null);
            }
            catch (Exception e)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on parsing String [" + LTFilter_obj_p.Values[0] + "] to date. Format hast to be dd.MM.yyyy_HH:mm:ss", true);
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, e.Message, true);
                return false;
            }

            // Only the first filter value is used as the threshold, and any further values are
            // ignored.
            if (LTFilter_obj_p.Logic == LTFilterLogic.newer)
            {
                if (DateTime.Compare(dateToCheckAgainst, dateValueFromFilter) > 0)
                    return true;
                else
                    return false;
            }
            else if (LTFilter_obj_p.Logic == LTFilterLogic.older)
            {
                if (DateTime.Compare(dateToCheckAgainst, dateValueFromFilter) < 0)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Splits the source value into parts, and every non-blank part must match at least one
        /// list entry. Entries containing *, _, ?, [ or ] are compared with the VB Like operator,
        /// and the others with plain equality. Both sides are upper-cased first, so the match is
        /// case-insensitive. For example, "[A-C]1" matches "b1" and "AB*" matches "abc". Any
        /// exception fails the check.
        /// </summary>
        private bool WhiteListCheck(LTFilter_cls LTFilter_obj_p, string valueToCheck_p)
        {
            try
            {
                List<string> valuesToSplit = new List<string>();
                LTFilterSource currentSource = LTFilter_obj_p.Source;
                List<string> lookForValue = LTFilter_obj_p.Values;

                // Project info arrives as bracketed items. "[P1][P2]" splits on ']' into "[P1",
                // "[P2" and "", and after trimming '[' this gives "P1" and "P2". Other sources
                // split on ';' when it is present.
                if (currentSource == LTFilterSource.O_Prj_Info)
                    foreach (string s in valueToCheck_p.Split(']'))
                    {
                        if (!s.Equals(""))
                            valuesToSplit.Add(s.Trim('['));
                    }
                else if (valueToCheck_p.Contains(";"))
                    valuesToSplit.AddRange(valueToCheck_p.Split(';'));
                else
                    valuesToSplit.Add(valueToCheck_p);

                // An empty source value fails a white list. For example, "" gives either one empty
                // part or, for project info, no parts.
                if (valuesToSplit.Count == 0 || (valuesToSplit.Count == 1 && String.IsNullOrEmpty(valuesToSplit[0])))
                {
                    return false;
                }

                // Parts that are only whitespace are ignored. So "A; " is checked as "A" alone,
                // but the parts themselves are compared untrimmed.
                foreach (string valueToCheck in valuesToSplit)
                {
                    if (!valueToCheck.Trim().Equals(""))
                    {
                        bool foundValue = false;

                        foreach (string whiteListEntry in lookForValue)
                        {
                            if (whiteListEntry.Contains("*") | whiteListEntry.Contains("_") | whiteListEntry.Contains("?") | whiteListEntry.Contains("[") | whiteListEntry.Contains("]"))
                            {
                                if (Microsoft.VisualBasic.CompilerServices.LikeOperator.LikeString(valueToCheck.ToUpper(), whiteListEntry.ToUpper(), Microsoft.VisualBasic.CompareMethod.Binary))
                                {
                                    foundValue = true;
                                }
                            }
                            else
                            {
                                if (valueToCheck.ToUpper().Equals(whiteListEntry.ToUpper()))
                                    foundValue = true;
                            }

                        }
                        if (!foundValue)
                            return false;
                    }
                }


            }
            catch (Exception e)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on white list check: ", true);
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, e.Message, true);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fails as soon as any non-empty part matches any list entry, using the same split and the
        /// same Like-or-equality rule as the white list. Unlike the white list, an empty source
        /// value passes. Parts are compared as split, without trimming, and only exactly empty
        /// parts are skipped.
        /// </summary>
        private bool BlackListCheck(LTFilter_cls LTFilter_obj_p, string valueToCheck_p)
        {
            try
            {
                List<string> valuesToSplit = new List<string>();
                LTFilterSource currentSource = LTFilter_obj_p.Source;
                List<string> BlackList = LTFilter_obj_p.Values;

                if (currentSource == LTFilterSource.O_Prj_Info)
                    foreach (string s in valueToCheck_p.Split(']'))
                    {
                        if (!s.Equals(""))
                            valuesToSplit.Add(s.Trim('['));
                    }
                else if (valueToCheck_p.Contains(";"))
                    valuesToSplit.AddRange(valueToCheck_p.Split(';'));
                else
                    valuesToSplit.Add(valueToCheck_p);

                foreach (string valueToCheck in valuesToSplit)
                {
                    if (!valueToCheck.Equals(""))
                    {
                        foreach (string BlackListEntry in BlackList)
                        {
                            if (BlackListEntry.Contains("*") | BlackListEntry.Contains("_") | BlackListEntry.Contains("?") | BlackListEntry.Contains("[") | BlackListEntry.Contains("]"))
                            {
                                if (Microsoft.VisualBasic.CompilerServices.LikeOperator.LikeString(valueToCheck.ToUpper(), BlackListEntry.ToUpper(), Microsoft.VisualBasic.CompareMethod.Binary))
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                if (valueToCheck.ToUpper().Equals(BlackListEntry.ToUpper()))
                                    return false;
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on black list check: ", true);
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, e.Message, true);
                return false;
            }
        }

        /// <summary>
        /// Logs one line per evaluated rule. Bracketed project info "[P1][P2]" is shown as "P1;P2",
        /// the filter values are joined with ';', and a null source value is shown as empty.
        /// </summary>
        private void PrintCheckResult(bool result_p, LTFilter_cls LTFilter_obj_p, string valuesToCheck_p)
        {
            string valuestoCheck = (valuesToCheck_p ?? "").Replace("][", ";").Trim('[').Trim(']');
            string allValuesToCheckAgainst = "";

            foreach (string valueFromFilter in LTFilter_obj_p.Values)
                allValuesToCheckAgainst = allValuesToCheckAgainst + valueFromFilter + ";";

            allValuesToCheckAgainst = allValuesToCheckAgainst.Trim(';');

            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("Result:[{4}] Source:[{0}] Logic:[{1}] SourceValue:[{2}] ValuesToCheckAgainst:[{3}]", LTFilter_obj_p.Source.ToString(), LTFilter_obj_p.Logic.ToString(), valuestoCheck, allValuesToCheckAgainst, result_p.ToString()), true);
        }

        /// <summary>
        /// Maps each source to one field of the object data, the item reference or the id data. The
        /// O_UGMasterType, O_Prj_Info and O_Rel_Date sources read the item reference, not
        /// objectDataSet. Both release-state sources return the same field. LT_Supplement, unknown
        /// and any other source return null.
        /// </summary>
        private string SourceValueGet(LTFilterSource LTFilterSource_p, ref ObjectData_cls objectDataSet_obj_p, ref ObjectData_cls itemRef_obj_p, JMgrDRALERIAId_cls jobMgrDraleriaId_obj_p)
        {
            switch (LTFilterSource_p)
            {
                case LTFilterSource.O_Type:
                    return objectDataSet_obj_p.ObjectType;

                case LTFilterSource.O_UGMasterType:
                    return itemRef_obj_p.ObjectUgMaster_Type;

                case LTFilterSource.Ir_Type:
                    return itemRef_obj_p.ObjectType;

                case LTFilterSource.O_Prj_Info:
                    return itemRef_obj_p.ObjectPrjIds;

                case LTFilterSource.O_Rel_Date:
                    // Uses the same pattern that DateCheck parses with.
                    return itemRef_obj_p.ObjectReleaseDate.ToString("dd.MM.yyyy_HH:mm:ss");

                case LTFilterSource.Ir_Rel_State_Start:
                    return itemRef_obj_p.ObjectReleaseState;

                case LTFilterSource.Ir_Rel_State_Ingest:
                    return itemRef_obj_p.ObjectReleaseState;

                case LTFilterSource.Parttype:
                    return objectDataSet_obj_p.ObjectAttr01;

                case LTFilterSource.PM0Documentname:
                    return jobMgrDraleriaId_obj_p.PM0Documentname;

                case LTFilterSource.PM0Type:
                    return jobMgrDraleriaId_obj_p.PM0Type;

                case LTFilterSource.PM0Sheetnr:
                    return jobMgrDraleriaId_obj_p.PM0Sheetnr;

                case LTFilterSource.PM0Issue:
                    return jobMgrDraleriaId_obj_p.PM0Issue;

                case LTFilterSource.PM0Revision:
                    return jobMgrDraleriaId_obj_p.PM0Revision;

                case LTFilterSource.PM0Planusage:
                    return jobMgrDraleriaId_obj_p.PM0Planusage;

                case LTFilterSource.PM0Language:
                    return jobMgrDraleriaId_obj_p.PM0Language;

                case LTFilterSource.PM0Orgparticipantname:
                    return jobMgrDraleriaId_obj_p.PM0Orgparticipantname;

                case LTFilterSource.LT_Supplement:
                    return null;

                case LTFilterSource.unknown:
                    return null;

                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// Holds the rules parsed from one settings file. FileName_NE is what CheckLTFilterSettings
    /// matches against the object type.
    /// </summary>
    public class LTFilterSetting_cls {
        private string _FileName_NE;
        public string FileName_NE
        {
            get { return _FileName_NE; }
            set { _FileName_NE = value; }
        }

        private List<LTFilter_cls> _StartFilterSettings;
        public List<LTFilter_cls> StartFilterSettings {
            get { return _StartFilterSettings; }
            set { _StartFilterSettings = value; }
        }

        private List<LTFilter_cls> _IngestFilterSettings;
        public List<LTFilter_cls> IngestFilterSettings {
            get { return _IngestFilterSettings; }
            set { _IngestFilterSettings = value; }
        }

        /// <summary>
        /// The lists start empty, so the parser can add to them and a file with no usable rows
        /// still has valid lists.
        /// </summary>
        public LTFilterSetting_cls() {
            FileName_NE = "";
            StartFilterSettings = new List<LTFilter_cls>();
            IngestFilterSettings = new List<LTFilter_cls>();
        }

        /// <summary>
        /// Returns the values of the first filter in the chosen list whose source matches, joined
        /// with ';'. For example, values ["A", "B"] give "A;B". Returns "" when no filter matches
        /// or when the check type is neither Start nor Ingest. Later filters with the same source
        /// are ignored.
        /// </summary>
        public string GetValueOfFilter(LTFilterSource LTFilterSource_p, FilterCheckType FilterCheckType_p) {
            string value = "";

            List<LTFilter_cls> FilterSettings = new List<LTFilter_cls>();

            if (FilterCheckType_p == FilterCheckType.Start)
                FilterSettings = this.StartFilterSettings;

            if (FilterCheckType_p == FilterCheckType.Ingest)
                FilterSettings = this.IngestFilterSettings;

            foreach (LTFilter_cls LTFilterSetting in FilterSettings) {
                if (LTFilterSetting.Source == LTFilterSource_p) {
                    foreach (String valueOfList in LTFilterSetting.Values) {
                        value = value + valueOfList + ";";
                    }

                    break;
                }
            }

            // Drops the trailing separator added in the loop.
            return value.Trim(';').Trim();
        }
    }

    /// <summary>
    /// One parsed row of a settings file: its source, Start and Ingest flags, logic, remark and
    /// match values.
    /// </summary>
    public class LTFilter_cls
    {
        private LTFilterSource _Source;
        public LTFilterSource Source
        {
            get { return _Source; }
            set { _Source = value; }
        }

        private bool _Start;
        public bool Start
        {
            get { return _Start; }
            set { _Start = value; }
        }

        private bool _Ingest;
        public bool Ingest
        {
            get { return _Ingest; }
            set { _Ingest = value; }
        }

        private LTFilterLogic _Logic;
        public LTFilterLogic Logic
        {
            get { return _Logic; }
            set { _Logic = value; }
        }

        private string _Remark;
        public string Remark
        {
            get { return _Remark; }
            set { _Remark = value; }
        }

        private List<string> _Values;
        public List<string> Values
        {
            get { return _Values; }
            set { _Values = value; }
        }

        /// <summary>
        /// Unknown source and logic are the defaults, and filters with unknown logic are skipped by
        /// CheckAllFiltersTrue.
        /// </summary>
        public LTFilter_cls()
        {
            Source = LTFilterSource.unknown;
            Start = false;
            Ingest = false;
            Logic = LTFilterLogic.unknown;
            Remark = "";
            Values = new List<string>();
        }
    }
}
