/*
 * Compares two check-box data sets read from XML files, with helpers for loading settings, writing
 * the report and logging a performance line. A constructor first sets the static settings that all
 * instances share. Compair or CompairAndReturnResultString then derives the result file name,
 * reads both files into CbData1 and CbData2 and passes them to another Compair overload, whose
 * result replaces CheckBoxData_CompairResult. The write methods print that result to the file in
 * CompairEntireResultFile_DPNE and record the outcome in CB_ResultReportEntire_DoWrite_Result
 * instead of throwing. CompairTextEnt25Ent26 pairs the text blocks of two entities, using the
 * Res_Processed flags to report each block in at most one difference entry.
 */
#pragma warning disable 1591
namespace JobManager.CmdTools.CheckBox
{

using System;
using Strings = Microsoft.VisualBasic.Strings;

    public partial class Tools_cls
    {
        /// <summary>
        /// Created by every constructor; nothing else in this class reads it.
        /// </summary>
        private VALSALOR.Tools.JF_ObjectSerialization_cls JF_ObjectSerialization_Obj;
        /// <summary>
        /// Static, so every instance shares it; the constructor taking a CBConfig_Settings_cls
        /// overwrites it for all instances.
        /// </summary>
        private static CheckBoxConfigSettings.CBConfig_Settings_cls CBConfigSettings_Obj = null;
        /// <summary>
        /// Static and shared by every instance; the settings-file and settings-object constructors
        /// replace it, so the most recently built instance decides the settings all others see.
        /// CompairTextEnt25Ent26 reads it for its debug switch.
        /// </summary>
        public static Settings_cls CBCompairSettings_Obj = new Settings_cls();
        /// <summary>
        /// Static report settings; only the constructors that take a CBReportSettings_cls assign
        /// it, so it stays null until one of them runs.
        /// </summary>
        public static CBReportSettings_cls CBReportSettings_Obj;
        /// <summary>
        /// Holds the first and second data sets; the string Compair overloads refill them from the
        /// two input files before every comparison.
        /// </summary>
        public Data_cls CbData1;
        public Data_cls CbData2;
        private string _CBCompairSettings_DPNE;
        /// <summary>
        /// Result of the last comparison; starts as an empty object from the constructor, and a
        /// failed read or caught exception writes into whichever object it holds at that time.
        /// </summary>
        private CheckBoxData_CompairResultEntire_cls _CheckBoxData_CompairResult;
        public const string Ent25 = "25";
        public const string Ent26 = "26";
        private string _CompairEntireResultFile_DPNE;
        /// <summary>
        /// Shared outcome record for the report writers and the Compair entry points, which reset
        /// it to "CBC-File written:NO" before each run.
        /// </summary>
        private VALSALOR.Tools.JF_Return_cls _CB_ResultReportEntire_DoWrite_Result;
        private bool DebugOn;

