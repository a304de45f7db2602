/*
 * Builds report text and keeps warning and error state for the sections of a comparison between
 * two data sets, CBData1 and CBData2. The hint and reference-not-found methods build multi-line
 * messages, add them to the detailed list and return them. Their value lines are labelled either
 * by the report settings' two short descriptions or by each data set's version info. The not-found
 * method also raises a warning through the string indexer or an error through set_ResultIsErr,
 * which merges the section's bit into ResultCodeBinary and logs short messages. Derived result
 * classes for the whole check and the part header add their own fields and resets, and two plain
 * holders carry text-mapping and prototype-analysis flags.
 */
using System.Windows.Forms;
using System;

using static VALSALOR.Tools.JF_Tools;
using static VALSALOR.Tools.JF_ToolsString;

namespace JobManager.CmdTools.CheckBox
{
    public partial class Tools_cls
    {
        public partial class CompairResult_cls
        {
            /// <summary>
            /// Composes a hint of three or four lines and adds it to the detailed list with "\r\n"
            /// as second argument. The header line is the section's short name after "Message:",
            /// then "short: title". The object line comes next. Last come two value lines, one per
            /// data set, each formatted by ValueResultGet. No warning or error flag is touched, so
            /// a hint never changes the section's result.
            /// </summary>
            public string ResultMsgDetailedListAddHint(object NameOrTitelShort_p, object NameOrTitel_p, object ObjectNameOrId_Short_p, object ObjectNameOrId_p, object Value1_p, object Value2_p)
            {
                string retVal_Loc;
                string Tmp1_Loc;
                string Tmp2_Loc;

                retVal_Loc = $"Message:";
                retVal_Loc = StartColumeHeader_format(retVal_Loc + SectionSub.NameShort) + CTypeTry<string>(NameOrTitelShort_p) + ": " + CTypeTry<string>(NameOrTitel_p) + "\r\n";

                Tmp1_Loc = StartSpalteDetails_format("Object");
                Tmp1_Loc = StringAddIfNotEmpty(Tmp1_Loc, CTypeTry<string>(ObjectNameOrId_Short_p), "");
                // The full name is added as ".[name]" only when it differs from the short one
                // ignoring case, so short "P1" and full "p1" print only "P1".
                if (string.Compare(CTypeTry<string>(ObjectNameOrId_p), CTypeTry<string>(ObjectNameOrId_Short_p), true) != 0)
                {
                    Tmp1_Loc = Tmp1_Loc + StringAddIfNotEmpty(".[", CTypeTry<string>(ObjectNameOrId_p), "]");
                }

                if (Tmp1_Loc != "")
                {
                    retVal_Loc = retVal_Loc + Tmp1_Loc + "\r\n";
                }

                // Both short descriptions must be non-empty to use them as labels. Otherwise each
                // side is labelled with its data set's version info, so both lines always carry
                // some label.
                if ((CBCompairSettings_Obj != null) && !(CBReportSettings_Obj.CB1DescShort.Equals("")) && !(CBReportSettings_Obj.CB2DescShort.Equals("")))
                {
                    Tmp1_Loc = StartSpalteDetails_format(CBReportSettings_Obj.CB1DescShort) + ValueResultGet(Value1_p);
                    Tmp2_Loc = StartSpalteDetails_format(CBReportSettings_Obj.CB2DescShort) + ValueResultGet(Value2_p);

                    retVal_Loc = retVal_Loc + Tmp1_Loc + "\r\n";
                    retVal_Loc = retVal_Loc + Tmp2_Loc;
                }
                else
                {
                    Tmp1_Loc = StartSpalteDetails_format(CBData1.Data.CheckBoxData.PartHeader.NXPartHistoryOfCurProc.NxVersionInfo) + ValueResultGet(Value1_p);
                    Tmp2_Loc = StartSpalteDetails_format(CBData2.Data.CheckBoxData.PartHeader.NXPartHistoryOfCurProc.NxVersionInfo) + ValueResultGet(Value2_p);

                    retVal_Loc = retVal_Loc + Tmp1_Loc + "\r\n";
                    retVal_Loc = retVal_Loc + Tmp2_Loc;
                }


                ResultMsgDetailedListAdd(retVal_Loc, "\r\n");

                return retVal_Loc;
            }



