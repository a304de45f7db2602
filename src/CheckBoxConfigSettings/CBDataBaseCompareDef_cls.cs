/*
 * Holds the settings that control how two CheckBox data extracts, CB1 and CB2, are compared and
 * reported, laid out for an ordered property grid through display attributes and PropertyOrder
 * values. Editable values sit in backing fields, and the hidden _Active flags and text properties
 * are derived from them. ToString folds all of these into the one-line summary that the grid
 * converter displays. Reading either 'before' date passes that date and its matching 'after' date
 * through JF_Time_cls.DateTimeMaxMinSet and stores both results back, so a read can rewrite the
 * 'after' field.
 */
using CheckBoxConfigSettings;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;
using VALSALOR.Tools.Extensions;
using System;
using System.ComponentModel;
using System.Windows;

namespace CheckBoxConfigSettings
{
    public class CBDataBaseCompareDef_cls
    {
        /// <summary>
        /// Sets the defaults named in the Description attributes. The four date fields are left at
        /// default(DateTime), which is DateTime.MinValue and therefore counts as not in use.
        /// </summary>
        public CBDataBaseCompareDef_cls()
        {
            DiffEsimated_As_enum_lp = DiffEsimated_As_enum.DiffReport_NO;
            DateTimeDifFromTo_enum_as = DateTimeDifFromTo_enum.CB2_Younger_CB1;
            ExtractDateTime_MaxSpamDif_Days = -1;

            // The public property starts from the value just placed in the private field,
            // DiffReport_NO.
            DiffEsimated_As_enum = DiffEsimated_As_enum_lp;
        }

        private DiffEsimated_As_enum _DiffEsimated_As_enum;
        private DiffEsimated_As_enum DiffEsimated_As_enum_lp;
        [DisplayName("Estimated Diff Results as ERR/WRN/NO"),
            Description("[Default=DiffReport_NO]"),
            Category("02 Extract / Report Settings"),
            VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(1)]
        public DiffEsimated_As_enum DiffEsimated_As_enum { get => _DiffEsimated_As_enum; set => _DiffEsimated_As_enum = value; }

        private DateTimeDifFromTo_enum _DateTimeDifFromTo_enum_as;
        [DisplayName("CB1.Data - CB2.Data Extract Date compare condition"),
            Description("[Default=CB2_Younger_CB1]"),
            Category("02 Extract / Report Settings"),
            VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(10)]
        public DateTimeDifFromTo_enum DateTimeDifFromTo_enum_as { get => _DateTimeDifFromTo_enum_as; set => _DateTimeDifFromTo_enum_as = value; }

        /// <summary>
        /// A negative value turns the max-days check off, so the constructor's -1 starts it
        /// disabled, while 0 already counts as active.
        /// </summary>
        private int _ExtractDateTime_MaxSpamDif_Days;
        [DisplayName("CB1.Data - CB2.Data Extract Date compare 'Max Days diff'"),
            Description("Values<0 disables compare 'Max time diff' [Default=-1]"),
            Category("02 Extract / Report Settings"),
            VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(11)]
        public int ExtractDateTime_MaxSpamDif_Days { get => _ExtractDateTime_MaxSpamDif_Days; set => _ExtractDateTime_MaxSpamDif_Days = value; }
        /// <summary>
        /// Zero and above enable the check: -1 gives false, while 0 and 7 both give true.
        /// </summary>
        [Browsable(false)]
        public bool ExtractDateTime_MaxSpamDif_Active { get => ExtractDateTime_MaxSpamDif_Days >= 0; }
        /// <summary>
        /// Read-only grid mirror of ExtractDateTime_MaxSpamDif_Active. The flag is handed to
        /// JF_Tools.BoolToTxt using its YesNo, upper-case form.
        /// </summary>
        [DisplayName("CB1.Data - CB2.Data Extract Date compare 'Max Days diff' activ?"),
            Description("YES/NO"),
            Category("02 Extract / Report Settings"),
            VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(12)]
        public string ExtractDateTime_MaxSpamDif_ActiveTxt
        {
            get
            {
                return JF_Tools.BoolToTxt(ExtractDateTime_MaxSpamDif_Active, JF_Tools.BoolToTxtType_enum.YesNo, JF_Tools.BoolTxtFormat_enum.ToUpper);
            }
        }