        /// <summary>
        /// Compares the texts of two entities and adds each difference to Entity_2526_DataRes_p;
        /// leading/trailing-zero findings may go to this.CheckBoxData_CompairResult.PartInfRes
        /// instead. Res_Processed flags are set on the blocks but never cleared here, so a second
        /// call with the same blocks finds them already processed and reports nothing for them.
        /// </summary>
        public void CompairTextEnt25Ent26(Data_cls.Entity_Type26 e1_2526_p, Data_cls.Entity_Type26 e2_2526_p, CompairResult_cls Entity_2526_DataRes_p, Settings_cls CBCompairSettings_Obj_p)
        {
            // Sets static TextInfo_cls fields before any block comparison in this call, so code
            // reading them sees this call's settings; other callers share these statics.
            Data_cls.TextInfo_cls.TextCompairMethode = CBCompairSettings_Obj_p.Entity_Type25_TextCompairMethod;
            Data_cls.TextInfo_cls.CBCompairSettings_Obj = CBCompairSettings_Obj_p;

            // Displayed texts are compared only when both entities have them; if either lacks
            // them, the per-block text passes below run instead. Both sides are evaluated because
            // of the non-short-circuit &.
            if (e1_2526_p.DisplayedTexts.DisplayedTextHasValues & e2_2526_p.DisplayedTexts.DisplayedTextHasValues)
            {
                // check values first
                if (Strings.StrComp(e1_2526_p.DisplayedTexts.DisplayedTextValues, e2_2526_p.DisplayedTexts.DisplayedTextValues, Microsoft.VisualBasic.CompareMethod.Text) != 0)
                {
                    // StrComp with CompareMethod.Text ignores case, so "ABC" and "abc" produce no
                    // entry; any other difference is reported with the severity from
                    // Entity_Type25_TextValueDiffEsimated_As.
                    Entity_2526_DataRes_p.ResultMsgDetailedListAddValueDif(CBCompairSettings_Obj_p.Entity_Type25_TextValueDiffEsimated_As, "Txt.ValChanged", "DisplayedText Values changed.", string.Format("{0}", e1_2526_p[CbData1.Data.CheckBoxData.Drawings]), string.Format("DisplayedText:[{0}]", e1_2526_p.DisplayedTexts.DisplayedTextValues), string.Format("DisplayedText:[{0}]", e2_2526_p.DisplayedTexts.DisplayedTextValues));
                }
            }
            else
            {
                // First pass: pairs each first-side block with the first unprocessed second-side
                // block that == accepts, marking both processed whether or not a finding follows.
                foreach (Data_cls.TextInfo_cls e1_2526_Text in e1_2526_p.TextInfoBlocks)
                {
                    foreach (Data_cls.TextInfo_cls e2_2526_Text in e2_2526_p.TextInfoBlocks)
                    {
                        if (!e2_2526_Text.Texts.Res_Processed & e1_2526_Text == e2_2526_Text)
                        {
                            e1_2526_Text.Texts.Res_Processed = true;
                            e2_2526_Text.Texts.Res_Processed = true;
                            // A pair that == accepts but whose original XML text differs is
                            // reported as a leading/trailing-zero finding, unless either block was
                            // changed by ref-id replacement.
                            if (Strings.StrComp(e1_2526_Text.Texts.TextValuesOrig_Xml_as_String(), e2_2526_Text.Texts.TextValuesOrig_Xml_as_String(), Microsoft.VisualBasic.CompareMethod.Text) != 0 & !(e1_2526_Text.Texts.TextChangedByReplaceRefId | e2_2526_Text.Texts.TextChangedByReplaceRefId))
                            {
                                // Column width for both detail lines: the longer original string
                                // plus 3. For originals "0.50" and "0.5" this gives 7, while the
                                // bracketed texts "[0.50]" and "[0.5]" are 6 and 5 characters
                                // long.
                                int MaxLenOrigText_l = Math.Max(e1_2526_Text.Texts.TextValuesOrig_Xml_as_String().Length, e2_2526_Text.Texts.TextValuesOrig_Xml_as_String().Length) + 3;
                                // A setting of DiffReport_NO suppresses the finding; the pair
                                // stays marked processed, so the later passes skip it too.
                                if ((CBCompairSettings_Obj_p.Entity_Type25_TextCompairMethod_RemoveLeadingTrailingZeros != VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_NO))
                                {
                                    bool ShowOnlyAsInfo = false;
                                    // ShowOnlyAsInfo is set to true for DiffReport_as_WRN and then
                                    // reset to false by the next switch. It therefore always
                                    // reaches the call below as false.
                                    switch (CBCompairSettings_Obj_p.Entity_Type25_TextCompairMethod_RemoveLeadingTrailingZeros)
                                    {
                                        case VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_WRN:
                                            {
                                                ShowOnlyAsInfo = true;
                                                break;
                                            }
                                    }
                                    switch (CBCompairSettings_Obj_p.Entity_Type25_TextCompairMethod_RemoveLeadingTrailingZeros)
                                    {
                                        case VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_WRN:
                                            {
                                                ShowOnlyAsInfo = false;
                                                break;
                                            }
                                    }
                                    // The chosen compare method decides where the finding goes:
                                    // with RemoveLeadingTrailingZeros it goes to the part result
                                    // of this instance, otherwise to the entity result passed in.
                                    switch (CBCompairSettings_Obj_p.Entity_Type25_TextCompairMethod)
                                    {
                                        case Settings_cls.TextCompairMethod_enum.RemoveLeadingTrailingZeros:
                                            {
                                                // Each detail line shows the padded original text,
                                                // the cleaned-up text used for comparing, and the
                                                // full original texts for printing.
                                                this.CheckBoxData_CompairResult.PartInfRes.ResultMsgDetailedListAddValueDif(ShowOnlyAsInfo, "Txt.LTZ", "Leading or Trailing Zeros in TextBlock found!"
                                                , string.Format("{0}", e1_2526_p[CbData1.Data.CheckBoxData.Drawings], e1_2526_Text.TextsInfoPropertys_as_string(), e1_2526_p.Origin.ToString(), e1_2526_Text.Texts.TextValues_OrigXml_as_String_forPrint())
                                                , string.Format("Text:{0}-> CleandUp LT.Zeros:[{1}] */* Original entire Texts:[{2}]", VALSALOR.Tools.JF_ToolsString.StringPadRight("[" + e1_2526_Text.Texts.TextValuesOrig_Xml_as_String() + "]", MaxLenOrigText_l, ' ', "", '~'), e1_2526_Text.Texts.TextValues_forCompair_as_String, e1_2526_Text.Texts.TextValues_OrigXml_as_String_forPrint())
                                                , string.Format("Text:{0}-> CleandUp LT.Zeros:[{1}] */* Original entire Texts:[{2}]", VALSALOR.Tools.JF_ToolsString.StringPadRight("[" + e2_2526_Text.Texts.TextValuesOrig_Xml_as_String() + "]", MaxLenOrigText_l, ' ', "", '~'), e2_2526_Text.Texts.TextValues_forCompair_as_String, e2_2526_Text.Texts.TextValues_OrigXml_as_String_forPrint()));
                                                break;
                                            }

                                        // Any other compare method records the finding with the
                                        // severity from Entity_Type25_TextValueDiffEsimated_As.
                                        default:
                                            {
                                                Entity_2526_DataRes_p.ResultMsgDetailedListAddValueDif(CBCompairSettings_Obj_p.Entity_Type25_TextValueDiffEsimated_As, "Txt.LTZ", "Leading or Trailing Zeros in TextBlock found!"
                                                , string.Format("{0}", e1_2526_p[CbData1.Data.CheckBoxData.Drawings], e1_2526_Text.TextsInfoPropertys_as_string(), e1_2526_p.Origin.ToString(), e1_2526_Text.Texts.TextValues_OrigXml_as_String_forPrint())
                                                , string.Format("Text:{0}-> CleandUp LT.Zeros:[{1}] */* Original entire Texts:[{2}]", VALSALOR.Tools.JF_ToolsString.StringPadRight("[" + e1_2526_Text.Texts.TextValuesOrig_Xml_as_String() + "]", MaxLenOrigText_l, ' ', "", '~'), e1_2526_Text.Texts.TextValues_forCompair_as_String, e1_2526_Text.Texts.TextValues_OrigXml_as_String_forPrint())
                                                , string.Format("Text:{0}-> CleandUp LT.Zeros:[{1}] */* Original entire Texts:[{2}]", VALSALOR.Tools.JF_ToolsString.StringPadRight("[" + e2_2526_Text.Texts.TextValuesOrig_Xml_as_String() + "]", MaxLenOrigText_l, ' ', "", '~'), e2_2526_Text.Texts.TextValues_forCompair_as_String, e2_2526_Text.Texts.TextValues_OrigXml_as_String_forPrint()));
                                                break;
                                            }
                                    }
                                }
                            }
                            // Leaves the inner loop after the first match, so a first-side block
                            // pairs with at most one second-side block in this pass.
                            break;
                        }
                    }
                }

                // Second pass: a block still unpaired is matched to the first unprocessed block of
                // the same TextType, ignoring case. Once it is marked processed, the condition
                // fails for the remaining second-side blocks.
                foreach (Data_cls.TextInfo_cls e1_2526_Text in e1_2526_p.TextInfoBlocks)
                {
                    if ((!e1_2526_Text.Texts.Res_Processed))
                    {
                        foreach (Data_cls.TextInfo_cls e2_2526_Text in e2_2526_p.TextInfoBlocks)
                        {
                            if ((!e2_2526_Text.Texts.Res_Processed & !e1_2526_Text.Texts.Res_Processed && Strings.StrComp(e1_2526_Text.TextType, e2_2526_Text.TextType, Microsoft.VisualBasic.CompareMethod.Text) == 0))
                            {
                                int MaxLenOrigText_l = Math.Max(e1_2526_Text.Texts.TextValuesOrig_Xml_as_String().Length, e2_2526_Text.Texts.TextValuesOrig_Xml_as_String().Length) + 3;
                                e1_2526_Text.Texts.Res_Processed = true;
                                e2_2526_Text.Texts.Res_Processed = true;
                                // Blocks of the same type that == still accepts give no entry
                                // here; this happens when the equal block on the other side was
                                // already taken in the first pass.
                                if (e1_2526_Text != e2_2526_Text)
                                {
                                    Entity_2526_DataRes_p.ResultMsgDetailedListAddValueDif(CBCompairSettings_Obj_p.Entity_Type25_TextValueDiffEsimated_As, "Txt.ValChanged", "Text Values changed.", string.Format("{0}", e1_2526_p[CbData1.Data.CheckBoxData.Drawings], e1_2526_Text.TextsInfoPropertys_as_string(), e1_2526_p.Origin.ToString(), e1_2526_Text.Texts.TextValues_OrigXml_as_String_forPrint())
                                    , string.Format("Original Text:{0}-> */* Entire Texts:[{1}]", VALSALOR.Tools.JF_ToolsString.StringPadRight("[" + e1_2526_Text.Texts.TextValuesOrig_Xml_as_String() + "]", MaxLenOrigText_l, ' ', "", '~'), e1_2526_Text.Texts.TextValues_OrigXml_as_String_forPrint())
                                    , string.Format("Original Text:{0}-> */* Entire Texts:[{1}]", VALSALOR.Tools.JF_ToolsString.StringPadRight("[" + e2_2526_Text.Texts.TextValuesOrig_Xml_as_String() + "]", MaxLenOrigText_l, ' ', "", '~'), e2_2526_Text.Texts.TextValues_OrigXml_as_String_forPrint()));
                                }
                            }
                        }
                    }
                }

                // Third pass: every first-side block still unprocessed has no partner, and its
                // text goes in the first column with " " as the second.
                foreach (Data_cls.TextInfo_cls e1_2526_Text in e1_2526_p.TextInfoBlocks)
                {
                    if ((!e1_2526_Text.Texts.Res_Processed))
                    {
                        e1_2526_Text.Texts.Res_Processed = true;
                        Entity_2526_DataRes_p.ResultMsgDetailedListAddValueDif(CBCompairSettings_Obj_p.Entity_Type25_TextValueDiffEsimated_As, "Txt.NotMatched", "Text Values Not Matched.", string.Format("{0}", e1_2526_p[CbData1.Data.CheckBoxData.Drawings]), string.Format("Texts:[{0}]", e1_2526_Text.Texts.TextValues_OrigXml_as_String_forPrint()), " ");
                    }
                }

                // Fourth pass: the same for leftover second-side blocks, whose text goes in the
                // second column.
                foreach (Data_cls.TextInfo_cls e2_2526_Text in e2_2526_p.TextInfoBlocks)
                {
                    if ((!e2_2526_Text.Texts.Res_Processed))
                    {
                        e2_2526_Text.Texts.Res_Processed = true;
                        Entity_2526_DataRes_p.ResultMsgDetailedListAddValueDif(CBCompairSettings_Obj_p.Entity_Type25_TextValueDiffEsimated_As, "Txt.NotMatched", "Text Values Not Matched.", string.Format("{0}", e2_2526_p[CbData1.Data.CheckBoxData.Drawings]), " ", string.Format("Texts:[{0}]", e2_2526_Text.Texts.TextValues_OrigXml_as_String_forPrint()));
                    }
                }

                // Reads the static settings object, not the parameter, so these parsing hints
                // follow whatever settings a constructor last stored.
                if (CBCompairSettings_Obj.DebugDetailsToCheckBoxCompairReport)
                {
                    foreach (Data_cls.TextInfo_cls e1_TextInf in e1_2526_p.TextInfoBlocks)
                    {
                        if (Strings.StrComp(e1_TextInf.Texts.TextParsingProcessInfos_as_String, "", Microsoft.VisualBasic.CompareMethod.Text) != 0)
                        {
                            // Each non-empty parsing-info string becomes a hint prefixed with the
                            // NxVersionInfo of its own data set; the second side below uses
                            // CbData2.
                            Entity_2526_DataRes_p.ResultMsgDetailedListAddHint(false, "Txt.Parsing.Info", e1_2526_p.NamePrint, CbData1.Data.CheckBoxData.PartHeader.NXPartHistoryOfCurProc.NxVersionInfo + ": " + e1_TextInf.Texts.TextParsingProcessInfos_as_String);
                        }
                    }

                    foreach (Data_cls.TextInfo_cls e2_TextInf in e2_2526_p.TextInfoBlocks)
                    {
                        if (Strings.StrComp(e2_TextInf.Texts.TextParsingProcessInfos_as_String, "", Microsoft.VisualBasic.CompareMethod.Text) != 0)
                        {
                            Entity_2526_DataRes_p.ResultMsgDetailedListAddHint(false, "Txt.Parsing.Info", e2_2526_p.NamePrint, CbData2.Data.CheckBoxData.PartHeader.NXPartHistoryOfCurProc.NxVersionInfo + ": " + e2_TextInf.Texts.TextParsingProcessInfos_as_String);
                        }
                    }
                }

            }

        }

