using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

using VALSALOR.Tools;
using JobManager.CmdTools.Controller;

namespace JobManager.CmdTools.DravaRix_PLMWeb_to_DoubleDutch_2016_10
{
    /// <summary>
    /// //######################################################################################################
    /// #Shared: the lists the sub actions work on
    /// //######################################################################################################
    /// Each folder of the conference (02-ElriZoExport, 03-DoubleDutchImport, 04-DoubleDutchExport,
    /// 10-coreAppsImport) holds the same text files: AgendaData.txt (sessions), PresenterData.txt,
    /// Attendee.txt and, in the web export, AttendeeStorno.txt (cancelled attendees). Each is a
    /// ';'-separated list with one header line (the separator and code page 1252 of
    /// JF_ToolsFile.JF_FileProcessing_cls). The row members are named by their column: C03_... is the
    /// third column. Columns the tool does not read are kept and written back as they were.
    /// </summary>
    public static class Shared
    {
        public const string AgendaData_NE = "AgendaData.txt";
        public const string PresenterData_NE = "PresenterData.txt";
        public const string AttendeeData_NE = "Attendee.txt";
        public const string AttendeeDataStorno_NE = "AttendeeStorno.txt";

        //==================================================
        //--- One cell of a row
        //--------------------------------------------------
        public class DataCell_cls
        {
            public string Value { get; set; }

            /// <summary>
            /// The value as names and ids are compared: trimmed and in upper case.
            /// </summary>
            public string ValueForCompair
            {
                get
                {
                    // Null counts as "", so a missing value and an empty one compare equal.
                    return (Value ?? "").Trim().ToUpperInvariant();
                }
            }

            public override string ToString()
            {
                return Value;
            }
        }//END: public class DataCell_cls

        //==================================================
        //--- A row: its cells in column order
        //--------------------------------------------------
        public abstract class DataRow_cls
        {
            public List<DataCell_cls> Cells = new List<DataCell_cls>();

            /// <summary>
            /// A null list of values gives a row of ColumnCount empty cells.
            /// </summary>
            protected DataRow_cls(IEnumerable<string> CellValues_p, int ColumnCount_p)
            {
                foreach (string Value_l in CellValues_p ?? new string[0])
                {
                    Cells.Add(new DataCell_cls { Value = Value_l });
                }
                // Short rows are padded with empty cells up to ColumnCount, so the fixed Cells[n]
                // getters never go out of range. Longer rows keep their extra cells, and CsvLine
                // writes them back unchanged.
                while (Cells.Count < ColumnCount_p)
                {
                    Cells.Add(new DataCell_cls { Value = "" });
                }
            }

            /// <summary>
            /// The row as a line of its file; a value holding the separator or a quote is quoted.
            /// </summary>
            public string CsvLine
            {
                get
                {
                    return string.Join(";", Cells.Select(c => CsvValue(c.Value)));
                }
            }
        }//END: public abstract class DataRow_cls

        //##############################################################################
        //#Agenda (sessions)
        //##############################################################################
        public class AgendaData_cls
        {
            public List<AgendaDataRow_cls> DataList = new List<AgendaDataRow_cls>();
            public string Header = "";
            public string File_DPNE = "";

            /// <summary>
            /// True when a session of the list has an error (e.g. no valid start date/time).
            /// </summary>
            public bool HasError
            {
                get
                {
                    return DataList.Any(r => !r.ResStatus.ResultIsEverythingOk);
                }
            }
        }//END: public class AgendaData_cls

        public class AgendaDataRow_cls : DataRow_cls
        {
            public const int ColumnCount = 8;

            /// <summary>
            /// Result of the agenda compare. Reffn_ERR: no session of the other list in the same slot
            /// (the start value of every row); Reffy_WRN: one in the same slot but with other values;
            /// Reffy__OK: an equal one. The values after Reffy__OK are the issues.
            /// </summary>
            public enum CompairStatus_Enum
            {
                Reffy__OK = 0,
                Reffy_WRN = 1,
                Reffn_ERR = 2,
            }