            /// <summary>
            /// Reports an item present on one side only. CBDataResMsgFrom_p names the side that has
            /// it, and DiffEsimated_As_p picks warning, error or silence. With DiffReport_NO it
            /// returns "" and neither writes to a list nor sets a flag. Any other value than
            /// DiffReport_NO or DiffReport_as_WRN, including the default DiffReport_as_ERR, is
            /// handled as an error.
            /// </summary>
            public string ResultMsgDetailedListAddRefValueNotFound(Data_cls CBDataResMsgFrom_p, object NameOrTitelShort_p, object NameOrTitel_p, object Value_p, VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum DiffEsimated_As_p=VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_ERR)
            {
                string retVal_Loc;
                string Tmp1_Loc;
                string Tmp2_Loc;

                if (DiffEsimated_As_p == VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_NO)
                {
                    //func returns str-empty
                    retVal_Loc = "";
                }
                else
                {
                    retVal_Loc = "";
                    // Builds the item text. For short "Len", empty title and value 5, Tmp1 is
                    // "Len" and Tmp2 is "Value:[5]", so the line reads "Len Value:[5]". With an
                    // empty value the TrimEnd below drops the trailing space.
                    Tmp1_Loc = CTypeTry<string>(NameOrTitelShort_p);
                    Tmp2_Loc = "";
                    if (CTypeTry<string>(NameOrTitel_p) != "")
                    {
                        Tmp1_Loc = Tmp1_Loc + ":[" + CTypeTry<string>(NameOrTitel_p) + "]";
                    }

                    Tmp2_Loc = CTypeTry<string>(Value_p);
                    if (Tmp2_Loc != "")
                    {
                        Tmp2_Loc = "Value:[" + Tmp2_Loc + "]";
                    }

                    if (DiffEsimated_As_p == VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_WRN)
                    {
                        // retVal_Loc is still empty here, so this only sets the header prefix that
                        // the "RefDat NOT found" text follows.
                        retVal_Loc = StartColumeHeader_format("WRN:" + SectionSub.NameShort) + retVal_Loc;
                    }
                    else
                    {
                        retVal_Loc = StartColumeHeader_format("++Error:" + SectionSub.NameShort) + retVal_Loc;
                    }
                    retVal_Loc = retVal_Loc + "RefDat NOT found for " + Tmp1_Loc;

                    // When the message comes from CBData1, the first value line shows the item and
                    // the second shows the not-found marker. The else branch swaps the two so the
                    // marker always sits on the side that lacks the data.
                    if (CBData1 == CBDataResMsgFrom_p)
                    {
                        if ((CBCompairSettings_Obj != null) && !(CBReportSettings_Obj.CB1DescShort.Equals("")) && !(CBReportSettings_Obj.CB2DescShort.Equals("")))
                        {
                            retVal_Loc = retVal_Loc + "\r\n";
                            retVal_Loc = retVal_Loc + StartSpalteDetails_format(CBReportSettings_Obj.CB1DescShort) + (Tmp1_Loc + " " + Tmp2_Loc).TrimEnd() + "\r\n";

                            retVal_Loc = retVal_Loc + StartSpalteDetails_format(CBReportSettings_Obj.CB2DescShort) + "~~ !! Reference data not found !! ~~";
                        }
                        else
                        {
                            // In the fallback labelling the header line also names, in brackets,
                            // the version info of the side without the data, here CBData2.
                            retVal_Loc = retVal_Loc + ":[" + CBData2.Data.CheckBoxData.PartHeader.NXPartHistoryOfCurProc.NxVersionInfo + "]\r\n";

                            retVal_Loc = retVal_Loc + StartSpalteDetails_format(CBData1.Data.CheckBoxData.PartHeader.NXPartHistoryOfCurProc.NxVersionInfo) + (Tmp1_Loc + " " + Tmp2_Loc).TrimEnd() + "\r\n";

                            retVal_Loc = retVal_Loc + StartSpalteDetails_format(CBData2.Data.CheckBoxData.PartHeader.NXPartHistoryOfCurProc.NxVersionInfo) + "~~ !! Reference data not found !! ~~";
                        }
                    }
                    else
                    {

                        if ((CBCompairSettings_Obj != null) && !(CBReportSettings_Obj.CB1DescShort.Equals("")) && !(CBReportSettings_Obj.CB2DescShort.Equals("")))
                        {
                            retVal_Loc = retVal_Loc + "\r\n";

                            retVal_Loc = retVal_Loc + StartSpalteDetails_format(CBReportSettings_Obj.CB1DescShort) + "~~ !! Reference data not found !! ~~\r\n";

                            retVal_Loc = retVal_Loc + StartSpalteDetails_format(CBReportSettings_Obj.CB2DescShort) + (Tmp1_Loc + " " + Tmp2_Loc).TrimEnd();
                        }
                        else
                        {
                            // Mirror of the branch above: CBData1 lacks the data, so its version
                            // info goes into the header.
                            retVal_Loc = retVal_Loc + ":[" + CBData1.Data.CheckBoxData.PartHeader.NXPartHistoryOfCurProc.NxVersionInfo + "]\r\n";

                            retVal_Loc = retVal_Loc + StartSpalteDetails_format(CBData1.Data.CheckBoxData.PartHeader.NXPartHistoryOfCurProc.NxVersionInfo) + "~~ !! Reference data not found !! ~~\r\n";

                            retVal_Loc = retVal_Loc + StartSpalteDetails_format(CBData2.Data.CheckBoxData.PartHeader.NXPartHistoryOfCurProc.NxVersionInfo) + (Tmp1_Loc + " " + Tmp2_Loc).TrimEnd();
                        }

                    }

                    // The key is "Ref.nf:" plus the short name, e.g. "Ref.nf:Len". As a warning
                    // the indexer adds "WRN:Ref.nf:Len" to the short list; as an error
                    // set_ResultIsErr adds "Ref.nf:Len" and sets the section bit.
                    if (DiffEsimated_As_p == VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_WRN)
                    {
                        this[$"Ref.nf:{CTypeTry<string>(NameOrTitelShort_p)}"] = true;
                    }
                    else
                    {
                        set_ResultIsErr($"Ref.nf:{CTypeTry<string>(NameOrTitelShort_p)}", true);
                    }

                    ResultMsgDetailedListAdd(retVal_Loc, "\r\n");

                }
                return retVal_Loc;
            }

