/*
 * Compares two check-box data sets section by section and gathers the findings in the shared
 * CheckBoxData_CompairResult object, which Compair resets at the start and returns at the end. The
 * inputs are stored in instance fields and passed through the attribute and body-material mapping
 * helpers. They then run in a fixed order through the base date checks, part header, model data,
 * assembly, drawings, entity types 25 and 26, performance and part information. Settings come from
 * the CBCompairSettings_Obj field and the optional config object. Paired items are removed from
 * the second data set's lists, so whatever is left is reported as missing on the first side.
 */
using System;
using System.Data.OleDb;
using System.Management;
using System.Windows.Forms;
using VALSALOR.Tools;
using VALSALOR.Tools.Extensions;
using System.Collections.Generic;   
using System.Runtime.InteropServices;

namespace JobManager.CmdTools.CheckBox
{
    public partial class Tools_cls
    {
            /// <summary>
            /// Returns the same CheckBoxData_CompairResult instance on every call, so a result kept
            /// from an earlier call is reset and refilled by the next one. CBData2's attribute and
            /// drawing lists, and the view and pattern lists of its matched drawings, are shortened
            /// in place while pairing. Afterwards they hold only items that found no partner.
            /// CBConfig_Settings_obj_p may be null, and then the base date checks are skipped. When
            /// CheckBoxDataColl_obj_p is not null, it receives AttributeResult_cls entries for
            /// attribute differences.
            /// </summary>
            public Tools_cls.CheckBoxData_CompairResultEntire_cls Compair(Data_cls CBData1, Data_cls CBData2, [Optional] [DefaultParameterValue(null)] ref VALSALOR.PlmJobManager.JobServer.CheckBoxDataCollection_cls CheckBoxDataColl_obj_p, CheckBoxConfigSettings.CBConfig_Settings_cls CBConfig_Settings_obj_p = null)
        {
             
            #region "Init"
            // These fields are shared with the other members of the partial class.
            // CBConfigSettings_Obj is overwritten from the parameter on every call, so passing
            // null also drops a config from an earlier call.
            CBConfigSettings_Obj = CBConfig_Settings_obj_p;
            CbData1 = CBData1;
            CbData2 = CBData2;
            // SectionSub labels the not-found and difference lines and carries over from section
            // to section. It stays "" until a section that runs assigns it.
            string SectionSub = "";

            // The reset runs before any line is added, so every section result starts over for
            // this pair. Sections that are switched off are later given the "not.Proc" marker.
            CheckBoxData_CompairResult.ResetToDefaultValue(CBData1, CBData2);
            // Both data sets get attribute mapping and then body-material mapping with
            // CBCompairSettings_Obj before any section reads them. The calls go through the
            // CbData1 and CbData2 fields, which are passed by ref.
            AttributeMappingSet(ref CbData1, CBCompairSettings_Obj);
            AttributeMappingSet(ref CbData2, CBCompairSettings_Obj);
            BodyMaterialMappingSet(ref CbData1, CBCompairSettings_Obj);
            BodyMaterialMappingSet(ref CbData2, CBCompairSettings_Obj);
            #endregion  

            #region "PartHeader.CBDataBaseCompareDef_Obj"
            // The base date checks write into PartHeaderRes, the same result object the
            // part-header section fills later. Their lines therefore come before any part-header
            // finding.
            var argrCheckBoxData_CompairResult_PartHeader = CheckBoxData_CompairResult.PartHeaderRes;
            // The six date conditions run only when a config object is present and its
            // DiffEsimated_As_enum is not DiffReport_NO. That same value is passed as the severity
            // of every condition line below.
            if (CBConfigSettings_Obj != null && CBConfigSettings_Obj.CBDataBaseCompareDef_Obj.DiffEsimated_As_enum != VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_NO)
            {
                // init
                string cond0;
                // Every flag starts true, so a condition that is switched off counts as passed.
                // Its line is still added, with no difference flagged.
                bool cond, cond1_1, cond3_1, cond4_1, cond5_1, cond6_1;
                string cond1_1t, cond2_1t, cond3_1t, cond4_1t, cond5_1t, cond6_1t;
                int formatlen;
                cond0 = "CB1-CB2 Base chk";
                cond = true; cond1_1 = true; cond3_1 = true; cond4_1 = true; cond5_1 = true; cond6_1 = true;
                cond1_1t = ""; cond2_1t = ""; cond3_1t = ""; cond4_1t = ""; cond5_1t = ""; cond6_1t = "";
                // formatlen is the label width handed to StringPadRight with '.' as fill. The
                // header and all six condition lines in this block therefore share one label
                // column.
                formatlen = 22;
                // The header line states that the base check is active. It carries no difference
                // flag, only the label text and an empty trailing argument.
                argrCheckBoxData_CompairResult_PartHeader.ResultMsgDetailedListAdd(VALSALOR.Tools.JF_ToolsString.StringPadRight($"{cond0}", formatlen, '.', ": ", CutChar_p: '~') + "is Active", "");
                cond1_1t = "";
                // Condition 1 checks the order of the two run start times. With CB1_Younger_CB2,
                // CB1 must start at or after CB2. For example, CB1 at 10:00 and CB2 at 09:00 give
                // Compare = 1, so cond is true. In the other mode the roles swap and CB2 must
                // start at or after CB1. Equal start times pass in both modes.
                if (CBConfigSettings_Obj.CBDataBaseCompareDef_Obj.DateTimeDifFromTo_enum_as == CheckBoxConfigSettings.CBDataBaseCompareDef_cls.DateTimeDifFromTo_enum.CB1_Younger_CB2)
                {
                    cond = DateTime.Compare(CbData1.Data.RunData.StartDateTime_AsDateTime, CbData2.Data.RunData.StartDateTime_AsDateTime) >= 0;
                }
                else
                {
                    cond = DateTime.Compare(CbData2.Data.RunData.StartDateTime_AsDateTime, CbData1.Data.RunData.StartDateTime_AsDateTime) >= 0;
                }
                // The text joins the enum's description with an OK/ERR word for cond, upper-cased.
                // The difference flag passed on the next line is the negation of cond.
                cond1_1t = $"{VALSALOR.Tools.Extensions.Extensions_Enum.JFGetDescription(CBConfigSettings_Obj.CBDataBaseCompareDef_Obj.DateTimeDifFromTo_enum_as, VALSALOR.Tools.Extensions.Extensions_Enum.MemNameAdd.NO)} Res: {VALSALOR.Tools.JF_Tools.BoolToTxt(cond, VALSALOR.Tools.JF_Tools.BoolToTxtType_enum.OkErr, VALSALOR.Tools.JF_Tools.BoolTxtFormat_enum.Default).ToUpper()}";
                // Passing !cond flags the line as a difference only when the check failed.
                // "CBDBc.Cond1" is the key of this line.
                argrCheckBoxData_CompairResult_PartHeader.ResultMsgDetailedListAdd(VALSALOR.Tools.JF_ToolsString.StringPadRight($" |-> Conditon  1", formatlen, '.', ": ", CutChar_p: '~') + $"{cond1_1t}", !cond, CBConfigSettings_Obj.CBDataBaseCompareDef_Obj.DiffEsimated_As_enum, "CBDBc.Cond1", "");

                // The condition 2 text starts with the configured description. The measured
                // difference and the result word are appended only when the check is active.
                cond2_1t = $"{CBConfigSettings_Obj.CBDataBaseCompareDef_Obj.ExtractDateTime_MaxSpamDif_Days_desc}";
                if (CBConfigSettings_Obj.CBDataBaseCompareDef_Obj.ExtractDateTime_MaxSpamDif_Active == true)
                {       
                    // The start-time difference is made absolute through its ticks, so here the
                    // order of the two runs does not matter; order is condition 1's concern.
                    System.TimeSpan CB1_CB2_SpamDif = CbData1.Data.RunData.StartDateTime_AsDateTime.Subtract(CbData2.Data.RunData.StartDateTime_AsDateTime);
                    CB1_CB2_SpamDif = new TimeSpan(Math.Abs(CB1_CB2_SpamDif.Ticks));
                        
                    // Worked case: with ExtractDateTime_MaxSpamDif_Days = 7, runs 3 days apart
                    // pass because 7 days >= 3 days, and runs 9 days apart fail. A gap of exactly
                    // 7 days still passes, since the test is >=.
                    if (new TimeSpan(CBConfigSettings_Obj.CBDataBaseCompareDef_Obj.ExtractDateTime_MaxSpamDif_Days,0,0,0) >= CB1_CB2_SpamDif) // time span abs value compare
                    {
                        cond1_1 = true; // ok             
                    }
                    else
                    {
                        cond1_1 = false; //false if time absolut is to big           
                    }   
                    // The absolute difference is formatted by the duration helper and appended,
                    // followed by the OK/ERR word for cond1_1.
                    cond2_1t = $"{cond2_1t}" + $" Diff: {VALSALOR.Tools.JF_Time_cls.DurationOfTimeSpann_toStr(CB1_CB2_SpamDif, 3, "0", "(", ")")}";                               
                    cond2_1t = $"{cond2_1t}" + $" Res: {VALSALOR.Tools.JF_Tools.BoolToTxt(cond1_1, VALSALOR.Tools.JF_Tools.BoolToTxtType_enum.OkErr, VALSALOR.Tools.JF_Tools.BoolTxtFormat_enum.ToUpper)}";
                }
                // The difference flag for condition 2 is !cond1_1. When the check is inactive that
                // stays false, and only the description is shown.
                argrCheckBoxData_CompairResult_PartHeader.ResultMsgDetailedListAdd(VALSALOR.Tools.JF_ToolsString.StringPadRight($" |-> Conditon 2", formatlen, '.', ": ", CutChar_p: '~') + $"{cond2_1t}", !cond1_1, CBConfigSettings_Obj.CBDataBaseCompareDef_Obj.DiffEsimated_As_enum, "CBDBc.Cond2", "");

                // Conditions 3 to 6 each read the same CBDataBaseCompareDef_Obj through a local
                // alias that is set to null after use. Nulling the alias does not touch the config
                // object itself.
                var CBd1_cond3_4 = CBConfigSettings_Obj.CBDataBaseCompareDef_Obj;
                cond3_1t = $"CB1 extr.Date ";
                if (CBd1_cond3_4.CB1MustBeExtractAfterDate_Active == true)
                {
                    // Condition 3 passes when CB1's start time is at or after
                    // CB1MustBeExtractAfterDate. With the limit on day 1 and the start on day 5,
                    // Compare gives -1, so cond3_1 is true. A start equal to the limit gives 0 and
                    // also passes.
                    cond3_1 = DateTime.Compare(CBd1_cond3_4.CB1MustBeExtractAfterDate, CbData1.Data.RunData.StartDateTime_AsDateTime) <= 0;
                    // The text shows CB1's start time, then the limit, both in the DDMMYYHM
                    // format. After them come a YesNo word and an OkErr word for cond3_1.
                    cond3_1t = $"{cond3_1t}" + $"'{VALSALOR.Tools.JF_ToolsFile.DateTimeFormat(CbData1.Data.RunData.StartDateTime_AsDateTime, VALSALOR.Tools.JF_ToolsFile.DateTimeFormat2_enum.DDMMYYHM, 2)}'";
                    cond3_1t = $"{cond3_1t}" + $" is after.: '{VALSALOR.Tools.JF_ToolsFile.DateTimeFormat(CBd1_cond3_4.CB1MustBeExtractAfterDate, VALSALOR.Tools.JF_ToolsFile.DateTimeFormat2_enum.DDMMYYHM, 2)}' ? -> '{VALSALOR.Tools.JF_Tools.BoolToTxt(cond3_1, VALSALOR.Tools.JF_Tools.BoolToTxtType_enum.YesNo, VALSALOR.Tools.JF_Tools.BoolTxtFormat_enum.ToUpper)}'";
                    cond3_1t = $"{cond3_1t}" + $" Res: {VALSALOR.Tools.JF_Tools.BoolToTxt(cond3_1, VALSALOR.Tools.JF_Tools.BoolToTxtType_enum.OkErr, VALSALOR.Tools.JF_Tools.BoolTxtFormat_enum.ToUpper)}";
                }
                else
                {
                    // When the check is inactive the line says it is not used. cond3_1 stays true,
                    // so no difference is flagged.
                    cond3_1t = $"{cond3_1t}" + $" {" Chk: not used"}";
                }
                CBd1_cond3_4 = null; // clear temporäre definition
                argrCheckBoxData_CompairResult_PartHeader.ResultMsgDetailedListAdd(VALSALOR.Tools.JF_ToolsString.StringPadRight($" |-> Conditon 3", formatlen, '.', ": ", CutChar_p: '~') + $"{cond3_1t}", !cond3_1, CBConfigSettings_Obj.CBDataBaseCompareDef_Obj.DiffEsimated_As_enum, "CBDBc.Cond3", "");

                var CBd2_cond3_4 = CBConfigSettings_Obj.CBDataBaseCompareDef_Obj;
                cond4_1t = $"CB1 extr.Date ";
                // Condition 4 is the upper bound for CB1: its start must be at or before
                // CB1MustBeExtractBeforDate, and equality passes. This block runs only when
                // CB1MustBeExtractAfterDate_Active is set.
                if (CBd2_cond3_4.CB1MustBeExtractAfterDate_Active == true){
                    cond4_1 = DateTime.Compare(CBd2_cond3_4.CB1MustBeExtractBeforDate, CbData1.Data.RunData.StartDateTime_AsDateTime) >= 0;
                    cond4_1t = $"{cond4_1t}" + $"'{VALSALOR.Tools.JF_ToolsFile.DateTimeFormat(CbData1.Data.RunData.StartDateTime_AsDateTime, VALSALOR.Tools.JF_ToolsFile.DateTimeFormat2_enum.DDMMYYHM, 2)}'";
                    cond4_1t = $"{cond4_1t}" + $" is before: '{VALSALOR.Tools.JF_ToolsFile.DateTimeFormat(CBd2_cond3_4.CB1MustBeExtractBeforDate, VALSALOR.Tools.JF_ToolsFile.DateTimeFormat2_enum.DDMMYYHM, 2)}' ? -> '{VALSALOR.Tools.JF_Tools.BoolToTxt(cond4_1, VALSALOR.Tools.JF_Tools.BoolToTxtType_enum.YesNo, VALSALOR.Tools.JF_Tools.BoolTxtFormat_enum.ToUpper)}'";
                    cond4_1t = $"{cond4_1t}" + $" Res: {VALSALOR.Tools.JF_Tools.BoolToTxt(cond4_1, VALSALOR.Tools.JF_Tools.BoolToTxtType_enum.OkErr, VALSALOR.Tools.JF_Tools.BoolTxtFormat_enum.ToUpper)}";
                }
                else
                {
                    cond4_1t = $"{cond4_1t}" + $" {" Chk: not used"}";
                }
                CBd2_cond3_4 = null; // clear temporäre definition
                // Condition 4's line is flagged with !cond4_1 under the key "CBDBc.Cond4", with
                // the same severity as the other conditions.
                argrCheckBoxData_CompairResult_PartHeader.ResultMsgDetailedListAdd(VALSALOR.Tools.JF_ToolsString.StringPadRight($" |-> Conditon 4", formatlen, '.', ": ", CutChar_p: '~') + $"{cond4_1t}", !cond4_1, CBConfigSettings_Obj.CBDataBaseCompareDef_Obj.DiffEsimated_As_enum, "CBDBc.Cond4", "");

                // CB2 Erzeugunszeit überprüfung
                var CBd3_cond5_6 = CBConfigSettings_Obj.CBDataBaseCompareDef_Obj;
                // Conditions 5 and 6 repeat the after and before pair for the second data set,
                // comparing the limits with CbData2's start time.
                cond5_1t = $"CB2 extr.Date ";
                if (CBd3_cond5_6.CB2MustBeExtractAfterDate_Active == true)
                {
                    // Condition 5 passes when CB2MustBeExtractAfterDate is not later than CB2's
                    // start. With the limit on day 10 and the start on day 8, Compare gives 1, so
                    // cond5_1 is false and the line is flagged as a difference.
                    cond5_1 = DateTime.Compare(CBd3_cond5_6.CB2MustBeExtractAfterDate, CbData2.Data.RunData.StartDateTime_AsDateTime) <= 0;
                    cond5_1t = $"{cond5_1t}" + $"'{VALSALOR.Tools.JF_ToolsFile.DateTimeFormat(CbData2.Data.RunData.StartDateTime_AsDateTime, VALSALOR.Tools.JF_ToolsFile.DateTimeFormat2_enum.DDMMYYHM, 2)}'";
                    cond5_1t = $"{cond5_1t}" + $" is after.: '{VALSALOR.Tools.JF_ToolsFile.DateTimeFormat(CBd3_cond5_6.CB2MustBeExtractAfterDate, VALSALOR.Tools.JF_ToolsFile.DateTimeFormat2_enum.DDMMYYHM, 2)}' ? -> '{VALSALOR.Tools.JF_Tools.BoolToTxt(cond5_1, VALSALOR.Tools.JF_Tools.BoolToTxtType_enum.YesNo, VALSALOR.Tools.JF_Tools.BoolTxtFormat_enum.ToUpper)}'";
                    cond5_1t = $"{cond5_1t}" + $" Res: {VALSALOR.Tools.JF_Tools.BoolToTxt(cond5_1, VALSALOR.Tools.JF_Tools.BoolToTxtType_enum.OkErr, VALSALOR.Tools.JF_Tools.BoolTxtFormat_enum.ToUpper)}";
                }
                else
                {
                    cond5_1t = $"{cond5_1t}" + $" {" Chk: not used"}";
                }
                CBd3_cond5_6 = null; // clear temporäre definition
                argrCheckBoxData_CompairResult_PartHeader.ResultMsgDetailedListAdd(VALSALOR.Tools.JF_ToolsString.StringPadRight($" |-> Conditon 5", formatlen, '.', ": ", CutChar_p: '~') + $"{cond5_1t}", !cond5_1, CBConfigSettings_Obj.CBDataBaseCompareDef_Obj.DiffEsimated_As_enum, "CBDBc.Cond5", "");


                var CBd4_cond3_4 = CBConfigSettings_Obj.CBDataBaseCompareDef_Obj;
                cond6_1t = $"CB2 extr.Date ";
                // Condition 6 runs only when CB2MustBeExtractAfterDate_Active is set. It passes
                // when CB2's start is at or before CB2MustBeExtractBeforDate.
                if (CBd4_cond3_4.CB2MustBeExtractAfterDate_Active == true)
                {
                    cond6_1 = DateTime.Compare(CBd4_cond3_4.CB2MustBeExtractBeforDate, CbData2.Data.RunData.StartDateTime_AsDateTime) >= 0;
                    cond6_1t = $"{cond6_1t}" + $"'{VALSALOR.Tools.JF_ToolsFile.DateTimeFormat(CbData2.Data.RunData.StartDateTime_AsDateTime, VALSALOR.Tools.JF_ToolsFile.DateTimeFormat2_enum.DDMMYYHM, 2)}'";
                    cond6_1t = $"{cond6_1t}" + $" is before: '{VALSALOR.Tools.JF_ToolsFile.DateTimeFormat(CBd4_cond3_4.CB2MustBeExtractBeforDate, VALSALOR.Tools.JF_ToolsFile.DateTimeFormat2_enum.DDMMYYHM, 2)}' ? -> '{VALSALOR.Tools.JF_Tools.BoolToTxt(cond6_1, VALSALOR.Tools.JF_Tools.BoolToTxtType_enum.YesNo, VALSALOR.Tools.JF_Tools.BoolTxtFormat_enum.ToUpper)}'";
                    cond6_1t = $"{cond6_1t}" + $" Res: {VALSALOR.Tools.JF_Tools.BoolToTxt(cond6_1, VALSALOR.Tools.JF_Tools.BoolToTxtType_enum.OkErr, VALSALOR.Tools.JF_Tools.BoolTxtFormat_enum.ToUpper)}";
                }
                else
                {
                    cond6_1t = $"{cond6_1t}" + $" {" Chk: not used"}";
                }
                CBd4_cond3_4 = null; // clear temporäre definition
                // The last condition line passes "\r\n" as its final argument, where the earlier
                // lines pass an empty string. This ends the block of date-check lines.
                argrCheckBoxData_CompairResult_PartHeader.ResultMsgDetailedListAdd(VALSALOR.Tools.JF_ToolsString.StringPadRight($" |-> Conditon 6", formatlen, '.', ": ", CutChar_p: '~') + $"{cond6_1t}", !cond6_1, CBConfigSettings_Obj.CBDataBaseCompareDef_Obj.DiffEsimated_As_enum, "CBDBc.Cond6", "\r\n");
            }

            #endregion

            #region "PartHeader"      
            // Part-header checks run only when PartHeader_DoCompare is set. They add to
            // PartHeaderRes, after any base date lines already there.
            if (CBCompairSettings_Obj.PartHeader_DoCompare)
            {
                var CheckBoxData_CompairResult_PartHeader = CheckBoxData_CompairResult.PartHeaderRes;
                
                #region "PartHistory"
                // part histo to ram
                string CheckBoxData2_PartHistoCheck = "PartHistoCheck";
                // The part-history check needs a last interactive save item on both sides. If
                // either one is null, the check counts as passed and no message is added. The
                // single & evaluates both null tests.
                if (((object)CheckBoxData_CompairResult_PartHeader.CBData1.Data.CheckBoxData.PartHeader.PartHistory_Data.LastInteractivSavePartHistoryItem != null) & ((object)CheckBoxData_CompairResult_PartHeader.CBData2.Data.CheckBoxData.PartHeader.PartHistory_Data.LastInteractivSavePartHistoryItem != null))
                {
                    // The two items are compared with the item type's != operator, so that
                    // operator decides what counts as the same save.
                    if (CheckBoxData_CompairResult_PartHeader.CBData1.Data.CheckBoxData.PartHeader.PartHistory_Data.LastInteractivSavePartHistoryItem != CheckBoxData_CompairResult_PartHeader.CBData2.Data.CheckBoxData.PartHeader.PartHistory_Data.LastInteractivSavePartHistoryItem)
                    {
                        string DiffIntermidiateSaved = "failed:Part intermediate saved.!!";     // definition                          
                        // A differing history is reported with the severity from
                        // PartHistoryCheck_DiffAs_enum, showing both history texts under the key
                        // "PartHisCheck".
                        CheckBoxData_CompairResult.PartHeaderRes.ResultMsgDetailedListAddValueDif1_ValueDiffReason(CBCompairSettings_Obj.PartHistoryCheck_DiffAs_enum, "PartHisCheck", $"PH.PartHitoryCheck", "", "", $"Part Histo:{CheckBoxData_CompairResult_PartHeader.CBData1.Data.CheckBoxData.PartHeader.PartHistory_Data.LastInteractivSavePartHistoryItem.PartHistoryText}", $"Part Histo:{CheckBoxData_CompairResult_PartHeader.CBData2.Data.CheckBoxData.PartHeader.PartHistory_Data.LastInteractivSavePartHistoryItem.PartHistoryText}", DiffIntermidiateSaved, "", "", false);
                        // PartHistoCheckResult becomes false only when
                        // PartHistoryCheck_DiffAs_enum has the underlying value 0. Any other
                        // severity leaves the result true, even though a difference line was added
                        // above.
                        if (CBCompairSettings_Obj.PartHistoryCheck_DiffAs_enum == 0)
                        {
                            CheckBoxData_CompairResult.PartHeaderRes.PartHistoCheckResult = false;
                        }
                        else
                        {
                            CheckBoxData_CompairResult.PartHeaderRes.PartHistoCheckResult = true;
                        }           
                    }
                    else
                    {
                        CheckBoxData_CompairResult.PartHeaderRes.PartHistoCheckResult = true;  // compair is ok in this case        
                        // A matching last save is recorded as a hint carrying both history texts,
                        // and the check is marked passed.
                        CheckBoxData_CompairResult.PartHeaderRes.ResultMsgDetailedListAddHint(CheckBoxData2_PartHistoCheck, "OK because last interactive save matches", "", "", $"Part Histo:{CheckBoxData_CompairResult_PartHeader.CBData1.Data.CheckBoxData.PartHeader.PartHistory_Data.LastInteractivSavePartHistoryItem.PartHistoryText}", $"Part Histo:{CheckBoxData_CompairResult_PartHeader.CBData2.Data.CheckBoxData.PartHeader.PartHistory_Data.LastInteractivSavePartHistoryItem.PartHistoryText}");         
                    }
                }
                else
                {
                    // A missing history item on either side leaves no trace in the report, only
                    // the passed result.
                    CheckBoxData_CompairResult.PartHeaderRes.PartHistoCheckResult = true;// compair is ok in this case  
                }
                #endregion

                #region "CliName"
                // The names are compared through CliNameForCompare, ignoring case, but the report
                // lines show the plain CliName values.
                if (!TextCompairEqual(CBData1.Data.CheckBoxData.PartHeader.CliNameForCompare, CBData2.Data.CheckBoxData.PartHeader.CliNameForCompare))
                {
                    // With CliNameDif_AsWarning set, the difference is recorded as a value
                    // difference with false as the first argument. Otherwise only an info text
                    // line is added and no difference entry is made.
                    if (CBCompairSettings_Obj.CliNameDif_AsWarning == true)
                    {
                        CheckBoxData_CompairResult_PartHeader.ResultMsgDetailedListAddValueDif(false, "Cli", "PH.CliName", CBData1.Data.CheckBoxData.PartHeader.CliName, CBData2.Data.CheckBoxData.PartHeader.CliName);
                    }
                    else
                    {
                        CheckBoxData_CompairResult.PartHeaderRes.ResultMsgDetailedListAdd($"Info: [PH.CliName]\r\n      {CBData1.Data.CheckBoxData.PartHeader.CliName} is different to {CBData2.Data.CheckBoxData.PartHeader.CliName}", "\r\n");
                    }

                }
                #endregion
                #region "IsPattern"
                // Pattern archiving is compared only when CheckIsPattern is set and both values
                // are non-empty. A value present on one side and empty on the other is therefore
                // not reported.
                if ((CBCompairSettings_Obj.CheckIsPattern) && (!string.IsNullOrEmpty(CBData1.Data.CheckBoxData.PartHeader.PatternArchiving)) && (!string.IsNullOrEmpty(CBData2.Data.CheckBoxData.PartHeader.PatternArchiving)))
                {
                    if (!TextCompairEqual(CBData1.Data.CheckBoxData.PartHeader.PatternArchiving, CBData2.Data.CheckBoxData.PartHeader.PatternArchiving))
                    {                        
                        CheckBoxData_CompairResult.PartHeaderRes.ResultMsgDetailedListAddValueDif(true, "PattArch", "PH.PatternArchiving", CBData1.Data.CheckBoxData.PartHeader.PatternArchiving, CBData2.Data.CheckBoxData.PartHeader.PatternArchiving);
                    }
                }

                // Pattern shading follows the same rule: it is skipped when CheckIsPattern is off
                // or either side is null or empty.
                if ((CBCompairSettings_Obj.CheckIsPattern) && (!string.IsNullOrEmpty(CBData1.Data.CheckBoxData.PartHeader.PatternShading)) && (!string.IsNullOrEmpty(CBData2.Data.CheckBoxData.PartHeader.PatternShading)))
                {
                    if (!TextCompairEqual(CBData1.Data.CheckBoxData.PartHeader.PatternShading, CBData2.Data.CheckBoxData.PartHeader.PatternShading))
                    {
                        CheckBoxData_CompairResult.PartHeaderRes.ResultMsgDetailedListAddValueDif(true, "PattShad", "PH.PatternShading", CBData1.Data.CheckBoxData.PartHeader.PatternShading, CBData2.Data.CheckBoxData.PartHeader.PatternShading);
                    }
                }
                #endregion

                #region "Attributes"
                SectionSub = "Attr";
                // Each CB1 attribute is paired with the first remaining CB2 attribute that has the
                // same title, ignoring case. CB1 titles that match an entry in Attribute_IgnorList
                // are skipped entirely.
                foreach (var CB1Att in CBData1.Data.CheckBoxData.PartHeader.Attributes)
                {
                    bool FoundCB1AttrNameInCB2Data = false;
                    // A ResultIsEverythingOk of false from the ignore-list lookup is what lets the
                    // attribute through to comparison.
                    if (VALSALOR.Tools.JF_ToolsString.StringIsLikeOneElementInStringArray(CBCompairSettings_Obj.Attribute_IgnorList, CB1Att.Titel).ResultIsEverythingOk == false)
                    {
                        foreach (var CB2Att in CBData2.Data.CheckBoxData.PartHeader.Attributes)
                        {
                            // The values are copied into locals, so the blank-to-zero substitution
                            // below affects only this comparison and not the stored attribute.
                            string CB1Att_Value = CB1Att.Value;
                            string CB2Att_Value = CB2Att.Value;

                            // convert blank to 0 if really needet
                            double CB1Attr_Value_Num = 0;
                            double CB2Attr_Value_Num = 0;
                            if (TextCompairEqual(CB1Att.Titel, CB2Att.Titel))
                            {
                                // For titles in Attr_value_null_ok_when_compValue_is_0_list, or
                                // for every title when the list holds "*", a blank value facing a
                                // number becomes "0". For example, CB1 "" against CB2 "0" becomes
                                // "0" and "0", which match. CB1 "" against CB2 "5" becomes "0" and
                                // "5", which are reported. Only one side is replaced, and two
                                // blanks stay blank.
                                if (CBCompairSettings_Obj.Attr_value_null_ok_when_compValue_is_0_list != null)
                                {
                                    foreach (string attr_0 in CBCompairSettings_Obj.Attr_value_null_ok_when_compValue_is_0_list)
                                    {
                                        if ((attr_0.ToUpper().Equals(CB1Att.Titel.ToUpper())) | (attr_0.Equals("*")))
                                        {
                                            // This parse swaps '.' for ',' and uses the current
                                            // culture, unlike the invariant-culture numeric
                                            // compare below. Whether a value counts as a number
                                            // here therefore depends on the culture the process
                                            // runs under.
                                            if ((CB1Att_Value.Equals("")) && (double.TryParse(CB2Att_Value.Replace(".", ","), out CB2Attr_Value_Num) == true))
                                            {
                                                CB1Att_Value = "0";
                                            }
                                            else if ((CB2Att_Value.Equals("")) && (double.TryParse(CB1Att_Value.Replace(".", ","), out CB1Attr_Value_Num) == true))
                                            {
                                                CB2Att_Value = "0";
                                            }
                                        }
                                    }
                                }
                                // att_isnumber becomes true when any entry of
                                // Attr_value_compare_as_number_list equals the title, ignoring
                                // case, or is "*". A null list leaves it false.
                                bool att_isnumber = false; // is the value a number
                                if (CBCompairSettings_Obj.Attr_value_compare_as_number_list != null)
                                {

                                    foreach (string attr_is_num_item in CBCompairSettings_Obj.Attr_value_compare_as_number_list)
                                    {

                                        if ((attr_is_num_item.ToUpper().Equals(CB1Att.Titel.ToUpper())) | (attr_is_num_item.Equals("*")))
                                        {                        
                                            att_isnumber = true; // ja number        
                                        }
                                    }
                                    
                                }

                                
                                // The numeric compare swaps ',' for '.' and parses with the
                                // invariant culture, so "1,50" and "1.5" both become 1.5 and are
                                // equal. If either value fails to parse, or the title is not in
                                // the number list, the values fall through to the case-insensitive
                                // text compare.
                                if (att_isnumber && (double.TryParse(CB1Att_Value.Replace(",", "."), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out CB1Attr_Value_Num) == true) && (double.TryParse(CB2Att_Value.Replace(",", "."), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out CB2Attr_Value_Num) == true))
                                {
                                    // Equal numbers add nothing and skip the text compare as well,
                                    // so "1.0" against "1" counts as a match here.
                                    if (CB1Attr_Value_Num != CB2Attr_Value_Num)
                                    {
                                        // The report line shows the two strings. The collection
                                        // entry below stores CB1's parsed number through ToString
                                        // and CB2's original string.
                                        CheckBoxData_CompairResult.PartHeaderRes.ResultMsgDetailedListAddValueDif(CBCompairSettings_Obj.Attribute_DiffAs_enum, SectionSub, SectionSub+":["+CB1Att.Titel+"]", "", CB1Att_Value, CB2Att_Value);
                                        if (CheckBoxDataColl_obj_p != null)
                                        {
                                            CheckBoxDataColl_obj_p.AttributeResults.Add(new VALSALOR.PlmJobManager.JobServer.AttributeResult_cls(CheckBoxDataColl_obj_p.TempObjectDataCurrentObj, CB1Att.Titel, CB1Attr_Value_Num.ToString(), CB2Att_Value));
                                        }
                                    }
                                }
                                else if (!TextCompairEqual(CB1Att_Value, CB2Att_Value))
                                {
                                    // A text difference is reported with the Attribute_DiffAs_enum
                                    // severity, labelled "Attr:[title]", and is also added to the
                                    // collection when one is given.
                                    CheckBoxData_CompairResult.PartHeaderRes.ResultMsgDetailedListAddValueDif(CBCompairSettings_Obj.Attribute_DiffAs_enum, SectionSub, SectionSub+":["+CB1Att.Titel+"]", "", CB1Att_Value, CB2Att_Value);
                                    if (CheckBoxDataColl_obj_p != null)
                                    {
                                        CheckBoxDataColl_obj_p.AttributeResults.Add(new VALSALOR.PlmJobManager.JobServer.AttributeResult_cls(CheckBoxDataColl_obj_p.TempObjectDataCurrentObj, CB1Att.Titel, CB1Att_Value, CB2Att_Value));
                                    }                                
                                }
                                // The matched CB2 attribute is removed from CBData2's list and the
                                // loop breaks at once; without the break, the foreach would go on
                                // over a changed list. When the outer loop ends, that list holds
                                // only CB2 attributes with no CB1 partner. Duplicate titles pair
                                // off in list order.
                                FoundCB1AttrNameInCB2Data = true; // gefunden
                                CBData2.Data.CheckBoxData.PartHeader.Attributes.Remove(CB2Att);
                                break;
                            }
                        }
                        // A CB1 attribute with no partner is reported with the
                        // Attr_WithNoRef_AndBlankValue_etimate_as severity when its value is
                        // blank. A non-blank one is reported as an error and added to the
                        // collection with "!not found!" on the CB2 side.
                        if (FoundCB1AttrNameInCB2Data == false)
                        {
                            if (TextCompairEqual(CB1Att.Value, ""))
                            {
                                CheckBoxData_CompairResult.PartHeaderRes.ResultMsgDetailedListAddRefValueNotFound(CBData1, SectionSub, CB1Att.Titel, CB1Att.Value, CBCompairSettings_Obj.Attr_WithNoRef_AndBlankValue_etimate_as);
                            }
                            else
                            {
                                CheckBoxData_CompairResult.PartHeaderRes.ResultMsgDetailedListAddRefValueNotFound(CBData1, SectionSub, CB1Att.Titel, CB1Att.Value, VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_ERR);
                                if (CheckBoxDataColl_obj_p != null)
                                {
                                    CheckBoxDataColl_obj_p.AttributeResults.Add(new VALSALOR.PlmJobManager.JobServer.AttributeResult_cls(CheckBoxDataColl_obj_p.TempObjectDataCurrentObj, CB1Att.Titel, CB1Att.Value, "!not found!"));
                                }
                            }
                        }

                    }
                }


                // The CB2 attributes left over are the ones no CB1 attribute claimed. Non-blank
                // values are errors and go into the collection with "!not found!" on the CB1 side.
                // Blank values use the configured blank severity and are not collected. Titles on
                // the ignore list are skipped here too.
                foreach (var CB2Att in CBData2.Data.CheckBoxData.PartHeader.Attributes)
                {
                    if (VALSALOR.Tools.JF_ToolsString.StringIsLikeOneElementInStringArray(CBCompairSettings_Obj.Attribute_IgnorList, CB2Att.Titel).ResultIsEverythingOk == false)
                    {
                        if (!TextCompairEqual(CB2Att.Value, ""))
                        {
                            // ok                        
                            CheckBoxData_CompairResult.PartHeaderRes.ResultMsgDetailedListAddRefValueNotFound(CBData2, SectionSub, CB2Att.Titel, CB2Att.Value, VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_ERR);
                            if (CheckBoxDataColl_obj_p != null)
                            {
                                CheckBoxDataColl_obj_p.AttributeResults.Add(new VALSALOR.PlmJobManager.JobServer.AttributeResult_cls(CheckBoxDataColl_obj_p.TempObjectDataCurrentObj, CB2Att.Titel, "!not found!", CB2Att.Value));
                            }                                
                        }
                        else
                        {
                            CheckBoxData_CompairResult.PartHeaderRes.ResultMsgDetailedListAddRefValueNotFound(CBData2, SectionSub, CB2Att.Titel, CB2Att.Value, CBCompairSettings_Obj.Attr_WithNoRef_AndBlankValue_etimate_as);
                        }
                    }
                }
                #endregion                  

            }

            else if (CBConfigSettings_Obj == null || CBConfigSettings_Obj.CBDataBaseCompareDef_Obj.DiffEsimated_As_enum == VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_NO)
            {
                CheckBoxData_CompairResult.PartHeaderRes.ResetToDefaultValue("not.Proc");
            }

            #endregion

            #region "ModelData"
            // Model data is compared unless ModelData_DoCompare is NO. CompairModelData receives
            // the original config argument and the same collection reference, passed by ref.
            if (CBCompairSettings_Obj.ModelData_DoCompare != Settings_cls.ModelDataDoCompairEnum.NO)
            {
                CompairModelData(CBData1.Data.CheckBoxData.ModelData, CBData2.Data.CheckBoxData.ModelData, CBConfig_Settings_obj_p, ref CheckBoxDataColl_obj_p);
            }
            else
            {
                CheckBoxData_CompairResult.ModelDataRes.ResetToDefaultValue("not.Proc");
            }

            #endregion

            #region "AssemblyData"
            if (CBCompairSettings_Obj.Assembly_DoCompare)
            {
                // The assembly comparison receives only the two component lists. When it is
                // switched off, AssemblyDataRes is marked "not.Proc" instead.
                CompairAssembly(CBData1.Data.CheckBoxData.AssemblyData.Components, CBData2.Data.CheckBoxData.AssemblyData.Components);
            }
            else
            {
                CheckBoxData_CompairResult.AssemblyDataRes.ResetToDefaultValue("not.Proc");
            }
            #endregion

            #region "DrawingData"
            if (CBCompairSettings_Obj.DrawingData_DoCompare)
            {
                // Drawings are paired by name, ignoring case. Each matched CB2 drawing is removed
                // from CBData2's drawing list, as with attributes.
                Tools_cls.CompairResult_cls CheckBoxData_CompairResult_DrawingDataRes = CheckBoxData_CompairResult.DrawingsDataRes;

                foreach (var CB1_Drawing in CBData1.Data.CheckBoxData.Drawings)
                {
                    bool FoundCB1DrawingNameInCB2Data = false;
                    foreach (var CB2_Drawing in CBData2.Data.CheckBoxData.Drawings)
                    {
                        if (TextCompairEqual(CB1_Drawing.Name, CB2_Drawing.Name))
                        {
                            // Drawing-level counts are compared as exact values.
                            // ViewDependentObjects_n passes ViewDependentObj_Dif_AsErr as its
                            // first argument, while the other counts pass true.
                            if (CB1_Drawing.Drawing_Views_n != CB2_Drawing.Drawing_Views_n)
                            {
                                CheckBoxData_CompairResult_DrawingDataRes.ResultMsgDetailedListAddValueDif(true, "DrawViews_n", "Drawing_Views_n", CB1_Drawing.NamePrint, (CB1_Drawing.Drawing_Views_n), (CB2_Drawing.Drawing_Views_n));
                            }
                            // With DebugOn set, CB1's stored RetainedObjects_n is raised by one
                            // before the comparison, so a difference is reported even when the
                            // counts agreed.
                            if (CheckBoxData_CompairResult_DrawingDataRes.DebugOn)
                            {
                                CB1_Drawing.RetainedObjects_n += 1;
                            }

                            if (CB1_Drawing.RetainedObjects_n != CB2_Drawing.RetainedObjects_n)
                            {
                                CheckBoxData_CompairResult_DrawingDataRes.ResultMsgDetailedListAddValueDif(true, "RetaiO_n", "RetainedObjects_n", CB1_Drawing.NamePrint, (CB1_Drawing.RetainedObjects_n), (CB2_Drawing.RetainedObjects_n));
                            }
                            if (CB1_Drawing.ViewDependentObjects_n != CB2_Drawing.ViewDependentObjects_n)
                            {
                                CheckBoxData_CompairResult_DrawingDataRes.ResultMsgDetailedListAddValueDif(CBCompairSettings_Obj.ViewDependentObj_Dif_AsErr, "ViewDepO_n", "ViewDependentObjects_n", CB1_Drawing.NamePrint, (CB1_Drawing.ViewDependentObjects_n), (CB2_Drawing.ViewDependentObjects_n));
                            }

                            // The result's SectionSub is set to the DR section here and set again
                            // after the view loop. The local SectionSub string labels the
                            // not-found lines for views.
                            CheckBoxData_CompairResult_DrawingDataRes.SectionSub = Tools_cls.CheckBoxSections.DR;
                            SectionSub = "Drawing.View";
                            
                            #region "DrawViews"
                            // Views are paired by name inside the matched drawing. Both sides get
                            // ViewInDrawingSheet set to their drawing's name. On the CB2 side this
                            // happens for every view scanned, including ones that have not matched
                            // yet.
                            foreach (var CB1_DrawView in CB1_Drawing.Views)
                            {
                                CB1_DrawView.ViewInDrawingSheet = CB1_Drawing.Name;
                                bool CB1_DrawViewFound = false;
                                foreach (var CB2_DrawView in CB2_Drawing.Views)
                                {
                                    CB2_DrawView.ViewInDrawingSheet = CB2_Drawing.Name;
                                    if (TextCompairEqual(CB1_DrawView.Name, CB2_DrawView.Name))
                                    {
                                        // Displayed_Objs_n, OutOfDateStatus, ViewScale, ViewType
                                        // and ViewSubType are each compared as exact values. Only
                                        // OutOfDateStatus takes its first argument from settings.
                                        if (CB1_DrawView.Displayed_Objs_n != CB2_DrawView.Displayed_Objs_n)
                                        {
                                            CheckBoxData_CompairResult_DrawingDataRes.ResultMsgDetailedListAddValueDif(true, "DisplO_n", "Displayed_Objs_n", CB1_DrawView.NamePrint, (CB1_DrawView.Displayed_Objs_n), (CB2_DrawView.Displayed_Objs_n));  // add warning
                                        }
                                        if (CB1_DrawView.OutOfDateStatus != CB2_DrawView.OutOfDateStatus)
                                        {
                                            CheckBoxData_CompairResult_DrawingDataRes.ResultMsgDetailedListAddValueDif(CBCompairSettings_Obj.ViewOutOfDateStatus_Dif_AsErr, "OutODate", "OutOfDateStatus", CB1_DrawView.NamePrint, (CB1_DrawView.OutOfDateStatus), (CB2_DrawView.OutOfDateStatus));  // add warning
                                        }
                                        

                                        // pruefung aller elemente #OK

                                        Data_cls.View.DeviationMax = CBCompairSettings_Obj.ViewPoints_DeviationMax;

                                        // Just above this test, the static
                                        // Data_cls.View.DeviationMax is set from
                                        // ViewPoints_DeviationMax. Being static, it stays in force
                                        // for every later view comparison until it is set again.
                                        // The views themselves are compared with the type's !=
                                        // operator.
                                        if (CB1_DrawView != CB2_DrawView)
                                        {
                                            // With anchor comparison off, both anchors are reset
                                            // to 0 so they cannot cause a difference. This changes
                                            // the stored view objects.
                                            if (CBCompairSettings_Obj.ViewAnchorPoint_DoCompair == false) // not necessary for tee pipe !
                                            {
                                                CB1_DrawView.ViewAnchor.ResetToDefaultValue(0);
                                                CB2_DrawView.ViewAnchor.ResetToDefaultValue(0);
                                            }

                                            // When ViewAnchorPointValuesNotListed_AsErr is false,
                                            // any side whose ViewAnchorDataExist is false has its
                                            // anchor reset the same way before the second test.
                                            if (CBCompairSettings_Obj.ViewAnchorPointValuesNotListed_AsErr == false)
                                            {
                                                if (CB1_DrawView.ViewAnchorDataExist == false)
                                                {
                                                    CB1_DrawView.ViewAnchor.ResetToDefaultValue(0);
                                                }
                                                if (CB2_DrawView.ViewAnchorDataExist == false)
                                                {
                                                    CB2_DrawView.ViewAnchor.ResetToDefaultValue(0);
                                                }
                                            }
                                            // The second != test sees the reset anchors. Only a
                                            // difference that remains is reported, with both
                                            // views' ToString text.
                                            if (CB1_DrawView != CB2_DrawView)
                                            {
                                                CheckBoxData_CompairResult_DrawingDataRes.ResultMsgDetailedListAddValueDif(true, "ViewP", "ViewPoints", CB1_DrawView.NamePrint, CB1_DrawView.ToString(), CB2_DrawView.ToString());
                                            }
                                        }
                                        // A ViewNotes_n difference is reported only when
                                        // ViewNotes_n_Dif_AsErr is set; otherwise it is ignored.
                                        if ((CB1_DrawView.ViewNotes_n != CB2_DrawView.ViewNotes_n))
                                        {
                                            if (CBCompairSettings_Obj.ViewNotes_n_Dif_AsErr)
                                            {
                                                CheckBoxData_CompairResult_DrawingDataRes.ResultMsgDetailedListAddValueDif(true, "ViewNot_n", "ViewNotes_n", CB1_DrawView.NamePrint, (CB1_DrawView.ViewNotes_n), (CB2_DrawView.ViewNotes_n));
                                            }
                                        }

                                        if (CB1_DrawView.ViewScale != CB2_DrawView.ViewScale)
                                        {
                                            CheckBoxData_CompairResult_DrawingDataRes.ResultMsgDetailedListAddValueDif(true, "ViewSc", "ViewScale", CB1_DrawView.NamePrint, (CB1_DrawView.ViewScale), (CB2_DrawView.ViewScale));   // error                     
                                        }
                                        if (CB1_DrawView.ViewType != CB2_DrawView.ViewType)
                                        {
                                            CheckBoxData_CompairResult_DrawingDataRes.ResultMsgDetailedListAddValueDif(true, "ViewTy", "ViewType", CB1_DrawView.NamePrint, (CB1_DrawView.ViewType), (CB2_DrawView.ViewType));   // error                     
                                        }
                                        if (CB1_DrawView.ViewSubType != CB2_DrawView.ViewSubType)
                                        {
                                            CheckBoxData_CompairResult_DrawingDataRes.ResultMsgDetailedListAddValueDif(true, "ViewSTy", "ViewSubType", CB1_DrawView.NamePrint, (CB1_DrawView.ViewSubType), (CB2_DrawView.ViewSubType));   // error                     
                                        }
                                        // ViewPartName is compared, ignoring case, only when
                                        // ViewPartName_DoCompair is set.
                                        if (CBCompairSettings_Obj.ViewPartName_DoCompair && (!TextCompairEqual(CB1_DrawView.ViewPartName, CB2_DrawView.ViewPartName)))
                                        {
                                            CheckBoxData_CompairResult_DrawingDataRes.ResultMsgDetailedListAddValueDif(true, "ViewPrtN", "ViewPartName", CB1_DrawView.NamePrint, (CB1_DrawView.ViewPartName), (CB2_DrawView.ViewPartName));
                                        }
                                        // The matched CB2 view is removed and the loop breaks at
                                        // once, which leaves only unmatched views in
                                        // CB2_Drawing.Views for the loop below.
                                        CB2_Drawing.Views.Remove(CB2_DrawView);
                                        CB1_DrawViewFound = true;
                                        break;
                                    }
                                }
                                // An unmatched CB1 view is reported as an error under
                                // "Drawing.View".
                                if (CB1_DrawViewFound == false)
                                {                               
                                    CheckBoxData_CompairResult_DrawingDataRes.ResultMsgDetailedListAddRefValueNotFound(CBData1, SectionSub, CB1_DrawView.NamePrint, "", VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_ERR);
                                }
                            }
                            // CB2 views still left after pairing have no CB1 partner, and each is
                            // reported as an error.
                            foreach (var CB2_DrawView in CB2_Drawing.Views)
                            {
                                CheckBoxData_CompairResult_DrawingDataRes.ResultMsgDetailedListAddRefValueNotFound(CBData2, SectionSub, CB2_DrawView.NamePrint, "", VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_ERR);
                            }
                            CheckBoxData_CompairResult_DrawingDataRes.SectionSub = Tools_cls.CheckBoxSections.DR; // restore
                            #endregion
                            
                            #region "DrawPatterns"
                            // Pattern checks run for each matched drawing only when
                            // Patterns_DoCompair is set. Patterns are paired by PatternName and
                            // use the same remove-and-break pairing as views.
                            if (CBCompairSettings_Obj.Patterns_DoCompair)
                            {
                                SectionSub = "Drawing.Pattern";
                                foreach (var CB1_DrawPatt in CB1_Drawing.Patterns)
                                {
                                    bool CB1_DrawPattFound = false;
                                    foreach (var CB2_DrawPatt in CB2_Drawing.Patterns)
                                    {
                                        if (TextCompairEqual(CB1_DrawPatt.PatternName, CB2_DrawPatt.PatternName))
                                        {
                                            // pruefung aller elemente #OK                                           
                                            if (!TextCompairEqual(CB1_DrawPatt.PatternFileName, CB2_DrawPatt.PatternFileName))
                                            {
                                                CheckBoxData_CompairResult_DrawingDataRes.ResultMsgDetailedListAddValueDif(true, "PatFName", "PatternFileName", CB1_DrawPatt.PatternName, (CB1_DrawPatt.PatternFileName), (CB2_DrawPatt.PatternFileName));
                                            }
                                            if (!TextCompairEqual(CB1_DrawPatt.PatternLayer, CB2_DrawPatt.PatternLayer))
                                            {
                                                CheckBoxData_CompairResult_DrawingDataRes.ResultMsgDetailedListAddValueDif(true, "PatLay", "PatternLayer", CB1_DrawPatt.PatternName, (CB1_DrawPatt.PatternLayer), (CB2_DrawPatt.PatternLayer));
                                            }
                                            // The retrieval-error and display flags are compared
                                            // as exact values, and every difference is passed with
                                            // true.
                                            if (CB1_DrawPatt.PatternRetrievalError != CB2_DrawPatt.PatternRetrievalError)
                                            {
                                                CheckBoxData_CompairResult_DrawingDataRes.ResultMsgDetailedListAddValueDif(true, "PatRetErr", "PatternRetrievalError", CB1_DrawPatt.PatternName, (CB1_DrawPatt.PatternRetrievalError), (CB2_DrawPatt.PatternRetrievalError));
                                            }
                                            if (CB1_DrawPatt.PatternOrginDisplay != CB2_DrawPatt.PatternOrginDisplay)
                                            {
                                                CheckBoxData_CompairResult_DrawingDataRes.ResultMsgDetailedListAddValueDif(true, "PatOrgDisp", "PatternOrginDisplay", CB1_DrawPatt.PatternName, (CB1_DrawPatt.PatternOrginDisplay), (CB2_DrawPatt.PatternOrginDisplay));
                                            }
                                            if (CB1_DrawPatt.PatternMaxMinDisplay != CB2_DrawPatt.PatternMaxMinDisplay)
                                            {
                                                CheckBoxData_CompairResult_DrawingDataRes.ResultMsgDetailedListAddValueDif(true, "PatMaxMinDisp", "PatternMaxMinDisplay", CB1_DrawPatt.PatternName, (CB1_DrawPatt.PatternMaxMinDisplay), (CB2_DrawPatt.PatternMaxMinDisplay));
                                            }
                                            if (CB1_DrawPatt.PatternControlPtDisplay != CB2_DrawPatt.PatternControlPtDisplay)
                                            {
                                                CheckBoxData_CompairResult_DrawingDataRes.ResultMsgDetailedListAddValueDif(true, "PatMaxMinDisp", "PatternControlPtDisplay", CB1_DrawPatt.PatternName, (CB1_DrawPatt.PatternControlPtDisplay), (CB2_DrawPatt.PatternControlPtDisplay));
                                            }//PatternTransformData
                                            // The scale factor is a decimal compared exactly with
                                            // decimal.Compare, so 1.0 and 1.00 are equal but 1.0
                                            // and 1.0001 are not.
                                            if (decimal.Compare(CB1_DrawPatt.PatternTransformData.PatternScaleFactor, CB2_DrawPatt.PatternTransformData.PatternScaleFactor) != 0)
                                            {
                                                CheckBoxData_CompairResult_DrawingDataRes.ResultMsgDetailedListAddValueDif(true, "PTD:PatScalFac", "PatternTransformData.PatternScaleFactor", CB1_DrawPatt.PatternName, CB1_DrawPatt.PatternTransformData.PatternScaleFactor, CB2_DrawPatt.PatternTransformData.PatternScaleFactor);
                                            }
                                            // The matrices are compared with the type's !=
                                            // operator. Each side's report text comes from its
                                            // ToString, called with the other matrix as the
                                            // argument.
                                            if (CB1_DrawPatt.PatternTransformData.Matrix != CB2_DrawPatt.PatternTransformData.Matrix)
                                            {
                                                CheckBoxData_CompairResult_DrawingDataRes.ResultMsgDetailedListAddValueDif(true, "PTD:Matrix", "PatternTransformData.Matrix", CB1_DrawPatt.PatternName, CB1_DrawPatt.PatternTransformData.Matrix.ToString(CB2_DrawPatt.PatternTransformData.Matrix), CB2_DrawPatt.PatternTransformData.Matrix.ToString(CB1_DrawPatt.PatternTransformData.Matrix));
                                            }
                                        
                                            // Removing the matched CB2 pattern before the break
                                            // leaves only unpaired patterns for the leftover loop.
                                            CB2_Drawing.Patterns.Remove(CB2_DrawPatt);
                                            CB1_DrawPattFound = true;
                                            break; 
                                        }
                                    }
                                    // Unmatched CB1 patterns and leftover CB2 patterns are both
                                    // passed with DiffReport_as_ERR under "Drawing.Pattern".
                                    if (CB1_DrawPattFound == false)
                                    {                                    
                                        CheckBoxData_CompairResult_DrawingDataRes.ResultMsgDetailedListAddRefValueNotFound(CBData1, SectionSub, CB1_DrawPatt.PatternName, "", VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_ERR); // Info only          
                                    }

                                }
                                foreach (var CB2_DrawPatt in CB2_Drawing.Patterns) // info only
                                {
                                    CheckBoxData_CompairResult_DrawingDataRes.ResultMsgDetailedListAddRefValueNotFound(CBData2, SectionSub, CB2_DrawPatt.PatternName, "", VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_ERR);
                                }
                            }
                            #endregion
                            
                            if (CB1_Drawing.ViewDependentObjects_n != CB2_Drawing.ViewDependentObjects_n)
                            {
                                CheckBoxData_CompairResult_DrawingDataRes.ResultMsgDetailedListAddValueDif(CBCompairSettings_Obj.ViewDependentObj_Dif_AsErr, "ViewDepO_n", "ViewDependentObjects_n", CB1_Drawing.NamePrint, (CB1_Drawing.ViewDependentObjects_n), (CB2_Drawing.ViewDependentObjects_n));
                            }
                            // DebugOn is cleared for every matched drawing, so within this loop
                            // the retained-object increment above touches at most the first
                            // matched drawing.
                            CheckBoxData_CompairResult_DrawingDataRes.DebugOn = false;
                            // The matched CB2 drawing is removed and the loop breaks, which leaves
                            // only unmatched drawings in CBData2's list.
                            CBData2.Data.CheckBoxData.Drawings.Remove(CB2_Drawing);
                            FoundCB1DrawingNameInCB2Data = true; // is found
                            CheckBoxData_CompairResult_DrawingDataRes.DebugOn = false;
                            break;
                        }
                    }
                    // The not-found line uses whatever SectionSub holds at this point. That is
                    // "Drawing.View" or "Drawing.Pattern" after an earlier match, and otherwise
                    // "Attr" from the part header or "".
                    if (FoundCB1DrawingNameInCB2Data == false)
                    {                    
                        CheckBoxData_CompairResult_DrawingDataRes.ResultMsgDetailedListAddRefValueNotFound(CBData1, SectionSub, CB1_Drawing.NamePrint, "", VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_ERR);
                    }

                }


                // Leftover CB2 drawings are reported as errors, using the same carried-over
                // SectionSub.
                foreach (var CB2_Drawing in CBData2.Data.CheckBoxData.Drawings)
                {
                    CheckBoxData_CompairResult_DrawingDataRes.ResultMsgDetailedListAddRefValueNotFound(CBData2, SectionSub, CB2_Drawing.NamePrint, "", VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_ERR);
                }
                CheckBoxData_CompairResult_DrawingDataRes = null; 
            }
            else
            {
                CheckBoxData_CompairResult.DrawingsDataRes.ResetToDefaultValue("not.Proc");
            }
            #endregion

            #region "EntitisData"

            #region "Entis25"
            // Type-25 entities are compared only when Entity_DoCompare is set. Both sides are
            // first copied into new lists, so removing matches from CB2_forc leaves CBData2's
            // entity list unchanged.
            if (CBCompairSettings_Obj.Entity_DoCompare)
            {
                
                Tools_cls.CompairResult_cls CheckBoxData_CompairResult_EntisRes_25 = CheckBoxData_CompairResult.Entitis25DataRes;

                SectionSub = "Entity25";

                Data_cls.Entity CB1I;
                Data_cls.Entity CB2I;
                List<Data_cls.Entity> CB1_forc;
                List<Data_cls.Entity> CB2_forc;

                CB1_forc = new List<Data_cls.Entity>();
                CB2_forc = new List<Data_cls.Entity>();
                CB1_forc.Clear();
                CB2_forc.Clear();

                // i filter first                        
                foreach ( var  itemENT in CBData1.Data.CheckBoxData.Entities)
                {
                // An entity is kept when its Type equals Ent25, ignoring case, and its Subtype
                // does not match an entry of EntitisType25_SubTypes_IgnorList.
                if (TextCompairEqual(itemENT.Type, Ent25) && (!(VALSALOR.Tools.JF_ToolsString.StringIsLikeOneElementInStringArray(CBCompairSettings_Obj.EntitisType25_SubTypes_IgnorList, itemENT.Subtype).ResultIsEverythingOk)))
                { 
                    CB1_forc.Add(itemENT);
                }
                }
                foreach ( var  itemENT in CBData2.Data.CheckBoxData.Entities)
                {
                if (TextCompairEqual(itemENT.Type, Ent25) && (!(VALSALOR.Tools.JF_ToolsString.StringIsLikeOneElementInStringArray(CBCompairSettings_Obj.EntitisType25_SubTypes_IgnorList, itemENT.Subtype).ResultIsEverythingOk)))
                { 
                    CB2_forc.Add(itemENT);
                }
                }

                foreach ( var  itemENT in CB1_forc)
                { 
                CB1I = itemENT;
                // The cast expects every kept entity to be a Data_cls.Entity_Type25; an entity of
                // any other class throws InvalidCastException.
                Data_cls.Entity_Type25 CB1IM = (Data_cls.Entity_Type25)CB1I;
                // Text and view-dependent mappings are applied to the CB1 entity before
                // comparison. Each CB2 candidate gets the same mappings inside the inner loop,
                // once for every CB1 entity that scans it.
                EntityGeneralTextMappingSet(ref CB1IM, CBCompairSettings_Obj);
                EntityGeneralViewDependentMappingSet(ref CB1IM, CBCompairSettings_Obj);

                bool FoundCB1EntName_25 = false;

                // An entity whose Entity_Type25_ImplementChecked is false gets a hint line before
                // matching, whether or not a partner is found.
                if (CB1IM.Entity_Type25_ImplementChecked == false)
                {
                    CheckBoxData_CompairResult_EntisRes_25.ResultMsgDetailedListAddHint(false, "25-" + CB1IM.Subtype + " Impl.not.chk.", "!! -- Implementation not checked for: [Entity_Type25_SubType" + CB1IM.Subtype + "] --!!", CB1IM[CBData1.Data.CheckBoxData.Drawings]);
                }
                foreach (var item_v in CB2_forc)
                { 
                    CB2I = item_v;
                    CheckBoxData_CompairResult_EntisRes_25.DebugOn = false;
                    Data_cls.Entity_Type25 CB2IM = (Data_cls.Entity_Type25)CB2I;
                    EntityGeneralTextMappingSet(ref CB2IM, CBCompairSettings_Obj);
                    EntityGeneralViewDependentMappingSet(ref CB2IM, CBCompairSettings_Obj);
                            bool CB1_Comp;                            
                            CB1_Comp = true;
                            // CB1_Comp becomes false when both entities' joined text blocks are
                            // blank after Trim and Entity_Type25_TextValueBlank_DoCheck is off.
                            // Such a pair is still matched and removed, but not compared in
                            // detail.
                            if (TextCompairEqual(CB1IM.TextInfoBlocks_as_string().Trim(), "") & TextCompairEqual(CB2IM.TextInfoBlocks_as_string().Trim(), "") & (!CBCompairSettings_Obj.Entity_Type25_TextValueBlank_DoCheck))
                            {
                                CB1_Comp = false;
                            }
                            // Pairing uses HandleForCompair, ignoring case, and the first CB2
                            // candidate with the same handle is taken.
                            if (TextCompairEqual(CB1IM.HandleForCompair, CB2IM.HandleForCompair))
                            {
                                
                                // Details are compared only for CB1 entities with Status "3" and a
                                // non-blank ViewDependent. For other entities a match is still
                                // recorded and the partner removed, so neither side is reported as
                                // missing.
                                if (CB1_Comp && (TextCompairEqual(CB1IM.Status, "3") & (!TextCompairEqual(CB1IM.ViewDependent, ""))))
                                {
                                    // The associated entities are judged only by their HasAssoc
                                    // flags, so two different associations that both exist count
                                    // as equal. The report still shows the AssocEnt values.
                                    if (CB1IM.AssocEnt1_HasAssoc != CB2IM.AssocEnt1_HasAssoc)
                                    {
                                        CheckBoxData_CompairResult_EntisRes_25.ResultMsgDetailedListAddValueDif(CBCompairSettings_Obj.Entity_Type25_AssocEnt_DiffEsimated_As, "AssoE1", "AssocEnt1", CB1IM[CBData1.Data.CheckBoxData.Drawings], CB1IM.AssocEnt1, CB2IM.AssocEnt1); // warning
                                    }
                                    if (CB1IM.AssocEnt2_HasAssoc != CB2IM.AssocEnt2_HasAssoc)
                                    {
                                        CheckBoxData_CompairResult_EntisRes_25.ResultMsgDetailedListAddValueDif(CBCompairSettings_Obj.Entity_Type25_AssocEnt_DiffEsimated_As, "AssoE2", "AssocEnt2", CB1IM[CBData1.Data.CheckBoxData.Drawings], CB1IM.AssocEnt2, CB2IM.AssocEnt2); // warning
                                    }
                                    // AssociativesNum is compared as text, with the severity from
                                    // Entity_Type25_AssociativesNum_DiffEsimated_As.
                                    if (!TextCompairEqual(CB1IM.AssociativesNum, CB2IM.AssociativesNum))
                                    {
                                        CheckBoxData_CompairResult_EntisRes_25.ResultMsgDetailedListAddValueDif(CBCompairSettings_Obj.Entity_Type25_AssociativesNum_DiffEsimated_As, "AssoNum", "AssociativesNum", CB1IM[CBData1.Data.CheckBoxData.Drawings], CB1IM.AssociativesNum, CB2IM.AssociativesNum);// warning
                                    }
                                    

                                    if (CB1IM.Displayable != CB2IM.Displayable)
                                    {
                                        CheckBoxData_CompairResult_EntisRes_25.ResultMsgDetailedListAddValueDif(true, "Displab", "Displayable", CB1IM[CBData1.Data.CheckBoxData.Drawings], CB1IM.Displayable, CB2IM.Displayable);
                                    }
                                    // Name is compared, ignoring case, only when
                                    // Entity_Type25_Name_DoCheck is set.
                                    if (CBCompairSettings_Obj.Entity_Type25_Name_DoCheck && (!TextCompairEqual(CB1IM.Name, CB2IM.Name)))
                                    {
                                        CheckBoxData_CompairResult_EntisRes_25.ResultMsgDetailedListAddValueDif(true, "Name", "Name", CB1IM[CBData1.Data.CheckBoxData.Drawings], CB1IM.Name, CB2IM.Name);
                                    }

                                    // 3D punkte
                                    Data_cls.Point3D.DeviationMax = CBCompairSettings_Obj.TextOrigin_DeviationMax;
                                    // Just above, the static Point3D.DeviationMax is set to
                                    // TextOrigin_DeviationMax, so this Origin test runs through
                                    // the type's != operator with that tolerance.
                                    if ((CB1IM.Origin != CB2IM.Origin))
                                    {
                                        CheckBoxData_CompairResult_EntisRes_25.ResultMsgDetailedListAddValueDif(true, "Origin", "Origin", CB1IM[CBData1.Data.CheckBoxData.Drawings], CB1IM.Origin.ToString(), CB2IM.Origin.ToString());
                                    }

                                    // Status, Subtype and ViewDependent are compared as text
                                    // ignoring case, while Tansferable and TextBlocksN use plain
                                    // inequality.
                                    if (!TextCompairEqual(CB1IM.Status, CB2IM.Status))
                                    {
                                        CheckBoxData_CompairResult_EntisRes_25.ResultMsgDetailedListAddValueDif(true, "Status", "Status", CB1IM[CBData1.Data.CheckBoxData.Drawings], CB1IM.Status, CB2IM.Status);
                                    }
                                    if (!TextCompairEqual(CB1IM.Subtype, CB2IM.Subtype))
                                    {
                                        CheckBoxData_CompairResult_EntisRes_25.ResultMsgDetailedListAddValueDif(true, "Subty", "Subtype", CB1IM[CBData1.Data.CheckBoxData.Drawings], CB1IM.Subtype, CB2IM.Subtype);
                                    }
                                    if (CB1IM.Tansferable != CB2IM.Tansferable)
                                    {
                                        CheckBoxData_CompairResult_EntisRes_25.ResultMsgDetailedListAddValueDif(true, "Tansfab", "Tansferable", CB1IM[CBData1.Data.CheckBoxData.Drawings], CB1IM.Tansferable, CB2IM.Tansferable);
                                    }
                                    if (CB1IM.TextBlocksN != CB2IM.TextBlocksN)
                                    {
                                        CheckBoxData_CompairResult_EntisRes_25.ResultMsgDetailedListAddValueDif(true, "TextBlocksN", "Text.Blocks.N", CB1IM[CBData1.Data.CheckBoxData.Drawings], CB1IM.TextBlocksN, CB2IM.TextBlocksN);
                                    }
                                    if (!TextCompairEqual(CB1IM.ViewDependent, CB2IM.ViewDependent))
                                    {
                                        CheckBoxData_CompairResult_EntisRes_25.ResultMsgDetailedListAddValueDif(true, "ViewDep", "ViewDependent", CB1IM[CBData1.Data.CheckBoxData.Drawings], CB1IM.ViewDependent, CB2IM.ViewDependent);
                                    }
                                    if (CBCompairSettings_Obj.TextBoxSize_DoCompare)
                                    {
                                        // lengthDifBool takes TextBoxSize_DeviationMax as the
                                        // allowed deviation. A true result adds a difference for
                                        // the height, and the next check does the same for the
                                        // length. Both are skipped unless TextBoxSize_DoCompare is
                                        // set.
                                        if (VALSALOR.Tools.JF_Math.lengthDifBool(CB1IM.TextboxHeight, CB2IM.TextboxHeight, CBCompairSettings_Obj.TextBoxSize_DeviationMax))
                                        {
                                            CheckBoxData_CompairResult_EntisRes_25.ResultMsgDetailedListAddValueDif(true, "TextboxH", "TextboxHeight", CB1IM[CBData1.Data.CheckBoxData.Drawings], CB1IM.TextboxHeight, CB2IM.TextboxHeight);
                                        }
                                        if (VALSALOR.Tools.JF_Math.lengthDifBool(CB1IM.TextboxLength, CB2IM.TextboxLength, CBCompairSettings_Obj.TextBoxSize_DeviationMax))
                                        {
                                            CheckBoxData_CompairResult_EntisRes_25.ResultMsgDetailedListAddValueDif(true, "TextboxL", "TextboxLength", CB1IM[CBData1.Data.CheckBoxData.Drawings], CB1IM.TextboxLength, CB2IM.TextboxLength);
                                        }
                                    }

                                    Data_cls.Point3D.DeviationMax = CBCompairSettings_Obj.TextOrigin_DeviationMax;
                                    if ((CB1IM.Origin != CB2IM.Origin))
                                    {
                                        CheckBoxData_CompairResult_EntisRes_25.ResultMsgDetailedListAddValueDif(true, "TxtOrigin", "Text.Origin", CB1IM[CBData1.Data.CheckBoxData.Drawings], CB1IM.Origin.ToString(), CB2IM.Origin.ToString());
                                    }
                                    // The tolerance is switched to TextBoxOrigin_DeviationMax for
                                    // the textbox origin. The static value keeps this setting for
                                    // later point comparisons until it is assigned again.
                                    Data_cls.Point3D.DeviationMax = CBCompairSettings_Obj.TextBoxOrigin_DeviationMax;
                                    if ((CB1IM.TextboxOrigin != CB2IM.TextboxOrigin))
                                    {
                                        CheckBoxData_CompairResult_EntisRes_25.ResultMsgDetailedListAddValueDif(true, "TxtboxOri", "Textbox.Origin", CB1IM[CBData1.Data.CheckBoxData.Drawings], CB1IM.TextboxOrigin.ToString(), CB2IM.TextboxOrigin.ToString());
                                    }
                                    // CompairTextEnt25Ent26 compares the pair's text content and
                                    // writes into Entitis25DataRes, the object the local alias
                                    // points to.
                                    CompairTextEnt25Ent26(CB1IM, CB2IM, CheckBoxData_CompairResult.Entitis25DataRes, CBCompairSettings_Obj);
                                }
                                FoundCB1EntName_25 = true;
                                // The matched CB2 entity is removed from the filtered list and the
                                // loop breaks at once, so CB2_forc ends up holding only unmatched
                                // entities.
                                CB2_forc.Remove(CB2I);
                                break;
                            }
                }
               
                // A CB1 entity without a partner is reported only when it has Status "3" and a
                // non-blank ViewDependent; any other entity is dropped without a line.
                if ((FoundCB1EntName_25 == false) && (TextCompairEqual(CB1IM.Status, "3") & (!TextCompairEqual(CB1IM.ViewDependent, ""))))
                {
                    CheckBoxData_CompairResult_EntisRes_25.ResultMsgDetailedListAddRefValueNotFound(CBData1, SectionSub, CB1I.NamePrint, "", VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_ERR);
                }

                }
                // Leftover CB2 entities follow the same Status "3" and ViewDependent rule before
                // being reported as errors.
                foreach (var item_v in CB2_forc)
                {
                    CB2I = item_v;
                    Data_cls.Entity_Type25 CB2IM = (Data_cls.Entity_Type25)CB2I;
                    if (TextCompairEqual(CB2IM.Status, "3") & (!TextCompairEqual(CB2IM.ViewDependent, "")))
                    {
                        CheckBoxData_CompairResult_EntisRes_25.ResultMsgDetailedListAddRefValueNotFound(CBData2, SectionSub, item_v.NamePrint, "", VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_ERR);
                    }
                }
                CheckBoxData_CompairResult_EntisRes_25 = null;
            }
            else
            {
                CheckBoxData_CompairResult.Entitis25DataRes.ResetToDefaultValue("not.Proc");
            }
            #endregion

            #region "Entis26"
            // Type-26 entities follow the type-25 pattern with a few changes. There is no subtype
            // ignore list and no blank-text skip. AssociativesNum differences are always passed
            // with true. The textbox origin is tested with TextOrigin_DeviationMax.
            if (CBCompairSettings_Obj.Entity_DoCompare)
            {
                Tools_cls.CompairResult_cls CheckBoxData_CompairResult_EntisRes_26 = CheckBoxData_CompairResult.Entitis26DataRes;
                SectionSub = "Entity26";

                Data_cls.Entity CB1I;
                Data_cls.Entity CB2I;
                List<Data_cls.Entity> CB1_forc;
                List<Data_cls.Entity> CB2_forc;

                CB1_forc = new List<Data_cls.Entity>();
                CB2_forc = new List<Data_cls.Entity>();
                foreach (var item_v in CBData1.Data.CheckBoxData.Entities)
                {                    
                    // Only entities whose Type equals Ent26, ignoring case, are kept; the cast
                    // below expects each of them to be a Data_cls.Entity_Type26.
                    if (TextCompairEqual(item_v.Type, Ent26))
                    {
                        CB1_forc.Add(item_v);
                    }
                }
                foreach (var item_v in CBData2.Data.CheckBoxData.Entities)
                {
                    if (TextCompairEqual(item_v.Type, Ent26))
                    {
                        CB2_forc.Add(item_v);
                    }
                }

                foreach (var item_c1 in CB1_forc)
                {
                    CB1I = item_c1;
                    Data_cls.Entity_Type26 CB1IM = (Data_cls.Entity_Type26)CB1I;
                    EntityGeneralTextMappingSet(ref CB1IM, CBCompairSettings_Obj);
                    EntityGeneralViewDependentMappingSet(ref CB1IM, CBCompairSettings_Obj);
                    bool FoundCB1EntName_26 = false;
                    foreach (var item_c2 in CB2_forc)
                    {
                        CB2I = item_c2;
                        CheckBoxData_CompairResult_EntisRes_26.DebugOn = false;
                        Data_cls.Entity_Type26 CB2IM = (Data_cls.Entity_Type26)CB2I;
                        EntityGeneralTextMappingSet(ref CB2IM, CBCompairSettings_Obj);
                        EntityGeneralViewDependentMappingSet(ref CB2IM, CBCompairSettings_Obj);
                        // Pairing again takes the first CB2 entity whose HandleForCompair matches,
                        // ignoring case.
                        if (TextCompairEqual(CB1IM.HandleForCompair, CB2IM.HandleForCompair))
                        {
                            // Only Status "3" with a non-blank ViewDependent gets the detailed
                            // compare; other matches are removed without checks.
                            if (TextCompairEqual(CB1IM.Status, "3") & (!TextCompairEqual(CB1IM.ViewDependent, "")))
                            {
                                if (CB1IM.AssocEnt1_HasAssoc != CB2IM.AssocEnt1_HasAssoc)
                                {
                                    CheckBoxData_CompairResult_EntisRes_26.ResultMsgDetailedListAddValueDif(CBCompairSettings_Obj.Entity_Type26_AssocEnt_DiffEsimated_As, "AssoE1", "AssocEnt1", CB1IM[CBData1.Data.CheckBoxData.Drawings], CB1IM.AssocEnt1, CB2IM.AssocEnt1);  // warning
                                }
                                if (CB1IM.AssocEnt2_HasAssoc != CB2IM.AssocEnt2_HasAssoc)
                                {
                                    CheckBoxData_CompairResult_EntisRes_26.ResultMsgDetailedListAddValueDif(CBCompairSettings_Obj.Entity_Type26_AssocEnt_DiffEsimated_As, "AssoE2", "AssocEnt2", CB1IM[CBData1.Data.CheckBoxData.Drawings], CB1IM.AssocEnt2, CB2IM.AssocEnt2); // warning
                                }
                                if (!TextCompairEqual(CB1IM.AssociativesNum, CB2IM.AssociativesNum))
                                {
                                    CheckBoxData_CompairResult_EntisRes_26.ResultMsgDetailedListAddValueDif(true, "AssoNum", "AssociativesNum", CB1IM[CBData1.Data.CheckBoxData.Drawings], CB1IM.AssociativesNum, CB2IM.AssociativesNum);
                                }
                                if (CB1IM.Displayable != CB2IM.Displayable)
                                {
                                    CheckBoxData_CompairResult_EntisRes_26.ResultMsgDetailedListAddValueDif(true, "Displab", "Displayable", CB1IM[CBData1.Data.CheckBoxData.Drawings], CB1IM.Displayable, CB2IM.Displayable);
                                }
                                if (CBCompairSettings_Obj.Entity_Type26_Name_DoCheck && (!TextCompairEqual(CB1IM.Name, CB2IM.Name)))
                                {
                                    CheckBoxData_CompairResult_EntisRes_26.ResultMsgDetailedListAddValueDif(true, "Name", "Name", CB1IM[CBData1.Data.CheckBoxData.Drawings], CB1IM.Name, CB2IM.Name);
                                }
                                if (!TextCompairEqual(CB1IM.Status, CB2IM.Status))
                                {
                                    CheckBoxData_CompairResult_EntisRes_26.ResultMsgDetailedListAddValueDif(true, "Status", "Status", CB1IM[CBData1.Data.CheckBoxData.Drawings], CB1IM.Status, CB2IM.Status);
                                }
                                if (!TextCompairEqual(CB1IM.Subtype, CB2IM.Subtype))
                                {
                                    CheckBoxData_CompairResult_EntisRes_26.ResultMsgDetailedListAddValueDif(true, "Subty", "Subtype", CB1IM[CBData1.Data.CheckBoxData.Drawings], CB1IM.Subtype, CB2IM.Subtype);
                                }
                                if (CB1IM.Tansferable != CB2IM.Tansferable)
                                {
                                    CheckBoxData_CompairResult_EntisRes_26.ResultMsgDetailedListAddValueDif(true, "Tansfab", "Tansferable", CB1IM[CBData1.Data.CheckBoxData.Drawings], CB1IM.Tansferable, CB2IM.Tansferable);
                                }
                                if (!TextCompairEqual(CB1IM.ViewDependent, CB2IM.ViewDependent))
                                {
                                    CheckBoxData_CompairResult_EntisRes_26.ResultMsgDetailedListAddValueDif(true, "ViewDep", "ViewDependent", CB1IM[CBData1.Data.CheckBoxData.Drawings], CB1IM.ViewDependent, CB2IM.ViewDependent);
                                }
                                if (CB1IM.TextBlocksN != CB2IM.TextBlocksN)
                                {
                                    CheckBoxData_CompairResult_EntisRes_26.ResultMsgDetailedListAddValueDif(true, "TextBlocksN", "Text.Blocks.N", CB1IM[CBData1.Data.CheckBoxData.Drawings], CB1IM.TextBlocksN, CB2IM.TextBlocksN);
                                }

                                // 3D punkte
                                Data_cls.Point3D.DeviationMax = CBCompairSettings_Obj.TextOrigin_DeviationMax;
                                if ((CB1IM.TextboxOrigin != CB2IM.TextboxOrigin))
                                {
                                    CheckBoxData_CompairResult_EntisRes_26.ResultMsgDetailedListAddValueDif(true, "TxtboxOri", "TextboxOrigin", CB1IM[CBData1.Data.CheckBoxData.Drawings], CB1IM.TextboxOrigin.ToString(), CB2IM.TextboxOrigin.ToString());
                                }
                                // Textbox height and length are checked against
                                // TextBoxSize_DeviationMax only when TextBoxSize_DoCompare is set,
                                // as for type 25.
                                if (CBCompairSettings_Obj.TextBoxSize_DoCompare)
                                {
                                    if (VALSALOR.Tools.JF_Math.lengthDifBool(CB1IM.TextboxHeight, CB2IM.TextboxHeight, CBCompairSettings_Obj.TextBoxSize_DeviationMax))
                                    {
                                        CheckBoxData_CompairResult_EntisRes_26.ResultMsgDetailedListAddValueDif(true, "TextboxH", "TextboxHeight", CB1IM[CBData1.Data.CheckBoxData.Drawings], CB1IM.TextboxHeight, CB2IM.TextboxHeight);
                                    }
                                    if (VALSALOR.Tools.JF_Math.lengthDifBool(CB1IM.TextboxLength, CB2IM.TextboxLength, CBCompairSettings_Obj.TextBoxSize_DeviationMax))
                                    {
                                        CheckBoxData_CompairResult_EntisRes_26.ResultMsgDetailedListAddValueDif(true, "TextboxL", "TextboxLength", CB1IM[CBData1.Data.CheckBoxData.Drawings], CB1IM.TextboxLength, CB2IM.TextboxLength);
                                    }
                                }

                                // 3D punkte
                                Data_cls.Point3D.DeviationMax = CBCompairSettings_Obj.TextOrigin_DeviationMax;
                                if ((CB1IM.Origin != CB2IM.Origin))
                                {
                                    CheckBoxData_CompairResult_EntisRes_26.ResultMsgDetailedListAddValueDif(true, "TxtOrigin", "Text.Origin", CB1IM[CBData1.Data.CheckBoxData.Drawings], CB1IM.Origin.ToString(), CB2IM.Origin.ToString());
                                }
                                Data_cls.Point3D.DeviationMax = CBCompairSettings_Obj.TextOrigin_DeviationMax;
                                if ((CB1IM.TextboxOrigin != CB2IM.TextboxOrigin))
                                {
                                    CheckBoxData_CompairResult_EntisRes_26.ResultMsgDetailedListAddValueDif(true, "TxtboxOri", "Textbox.Origin", CB1IM[CBData1.Data.CheckBoxData.Drawings], CB1IM.TextboxOrigin.ToString(), CB2IM.TextboxOrigin.ToString());
                                }
                                // The pair's text content is compared into Entitis26DataRes.
                                CompairTextEnt25Ent26(CB1IM, CB2IM, CheckBoxData_CompairResult.Entitis26DataRes, CBCompairSettings_Obj);
                            }
                            FoundCB1EntName_26 = true;
                            // Removing the matched entity from CB2_forc and breaking leaves only
                            // unmatched type-26 entities for the leftover loop.
                            CB2_forc.Remove(CB2I);
                            break;
                        }
                    }               

                    // Unmatched CB1 entities are reported only when they have Status "3" and a
                    // non-blank ViewDependent.
                    if ((FoundCB1EntName_26 == false) && (TextCompairEqual(CB1IM.Status, "3") & (!TextCompairEqual(CB1IM.ViewDependent, ""))))
                    {
                        CheckBoxData_CompairResult_EntisRes_26.ResultMsgDetailedListAddRefValueNotFound(CBData1, SectionSub, item_c1.NamePrint, "", VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_ERR);
                    }
                }
                foreach (var item_v in CB2_forc)
                {
                CB2I = item_v;
                Data_cls.Entity_Type26 CB2IM = (Data_cls.Entity_Type26)CB2I;

                    // Leftover CB2 type-26 entities are reported under the same Status and
                    // ViewDependent rule.
                    if (TextCompairEqual(CB2IM.Status, "3") & (!TextCompairEqual(CB2IM.ViewDependent, "")))
                    {
                        CheckBoxData_CompairResult_EntisRes_26.ResultMsgDetailedListAddRefValueNotFound(CBData2, SectionSub, item_v.NamePrint, "", VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_ERR);
                    }
                }
                CheckBoxData_CompairResult_EntisRes_26 = null;
            }
            else
            {
               CheckBoxData_CompairResult.Entitis26DataRes.ResetToDefaultValue("not.Proc");
            }
            #endregion

            #endregion

            #region "Performance"
            // The performance result always gets both data sets and the PF section, even when
            // PerfDataEvaluate is off and nothing else is added.
            Tools_cls.CompairResult_cls CheckBoxData_CompairResult_PerformanceRes = CheckBoxData_CompairResult.PerformanceRes;
            CheckBoxData_CompairResult_PerformanceRes.CBData1 = CBData1;
            CheckBoxData_CompairResult_PerformanceRes.CBData2 = CBData2;
            CheckBoxData_CompairResult_PerformanceRes.SectionSub = Tools_cls.CheckBoxSections.PF;

            if (CBCompairSettings_Obj.PerfDataEvaluate)
            {
                double CB2_1_factor;
                CB2_1_factor = 0d;

                // The factor is computed only when both load durations exceed one second, so a
                // duration of exactly one second on either side counts as too short. This also
                // keeps the divisor's ticks above zero.
                if ((CBData1.Data.RunData.LoadPartDurationTimeSpan.TotalSeconds > 1) & (CBData2.Data.RunData.LoadPartDurationTimeSpan.TotalSeconds > 1))
                {
                    // The factor is CB2's load ticks divided by CB1's. For example, CB1 at 10 s
                    // and CB2 at 13 s give 1.3, a warning, and CB2 at 8 s gives 0.8, improved. Any
                    // value from 1.0 to 1.2 inclusive is plain OK.
                    CB2_1_factor = (double)CBData2.Data.RunData.LoadPartDurationTimeSpan.Ticks / CBData1.Data.RunData.LoadPartDurationTimeSpan.Ticks;
                    // The description shows the factor to one decimal, then each side's short
                    // version text with its load duration, with the square brackets removed.
                    string CB2_1_factor_Desc = $"[{CB2_1_factor.ToString("0.0")}] {CBData2.Data.NxData.NXVerPrintShort}:[{VALSALOR.Tools.JF_Time_cls.DurationOfTimeSpann_toStr(CBData2.Data.RunData.LoadPartDurationTimeSpan, 0, "0.00", "(", ")").Replace("[", "").Replace("]", "")}]/{CBData1.Data.NxData.NXVerPrintShort}:[{VALSALOR.Tools.JF_Time_cls.DurationOfTimeSpann_toStr(CBData1.Data.RunData.LoadPartDurationTimeSpan, 0, "0.00", "(", ")").Replace("[", "").Replace("]", "")}]";

                    if (CB2_1_factor > 1.2)
                    {

                        // warning
                        CheckBoxData_CompairResult_PerformanceRes["(PerfDif.LoadPart.Factor:" + CB2_1_factor] = true;
                        // Besides the indexer entry set just above, whose key contains the factor,
                        // a warning adds a line and sets ResultMsgShort to "WRN". The improved and
                        // OK branches leave ResultMsgShort unchanged.
                        CheckBoxData_CompairResult_PerformanceRes.ResultMsgDetailedListAdd("PerfDif.LoadPart.Factor>1.2 Warning:" + CB2_1_factor_Desc, "\r\n");
                        CheckBoxData_CompairResult_PerformanceRes.ResultMsgShort = "WRN";
                    }
                    else if (CB2_1_factor <1d)
                    {
                        // improved
                        CheckBoxData_CompairResult_PerformanceRes.ResultMsgDetailedListAdd("PerfDif.LoadPart.Factor Ok:Improved:" + CB2_1_factor_Desc, "\r\n");
                    }
                    else 
                    { 
                        CheckBoxData_CompairResult_PerformanceRes.ResultMsgDetailedListAdd("PerfDif.LoadPart.Factor Ok:" + CB2_1_factor_Desc, "\r\n");
                    }
                }
                else
                {
                    // Loads that are too short get ResultMsgShort "not.Cal" and an explanatory
                    // line instead of a factor.
                    CheckBoxData_CompairResult_PerformanceRes.ResultMsgShort = "not.Cal";
                    CheckBoxData_CompairResult_PerformanceRes.ResultMsgDetailedListAdd($"PerfDif.LoadPart.Factor Not: calculated because 'load duration <1(sec)'", "\r\n");
                }

            }
            CheckBoxData_CompairResult_PerformanceRes = null; 
            #endregion


            #region "PartInf"
            // Part information runs on every call, with no settings switch. It scans each side's
            // bodies separately for non-positive density, without pairing them.
            Tools_cls.CompairResult_cls CheckBoxData_CompairResult_PartInfRes = CheckBoxData_CompairResult.PartInfRes;
            CheckBoxData_CompairResult_PartInfRes.SectionSub = Tools_cls.CheckBoxSections.PI;
            CheckBoxData_CompairResult_PartInfRes.CBData1 = CBData1;
            CheckBoxData_CompairResult_PartInfRes.CBData2 = CBData2;

            SectionSub = "PI";

            // errlevelTxt changes only the wording. Density_is_0_AsErr is also passed as the
            // hint's first argument.
            string errlevelTxt = "ERR";
            if (!CBCompairSettings_Obj.Density_is_0_AsErr)
            {
                errlevelTxt = "WRN";
            }
            foreach (Data_cls.Body CB1_Body in CBData1.Data.CheckBoxData.ModelData.ModelDataBase.Bodies)
            {
                // The test is Density <= 0, so negative values are flagged as well as zero. The
                // hint text names CBF1 and that side's version info, and HandlePrint identifies
                // the body.
                if (CB1_Body.Density <= 0)
                {
                    CheckBoxData_CompairResult_PartInfRes.ResultMsgDetailedListAddHint(CBCompairSettings_Obj.Density_is_0_AsErr, "MD:Density=0", "CBF1:" + CBData1.Data.CheckBoxData.PartHeader.NXPartHistoryOfCurProc.NxVersionInfo + " "+ CheckBoxData_CompairResult_PartInfRes.SectionSub.NameShort + ":"+ errlevelTxt + ":Density:0", CB1_Body.HandlePrint);                        
                }
            }
            foreach (Data_cls.Body CB2_Body in CBData2.Data.CheckBoxData.ModelData.ModelDataBase.Bodies)
            {
                if (CB2_Body.Density <= 0)
                {
                    // The same check is made for CB2's bodies, labelled CBF2.
                    CheckBoxData_CompairResult_PartInfRes.ResultMsgDetailedListAddHint(CBCompairSettings_Obj.Density_is_0_AsErr, "MD:Density=0", "CBF2:" + CBData2.Data.CheckBoxData.PartHeader.NXPartHistoryOfCurProc.NxVersionInfo + " " + CheckBoxData_CompairResult_PartInfRes.SectionSub.NameShort + ":" + errlevelTxt + ":Density:0", CB2_Body.HandlePrint);
                }
            }
            CheckBoxData_CompairResult_PartInfRes = null;
            #endregion

            // The returned object is the shared field itself, not a copy; the next Compair call
            // resets and refills it.
            return CheckBoxData_CompairResult;
        }

        // text compare: case insensitive, null counts as blank
        private static bool TextCompairEqual(string Value1, string Value2)
        {
            // Text mode compares with the current culture while ignoring case, so "abc" and "ABC"
            // are equal. StrComp returns 0 only for equal strings.
            return Microsoft.VisualBasic.Strings.StrComp(Value1, Value2, Microsoft.VisualBasic.CompareMethod.Text) == 0;
        }

    }
}