            /// <summary>
            /// Every row starts as Reffn_ERR, so a row that no compare has touched reports as
            /// having no match.
            /// </summary>
            public CompairStatus_Enum CompairStatus = CompairStatus_Enum.Reffn_ERR;
            public JF_Return_cls ResStatus = new JF_Return_cls();

            public string zzSpeakerEMailAdress = "";
            /// <summary>
            /// A row built from null gets ColumnCount empty cells, so these placeholders can be
            /// read (for example, C03_EMail.Value is "") before a real attendee or presenter is
            /// assigned.
            /// </summary>
            public AttendeeDataRow_cls zzSpeakerAttendee = new AttendeeDataRow_cls(null);
            public PresenterDataRow_cls zzPresenter = new PresenterDataRow_cls(null);
            public int zzSpeakerFoundNTimesByFirstName;
            public int zzSpeakerFoundNTimesByLastName;

            public AgendaDataRow_cls(IEnumerable<string> CellValues_p) : base(CellValues_p, ColumnCount)
            {
                // The start text is parsed again on every access. A row whose start cannot be
                // parsed gets an error message here, and AgendaDataWrite leaves out rows whose
                // ResStatus is not OK.
                if (C03_StartDateTime == null)
                {
                    ResStatus.ErrMsg = string.Format("No valid start date/time [{0}]", Cells[2].Value);
                }
            }

            public DataCell_cls C01_Name { get { return Cells[0]; } }
            public DateTime? C03_StartDateTime { get { return DateTimeParse(Cells[2].Value); } }
            public DataCell_cls C05_Location { get { return Cells[4]; } }
            public DataCell_cls C06_SessionTrac { get { return Cells[5]; } }
            public string C07_RoomName { get { return Cells[6].Value; } }
            public DataCell_cls C08_SpeakerIDs { get { return Cells[7]; } }

            /// <summary>
            /// Start and name, as the session's folder and file name: e.g. "161024_0900_Opening".
            /// </summary>
            public string C01_NameToTitelSort
            {
                get
                {
                    // A start that cannot be parsed gives "000000_0000", so such sessions still
                    // get a folder and file name and sort first.
                    string Start_l = C03_StartDateTime.HasValue ? C03_StartDateTime.Value.ToString("yyMMdd_HHmm", CultureInfo.InvariantCulture) : "000000_0000";
                    return Start_l + "_" + JF_ToolsFile.FileNameRemoveForbiddenChars(C01_Name.Value.Trim(), "_");
                }
            }

            /// <summary>
            /// The session's folder under a root: &lt;root&gt;\&lt;room&gt;\&lt;C01_NameToTitelSort&gt;.
            /// </summary>
            public string this[string Root_DP_p]
            {
                get
                {
                    return Path.Combine(Root_DP_p, JF_ToolsFile.FileNameRemoveForbiddenChars(C07_RoomName, "_"), C01_NameToTitelSort);
                }
            }

            public string get_PresentationToWeb_DPNE(string ToWeb_DP_p)
            {
                return Path.Combine(ToWeb_DP_p, C01_NameToTitelSort + ".pdf");
            }

            /// <summary>
            /// The same file in a folder per room (the room folder is created).
            /// </summary>
            public string get_PresentationToWebFolder_DPNE(string ToWebFolder_DP_p)
            {
                string Room_DP_l = Path.Combine(ToWebFolder_DP_p, JF_ToolsFile.FileNameRemoveForbiddenChars(C07_RoomName, "_"));
                // Getting the path has a side effect: the room folder is created on every call.
                JF_ToolsFile.DirCreate(Room_DP_l);
                return Path.Combine(Room_DP_l, C01_NameToTitelSort + ".pdf");
            }