        /// <summary>
        /// Stores only the static config settings; the shared compare and report settings keep
        /// whatever values they already had.
        /// </summary>
        public Tools_cls(CheckBoxConfigSettings.CBConfig_Settings_cls CBConfig_Settings_Obj_p)
        {
            this.JF_ObjectSerialization_Obj = new VALSALOR.Tools.JF_ObjectSerialization_cls();
            this.CbData1 = new Data_cls();
            this.CbData2 = new Data_cls();
            this._CheckBoxData_CompairResult = new CheckBoxData_CompairResultEntire_cls();
            this.CB_ResultReportEntire_DoWrite_Result = new VALSALOR.Tools.JF_Return_cls(false);
            this.DebugOn = false;
            CBConfigSettings_Obj = CBConfig_Settings_Obj_p;
        }

        /// <summary>
        /// Reads the compare settings from the given XML file into the static field, so this
        /// affects every instance.
        /// </summary>
        public Tools_cls(string CBCompareSettings_DPNE_p)
        {
            this.JF_ObjectSerialization_Obj = new VALSALOR.Tools.JF_ObjectSerialization_cls();
            this.CbData1 = new Data_cls();
            this.CbData2 = new Data_cls();
            this._CheckBoxData_CompairResult = new CheckBoxData_CompairResultEntire_cls();
            this.CB_ResultReportEntire_DoWrite_Result = new VALSALOR.Tools.JF_Return_cls(false);
            this.DebugOn = false;
            this.CBCompairSettings_DPNE = CBCompareSettings_DPNE_p;
            VALSALOR.Tools.JF_Return_cls JF_Return_dummy = null;
            // A null result object tells Settings_Obj_ReadFromXML not to copy the serializer's
            // return values, so read problems are not recorded here.
            CBCompairSettings_Obj = Settings_Obj_ReadFromXML(this.CBCompairSettings_DPNE, ref JF_Return_dummy);
        }

