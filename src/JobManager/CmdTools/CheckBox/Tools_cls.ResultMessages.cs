/*
 * Builds the text of a report that compares two CheckBox data sets, CBData1 and CBData2, and
 * records each difference found. Difference calls mark the named check as an error through
 * set_ResultIsErr or as a warning through the class indexer, and may clear ResultMsgShort. They
 * then format a multi-line message and append it to a private detailed list that skips consecutive
 * repeats. A separate list gathers short messages, deduplicated without regard to case and kept
 * sorted. ResultReportEntire_Print joins the header, the result summary and the detailed list. The
 * header must be built first because it sets HeaderFooderPadLeft, the pad width the summary block
 * uses.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.VisualBasic;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using System.IO;

using System.Data.SqlClient;

using System.ServiceModel;
using System.Text;

using System.Security.Principal;
using System.ServiceProcess;
using System.Runtime.CompilerServices;

using System.Security.Cryptography;
using Microsoft.Win32.SafeHandles;
using System.Runtime.Serialization;


using System.Xml.Schema;

namespace JobManager.CmdTools.CheckBox
{
        public partial class Tools_cls
        {          
            public partial class CompairResult_cls
            {
                /// <summary>
                /// Gate for ResultMsgShortListAdd: setting it to false suppresses only the next
                /// add, because that method resets it to true each time it runs.
                /// </summary>
                public bool ResultMsgShortInfo_DoAdd
                {
                    get { return _ResultMsgShortInfo_DoAdd; }
                    set { _ResultMsgShortInfo_DoAdd = value; }
                }

                /// <summary>
                /// Adds a short message to ResultMsgShortList only when the gate is open and the
                /// text is not blank, and rejects any entry already present in any letter case. For
                /// example, with "Mass" already listed, adding "MASS" changes nothing, while adding
                /// "Area" appends it and re-sorts the list.
                /// </summary>
                public void ResultMsgShortListAdd (string ResMsgShortToAdd)
                {
                    bool ActionToDo;
                    {
                        // The gate is read and then re-armed in one step, so a false value set by
                        // a caller blocks exactly one call, including a call that would have been
                        // blank or a duplicate.
                        ActionToDo = ResultMsgShortInfo_DoAdd;//Interupts for op3
                        ResultMsgShortInfo_DoAdd = true;//20.10.2016-Interupts for op3
                    }

                    if (ActionToDo == true)
                        if (!ResMsgShortToAdd.Trim().Equals(""))
                        {//good, is nonempty
                            {
                                var withBlock = ResultMsgShortList;

                                {
                                    var ShortList = withBlock;
                                    // Linear scan with case-insensitive comparison; a match
                                    // returns at once, so the list is not sorted again.
                                    for (int StrItem_Item = 0;StrItem_Item < ShortList.Count;StrItem_Item++)
                                    {
                                        var StrItem = ShortList[StrItem_Item];
                                        if (string.Compare(StrItem, ResMsgShortToAdd, true) == 0)
                                        {
                                            return;
                                        }
                                    }

                                    withBlock.Add(ResMsgShortToAdd);
                                    // Sorting after each insert keeps the list ordered no matter
                                    // what order the messages arrive in.
                                    withBlock.Sort();//Eintraege die schon da stehen nicht hinzufuegen.
                                }
                            }
                        }
                }



                /// <summary>
                /// Backing store for the detailed messages; entries are added only through the
                /// ResultMsgDetailedListAdd overloads.
                /// </summary>
                private List<string> ResultMsgDetailedList
                {
                    get { return _ResultMsgDetailedList; }
                    set { _ResultMsgDetailedList = value; }
                }


                /// <summary>
                /// Joins the detailed entries with CRLF through the shared list helper; the entries
                /// already end with their own addNewLine suffix.
                /// </summary>
                public string ResultMsgDetailedListAsString
                {
                    get
                    {
                        return VALSALOR.Tools.JF_ToolsList.ListOfStringAsString(ResultMsgDetailedList, "\r\n");
                    }
                }

                /// <summary>
                /// Builds the report header: the title, a version and timestamp block, a block for
                /// each part (name, file, optional description, history), a two-column table of the
                /// part histories and a two-column block of extraction data.
                /// </summary>
                public string ResultReportHeaderText
                {
                    get
                    {                        
                        var StringBuilder_Obj = new StringBuilder();
                        // Side effect: this stores the label width for ResultReportEntireResult,
                        // which uses HeaderFooderPadLeft and so depends on this getter running
                        // first.
                        HeaderFooderPadLeft = StartSpalte_With;
                        // Creates default report settings the first time, so the description reads
                        // below do not start from a null settings object.
                        if (Tools_cls.CBReportSettings_Obj == null)
                        {
                            Tools_cls.CBReportSettings_Obj = new CBReportSettings_cls();
                        }
                        // A description is shown only when the compare settings object exists and
                        // the report description is non-empty; otherwise the title line ends after
                        // the colon.
                        if (!(Tools_cls.CBCompairSettings_Obj == null) && !Tools_cls.CBReportSettings_Obj.CBReportDesc.Equals(""))
                        {
                            StringBuilder_Obj.AppendLine("CheckBox Report....: " + Tools_cls.CBReportSettings_Obj.CBReportDesc);
                        }
                        else
                        {
                            StringBuilder_Obj.AppendLine("CheckBox Report....: ");
                        }

                        // Labels are padded with dots to HeaderFooderPadLeft and end in ": ", so
                        // every value in this block starts in the same column.
                        StringBuilder_Obj.AppendLine(VALSALOR.Tools.JF_ToolsString.StringPadRight("JM.CB.Version", HeaderFooderPadLeft, '.', ": ", '~')  + CheckBox.CBTools_2012_05_Main_VersionStamp.VersionStampStaticForPrint);
                        StringBuilder_Obj.AppendLine(VALSALOR.Tools.JF_ToolsString.StringPadRight("Date created", HeaderFooderPadLeft, '.', ": ", '~')  + DateAndTime.Now.ToString());
                        StringBuilder_Obj.AppendLine();
                        StringBuilder_Obj.AppendLine(VALSALOR.Tools.JF_ToolsString.StringPadRight("Part 1", HeaderFooderPadLeft, '.', ": ", '~')  + CBData1.Data.CheckBoxData.PartHeader[false]);
                        StringBuilder_Obj.AppendLine(VALSALOR.Tools.JF_ToolsString.StringPadRight("Part 1 CB-Data File", HeaderFooderPadLeft, '.', ": ", '~')  + CBData1.XmlFile_DPNE);
                        if (!(Tools_cls.CBCompairSettings_Obj == null) && !Tools_cls.CBReportSettings_Obj.CB1DescShort.Equals(""))
                        {
                            StringBuilder_Obj.AppendLine(VALSALOR.Tools.JF_ToolsString.StringPadRight("Part 1 CB-Data Desc", HeaderFooderPadLeft, '.', ": ", '~')  + Tools_cls.CBReportSettings_Obj.CB1DescShort + " " + Tools_cls.CBReportSettings_Obj.CB1DescFull);
                        }

                        StringBuilder_Obj.AppendLine(VALSALOR.Tools.JF_ToolsString.StringPadRight("Part 1 History", HeaderFooderPadLeft, '.', ": ", '~')  + CBData1.Data.CheckBoxData.PartHeader.NXPartHistoryShort);
                        StringBuilder_Obj.AppendLine(VALSALOR.Tools.JF_ToolsString.StringPadRight("Part 2", HeaderFooderPadLeft, '.', ": ", '~')  + CBData2.Data.CheckBoxData.PartHeader[false]);
                        StringBuilder_Obj.AppendLine(VALSALOR.Tools.JF_ToolsString.StringPadRight("Part 2 CB-Data File", HeaderFooderPadLeft, '.', ": ", '~')  + CBData2.XmlFile_DPNE);

                        if (!(Tools_cls.CBCompairSettings_Obj == null) && !Tools_cls.CBReportSettings_Obj.CB2DescShort.Equals(""))
                        {
                            StringBuilder_Obj.AppendLine(VALSALOR.Tools.JF_ToolsString.StringPadRight("Part 2 CB-Data Desc", HeaderFooderPadLeft, '.', ": ", '~')  + Tools_cls.CBReportSettings_Obj.CB2DescShort + " " + Tools_cls.CBReportSettings_Obj.CB2DescFull);
                        }

                        StringBuilder_Obj.AppendLine(VALSALOR.Tools.JF_ToolsString.StringPadRight("Part 2 History", HeaderFooderPadLeft, '.', ": ", '~')  + CBData2.Data.CheckBoxData.PartHeader.NXPartHistoryShort);
                        StringBuilder_Obj.AppendLine();
                        // Column titles use the short descriptions only when both are set;
                        // otherwise they fall back to each part's NxVersionInfo. The value rows in
                        // ResultMsgDetailedListAddValueDif1_ValueDiffReason follow the same rule,
                        // so the labels match.
                        if (!(Tools_cls.CBCompairSettings_Obj == null) && !Tools_cls.CBReportSettings_Obj.CB1DescShort.Equals("") && !Tools_cls.CBReportSettings_Obj.CB2DescShort.Equals(""))
                        {
                            StringBuilder_Obj.AppendLine(PageLineGet("CheckBox.Data 1:[" + Tools_cls.CBReportSettings_Obj.CB1DescShort + "]", "CheckBox.Data 2:[" + Tools_cls.CBReportSettings_Obj.CB2DescShort + "]"));
                        }
                        else
                        {
                            StringBuilder_Obj.AppendLine(PageLineGet("CheckBox.Data 1:[" + CBData1.Data.CheckBoxData.PartHeader.NXPartHistoryOfCurProc.NxVersionInfo + "]", "CheckBox.Data 2:[" + CBData2.Data.CheckBoxData.PartHeader.NXPartHistoryOfCurProc.NxVersionInfo + "]"));
                        }

                        // Rule line: 79 dashes, a bar, then dashes as wide as one half-page
                        // column.
                        StringBuilder_Obj.AppendLine(Strings.StrDup(79, '-')  + "|" + Strings.StrDup(ReportPageWithHafe, '-') );
                        StringBuilder_Obj.AppendLine(PageLineGet("CliName", CBData1.Data.CheckBoxData.PartHeader[true], "CliName", CBData2.Data.CheckBoxData.PartHeader[true]));

                        // Counter that limits the history table: it stays 0 until the row of part
                        // 2's last interactive save is found, then counts the rows printed from
                        // that point on.
                        int PartHist_Printed_I = 0;

                        
                        {
                            // Walks part 2's history in order and pairs each entry with the part-1
                            // entry that has the same Num, giving one side-by-side row per part-2
                            // entry.
                            var withBlock = CBData2.Data.CheckBoxData.PartHeader.PartHistory_Data.PartHistoryList;

                            {
                                var History2List = withBlock;
                                for (int PartHistoryItem_Item = 0;PartHistoryItem_Item < History2List.Count;PartHistoryItem_Item++)
                                {
                                    var PartHistoryItem = History2List[PartHistoryItem_Item];
                                    string PartHistory2TextTemp = PartHistoryItem.PartHistoryText;
                                    if (CBData2.Data.CheckBoxData.PartHeader.PartHistory_Data.LastInteractivSavePartHistoryItem == PartHistoryItem)
                                    {
                                        PartHistory2TextTemp += " (Last int. save)";
                                    }

                                    // "~" marks a part-2 history entry with no part-1 entry of the
                                    // same number.
                                    string PartHistory1TextTemp2 = "~";
                                    {
                                        var History1List = CBData1.Data.CheckBoxData.PartHeader.PartHistory_Data.PartHistoryList;
                                        for (int PartHistoryItemTemp_Item = 0;PartHistoryItemTemp_Item < History1List.Count;PartHistoryItemTemp_Item++)
                                        {
                                            var PartHistoryItemTemp = History1List[PartHistoryItemTemp_Item];
                                            if (PartHistoryItem.Num == PartHistoryItemTemp.Num)
                                            {
                                                PartHistory1TextTemp2 = PartHistoryItemTemp.PartHistoryText;
                                                if (CBData1.Data.CheckBoxData.PartHeader.PartHistory_Data.LastInteractivSavePartHistoryItem == PartHistoryItemTemp)
                                                {
                                                    PartHistory1TextTemp2 += " (Last int. save)";
                                                }

                                                // The counter starts when the matched part-1 entry
                                                // is the one recorded as part 2's last interactive
                                                // save.
                                                if (CBData2.Data.CheckBoxData.PartHeader.PartHistory_Data.LastInteractivSavePartHistoryItem == PartHistoryItemTemp)
                                                {
                                                    //Wenn die aktuelle Part-History den Last-Int.-Save darstellt schreiben wir das hier in die Ausgabe.
                                                    PartHist_Printed_I += 1;
                                                }

                                                break;
                                            }
                                        }
                                    }

                                    StringBuilder_Obj.AppendLine(PageLineGet("PartHis", PartHistory1TextTemp2, "PartHis", PartHistory2TextTemp));
                                    // Once started, the counter grows by one per printed row.
                                    // Trace: the matching row takes it 1→2, the next row 2→3, the
                                    // row after 3→4, and the check below stops the loop. The table
                                    // therefore ends two rows after the match, or lists every row
                                    // if nothing matches.
                                    if (PartHist_Printed_I > 0)
                                    {
                                        PartHist_Printed_I = PartHist_Printed_I + 1;
                                    }
                                    if (PartHist_Printed_I > 3)
                                    {
                                        break;
                                    }
                                }
                            }
                        }

                        StringBuilder_Obj.AppendLine(Strings.StrDup(79, '-') + "|" + Strings.StrDup(ReportPageWithHafe, '-') );
                        StringBuilder_Obj.AppendLine(PageLineGet("Data extraction info:", "Data extraction info:"));
                        StringBuilder_Obj.AppendLine(PageLineGet("NxVer", CBData1.Data.NxData.NXVerPrint, "NxVer.", CBData2.Data.NxData.NXVerPrint));
                        StringBuilder_Obj.AppendLine(PageLineGet("NxCB.Rel", CBData1.Data.ProgramData.ProgramRelease + " Build:" + CBData1.Data.ProgramData.BuildDate, "NxCB.Rel", CBData2.Data.ProgramData.ProgramRelease + " Build:" + CBData2.Data.ProgramData.BuildDate));
                        // The final line uses Append, so the header ends without a trailing
                        // newline and ResultReportEntire_Print adds the CRLF.
                        StringBuilder_Obj.Append(PageLineGet("Date", VALSALOR.Tools.JF_ToolsFile.DateTimeFormat(CBData1.Data.RunData.StartDateTime_AsDateTime, VALSALOR.Tools.JF_ToolsFile.DateTimeFormat2_enum.DDMMYYHM, 2), "Date", VALSALOR.Tools.JF_ToolsFile.DateTimeFormat(CBData2.Data.RunData.StartDateTime_AsDateTime, VALSALOR.Tools.JF_ToolsFile.DateTimeFormat2_enum.DDMMYYHM, 2)));

                        return StringBuilder_Obj.ToString();
                    }
                }

                /// <summary>
                /// Builds a two-column line: the first value is padded with spaces to
                /// ReportPageWithHafe and ended with "|", then the second value is padded to the
                /// same width.
                /// </summary>
                private string PageLineGet(string Col1Val, string Col2Val)
                {
                    

                    {
                        var StringBuilder_Obj = new System.Text.StringBuilder();
                        StringBuilder_Obj.Append(VALSALOR.Tools.JF_ToolsString.StringPadRight(Col1Val, ReportPageWithHafe, ' ', "|", '~'))
                            .Append(VALSALOR.Tools.JF_ToolsString.StringPadRight(Col2Val, ReportPageWithHafe, ' ', "", '~'));
                        return StringBuilder_Obj.ToString();
                    }
                }

                /// <summary>
                /// Four-value form: each label is dot-padded to 9 characters and ended with ":",
                /// its value follows, and each label-value pair then fills one half-page column as
                /// in the two-value form.
                /// </summary>
                private string PageLineGet(string Col1Val, string Col2Val, string Col3Val, string Col4Val)
                {
                    

                    {
                        var StringBuilder_Obj = new System.Text.StringBuilder();
                        StringBuilder_Obj.Append(VALSALOR.Tools.JF_ToolsString.StringPadRight(VALSALOR.Tools.JF_ToolsString.StringPadRight(Col1Val, 9, '.', ":", '~') + Col2Val, ReportPageWithHafe, ' ', "|", '~'))
                            .Append(VALSALOR.Tools.JF_ToolsString.StringPadRight(VALSALOR.Tools.JF_ToolsString.StringPadRight(Col3Val, 9, '.', ":", '~') + Col4Val, ReportPageWithHafe, ' ', "", '~'));
                        return StringBuilder_Obj.ToString();
                    }
                }

                /// <summary>
                /// Summary block of the comparison flags and codes; its labels use
                /// HeaderFooderPadLeft, which ResultReportHeaderText sets.
                /// </summary>
                public string ResultReportEntireResult
                {
                    get
                    {
                        var StringBuilder_Obj = new System.Text.StringBuilder();

                        // The last entry uses Append, so the block has no trailing newline.
                        StringBuilder_Obj.AppendLine("CheckBox comparison result:").AppendLine(VALSALOR.Tools.JF_ToolsString.StringPadRight("ResultIsErr", HeaderFooderPadLeft, '.', ": ", '~')
                            + this.ResultIsErr).AppendLine(VALSALOR.Tools.JF_ToolsString.StringPadRight("ResultHasWaring", HeaderFooderPadLeft, '.', ": ", '~')  + this.ResultHasWarning).AppendLine(VALSALOR.Tools.JF_ToolsString.StringPadRight("ResultCode", HeaderFooderPadLeft, '.', ": ", '~')  + this.ResultCode).AppendLine(VALSALOR.Tools.JF_ToolsString.StringPadRight("ResultCodeBinary", HeaderFooderPadLeft, '.', ": ", '~')  + this.ResultCodeBinary).Append(VALSALOR.Tools.JF_ToolsString.StringPadRight("ResultMsgShort", HeaderFooderPadLeft, '.', ": ", '~')  + this.ResultMsgShort);
                        return StringBuilder_Obj.ToString();
                    }
                }
                public string ResultReportCompareDetails
                {
                    get
                    {
                        return ("CheckBox comparison report:\r\n\r\n" + ResultMsgDetailedListAsString);
                    }
                }
                /// <summary>
                /// Evaluates the header first, which sets HeaderFooderPadLeft before the summary
                /// block reads it, then divides the three sections with rules of 160 '='
                /// characters.
                /// </summary>
                public string ResultReportEntire_Print()
                {
                    return this.ResultReportHeaderText + "\r\n" + Strings.StrDup(160, '=')  + "\r\n" + this.ResultReportEntireResult + "\r\n" + Strings.StrDup(160, '=')  + "\r\n" + this.ResultReportCompareDetails;
                }




                /// <summary>
                /// Records a detailed message and, when ResIsWRNOrERR_p is true, the status:
                /// DiffReport_as_ERR marks the name as an error, and any other non-NO value marks
                /// it through the indexer as a warning.
                /// </summary>
                public void ResultMsgDetailedListAdd(string ResMsgDetailedToAdd, bool ResIsWRNOrERR_p, VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum ResultIsErr_p, string NameOrTitelShort_p, string addNewLine = "\r\n")
                {
                    // DiffReport_NO makes the whole call a no-op, so neither the flags nor the
                    // last-message tracker change.
                    if ((ResultIsErr_p != VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_NO))
                    {


                        if (ResIsWRNOrERR_p)
                        {
                            if (ResultIsErr_p == VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_ERR)
                            {
                                set_ResultIsErr(NameOrTitelShort_p, true);
                            }
                            else
                            {
                                this[NameOrTitelShort_p] = true;
                                // On a warning, ResultMsgShort is cleared unless it already begins
                                // with "ERR", so an error text is kept.
                                if (!ResultMsgShort.StartsWith("ERR"))
                                {
                                    ResultMsgShort = "";
                                }
                            }
                        }

                        // Skips empty text and text equal, ignoring case, to the message added
                        // just before. Only consecutive repeats are caught: "A","a" stores one
                        // entry, while "A","B","A" stores three.
                        if (string.Compare(ResMsgDetailedToAdd, ResultMsgDetailedAddLast_lp, true) != 0 & !string.IsNullOrEmpty(ResMsgDetailedToAdd))
                        {
                            ResultMsgDetailedList.Add(ResMsgDetailedToAdd + addNewLine);
                        }

                        // The tracker is updated even when the text was skipped or empty, so an
                        // empty call lets the next message repeat the earlier one.
                        ResultMsgDetailedAddLast_lp = ResMsgDetailedToAdd;
                    }
                }
                

                
                /// <summary>
                /// Adds a message with no status change, using the same consecutive-duplicate and
                /// empty-text rules as the overload above.
                /// </summary>
                public void ResultMsgDetailedListAdd(string ResMsgDetailedToAdd, string addNewLine = "\r\n")
                {
                    if (((string.Compare(ResMsgDetailedToAdd, ResultMsgDetailedAddLast_lp, true) != 0) & !string.IsNullOrEmpty(ResMsgDetailedToAdd)))
                    {
                        ResultMsgDetailedList.Add(ResMsgDetailedToAdd + addNewLine);
                    }

                    // Shares ResultMsgDetailedAddLast_lp with the other overload, so repeats are
                    // detected across both.
                    ResultMsgDetailedAddLast_lp = ResMsgDetailedToAdd;
                }

                public int ResultMsgDetailedListCount
                {
                    get { return ResultMsgDetailedList.Count; }
                }


                /// <summary>
                /// Only the list is emptied; ResultMsgDetailedAddLast_lp keeps its value, so a
                /// message equal to the last one added before the clear is still skipped.
                /// </summary>
                public void ResultMsgDetailedListClear()
                {
                    ResultMsgDetailedList.Clear();
                }



                /// <summary>
                /// Cached first-column width for StartSpalte_With; 0 means not yet computed.
                /// </summary>
                private int ctv;

                /// <summary>
                /// First-column width for the detailed messages: the longer of the two parts'
                /// NxVersionInfo strings plus 10, so those labels fit. For example, lengths 14 and
                /// 18 give 28.
                /// </summary>
                private int StartSpalte_With
                {
                    get
                    {
                        {
                            // Computed once; later calls return the cached value.
                            if (ctv == 0)
                            {
                                try
                                {
                                    ctv = Math.Max(CBData1.Data.CheckBoxData.PartHeader.NXPartHistoryOfCurProc.NxVersionInfo.Length, CBData2.Data.CheckBoxData.PartHeader.NXPartHistoryOfCurProc.NxVersionInfo.Length);
                                }
                                catch (Exception)
                                {
                                    // If reading either version string throws, 21 is returned and
                                    // nothing is cached, so the next call tries again.
                                    return (21);
                                }

                                // Adding 10 also keeps the cache non-zero when both strings are
                                // empty, giving 10.
                                ctv = ctv + 10;
                            }

                            return ctv;
                        }
                    }
                }

                /// <summary>
                /// Detail-row label: " |-&gt; " plus the text, dot-padded to the first-column width
                /// and ended with ": ".
                /// </summary>
                public string StartSpalteDetails_format(string StartSpalteValue_p)
                {
                    return (VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> " + StartSpalteValue_p, StartSpalte_With, '.', ": ", '~') );
                }

                /// <summary>
                /// Header-row label: the same padding as the detail rows but without the " |-&gt; "
                /// prefix.
                /// </summary>
                public string StartColumeHeader_format(string StartSpalteHeader_format_p)
                {
                    return (VALSALOR.Tools.JF_ToolsString.StringPadRight(StartSpalteHeader_format_p, StartSpalte_With, '.', ": ", '~') );
                }



                /// <summary>
                /// Boolean shortcut: true maps to DiffReport_as_ERR and false to DiffReport_as_WRN,
                /// with reason "Is not equal" and no object names.
                /// </summary>
                public string ResultMsgDetailedListAddValueDif(bool ResultIsErr_p, object NameOrTitelShort_p, object NameOrTitel_p, object Value1_p, object Value2_p)
                {
                    return ResultMsgDetailedListAddValueDif1_ValueDiffReason(ResultIsErr_p: ResultIsErr_p? VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_ERR : VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_WRN, NameOrTitelShort_p: NameOrTitelShort_p, NameOrTitel_p: NameOrTitel_p, ObjectNameOrId_Short_p: "", ObjectNameOrId_p: "", Value1_p: Value1_p, Value2_p: Value2_p, ValueDiffReason_p: "Is not equal", ValueDiffReasonAdditionalLine_p: "", Unit_p: "");
                }
                
                /// <summary>
                /// Nullable-status form: DiffReport_NO returns "" and records nothing. Only
                /// DiffReport_as_ERR counts as an error; any other value, null included, is
                /// reported as a warning.
                /// </summary>
                public string ResultMsgDetailedListAddValueDif(VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum? DiffEsimated_As_enum_p, object NameOrTitelShort_p, object NameOrTitel_p, object ObjectNameOrId_Short_p, object Value1_p, object Value2_p)
                {
                    return (DiffEsimated_As_enum_p == VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_NO) ? "" : ResultMsgDetailedListAddValueDif((DiffEsimated_As_enum_p == VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_ERR) ? true : false, NameOrTitelShort_p, NameOrTitel_p, ObjectNameOrId_Short_p, Value1_p, Value2_p);
                }

                /// <summary>
                /// Same as the boolean shortcut but passes the short object name, with an empty
                /// full object name.
                /// </summary>
                public string ResultMsgDetailedListAddValueDif(bool ResultIsErr_p, object NameOrTitelShort_p, object NameOrTitel_p, object ObjectNameOrId_Short_p, object Value1_p, object Value2_p)
                {
                    return ResultMsgDetailedListAddValueDif1_ValueDiffReason(ResultIsErr_p: ResultIsErr_p? VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_ERR : VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_WRN, NameOrTitelShort_p: NameOrTitelShort_p, NameOrTitel_p: NameOrTitel_p, ObjectNameOrId_Short_p: ObjectNameOrId_Short_p, ObjectNameOrId_p: "", Value1_p: Value1_p, Value2_p: Value2_p, ValueDiffReason_p: "Is not equal", ValueDiffReasonAdditionalLine_p: "", Unit_p: "");
                }

                /// <summary>
                /// Turns a compared value into text, defaulting to an empty string. A null or empty
                /// result is replaced by a visible marker so the value row in the report is never
                /// blank.
                /// </summary>
                private string ValueResultGet(object Value_p)
                {
                    string DefaultValue = "";
                    string ValueText = VALSALOR.Tools.JF_Tools.CTypeTryDefault<string>(Value_p, ref DefaultValue);
                    if (string.IsNullOrEmpty(ValueText))
                    {
                        ValueText = "~~ !! Value is null or empty !! ~~";
                    }

                    return ValueText;
                }

                /// <summary>
                /// Central difference formatter. It sets the error or warning status for the name,
                /// builds a header row, an optional object row, one value row per data set and an
                /// optional difference row, then stores the message and returns it. DiffReport_NO
                /// returns "" and has no effect.
                /// </summary>
                public string ResultMsgDetailedListAddValueDif1_ValueDiffReason(VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum ResultIsErr_p, object NameOrTitelShort_p, object NameOrTitel_p, object ObjectNameOrId_Short_p, object ObjectNameOrId_p, object Value1_p, object Value2_p, string ValueDiffReason_p = "Is not equal", string ValueDiffReasonAdditionalLine_p = "", string Unit_p = "", bool N1_Data_found_p = false)
                {
                    if ((ResultIsErr_p == VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_NO))
                    {
                        return "";
                    }

                    {
                        // When N1_Data_found_p is set, an error is downgraded to a warning and the
                        // wording in both reason texts is changed to match.
                        if (N1_Data_found_p)
                        {
                            ResultIsErr_p = VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_WRN;
                            // The whole words are replaced before the short forms. For example,
                            // "error" becomes "warning"; if "err" ran first, it would become
                            // "wrnor".
                            ValueDiffReason_p = ValueDiffReason_p.Replace("Error", "Warning");
                            ValueDiffReason_p = ValueDiffReason_p.Replace("error", "warning");
                            ValueDiffReason_p = ValueDiffReason_p.Replace("ERR", "WRN");
                            ValueDiffReason_p = ValueDiffReason_p.Replace("err", "wrn");

                            //In den AdditionalLines sollten diese Fehlermeldungen nicht enthalten sein, wir wollen diese aister entfernen
                            ValueDiffReasonAdditionalLine_p = ValueDiffReasonAdditionalLine_p.Replace("Error", "Warning");
                            ValueDiffReasonAdditionalLine_p = ValueDiffReasonAdditionalLine_p.Replace("error", "warning");
                            ValueDiffReasonAdditionalLine_p = ValueDiffReasonAdditionalLine_p.Replace("ERR", "WRN");
                            ValueDiffReasonAdditionalLine_p = ValueDiffReasonAdditionalLine_p.Replace("err", "wrn");
                        }


                        string ErrUWrnTitel;
                        // Any status other than DiffReport_as_ERR, including one downgraded above,
                        // takes the warning path.
                        if (ResultIsErr_p == VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_ERR)
                        {
                            set_ResultIsErr(VALSALOR.Tools.JF_Tools.CTypeTry<string>(NameOrTitelShort_p), true);
                            ErrUWrnTitel = "++Error:";
                        }
                        else
                        {
                            this[VALSALOR.Tools.JF_Tools.CTypeTry<string>(NameOrTitelShort_p)] = true;
                            ErrUWrnTitel = "Warning:";
                            // As in ResultMsgDetailedListAdd, a warning clears ResultMsgShort
                            // unless it holds an error text starting with "ERR".
                            if (!ResultMsgShort.StartsWith("ERR"))
                            {
                                ResultMsgShort = "";
                            }
                        }


                        {
                            // Header row: the error or warning title plus SectionSub.NameShort in
                            // the first column, then the name and the reason inside ":
                            // Val.Dif:[...]".
                            var MessageText = StartColumeHeader_format(ErrUWrnTitel + SectionSub.NameShort) + VALSALOR.Tools.JF_Tools.CTypeTry<string>(NameOrTitel_p) + VALSALOR.Tools.JF_ToolsString.StringAddIfNotEmpty(": Val.Dif:[", ValueDiffReason_p, "]") + "\r\n";


                            // Collapses nested brackets. For example, reason "Attr:[X]" gives ":
                            // Val.Dif:[Attr:[X]]", which these two replaces turn into ":
                            // Val.Dif:Attr:[X]".
                            MessageText = MessageText.Replace("[Attr:[", "Attr:[");
                            MessageText = MessageText.Replace("]]", "]");
                            // Object row labelled "Object", built from the short object name.
                            string ObjectNameOrId_Temp2 = VALSALOR.Tools.JF_ToolsString.StringAddIfNotEmpty(this.StartSpalteDetails_format("Object"), VALSALOR.Tools.JF_Tools.CTypeTry<string>(ObjectNameOrId_Short_p), "");
                            // The full object name is appended in ".[...]" only when it differs,
                            // ignoring case, from the short name.
                            if ((string.Compare(VALSALOR.Tools.JF_Tools.CTypeTry<string>(ObjectNameOrId_p), VALSALOR.Tools.JF_Tools.CTypeTry<string>(ObjectNameOrId_Short_p), true) != 0))
                            {
                                ObjectNameOrId_Temp2 += VALSALOR.Tools.JF_ToolsString.StringAddIfNotEmpty(".[", VALSALOR.Tools.JF_Tools.CTypeTry<string>(ObjectNameOrId_p), "]");
                            }


                            if (!ObjectNameOrId_Temp2.Equals(""))
                            {
                                MessageText += ObjectNameOrId_Temp2 + "\r\n";
                            }

                            // The value rows are labelled by the same rule as the header columns:
                            // short descriptions when both are set, otherwise each part's
                            // NxVersionInfo. The unit follows each value after a space.
                            if (!(Tools_cls.CBCompairSettings_Obj == null) && !Tools_cls.CBReportSettings_Obj.CB1DescShort.Equals("") && !Tools_cls.CBReportSettings_Obj.CB2DescShort.Equals(""))
                            {
                                MessageText += this.StartSpalteDetails_format(Tools_cls.CBReportSettings_Obj.CB1DescShort) + this.ValueResultGet(Value1_p) + " " + Unit_p + "\r\n";
                                MessageText += this.StartSpalteDetails_format(Tools_cls.CBReportSettings_Obj.CB2DescShort) + this.ValueResultGet(Value2_p) + " " + Unit_p;
                            }
                            else
                            {
                                MessageText += this.StartSpalteDetails_format(CBData1.Data.CheckBoxData.PartHeader.NXPartHistoryOfCurProc.NxVersionInfo) + this.ValueResultGet(Value1_p) + " " + Unit_p + "\r\n";
                                MessageText += this.StartSpalteDetails_format(CBData2.Data.CheckBoxData.PartHeader.NXPartHistoryOfCurProc.NxVersionInfo) + this.ValueResultGet(Value2_p) + " " + Unit_p;
                            }

                            // An optional "Differnce" row holds the additional reason line.
                            MessageText += VALSALOR.Tools.JF_ToolsString.StringAddIfNotEmpty("\r\n" + this.StartSpalteDetails_format("Differnce"), ValueDiffReasonAdditionalLine_p.ToString(), "");

                            // Stored through the plain overload, so the status set above is not
                            // applied twice, and the consecutive-duplicate rule still holds.
                            ResultMsgDetailedListAdd(MessageText);

                            return MessageText;
                        }
                    }
                }





                /// <summary>
                /// Status form for hints: DiffReport_NO returns "". Here only DiffReport_as_WRN is
                /// a warning and every other value is an error, the reverse of the nullable
                /// ResultMsgDetailedListAddValueDif overload.
                /// </summary>
                public string ResultMsgDetailedListAddHint(VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum ResultIsErr_p, object NameOrTitelShort_p, object NameOrTitel_p, object ObjectNameOrId_Short_p)
                {
                    return (ResultIsErr_p == VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_NO) ? "" : ResultMsgDetailedListAddHint((ResultIsErr_p == VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_WRN) ? false : true, NameOrTitelShort_p, NameOrTitel_p, ObjectNameOrId_Short_p);
                }
                /// <summary>
                /// Records a hint with no value comparison: it sets the error or warning status for
                /// the name, then stores a header row with the name in brackets and an optional
                /// object row.
                /// </summary>
                public string ResultMsgDetailedListAddHint(bool ResultIsErr_p, object NameOrTitelShort_p, object NameOrTitel_p, object ObjectNameOrId_Short_p)
                {
                    string ErrUWrnTitel;
                    if (ResultIsErr_p)
                    {
                        set_ResultIsErr(VALSALOR.Tools.JF_Tools.CTypeTry<string>(NameOrTitelShort_p), true);
                        ErrUWrnTitel = "++Error:";
                    }
                    else
                    {
                        this[VALSALOR.Tools.JF_Tools.CTypeTry<string>(NameOrTitelShort_p)] = true;
                        // On the warning path, ResultMsgShort is cleared unless it begins with
                        // "ERR".
                        if (!ResultMsgShort.StartsWith("ERR"))
                        {
                            ResultMsgShort = "";
                        }

                        ErrUWrnTitel = "Warning:";
                    }

                    {
                        // Header row ends in CRLF so that the object row, if any, starts on its
                        // own line.
                        string Result = StartColumeHeader_format(ErrUWrnTitel + SectionSub.NameShort) + "[" + VALSALOR.Tools.JF_Tools.CTypeTry<string>(NameOrTitel_p) + "]" + "\r\n";
                        string ObjectNameOrId_Temp2 = VALSALOR.Tools.JF_ToolsString.StringAddIfNotEmpty(this.StartSpalteDetails_format("Object"), VALSALOR.Tools.JF_Tools.CTypeTry<string>(ObjectNameOrId_Short_p), "");
                        if (!ObjectNameOrId_Temp2.Equals(""))
                        {
                            // The object row has no trailing CRLF; ResultMsgDetailedListAdd
                            // appends the line ending when storing.
                            Result += ObjectNameOrId_Temp2;
                        }

                        // The returned text lacks the suffix that the stored entry gets.
                        ResultMsgDetailedListAdd(Result);
                        return Result;
                    }
                }


            }
            
        }
    }