            /// <summary>
            /// Same room and same start.
            /// </summary>
            public bool SlotMatchMe(AgendaDataRow_cls Other_p)
            {
                // A row without a parseable start never matches any row, not even another row
                // without a start. The room is compared trimmed and in upper case.
                return C03_StartDateTime.HasValue && C03_StartDateTime == Other_p.C03_StartDateTime && Cells[6].ValueForCompair == Other_p.Cells[6].ValueForCompair;
            }

            /// <summary>
            /// Same slot and every other column of the agenda equal.
            /// </summary>
            public bool SlotIsEqualMe(AgendaDataRow_cls Other_p)
            {
                if (!SlotMatchMe(Other_p))
                {
                    return false;
                }
                for (int i = 0; i < ColumnCount; i++)
                {
                    // Index 2 (the start) is skipped because SlotMatchMe has already compared the
                    // parsed start, so two texts for the same moment still count as equal. All
                    // other columns are compared trimmed and case-insensitive.
                    if (i != 2 && Cells[i].ValueForCompair != Other_p.Cells[i].ValueForCompair)
                    {
                        return false;
                    }
                }
                return true;
            }

            public string OutputForRoomsDay()
            {
                // Requires a parsed start. Value throws InvalidOperationException for a row
                // without one, so only rows with a start may be passed here.
                return C03_StartDateTime.Value.ToString("dddd, yyyy-MM-dd", CultureInfo.InvariantCulture);
            }

            public string OutputForRooms()
            {
                // Same precondition as OutputForRoomsDay: the row must have a parsed start.
                return string.Format("{0:HH:mm} {1}", C03_StartDateTime.Value, C01_Name.Value);
            }

            public string OutputForRoomsIncStatusHeader()
            {
                return "Status;Start;Room;Name;SpeakerIDs";
            }

            public string OutputForRoomsIncStatus()
            {
                // The five values follow OutputForRoomsIncStatusHeader. The status is the enum
                // name, for example "Reffy_WRN", and a missing start gives an empty second column.
                return string.Format("{0};{1};{2};{3};{4}", CompairStatus, C03_StartDateTime.HasValue ? C03_StartDateTime.Value.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) : "", CsvValue(C07_RoomName), CsvValue(C01_Name.Value), CsvValue(C08_SpeakerIDs.Value));
            }

            public void MsgLinePrint()
            {
                Tools.PrintObjectValue(ResStatus.ResultIsEverythingOk ? Tools.PrintType_enum.DoPrintMSG : Tools.PrintType_enum.DoPrintERR, ToString(), ResStatus.ErrMsg, true, "");
            }

            public override string ToString()
            {
                return string.Format("{0} // Room:{1} // {2}", Cells[2].Value, C07_RoomName, C01_Name.Value);
            }
        }//END: public class AgendaDataRow_cls

        //##############################################################################
        //#Presenters
        //##############################################################################
        public class PresenterData_cls
        {
            public List<PresenterDataRow_cls> DataList = new List<PresenterDataRow_cls>();
            public string Header = "";
        }//END: public class PresenterData_cls

        public class PresenterDataRow_cls : DataRow_cls
        {
            public const int ColumnCount = 15;

            public PresenterDataRow_cls(IEnumerable<string> CellValues_p) : base(CellValues_p, ColumnCount)
            {
            }

            public DataCell_cls C01_FirstName { get { return Cells[0]; } }
            public DataCell_cls C02_LastName { get { return Cells[1]; } }
            public DataCell_cls C04_Company { get { return Cells[3]; } }
            public DataCell_cls C13_SpeakerID { get { return Cells[12]; } }
            public DataCell_cls C15_PresenterEmail { get { return Cells[14]; } }

            public override string ToString()
            {
                return string.Format("{0} {1} ({2})", C01_FirstName.Value, C02_LastName.Value, C13_SpeakerID.Value);
            }
        }//END: public class PresenterDataRow_cls

        //##############################################################################
        //#Attendees
        //##############################################################################
        public class AttendeeData_cls
        {
            public List<AttendeeDataRow_cls> DataList = new List<AttendeeDataRow_cls>();
            public string Header = "";
        }//END: public class AttendeeData_cls