        /// <summary>
        /// Takes ready-made settings objects and stores both in the static fields shared by all
        /// instances.
        /// </summary>
        public Tools_cls(Settings_cls CBSettings_Obj_p, CBReportSettings_cls CBReportSettings_Obj_p)
        {
            this.JF_ObjectSerialization_Obj = new VALSALOR.Tools.JF_ObjectSerialization_cls();
            this.CbData1 = new Data_cls();
            this.CbData2 = new Data_cls();
            this._CheckBoxData_CompairResult = new CheckBoxData_CompairResultEntire_cls();
            this.CB_ResultReportEntire_DoWrite_Result = new VALSALOR.Tools.JF_Return_cls(false);
            this.DebugOn = false;
            CBCompairSettings_Obj = CBSettings_Obj_p;
            CBReportSettings_Obj = CBReportSettings_Obj_p;
        }

        /// <summary>
        /// Runs the settings-file constructor first, then sets the static report settings.
        /// </summary>
        public Tools_cls(string CBSettings_DPNE_p, CBReportSettings_cls CBSettingsReport_Obj_p, string versionStamp_p = "")
            : this(CBSettings_DPNE_p)
        {
            CBReportSettings_Obj = CBSettingsReport_Obj_p;

        }

        public string CBCompairSettings_DPNE
        {
            get
            {
                return this._CBCompairSettings_DPNE;
            }
            set
            {
                this._CBCompairSettings_DPNE = value;
            }
        }