            /// <summary>
            /// Formats a difference with 99 decimal places requested and strips trailing '0'
            /// characters, so 0.25 prints as 0.25 in the current culture's number format instead of
            /// a long zero tail.
            /// </summary>
            public string MaxValDif(object MaxDifValue)
            {
                return Microsoft.VisualBasic.Strings.FormatNumber(MaxDifValue, 99).TrimEnd(new char[] { '0' });
            }


            /// <summary>
            /// The key is not used to look anything up. The getter returns the single warning flag
            /// for any key. Setting true with a non-empty key also logs "WRN:" plus the key in the
            /// short list. Setting false clears the flag but leaves earlier messages in the list.
            /// </summary>
            public bool this[string WarningMsg]
            {
                get
                {
                    return ResultHasWarning_lp;
                }
                set
                {
                    ResultHasWarning_lp = value;
                    if ((WarningMsg != "") && ResultHasWarning_lp)
                        ResultMsgShortListAdd("WRN:" + WarningMsg);
                }
            }

            public bool ResultHasWarning
            {
                get
                {
                    return ResultHasWarning_lp;
                }
            }


            /// <summary>
            /// ErrInfo is not read; the result is the one error flag shared by all keys.
            /// </summary>
            public bool get_ResultIsErr(string ErrInfo)
            {
                return ResultIsErr_lp;
            }


            /// <summary>
            /// Setting false is a full reset: code "0", binary 0 and an emptied short list. The
            /// warning flag is left as it is.
            /// </summary>
            public void set_ResultIsErr(string ErrInfo, bool value)
            {
                ResultIsErr_lp = value;
                if (!ResultIsErr_lp)
                {
                    ResultCode = "0";
                    ResultCodeBinary = 0;
                    ResultMsgShortList.Clear();
                    return;
                }

                // The section bit is added only when it is not already fully set, so repeated
                // errors keep one copy. With ResultCodeBinary 0 and BinaryValue 4 the code becomes
                // 4 and "4"; a second call skips this block but still logs ErrInfo.
                if ((SectionSub.BinaryValue & ResultCodeBinary) != SectionSub.BinaryValue)
                {
                    ResultCodeBinary = ResultCodeBinary + SectionSub.BinaryValue;
                    ResultCode = $"{ResultCodeBinary}";
                    ResultMsgShort = "ERR";
                }

                ResultMsgShortListAdd(ErrInfo);
            }

            public bool ResultIsErr
            {
                get
                {
                    return ResultIsErr_lp;
                }
            }

            public override string ToString()
            {
                return ResultMsgShort_Print;
            }
        }

        /// <summary>
        /// Result for the whole check, built on an inline section "CBEntRes" with binary value 1,
        /// plus fields for evaluation status, job-server state, execution return and versions.
        /// </summary>
        public class CompairResEntire_cls : CompairResult_cls
        {
            private bool _ResultEvalDone;
            private string _Result_JobServerProcessStateSetTo;
            private VALSALOR.Tools.JF_Return_cls _ExecutionReturn;
            private string _ResultProcessPrgUsedVer;
            private string _ResultProcessObjectSaveVersion;