        public class AttendeeDataRow_cls : DataRow_cls
        {
            public const int ColumnCount = 3;

            public AttendeeDataRow_cls(IEnumerable<string> CellValues_p) : base(CellValues_p, ColumnCount)
            {
            }

            public DataCell_cls C01_FirstName { get { return Cells[0]; } }
            public DataCell_cls C02_LastName { get { return Cells[1]; } }
            public DataCell_cls C03_EMail { get { return Cells[2]; } }

            public override string ToString()
            {
                return string.Format("{0} {1} <{2}>", C01_FirstName.Value, C02_LastName.Value, C03_EMail.Value);
            }
        }//END: public class AttendeeDataRow_cls

        //##############################################################################
        //#Read
        //##############################################################################
        public static AgendaData_cls AgendaDataRead(string Dir_DP_p)
        {
            var AgendaData_l = new AgendaData_cls();
            AgendaData_l.File_DPNE = Path.Combine(Dir_DP_p, AgendaData_NE);
            foreach (List<string> Cells_l in CsvRead(AgendaData_l.File_DPNE, out AgendaData_l.Header))
            {
                AgendaData_l.DataList.Add(new AgendaDataRow_cls(Cells_l));
            }
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "Sessions read", string.Format("{0} (n) {1}", AgendaData_l.DataList.Count, AgendaData_l.File_DPNE), true, "");
            return AgendaData_l;
        }//END: public static AgendaData_cls AgendaDataRead(string Dir_DP_p)

        /// <summary>
        /// Reads the presenters and gives each session of AgendaData_pr its presenter (zzPresenter),
        /// the one whose speaker id is the session's speaker id.
        /// </summary>
        public static PresenterData_cls PresenterDataRead(string Dir_DP_p, ref AgendaData_cls AgendaData_pr)
        {
            var PresenterData_l = new PresenterData_cls();
            foreach (List<string> Cells_l in CsvRead(Path.Combine(Dir_DP_p, PresenterData_NE), out PresenterData_l.Header))
            {
                PresenterData_l.DataList.Add(new PresenterDataRow_cls(Cells_l));
            }
            foreach (AgendaDataRow_cls ae in AgendaData_pr.DataList)
            {
                if (!string.IsNullOrEmpty(ae.C08_SpeakerIDs.Value))
                {
                    // The speaker id cell is compared as raw text, untrimmed and case-sensitive,
                    // and the first presenter with exactly that text wins. A session with no match
                    // keeps its empty placeholder presenter.
                    PresenterDataRow_cls po = PresenterData_l.DataList.FirstOrDefault(p => p.C13_SpeakerID.Value == ae.C08_SpeakerIDs.Value);
                    if (po != null)
                    {
                        ae.zzPresenter = po;
                    }
                }
            }
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "Presenters read", string.Format("{0} (n) {1}", PresenterData_l.DataList.Count, Path.Combine(Dir_DP_p, PresenterData_NE)), true, "");
            return PresenterData_l;
        }//END: public static PresenterData_cls PresenterDataRead(...)

        public static AttendeeData_cls AttendeeDataRead(string Dir_DP_p)
        {
            return AttendeeDataRead(Path.Combine(Dir_DP_p, AttendeeData_NE), "Attendees read");
        }

        public static AttendeeData_cls AttendeeDataReadStorno(string Dir_DP_p)
        {
            return AttendeeDataRead(Path.Combine(Dir_DP_p, AttendeeDataStorno_NE), "Attendees cancelled read");
        }

        private static AttendeeData_cls AttendeeDataRead(string File_DPNE_p, string Label_p)
        {
            var AttendeeData_l = new AttendeeData_cls();
            foreach (List<string> Cells_l in CsvRead(File_DPNE_p, out AttendeeData_l.Header))
            {
                AttendeeData_l.DataList.Add(new AttendeeDataRow_cls(Cells_l));
            }
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, Label_p, string.Format("{0} (n) {1}", AttendeeData_l.DataList.Count, File_DPNE_p), true, "");
            return AttendeeData_l;
        }

        //##############################################################################
        //#Write
        //##############################################################################
        /// <summary>
        /// The attendee import list: the attendees of the web export that are not cancelled and not
        /// yet in the app's export (compared by e-mail), written to &lt;Dir&gt;\Attendee.txt.
        /// </summary>
        public static AttendeeData_cls AttendeeDataWrite(ref AttendeeData_cls AttendeeData_pr, ref AttendeeData_cls AttendeeDataStorno_pr, ref AttendeeData_cls AttendeeDataAppExport_pr, ref string Dir_DP_pr)
        {
            var Written_l = new AttendeeData_cls();
            // The header is taken from the web export, so the written file keeps the column layout
            // of that export.
            Written_l.Header = AttendeeData_pr.Header;
            var Skip_l = new HashSet<string>();
            foreach (AttendeeData_cls AttendeeData_l in new[] { AttendeeDataStorno_pr, AttendeeDataAppExport_pr })
            {
                if (AttendeeData_l != null)
                {
                    // The cancelled and app-export e-mails are merged into one skip set, and a
                    // null list adds nothing. Empty e-mails compare as "", so one skip row without
                    // an e-mail also drops every web attendee without an e-mail.
                    Skip_l.UnionWith(AttendeeData_l.DataList.Select(a => a.C03_EMail.ValueForCompair));
                }
            }
            // Duplicates within the web export are not removed. Every row whose e-mail is not in
            // the skip set is written.
            Written_l.DataList.AddRange(AttendeeData_pr.DataList.Where(a => !Skip_l.Contains(a.C03_EMail.ValueForCompair)));

            CsvWrite(Path.Combine(Dir_DP_pr, AttendeeData_NE), Written_l.Header, Written_l.DataList);
            return Written_l;
        }//END: public static AttendeeData_cls AttendeeDataWrite(...)

        /// <summary>
        /// The presenter import list: the presenters that are not in the second or third list
        /// (cancelled, already in the app; compared by speaker id; null lists are left out), written to
        /// &lt;Dir&gt;\PresenterData.txt.
        /// </summary>
        public static PresenterData_cls PresenterDataWrite(ref PresenterData_cls PresenterData_pr, ref PresenterData_cls PresenterDataStorno_pr, ref PresenterData_cls PresenterDataAppExport_pr, ref string Dir_DP_pr)
        {
            var Written_l = new PresenterData_cls();
            Written_l.Header = PresenterData_pr.Header;
            var Skip_l = new HashSet<string>();
            foreach (PresenterData_cls PresenterData_l in new[] { PresenterDataStorno_pr, PresenterDataAppExport_pr })
            {
                if (PresenterData_l != null)
                {
                    // As with attendees, an empty speaker id in a skip list removes every
                    // presenter whose speaker id is empty.
                    Skip_l.UnionWith(PresenterData_l.DataList.Select(p => p.C13_SpeakerID.ValueForCompair));
                }
            }
            Written_l.DataList.AddRange(PresenterData_pr.DataList.Where(p => !Skip_l.Contains(p.C13_SpeakerID.ValueForCompair)));

            CsvWrite(Path.Combine(Dir_DP_pr, PresenterData_NE), Written_l.Header, Written_l.DataList);
            return Written_l;
        }//END: public static PresenterData_cls PresenterDataWrite(...)

        /// <summary>
        /// The session import list for DoubleDutch: &lt;Dir&gt;\AgendaData.txt.
        /// </summary>
        public static AgendaData_cls DoubleDutchAgendaDataWrite(ref AgendaData_cls AgendaData_pr, string Dir_DP_p)
        {
            return AgendaDataWrite(AgendaData_pr, Dir_DP_p);
        }

        /// <summary>
        /// The session import list for coreApps: &lt;Dir&gt;\AgendaData.txt.
        /// </summary>
        public static AgendaData_cls coreAppsSessionsDataWrite(ref AgendaData_cls AgendaData_pr, string Dir_DP_p)
        {
            return AgendaDataWrite(AgendaData_pr, Dir_DP_p);
        }

        /// <summary>
        /// Writes the sessions without error; the others are printed and left out.
        /// </summary>
        private static AgendaData_cls AgendaDataWrite(AgendaData_cls AgendaData_p, string Dir_DP_p)
        {
            var Written_l = new AgendaData_cls();
            Written_l.Header = AgendaData_p.Header;
            Written_l.File_DPNE = Path.Combine(Dir_DP_p, AgendaData_NE);
            foreach (AgendaDataRow_cls ae in AgendaData_p.DataList)
            {
                if (ae.ResStatus.ResultIsEverythingOk)
                {
                    // The same row objects are put into the result, not copies.
                    Written_l.DataList.Add(ae);
                }
                else
                {
                    ae.MsgLinePrint();
                }
            }

            CsvWrite(Written_l.File_DPNE, Written_l.Header, Written_l.DataList);
            return Written_l;
        }//END: private static AgendaData_cls AgendaDataWrite(...)

        //##############################################################################
        //#csv
        //##############################################################################
        /// <summary>
        /// The rows of a list file, without its header line; a missing file throws.
        /// </summary>
        private static List<List<string>> CsvRead(string File_DPNE_p, out string Header_p)
        {
            var FileProcessing_l = new JF_ToolsFile.JF_FileProcessing_cls(File_DPNE_p);
            FileProcessing_l.FileReadAllText();
            if (FileProcessing_l.Result.Ex != null)
            {
                throw FileProcessing_l.Result.Ex;
            }
            var Lines_l = FileProcessing_l.csv_Obj.csvLines;
            // An empty file gives an empty header and no rows. The first line is always taken as
            // the header, whatever it holds.
            Header_p = Lines_l.Count > 0 ? Lines_l[0].csvRawTxt : "";
            return Lines_l.Skip(1).Select(l => l.csvRowCell).ToList();
        }

        private static void CsvWrite(string File_DPNE_p, string Header_p, IEnumerable<DataRow_cls> Rows_p)
        {
            var FileProcessing_l = new JF_ToolsFile.JF_FileProcessing_cls(File_DPNE_p);
            FileProcessing_l.ListOfString_AddString(Header_p);
            foreach (DataRow_cls Row_l in Rows_p)
            {
                FileProcessing_l.ListOfString_AddString(Row_l.CsvLine);
            }
            FileProcessing_l.FileWriteAllText(false);
            // The error is thrown after the write attempt, so a failed write stops the caller.
            if (FileProcessing_l.Result.Ex != null)
            {
                throw FileProcessing_l.Result.Ex;
            }
            // The count leaves out the header line: a header and 12 rows make 13 lines and are
            // printed as 12.
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintOK, "Written", string.Format("{0} (n) {1}", FileProcessing_l.ListOfString.Count - 1, File_DPNE_p), true, "");
        }

        /// <summary>
        /// Only a value holding ';' or '"' is quoted, and inner quotes are doubled: a;b is written
        /// as "a;b" and say "hi" as "say ""hi""". A null value is written as an empty cell.
        /// </summary>
        private static string CsvValue(string Value_p)
        {
            Value_p = Value_p ?? "";
            if (Value_p.Contains(";") || Value_p.Contains("\""))
            {
                return "\"" + Value_p.Replace("\"", "\"\"") + "\"";
            }
            return Value_p;
        }

        private static DateTime? DateTimeParse(string Value_p)
        {
            DateTime DateTime_l;
            // Parsed with the invariant culture and no time zone adjustment. Null, empty or
            // unreadable text gives null.
            if (DateTime.TryParse(Value_p, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime_l))
            {
                return DateTime_l;
            }
            return null;
        }
    }//END: public static class Shared
}//END: namespace JobManager.CmdTools.DravaRix_PLMWeb_to_DoubleDutch_2016_10
