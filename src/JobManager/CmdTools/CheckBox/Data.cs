/*
 * Models a part header: the part's CLI name, its pattern settings and a set of numbered
 * part-history lines. CliName strips surrounding brackets and feeds CliNameForCompare, which
 * derives a comparable name and sets PartManagedBy from whether the name starts with "@DB".
 * PartHistoryItem_cls splits one history line into a number, a date and trailing text.
 * PartHistoryDataList_cls collects those items without duplicates, tracks the smallest and largest
 * numbers, and finds the latest entry that is not a refile. PartHisoryData_cls pulls a product
 * version and a refile flag out of a history string, and AttributeMapper_Editor_cls gives property
 * grids a modal editor for Mapper_cls lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using JFCollectionEditor;

namespace JobManager.CmdTools.CheckBox
{
    public partial class Data_cls
    {
        public partial class PartHeader_cls
        {

            /// <summary>
            /// Values are distinct powers of two (1, 2, 4); UnNown is never assigned in the code
            /// shown, so TC and Native come only from the CliNameForCompare setter.
            /// </summary>
            public enum PartManagedBy_enum
            {
                UnNown = 1,
                Native = 2,
                TC = 4,
            }

            /// <summary>
            /// PartHistory_16 to PartHistory_20 share one pattern: the setter keeps the value in
            /// its own backing field and also hands the same text to PartHistory_Data.Add, so the
            /// order of assignment is the order the entries reach that collection.
            /// </summary>
            public string PartHistory_16

            {
                get

                {
                    return PartHistory_16_lp;
                }

                set
                {
                    PartHistory_16_lp = value;
                    // Called on every assignment, even when the same text is set again; any
                    // filtering of empty or repeated text depends on PartHistory_Data.Add.
                    this.PartHistory_Data.Add(value);
                }
            }
            public string PartHistory_17
            {
                get
                {
                    return PartHistory_17_lp;
                }

                set
                {
                    PartHistory_17_lp = value;
                    this.PartHistory_Data.Add(value);
                }
            }
            public string PartHistory_18
            {
                get
                {
                    return PartHistory_18_lp;
                }

                set
                {
                    PartHistory_18_lp = value;
                    this.PartHistory_Data.Add(value);
                }
            }
            public string PartHistory_19
            {
                get
                {
                    return PartHistory_19_lp;
                }

                set
                {
                    PartHistory_19_lp = value;
                    this.PartHistory_Data.Add(value);
                }
            }
            public string PartHistory_20
            {
                get
                {
                    return PartHistory_20_lp;
                }

                set
                {
                    PartHistory_20_lp = value;
                    this.PartHistory_Data.Add(value);
                }
            }
            public string Units
            {
                get
                {
                    return _Units;
                }

                set
                {
                    _Units = value;
                }
            }
            public string PartDescription
            {
                get
                {
                    return _PartDescription;
                }

                set
                {
                    _PartDescription = value;
                }
            }
            public List<Attribute> Attributes
            {
                get
                {
                    return _Attributes;
                }

                set
                {
                    _Attributes = value;
                }
            }
            public List<Expression> Expressions
            {
                get
                {
                    return _Expressions;
                }

                set
                {
                    _Expressions = value;
                }
            }
            /// <summary>
            /// Read by isPatternPart together with PatternShading; only the value "ON" in any
            /// letter case counts.
            /// </summary>
            public string PatternArchiving
            {
                get
                {
                    return _PatternArchiving;
                }

                set
                {
                    _PatternArchiving = value;
                }
            }
            public string PatternShading
            {
                get
                {
                    return _PatternShading;
                }

                set
                {
                    _PatternShading = value;
                }
            }
            /// <summary>
            /// True when either pattern setting equals "ON" ignoring case, for example
            /// PatternArchiving "on" with PatternShading null; null, empty or any other text in
            /// both gives false.
            /// </summary>
            public bool isPatternPart
            {
                get
                {
                    if ((!string.IsNullOrEmpty(PatternArchiving)) && (PatternArchiving.ToUpper().Equals("ON")))
                        return true;
                    if ((!string.IsNullOrEmpty(PatternShading)) && (PatternShading.ToUpper().Equals("ON")))
                        return true;
                    return false;
                }
            }
            /// <summary>
            /// The indexer is exposed under the name CliNamePrint for languages that use named
            /// indexers; true returns the comparison form and false returns the name as set.
            /// </summary>
            [System.Runtime.CompilerServices.IndexerName("CliNamePrint")]
            public string this[bool PrintNameForCompare]
            {
                get
                {
                    if (PrintNameForCompare)
                    {
                        return CliNameForCompare;
                    }
                    else
                    {
                        return CliName;
                    }
                }
            }
            public string CliName
            {
                get
                {
                    return CliName_lp;
                }

                set
                {
                    // Removes every leading '[' and every trailing ']', so "[[name]]" becomes
                    // "name"; the value must not be null because TrimStart is called on it
                    // directly.
                    value = value.TrimStart('[').TrimEnd(']');
                    CliName_lp = value;
                    // Routing through the CliNameForCompare setter, not its field, recomputes the
                    // comparison name and PartManagedBy whenever CliName changes.
                    CliNameForCompare = value;
                }
            }
            /// <summary>
            /// Not written by XmlSerializer; because the serializer sets CliName through its
            /// setter, this value is rebuilt from CliName on load.
            /// </summary>
            [XmlIgnore]
            public string CliNameForCompare
            {
                get
                {
                    return CliNameForCompare_lp;
                }

                set
                {
                    CliNameForCompare_lp = value;
                    // For null or empty input the raw value is stored and PartManagedBy is left as
                    // it was.
                    if (!string.IsNullOrEmpty(value))
                    {
                        // The "@DB" prefix check is case-sensitive; such names are kept as they
                        // are and mark the part as TC-managed.
                        if (value.StartsWith("@DB"))
                        {
                            CliNameForCompare_lp = value;
                            PartManagedBy = PartManagedBy_enum.TC;
                        }
                        else
                        {
                            // Any other non-empty name is replaced by the result of ParsePath_NE
                            // and the part is marked Native.
                            CliNameForCompare_lp = VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(value);
                            PartManagedBy = PartManagedBy_enum.Native;
                        }
                    }
                }
            }

            /// <summary>
            /// Parses one part-history line of the form "number day month year time text…", for
            /// example "12 dd MMM yyyy HH:mm saved by tool", into Num, PartHistoryDate_str,
            /// PartHistoryDate and PartHistoryTextAfterDate.
            /// </summary>
            public class PartHistoryItem_cls
            {
                private string PartHistoryText_lp;
                /// <summary>
                /// Nullable cache for isRefiled; null means not yet worked out.
                /// </summary>
                private bool? isRefiled_lp;

                public PartHistoryItem_cls()
                {
                    PartHistoryText_lp = "";
                    ResetToDefaultValue();
                }

                /// <summary>
                /// Chains to the parameterless constructor first so the defaults exist, then
                /// assigns through the PartHistoryText setter so the line is parsed immediately.
                /// </summary>
                public PartHistoryItem_cls(string PartHistoryText_p) : this()
                {
                    PartHistoryText = PartHistoryText_p;
                }

                /// <summary>
                /// 1900-01-01 and -1 act as "not parsed" markers; OperatorCompareIsEqual checks for
                /// exactly this date.
                /// </summary>
                public void ResetToDefaultValue()
                {
                    PartHistoryDate_str = "";
                    PartHistoryDate = new DateTime(1900, 1, 1);
                    Num = -1;
                }

                public string PartHistoryText
                {
                    get
                    {
                        return PartHistoryText_lp;
                    }

                    set
                    {
                        PartHistoryText_lp = value;
                        PartHistoryParse();
                    }
                }

                /// <summary>
                /// Resets Num and the date fields first, so text with fewer than five tokens leaves
                /// Num at -1 and the date at 1900-01-01.
                /// </summary>
                private void PartHistoryParse()
                {
                    string[] DecodeText;
                    ResetToDefaultValue();
                    // Splitting on single spaces means a double space yields an empty token and
                    // shifts every later field by one.
                    DecodeText = PartHistoryText.Split(' ');
                    if ((DecodeText.Length) >= 5)
                    {
                        int NumDefault = 0;
                        // Token 0 goes through StringFilterNumBeginnL and is then converted with
                        // CTypeTryDefault<int>, with 0 passed in NumDefault.
                        Num = VALSALOR.Tools.JF_Tools.CTypeTryDefault<int>(VALSALOR.Tools.JF_ToolsString.StringFilterNumBeginnL(DecodeText[0]), ref NumDefault);
                        // Tokens 1 to 4 are joined with single spaces, giving a string such as "dd
                        // MMM yyyy HH:mm" for the exact-format parsing below.
                        for (int i = 1; i <= 4; i += 1)
                        {
                            PartHistoryDate_str = PartHistoryDate_str + DecodeText[i] + " ";
                        }
                        PartHistoryDate_str = PartHistoryDate_str.TrimEnd();
                        // Culture_US holds de-DE and Culture_DE holds en-US, so English month
                        // abbreviations are tried first and German ones second.
                        System.Globalization.CultureInfo Culture_US = new System.Globalization.CultureInfo("de-DE");
                        System.Globalization.CultureInfo Culture_DE = new System.Globalization.CultureInfo("en-US");
                        DateTime ParsedDate;
                        try
                        {
                            // Tried in order: four-digit year in en-US, two-digit year in en-US,
                            // then the same two formats in de-DE; the first success ends the
                            // chain.
                            if (!DateTime.TryParseExact(PartHistoryDate_str, "dd MMM yyyy HH:mm", Culture_DE, System.Globalization.DateTimeStyles.None, out ParsedDate))
                                if (!DateTime.TryParseExact(PartHistoryDate_str, "dd MMM yy HH:mm", Culture_DE, System.Globalization.DateTimeStyles.None, out ParsedDate))
                                    if (!DateTime.TryParseExact(PartHistoryDate_str, "dd MMM yyyy HH:mm", Culture_US, System.Globalization.DateTimeStyles.None, out ParsedDate))
                                        if (!DateTime.TryParseExact(PartHistoryDate_str, "dd MMM yy HH:mm", Culture_US, System.Globalization.DateTimeStyles.None, out ParsedDate))
                                        {
                                            // When no exact format fits, CTypeTryDefault<DateTime>
                                            // gets a last attempt, with 1900-01-01 passed in as
                                            // the default.
                                            ParsedDate = new DateTime(1900, 1, 1);
                                            ParsedDate = VALSALOR.Tools.JF_Tools.CTypeTryDefault<DateTime>(PartHistoryDate_str, ref ParsedDate);
                                        }
                            // An exception anywhere in this block is swallowed, and
                            // PartHistoryDate keeps the 1900-01-01 value set by
                            // ResetToDefaultValue.
                            PartHistoryDate = ParsedDate;
                        }
                        catch
                        {
                        }
                        // Tokens from index 5 onward form the free text after the date, joined
                        // with single spaces and trimmed at the end.
                        for (int i = 5; i <= (DecodeText.Length - 1); i += 1)
                        {
                            PartHistoryTextAfterDate = PartHistoryTextAfterDate + DecodeText[i] + " ";
                        }
                        PartHistoryTextAfterDate = (PartHistoryTextAfterDate ?? "").TrimEnd();
                    }
                }

                public string PartHistoryDate_str
                {
                    get
                    {
                        return _PartHistoryDate_str;
                    }

                    set
                    {
                        _PartHistoryDate_str = value;
                    }
                }

                private string _PartHistoryDate_str;
                public string PartHistoryTextAfterDate
                {
                    get
                    {
                        return _PartHistoryTextAfterDate;
                    }

                    set
                    {
                        _PartHistoryTextAfterDate = value;
                    }
                }

                private string _PartHistoryTextAfterDate;
                public DateTime PartHistoryDate
                {
                    get
                    {
                        return _PartHistoryDate;
                    }

                    set
                    {
                        _PartHistoryDate = value;
                    }
                }

                private DateTime _PartHistoryDate;
                /// <summary>
                /// Computed on the first read with non-empty text: true when the upper-cased text
                /// contains "REFILE" or "PART UTILITY". The result is cached and not recomputed.
                /// With empty text it stays null, and LastInteractivSavePartHistoryItem then skips
                /// the item.
                /// </summary>
                public bool? isRefiled
                {
                    get
                    {
                        if (!this.isRefiled_lp.HasValue)
                        {
                            if (!string.IsNullOrEmpty(PartHistoryText))
                            {
                                {
                                    var withBlock = PartHistoryText.ToUpper();
                                    isRefiled_lp = (withBlock.Contains("REFILE") | withBlock.Contains("PART UTILITY"));
                                }
                            }
                        }
                        return isRefiled_lp;
                    }
                }
                private int _Num;

                public int Num
                {
                    get
                    {
                        return _Num;
                    }

                    set
                    {
                        _Num = value;
                    }
                }

                /// <summary>
                /// Both operands must be non-null; both operators and the duplicate check in
                /// PartHistoryDataList_cls.Add rely on this comparison.
                /// </summary>
                private static bool OperatorCompareIsEqual(PartHistoryItem_cls PartHistory1, PartHistoryItem_cls PartHistory2)
                {
                    bool retVal = (PartHistory1.Num == PartHistory2.Num);
                    // The date comparison is used only when both dates parsed, meaning neither is
                    // the 1900-01-01 marker.
                    if ((DateTime.Compare(PartHistory1.PartHistoryDate, (new DateTime(1900, 1, 1))) != 0 & DateTime.Compare(PartHistory2.PartHistoryDate, (new DateTime(1900, 1, 1))) != 0))
                    {
                        System.TimeSpan TimeDif = PartHistory1.PartHistoryDate.Subtract(PartHistory2.PartHistoryDate).Duration();
                        // Needs equal Num, a date gap of exactly 0 or exactly 60 minutes in either
                        // direction, and the same text after the date ignoring case; a gap of 59
                        // or 61 minutes is not equal.
                        retVal = retVal && (TimeDif == new TimeSpan(0) || TimeDif == new TimeSpan(0, 60, 0)) && string.Compare(PartHistory1.PartHistoryTextAfterDate, PartHistory2.PartHistoryTextAfterDate, true) == 0;
                    }
                    else
                    {
                        // If either date did not parse, the whole original lines must match
                        // ignoring case, along with Num.
                        retVal = retVal && (string.Compare(PartHistory1.PartHistoryText, PartHistory2.PartHistoryText, true) == 0);
                    }
                    return retVal;
                }

                /// <summary>
                /// Replaces reference equality for these items, so lambdas such as x =&gt; x ==
                /// tmp_I in Add compare content.
                /// </summary>
                public static bool operator ==(PartHistoryItem_cls PartHistory1, PartHistoryItem_cls PartHistory2)
                {
                    return OperatorCompareIsEqual(PartHistory1, PartHistory2);
                }

                public static bool operator !=(PartHistoryItem_cls PartHistory1, PartHistoryItem_cls PartHistory2)
                {
                    return !OperatorCompareIsEqual(PartHistory1, PartHistory2);
                }

                /// <summary>
                /// Num comes first, then the full original line, so an unparsed line shows as "-1
                /// …".
                /// </summary>
                public override string ToString()
                {
                    return string.Format("{0} {1}", Num, PartHistoryText);
                }
            }

            /// <summary>
            /// Ordered, duplicate-free list of history items with the smallest and largest Num
            /// added so far; -1 in NumMin or NumMax means no number yet.
            /// </summary>
            public class PartHistoryDataList_cls
            {
                private int _NumMin;
                private int _NumMax;
                private List<PartHistoryItem_cls> _PartHistoryList;
                private PartHistoryItem_cls _LastInteractivSavePartHistoryItem_lp;
                /// <summary>
                /// Count of PartHistoryList at the last scan of LastInteractivSavePartHistoryItem;
                /// it starts at 0, so an empty list is never scanned.
                /// </summary>
                private int PartHistoryList_counterlp;

                public PartHistoryDataList_cls()
                {
                    PartHistoryList = new List<PartHistoryItem_cls>();
                    LastInteractivSavePartHistoryItem_lp = new PartHistoryItem_cls();
                    ResetToDefaultValue();
                }

                /// <summary>
                /// Clears the list and both bounds, but not the scan counter or the cached last
                /// item.
                /// </summary>
                public void ResetToDefaultValue()
                {
                    PartHistoryList.Clear();
                    NumMin = -1;
                    NumMax = -1;
                }

                public int NumMin
                {
                    get
                    {
                        return _NumMin;
                    }

                    set
                    {
                        _NumMin = value;
                    }
                }

                public int NumMax
                {
                    get
                    {
                        return _NumMax;
                    }

                    set
                    {
                        _NumMax = value;
                    }
                }

                public List<PartHistoryItem_cls> PartHistoryList
                {
                    get
                    {
                        return _PartHistoryList;
                    }

                    set
                    {
                        _PartHistoryList = value;
                    }
                }

                /// <summary>
                /// Returns the item with the highest Num among entries after the first whose
                /// isRefiled is false. Example: items Num 1, 2 (refile) and 3 give item 3.
                /// </summary>
                public PartHistoryItem_cls LastInteractivSavePartHistoryItem
                {
                    get
                    {
                        // A rescan happens only when the list length differs from the last scan,
                        // so swapping items without changing the count keeps the old result.
                        if ((PartHistoryList_counterlp != PartHistoryList.Count))
                        {
                            int i_index = 0;
                            foreach (PartHistoryItem_cls i in PartHistoryList)
                            {
                                bool? refile = i.isRefiled;
                                // Index 0 is never chosen, and items whose isRefiled is true or
                                // null are skipped.
                                if (((i_index > 0) & ((refile == false))))
                                {
                                    // The comparison starts from the current cached item, so the
                                    // result only moves to a higher Num. The initial placeholder
                                    // has Num -1, so any item with Num 0 or above can replace it.
                                    if ((LastInteractivSavePartHistoryItem_lp.Num < i.Num))
                                    {
                                        LastInteractivSavePartHistoryItem = i;
                                    }
                                }
                                i_index += 1;
                            }
                            PartHistoryList_counterlp = PartHistoryList.Count;
                        }
                        return LastInteractivSavePartHistoryItem_lp;
                    }

                    set
                    {
                        LastInteractivSavePartHistoryItem_lp = value;
                    }
                }

                public PartHistoryItem_cls LastInteractivSavePartHistoryItem_lp
                {
                    get
                    {
                        return _LastInteractivSavePartHistoryItem_lp;
                    }

                    set
                    {
                        _LastInteractivSavePartHistoryItem_lp = value;
                    }
                }

                /// <summary>
                /// Null or empty text is ignored; any other text is parsed into a new item before
                /// the duplicate check.
                /// </summary>
                public void Add(string PartHistoryText)
                {
                    PartHistoryItem_cls tmp_I;
                    if (!string.IsNullOrEmpty(PartHistoryText))
                    {
                        tmp_I = new PartHistoryItem_cls(PartHistoryText);
                        // Exists uses the overloaded ==, so an entry counts as a duplicate when
                        // Num and the date or full text match as in OperatorCompareIsEqual.
                        if ((!PartHistoryList.Exists(x => x == tmp_I)))
                        {
                            PartHistoryList.Add(tmp_I);
                            // NumMin takes the first Num added and then lower values. A parsed Num
                            // of -1 sets it back to the "unset" marker, so the next Num added
                            // replaces it.
                            if (NumMin == -1 | NumMin > tmp_I.Num)
                            {
                                NumMin = tmp_I.Num;
                            }
                            // NumMax only grows. Adding Num 7 then 3 gives NumMin 3 and NumMax 7.
                            if (NumMax < tmp_I.Num)
                            {
                                NumMax = tmp_I.Num;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Holds one part-history string and derives a version description and a refile flag
            /// from it whenever the text changes.
            /// </summary>
            public class PartHisoryData_cls
            {
                private string PartHistory_lp;
                /// <summary>
                /// Last text that was parsed. It starts empty, so assigning null or "" first never
                /// triggers a parse.
                /// </summary>
                private string PartHistory_lp_controlValueLastTime = "";
                public PartHisoryData_cls()
                {
                    ResetToDefaultValue();
                }

                public PartHisoryData_cls(string PartHistory_p) : this()
                {
                    PartHistory = PartHistory_p;
                }

                /// <summary>
                /// PartHistoryNum is reset here but is not touched by PartHistoryParse.
                /// </summary>
                public void ResetToDefaultValue()
                {
                    PartHistoryNum = 0;
                    DateAsString = "";
                    OperatingSystemInfo = "";
                    UserName = "";
                    NxVersionInfo = "";
                    ProcessInfo = "";
                    isRefile = false;
                }

                public int PartHistoryNum
                {
                    get
                    {
                        return _PartHistoryNum;
                    }

                    set
                    {
                        _PartHistoryNum = value;
                    }
                }

                private int _PartHistoryNum;
                public string DateAsString
                {
                    get
                    {
                        return _DateAsString;
                    }

                    set
                    {
                        _DateAsString = value;
                    }
                }

                private string _DateAsString;
                public string OperatingSystemInfo
                {
                    get
                    {
                        return _OperatingSystemInfo;
                    }

                    set
                    {
                        _OperatingSystemInfo = value;
                    }
                }

                private string _OperatingSystemInfo;
                public string UserName
                {
                    get
                    {
                        return _UserName;
                    }

                    set
                    {
                        _UserName = value;
                    }
                }

                private string _UserName;
                public string NxVersionInfo
                {
                    get
                    {
                        return _NxVersionInfo;
                    }

                    set
                    {
                        _NxVersionInfo = value;
                    }
                }

                private string _NxVersionInfo;
                public string ProcessInfo
                {
                    get
                    {
                        return _ProcessInfo;
                    }

                    set
                    {
                        _ProcessInfo = value;
                    }
                }

                private string _ProcessInfo;
                public bool isRefile
                {
                    get
                    {
                        return _isRefile;
                    }

                    set
                    {
                        _isRefile = value;
                    }
                }

                private bool _isRefile;

                public string PartHistory
                {
                    get
                    {
                        return PartHistory_lp;
                    }

                    set
                    {
                        PartHistory_lp = value;
                        // The text is re-parsed only when it differs from the previous value
                        // ignoring case, with null treated as "", so a change of letter case alone
                        // keeps the old results.
                        if (string.Compare(PartHistory_lp_controlValueLastTime ?? "", PartHistory_lp ?? "", true) != 0)
                        {
                            PartHistoryParse();
                        }
                        PartHistory_lp_controlValueLastTime = PartHistory_lp;
                    }
                }
                /// <summary>
                /// Clears the derived fields, then fills NxVersionInfo and isRefile from the text;
                /// null text is treated as "".
                /// </summary>
                public void PartHistoryParse()
                {
                    // Group 1 is one of four product prefixes; group 2 is four numeric parts
                    // separated by any single character (the dots are not escaped), the last part
                    // being one digit.
                    string regexCore = @"( NX |Unigraphics V|UG/Mgr Import V|UG/Mgr Export V)([0-9]+.[0-9]+.[0-9]+.[0-9])";
                    DateAsString = "";
                    OperatingSystemInfo = "";
                    UserName = "";
                    NxVersionInfo = "";
                    ProcessInfo = "";
                    isRefile = false;

                    String txt = PartHistory ?? "";

                    System.Text.RegularExpressions.Match match = new System.Text.RegularExpressions.Regex(regexCore).Match(txt);
                    if (match.Success)
                    {
                        if (match.Groups.Count > 2)
                        {
                            NxVersionInfo = match.Groups[1].Value.ToString().Trim().Replace("Unigraphics V", "UG") + " V" + match.Groups[2].Value.ToString().Trim();
                        }
                    }

                    if (txt.ToLower().Contains("refile"))
                    {
                        NxVersionInfo = NxVersionInfo + "(refile)";
                        isRefile = true;
                    }
                }
            }
        }

        /// <summary>
        /// Values are powers of two (1, 2, 4), ranked from least to most detail.
        /// </summary>
        public enum PrintLevel
        {
            L1_ShortInfo = 1,
            L2_MiddelInfo = 2,
            L3_FullInfo = 4,
        }
    }
    /// <summary>
    /// Property-grid editor for List&lt;Mapper_cls&gt; values; GetEditStyle makes the grid show a
    /// button that opens a modal dialog.
    /// </summary>
    public class AttributeMapper_Editor_cls : UITypeEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var tmp_MapperCollection = new System.Collections.Generic.List<Mapper_cls>();
            // The list is cloned before it goes to the dialog, so edits never touch the original
            // list before the user confirms.
            var EditValue_Tmp = (System.Collections.Generic.List<Mapper_cls>)VALSALOR.Tools.JF_Tools.CloneObject(value);

            var frm = new JFCollectionEditorForm();
            // The form edits the clone; the remaining arguments are passed through unchanged to
            // the form's setup.
            frm.JFCollectionEditorInitialize<Mapper_cls>(EditValue_Tmp, ".xml", null, "", false, false, false);

            // On OK the edited items are copied into a new list, which gives the grid a different
            // list instance. On cancel the original value object is returned unchanged.
            if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                EditValue_Tmp = (System.Collections.Generic.List<Mapper_cls>)frm.ValueGet();
                foreach (Mapper_cls tmpItem in EditValue_Tmp)
                    tmp_MapperCollection.Add(tmpItem);
            }
            else
                tmp_MapperCollection = (System.Collections.Generic.List<Mapper_cls>)value;
            frm.Dispose();
            // The base UITypeEditor implementation returns the value it is given, so this returns
            // the list chosen above.
            return base.EditValue(context, provider, tmp_MapperCollection);
        }

        /// <summary>
        /// Modal style is what makes the property grid call EditValue from a button.
        /// </summary>
        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return System.Drawing.Design.UITypeEditorEditStyle.Modal;
        }
    }
}