            public CompairResEntire_cls() : base(new CheckBoxSections.Section_cls("CBEntRes", "CheckBoxEntireResult", 1))
            {
                // ExecutionReturn must exist before ResetToDefaultValue runs, because the reset
                // calls ExecutionReturn.ResetToDefaultValues().
                _ExecutionReturn = new VALSALOR.Tools.JF_Return_cls();
                _ResultProcessObjectSaveVersion = "";

                ResetToDefaultValue();
            }

            /// <summary>
            /// Hides the base method rather than overriding it, so a call through a
            /// CompairResult_cls reference runs only the base reset and leaves these fields as they
            /// are. The base part is reset first, then the own fields are cleared.
            /// </summary>
            public void ResetToDefaultValue()
            {
                base.ResetToDefaultValue();

                Result_JobServerProcessStateSetTo = "";
                // Resets the existing return object in place, so a reference obtained earlier
                // through ExecutionReturn sees the cleared values. Assigning a new object through
                // the setter would detach such references.
                ExecutionReturn.ResetToDefaultValues();
                _ResultProcessObjectSaveVersion = "";
                _ResultProcessPrgUsedVer = "";
                _ResultEvalDone = false;

            }

            public bool ResultEvalDone
            {
                get { return _ResultEvalDone; }
                set { _ResultEvalDone = value; }
            }

            public string Result_JobServerProcessStateSetTo
            {
                get { return _Result_JobServerProcessStateSetTo; }
                set { _Result_JobServerProcessStateSetTo = value; }
            }

            public VALSALOR.Tools.JF_Return_cls ExecutionReturn
            {
                get { return _ExecutionReturn; }
                set { _ExecutionReturn = value; }
            }

            public string ResultProcessPrgUsedVer
            {
                get { return _ResultProcessPrgUsedVer; }
                set { _ResultProcessPrgUsedVer = value; }
            }

            public string ResultProcessObjectSaveVersion
            {
                get { return _ResultProcessObjectSaveVersion; }
                set { _ResultProcessObjectSaveVersion = value; }
            }
        }

        /// <summary>
        /// Result for the part-header section CheckBoxSections.PH, with two check outcomes and its
        /// own execution return.
        /// </summary>
        public class CompairPartHeader_cls : CompairResult_cls
        {
            private bool _PartHistoCheckResult;
            private bool _CBDataCompareBaseDefResult;
            private VALSALOR.Tools.JF_Return_cls _ExecutionReturn;


            public CompairPartHeader_cls() : base(Tools_cls.CheckBoxSections.PH)
            {
                // Created before the reset for the same reason as in CompairResEntire_cls: the
                // reset calls ExecutionReturn.ResetToDefaultValues().
                _ExecutionReturn = new VALSALOR.Tools.JF_Return_cls();
                ResetToDefaultValue();
            }

            /// <summary>
            /// Both check results default to true, so they count as passed until a check sets them
            /// false. Like the entire-result reset, this hides the base method.
            /// </summary>
            public void ResetToDefaultValue()
            {
                base.ResetToDefaultValue();

                PartHistoCheckResult = true;
                CBDataCompareBaseDefResult = true;

                ExecutionReturn.ResetToDefaultValues();
            }


            public bool PartHistoCheckResult
            {
                get { return _PartHistoCheckResult; }
                set { _PartHistoCheckResult = value; }
            }

            public bool CBDataCompareBaseDefResult
            {
                get { return _CBDataCompareBaseDefResult; }
                set { _CBDataCompareBaseDefResult = value; }
            }

            public VALSALOR.Tools.JF_Return_cls ExecutionReturn
            {
                get { return _ExecutionReturn; }
                set { _ExecutionReturn = value; }
            }
        }

        


        /// <summary>
        /// Plain holder that pairs an index in a text info block and an index in the source XML
        /// with replacement text. It starts as 0, 0 and "".
        /// </summary>
        public class EntityTextMapping_cls
        {
            private int _textInfoBlockIndex;
            private int _TextOrigXmlIndex;
            private string _TextNew;

            public EntityTextMapping_cls()
            {
                textInfoBlockIndex = 0;
                TextOrigXmlIndex = 0;
                TextNew = "";
            }

            public int textInfoBlockIndex
            {
                get { return _textInfoBlockIndex; }
                set { _textInfoBlockIndex = value; }
            }

            public int TextOrigXmlIndex
            {
                get { return _TextOrigXmlIndex; }
                set { _TextOrigXmlIndex = value; }
            }

            public string TextNew
            {
                get { return _TextNew; }
                set { _TextNew = value; }
            }

        }

