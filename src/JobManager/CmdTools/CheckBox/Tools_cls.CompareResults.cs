/*
 * Collects per-section comparison results for two extracted data sets (CBData1, CBData2) and folds
 * them into one combined result. Section_cls describes a checkbox section by short name, full name
 * and binary value. CompairResult_cls holds one section's result code, binary code, short message,
 * extended data and message lists, and CompairResultASD_cls adds two assembly-specific flags.
 * CheckBoxData_CompairResultEntire_cls owns one result object per section. Callers bind the two
 * data sets with ResetToDefaultValue, fill the section results, then read EntireResultData, which
 * evaluates lazily. The shared setting Tools_cls.CBCompairSettings_Obj.PerfDataEvaluate decides
 * whether the performance section counts toward the combined messages, flags and codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using System.Data.OleDb;



namespace JobManager.CmdTools.CheckBox
{
    public partial class Tools_cls
    {
        public partial class CheckBoxSections
        {
            public partial class Section_cls
            {
                /// <summary>
                /// Copies the three values as given, with no checks. A null name is kept, and
                /// string.Format later prints it as empty text.
                /// </summary>
                public Section_cls(string NameShort_p, string NameFull_p, int BinaryValue_p)
                {
                    NameShort = NameShort_p;
                    NameFull = NameFull_p;
                    BinaryValue = BinaryValue_p;
                }

                public string NameShort
                {
                    get { return _NameShort; }
                    set { _NameShort = value; }
                }

                public string NameFull
                {
                    get { return _NameFull; }
                    set { _NameFull = value; }
                }

                public int BinaryValue
                {
                    get { return _BinaryValue; }
                    set { _BinaryValue = value; }
                }

                /// <summary>
                /// For example, ("MD", "Model", 4) formats as "MD: 'Model' BinVal:4".
                /// </summary>
                public override string ToString()
                {
                    return string.Format("{0}: '{1}' BinVal:{2}", NameShort, NameFull, BinaryValue);
                }
            }
        }

        /// <summary>
        /// Owns one result object per checkbox section plus a combined result. The combined result
        /// is rebuilt from the section results on demand, so the section objects must be filled
        /// before EntireResultData is read.
        /// </summary>
        public class CheckBoxData_CompairResultEntire_cls
        {
            #region Private Variables
            /// <summary>
            /// This is the combined result behind EntireResultData. Its ResultEvalDone flag tells
            /// the getter whether EntireResultDoEvaluate still has to run.
            /// </summary>
            Tools_cls.CompairResEntire_cls EntireResultData_lp;
            #endregion

            /// <summary>
            /// Every section object must exist before ResetToDefaultValue runs, because that method
            /// dereferences each one without a null check.
            /// </summary>
            public CheckBoxData_CompairResultEntire_cls()
            {
                EntireResultData_lp = new Tools_cls.CompairResEntire_cls();

                this.PartHeaderRes = new Tools_cls.CompairPartHeader_cls();
                this.PerformanceRes = new Tools_cls.CompairResult_cls(Tools_cls.CheckBoxSections.PF);
                this.ModelDataRes = new Tools_cls.CompairResult_cls(Tools_cls.CheckBoxSections.MD);
                this.AssemblyDataRes = new Tools_cls.CompairResultASD_cls();
                this.DrawingsDataRes = new Tools_cls.CompairResult_cls(Tools_cls.CheckBoxSections.DR);
                this.DrawingsCompRes = new Tools_cls.CompairResult_cls(Tools_cls.CheckBoxSections.DC);
                this.Entitis25DataRes = new Tools_cls.CompairResult_cls(Tools_cls.CheckBoxSections.EN_25_DRF);
                this.Entitis26DataRes = new Tools_cls.CompairResult_cls(Tools_cls.CheckBoxSections.EN_26_DIM);
                this.PartInfRes = new Tools_cls.CompairResult_cls(Tools_cls.CheckBoxSections.PI);

                // Starts with both data references null. Until real data are bound through another
                // ResetToDefaultValue call, EntireResultDoEvaluate returns early and leaves the
                // combined result unevaluated.
                ResetToDefaultValue(null, null);
            }


            /// <summary>
            /// Clears every section result and binds it to the same two data sets, and also sets
            /// its SectionSub. Pass the two data sets being compared. Nulls are accepted but keep
            /// evaluation from running.
            /// </summary>
            public void ResetToDefaultValue(Data_cls CBData1, Data_cls CBData2)
            {
                Tools_cls.CompairPartHeader_cls partHeader = this.PartHeaderRes;
                partHeader.ResetToDefaultValue();
                partHeader.SectionSub = CheckBoxSections.PH;
                partHeader.CBData1 = CBData1;
                partHeader.CBData2 = CBData2;

                Tools_cls.CompairResult_cls modelData = this.ModelDataRes;
                modelData.ResetToDefaultValue();
                modelData.SectionSub = CheckBoxSections.MD;
                modelData.CBData1 = CBData1;
                modelData.CBData2 = CBData2;

                Tools_cls.CompairResultASD_cls assemblyData = this.AssemblyDataRes;
                // AssemblyDataRes is typed as CompairResultASD_cls, so this call runs the derived
                // reset and also clears SpecificRes.
                AssemblyDataRes.ResetToDefaultValue();
                assemblyData.SectionSub = CheckBoxSections.ASD;
                assemblyData.CBData1 = CBData1;
                assemblyData.CBData2 = CBData2;

                Tools_cls.CompairResult_cls drawingsData = this.DrawingsDataRes;
                DrawingsDataRes.ResetToDefaultValue();
                drawingsData.SectionSub = CheckBoxSections.DR;
                drawingsData.CBData1 = CBData1;
                drawingsData.CBData2 = CBData2;

                Tools_cls.CompairResult_cls entities25 = this.Entitis25DataRes;
                entities25.ResetToDefaultValue();
                entities25.SectionSub = CheckBoxSections.EN_25_DRF;
                entities25.CBData1 = CBData1;
                entities25.CBData2 = CBData2;

                Tools_cls.CompairResult_cls entities26 = this.Entitis26DataRes;
                entities26.ResetToDefaultValue();
                entities26.SectionSub = CheckBoxSections.EN_26_DIM;
                entities26.CBData1 = CBData1;
                entities26.CBData2 = CBData2;

                Tools_cls.CompairResult_cls drawingsComp = this.DrawingsCompRes;
                // Drawing comparison starts with the short message "not.Proc" instead of "OK", so
                // its part of the combined short message shows that text until the section is
                // filled.
                drawingsComp.ResetToDefaultValue("not.Proc");
                drawingsComp.SectionSub = CheckBoxSections.DC;
                drawingsComp.CBData1 = CBData1;
                drawingsComp.CBData2 = CBData2;

                Tools_cls.CompairResult_cls partInf = this.PartInfRes;
                // PerformanceRes is only reset here. Its SectionSub and its CBData1/CBData2 are
                // not assigned by this method.
                PerformanceRes.ResetToDefaultValue();
                partInf.ResetToDefaultValue();
                partInf.SectionSub = CheckBoxSections.PI;
                partInf.CBData1 = CBData1;
                partInf.CBData2 = CBData2;

                // The data references are assigned before the reset call, so whatever
                // CompairResEntire_cls.ResetToDefaultValue does runs with the new data already in
                // place.
                Tools_cls.CompairResEntire_cls entireRes = this.EntireResultData_lp;
                entireRes.CBData1 = CBData1;
                entireRes.CBData2 = CBData2;
                entireRes.ResetToDefaultValue();
            }


            /// <summary>
            /// Builds a banner line for one section in the detailed report: ten '#' characters,
            /// then the section short and full names, then the section's short print with its
            /// surrounding brackets trimmed. The whole line is passed to StringPadRight with 140
            /// and '#'.
            /// </summary>
            string SectionTitle(Tools_cls.CheckBoxSections.Section_cls CheckBoxSectionsSections_p, Tools_cls.CompairResult_cls CompairResult_p)
            {
                return VALSALOR.Tools.JF_ToolsString.StringPadRight(string.Format("{0} Section:{1}:[{2}] Result:[{3}] ", "".PadRight(10, '#'), CheckBoxSectionsSections_p.NameShort, CheckBoxSectionsSections_p.NameFull, CompairResult_p.ResultMsgShort_Print.TrimStart('[').TrimEnd(']')), 140, '#', "", '~');
            }
            /// <summary>
            /// Rebuilds the combined result from the section results: short and extended messages,
            /// error and warning flags, the detailed report, the summed binary code, the joined
            /// result codes and a version string. It can run several times, because each run starts
            /// by clearing what it accumulates.
            /// </summary>
            public void EntireResultDoEvaluate()
            {
                // The flag is cleared first, so an early return leaves it false and the next read
                // of EntireResultData tries evaluation again.
                EntireResultData_lp.ResultEvalDone = false;

                // '|' binds tighter than '||', so this reads as (either data null) || (execution
                // not OK). When a data set is null, ExecutionReturn is not inspected.
                if (EntireResultData_lp.CBData1 == null | EntireResultData_lp.CBData2 == null || !EntireResultData_lp.ExecutionReturn.ResultIsEverythingOk)
                {
                    return;
                }

                Tools_cls.CompairResEntire_cls entireRes = this.EntireResultData_lp;
                // Resets the accumulators because earlier runs may have filled them; the sums and
                // joins below add onto these values.
                entireRes.ResultCode = "";
                entireRes.ResultCodeBinary = 0;
                // Concatenation order is PH, MD, ASD, DR, EN_25, EN_26, DC, then PF when enabled,
                // then PI. The extended data on the next lines follow the same order.
                entireRes.ResultMsgShort = this.PartHeaderRes.ResultMsgShort_Print + this.ModelDataRes.ResultMsgShort_Print + this.AssemblyDataRes.ResultMsgShort_Print + this.DrawingsDataRes.ResultMsgShort_Print + this.Entitis25DataRes.ResultMsgShort_Print + this.Entitis26DataRes.ResultMsgShort_Print + this.DrawingsCompRes.ResultMsgShort_Print;

                if (Tools_cls.CBCompairSettings_Obj.PerfDataEvaluate == true)
                {
                    entireRes.ResultMsgShort = entireRes.ResultMsgShort + this.PerformanceRes.ResultMsgShort_Print;
                }
                entireRes.ResultMsgShort = entireRes.ResultMsgShort + this.PartInfRes.ResultMsgShort_Print;

                // Performance extended data is included only when PerfDataEvaluate is true;
                // otherwise an empty string takes its place.
                entireRes.ResultMsgExtendedData = this.PartHeaderRes.ResultMsgExtendedData + this.ModelDataRes.ResultMsgExtendedData + this.AssemblyDataRes.ResultMsgExtendedData + this.DrawingsDataRes.ResultMsgExtendedData + this.Entitis25DataRes.ResultMsgExtendedData + this.Entitis26DataRes.ResultMsgExtendedData + this.DrawingsCompRes.ResultMsgExtendedData + (Tools_cls.CBCompairSettings_Obj.PerfDataEvaluate == true ? PerformanceRes.ResultMsgExtendedData : "") + this.PartInfRes.ResultMsgExtendedData;

                // The '&' chain holds only when no counted section reports an error. Performance
                // counts only when PerfDataEvaluate is true. The combined value passes through
                // BooleanTrueFalseToggle before it is stored under "EntireRes".
                entireRes.set_ResultIsErr("EntireRes", VALSALOR.Tools.JF_Tools.BooleanTrueFalseToggle((!this.PartHeaderRes.ResultIsErr & !this.ModelDataRes.ResultIsErr & !this.AssemblyDataRes.ResultIsErr & !this.DrawingsDataRes.ResultIsErr & !this.Entitis25DataRes.ResultIsErr & !this.Entitis26DataRes.ResultIsErr & !this.DrawingsCompRes.ResultIsErr & !this.PartInfRes.ResultIsErr) & (Tools_cls.CBCompairSettings_Obj.PerfDataEvaluate == false || !this.PerformanceRes.ResultIsErr)));
                // Same combination as the error flag but over ResultHasWarning, stored through the
                // indexer under "EntireRes".
                entireRes["EntireRes"] = VALSALOR.Tools.JF_Tools.BooleanTrueFalseToggle((!this.PartHeaderRes.ResultHasWarning & !this.ModelDataRes.ResultHasWarning & !this.AssemblyDataRes.ResultHasWarning & !this.DrawingsDataRes.ResultHasWarning & !this.Entitis25DataRes.ResultHasWarning & !this.Entitis26DataRes.ResultHasWarning & !this.DrawingsCompRes.ResultHasWarning & !this.PartInfRes.ResultHasWarning) & (Tools_cls.CBCompairSettings_Obj.PerfDataEvaluate == false || !this.PerformanceRes.ResultHasWarning));
                // Cleared so that a repeated evaluation does not append a second copy of every
                // section block.
                entireRes.ResultMsgDetailedListClear();

                // A section contributes a banner line (passed with "\r\n") and then its own
                // detailed text (passed with "") only if it has detailed entries.
                if (this.PartHeaderRes.ResultMsgDetailedListCount > 0)
                {
                    entireRes.ResultMsgDetailedListAdd(SectionTitle(Tools_cls.CheckBoxSections.PH, this.PartHeaderRes), "\r\n");
                    entireRes.ResultMsgDetailedListAdd(this.PartHeaderRes.ResultMsgDetailedListAsString, "");
                }

                if (this.ModelDataRes.ResultMsgDetailedListCount > 0)
                {
                    entireRes.ResultMsgDetailedListAdd(SectionTitle(Tools_cls.CheckBoxSections.MD, this.ModelDataRes), "\r\n");
                    entireRes.ResultMsgDetailedListAdd(this.ModelDataRes.ResultMsgDetailedListAsString, "");
                }

                if (this.AssemblyDataRes.ResultMsgDetailedListCount > 0)
                {
                    entireRes.ResultMsgDetailedListAdd(SectionTitle(Tools_cls.CheckBoxSections.ASD, this.AssemblyDataRes), "\r\n");
                    entireRes.ResultMsgDetailedListAdd(this.AssemblyDataRes.ResultMsgDetailedListAsString, "");
                }

                if (this.DrawingsDataRes.ResultMsgDetailedListCount > 0)
                {
                    entireRes.ResultMsgDetailedListAdd(SectionTitle(Tools_cls.CheckBoxSections.DR, this.DrawingsDataRes), "\r\n");
                    entireRes.ResultMsgDetailedListAdd(this.DrawingsDataRes.ResultMsgDetailedListAsString, "");
                }

                if (this.Entitis25DataRes.ResultMsgDetailedListCount > 0)
                {
                    entireRes.ResultMsgDetailedListAdd(SectionTitle(Tools_cls.CheckBoxSections.EN_25_DRF, this.Entitis25DataRes), "\r\n");
                    entireRes.ResultMsgDetailedListAdd(this.Entitis25DataRes.ResultMsgDetailedListAsString, "");
                }

                if (this.Entitis26DataRes.ResultMsgDetailedListCount > 0)
                {
                    entireRes.ResultMsgDetailedListAdd(SectionTitle(Tools_cls.CheckBoxSections.EN_26_DIM, this.Entitis26DataRes), "\r\n");
                    entireRes.ResultMsgDetailedListAdd(this.Entitis26DataRes.ResultMsgDetailedListAsString, "");
                }

                if (this.DrawingsCompRes.ResultMsgDetailedListCount > 0)
                {
                    entireRes.ResultMsgDetailedListAdd(SectionTitle(Tools_cls.CheckBoxSections.DC, this.DrawingsCompRes), "\r\n");
                    entireRes.ResultMsgDetailedListAdd(this.DrawingsCompRes.ResultMsgDetailedListAsString, "");
                }

                // Unlike the other sections, the performance banner and body are added whenever
                // PerfDataEvaluate is true, even if its detailed list is empty. The error flag is
                // also recombined here with the performance error.
                if (Tools_cls.CBCompairSettings_Obj.PerfDataEvaluate == true)
                {
                    entireRes.set_ResultIsErr("EntireRes", VALSALOR.Tools.JF_Tools.BooleanTrueFalseToggle((!entireRes.get_ResultIsErr("EntireRes") & !this.PerformanceRes.ResultIsErr)));
                    entireRes.ResultMsgDetailedListAdd(SectionTitle(Tools_cls.CheckBoxSections.PF, this.PerformanceRes), "\r\n");
                    entireRes.ResultMsgDetailedListAdd(this.PerformanceRes.ResultMsgDetailedListAsString, "");
                }

                if (this.PartInfRes.ResultMsgDetailedListCount > 0)
                {
                    entireRes.ResultMsgDetailedListAdd(SectionTitle(Tools_cls.CheckBoxSections.PI, this.PartInfRes), "\r\n");
                    entireRes.ResultMsgDetailedListAdd(this.PartInfRes.ResultMsgDetailedListAsString, "");
                }

                // EntireResultData_lp and entireRes are the same object. When no section added
                // anything, the report gets a single OK line instead of staying empty.
                if (EntireResultData_lp.ResultMsgDetailedListCount == 0)
                {
                    entireRes.ResultMsgDetailedListAdd("OK: There were no difference in data obtained.", "");
                }

                Tools_cls.CompairPartHeader_cls partHeader = this.PartHeaderRes;
                // A failed part-history check sets the job-server process state to "X". Nothing
                // here sets it back when the check passes.
                if (!partHeader.PartHistoCheckResult)
                {
                    EntireResultData_lp.Result_JobServerProcessStateSetTo = "X";
                }
                // Binary codes are added, not OR-ed. For example, sections with 2 and 8 give 10
                // when starting from 0.
                entireRes.ResultCodeBinary = entireRes.ResultCodeBinary + partHeader.ResultCodeBinary;
                if (partHeader.ResultCode != "0")
                {
                    // Only codes other than "0" are joined, with ";" as the separator, so all-OK
                    // sections add nothing and the field stays empty.
                    EntireResultData_lp.ResultCode = VALSALOR.Tools.JF_ToolsString.StringAddWithSepIfElementNotEmpty(partHeader.ResultCode, EntireResultData_lp.ResultCode, ";");
                }

                Tools_cls.CompairResult_cls modelData = this.ModelDataRes;
                entireRes.ResultCodeBinary = entireRes.ResultCodeBinary + modelData.ResultCodeBinary;
                if (modelData.ResultCode != "0")
                {
                    EntireResultData_lp.ResultCode = VALSALOR.Tools.JF_ToolsString.StringAddWithSepIfElementNotEmpty(modelData.ResultCode, EntireResultData_lp.ResultCode, ";");
                }

                Tools_cls.CompairResultASD_cls assemblyData = this.AssemblyDataRes;
                entireRes.ResultCodeBinary = entireRes.ResultCodeBinary + assemblyData.ResultCodeBinary;
                if (assemblyData.ResultCode != "0")
                {
                    EntireResultData_lp.ResultCode = VALSALOR.Tools.JF_ToolsString.StringAddWithSepIfElementNotEmpty(assemblyData.ResultCode, EntireResultData_lp.ResultCode, ";");
                }

                Tools_cls.CompairResult_cls drawingsData = this.DrawingsDataRes;
                entireRes.ResultCodeBinary = entireRes.ResultCodeBinary + drawingsData.ResultCodeBinary;
                if (drawingsData.ResultCode != "0")
                {
                    EntireResultData_lp.ResultCode = VALSALOR.Tools.JF_ToolsString.StringAddWithSepIfElementNotEmpty(drawingsData.ResultCode, EntireResultData_lp.ResultCode, ";");
                }

                Tools_cls.CompairResult_cls entities25 = this.Entitis25DataRes;
                entireRes.ResultCodeBinary = entireRes.ResultCodeBinary + entities25.ResultCodeBinary;
                if (entities25.ResultCode != "0")
                {
                    EntireResultData_lp.ResultCode = VALSALOR.Tools.JF_ToolsString.StringAddWithSepIfElementNotEmpty(entities25.ResultCode, EntireResultData_lp.ResultCode, ";");
                }

                Tools_cls.CompairResult_cls entities26 = this.Entitis26DataRes;
                entireRes.ResultCodeBinary = entireRes.ResultCodeBinary + entities26.ResultCodeBinary;
                if (entities26.ResultCode != "0")
                {
                    EntireResultData_lp.ResultCode = VALSALOR.Tools.JF_ToolsString.StringAddWithSepIfElementNotEmpty(entities26.ResultCode, EntireResultData_lp.ResultCode, ";");
                }

                Tools_cls.CompairResult_cls drawingsComp = this.DrawingsCompRes;
                entireRes.ResultCodeBinary = entireRes.ResultCodeBinary + drawingsComp.ResultCodeBinary;
                if (drawingsComp.ResultCode != "0")
                {
                    EntireResultData_lp.ResultCode = VALSALOR.Tools.JF_ToolsString.StringAddWithSepIfElementNotEmpty(drawingsComp.ResultCode, EntireResultData_lp.ResultCode, ";");
                }

                Tools_cls.CompairResult_cls partInf = this.PartInfRes;
                entireRes.ResultCodeBinary = entireRes.ResultCodeBinary + partInf.ResultCodeBinary;
                if (partInf.ResultCode != "0")
                {
                    EntireResultData_lp.ResultCode = VALSALOR.Tools.JF_ToolsString.StringAddWithSepIfElementNotEmpty(partInf.ResultCode, EntireResultData_lp.ResultCode, ";");
                }

                // The performance code and binary code are added only when performance evaluation
                // is enabled, matching the messages and flags above.
                if (Tools_cls.CBCompairSettings_Obj.PerfDataEvaluate == true)
                {
                    Tools_cls.CompairResult_cls performance = this.PerformanceRes;
                    entireRes.ResultCodeBinary = entireRes.ResultCodeBinary + performance.ResultCodeBinary;
                    if (performance.ResultCode != "0")
                    {
                        EntireResultData_lp.ResultCode = VALSALOR.Tools.JF_ToolsString.StringAddWithSepIfElementNotEmpty(performance.ResultCode, EntireResultData_lp.ResultCode, ";");
                    }
                }

                // Dereferences deep into both data sets. The early null check at the top is what
                // keeps CBData1 and CBData2 from being null here. The result reads like
                // "[Extr1...]#--#[Extr2...]#--#[Comp.JM.CBCv:...]".
                EntireResultData_lp.ResultProcessPrgUsedVer = "[Extr1.CADv:" + EntireResultData_lp.CBData1.Data.CheckBoxData.PartHeader.NXPartHistoryOfCurProc.NxVersionInfo + "][Extr1.CBv:" + EntireResultData_lp.CBData1.Data.ProgramData.NxCheckBoxVer + "][Extr1.CAD.FILEv:" + EntireResultData_lp.CBData1.Data.CheckBoxData.PartHeader.NXPartHistoryOfLastSave.NxVersionInfo + "]";
                EntireResultData_lp.ResultProcessPrgUsedVer = EntireResultData_lp.ResultProcessPrgUsedVer + "#--#[Extr2.CADv:" + EntireResultData_lp.CBData2.Data.CheckBoxData.PartHeader.NXPartHistoryOfCurProc.NxVersionInfo + "][Extr2.CBv:" + EntireResultData_lp.CBData2.Data.ProgramData.NxCheckBoxVer + "][Extr2.CAD.FILEv:" + EntireResultData_lp.CBData2.Data.CheckBoxData.PartHeader.NXPartHistoryOfLastSave.NxVersionInfo + "]";
                EntireResultData_lp.ResultProcessPrgUsedVer = EntireResultData_lp.ResultProcessPrgUsedVer + "#--#[Comp.JM.CBCv:" + CBTools_2012_05_Main_VersionStamp.VersionStampStaticForPrint + "]";

                // An empty or null joined code becomes "0", so "0" means that no section reported
                // a non-zero code.
                if (EntireResultData_lp.ResultCode == null || EntireResultData_lp.ResultCode.ToUpper() == "")
                {
                    EntireResultData_lp.ResultCode = "0";
                }
                // Set only after a full run, so the getter stops re-evaluating until the flag is
                // cleared again.
                EntireResultData_lp.ResultEvalDone = true;
            }


            /// <summary>
            /// Reading evaluates lazily: the first read after a reset or replacement runs
            /// EntireResultDoEvaluate, and later reads return the cached object.
            /// </summary>
            public Tools_cls.CompairResEntire_cls EntireResultData
            {
                get
                {
                    if (EntireResultData_lp.ResultEvalDone == false)
                    {
                        EntireResultDoEvaluate();
                    }

                    return EntireResultData_lp;
                }
                // The flag is cleared on the object being replaced, not on the incoming one. A
                // value whose ResultEvalDone is already true is returned by the getter without
                // re-evaluation.
                set
                {
                    EntireResultData_lp.ResultEvalDone = false;
                    EntireResultData_lp = value;
                }
            }

            /// <summary>
            /// Replacing a section object through these setters leaves the new object unbound until
            /// ResetToDefaultValue(CBData1, CBData2) is called again.
            /// </summary>
            public Tools_cls.CompairPartHeader_cls PartHeaderRes { get; set; }
            public Tools_cls.CompairResult_cls PerformanceRes { get; set; }
            public Tools_cls.CompairResult_cls ModelDataRes { get; set; }
            public Tools_cls.CompairResultASD_cls AssemblyDataRes { get; set; }
            public Tools_cls.CompairResult_cls DrawingsDataRes { get; set; }
            public Tools_cls.CompairResult_cls DrawingsCompRes { get; set; }
            public Tools_cls.CompairResult_cls Entitis25DataRes { get; set; }
            public Tools_cls.CompairResult_cls Entitis26DataRes { get; set; }
            public Tools_cls.CompairResult_cls PartInfRes { get; set; }
        }

        /// <summary>
        /// Assembly-section result that carries two extra error flags in SpecificRes on top of the
        /// common result fields.
        /// </summary>
        public class CompairResultASD_cls : CompairResult_cls
        {
            /// <summary>
            /// SpecificRes must be created before this class's ResetToDefaultValue runs, because
            /// that method resets it. The base constructor calls only the base reset, so it never
            /// touches SpecificRes.
            /// </summary>
            public CompairResultASD_cls() : base(Tools_cls.CheckBoxSections.ASD)
            {
                SpecificRes = new Result_cls();

                ResetToDefaultValue();
            }

            /// <summary>
            /// This method hides the base one rather than overriding it. A call made through a
            /// CompairResult_cls reference runs only the base reset and leaves SpecificRes as it
            /// is.
            /// </summary>
            public void ResetToDefaultValue()
            {
                base.ResetToDefaultValue();
                SpecificRes.ResetToDefaultValue();
            }

            public Result_cls SpecificRes { get; set; }

            /// <summary>
            /// Holds the assembly-specific flags. Both start false and return to false on reset.
            /// </summary>
            public class Result_cls
            {
                public Result_cls()
                {
                    ResetToDefaultValue();
                }

                public void ResetToDefaultValue()
                {
                    TranslMatrixHasError = false;
                    RefCompIsMissing = false;
                }

                public bool TranslMatrixHasError { get; set; }
                public bool RefCompIsMissing { get; set; }

                /// <summary>
                /// True if either flag is set; both operands are plain bools, so '|' acts as a
                /// logical OR here.
                /// </summary>
                public bool hasError
                {
                    get { return TranslMatrixHasError | RefCompIsMissing; }
                }
            }
        }

        public partial class CompairResult_cls
        {
            /// <summary>
            /// The two data sets this section's result refers to. They are set by the owning
            /// aggregator's ResetToDefaultValue and may be null.
            /// </summary>
            public Data_cls CBData1;
            public Data_cls CBData2;

            #region Private Variables
            bool _DebugOn;
            string _ResultMsgExtendedData;
            string _ResultCode;
            long _ResultCodeBinary;
            string ResultMsgShort_lp;
            CheckBoxSections.Section_cls _SectionMain;
            CheckBoxSections.Section_cls _SectionSub;
            List<string> _ResultMsgShortList;
            List<string> _ResultMsgDetailedList;
            int HeaderFooderPadLeft;
            const int ReportPageWithHafe = 80;
            const int ReportPageCol1 = 9;
            string ResultMsgDetailedAddLast_lp;
            bool _ResultMsgShortInfo_DoAdd;
            bool ResultHasWarning_lp;
            bool ResultIsErr_lp;
            #endregion

            /// <summary>
            /// The lists must exist before ResetToDefaultValue, which clears them. SectionSub
            /// starts as an empty section with value 0 until the aggregator assigns the real one.
            /// </summary>
            public CompairResult_cls(CheckBoxSections.Section_cls CheckBoxSectionMain_p)
            {
                ResultMsgExtendedData = "";
                SectionMain = new Tools_cls.CheckBoxSections.Section_cls("", "", 0);
                SectionSub = new Tools_cls.CheckBoxSections.Section_cls("", "", 0);
                ResultMsgShortList = new List<string>();
                ResultMsgDetailedList = new List<string>();
                HeaderFooderPadLeft = 21;
                ResultMsgDetailedAddLast_lp = "";
                // Replaces the placeholder with the given section. A null argument would make
                // ResultMsgShort_Print throw, because that property reads SectionMain.NameShort.
                this.SectionMain = CheckBoxSectionMain_p;
                ResetToDefaultValue();
            }

            /// <summary>
            /// Full reset followed by a custom short message. The aggregator uses it to start
            /// drawing comparison at "not.Proc".
            /// </summary>
            public void ResetToDefaultValue(string ResultMsgShort_p)
            {
                ResetToDefaultValue();
                this.ResultMsgShort = ResultMsgShort_p;
            }

            /// <summary>
            /// Restores the neutral state: code "0", binary code 0, message "OK", no error or
            /// warning under "EntireRes", empty message lists, debug off, and short-info adding
            /// enabled. ResultMsgExtendedData is not cleared here.
            /// </summary>
            public void ResetToDefaultValue()
            {
                this.ResultCode = "0";
                this.ResultCodeBinary = 0;
                this.ResultMsgShort = "OK";
                // The indexer keyed "EntireRes" holds the warning flag that the aggregator reads
                // back as ResultHasWarning.
                this["EntireRes"] = false;
                this.ResultMsgShortList.Clear();
                this.ResultMsgDetailedList.Clear();
                set_ResultIsErr("EntireRes", false);
                DebugOn = false;
                ResultMsgShortInfo_DoAdd = true;
            }

            public bool DebugOn
            {
                get { return _DebugOn; }
                set { _DebugOn = value; }
            }

            public string ResultMsgExtendedData
            {
                get { return _ResultMsgExtendedData; }
                set { _ResultMsgExtendedData = value; }
            }

            /// <summary>
            /// Appends "[key:value]" only if that exact text is not already present, so repeated
            /// identical entries are stored once. For example, adding ("A","1") twice leaves a
            /// single "[A:1]". It relies on ResultMsgExtendedData being non-null, which the
            /// constructor ensures.
            /// </summary>
            public void ResultMsgExtendedDataAdd(string key_p, string value_p)
            {
                string entry = "[" + key_p + ":" + value_p + "]";
                if (!ResultMsgExtendedData.Contains(entry))
                {
                    ResultMsgExtendedData = ResultMsgExtendedData + entry;
                }
            }

            /// <summary>
            /// Wraps the section short name and the short message in brackets. For example, section
            /// short name "MD" with message "OK" gives "[MD:OK]". The result is the same whatever
            /// ResultCode holds.
            /// </summary>
            public string ResultMsgShort_Print
            {
                get
                {
                    string curstr;
                    if (ResultCode == "0")
                    {
                        curstr = "[" + SectionMain.NameShort + ":" + ResultMsgShort + "]";
                    }
                    else
                    {
                        curstr = "[" + SectionMain.NameShort + ":" + ResultMsgShort + "]";
                    }

                    return curstr;
                }
            }

            public string ResultCode
            {
                get { return _ResultCode; }
                set { _ResultCode = value; }
            }

            public long ResultCodeBinary
            {
                get { return _ResultCodeBinary; }
                set { _ResultCodeBinary = value; }
            }

            public CheckBoxSections.Section_cls SectionMain
            {
                get { return _SectionMain; }
                set { _SectionMain = value; }
            }

            public CheckBoxSections.Section_cls SectionSub
            {
                get { return _SectionSub; }
                set { _SectionSub = value; }
            }

            /// <summary>
            /// The getter joins the list entries with ","; a list whose joined text is exactly
            /// "EntireRes" (case-insensitive) counts as empty. It then combines the set message
            /// with that text using ":" through StringAddWithSepIfElementNotEmpty. The setter
            /// stores only the message part, not the list.
            /// </summary>
            public string ResultMsgShort
            {
                get
                {
                    string text = "";
                    if (ResultMsgShortList.Count > 0)
                    {
                        text = VALSALOR.Tools.JF_ToolsList.ListOfStringAsString(ResultMsgShortList, ",");
                        if (string.Equals(text, "EntireRes", StringComparison.CurrentCultureIgnoreCase))
                        {
                            text = "";
                        }
                    }

                    text = VALSALOR.Tools.JF_ToolsString.StringAddWithSepIfElementNotEmpty(ResultMsgShort_lp, text, ":");

                    return text;
                }
                set { ResultMsgShort_lp = value; }
            }

            /// <summary>
            /// Private list that feeds the list part of ResultMsgShort. ResetToDefaultValue empties
            /// it.
            /// </summary>
            List<string> ResultMsgShortList
            {
                get { return _ResultMsgShortList; }
                set { _ResultMsgShortList = value; }
            }
        }
    }
}