        [Browsable(false)]
        public string ExtractDateTime_MaxSpamDif_Days_desc
        {
            get
            {
                string ret_txt;

                // With Days=7 this gives "Max Days diff:7"; with -1 the number is dropped and
                // "disabled" is shown instead. ToString embeds this text in its summary.
                if (ExtractDateTime_MaxSpamDif_Active)
                { ret_txt = $"Max Days diff:{ExtractDateTime_MaxSpamDif_Days}"; }
                else
                { ret_txt = "Max Days diff:disabled"; }

                return ret_txt;

            }
        }

        /// <summary>
        /// Sets the direction the two extract dates must satisfy. The constructor picks
        /// CB2_Younger_CB1, and ToString passes the chosen member to
        /// Extensions_Enum.JFGetDescription.
        /// </summary>
        public enum DateTimeDifFromTo_enum
        {
            [Description("CB1.xml extraction Date must be younger then CB2.xml extraction Date")] CB1_Younger_CB2=2,
            [Description("CB2.xml extraction Date must be younger then CB1.xml extraction Date")] CB2_Younger_CB1=4
        }

        private DateTime _CB1MustBeExtractBeforDate_lp;
        private DateTime CB1MustBeExtractBeforDate_lp { get => _CB1MustBeExtractBeforDate_lp; set => _CB1MustBeExtractBeforDate_lp = value; }
        [DisplayName("CB1.Data must be extracted before Date <-"),
            Description("[Default=not in use]"),
            Category("02 Extract / Report Settings"),
            VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(21)]
        public DateTime CB1MustBeExtractBeforDate
        {
            get
            {
                // The 'after' date goes in as max and the stored 'before' date as min, with
                // DateTime.MinValue for both remaining arguments. Whatever the helper leaves in
                // the two variables is written back, so this getter can change
                // CB1MustBeExtractAfterDate as well as its own field.
                DateTime max = CB1MustBeExtractAfterDate;
                DateTime min = CB1MustBeExtractBeforDate_lp;
                
                JF_Time_cls.DateTimeMaxMinSet(ref max, ref min, DateTime.MinValue, DateTime.MinValue);

                CB1MustBeExtractBeforDate_lp = min;
                CB1MustBeExtractAfterDate = max;

                return CB1MustBeExtractBeforDate_lp;
            }
            set => CB1MustBeExtractBeforDate_lp = value;
        }
        /// <summary>
        /// Any date later than DateTime.MinValue counts as set, so an untouched field stays
        /// inactive. Because this flag reads the public getter, checking it also runs the
        /// write-back above.
        /// </summary>
        [Browsable(false)]
        public bool CB1MustBeExtractBeforDate_Active { get => DateTime.Compare(CB1MustBeExtractBeforDate, DateTime.MinValue) > 0; }
        private DateTime _CB1MustBeExtractAfterDate;
        /// <summary>
        /// PropertyOrder 20 puts this 'after' date ahead of the 'before' date (21) in the grid.
        /// </summary>
        [DisplayName("CB1.Data must be extracted after Date ->"),
            Description("[Default=not in use]"),
            Category("02 Extract / Report Settings"),
            VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(20)]
        public DateTime CB1MustBeExtractAfterDate { get => _CB1MustBeExtractAfterDate; set => _CB1MustBeExtractAfterDate = value; }
        [Browsable(false)]
        public bool CB1MustBeExtractAfterDate_Active { get => DateTime.Compare(CB1MustBeExtractAfterDate, DateTime.MinValue) > 0; }

