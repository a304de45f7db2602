/*
 * Pairs up the components of two assembly lists and records each difference between paired
 * components in the shared result object `CheckBoxData_CompairResult`, guided by the options in
 * `CBCompairSettings_Obj`. `CompairAssembly` drives the work. It runs two matching passes through
 * `AsCompMatch` and hands each pair to `AsCompDo` for a field-by-field comparison. It then reports
 * every component left without a partner. Pairing state lives on the components themselves in
 * `CompMatchFoundAndIsCompaired` and `CompMatchCase`, so the order of the passes decides which
 * pairs win. Smaller helpers normalise numeric strings, clean instance names and compare the
 * object counts of two layers.
 */
#pragma warning disable _0618, _0649, _0067, _0169, CS0108, CS0162, CS0168, CS0219, CS0414, CS0436, CS1058, CS1570, CS1591, CS1658, CA1416

using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using static JobManager.CmdTools.CheckBox.Data_cls;

namespace JobManager.CmdTools.CheckBox
{
    public partial class Tools_cls
    {




    

        /// <summary>
        /// Returns true as soon as a list entry equals `nameOrTitel` case-insensitively, or is "*",
        /// and both values parse as doubles; the parsed numbers come back through the ref
        /// parameters. If no entry matches, both ref values stay as passed in. Once a matching
        /// entry is found, `double.TryParse` assigns both ref values, and a failed parse leaves 0
        /// in that value.
        /// </summary>
        public static bool CompareAsNumber(string nameOrTitel, string[] nameOrTitelToCompare_list_p, string value1_p, string value2_p, ref double value1_as_double, ref double value2_as_double)
        {
            bool CompareAsNumber = default;

            // A null list means the name is never treated as numeric, so the default false is
            // returned.
            if (nameOrTitelToCompare_list_p == null) { return CompareAsNumber; }
            checked { 
            foreach(string nameOrTitelToCompare in nameOrTitelToCompare_list_p)
                {
                    // The non-short-circuit `|` evaluates both sides. A "*" entry makes every name
                    // count as numeric.
                    if (nameOrTitelToCompare.ToUpper().Equals(nameOrTitel.ToUpper()) | nameOrTitelToCompare.Equals("*"))
                    {

                        // `Trim('+')` strips plus signs from both ends, and a leading "." gets a
                        // "0" in front. For example, "+.5" becomes ".5", then "0.5", then "0,5"
                        // after the dot-to-comma swap. Parsing then follows the current culture's
                        // number format.
                        value1_p = value1_p.Trim('+'); 
                        if (value1_p.StartsWith(".")) { value1_p = "0" + value1_p; }
                        value1_p = value1_p.Replace(".", ",");
                     
                        value2_p = value2_p.Trim('+');
                        if (value2_p.StartsWith(".")) { value2_p = "0" + value2_p;}
                        value2_p = value2_p.Replace(".", ",");
                       

                        // The single `&` makes both parses run, so both ref values are assigned
                        // even when the first string fails.
                        if (double.TryParse(value1_p, out value1_as_double)
                            & double.TryParse(value2_p, out value2_as_double))
                        {
                            // A failed parse does not end the loop. A later matching entry repeats
                            // the cleanup on the already converted strings, and those steps then
                            // change nothing.
                            return true;
                        }
                    }
                }
          }
            return CompareAsNumber;
        } // CompareAsNumber

        /// <summary>
        /// Builds the form of an instance name used for comparison. `AsCompDo` calls it only when
        /// the raw names differ, so names that differ just in ignored characters are not reported.
        /// </summary>
        public string InstanceNameForCompair(string InstanceHandle_p, Settings_cls CBSettings_Obj_p  )
        {
            string InstanceNameForCompair = default;

            // Hands the name and the settings list `InstancNameCharsIgnorList` to
            // `StringReplaceMultiple`, with a single space as the replacement text.
            InstanceNameForCompair= JF_ToolsString.StringReplaceMultiple(InstanceHandle_p,CBSettings_Obj_p.InstancNameCharsIgnorList , " ");
            return InstanceNameForCompair;
        } // InstanceNameForCompair



