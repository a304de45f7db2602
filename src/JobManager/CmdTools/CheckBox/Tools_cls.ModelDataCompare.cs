/*
 * Compares the model data of two sources and writes each difference it finds into one shared
 * result collector, CheckBoxData_CompairResult.ModelDataRes. CompairModelData works in fixed
 * stages, and CBCompairSettings_Obj.ModelData_DoCompare decides which stages run: layer object
 * counts, the prototype analysis helper, reference-set solid properties (counts, volume, centre of
 * gravity, moment of inertia), feature counters and body attributes. Each stage pairs entries by
 * case-insensitive name or handle, takes the paired entry out of a second-side list, and then
 * reports whatever is left unpaired. Because of those removals, and because refset volumes are
 * rescaled in place, the second model's Layers and Refsets lists and both models' refset volumes
 * are changed after the call. Configured thresholds and classification rules set how severe a
 * numeric deviation is, and ModelBodysCheck_TextGet builds the labels for the solid-body messages.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.IO;
using System.Xml;
using System.IO.Compression;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using VALSALOR;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;
using JobManagerResultClassification;
using System.Xml.Serialization;
using CheckBoxConfigSettings;
namespace JobManager.CmdTools.CheckBox
{
    public partial class Tools_cls
    {
        public partial class CheckBoxSections
        {
            /// <summary>
            /// Section descriptors, each built from a short tag, a readable title and a distinct
            /// power of two (from 2 up to 1048576, which is 2^20), so any set of them fits in one
            /// integer as bits without two sections sharing a bit.
            /// </summary>
            public static Section_cls XmLFile = new Section_cls("Xml", "Xml.File", 2);
            public static Section_cls PH = new Section_cls("PH", "Partheader Data", 4);
            public static Section_cls MD = new Section_cls("MD", "Model Data", 8);
            public static Section_cls ASD = new Section_cls("AS", "Assembly Data", 16);
            public static Section_cls DR = new Section_cls("DR", "Drawing Data", 32);
            public static Section_cls DC = new Section_cls("DC", "Drawings Compair via merg.tif", 128);
            public static Section_cls PF = new Section_cls("PF", "Performance Data", 512);
            public static Section_cls EN_25_DRF = new Section_cls("EN25", "Entity Data 25:Drafting", 1024);
            public static Section_cls EN_26_DIM = new Section_cls("EN26", "Entity Data 26:Dimensions)", 2048);
            public static Section_cls PI = new Section_cls("PI", "Part Information", 1048576);
            public partial class Section_cls
            {
                private string _NameShort;
                private string _NameFull;
                private int _BinaryValue;
            }
        }

        /// <summary>
        /// 'ModelData COmpair
        ///  Und einige einfache Daten auf gleichheit prÃ¼fen
        /// (nur Standart Eintrag 0.Layer wird nicht verglichen)
        /// </summary>
        public void CompairModelData(Data_cls.ModelData_cls CbData1_ModelData_p, Data_cls.ModelData_cls CbData2_ModelData_p, [Optional, DefaultParameterValue(null)] CheckBoxConfigSettings.CBConfig_Settings_cls CBConfig_Settings_obj_p, [Optional, DefaultParameterValue(null)] ref VALSALOR.PlmJobManager.JobServer.CheckBoxDataCollection_cls CheckBoxDataColl_obj_p)
        {
            // Every message written below, from every stage, goes into this one collector; the
            // prototype helper created further down is handed the same ModelDataRes.
            Tools_cls.CompairResult_cls CompairResult = CheckBoxData_CompairResult.ModelDataRes;

            // Schnittmenge auf 'gleichheit prÃ¼fen
            if (CBCompairSettings_Obj.ModelData_DoCompare == 0)
            {
                // This layer pass runs only when ModelData_DoCompare equals zero; each side-one
                // layer is paired with the first side-two layer of the same name.
                foreach (Data_cls.Layer d in CbData1_ModelData_p.Layers)
                {
                    if (Operators.CompareString(d.Name, "0", true) != 0)
                    {
                        // bzw anstatt Remove nachher DifAnzeige
                        bool gefunden = false;
                        // Inner search over side two's current Layers list, which gets shorter
                        // each time a layer is paired.
                        foreach (Data_cls.Layer d1 in CbData2_ModelData_p.Layers)
                        {
                            // CompareString with true as its last argument ignores case, so
                            // "Layer1" on one side pairs with "LAYER1" on the other; a return of
                            // zero means equal.
                            if (Operators.CompareString(d.Name, d1.Name, true) == 0)
                            {
                                // LayerDifGet receives the side-one layer first and its side-two
                                // partner second.
                                LayerDifGet(d, d1);
                                //Entry abräumen
                                CbData2_ModelData_p.Layers.Remove(d1);
                                // The partner has just been removed from side two's Layers, which
                                // is the list the inner foreach walks, so the break below must
                                // stay: continuing the enumeration after Remove would make the
                                // enumerator throw. Removing also means that a second side-one
                                // layer with the same name pairs with the next duplicate, or with
                                // nothing.
                                gefunden = true;
                                break;
                            }
                        }
                        // bzw anstatt Remove nachher DifAnzeige
                        if (!gefunden)
                        {
                            // With no partner on side two, a placeholder with the same name and
                            // zero objects stands in, so LayerDifGet compares the layer against an
                            // empty one; the placeholder is never added to side two's list.
                            Data_cls.Layer d1 = new Data_cls.Layer();
                            d1.Name = d.Name;
                            d1.Objects_n = 0L;
                            LayerDifGet(d, d1);
                        }
                    }
                }
                // unterschiede anzeigen
                foreach (Data_cls.Layer d in CbData2_ModelData_p.Layers)
                {
                    // Only unpaired side-two layers reach this loop, because every paired one was
                    // removed above; here the side-two layer is the first argument and the
                    // zero-object placeholder the second, the reverse of the side-one missing
                    // case.
                    if (Operators.CompareString(d.Name, "0", true) != 0)
                    {
                        Data_cls.Layer d1 = new Data_cls.Layer();
                        d1.Name = d.Name;
                        d1.Objects_n = 0L;
                        LayerDifGet(d, d1);
                    }
                }
            }
            // Ende: 'ModelData COmpair
            // 'PrototypeAnalysis
            PrototypeAnalysisDataCompair_cls PrototypeAnalysisDataCompair = new PrototypeAnalysisDataCompair_cls(CheckBoxData_CompairResult.ModelDataRes);
            // The helper is created in every mode because the solid-body stage reads its
            // PartAndAssemblySolidBodiesDoAnalyse, PartAndAssemblySolidBodiesDiff_as_Error and
            // N1_Data_found members; only the comparison call itself depends on the mode.
            if (CBCompairSettings_Obj.ModelData_DoCompare == Settings_cls.ModelDataDoCompairEnum.ProtoTypeOnly | CBCompairSettings_Obj.ModelData_DoCompare == Settings_cls.ModelDataDoCompairEnum.YES)
            {                            
                // Passing by ref lets AnalyseViaCompare replace the caller's collection object,
                // not only change its contents.
                PrototypeAnalysisDataCompair.AnalyseViaCompare(CbData1_ModelData_p.PrototypeAnalysis, CbData2_ModelData_p.PrototypeAnalysis, CBConfig_Settings_obj_p, ref CheckBoxDataColl_obj_p);
            }
            // Ende: 'PrototypeAnalysis
            if (CBCompairSettings_Obj.ModelData_DoCompare == Settings_cls.ModelDataDoCompairEnum.YES | CBCompairSettings_Obj.ModelData_DoCompare == Settings_cls.ModelDataDoCompairEnum.SolidBodyAnalyseOnly)
            {
                // CHECK BODY
                {
                    // Label used in not-found reports; a refset without components gets
                    // "RefSet.Empty" instead.
                    string ModeID_Text = "RefSet";

                    // Schnittmenge auf 'gleichheit prÃ¼fen
                    foreach (Data_cls.Refset d in CbData1_ModelData_p.Refsets)
                    {
                        // bzw anstatt Remove nachher DifAnzeige
                        bool gefunden = false;
                        foreach (Data_cls.Refset d1 in CbData2_ModelData_p.Refsets)
                        {
                            // A pair is considered only when both names match the include list and
                            // neither matches the ignore list. Names filtered out are never
                            // removed from side two, and the leftover loop applies the same
                            // filter, so such names are reported nowhere. The single & evaluates
                            // all four lookups on every iteration.
                            if (VALSALOR.Tools.JF_ToolsString.StringIsLikeOneElementInStringArray(CBCompairSettings_Obj.RefsetNames_IncludeList, d.Name).ResultIsEverythingOk
                                & VALSALOR.Tools.JF_ToolsString.StringIsLikeOneElementInStringArray(CBCompairSettings_Obj.RefsetNames_IncludeList, d1.Name).ResultIsEverythingOk
                                & !VALSALOR.Tools.JF_ToolsString.StringIsLikeOneElementInStringArray(CBCompairSettings_Obj.RefsetNames_IgnorList, d.Name).ResultIsEverythingOk
                                & !VALSALOR.Tools.JF_ToolsString.StringIsLikeOneElementInStringArray(CBCompairSettings_Obj.RefsetNames_IgnorList, d1.Name).ResultIsEverythingOk)
                            {
                                // Case-insensitive name equality decides the pair, and it is
                                // checked only after the filter has passed.
                                if (Operators.CompareString(d.Name, d1.Name, true) == 0)
                                {
                                    // When the helper turns solid-body analysis off, the pair is
                                    // still consumed and removed below, but no property is
                                    // compared.
                                    if (PrototypeAnalysisDataCompair.PartAndAssemblySolidBodiesDoAnalyse)
                                    {
                                        // Component counts must match exactly and are checked in
                                        // YES mode only; the entry is written with a fixed true
                                        // flag rather than with the helper's error setting.
                                        if (CBCompairSettings_Obj.ModelData_DoCompare == Settings_cls.ModelDataDoCompairEnum.YES &
                                            d.ObjectsComps_n != d1.ObjectsComps_n)
                                        {
                                            CompairResult.ResultMsgDetailedListAddValueDif(true, "Refset.O.Comp_n", "Refset.ObjectsComps_n", d.NamePrint, d.ObjectsComps_n, d1.ObjectsComps_n);
                                        }

                                        // All volume-related checks below need both refsets to
                                        // have a volume; when only one of them does, the else
                                        // branch reports that instead.
                                        if (d.hasVolume & d1.hasVolume)
                                        {
                                            // Wire counts may differ by up to
                                            // ObjectsWire_n_DeviationMax. Example: 12 and 9 with a
                                            // maximum of 2 give Abs(12-(9))=3, which exceeds 2 and
                                            // is reported; the severity comes from
                                            // ObjectsWire_n_dif_AsErr, not from the helper.
                                            if (CBCompairSettings_Obj.ModelData_DoCompare == Settings_cls.ModelDataDoCompairEnum.YES &
                                                Math.Abs(d.ObjectsWire_n - d1.ObjectsWire_n) > CBCompairSettings_Obj.ObjectsWire_n_DeviationMax)
                                            {
                                                // ResultMsgShortInfo_DoAdd is set from the helper's
                                                // error setting before each solid-body entry is
                                                // added.
                                                CompairResult.ResultMsgShortInfo_DoAdd = PrototypeAnalysisDataCompair.PartAndAssemblySolidBodiesDiff_as_Error;
                                                // The detail holds the threshold text and the worked
                                                // difference, for instance "Abs(12-(9))=3", so the
                                                // report shows how the value was reached.
                                                CompairResult.ResultMsgDetailedListAddValueDif1_ValueDiffReason((CBCompairSettings_Obj.ObjectsWire_n_dif_AsErr ? DiffEsimated_As_enum.DiffReport_as_ERR : DiffEsimated_As_enum.DiffReport_as_WRN), "Refset.O.Wire_n", "Refset.ObjectsWire_n", d.NamePrint, d.NamePrint, d.ObjectsWire_n, d1.ObjectsWire_n, string.Format("Refset ObjectsWire n DifMax>{0:F0}", CBCompairSettings_Obj.ObjectsWire_n_DeviationMax), string.Format("Abs({0}-({1}))={2}", d.ObjectsWire_n, d1.ObjectsWire_n, Math.Abs(d.ObjectsWire_n - d1.ObjectsWire_n)), "");
                                            }
                                            // Same threshold scheme for 3D feature counts, but
                                            // here the severity follows
                                            // PartAndAssemblySolidBodiesDiff_as_Error.
                                            if (CBCompairSettings_Obj.ModelData_DoCompare == Settings_cls.ModelDataDoCompairEnum.YES &
                                                Math.Abs(d.Feature3D_n - d1.Feature3D_n) > CBCompairSettings_Obj.Refset_Feature3D_n_DeviationMax)
                                            {
                                                CompairResult.ResultMsgShortInfo_DoAdd = PrototypeAnalysisDataCompair.PartAndAssemblySolidBodiesDiff_as_Error;
                                                CompairResult.ResultMsgDetailedListAddValueDif1_ValueDiffReason((PrototypeAnalysisDataCompair.PartAndAssemblySolidBodiesDiff_as_Error ? DiffEsimated_As_enum.DiffReport_as_ERR : DiffEsimated_As_enum.DiffReport_as_WRN), "Refset.Feat3D_n", "Refset.Feature3D_n", d.NamePrint, d.NamePrint, d.Feature3D_n, d1.Feature3D_n, string.Format("Refset Feature3D_n DifMax>{0:F0}", CBCompairSettings_Obj.Refset_Feature3D_n_DeviationMax), string.Format("Abs({0}-({1}))={2}", d.Feature3D_n, d1.Feature3D_n, Math.Abs(d.Feature3D_n - d1.Feature3D_n)), "");
                                            }
                                            // Volume body counts allow no deviation: any
                                            // difference greater than zero is reported.
                                            if (CBCompairSettings_Obj.ModelData_DoCompare == Settings_cls.ModelDataDoCompairEnum.YES &
                                                Math.Abs(d.VolumeBodies_n - d1.VolumeBodies_n) > 0L)
                                            {
                                                CompairResult.ResultMsgShortInfo_DoAdd = PrototypeAnalysisDataCompair.PartAndAssemblySolidBodiesDiff_as_Error;
                                                CompairResult.ResultMsgDetailedListAddValueDif(PrototypeAnalysisDataCompair.PartAndAssemblySolidBodiesDiff_as_Error, "Refset.VolBod_n", "Refset.VolumeBodys_n", d.NamePrint, d.VolumeBodies_n, d1.VolumeBodies_n);
                                            }

                                            // Body AktiveRefset hat als Wert  m^3 der Rest mm^3
                                            // VOL Check
                                            d.Volume *= 1000;
                                            // Both volumes are multiplied by 1000 in place, on the
                                            // refset objects the caller passed in, so they keep
                                            // the scaled value after the call, and every later
                                            // figure and message in this branch uses it.
                                            d1.Volume *= 1000;

                                            // Dif is the absolute difference and Max the larger
                                            // volume; Percent is Dif relative to Max, rounded to 6
                                            // places. Example: 2000 and 1990 give Dif 10, Max 2000
                                            // and Percent 10*100/2000 = 0.5.
                                            double Dif = System.Math.Abs(d.Volume - d1.Volume);
                                            double Percent;

                                            double Max;
                                            Max = d.Volume;
                                            if (d1.Volume > Max)
                                                Max = d1.Volume;

                                            Percent = Math.Round(Dif * 100 / Max, 6);

                                            // When both volumes are zero the division above is
                                            // 0/0, which gives NaN for doubles; this resets the
                                            // percentage to 0 so that the later classification
                                            // sees no deviation.
                                            if (Max == 0 & Dif == 0)
                                                Percent = 0;

                                            // Plausi
                                            if (CBCompairSettings_Obj.VolumeCheckMethod == Settings_cls.VolumeCheckMethodEnum.Volume_Value_Dif | CBCompairSettings_Obj.VolumeCheckMethod == Settings_cls.VolumeCheckMethodEnum.Both)
                                            {
                                                // Absolute check, used when VolumeCheckMethod is
                                                // Volume_Value_Dif or Both; the extended data
                                                // records both volumes and the rounded difference
                                                // only when they differ.
                                                if (Dif != 0)
                                                {
                                                    CompairResult.ResultMsgExtendedDataAdd("RefsetVol1", d.Volume + "");
                                                    CompairResult.ResultMsgExtendedDataAdd("RefsetVol2", d1.Volume + "");
                                                    CompairResult.ResultMsgExtendedDataAdd("RefsetVoldifAbs", Math.Round(Dif, 6) + "");
                                                }

                                                // The absolute difference is classified against
                                                // VolumeDeviation_ResultClassiRules, and only a
                                                // status other than OK leads to a report entry.
                                                ResultClassiRule_cls res = ResultClassificationEngine_cls.ValueInDeltaRange(CBCompairSettings_Obj.VolumeDeviation_ResultClassiRules, Dif, null);
                                                if ((CBCompairSettings_Obj.ModelData_DoCompare == Settings_cls.ModelDataDoCompairEnum.YES | CBCompairSettings_Obj.ModelData_DoCompare == Settings_cls.ModelDataDoCompairEnum.SolidBodyAnalyseOnly) & res.ResultStatus != ResultStatus_enum.OK)
                                                {
                                                    // A WRN status maps to a warning entry; every other
                                                    // status that is not OK maps to an error.
                                                    DiffEsimated_As_enum DifEsRes;
                                                    if (res.ResultStatus == ResultStatus_enum.WRN)
                                                    {
                                                        DifEsRes = DiffEsimated_As_enum.DiffReport_as_WRN;
                                                    }
                                                    else
                                                    {
                                                        DifEsRes = DiffEsimated_As_enum.DiffReport_as_ERR;
                                                    }
                                                    // The message holds the classification text plus the
                                                    // percentage, so a reader sees both measures even
                                                    // though only the absolute one was classified.
                                                    string ResultDataText = string.Format("{0} (percentage Deviation: {1}%)", res.ResultMsgExtData, Math.Round(Percent, 6));
                                                    // The label gets an extra note from
                                                    // ModelBodysCheck_TextGet when N1_Data_found is
                                                    // true, and the same flag is passed on as the last
                                                    // argument.
                                                    CompairResult.ResultMsgDetailedListAddValueDif1_ValueDiffReason(DifEsRes, "Refset.Vol", ModelBodysCheck_TextGet("Refset.Volume", PrototypeAnalysisDataCompair.N1_Data_found), d.NamePrint, d.NamePrint, d.Volume, d1.Volume, res.ResultMsg, ResultDataText, "mm^3", PrototypeAnalysisDataCompair.N1_Data_found);
                                                }
                                            }
                                            // Relative check for Volume_Percentage_Dif or Both;
                                            // with Both, one pair can produce two entries, one for
                                            // each measure.
                                            if (CBCompairSettings_Obj.VolumeCheckMethod == Settings_cls.VolumeCheckMethodEnum.Volume_Percentage_Dif | CBCompairSettings_Obj.VolumeCheckMethod == Settings_cls.VolumeCheckMethodEnum.Both)
                                            {
                                                if (Percent != 0)
                                                {
                                                    CompairResult.ResultMsgExtendedDataAdd("RefsetVol1", d.Volume + "");
                                                    CompairResult.ResultMsgExtendedDataAdd("RefsetVol2", d1.Volume + "");
                                                    CompairResult.ResultMsgExtendedDataAdd("RefsetVoldifRel", Percent + "");
                                                }

                                                
                                                // Percent is classified against its own rule set,
                                                // VolumeDeviationPercentage_ResultClassiRules, so
                                                // those thresholds are in percent; the example above
                                                // would be classified as 0.5.
                                                ResultClassiRule_cls res = ResultClassificationEngine_cls.ValueInDeltaRange(CBCompairSettings_Obj.VolumeDeviationPercentage_ResultClassiRules, Percent, null);
                                                if ((CBCompairSettings_Obj.ModelData_DoCompare == Settings_cls.ModelDataDoCompairEnum.YES | CBCompairSettings_Obj.ModelData_DoCompare == Settings_cls.ModelDataDoCompairEnum.SolidBodyAnalyseOnly) & res.ResultStatus != ResultStatus_enum.OK)
                                                {
                                                    DiffEsimated_As_enum DifEsRes;
                                                    if (res.ResultStatus == ResultStatus_enum.WRN)
                                                    {
                                                        DifEsRes = DiffEsimated_As_enum.DiffReport_as_WRN;
                                                    }
                                                    else
                                                    {
                                                        DifEsRes = DiffEsimated_As_enum.DiffReport_as_ERR;
                                                    }
                                                    // Mirror of the absolute case: the message adds the
                                                    // absolute difference in mm^3 next to the classified
                                                    // percentage.
                                                    string ResultDataText = string.Format("{0} (absolute Deviation: {1} {2})", res.ResultMsgExtData, Math.Round(Dif, 6), "mm^3");
                                                    CompairResult.ResultMsgDetailedListAddValueDif1_ValueDiffReason(DifEsRes, "Refset.VolPer", ModelBodysCheck_TextGet("Refset.VolumePercentage", PrototypeAnalysisDataCompair.N1_Data_found), d.NamePrint, d.NamePrint, d.Volume, d1.Volume, res.ResultMsg, ResultDataText, "mm^3", PrototypeAnalysisDataCompair.N1_Data_found);
                                                }
                                            }
                                            // 'COfGrav
                                            double Delta = Data_cls.Point3D.VectorDistance(d.CentreOfGravity, d1.CentreOfGravity);
                                            // Delta is the distance that VectorDistance returns
                                            // between the two centres of gravity, and it is
                                            // classified against
                                            // CentreOfGravity_ResultClassiRules.
                                            ResultClassiRule_cls res1 = ResultClassificationEngine_cls.ValueInDeltaRange(CBCompairSettings_Obj.CentreOfGravity_ResultClassiRules, Delta, null);
                                            // Unlike the other solid checks, this one can also be
                                            // switched off with CentreOfGravity_DoCompair.
                                            if ((CBCompairSettings_Obj.ModelData_DoCompare == Settings_cls.ModelDataDoCompairEnum.YES | CBCompairSettings_Obj.ModelData_DoCompare == Settings_cls.ModelDataDoCompairEnum.SolidBodyAnalyseOnly) & CBCompairSettings_Obj.CentreOfGravity_DoCompair & res1.ResultStatus != ResultStatus_enum.OK)
                                            {
                                                DiffEsimated_As_enum DifEsRes;
                                                if (res1.ResultStatus == ResultStatus_enum.WRN)
                                                {
                                                    DifEsRes = DiffEsimated_As_enum.DiffReport_as_WRN;
                                                }
                                                else
                                                {
                                                    DifEsRes = DiffEsimated_As_enum.DiffReport_as_ERR;
                                                }
                                                // The detail text lists the classification text,
                                                // then the per-axis difference and the 3D distance,
                                                // each on its own line with a column heading from
                                                // StartSpalteDetails_format.
                                                string ResultDataText = res1.ResultMsgExtData + "\r\n" + CompairResult.StartSpalteDetails_format("Difference In") + Data_cls.Point3D.DifReasonText_toString(d.CentreOfGravity, d1.CentreOfGravity) + "\r\n" + CompairResult.StartSpalteDetails_format("3D Dist") + Data_cls.Point3D.DifReasonVektor_toString(d.CentreOfGravity, d1.CentreOfGravity);
                                                // The point text for each side is built with
                                                // ToString, which takes the other side's point as
                                                // its argument.
                                                CompairResult.ResultMsgDetailedListAddValueDif1_ValueDiffReason(DifEsRes, "Refset.COfGrav", ModelBodysCheck_TextGet("Refset.CenterOfGravity", PrototypeAnalysisDataCompair.N1_Data_found), d.NamePrint, d.NamePrint, d.CentreOfGravity.ToString(d1.CentreOfGravity), d1.CentreOfGravity.ToString(d.CentreOfGravity), res1.ResultMsg, ResultDataText, "", PrototypeAnalysisDataCompair.N1_Data_found);
                                            }
                                            // 'Moment Of Inertia
                                            double Delta1 = Data_cls.Point3D.VectorDistance(d.MomentOfInertia, d1.MomentOfInertia);
                                            // Moments of inertia are held as Point3D and compared
                                            // the same way, by VectorDistance against
                                            // MomentOfInertia_ResultClassiRules; this check has no
                                            // separate on/off switch.
                                            ResultClassiRule_cls res2 = ResultClassificationEngine_cls.ValueInDeltaRange(CBCompairSettings_Obj.MomentOfInertia_ResultClassiRules, Delta1, null);
                                            if ((CBCompairSettings_Obj.ModelData_DoCompare == Settings_cls.ModelDataDoCompairEnum.YES | CBCompairSettings_Obj.ModelData_DoCompare == Settings_cls.ModelDataDoCompairEnum.SolidBodyAnalyseOnly) & res2.ResultStatus != ResultStatus_enum.OK)
                                            {
                                                DiffEsimated_As_enum DifEsRes;
                                                if (res2.ResultStatus == ResultStatus_enum.WRN)
                                                {
                                                    DifEsRes = DiffEsimated_As_enum.DiffReport_as_WRN;
                                                }
                                                else
                                                {
                                                    DifEsRes = DiffEsimated_As_enum.DiffReport_as_ERR;
                                                }
                                                // Only the 3D distance line is added here, without
                                                // the per-axis difference used for the centre of
                                                // gravity.
                                                string ResultDataText = res2.ResultMsgExtData + "\r\n" + CompairResult.StartSpalteDetails_format("3D Dist") + Data_cls.Point3D.DifReasonVektor_toString(d.MomentOfInertia, d1.MomentOfInertia);
                                                CompairResult.ResultMsgDetailedListAddValueDif1_ValueDiffReason(DifEsRes, "Refset.MOfIn", ModelBodysCheck_TextGet("Refset.MomentOfInertia", PrototypeAnalysisDataCompair.N1_Data_found), d.NamePrint, d.NamePrint, d.MomentOfInertia.ToString(d1.MomentOfInertia), d1.MomentOfInertia.ToString(d.MomentOfInertia), res2.ResultMsg, ResultDataText, "", PrototypeAnalysisDataCompair.N1_Data_found);
                                            }
                                        }
                                        else if (d.hasVolume | d1.hasVolume)
                                        {
                                            // Reached when exactly one side has a volume; the side
                                            // that lacks one shows a marker text in place of its
                                            // value.
                                            if (!d.hasVolume)
                                            {
                                                CompairResult.ResultMsgDetailedListAddValueDif(PrototypeAnalysisDataCompair.PartAndAssemblySolidBodiesDiff_as_Error, "NoVol", "No Volume", d.NamePrint, "~~ !! has no Volume !! ~~", d1.Volume);
                                            }
                                            else
                                            {
                                                CompairResult.ResultMsgDetailedListAddValueDif(PrototypeAnalysisDataCompair.PartAndAssemblySolidBodiesDiff_as_Error, "NoVol", "No Volume", d.NamePrint, d.Volume, "~~ !! has no Volume !! ~~");
                                            }
                                        }
                                    }
                                    // and
                                    CbData2_ModelData_p.Refsets.Remove(d1);
                                    // As with layers, the matched side-two refset has just been
                                    // removed from the list the inner loop walks, so leaving that
                                    // loop with break right away is required. The removal happens
                                    // even when solid-body analysis is off.
                                    gefunden = true;
                                    break;
                                }
                            }
                        }
                        // A side-one refset without a partner is reported only if it passes the
                        // same include and ignore filters; && short-circuits here, so the ignore
                        // list is checked only when the include list matched.
                        if (!gefunden && VALSALOR.Tools.JF_ToolsString.StringIsLikeOneElementInStringArray(CBCompairSettings_Obj.RefsetNames_IncludeList, d.Name).ResultIsEverythingOk
                            && !VALSALOR.Tools.JF_ToolsString.StringIsLikeOneElementInStringArray(CBCompairSettings_Obj.RefsetNames_IgnorList, d.Name).ResultIsEverythingOk)
                        {
                            // A refset with no components is reported as "RefSet.Empty" at the
                            // configurable severity RefsetNames_OnRefNotFoundIfRefSetHasNoObjComp;
                            // a refset that has components is always reported as an error.
                            if (d.ObjectsComps_n == 0)
                            {
                                CompairResult.ResultMsgDetailedListAddRefValueNotFound(CbData1, string.Format("{0}.Empty", ModeID_Text), d.Name, "", CBCompairSettings_Obj.RefsetNames_OnRefNotFoundIfRefSetHasNoObjComp);
                            }
                            else
                            {
                                CompairResult.ResultMsgDetailedListAddRefValueNotFound(CbData1, ModeID_Text, d.Name, "", DiffEsimated_As_enum.DiffReport_as_ERR);
                            }
                        }
                    }
             
                    // 'übrige Werte anzeigen
                    foreach (Data_cls.Refset d1 in CbData2_ModelData_p.Refsets)
                    {
                        // Only unpaired side-two refsets remain in the list at this point; they
                        // get the same filter and the same empty-or-error split, and are reported
                        // with CbData2 instead of CbData1.
                        if (VALSALOR.Tools.JF_ToolsString.StringIsLikeOneElementInStringArray(CBCompairSettings_Obj.RefsetNames_IncludeList, d1.Name).ResultIsEverythingOk
                            & !VALSALOR.Tools.JF_ToolsString.StringIsLikeOneElementInStringArray(CBCompairSettings_Obj.RefsetNames_IgnorList, d1.Name).ResultIsEverythingOk)
                        {
                            if (d1.ObjectsComps_n == 0)
                            {
                                CompairResult.ResultMsgDetailedListAddRefValueNotFound(CbData2, string.Format("{0}.Empty", ModeID_Text), d1.Name, "", CBCompairSettings_Obj.RefsetNames_OnRefNotFoundIfRefSetHasNoObjComp);
                            }
                            else
                            {
                                CompairResult.ResultMsgDetailedListAddRefValueNotFound(CbData2, ModeID_Text, d1.Name, "", DiffEsimated_As_enum.DiffReport_as_ERR);
                            }
                        }
                    }
                }
                CompairResult.DebugOn = false;
                // Ende: CHECK BODY
                // ---------------------------
                // 'MB Features COmpair
                if (CBCompairSettings_Obj.ModelData_DoCompare == Settings_cls.ModelDataDoCompairEnum.YES &
                    Math.Abs(CbData1_ModelData_p.ModelDataBase.Features.AliveFeatures_n - CbData2_ModelData_p.ModelDataBase.Features.AliveFeatures_n) > CBCompairSettings_Obj.AliveFeatures_n_DeviationMax)
                {
                    // Alive feature counts may differ by up to AliveFeatures_n_DeviationMax before
                    // an entry is written, and the total count below uses
                    // TotalFeatures_n_DeviationMax in the same way; all feature checks run in YES
                    // mode only.
                    CompairResult.ResultMsgDetailedListAddValueDif(true, "AlFeat_n", "AliveFeatures_n", CbData1_ModelData_p.ModelDataBase.Features.AliveFeatures_n, CbData2_ModelData_p.ModelDataBase.Features.AliveFeatures_n);
                }
                if (CBCompairSettings_Obj.ModelData_DoCompare == Settings_cls.ModelDataDoCompairEnum.YES &
                    Math.Abs(CbData1_ModelData_p.ModelDataBase.Features.TotalFeatures_n - CbData2_ModelData_p.ModelDataBase.Features.TotalFeatures_n) > CBCompairSettings_Obj.TotalFeatures_n_DeviationMax)
                {
                    CompairResult.ResultMsgDetailedListAddValueDif(true, "TotalFeat_n", "TotalFeatures_n", CbData1_ModelData_p.ModelDataBase.Features.TotalFeatures_n, CbData2_ModelData_p.ModelDataBase.Features.TotalFeatures_n);
                }
                if (CBCompairSettings_Obj.ModelData_DoCompare == Settings_cls.ModelDataDoCompairEnum.YES &
                    Operators.CompareString(CbData1_ModelData_p.ModelDataBase.Features.CondemnedFeatures_n, CbData2_ModelData_p.ModelDataBase.Features.CondemnedFeatures_n, true) != 0)
                {
                    // Condemned, deleted, suppressed and temporary counts are compared as text,
                    // ignoring case, so any textual difference is reported with no tolerance; "5"
                    // and "05" would count as different.
                    CompairResult.ResultMsgDetailedListAddValueDif(true, "CondemFeat:n", "CondemnedFeatures_n", CbData1_ModelData_p.ModelDataBase.Features.CondemnedFeatures_n, CbData2_ModelData_p.ModelDataBase.Features.CondemnedFeatures_n);
                }
                if (CBCompairSettings_Obj.ModelData_DoCompare == Settings_cls.ModelDataDoCompairEnum.YES &
                    Operators.CompareString(CbData1_ModelData_p.ModelDataBase.Features.DeletedFeatures_n, CbData2_ModelData_p.ModelDataBase.Features.DeletedFeatures_n, true) != 0)
                {
                    CompairResult.ResultMsgDetailedListAddValueDif(true, "DeletedFeat_n", "DeletedFeatures_n", CbData1_ModelData_p.ModelDataBase.Features.DeletedFeatures_n, CbData2_ModelData_p.ModelDataBase.Features.DeletedFeatures_n);
                }
                if (CBCompairSettings_Obj.ModelData_DoCompare == Settings_cls.ModelDataDoCompairEnum.YES &
                    Operators.CompareString(CbData1_ModelData_p.ModelDataBase.Features.SuppressedFeatures_n, CbData2_ModelData_p.ModelDataBase.Features.SuppressedFeatures_n, true) != 0)
                {
                    CompairResult.ResultMsgDetailedListAddValueDif(true, "SuppFeat_n", "SuppressedFeatures_n", CbData1_ModelData_p.ModelDataBase.Features.SuppressedFeatures_n, CbData2_ModelData_p.ModelDataBase.Features.SuppressedFeatures_n);
                }
                if (CBCompairSettings_Obj.ModelData_DoCompare == Settings_cls.ModelDataDoCompairEnum.YES &
                    Operators.CompareString(CbData1_ModelData_p.ModelDataBase.Features.TemporaryFeatures_n, CbData2_ModelData_p.ModelDataBase.Features.TemporaryFeatures_n, true) != 0)
                {
                    CompairResult.ResultMsgDetailedListAddValueDif(true, "TempFeat_n", "TemporaryFeatures_n", CbData1_ModelData_p.ModelDataBase.Features.TemporaryFeatures_n, CbData2_ModelData_p.ModelDataBase.Features.TemporaryFeatures_n);
                }
                // 'MB Features Compair Ende
                // -------------------------
                // 'ModB Body usage COmpair
                {
                    List<Data_cls.Body> CbData2_ModelData_Bodys = new List<Data_cls.Body>();
                    // Side two's leftover body list comes from ReturnBodyList; matched bodies are
                    // removed from this list, not from ModelDataBase.Bodies, which the matching
                    // loop below walks.
                    CbData2_ModelData_Bodys = CbData2_ModelData_p.ModelDataBase.ReturnBodyList();

                    // Label for bodies that find no partner.
                    string ModeID_Text = "ModDB_Body";

                    // Schnittmenge auf 'gleichheit prÃ¼fen
                    if (CBCompairSettings_Obj.ModelData_DoCompare == 0)
                    {
                        // Like the layer pass, this body pass runs only when ModelData_DoCompare
                        // equals zero. Bodies pair by HandleForCompair, ignoring case; color, font
                        // and material are then compared as text ignoring case, and density as a
                        // decimal.
                        foreach (Data_cls.Body d in CbData1_ModelData_p.ModelDataBase.Bodies)
                        {
                            // bzw anstatt Remove nachher DifAnzeige
                            bool gefunden = false;
                            foreach (Data_cls.Body d1 in CbData2_ModelData_p.ModelDataBase.Bodies)
                            {
                                if (Operators.CompareString(d.HandleForCompair, d1.HandleForCompair, true) == 0)
                                {
                                    if (Operators.CompareString(d.Color, d1.Color, true) != 0)
                                    {
                                        CompairResult.ResultMsgDetailedListAddValueDif(true, "BodyCol", "Body.Color", d.HandlePrint, d.Color, d1.Color);
                                    }
                                    // decimal.Compare returns zero only for equal values, so any
                                    // change in density is reported.
                                    if (decimal.Compare(d.Density, d1.Density) != 0)
                                    {
                                        CompairResult.ResultMsgDetailedListAddValueDif(true, "BodDen", "Body.Density", d.HandlePrint, d.Density, d1.Density);
                                    }
                                    if (Operators.CompareString(d.Font, d1.Font, true) != 0)
                                    {
                                        CompairResult.ResultMsgDetailedListAddValueDif(true, "BodFont", "Body.Font", d.HandlePrint, d.Font, d1.Font);
                                    }
                                    if (Operators.CompareString(d.Material, d1.Material, true) != 0)
                                    {
                                        CompairResult.ResultMsgDetailedListAddValueDif(true, "BodMat", "Body.Material", d.HandlePrint, d.Material, d1.Material);
                                    }
                                    // and
                                    foreach (Data_cls.Body d2 in CbData2_ModelData_Bodys)
                                    {
                                        // Removes the first entry of the leftover list that
                                        // IsEqualTo the matched side-two body; the break is needed
                                        // because this foreach walks the very list being changed.
                                        if (d2.IsEqualTo(d1))
                                        {
                                            CbData2_ModelData_Bodys.Remove(d2);
                                            break;
                                        }
                                    }

                                    // Side two's Bodies list is never shortened, so two side-one
                                    // bodies with the same handle both match the same side-two
                                    // body.
                                    gefunden = true;
                                    CompairResult.DebugOn = false;
                                    break;
                                }
                            }
                            // A side-one body with no handle match is always an error, and it is
                            // reported by its Handle rather than by HandleForCompair.
                            if (!gefunden)
                            {
                                CompairResult.ResultMsgDetailedListAddRefValueNotFound(CbData1, ModeID_Text, d.Handle, "", DiffEsimated_As_enum.DiffReport_as_ERR);
                            }
                        }
                        // 'übrige Werte anzeigen
                        foreach (Data_cls.Body d in CbData2_ModelData_Bodys)
                        {
                            // Whatever the matching left in the list from ReturnBodyList is
                            // reported as unmatched with CbData2, always as an error.
                            CompairResult.ResultMsgDetailedListAddRefValueNotFound(CbData2, ModeID_Text, d.Handle, "", DiffEsimated_As_enum.DiffReport_as_ERR);
                        }
                    }
                }
                // 'ModB Body usage Compair Ende
            }
        }

        /// <summary>
        /// Builds the label for a solid-body message: the given text alone, or the text followed by
        /// a fixed note when N1_Data_found_p is true. IIf evaluates both branches, which costs
        /// nothing here because both are constants, and it returns object, hence the ToString.
        /// Example: ("Refset.Volume", false) gives "Refset.Volume".
        /// </summary>
        public static string ModelBodysCheck_TextGet(string InfoText_p, bool N1_Data_found_p)
        {
            return string.Concat(InfoText_p, Interaction.IIf(N1_Data_found_p, " #Info:Entry listed as warning because:'ModelBodysCheck' is already estimated by:PrototypeAnalysis:COfGrN1 or MOfInN1", "").ToString());
        }

        
    }
}