        /// <summary>
        /// Deserializes the settings file, runs CheckUpdateAndStandards on the result and records
        /// the source path on it. Result_Obj_r receives the serializer's ReturnValues only if the
        /// caller passed a non-null object.
        /// </summary>
        public static Settings_cls Settings_Obj_ReadFromXML(string CBCompairSettings_DPNE_p, [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue(null)] ref VALSALOR.Tools.JF_Return_cls Result_Obj_r)
        {
            Settings_cls Settings_Obj_l = new Settings_cls();
            VALSALOR.Tools.JF_ObjectSerialization_cls JF_ObjSer_l = new VALSALOR.Tools.JF_ObjectSerialization_cls();
            Settings_Obj_l = JF_ObjSer_l.ReadFromXML_DPNE<Settings_cls>(CBCompairSettings_DPNE_p);
            Settings_Obj_l.CheckUpdateAndStandards();
            Settings_Obj_l.zzCBCompareSettingsFile_DPNE_lp = CBCompairSettings_DPNE_p;
            // With a null Result_Obj_r the serializer's return values are dropped; callers wanting
            // them must pass an existing object.
            if ((Result_Obj_r != null))
            {
                Result_Obj_r = JF_ObjSer_l.ReturnValues;
            }

            return Settings_Obj_l;
        }

        public CheckBoxData_CompairResultEntire_cls CheckBoxData_CompairResult
        {
            get
            {
                return _CheckBoxData_CompairResult;
            }
            set
            {
                _CheckBoxData_CompairResult = value;
            }
        }

        /// <summary>
        /// Path of the difference report; the string Compair overloads set it before reading the
        /// files, so it is set even when a read fails.
        /// </summary>
        public string CompairEntireResultFile_DPNE
        {
            get
            {
                return this._CompairEntireResultFile_DPNE;
            }
            set
            {
                this._CompairEntireResultFile_DPNE = value;
            }
        }

        /// <summary>
        /// Marked obsolete; the attribute's message directs callers to another tool.
        /// </summary>
        [Obsolete("Methode ist veraltet bitte JC.cmd.Tools verwenden: 2.1051;10.06.2012;A.Dev")]
        public VALSALOR.Tools.JF_Return_cls PDMPerfWrite(string CB_DataFile1_DPNE_p, string PDMPerf_DPNE_p)
        {
            Data_cls CB_Data1_Obj = new Data_cls();
            VALSALOR.Tools.JF_Return_cls JF_Return_Obj = new VALSALOR.Tools.JF_Return_cls();
            VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls JF_File_PerfObj = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(PDMPerf_DPNE_p);
            try
            {
                CB_Data1_Obj.ReadFromXMLFile(CB_DataFile1_DPNE_p);


                if (JF_File_PerfObj.FileDef.File_Exists == false)
                {
                    // The header row is written only when the performance file does not yet exist,
                    // so an existing file keeps its header.
                    JF_File_PerfObj.ListOfString_AddString("MessungNr;Datum;Zeit;Users;LoadUpdCpuReal;LoadUpdCpu;TotalReal;UGMGRReal;PDIReal;SQLReal");
                }

                // Builds one row of ten semicolon-separated fields: a fixed "1", the end date as
                // dd.MM.yyyy, the end time as HH:mm:ss, "0", the run duration in seconds, and "-1"
                // in the last five fields.
                JF_File_PerfObj.ListOfString_AddString(string.Format("{0};{1};{2};{3};{4};{5};{6};{7};{8};{9}", "1", CB_Data1_Obj.Data.RunDataPerformance.EndDateTime_AsDateTime.ToString("dd.MM.yyyy"), CB_Data1_Obj.Data.RunDataPerformance.EndDateTime_AsDateTime.ToString("HH:mm:ss"), "0", CB_Data1_Obj.Data.RunDataPerformance.DurationTimeSpan.TotalSeconds.ToString(), "-1", "-1", "-1", "-1", "-1"));
                JF_File_PerfObj.FileWriteAllText(true);
                JF_File_PerfObj = null;
            }
            catch (Exception ex)
            {
                // Failures are not rethrown; the caller must check Ex on the returned object.
                JF_Return_Obj.Ex = ex;
            }

            return JF_Return_Obj;
        }
        /// <summary>
        /// Writes the report to the path set by the last Compair call; CompairEntireResultFile_DPNE
        /// is null before any such call.
        /// </summary>
        public void CB_ResultReportEntire_DoWrite_To_CompairEntireResultFile_DPNE()
        {
            this.CB_ResultReportEntire_DoWrite_ToResultFile_DPNE(this.CompairEntireResultFile_DPNE);
        }
        public VALSALOR.Tools.JF_Return_cls CB_ResultReportEntire_DoWrite_Result
        {
            get
            {
                return _CB_ResultReportEntire_DoWrite_Result;
            }
            set
            {
                _CB_ResultReportEntire_DoWrite_Result = value;
            }
        }