        /// <summary>
        /// Compares one matched pair field by field and adds a detailed message to the assembly
        /// result for each difference. Every message uses the first component's print info as its
        /// location. Some checks always run: handle, drafting flag, arrangement, level, instance
        /// name and geometry. The others run only when their `_DoCompare` setting is on.
        /// </summary>
        private void AsCompDo(Data_cls.Component AsComp1_p, Data_cls.Component AsComp2_p)
        {
            checked
            {
                // All messages go to the assembly part of the shared result, not the model part
                // used by `LayerDifGet`.
                CompairResultASD_cls CheckBoxData_CompairResultASD = CheckBoxData_CompairResult.AssemblyDataRes;
                {
                    // Both components are flagged first, so `AsCompMatch` rejects them in any
                    // later comparison and the missing-component report skips them.
                    AsComp1_p.CompMatchFoundAndIsCompaired = true;
                    AsComp2_p.CompMatchFoundAndIsCompaired = true;
                    // CompMatchCase wurde bereits am Start der Stufe gesetzt
                    if ((AsComp1_p.HandleForCompair ?? "") != (AsComp2_p.HandleForCompair ?? ""))
                    {
                        // Only a warning, because pairs matched by the handle case already agree
                        // here. Pairs found through the instance-handle or file/matrix cases may
                        // still differ.
                        CheckBoxData_CompairResultASD.ResultMsgDetailedListAddValueDif1_ValueDiffReason(VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_WRN, "Handel", "Handel.for.Comp", AsComp1_p[PrintLevel.L2_MiddelInfo], AsComp1_p[PrintLevel.L1_ShortInfo], AsComp1_p.HandleForCompair, AsComp2_p.HandleForCompair, "Is not equal");
                    }
                    // Instance handles are compared only when both components sit on level 1, the
                    // same condition under which `AsCompMatch` may pair them by instance handle.
                    if (AsComp1_p.ComponentLevel == 1 & AsComp2_p.ComponentLevel == 1)
                    {
                        if ((AsComp1_p.InstanceHandleForCompair ?? "") != (AsComp2_p.InstanceHandleForCompair ?? ""))
                        {
                            // The message shows the raw `InstanceHandle` values, while the test
                            // uses the `ForCompair` forms.
                            CheckBoxData_CompairResultASD.ResultMsgDetailedListAddValueDif1_ValueDiffReason(VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_WRN, "Inst.Handel", "InstanceHandleForCompair", AsComp1_p[PrintLevel.L2_MiddelInfo], AsComp1_p[PrintLevel.L1_ShortInfo], AsComp1_p.InstanceHandle, AsComp2_p.InstanceHandle, "Is not equal");
                        }
                    }
                    if (CBCompairSettings_Obj.ReferenceComponent_DoCompare)
                    {
                        if ((AsComp1_p.ReferenceComponent ?? "") != (AsComp2_p.ReferenceComponent ?? ""))
                        {
                            CheckBoxData_CompairResultASD.ResultMsgDetailedListAddValueDif1_ValueDiffReason(VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_ERR, "Ref.Comp", "ReferenceComponent", AsComp1_p[PrintLevel.L2_MiddelInfo], AsComp1_p[PrintLevel.L1_ShortInfo], AsComp1_p.ReferenceComponent, AsComp2_p.ReferenceComponent, "Is not equal");
                        }
                    }
                    // A changed drafting flag is always an error and has no setting to switch it
                    // off.
                    if (AsComp1_p.IsDraftingComponent != AsComp2_p.IsDraftingComponent)
                    {
                        CheckBoxData_CompairResultASD.ResultMsgDetailedListAddValueDif1_ValueDiffReason(VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_ERR, "IsDraft.Comp", "Is DraftingComponent", AsComp1_p[PrintLevel.L2_MiddelInfo], AsComp1_p[PrintLevel.L1_ShortInfo], AsComp1_p.IsDraftingComponent, AsComp2_p.IsDraftingComponent, "Is not equal");
                    }

                    // The temporary copies keep the original callouts intact for the "before ->
                    // after" text built below.
                    if (CBCompairSettings_Obj.Callout_DoCompare)
                    {
                        string AsComp1_Callout_tmp = AsComp1_p.Callout;
                        string AsComp2_Callout_tmp = AsComp2_p.Callout;
                        // Callouts that differ start as an error. They drop to a warning only if
                        // stripping leading zeros makes them equal.
                        if ((AsComp1_p.Callout ?? "") != (AsComp2_p.Callout ?? ""))
                        {
                            // UnVergleiche können unter Schritt(Settings) auf Warning-gesetzt werden
                            VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum tmpBehandlung = VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_ERR;
                            string tmpLevel2 = "Callout";
                            // -- LZeros enfernen ?
                            if (CBCompairSettings_Obj.Callout_RemoveLeading0)
                            {
                                // `TrimStart('0')` removes every leading zero, so "007" and "7"
                                // both become "7".
                                AsComp1_Callout_tmp = AsComp1_Callout_tmp.TrimStart('0');
                                AsComp2_Callout_tmp = AsComp2_Callout_tmp.TrimStart('0');
                                // --Kein Fehler mehr?--
                                if ((AsComp1_Callout_tmp ?? "") == (AsComp2_Callout_tmp ?? ""))
                                {
                                    // UnVergleiche können unter Schritt(Settings) auf Warning-gesetzt werden
                                    tmpBehandlung = VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_WRN;
                                    // The label becomes "Callout:Comp.with.cleand.L.Zeros" and is
                                    // passed as both message levels in the call below.
                                    tmpLevel2 = string.Concat(tmpLevel2, string.Format(":Comp.with.cleand.L.Zeros"));
                                    // alt werte Ausgebn
                                    if ((AsComp1_p.Callout ?? "") != (AsComp1_Callout_tmp ?? ""))
                                    {
                                        // In the format string, index 1 is the cleaned value and
                                        // index 0 the original. For "007" this gives "7 CleandUp
                                        // L.Zeros:[007->7]". A side that had no leading zeros
                                        // keeps its plain value.
                                        AsComp1_Callout_tmp = string.Format("{1} CleandUp L.Zeros:[{0}->{1}]", AsComp1_p.Callout, AsComp1_Callout_tmp);
                                    }
                                    if ((AsComp2_p.Callout ?? "") != (AsComp2_Callout_tmp ?? ""))
                                    {
                                        AsComp2_Callout_tmp = string.Format("{1} CleandUp L.Zeros:[{0}->{1}]", AsComp2_p.Callout, AsComp2_Callout_tmp);
                                    }
                                }
                            }
                            // A single message is written: either the plain error with the raw
                            // callouts, or the warning with the annotated values.
                            CheckBoxData_CompairResultASD.ResultMsgDetailedListAddValueDif1_ValueDiffReason(tmpBehandlung, tmpLevel2, tmpLevel2, AsComp1_p[PrintLevel.L2_MiddelInfo], AsComp1_p[PrintLevel.L1_ShortInfo], AsComp1_Callout_tmp, AsComp2_Callout_tmp, "Is not equal");
                        }
                    }
                    // The arrangement's severity comes from the settings instead of being fixed.
                    if ((AsComp1_p.ComponentArrangement.UsedArrangement ?? "") != (AsComp2_p.ComponentArrangement.UsedArrangement ?? ""))
                    {
                        CheckBoxData_CompairResultASD.ResultMsgDetailedListAddValueDif1_ValueDiffReason(CBCompairSettings_Obj.Arrangement_DiffAs_enum, "CompArr.UsedArr", "ComponentArrangement.UsedArrangement", AsComp1_p[PrintLevel.L2_MiddelInfo], AsComp1_p[PrintLevel.L1_ShortInfo], AsComp1_p.ComponentArrangement.UsedArrangement, AsComp2_p.ComponentArrangement.UsedArrangement, "Is not equal");
                    }
                    if (AsComp1_p.ComponentLevel != AsComp2_p.ComponentLevel)
                    {
                        CheckBoxData_CompairResultASD.ResultMsgDetailedListAddValueDif1_ValueDiffReason(VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_ERR, "CompLev", "ComponentLevel", AsComp1_p[PrintLevel.L2_MiddelInfo], AsComp1_p[PrintLevel.L1_ShortInfo], AsComp1_p.ComponentLevel, AsComp2_p.ComponentLevel, "Is not equal");
                    }
                    // The raw names decide whether to look further. Only if the cleaned forms also
                    // differ is an error reported, and it shows the raw names.
                    if ((AsComp1_p.InstanceName ?? "") != (AsComp2_p.InstanceName ?? ""))
                    { 
                             //Fahre am besten fort mit dem Abgleich der Variable-namen
                            string tmp1 = "";
                            string tmp2 = ""; 
                            tmp1= InstanceNameForCompair(AsComp1_p.InstanceName, CBCompairSettings_Obj);
                            tmp2= InstanceNameForCompair(AsComp2_p.InstanceName, CBCompairSettings_Obj);

                        if ((tmp1 ?? "") != (tmp2 ?? ""))
                        {
                            CheckBoxData_CompairResultASD.ResultMsgDetailedListAddValueDif1_ValueDiffReason(VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_ERR, "InstName", "InstanceName", AsComp1_p[PrintLevel.L2_MiddelInfo], AsComp1_p[PrintLevel.L1_ShortInfo], AsComp1_p.InstanceName, AsComp2_p.InstanceName, "Is not equal");
                        }
                    }
                    if (CBCompairSettings_Obj.Mating_DoCompare)
                    {
                        if (AsComp1_p.Mating != AsComp2_p.Mating)
                        {
                            CheckBoxData_CompairResultASD.ResultMsgDetailedListAddValueDif1_ValueDiffReason(VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_ERR, "Mating", "Mating", AsComp1_p[PrintLevel.L2_MiddelInfo], AsComp1_p[PrintLevel.L1_ShortInfo], AsComp1_p.Mating.ToString(), AsComp2_p.Mating.ToString(), "Is not equal");
                        }
                    }
                    // The shared static tolerance on `Matrix` is loaded from the settings before
                    // the matrix comparison. Because it is static, it applies to all `Matrix`
                    // values until it is set again.
                    Matrix.DeviationMax = CBCompairSettings_Obj.Matrix_DeviationMax;
                    if (CBCompairSettings_Obj.TranslMatrix_DoCompare)
                    {
                        // `!=` here is the `Matrix` operator. It is also used for the file/matrix
                        // pairing case in `AsCompMatch`.
                        if (AsComp1_p.Matrix != AsComp2_p.Matrix)
                        {

                            // Besides the message, a flag on the specific assembly result records
                            // that a translation matrix differed.
                            this.CheckBoxData_CompairResult.AssemblyDataRes.SpecificRes.TranslMatrixHasError = true;
                            // Each matrix is rendered with the other one as its argument, and the
                            // limit is printed with six decimals.
                            CheckBoxData_CompairResultASD.ResultMsgDetailedListAddValueDif1_ValueDiffReason(VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_ERR, "Transl.Matrix", "Translation.Matrix", AsComp1_p[PrintLevel.L2_MiddelInfo], AsComp1_p[PrintLevel.L1_ShortInfo], AsComp1_p.Matrix.ToString(AsComp2_p.Matrix), AsComp2_p.Matrix.ToString(AsComp1_p.Matrix), string.Format("More then:{0,0:F6}", CBCompairSettings_Obj.Matrix_DeviationMax), AsComp1_p.Matrix.DifXYZReasonText_toString(AsComp2_p.Matrix));
                        }
                    }
                    if (CBCompairSettings_Obj.MemberCount_DoCompare)
                    {
                        // A difference up to the allowed maximum passes. For example, with counts
                        // 12 and 9 and a maximum of 2, the gap of 3 is reported with the text
                        // "Abs(12-9)=3>2".
                        if (Math.Abs(AsComp1_p.MemberCount - AsComp2_p.MemberCount) > CBCompairSettings_Obj.MemberCountDeviationMax)
                        {
                            string InfoText_Add_tmp = string.Format("Abs({0}-{1})={2}>{3}", AsComp1_p.MemberCount, AsComp2_p.MemberCount, Math.Abs(AsComp1_p.MemberCount - AsComp2_p.MemberCount), CBCompairSettings_Obj.MemberCountDeviationMax);
                            CheckBoxData_CompairResultASD.ResultMsgDetailedListAddValueDif1_ValueDiffReason(CBCompairSettings_Obj.MemberCount_Dif_As, "MembCount", "MemberCount", AsComp1_p[PrintLevel.L2_MiddelInfo], AsComp1_p[PrintLevel.L1_ShortInfo], AsComp1_p.MemberCount.ToString(), AsComp2_p.MemberCount.ToString(), InfoText_Add_tmp);
                        }
                    }
                    if (CBCompairSettings_Obj.RefsetCurr_DoCompare)
                    {
                        if ((AsComp1_p.RefsetCurr ?? "") != (AsComp2_p.RefsetCurr ?? ""))
                        {
                            CheckBoxData_CompairResultASD.ResultMsgDetailedListAddValueDif1_ValueDiffReason(VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_ERR, "RefSetCur", "RefSetCurr", AsComp1_p[PrintLevel.L2_MiddelInfo], AsComp1_p[PrintLevel.L1_ShortInfo], AsComp1_p.RefsetCurr, AsComp2_p.RefsetCurr, "Is not equal");
                        }
                    }






                    // -- UG_Geometry --
                    if ((AsComp1_p.UG_Geometry ?? "") != (AsComp2_p.UG_Geometry ?? ""))
                    {
                        // The geometry string is always compared, with no setting to turn it off.
                        CheckBoxData_CompairResultASD.ResultMsgDetailedListAddValueDif1_ValueDiffReason(VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_ERR, "UGGeo", "UG_Geometry", AsComp1_p[PrintLevel.L2_MiddelInfo], AsComp1_p[PrintLevel.L1_ShortInfo], AsComp1_p.UG_Geometry, AsComp2_p.UG_Geometry, "Is not equal");
                    }





                    // -- SuppressByExpression --
                    if (CBCompairSettings_Obj.SuppressByExpression_DoCompare)
                    {
                        if ((AsComp1_p.SuppressByExpression ?? "") != (AsComp2_p.SuppressByExpression ?? ""))
                        {
                            CheckBoxData_CompairResultASD.ResultMsgDetailedListAddValueDif1_ValueDiffReason(VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_ERR, "Suppr.ByExpr", "SuppressByExpression", AsComp1_p[PrintLevel.L2_MiddelInfo], AsComp1_p[PrintLevel.L1_ShortInfo], AsComp1_p.SuppressByExpression, AsComp2_p.SuppressByExpression, "Is not equal");
                        }
                    }



                    if (CBCompairSettings_Obj.SuppressState_DoCompare)
                    {
                        if ((AsComp1_p.SuppressState ?? "") != (AsComp2_p.SuppressState ?? ""))
                        {
                            CheckBoxData_CompairResultASD.ResultMsgDetailedListAddValueDif1_ValueDiffReason(VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_ERR, "Suppr.State", "SuppressState", AsComp1_p[PrintLevel.L2_MiddelInfo], AsComp1_p[PrintLevel.L1_ShortInfo], AsComp1_p.SuppressState, AsComp2_p.SuppressState, "Is not equal");
                        }
                    }
                }
            }
        } // AsCompDo