        private DateTime _CB2MustBeExtractBeforDate_lp;
        private DateTime CB2MustBeExtractBeforDate_lp { get => _CB2MustBeExtractBeforDate_lp; set => _CB2MustBeExtractBeforDate_lp = value; }
        [DisplayName("CB2.Data must be extracted before Date <-"),
            Description("[Default=not in use]"),
            Category("02 Extract / Report Settings"),
            VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(23)]
        public DateTime CB2MustBeExtractBeforDate
        {
            get
            {
                // Same write-back as the CB1 getter, applied to the CB2 pair, so reading here can
                // change CB2MustBeExtractAfterDate.
                DateTime max = CB2MustBeExtractAfterDate;
                DateTime min = CB2MustBeExtractBeforDate_lp;

                JF_Time_cls.DateTimeMaxMinSet(ref max, ref min, DateTime.MinValue, DateTime.MinValue);

                CB2MustBeExtractBeforDate_lp = min;
                CB2MustBeExtractAfterDate = max;

                return CB2MustBeExtractBeforDate_lp;

            }
            set => CB2MustBeExtractBeforDate_lp = value;
        }
        /// <summary>
        /// Uses the same MinValue test as for CB1, and also triggers the CB2 getter's write-back.
        /// </summary>
        [Browsable(false)]
        public bool CB2MustBeExtractBeforDate_Active { get => DateTime.Compare(CB2MustBeExtractBeforDate, DateTime.MinValue) > 0; }
        private DateTime _CB2MustBeExtractAfterDate;
        [DisplayName("CB2.Data must be extracted after Date ->"),
            Description("[Default=not in use]"),
            Category("02 Extract / Report Settings"),
            VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(22)]
        public DateTime CB2MustBeExtractAfterDate { get => _CB2MustBeExtractAfterDate; set => _CB2MustBeExtractAfterDate = value; }
        [Browsable(false)]
        public bool CB2MustBeExtractAfterDate_Active { get => DateTime.Compare(CB2MustBeExtractAfterDate, DateTime.MinValue) > 0; }


        public override string ToString()
        {
            string lc_txt;

            // When no diff report is wanted, the summary is only the DiffEsimated_As_enum
            // description. The date settings are skipped, so the getters' write-back does not run
            // in this branch.
            if (DiffEsimated_As_enum == DiffEsimated_As_enum.DiffReport_NO)
            { lc_txt = $"{Extensions_Enum.JFGetDescription(DiffEsimated_As_enum, Extensions_Enum.MemNameAdd.NO)}"; }
            else
            {
                // Each active limit appends a label, its date formatted as DDMMYY through
                // JF_ToolsFile.DateTimeFormat, and " -". With only CB1's after date set, the list
                // holds one such entry.
                string lc_dtOb = "";

                if (CB1MustBeExtractBeforDate_Active)
                { lc_dtOb += $"CB1ex before:{JF_ToolsFile.DateTimeFormat(CB1MustBeExtractBeforDate,JF_ToolsFile.DateTimeFormat2_enum.DDMMYY,2)} -"; }
                if (CB1MustBeExtractAfterDate_Active)
                { lc_dtOb += $"CB1ex after:{JF_ToolsFile.DateTimeFormat(CB1MustBeExtractAfterDate, JF_ToolsFile.DateTimeFormat2_enum.DDMMYY,2)} -"; }
                if (CB2MustBeExtractBeforDate_Active)
                { lc_dtOb += $"CB2ex before:{JF_ToolsFile.DateTimeFormat(CB2MustBeExtractBeforDate, JF_ToolsFile.DateTimeFormat2_enum.DDMMYY,2)} -"; }
                if (CB2MustBeExtractAfterDate_Active)
                { lc_dtOb += $"CB2ex after:{JF_ToolsFile.DateTimeFormat(CB2MustBeExtractAfterDate, JF_ToolsFile.DateTimeFormat2_enum.DDMMYY,2)} -"; }

                // If no limit is active, the summary shows "not used" for the date range.
                if (lc_dtOb == "")
                { lc_dtOb = "not used"; }
                else
                { lc_dtOb = lc_dtOb.TrimEnd(' '); }

                // Joins four parts with " // ": the date rule, the max-days text, the diff
                // setting, and then the date range list.
                lc_txt = $"{Extensions_Enum.JFGetDescription(DateTimeDifFromTo_enum_as, Extensions_Enum.MemNameAdd.NO)} // {ExtractDateTime_MaxSpamDif_Days_desc} // {Extensions_Enum.JFGetDescription(DiffEsimated_As_enum, Extensions_Enum.MemNameAdd.NO)} // Extract Date range:{lc_dtOb}";
            }

            return lc_txt;
        }


    }
}