        /// <summary>
        /// Writes the printed report of CheckBoxData_CompairResult to the given path and reports
        /// through CB_ResultReportEntire_DoWrite_Result rather than a return value or exception.
        /// </summary>
        public void CB_ResultReportEntire_DoWrite_ToResultFile_DPNE(string CBC_ResultFile_DPNE_p)
        {
            try
            {
                // A missing result, missing EntireResultData or null printed report sets ErrMsg
                // and an empty ReturnString, and writes no file.
                if (this.CheckBoxData_CompairResult == null)
                {
                    this.CB_ResultReportEntire_DoWrite_Result.ErrMsg = "Me.CheckBoxData_CompairResult Is Nothing";
                    this.CB_ResultReportEntire_DoWrite_Result.ReturnString = "";
                }
                else
                if (CheckBoxData_CompairResult.EntireResultData == null)
                {
                    this.CB_ResultReportEntire_DoWrite_Result.ErrMsg = "Me.CheckBoxData_CompairResult.EntireResultData Is Nothing";
                    this.CB_ResultReportEntire_DoWrite_Result.ReturnString = "";
                }
                else
                    if (CheckBoxData_CompairResult.EntireResultData.ResultReportEntire_Print() == null)
                {
                    this.CB_ResultReportEntire_DoWrite_Result.ErrMsg = "Me.CheckBoxData_CompairResult.EntireResultData.ResultReportEntire_Print Is Nothing";
                    this.CB_ResultReportEntire_DoWrite_Result.ReturnString = "";
                }
                else
                {               
                    // The report is printed a second time for writing, overwrites any existing
                    // file and is encoded as ASCII, so characters outside ASCII are written as
                    // '?'.
                    JobManager.CmdTools.My.MyProject.Computer.FileSystem.WriteAllText(CBC_ResultFile_DPNE_p, CheckBoxData_CompairResult.EntireResultData.ResultReportEntire_Print(), false, System.Text.Encoding.ASCII);
                    this.CB_ResultReportEntire_DoWrite_Result.ResetResultValuesToOk();
                    this.CB_ResultReportEntire_DoWrite_Result.ResultMsg = "OK";
                    // On success ReturnString carries the written path, so callers can use it to
                    // tell success from the empty string set on failure.
                    this.CB_ResultReportEntire_DoWrite_Result.ReturnString = CBC_ResultFile_DPNE_p;
                }
            }
            catch (Exception ex_l)
            {
                // Any exception, for example from the file write, is stored along with a formatted
                // message naming the target path.
                this.CB_ResultReportEntire_DoWrite_Result.Ex = ex_l;
                this.CB_ResultReportEntire_DoWrite_Result.ResultMsg = VALSALOR.Tools.JF_ErrHandler_cls.MyAppl_ExToStr(VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex_l, string.Format("Write CBC Results to:{0}", CBC_ResultFile_DPNE_p));
                this.CB_ResultReportEntire_DoWrite_Result.ReturnString = "";
            }
        }

        /// <summary>
        /// Reads every .xml file in the top level of a fixed folder with one Data_cls; only the
        /// last file's read result is returned, and with no files a fresh JF_Return_cls comes back.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls Debug_test()
        {
            VALSALOR.Tools.JF_Return_cls JF_Return_Obj = new VALSALOR.Tools.JF_Return_cls();
            Data_cls CB_Data_Obj = new Data_cls();
            System.Collections.ObjectModel.ReadOnlyCollection<string> files = VALSALOR.Tools.JF_ToolsFile.FileFindAllFilesInSubDir(@"V:\CustomersDataL\SampleCustomer\2017-12-12-ExampleData", "*.xml", Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);
            foreach (string file in files)
            {
                JF_Return_Obj = CB_Data_Obj.ReadFromXMLFile(file);
            }

            return JF_Return_Obj;
        }

