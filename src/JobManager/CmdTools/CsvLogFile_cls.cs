/*
 * Keeps a semicolon-separated log with one row per object, keyed by the text in the row's first
 * column, and reads one row back into an ObjectLine_cls. Write creates the file on first use with
 * two label lines and a header row, then inserts the object's row or replaces an earlier one. Each
 * row is laid out over 848 columns by the index constants, and the checker lists of objectForCsv
 * expand into fixed blocks. ReadCsvFile finds the row whose first field equals object_PUID, and
 * LineToObjectParse walks the same column map back into objectForCsv. File access goes through
 * helpers that retry after exceptions and report the last failure through Tools.PrintMsg instead
 * of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using JobManager.CmdTools.Controller;
using Microsoft.VisualBasic.CompilerServices;
using System.Threading;
namespace JobManager.CmdTools
{
    /// <summary>
    /// One instance serves one object: the site and PUID given to the constructor fill the first
    /// line and select the row to read, and objectForCsv holds the values written or read. Columns
    /// are numbered from 1, so column c is entry c - 1 after a line is split on ';'.
    /// </summary>
    public class CsvLogFile_cls
    {
        public const char seperator = ';';
        public const int StartIndex = 1;
        /// <summary>
        /// When the checker lists have the sizes the ranges expect, every line written has EndIndex
        /// fields, each closed by ';'. Splitting such a line gives EndIndex + 1 entries, and the
        /// last one is empty.
        /// </summary>
        public const int EndIndex = 848;
        /// <summary>
        /// The ranges are inclusive column numbers. The first line labels columns 10-13, 14-17,
        /// 18-156 and 157-848 by group. The CheckMate checkers take 25-156, which is 132 columns or
        /// 33 checkers of 4 fields. The CADIQ STP and JT checkers take 169-508 and 509-848: 340
        /// columns each, or 68 checkers of 5 fields.
        /// </summary>
        public const int ManagePGStartIndex = 0x0a;
        public const int ManagePGEndIndex = 0x0d;
        public const int TranslationStartIndex = 0x0e;
        public const int TranslationEndIndex = 0x11;
        public const int CheckMateStartIndex = 0x12;
        public const int CheckMateEndIndex = 0x9c;
        public const int CheckMateCheckerStartIndex = 0x19;
        public const int CheckMateCheckerEndIndex = 0x9c;
        /// <summary>
        /// The width of a checker block that is written comes from the size of its list. The block
        /// fills its range only when CM_Checkers has CheckMateCheckerCount entries and each CADIQ
        /// list has 68; any other size shifts every later column.
        /// </summary>
        public const int CheckMateCheckerCount = 0x21;
        public const int CadiqStartIndex = 0x9d;
        public const int CadiqEndIndex = 848;
        public const int CADIQ_STP_CheckerStartIndex = 0xa9;
        public const int CADIQ_STP_CheckerEndIndex = 508;
        public const int CADIQ_STP_CheckerCount = 0x44;
        public const int CADIQ_JT_CheckerStartIndex = 0x1fd;
        public const int CADIQ_JT_CheckerEndIndex = 848;
        public const int CADIQ_JT_CheckerCount = 0x44;
        private FirstLine_cls _firstLine_obj;
        private SecondLine_cls _secondLine_obj;
        private ThirdLine_cls _thirdLine_obj;
        /// <summary>
        /// Values of this object's row: Write serialises them, and ReadCsvFile overwrites them in
        /// place.
        /// </summary>
        private ObjectLine_cls _objectForCsv;
        /// <summary>
        /// ReadCsvFile selects the line whose first field equals this value, while Write keys the
        /// row by objectForCsv.PUID, so the two must agree for a written row to be found again.
        /// </summary>
        private string _object_PUID;
        private string _object_Site;

        /// <summary>
        /// The line objects are created here, so the start time in the first line of a new file is
        /// taken when this logger is constructed, not when Write runs.
        /// </summary>
        public CsvLogFile_cls(string object_Site_p, string object_PUID_p)
        {
            this.firstLine_obj = new FirstLine_cls();
            this.secondLine_obj = new SecondLine_cls();
            this.thirdLine_obj = new ThirdLine_cls();
            this.objectForCsv = new ObjectLine_cls();
            this.object_PUID = "";
            this.object_Site = "";
            this.object_PUID = object_PUID_p;
            this.object_Site = object_Site_p;
        }

        private FirstLine_cls firstLine_obj
        {
            get
            {
                return this._firstLine_obj;
            }
            set
            {
                this._firstLine_obj = value;
            }
        }

        private SecondLine_cls secondLine_obj
        {
            get
            {
                return this._secondLine_obj;
            }
            set
            {
                this._secondLine_obj = value;
            }
        }

        private ThirdLine_cls thirdLine_obj
        {
            get
            {
                return this._thirdLine_obj;
            }
            set
            {
                this._thirdLine_obj = value;
            }
        }

        public ObjectLine_cls objectForCsv
        {
            get
            {
                return this._objectForCsv;
            }
            set
            {
                this._objectForCsv = value;
            }
        }

        public string object_PUID
        {
            get
            {
                return this._object_PUID;
            }
            set
            {
                this._object_PUID = value;
            }
        }

        /// <summary>
        /// Written into column 5 of the first line of a new file.
        /// </summary>
        public string object_Site
        {
            get
            {
                return this._object_Site;
            }
            set
            {
                this._object_Site = value;
            }
        }

        /// <summary>
        /// Takes the first-time path when file_DPNE is missing: the group label line, the checker
        /// label line and the header row are written before the object row. forExternal_p blanks
        /// selected columns of the object row only.
        /// </summary>
        public void Write(string file_DPNE, bool forExternal_p = false)
        {
            // File.Exists is the only test, so an existing empty file gets no label lines.
            if (!File.Exists(file_DPNE))
            {
                this.WriteFirstLine(file_DPNE);
                this.WriteSecondLine(file_DPNE);
                // The header row runs thirdLine_obj.HeaderLine through the same column map as the
                // data rows, so each name sits above its values. It reaches the file through
                // objectLineToCsvFile, which writes only to an existing file; the append in
                // WriteFirstLine has just created it.
                this.WriteObjectLine(file_DPNE, this.thirdLine_obj.HeaderLine, false);
            }
            // The object row is inserted, or it replaces an earlier row with the same first field,
            // so a second Write for one PUID updates the row instead of adding another.
            this.WriteObjectLine(file_DPNE, this.objectForCsv, forExternal_p);
        }

        /// <summary>
        /// Builds 848 fields, each closed by ';'. Columns 1-2 hold the start label and time and
        /// columns 4-5 the site label and object_Site. Each group label is repeated in every column
        /// of its range; for example, column 12 holds ManagePGLabel and column 200 holds
        /// CadiqLabel. Columns 3 and 6-9 stay empty.
        /// </summary>
        private void WriteFirstLine(string file_DPNE_p)
        {
            StringBuilder sb = new StringBuilder();
            int i = 1;
            do
            {
                switch (i)
                {
                    case 1:
                        sb.Append(this.firstLine_obj.StartTimeLabel);
                        break;

                    case 2:
                        // DateTime.ToString() without a format uses the current culture, so the
                        // text of the start time depends on the machine's settings.
                        sb.Append(this.firstLine_obj.StartTime.ToString());
                        break;

                    case 4:
                        sb.Append(this.firstLine_obj.TCSiteLabel);
                        break;

                    case 5:
                        sb.Append(this.object_Site);
                        break;
                }
                // The range labels are tested after the switch and start at column 10, so no
                // column gets both a switch value and a range label.
                if ((i >= ManagePGStartIndex) && (i <= ManagePGEndIndex))
                {
                    sb.Append(this.firstLine_obj.ManagePGLabel);
                }
                else if ((i >= TranslationStartIndex) && (i <= TranslationEndIndex))
                {
                    sb.Append(this.firstLine_obj.TranslationLabel);
                }
                else if ((i >= CheckMateStartIndex) && (i <= CheckMateEndIndex))
                {
                    sb.Append(this.firstLine_obj.CheckMateLabel);
                }
                else if ((i >= CadiqStartIndex) && (i <= CadiqEndIndex))
                {
                    sb.Append(this.firstLine_obj.CadiqLabel);
                }
                sb.Append(';');
                i += 1;
            }
            while (i <= 848);
            // The line is appended, not merged, because this runs only when Write found no file.
            this.AppendLineToFileTryNTimes(file_DPNE_p, sb.ToString(), 30, 0);
        }

        /// <summary>
        /// Puts the label of each checker block into every column of that block and leaves columns
        /// 1-24 and 157-168 empty. The second line's first field is therefore empty.
        /// </summary>
        private void WriteSecondLine(string file_DPNE_p)
        {
            StringBuilder sb = new StringBuilder();
            int i = 1;
            do
            {
                if ((i >= CheckMateCheckerStartIndex) && (i <= CheckMateCheckerEndIndex))
                {
                    sb.Append(this.secondLine_obj.CheckMateCheckerLabel);
                }
                else if ((i >= CADIQ_STP_CheckerStartIndex) && (i <= CADIQ_STP_CheckerEndIndex))
                {
                    sb.Append(this.secondLine_obj.CADIQ_STP_CheckerLabel);
                }
                else if ((i >= CADIQ_JT_CheckerStartIndex) && (i <= CADIQ_JT_CheckerEndIndex))
                {
                    sb.Append(this.secondLine_obj.CADIQ_JT_CheckerLabel);
                }
                sb.Append(';');
                i += 1;
            }
            while (i <= 848);
            this.AppendLineToFileTryNTimes(file_DPNE_p, sb.ToString(), 30, 0);
        }

        /// <summary>
        /// Builds one row in the column order above and hands it to objectLineToCsvFile. An
        /// exception while building is logged, and the row is then not written.
        /// </summary>
        private void WriteObjectLine(string file_DPNE_p, ObjectLine_cls object_p, bool expternal_p = false)
        {
            // i is the column number. The switch on i - StartIndex covers the fixed columns 1-25,
            // and the default branch covers the CADIQ columns from 157 on.
            int i = 1;
            StringBuilder sb = new StringBuilder();
            try
            {
                do
                {
                    switch (i - StartIndex)
                    {
                        case 0:
                            sb.Append(this.SeperatorReplace(object_p.PUID));
                            break;

                        case 1:
                            // External rows leave this column empty but still add its ';' after
                            // the switch, so every later column stays in place. The other
                            // expternal_p checks work the same way.
                            if (expternal_p)
                            {
                                break;
                            }
                            sb.Append(this.SeperatorReplace(object_p.Ir_ID));
                            break;

                        case 2:
                            sb.Append(this.SeperatorReplace(object_p.Ir_Type));
                            break;

                        case 3:
                            sb.Append(this.SeperatorReplace(object_p.Ir_Description));
                            break;

                        case 4:
                            sb.Append(this.SeperatorReplace(object_p.O_Rel_State));
                            break;

                        case 5:
                            sb.Append(this.SeperatorReplace(object_p.O_Rel_State_Date.ToString()));
                            break;

                        case 6:
                            if (expternal_p)
                            {
                                break;
                            }
                            sb.Append(this.SeperatorReplace(object_p.O_Prj_Info));
                            break;

                        case 7:
                            if (expternal_p)
                            {
                                break;
                            }
                            sb.Append(this.SeperatorReplace(object_p.SIP_DP));
                            break;

                        case 8:
                            sb.Append(this.SeperatorReplace(object_p.PartType));
                            break;

                        case 9:
                            sb.Append(this.SeperatorReplace(object_p.LTI_O_P_08));
                            break;

                        case 10:
                            sb.Append(this.SeperatorReplace(object_p.LTI_P_Res_Msg));
                            break;

                        case 11:
                            sb.Append(this.SeperatorReplace(object_p.LTI_P_Res_Ext_Data));
                            break;

                        case 12:
                            if (expternal_p)
                            {
                                break;
                            }
                            sb.Append(this.SeperatorReplace(object_p.LTI_P_Res_LNK));
                            break;

                        case 13:
                            sb.Append(this.SeperatorReplace(object_p.TL_O_P_02));
                            break;

                        case 14:
                            sb.Append(this.SeperatorReplace(object_p.TL_P_Res_Msg));
                            break;

                        case 15:
                            sb.Append(this.SeperatorReplace(object_p.TL_P_Res_Ext_Data));
                            break;

                        case 0x10:
                            if (expternal_p)
                            {
                                break;
                            }
                            sb.Append(this.SeperatorReplace(object_p.TL_P_Res_LNK));
                            break;

                        case 0x11:
                            sb.Append(this.SeperatorReplace(object_p.CM_O_P_10));
                            break;

                        case 0x12:
                            sb.Append(this.SeperatorReplace(object_p.CM_P_Res_Msg));
                            break;

                        case 0x13:
                            sb.Append(this.SeperatorReplace(object_p.CM_P_Res_Ext_Data));
                            break;

                        case 20:
                            if (expternal_p)
                            {
                                break;
                            }
                            sb.Append(this.SeperatorReplace(object_p.CM_P_Res_LNK));
                            break;

                        case 0x15:
                            sb.Append(this.SeperatorReplace(object_p.CM_Runtime));
                            break;

                        case 0x16:
                            sb.Append(this.SeperatorReplace(object_p.CM_LV1));
                            break;

                        case 0x17:
                            sb.Append(this.SeperatorReplace(object_p.CM_LV2));
                            break;

                        // Writes the whole CheckMate block in one step, with 4 fields per checker.
                        // The last ';' is cut because the loop adds one after the switch. Setting
                        // i to 156 makes the next column 157, the CADIQ start; 33 checkers give
                        // 132 fields, exactly columns 25-156.
                        case 0x18:
                        {
                            string tmp = "";
                            foreach (CheckMateChecker_csv_cls checker_csv_p in object_p.CM_Checkers)
                            {
                                tmp = tmp + this.SeperatorReplace(checker_csv_p.Shortname) + ";";
                                tmp = tmp + this.SeperatorReplace(checker_csv_p.Status) + ";";
                                tmp = tmp + this.SeperatorReplace(checker_csv_p.ErrorCount) + ";";
                                tmp = tmp + this.SeperatorReplace(checker_csv_p.MaxError) + ";";
                            }
                            // An empty CM_Checkers leaves tmp empty, so Substring(0, -1) throws.
                            // The catch then logs the error, and the row is not written.
                            sb.Append(tmp.Substring(0, tmp.Length - 1));
                            i = 0x9c;
                            break;
                        }
                        // Only columns from 157 on reach this branch, because the CheckMate block
                        // jumps i past 26-156. i - CadiqStartIndex maps columns 157 to 169 onto
                        // cases 0 to 12.
                        default:
                            switch ((i - CadiqStartIndex))
                            {
                                case 0:
                                    sb.Append(this.SeperatorReplace(object_p.CADIQ_O_P_06));
                                    break;

                                case 1:
                                    sb.Append(this.SeperatorReplace(object_p.CADIQ_P_Res_Msg));
                                    break;

                                case 2:
                                    sb.Append(this.SeperatorReplace(object_p.CADIQ_P_Res_Ext_Data));
                                    break;

                                case 3:
                                    if (expternal_p)
                                    {
                                        break;
                                    }
                                    sb.Append(this.SeperatorReplace(object_p.CADIQ_P_Res_LNK));
                                    break;

                                case 4:
                                    sb.Append(this.SeperatorReplace(object_p.CADIQ_STP_VERIFY_LV01));
                                    break;

                                case 5:
                                    sb.Append(this.SeperatorReplace(object_p.CADIQ_STP_VERIFY_LV02));
                                    break;

                                case 6:
                                    sb.Append(this.SeperatorReplace(object_p.CADIQ_STP_Validate_LV01));
                                    break;

                                case 7:
                                    sb.Append(this.SeperatorReplace(object_p.CADIQ_STP_Validate_LV02));
                                    break;

                                case 8:
                                    sb.Append(this.SeperatorReplace(object_p.CADIQ_NX_VERIFY_LV01));
                                    break;

                                case 9:
                                    sb.Append(this.SeperatorReplace(object_p.CADIQ_NX_VERIFY_LV02));
                                    break;

                                case 10:
                                    sb.Append(this.SeperatorReplace(object_p.CapturePrtExecTime));
                                    break;

                                case 11:
                                    sb.Append(this.SeperatorReplace(object_p.CompareStpExecTime));
                                    break;

                                // Writes the STP block at column 169, with 5 fields per checker,
                                // and i = 508 makes the next column 509. 68 checkers give 340
                                // fields, columns 169-508. An empty list ends in the catch just as
                                // an empty CheckMate list does.
                                case 12:
                                {
                                    string tmp = "";
                                    foreach (CadiqChecker_csv_cls cadiqChecker_csv_p in object_p.CADIQ_STP_Checkers)
                                    {
                                        tmp = tmp + this.SeperatorReplace(cadiqChecker_csv_p.Shortname) + ";";
                                        tmp = tmp + this.SeperatorReplace(cadiqChecker_csv_p.Status) + ";";
                                        tmp = tmp + this.SeperatorReplace(cadiqChecker_csv_p.ErrorCount) + ";";
                                        tmp = tmp + this.SeperatorReplace(cadiqChecker_csv_p.MaxError) + ";";
                                        tmp = tmp + this.SeperatorReplace(cadiqChecker_csv_p.Runtime.ToString()) + ";";
                                    }
                                    sb.Append(tmp.Substring(0, tmp.Length - 1));
                                    i = CADIQ_STP_CheckerEndIndex;
                                    break;
                                }
                                default:
                                    // The STP block jumps i from 169 to 509, so only column 509
                                    // gets here. i = 848 ends the loop after the closing ';', so
                                    // the row ends with ';' like the label lines.
                                    if (i == CADIQ_JT_CheckerStartIndex)
                                    {
                                        string tmp = "";
                                        foreach (CadiqChecker_csv_cls cadiqChecker_csv_p in object_p.CADIQ_JT_Checkers)
                                        {
                                            tmp = tmp + this.SeperatorReplace(cadiqChecker_csv_p.Shortname) + ";";
                                            tmp = tmp + this.SeperatorReplace(cadiqChecker_csv_p.Status) + ";";
                                            tmp = tmp + this.SeperatorReplace(cadiqChecker_csv_p.ErrorCount) + ";";
                                            tmp = tmp + this.SeperatorReplace(cadiqChecker_csv_p.MaxError) + ";";
                                            tmp = tmp + this.SeperatorReplace(cadiqChecker_csv_p.Runtime.ToString()) + ";";
                                        }
                                        sb.Append(tmp.Substring(0, tmp.Length - 1));
                                        i = 848;
                                    }
                                    break;
                            }
                            break;
                    }
                    sb.Append(';');
                    i += 1;
                }
                while (i <= 848);
            }
            catch (Exception eErr)
            {
                // Records the exception in the Visual Basic Err state, reports it and clears it
                // again. Nothing is written, so a failure in any single field drops the whole row,
                // including a null value reaching SeperatorReplace.
                ProjectData.SetProjectError(eErr);
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, eErr.Message, true, "");
                ProjectData.ClearProjectError();
                return;
            }
            this.objectLineToCsvFile(file_DPNE_p, sb.ToString());
        }

        /// <summary>
        /// Escapes ';' inside a value so that it cannot split into extra columns; for example,
        /// "a;b" becomes "a#Chr59#b". LineToObjectParse does not reverse this, so values read back
        /// keep the marker. A null item throws NullReferenceException at Replace.
        /// </summary>
        private string SeperatorReplace(string item_p)
        {
            return item_p.Replace(";", "#Chr59#");
        }

        /// <summary>
        /// Retries by calling itself after a 100 ms pause. trys_p counts from 0, so nTimes_p = 30
        /// allows up to 31 attempts and about 3 s of waiting. Only the last failure is reported,
        /// and it is not rethrown.
        /// </summary>
        private void DeleteFileTryNTimes(string file_DPNE_p, int nTimes_p, int trys_p = 0)
        {
            try
            {
                File.Delete(file_DPNE_p);
            }
            catch (Exception eErr)
            {
                ProjectData.SetProjectError(eErr);
                if (trys_p < nTimes_p)
                {
                    Thread.Sleep(100);
                    this.DeleteFileTryNTimes(file_DPNE_p, nTimes_p, trys_p + 1);
                }
                else
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, eErr.Message, true, "");
                }
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Inserts or replaces a line keyed by its first field. The first existing line with the
        /// same first field is overwritten and the whole file is rewritten; otherwise the line is
        /// appended. When the file is missing, nothing is written. For example, with a line
        /// "P1;..." present, writing "P1;x;..." replaces it and keeps the other lines in their
        /// order.
        /// </summary>
        private void objectLineToCsvFile(string file_DPNE_p, string line_p)
        {
            if (File.Exists(file_DPNE_p))
            {
                try
                {
                    List<string> lines = new List<string>();
                    // If every read attempt fails, the helper returns null, AddRange throws
                    // ArgumentNullException, and the catch below logs it without writing.
                    lines.AddRange(this.ReadAllLinesOfFileNTimes(file_DPNE_p, 30, 0));
                    bool exist = false;
                    int index = 0;
                    foreach (string str in lines)
                    {
                        // Both keys are compared in their stored form; the new line's first field
                        // has already passed SeperatorReplace. Only the first match is used, and
                        // later lines with the same key stay as they are.
                        if (str.Split(new char[] { ';' })[0].Equals(line_p.Split(new char[] { ';' })[0]))
                        {
                            exist = true;
                            // IndexOf returns the first line equal to str. Any earlier equal line
                            // would already have matched, so this is the matched position.
                            index = lines.IndexOf(str);
                            break;
                        }
                    }
                    if (exist)
                    {
                        lines[index] = line_p;
                        // The file is rewritten from the list in full, not edited in place.
                        this.WirteLinesToFileTryNTimes(file_DPNE_p, lines, 30, 0);
                    }
                    else
                    {
                        this.AppendLineToFileTryNTimes(file_DPNE_p, line_p, 30, 0);
                    }
                }
                catch (Exception eErr)
                {
                    ProjectData.SetProjectError(eErr);
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, eErr.Message, true, "");
                    ProjectData.ClearProjectError();
                }
            }
        }

        /// <summary>
        /// File.AppendAllText creates a missing file, which is how WriteFirstLine brings a new log
        /// into existence. It retries up to nTimes_p + 1 times, 100 ms apart, then reports the
        /// error, and the line is lost.
        /// </summary>
        private void AppendLineToFileTryNTimes(string file_DPNE_p, string line_p, int nTimes_p, int trys_p = 0)
        {
            try
            {
                File.AppendAllText(file_DPNE_p, line_p + Environment.NewLine);
            }
            catch (Exception eErr)
            {
                ProjectData.SetProjectError(eErr);
                if (trys_p < nTimes_p)
                {
                    Thread.Sleep(100);
                    this.AppendLineToFileTryNTimes(file_DPNE_p, line_p, nTimes_p, trys_p + 1);
                }
                else
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, eErr.Message, true, "");
                }
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// new StreamWriter(path) creates or truncates the file, so every attempt, including a
        /// retry after a failure part-way through, writes all lines from the start. The writer is
        /// disposed in finally, so the failed attempt's handle is closed before the retry opens the
        /// file again.
        /// </summary>
        private void WirteLinesToFileTryNTimes(string file_DPNE_p, List<string> lines_p, int nTimes_p, int trys_p = 0)
        {
            StreamWriter writer;
            try
            {
                writer = new StreamWriter(file_DPNE_p);
                try
                {
                    foreach (string str in lines_p)
                    {
                        writer.WriteLine(str);
                    }
                }
                finally
                {
                    if (writer != null)
                    {
                        writer.Dispose();
                    }
                }
            }
            catch (Exception eErr)
            {
                ProjectData.SetProjectError(eErr);
                if (trys_p < nTimes_p)
                {
                    Thread.Sleep(100);
                    this.WirteLinesToFileTryNTimes(file_DPNE_p, lines_p, nTimes_p, trys_p + 1);
                }
                else
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, eErr.Message, true, "");
                }
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Loads this object's row into objectForCsv. If no line matches, or the file is missing or
        /// cannot be read, objectForCsv keeps its current values.
        /// </summary>
        public void ReadCsvFile(string file_DPNE)
        {
            if (File.Exists(file_DPNE))
            {
                try
                {
                    string[] lines = this.ReadAllLinesOfFileNTimes(file_DPNE, 30, 0);
                    if (lines != null)
                    {
                        foreach (string str in lines)
                        {
                            // Compared with the raw object_PUID, while written keys passed
                            // SeperatorReplace, so the two agree only while the PUID contains no
                            // ';'. Only the first matching line is parsed.
                            if (str.Split(new char[] { ';' })[0].Equals(this.object_PUID))
                            {
                                this.LineToObjectParse(str);
                                break;
                            }
                        }
                    }
                }
                catch (Exception eErr)
                {
                    ProjectData.SetProjectError(eErr);
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, eErr.Message, true, "");
                    ProjectData.ClearProjectError();
                }
            }
        }

        /// <summary>
        /// Retries at once, without a pause, while index_p &lt;= nTimes_p, so nTimes_p = 30 allows
        /// 32 attempts (index 0 to 31). After the last one it reports the error and returns null,
        /// which callers must handle.
        /// </summary>
        private string[] ReadAllLinesOfFileNTimes(string path_DPNE_p, int nTimes_p, int index_p = 0)
        {
            string[] strArray;
            try
            {
                strArray = File.ReadAllLines(path_DPNE_p);
            }
            catch (Exception eErr)
            {
                ProjectData.SetProjectError(eErr);
                if (index_p <= nTimes_p)
                {
                    strArray = this.ReadAllLinesOfFileNTimes(path_DPNE_p, nTimes_p, index_p + 1);
                    ProjectData.ClearProjectError();
                }
                else
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, eErr.Message, true, "");
                    strArray = null;
                    ProjectData.ClearProjectError();
                }
            }
            return strArray;
        }

        /// <summary>
        /// Reverses the column map of WriteObjectLine. Each field goes to the matching property,
        /// and the checker blocks fill the checker objects already in objectForCsv's lists, in
        /// order. The number of checkers read is the size of each list, not a count stored in the
        /// line.
        /// </summary>
        private void LineToObjectParse(string line)
        {
            string[] splitted = line.Split(new char[] { ';' });
            try
            {
                // Lines with fewer than 848 fields are skipped without a message. A full row
                // splits into 849 entries, the last one empty.
                if (splitted.Length >= CadiqEndIndex)
                {
                    int i = 1;
                    do
                    {
                        // j is the entry index of column i; only the checker blocks move it past i
                        // - 1.
                        int j = i - StartIndex;
                        switch (((i - StartIndex)))
                        {
                            case 0:
                                this.objectForCsv.PUID = splitted[j];
                                break;

                            // For rows written with forExternal_p, this and the other blanked
                            // columns come back as empty strings.
                            case 1:
                                this.objectForCsv.Ir_ID = splitted[j];
                                break;

                            case 2:
                                this.objectForCsv.Ir_Type = splitted[j];
                                break;

                            case 3:
                                this.objectForCsv.Ir_Description = splitted[j];
                                break;

                            case 4:
                                this.objectForCsv.O_Rel_State = splitted[j];
                                break;

                            case 5:
                                this.objectForCsv.O_Rel_State_Date = splitted[j];
                                break;

                            case 6:
                                this.objectForCsv.O_Prj_Info = splitted[j];
                                break;

                            case 7:
                                this.objectForCsv.SIP_DP = splitted[j];
                                break;

                            case 8:
                                this.objectForCsv.PartType = splitted[j];
                                break;

                            case 9:
                                this.objectForCsv.LTI_O_P_08 = splitted[j];
                                break;

                            case 10:
                                this.objectForCsv.LTI_P_Res_Msg = splitted[j];
                                break;

                            case 11:
                                this.objectForCsv.LTI_P_Res_Ext_Data = splitted[j];
                                break;

                            case 12:
                                this.objectForCsv.LTI_P_Res_LNK = splitted[j];
                                break;

                            case 13:
                                this.objectForCsv.TL_O_P_02 = splitted[j];
                                break;

                            case 14:
                                this.objectForCsv.TL_P_Res_Msg = splitted[j];
                                break;

                            case 15:
                                this.objectForCsv.TL_P_Res_Ext_Data = splitted[j];
                                break;

                            case 0x10:
                                this.objectForCsv.TL_P_Res_LNK = splitted[j];
                                break;

                            case 0x11:
                                this.objectForCsv.CM_O_P_10 = splitted[j];
                                break;

                            case 0x12:
                                this.objectForCsv.CM_P_Res_Msg = splitted[j];
                                break;

                            case 0x13:
                                this.objectForCsv.CM_P_Res_Ext_Data = splitted[j];
                                break;

                            case 20:
                                this.objectForCsv.CM_P_Res_LNK = splitted[j];
                                break;

                            case 0x15:
                                this.objectForCsv.CM_Runtime = splitted[j];
                                break;

                            case 0x16:
                                this.objectForCsv.CM_LV1 = splitted[j];
                                break;

                            case 0x17:
                                this.objectForCsv.CM_LV2 = splitted[j];
                                break;

                            // With 33 checkers, j runs through entries 24 to 155 (columns 25-156).
                            // i = 156 makes the next column 157. An empty list reads nothing but
                            // still makes the jump.
                            case 0x18:
                            {
                                foreach (CheckMateChecker_csv_cls checker_csv_p in this.objectForCsv.CM_Checkers)
                                {
                                    checker_csv_p.Shortname = splitted[j];
                                    j++;
                                    checker_csv_p.Status = splitted[j];
                                    j++;
                                    checker_csv_p.ErrorCount = splitted[j];
                                    j++;
                                    checker_csv_p.MaxError = splitted[j];
                                    j++;
                                }
                                i = 0x9c;
                                break;
                            }
                            default:
                                switch ((i - CadiqStartIndex))
                                {
                                    case 0:
                                        this.objectForCsv.CADIQ_O_P_06 = splitted[j];
                                        break;

                                    case 1:
                                        this.objectForCsv.CADIQ_P_Res_Msg = splitted[j];
                                        break;

                                    case 2:
                                        this.objectForCsv.CADIQ_P_Res_Ext_Data = splitted[j];
                                        break;

                                    case 3:
                                        this.objectForCsv.CADIQ_P_Res_LNK = splitted[j];
                                        break;

                                    case 4:
                                        this.objectForCsv.CADIQ_STP_VERIFY_LV01 = splitted[j];
                                        break;

                                    case 5:
                                        this.objectForCsv.CADIQ_STP_VERIFY_LV02 = splitted[j];
                                        break;

                                    case 6:
                                        this.objectForCsv.CADIQ_STP_Validate_LV01 = splitted[j];
                                        break;

                                    case 7:
                                        this.objectForCsv.CADIQ_STP_Validate_LV02 = splitted[j];
                                        break;

                                    case 8:
                                        this.objectForCsv.CADIQ_NX_VERIFY_LV01 = splitted[j];
                                        break;

                                    case 9:
                                        this.objectForCsv.CADIQ_NX_VERIFY_LV02 = splitted[j];
                                        break;

                                    case 10:
                                        this.objectForCsv.CapturePrtExecTime = splitted[j];
                                        break;

                                    case 11:
                                        this.objectForCsv.CompareStpExecTime = splitted[j];
                                        break;

                                    // Reads the STP block from entry 168. 68 checkers cover
                                    // entries 168-507, and i = 508 continues at column 509.
                                    case 12:
                                    {
                                        foreach (CadiqChecker_csv_cls cadiqChecker_csv_p in this.objectForCsv.CADIQ_STP_Checkers)
                                        {
                                            cadiqChecker_csv_p.Shortname = splitted[j];
                                            j++;
                                            cadiqChecker_csv_p.Status = splitted[j];
                                            j++;
                                            cadiqChecker_csv_p.ErrorCount = splitted[j];
                                            j++;
                                            cadiqChecker_csv_p.MaxError = splitted[j];
                                            j++;
                                            cadiqChecker_csv_p.Runtime = splitted[j];
                                            j++;
                                        }
                                        i = CADIQ_STP_CheckerEndIndex;
                                        break;
                                    }
                                    default:
                                        // Columns 170-508 are skipped by the STP jump, so only
                                        // column 509 reads the JT block, starting at entry 508. 68
                                        // checkers end at entry 847.
                                        if (i != CADIQ_JT_CheckerStartIndex)
                                        {
                                            break;
                                        }
                                        foreach (CadiqChecker_csv_cls cadiqChecker_csv_p in this.objectForCsv.CADIQ_JT_Checkers)
                                        {
                                            cadiqChecker_csv_p.Shortname = splitted[j];
                                            j++;
                                            cadiqChecker_csv_p.Status = splitted[j];
                                            j++;
                                            cadiqChecker_csv_p.ErrorCount = splitted[j];
                                            j++;
                                            cadiqChecker_csv_p.MaxError = splitted[j];
                                            j++;
                                            cadiqChecker_csv_p.Runtime = splitted[j];
                                            j++;
                                        }
                                        i = 848;
                                        break;
                                }
                                break;
                        }
                        i += 1;
                    }
                    while (i <= 848);
                }
            }
            catch (Exception eErr)
            {
                // If the checker lists need more fields than the line has, splitted[j] runs past
                // the end. The exception is logged, and properties set before it keep their new
                // values, so objectForCsv can be left partly updated.
                ProjectData.SetProjectError(eErr);
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, eErr.Message, true, "");
                ProjectData.ClearProjectError();
            }
        }
    }

    /// <summary>
    /// Holds the fixed texts for the first line of a new file. WriteFirstLine writes
    /// StartTimeLabel, StartTime, TCSiteLabel and the four group labels; the site value in column 5
    /// comes from CsvLogFile_cls.object_Site, not from TCSite.
    /// </summary>
    internal class FirstLine_cls
    {
        private string _StartTimeLabel;
        private DateTime _StartTime;
        private string _spaceHolder;
        private string _TCSiteLabel;
        private string _TCSite;
        private string _CheckMateLabel;
        private string _TranslationLabel;
        private string _ManagePGLabel;
        private string _CadiqLabel;

        public FirstLine_cls()
        {
            this.StartTimeLabel = "Startzeitpunkt";
            // Taken when this object is built, which happens in the CsvLogFile_cls constructor. A
            // logger that is kept for a while therefore stamps its construction time, not the time
            // of the first write.
            this.StartTime = DateTime.Now;
            this.spaceHolder = "";
            this.TCSiteLabel = "TC-Umgebung";
            this.TCSite = "";
            this.CheckMateLabel = "PG10 CheckMate";
            this.TranslationLabel = "PG02 Translation";
            this.ManagePGLabel = "PG08 LT Ingest";
            this.CadiqLabel = "PG06 CADIQ";
        }

        public string StartTimeLabel
        {
            get
            {
                return this._StartTimeLabel;
            }
            set
            {
                this._StartTimeLabel = value;
            }
        }

        public DateTime StartTime
        {
            get
            {
                return this._StartTime;
            }
            set
            {
                this._StartTime = value;
            }
        }

        public string spaceHolder
        {
            get
            {
                return this._spaceHolder;
            }
            set
            {
                this._spaceHolder = value;
            }
        }

        public string TCSiteLabel
        {
            get
            {
                return this._TCSiteLabel;
            }
            set
            {
                this._TCSiteLabel = value;
            }
        }

        public string TCSite
        {
            get
            {
                return this._TCSite;
            }
            set
            {
                this._TCSite = value;
            }
        }

        public string CheckMateLabel
        {
            get
            {
                return this._CheckMateLabel;
            }
            set
            {
                this._CheckMateLabel = value;
            }
        }

        public string TranslationLabel
        {
            get
            {
                return this._TranslationLabel;
            }
            set
            {
                this._TranslationLabel = value;
            }
        }

        public string ManagePGLabel
        {
            get
            {
                return this._ManagePGLabel;
            }
            set
            {
                this._ManagePGLabel = value;
            }
        }

        public string CadiqLabel
        {
            get
            {
                return this._CadiqLabel;
            }
            set
            {
                this._CadiqLabel = value;
            }
        }
    }
}