        public partial class PrototypeAnalysisDataCompair_cls
        {
            /// <summary>
            /// Result object handed in by the constructor. It is only stored here and is not read
            /// by the code in this class.
            /// </summary>
            private CompairResult_cls ModelDataRes_lp;
            private bool _PrototypeData_Exist;
            private bool _Volumen_ResOK;
            private bool _VolumeBodys_n_ResOK;
            private bool _CentreOfGravity_ResOK;
            private bool _MomentOfInertia_ResOK;
            private bool _N1_Data_found;
            private bool _CentreOfGravityN1_ResOK;
            private bool _MomentOfInertiaN1_ResOK;
            private bool _N1_ResOK;
            private VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum _ProtoTypeDCOfGrMoOfIn_Diff_as_Error;
            private bool _PartAndAssemblySolidBodiesDiff_as_Error;
            private bool _PartAndAssemblySolidBodiesDoAnalyse;

            /// <summary>
            /// The constructor stores the model result and then calls ResetToDefaultValue, so every
            /// flag starts at its default.
            /// </summary>
            public PrototypeAnalysisDataCompair_cls(CompairResult_cls ModelDataRes_p)
            {
                N1_Data_found = false;
                ModelDataRes_lp = ModelDataRes_p;
                ResetToDefaultValue();
            }

            /// <summary>
            /// Every _ResOK flag and the existence flag start true, meaning passed. N1_Data_found
            /// starts false until N1 data is found. Solid-body differences are analysed and count
            /// as errors by default, and centre-of-gravity and inertia differences default to
            /// DiffReport_as_ERR.
            /// </summary>
            public void ResetToDefaultValue()
            {
                PrototypeData_Exist = true;
                PrototypeData_Exist = true;
                Volumen_ResOK = true;
                VolumeBodys_n_ResOK = true;
                CentreOfGravity_ResOK = true;
                MomentOfInertia_ResOK = true;
                N1_Data_found = false;
                CentreOfGravityN1_ResOK = true;
                MomentOfInertiaN1_ResOK = true;
                N1_ResOK = true;
                PartAndAssemblySolidBodiesDiff_as_Error = true;
                PartAndAssemblySolidBodiesDoAnalyse = true;
                ProtoTypeDCOfGrMoOfIn_Diff_as_Error = VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_ERR;
            }

            public bool PrototypeData_Exist
            {
                get { return _PrototypeData_Exist; }
                set { _PrototypeData_Exist = value; }
            }

            public bool Volumen_ResOK
            {
                get { return _Volumen_ResOK; }
                set { _Volumen_ResOK = value; }
            }

            public bool VolumeBodys_n_ResOK
            {
                get { return _VolumeBodys_n_ResOK; }
                set { _VolumeBodys_n_ResOK = value; }
            }

            public bool CentreOfGravity_ResOK
            {
                get { return _CentreOfGravity_ResOK; }
                set { _CentreOfGravity_ResOK = value; }
            }

            public bool MomentOfInertia_ResOK
            {
                get { return _MomentOfInertia_ResOK; }
                set { _MomentOfInertia_ResOK = value; }
            }

            public bool N1_Data_found
            {
                get { return _N1_Data_found; }
                set { _N1_Data_found = value; }
            }

            public bool CentreOfGravityN1_ResOK
            {
                get { return _CentreOfGravityN1_ResOK; }
                set { _CentreOfGravityN1_ResOK = value; }
            }

            public bool MomentOfInertiaN1_ResOK
            {
                get { return _MomentOfInertiaN1_ResOK; }
                set { _MomentOfInertiaN1_ResOK = value; }
            }

            public bool N1_ResOK
            {
                get { return _N1_ResOK; }
                set { _N1_ResOK = value; }
            }

            /// <summary>
            /// Uses the same enum that ResultMsgDetailedListAddRefValueNotFound takes, so the value
            /// can choose between warning, error or no report.
            /// </summary>
            public VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum ProtoTypeDCOfGrMoOfIn_Diff_as_Error
            {
                get { return _ProtoTypeDCOfGrMoOfIn_Diff_as_Error; }
                set { _ProtoTypeDCOfGrMoOfIn_Diff_as_Error = value; }
            }

            public bool PartAndAssemblySolidBodiesDiff_as_Error
            {
                get { return _PartAndAssemblySolidBodiesDiff_as_Error; }
                set { _PartAndAssemblySolidBodiesDiff_as_Error = value; }
            }

            public bool PartAndAssemblySolidBodiesDoAnalyse
            {
                get { return _PartAndAssemblySolidBodiesDoAnalyse; }
                set { _PartAndAssemblySolidBodiesDoAnalyse = value; }
            }
        }
    }
}