        /// <summary>
        /// Reads both XML files, compares them and optionally writes the difference report; returns
        /// the result object even on failure, with errors stored in it.
        /// </summary>
        public CheckBoxData_CompairResultEntire_cls Compair(string CB_DataFile1_DPNE_p, string CB_DataFile2_DPNE_p, bool CB_ResultReportEntire_DoWrite_p, [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue(null)] ref VALSALOR.PlmJobManager.JobServer.CheckBoxDataCollection_cls CheckBoxDataColl_obj_p, CheckBoxConfigSettings.CBConfig_Settings_cls CBConfig_Settings_obj_p = null)
        {
            try
            {
                this.CB_ResultReportEntire_DoWrite_Result.ReturnBol = false;
                this.CB_ResultReportEntire_DoWrite_Result.ResultMsg = "CBC-File written:NO";
                // The compared number is the text after the last underscore in the first file's
                // name. "Part_0042" gives "_0042", trimmed to "0042"; a name with no underscore is
                // used whole.
                string CBC_ResultFileComparedNo_l = VALSALOR.Tools.JF_ToolsFile.ParsePath_N(CB_DataFile1_DPNE_p);
                if (CBC_ResultFileComparedNo_l.Contains("_"))
                {
                    CBC_ResultFileComparedNo_l = CBC_ResultFileComparedNo_l.Substring(CBC_ResultFileComparedNo_l.LastIndexOf('_')).Trim(new[] { '_' });
                }
                else
                {
                    CBC_ResultFileComparedNo_l = VALSALOR.Tools.JF_ToolsFile.ParsePath_N(CB_DataFile1_DPNE_p);
                }

                // The report lands next to the second file as its name, "_", the compared number
                // and "_CBDif.txt". For a second file named "Part_0043" and the number "0042" this
                // gives "Part_0043_0042_CBDif.txt".
                CompairEntireResultFile_DPNE = System.IO.Path.Combine(VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(CB_DataFile2_DPNE_p), VALSALOR.Tools.JF_ToolsFile.ParsePath_N(CB_DataFile2_DPNE_p) + "_" + CBC_ResultFileComparedNo_l) + "_CBDif.txt";

                // Both reads always run, so a failure in the first file does not stop the second
                // from being read and checked.
                this.CbData1.ReadFromXMLFile(CB_DataFile1_DPNE_p);
                this.CbData2.ReadFromXMLFile(CB_DataFile2_DPNE_p);

                if ((this.CbData1.ExecutingReturn.ResultIsEverythingOk & this.CbData2.ExecutingReturn.ResultIsEverythingOk))
                {
                    // The data-set overload builds a new result that replaces the instance's
                    // result; the report is written only when asked for.
                    this.CheckBoxData_CompairResult = this.Compair(CbData1, CbData2, ref CheckBoxDataColl_obj_p, CBConfig_Settings_obj_p);

                    if (CB_ResultReportEntire_DoWrite_p == true)
                    {
                        this.CB_ResultReportEntire_DoWrite_To_CompairEntireResultFile_DPNE();
                    }
                }
                else
                {
                    // Read failure: code CB-103 goes into the result object the instance already
                    // holds, whose detail list is appended to.
                    this.CheckBoxData_CompairResult.EntireResultData.ResultCode = "CB-103";
                    this.CheckBoxData_CompairResult.EntireResultData.ResultCodeBinary = CheckBoxSections.XmLFile.BinaryValue;
                    this.CheckBoxData_CompairResult.EntireResultData.ResultMsgShort = "Exception:[";
                    // If both reads failed, ExecutionReturn ends up holding the second file's
                    // return, because that assignment comes last.
                    if ((!this.CbData1.ExecutingReturn.ResultIsEverythingOk))
                    {
                        this.CheckBoxData_CompairResult.EntireResultData.ExecutionReturn = this.CbData1.ExecutingReturn;
                        this.CheckBoxData_CompairResult.EntireResultData.ResultMsgDetailedListAdd("CBData1:" + this.CbData1.ExecutingReturn.ResultMsgEvaluate, "\r\n");
                    }

                    if (!this.CbData2.ExecutingReturn.ResultIsEverythingOk)
                    {
                        this.CheckBoxData_CompairResult.EntireResultData.ExecutionReturn = CbData2.ExecutingReturn;
                        this.CheckBoxData_CompairResult.EntireResultData.ResultMsgDetailedListAdd("CBData2:" + this.CbData2.ExecutingReturn.ResultMsgEvaluate, "\r\n");
                        // Only the second file adds its exception message and file name to the
                        // short message; a first-file failure leaves just "Exception:[" and "']".
                        this.CheckBoxData_CompairResult.EntireResultData.ResultMsgShort += CbData2.ExecutingReturn.Ex.Message + " in:'" + VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(CbData2.XmlFile_DPNE);
                    }

                    this.CheckBoxData_CompairResult.EntireResultData.ResultMsgShort += "']";
                    if (CB_ResultReportEntire_DoWrite_p)
                    {
                        // On failure the written report holds only the detailed messages, at the
                        // same path a successful report would use.
                        JobManager.CmdTools.My.MyProject.Computer.FileSystem.WriteAllText(CompairEntireResultFile_DPNE, CheckBoxData_CompairResult.EntireResultData.ResultMsgDetailedListAsString, false, System.Text.Encoding.ASCII);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception is stored on the current result, which is returned as usual, so
                // callers must inspect ExecutionReturn.
                this.CheckBoxData_CompairResult.EntireResultData.ExecutionReturn.Ex = ex;
            }

            return CheckBoxData_CompairResult;
        }

        /// <summary>
        /// Same read and compare steps as Compair but writes no file; it returns the printed
        /// report, or the exception text if one was thrown.
        /// </summary>
        public string CompairAndReturnResultString(string CB_DataFile1_DPNE_p, string CB_DataFile2_DPNE_p, VALSALOR.PlmJobManager.JobServer.CheckBoxDataCollection_cls CheckBoxDataColl_obj_p = null, CheckBoxConfigSettings.CBConfig_Settings_cls CBConfig_Settings_obj_p = null)
        {
            try
            {
                this.CB_ResultReportEntire_DoWrite_Result.ReturnBol = false;
                this.CB_ResultReportEntire_DoWrite_Result.ResultMsg = "CBC-File written:NO";
                string CBC_ResultFileComparedNo_l = VALSALOR.Tools.JF_ToolsFile.ParsePath_N(CB_DataFile1_DPNE_p);
                if (CBC_ResultFileComparedNo_l.Contains("_"))
                {
                    CBC_ResultFileComparedNo_l = CBC_ResultFileComparedNo_l.Substring(CBC_ResultFileComparedNo_l.LastIndexOf('_')).Trim(new[] { '_' });
                }
                else
                {
                    CBC_ResultFileComparedNo_l = VALSALOR.Tools.JF_ToolsFile.ParsePath_N(CB_DataFile1_DPNE_p);
                }

                CompairEntireResultFile_DPNE = System.IO.Path.Combine(VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(CB_DataFile2_DPNE_p), VALSALOR.Tools.JF_ToolsFile.ParsePath_N(CB_DataFile2_DPNE_p) + "_" + CBC_ResultFileComparedNo_l) + "_CBDif.txt";

                this.CbData1.ReadFromXMLFile(CB_DataFile1_DPNE_p);
                this.CbData2.ReadFromXMLFile(CB_DataFile2_DPNE_p);

                if ((this.CbData1.ExecutingReturn.ResultIsEverythingOk & this.CbData2.ExecutingReturn.ResultIsEverythingOk))
                {
                    // The collection is a value parameter here and only passed by ref to the
                    // overload, so a reference replaced inside that overload does not reach the
                    // caller.
                    this.CheckBoxData_CompairResult = this.Compair(CbData1, CbData2, ref CheckBoxDataColl_obj_p, CBConfig_Settings_obj_p);
                }
                else
                {
                    // Failure handling matches the string Compair overload; the printed report
                    // returned below then contains these messages.
                    this.CheckBoxData_CompairResult.EntireResultData.ResultCode = "CB-103";
                    this.CheckBoxData_CompairResult.EntireResultData.ResultCodeBinary = CheckBoxSections.XmLFile.BinaryValue;
                    this.CheckBoxData_CompairResult.EntireResultData.ResultMsgShort = "Exception:[";
                    if ((!this.CbData1.ExecutingReturn.ResultIsEverythingOk))
                    {
                        this.CheckBoxData_CompairResult.EntireResultData.ExecutionReturn = this.CbData1.ExecutingReturn;
                        this.CheckBoxData_CompairResult.EntireResultData.ResultMsgDetailedListAdd("CBData1:" + this.CbData1.ExecutingReturn.ResultMsgEvaluate, "\r\n");
                    }

                    if (!this.CbData2.ExecutingReturn.ResultIsEverythingOk)
                    {
                        this.CheckBoxData_CompairResult.EntireResultData.ExecutionReturn = CbData2.ExecutingReturn;
                        this.CheckBoxData_CompairResult.EntireResultData.ResultMsgDetailedListAdd("CBData2:" + this.CbData2.ExecutingReturn.ResultMsgEvaluate, "\r\n");
                        this.CheckBoxData_CompairResult.EntireResultData.ResultMsgShort += CbData2.ExecutingReturn.Ex.Message + " in:'" + VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(CbData2.XmlFile_DPNE);
                    }

                    this.CheckBoxData_CompairResult.EntireResultData.ResultMsgShort += "']";
                }
            }
            catch (Exception ex)
            {
                // The exception is stored on the result and its full text returned instead of the
                // report.
                this.CheckBoxData_CompairResult.EntireResultData.ExecutionReturn.Ex = ex;
                return ex.ToString();
            }

            // On both success and read failure the caller receives the printed whole-result
            // report.
            return CheckBoxData_CompairResult.EntireResultData.ResultReportEntire_Print();
        }
    }
}
#pragma warning restore 1591