        /// <summary>
        /// Decides whether two components belong together and, if so, records on both which rule
        /// paired them. Rules are tried in priority order: handle, then instance handle (level 1
        /// only), then part-file names together with an equal matrix. With
        /// `CompCond_OnlyHandleForCompair` set, only the handle rule is tried.
        /// </summary>
        private bool AsCompMatch(Data_cls.Component AsComp1_p, Data_cls.Component AsComp2_p, bool CompCond_OnlyHandleForCompair)
        {
            bool AsCompMatch = default;

            AsCompMatch = false;
            // A component that is already paired can never be paired again, so each component ends
            // up in at most one pair.
            if ((AsComp1_p.CompMatchFoundAndIsCompaired | AsComp2_p.CompMatchFoundAndIsCompaired) == false)
            {
             
                  // Both components must pass `AsCompDoCompareCheck`. A component that fails it is
                  // neither matched here nor reported as missing later.
                  if ((!AsCompDoCompareCheck(AsComp1_p) | !AsCompDoCompareCheck(AsComp2_p)) == false)
                {
                    // Compair
                    checked
                    {
                        // Priorität Compair HandelforCompair
                        if (Operators.CompareString(AsComp1_p.HandleForCompair, AsComp2_p.HandleForCompair, true) == 0)
                        {
                            AsComp1_p.CompMatchCase = AsCompMatchCase_enum.C1_Handel;
                            AsComp2_p.CompMatchCase = AsComp1_p.CompMatchCase;
                            AsCompMatch = true;
                        }
                        else
                        {
                            // The weaker rules are skipped in the first pass of `CompairAssembly`.
                            // Every handle pairing across the lists is settled before they can
                            // claim a partner.
                            if (CompCond_OnlyHandleForCompair == false)
                            {
                                // Priorität Compair InstanceHandleForCompair, denn der ist geräteunabhängiger, als Handel4Compair 
                                if (AsComp1_p.ComponentLevel == 1 & AsComp2_p.ComponentLevel == 1 & Operators.CompareString(AsComp1_p.InstanceHandleForCompair, AsComp2_p.InstanceHandleForCompair, true) == 0)
                                {
                                    // The single `&` evaluates all three conditions, including the
                                    // string compare, even when a level is not 1.
                                    AsComp1_p.CompMatchCase = AsCompMatchCase_enum.C2_InstHandel;
                                    AsComp2_p.CompMatchCase = AsComp1_p.CompMatchCase;
                                    AsCompMatch = true;
                                }
                                else
                                {
                                    // -- Priorität Compair File(PN0PRP) auch kommpair matrix (über T ,R) 
                                    // -- Wenn leer, dann kein Match
                                    if ((AsComp1_p.File_PN ?? "") == "" | (AsComp2_p.File_PN ?? "") == "" | (AsComp1_p.File_PRN ?? "") == "" | (AsComp2_p.File_PRN ?? "") == "")
                                    {
                                        // An empty `File_PN` or `File_PRN` on either side rules
                                        // out the file/matrix case, so blank file names never
                                        // count as a match.
                                        AsCompMatch = false;
                                    }
                                    else
                                    {
                                        // Both file names must match case-insensitively and the
                                        // matrices must be equal under the current
                                        // `Matrix.DeviationMax`.
                                        if (Operators.CompareString(AsComp1_p.File_PN, AsComp2_p.File_PN, true) == 0 & Operators.CompareString(AsComp1_p.File_PRN, AsComp2_p.File_PRN, true) == 0 & AsComp1_p.Matrix == AsComp2_p.Matrix)
                                        {
                                            AsComp1_p.CompMatchCase = AsCompMatchCase_enum.C4_File_Matrix;
                                            AsComp2_p.CompMatchCase = AsComp1_p.CompMatchCase;
                                            AsCompMatch = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return AsCompMatch;
        } // AsCompMatch

        /// <summary>
        /// Compares two component lists in three stages: pairing by handle only, pairing by all
        /// rules among the still-unpaired components, then reporting every comparable component
        /// left unpaired on either side. The paired flags on the components are only set here,
        /// never cleared.
        /// </summary>
        public void CompairAssembly(List<Data_cls.Component> CbData1_Assembly_Components, List<Data_cls.Component> CbData2_Assembly_Components)
        {
            checked
            {
                string DefiniertIn_tmp = "AS.Comp";
                CompairResultASD_cls CheckBoxData_CompairResultASD = CheckBoxData_CompairResult.AssemblyDataRes;
                // First pass, handle matches only. Each first-list component takes the first
                // unpaired partner that matches.
                foreach (Data_cls.Component AsCompData1 in CbData1_Assembly_Components) // AsCompData1
                    {
                    foreach (Data_cls.Component AsCompData2 in CbData2_Assembly_Components) // AsCompData2
                        {
                        // Running this pass first gives handles priority. Suppose A1 has handle
                        // "X" and instance handle "I", B1 has handle "Y" and instance handle "I",
                        // and B2 has handle "X". Pass one pairs A1 with B2, whereas a single
                        // combined pass would pair A1 with B1 through the instance handle and
                        // leave B2 unpaired.
                        if (AsCompMatch(AsCompData1, AsCompData2, true))
                        {
                            AsCompDo(AsCompData1, AsCompData2);
                            break;
                        }
                    }
                }
                // Second pass, all rules. Components paired in pass one are rejected at once by
                // `AsCompMatch`.
                foreach (Data_cls.Component AsCompData1 in CbData1_Assembly_Components) // AsCompData1
                    {
                    foreach (Data_cls.Component AsCompData2 in CbData2_Assembly_Components) // AsCompData2 
                        {
                        {
                            // The `break` ends the search for this first-list component after its
                            // first partner. Every pair costs one scan of the second list.
                            if (AsCompMatch(AsCompData1, AsCompData2, false))
                            {
                                AsCompDo(AsCompData1, AsCompData2);
                                break;
                            }
                        }
                    }
                }


                // -- ausgabe Die noch nicht gematchen Components  --
                foreach (Data_cls.Component AsCompData1 in CbData1_Assembly_Components) // AsCompData1
                {
                    // A component still unpaired after both passes has no counterpart in the other
                    // list.
                    if (AsCompData1.CompMatchFoundAndIsCompaired == false)
                    {
                        // Only components that pass `AsCompDoCompareCheck` are reported. The same
                        // check kept the others out of matching.
                        if (AsCompDoCompareCheck(AsCompData1))
                        {
                            // The missing entry is reported as an error against `CbData1`, or
                            // against `CbData2` for the second list, and the assembly result's
                            // `RefCompIsMissing` flag is set.
                            CheckBoxData_CompairResultASD.SpecificRes.RefCompIsMissing = true;
                            CheckBoxData_CompairResultASD.ResultMsgDetailedListAddRefValueNotFound(CbData1, DefiniertIn_tmp, "", AsCompData1[PrintLevel.L2_MiddelInfo], VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_ERR);
                        }
                    }
                }
                foreach (Data_cls.Component AsCompData2 in CbData2_Assembly_Components) // AsCompData2
                {
                    if (AsCompData2.CompMatchFoundAndIsCompaired == false)
                    {
                        if (AsCompDoCompareCheck(AsCompData2))
                        {
                            CheckBoxData_CompairResultASD.SpecificRes.RefCompIsMissing = true;
                            CheckBoxData_CompairResultASD.ResultMsgDetailedListAddRefValueNotFound(CbData2, DefiniertIn_tmp, "", AsCompData2[PrintLevel.L2_MiddelInfo], VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_ERR);
                        }
                    }
                }


            }
        } // CompairAssembly



         /// <summary>
         /// Compares the object counts of two layers and writes any difference beyond the allowed
         /// deviation to the model result, not the assembly result.
         /// </summary>
         private void LayerDifGet(Data_cls.Layer Layer1, Data_cls.Layer Layer2)
        {
            string DefiniertIn_tmp = "LayHas_nObj";
            string MsgDetailedListLevel1 = "Layer has n Objects";
            // Differences up to `LayerObjects_n_DeviationMax` pass. For example, with 40 and 35
            // objects and a maximum of 3, the gap of 5 is reported.
            if (Math.Abs(Layer1.Objects_n - Layer2.Objects_n) > CBCompairSettings_Obj.LayerObjects_n_DeviationMax)
            {
                // `LayerObjects_n_dif_AsErr` chooses error or warning. The reason text puts the
                // second count in parentheses, giving "Abs(40-(35))=5" for the example above.
                CheckBoxData_CompairResult.ModelDataRes.ResultMsgDetailedListAddValueDif1_ValueDiffReason(CBCompairSettings_Obj.LayerObjects_n_dif_AsErr ? VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_ERR : VALSALOR.PlmJobManager.JobServer.DiffEsimated_As_enum.DiffReport_as_WRN, DefiniertIn_tmp, MsgDetailedListLevel1, Layer1.NamePrint, Layer2.NamePrint, Layer1.Objects_n, Layer2.Objects_n, string.Format("Layer Objects n DeviationMax DifMax>{0:F0}", CBCompairSettings_Obj.LayerObjects_n_DeviationMax), string.Format("Abs({0}-({1}))={2}", Layer1.Objects_n, Layer2.Objects_n, Math.Abs(Layer1.Objects_n - Layer2.Objects_n)));
            }
        }

     


    } // Tools_cls
} // namespace_cls
