using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace JobManager.CmdTools.CheckBox
{
    public partial class Data_cls
    {
        public partial class PartHeader_cls
        {
            private string PartHistory_1_lp;
            private string PartHistory_2_lp;
            private string PartHistory_3_lp;
            private string PartHistory_4_lp;
            private string PartHistory_5_lp;
            private string PartHistory_6_lp;
            private string PartHistory_7_lp;
            private string PartHistory_8_lp;
            private string PartHistory_9_lp;
            private string PartHistory_10_lp;
            private string PartHistory_11_lp;
            private string PartHistory_12_lp;
            private string PartHistory_13_lp;
            private string PartHistory_14_lp;
            private string PartHistory_15_lp;
            private string PartHistory_16_lp;
            private string PartHistory_17_lp;
            private string PartHistory_18_lp;
            private string PartHistory_19_lp;
            private string PartHistory_20_lp;
            private string CliName_lp;
            private string CliNameForCompare_lp;
            private string _Units;
            private string _PartDescription;
            private List<Attribute> _Attributes;
            private List<Expression> _Expressions;
            private string _PatternArchiving;
            private string _PatternShading;
            /// <summary>
            /// Order matters: PartHistory_Data, Attributes and Expressions must exist first,
            /// because ResetToDefaultValue writes through the PartHistory setters and clears both
            /// lists.
            /// </summary>
            public PartHeader_cls()
            {
                PartHistory_Data = new PartHistoryDataList_cls();
                Attributes = new List<Attribute>();
                Expressions = new List<Expression>();
                ResetToDefaultValue();
            }
            private PartHistoryDataList_cls _PartHistory_Data;
            public PartHistoryDataList_cls PartHistory_Data { get { return _PartHistory_Data; } set { _PartHistory_Data = value; } }
            /// <summary>
            /// Sets the texts to "" and clears both lists. PartHistory_Data.ResetToDefaultValue
            /// runs only after the fifteen PartHistory setters have each passed "" to
            /// PartHistory_Data.Add. The cached NX history views are not cleared, so views built
            /// before a reset remain.
            /// </summary>
            public void ResetToDefaultValue()
            {
                CliName = "";
                CliNameForCompare = "";
                this.PartHistory_1 = "";
                this.PartHistory_2 = "";
                this.PartHistory_3 = "";
                this.PartHistory_4 = "";
                this.PartHistory_5 = "";
                this.PartHistory_6 = "";
                this.PartHistory_7 = "";
                this.PartHistory_8 = "";
                this.PartHistory_9 = "";
                this.PartHistory_10 = "";
                this.PartHistory_11 = "";
                this.PartHistory_12 = "";
                this.PartHistory_13 = "";
                this.PartHistory_14 = "";
                this.PartHistory_15 = "";
                this.Units = "";
                this.PartDescription = "";
                this.PartManagedBy = PartManagedBy_enum.UnNown;
                this.Attributes.Clear();
                this.Expressions.Clear();
                PartHistory_Data.ResetToDefaultValue();
                PatternArchiving = "";
                PatternShading = "";
            }
            /// <summary>
            /// Skips the first history entry and returns the first later one whose text contains
            /// "NX " plus the given version, or "Unigraphics V". Returns null if none matches.
            /// Example: NXVer "12" looks for "NX 12", which is also found inside a text containing
            /// "NX 120".
            /// </summary>
            public PartHistoryItem_cls PartHistoryNum_PartWasLastSaved_inNxVer(string NXVer)
            {
                string mCompair = "NX " + NXVer;
                bool DoCheck_lp = false;
                foreach (var mPartHisroryItem_obj in PartHistory_Data.PartHistoryList)
                {
                    if (DoCheck_lp == true && (mPartHisroryItem_obj.PartHistoryText.Contains(mCompair) | mPartHisroryItem_obj.PartHistoryText.Contains("Unigraphics V")))
                    {
                        return mPartHisroryItem_obj;
                    }
                    DoCheck_lp = true;
                }
                return null;
            }
            /// <summary>
            /// Not serialized. ResetToDefaultValue sets it to UnNown.
            /// </summary>
            [XmlIgnore]
            public PartManagedBy_enum PartManagedBy { get; set; }

            private PartHisoryData_cls _NXPartHistoryOfCurProc = null;
            /// <summary>
            /// Built from PartHistory_1 on first read and then kept, so later changes to
            /// PartHistory_1 do not show here.
            /// </summary>
            public PartHisoryData_cls NXPartHistoryOfCurProc
            {
                get
                {
                    if (_NXPartHistoryOfCurProc == null)
                    {
                        _NXPartHistoryOfCurProc = new PartHisoryData_cls(PartHistory_1);
                    }
                    return _NXPartHistoryOfCurProc;
                }
            }
            private PartHisoryData_cls _NXPartHistoryOfLastSave = null;
            /// <summary>
            /// Cached in the same way as above, but from PartHistory_2.
            /// </summary>
            public PartHisoryData_cls NXPartHistoryOfLastSave
            {
                get
                {
                    if (_NXPartHistoryOfLastSave == null)
                    {
                        _NXPartHistoryOfLastSave = new PartHisoryData_cls(PartHistory_2);
                    }
                    return _NXPartHistoryOfLastSave;
                }
            }
            private string _NXPartHistoryShort = null;
            public string NXPartHistoryShort
            {
                get
                {
                    if (_NXPartHistoryShort == null)
                    {
                        _NXPartHistoryShort = "";
                    }
                    // Rebuilt whenever the cache is null or empty. The format always contains
                    // literal text, so it is built once. Entries 3 and 4 are parsed fresh for that
                    // build and are not kept.
                    if (String.Compare(_NXPartHistoryShort, "", true) == 0)
                    {
                        PartHisoryData_cls mPartHistoryOf3rdLst_lp = new PartHisoryData_cls(PartHistory_3);
                        PartHisoryData_cls mPartHistoryOf4thLst_lp = new PartHisoryData_cls(PartHistory_4);
                        _NXPartHistoryShort = string.Format("{0}(used) <-## {1}(save last) <-## {2}(save sec.Last) <-## {3}(save third.Last)", NXPartHistoryOfCurProc.NxVersionInfo,
                                                                                                                                            NXPartHistoryOfLastSave.NxVersionInfo,
                                                                                                                                            mPartHistoryOf3rdLst_lp.NxVersionInfo,
                                                                                                                                            mPartHistoryOf4thLst_lp.NxVersionInfo);
                    }
                    return _NXPartHistoryShort;
                }
            }

            /// <summary>
            /// Every assigned value is passed to PartHistory_Data.Add, repeats included, so setting
            /// the same line twice passes it twice.
            /// </summary>
            public string PartHistory_1 { get { return PartHistory_1_lp; } set { PartHistory_1_lp = value; PartHistory_Data.Add(value); } }
            public string PartHistory_2 { get { return PartHistory_2_lp; } set { PartHistory_2_lp = value; PartHistory_Data.Add(value); } }
            public string PartHistory_3 { get { return PartHistory_3_lp; } set { PartHistory_3_lp = value; PartHistory_Data.Add(value); } }
            public string PartHistory_4 { get { return PartHistory_4_lp; } set { PartHistory_4_lp = value; PartHistory_Data.Add(value); } }
            public string PartHistory_5 { get { return PartHistory_5_lp; } set { PartHistory_5_lp = value; PartHistory_Data.Add(value); } }
            public string PartHistory_6 { get { return PartHistory_6_lp; } set { PartHistory_6_lp = value; PartHistory_Data.Add(value); } }
            public string PartHistory_7 { get { return PartHistory_7_lp; } set { PartHistory_7_lp = value; PartHistory_Data.Add(value); } }
            public string PartHistory_8 { get { return PartHistory_8_lp; } set { PartHistory_8_lp = value; PartHistory_Data.Add(value); } }
            public string PartHistory_9 { get { return PartHistory_9_lp; } set { PartHistory_9_lp = value; PartHistory_Data.Add(value); } }
            public string PartHistory_10 { get { return PartHistory_10_lp; } set { PartHistory_10_lp = value; PartHistory_Data.Add(value); } }
            public string PartHistory_11 { get { return PartHistory_11_lp; } set { PartHistory_11_lp = value; PartHistory_Data.Add(value); } }
            public string PartHistory_12 { get { return PartHistory_12_lp; } set { PartHistory_12_lp = value; PartHistory_Data.Add(value); } }
            public string PartHistory_13 { get { return PartHistory_13_lp; } set { PartHistory_13_lp = value; PartHistory_Data.Add(value); } }
            public string PartHistory_14 { get { return PartHistory_14_lp; } set { PartHistory_14_lp = value; PartHistory_Data.Add(value); } }
            public string PartHistory_15 { get { return PartHistory_15_lp; } set { PartHistory_15_lp = value; PartHistory_Data.Add(value); } }
        }
    }
}
