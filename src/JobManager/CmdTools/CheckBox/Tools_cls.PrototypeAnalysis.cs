/*
 * Compares the solid-body analysis data of two prototypes and records each deviation it finds in
 * the result model. AnalyseViaCompare reads the shared comparison settings in
 * Tools_cls.CBCompairSettings_Obj. It classifies the differences in volume, body count, centre of
 * gravity and moment of inertia with ResultClassificationEngine_cls.ValueInDeltaRange, and writes
 * warning or error entries through ModelDataRes_lp. It also leaves its outcome in the class's
 * status fields, such as PrototypeData_Exist, the ResOK flags and
 * PartAndAssemblySolidBodiesDoAnalyse, for code that runs after the call. When a
 * CheckBoxDataCollection_cls is passed, one volume result row is appended to it.
 * AsCompMatchCase_enum lists numbered match cases.
 */
using System;
using System.ServiceModel;


using JobManager.CmdTools.DomainModel;

using JobServer = VALSALOR.PlmJobManager.JobServer;

using Microsoft.VisualBasic;


namespace JobManager.CmdTools.CheckBox
{
    public partial class Tools_cls
    {
        public partial class PrototypeAnalysisDataCompair_cls
        {

            /// <summary>
            /// Runs the checks in a fixed order: first the solid-body method flags, then the null
            /// and volume guards, then absolute and percentage volume, body count, normalised (N1)
            /// centre of gravity and moment of inertia, and the full values when N1 failed or was
            /// absent. Each check only adds messages or clears a ResOK flag. Because it never sets
            /// those flags back to true, their state before the call carries into the final
            /// decision at the end.
            /// </summary>
            public void AnalyseViaCompare(Data_cls.PrototypeAnalysisData_cls SolidBodyData1_Obj_p, Data_cls.PrototypeAnalysisData_cls SolidBodyData2_Obj_p
                          , [System.Runtime.InteropServices.Optional] [System.Runtime.InteropServices.DefaultParameterValue(null)] CheckBoxConfigSettings.CBConfig_Settings_cls CBConfig_Settings_obj_p
                          , [System.Runtime.InteropServices.Optional] [System.Runtime.InteropServices.DefaultParameterValue(null)] ref JobServer.CheckBoxDataCollection_cls CheckBoxDataColl_obj_p)
            {

                //Initialisieren


                if (Tools_cls.CBCompairSettings_Obj.SolidBodiesCheck_Methode == Settings_cls.SolidBodiesCheck_Methode_enum.M2_PartAndAssemblySolidBodies)
                {
                    // With method M2, part and assembly solid bodies are always analysed and a
                    // difference counts as an error. The method returns at once, so no prototype
                    // comparison is done and no result row is added.
                    PartAndAssemblySolidBodiesDiff_as_Error = true;//Initialisieren
                    PartAndAssemblySolidBodiesDoAnalyse = true; //Initialisieren
                    return;
                }


                if (Tools_cls.CBCompairSettings_Obj.SolidBodiesCheck_Methode == Settings_cls.SolidBodiesCheck_Methode_enum.M3_PartSolidBodies_AutoSwitchTo_PartAndAssemblySolidBodies)
                {
                    // With M3, both flags start true so that every early return below leaves the
                    // automatic switch to part and assembly analysis active. They are set false
                    // again only once both data sets are usable.
                    PartAndAssemblySolidBodiesDiff_as_Error = true;//Initialisieren
                    PartAndAssemblySolidBodiesDoAnalyse = true; //Initialisieren
                }
                if (Tools_cls.CBCompairSettings_Obj.SolidBodiesCheck_Methode == (int)Settings_cls.SolidBodiesCheck_Methode_enum.M1_PartSolidBodies)
                {
                    // With M1, only part solid bodies are considered. Both flags start false and
                    // can be raised only by the failure check at the end.
                    PartAndAssemblySolidBodiesDiff_as_Error = false;//Initialisieren
                    PartAndAssemblySolidBodiesDoAnalyse = false; //Initialisieren
                }



                // A missing data set on either side means there is nothing to compare.
                // PrototypeData_Exist stays false and the method returns without writing messages
                // or a result row.
                if (SolidBodyData1_Obj_p == null | SolidBodyData2_Obj_p == null)
                {
                    PrototypeData_Exist = false;
                    return;
                }

                // Both sides must report a volume. If either one lacks it, the comparison is
                // skipped in the same way as for null data.
                if (!(SolidBodyData1_Obj_p.hasVolume & SolidBodyData2_Obj_p.hasVolume))
                {
                    PrototypeData_Exist = false;
                    return;
                }

                PrototypeData_Exist = true;

                // Under M3 the data is now known to be usable, so the switch is cancelled. It is
                // turned back on only if a check below fails.
                if (Tools_cls.CBCompairSettings_Obj.SolidBodiesCheck_Methode == Settings_cls.SolidBodiesCheck_Methode_enum.M3_PartSolidBodies_AutoSwitchTo_PartAndAssemblySolidBodies)
                {
                    PartAndAssemblySolidBodiesDiff_as_Error = false;//Initialisieren
                    PartAndAssemblySolidBodiesDoAnalyse = false; //Initialisieren 
                }



                // These two distances hold the N1 values only. They stay 0 when no N1 data is
                // found and are what the result row records.
                double CentreOfGravity_dis = 0, MomentOfInertia_dis = 0;
                double SolidBodypVolumeN1Diff = System.Math.Abs(SolidBodyData1_Obj_p.Volume - SolidBodyData2_Obj_p.Volume); 

                // The larger of the two volumes is the base for the relative deviation, so the
                // percentage does not depend on which side is first.
                double SolidBodypVolume_Max = SolidBodyData1_Obj_p.Volume;
                if (SolidBodyData2_Obj_p.Volume > SolidBodypVolume_Max) { SolidBodypVolume_Max = SolidBodyData2_Obj_p.Volume; }

                // Example: volumes 1000 and 990 give a difference of 10 and a maximum of 1000, so
                // 10*100/1000 = 1.000000 percent.
                double SolidBodypVolumeDiffRelPro = System.Math.Round(SolidBodypVolumeN1Diff * 100 / SolidBodypVolume_Max, 6);
                // When both volumes are 0, the division above is 0/0 and yields NaN. This line
                // replaces it with 0, so identical empty bodies pass the percentage check.
                if ((SolidBodypVolume_Max == 0) & (SolidBodypVolumeN1Diff == 0)) { SolidBodypVolumeDiffRelPro = 0; }

                // The absolute check runs when VolumeCheckMethod is Volume_Value_Dif or Both.
                if (Tools_cls.CBCompairSettings_Obj.VolumeCheckMethod == Settings_cls.VolumeCheckMethodEnum.Volume_Value_Dif | Tools_cls.CBCompairSettings_Obj.VolumeCheckMethod == Settings_cls.VolumeCheckMethodEnum.Both)
                {
                    // The raw volumes and the difference go into the extended data only when they
                    // differ. The classification below runs in every case.
                    if (SolidBodypVolumeN1Diff != 0)
                    {
                        ModelDataRes_lp.ResultMsgExtendedDataAdd("SolidBodVol1", SolidBodyData1_Obj_p.Volume.ToString());
                        ModelDataRes_lp.ResultMsgExtendedDataAdd("SolidBodVol2", SolidBodyData2_Obj_p.Volume.ToString());
                        ModelDataRes_lp.ResultMsgExtendedDataAdd("SolidBodVoldifAbs", SolidBodypVolumeN1Diff.ToString("F8"));
                    }

                    // The rules in VolumeDeviation_ResultClassiRules map the absolute difference
                    // to a status. Only a non-OK status produces a message.
                    var res = JobManagerResultClassification.ResultClassificationEngine_cls.ValueInDeltaRange(Tools_cls.CBCompairSettings_Obj.VolumeDeviation_ResultClassiRules, SolidBodypVolumeN1Diff);
                    if (res.ResultStatus != JobManagerResultClassification.ResultStatus_enum.OK)
                    { 

                        Volumen_ResOK = false;
                        string PartProp_check_T = "SolidBodies";
                        JobServer.DiffEsimated_As_enum as_MsgType;
                        // A WRN status is reported as a warning. Any other non-OK status is
                        // reported as an error. Both branches give the same property label.
                        if (res.ResultStatus == JobManagerResultClassification.ResultStatus_enum.WRN)
                        {
                            as_MsgType = JobServer.DiffEsimated_As_enum.DiffReport_as_WRN;
                            PartProp_check_T = PartProp_check_T + ".Volume";
                        }
                        else
                        {
                            as_MsgType = JobServer.DiffEsimated_As_enum.DiffReport_as_ERR;
                            PartProp_check_T = PartProp_check_T + ".Volume";
                        }


                            // The message text carries the percentage deviation, so that the
                            // absolute entry also shows the relative size of the difference.
                            String ExMsg = string.Format("{0} (percentage Deviation: {1}%)", res.ResultMsgExtData, System.Math.Round(SolidBodypVolumeDiffRelPro, 6).ToString());

                            // The message key is built from the rule's own message, so each rule
                            // band produces its own distinct key under SolBod.Volume.
                            ModelDataRes_lp.ResultMsgDetailedListAddValueDif1_ValueDiffReason(as_MsgType, "SolBod.Volume." + res.ResultMsg, PartProp_check_T, "",
                                                                      "", SolidBodyData1_Obj_p.Volume, SolidBodyData2_Obj_p.Volume,
                                                                      res.ResultMsg, ExMsg, "mm^3" );
                    }
                }

                // The percentage check runs when VolumeCheckMethod is Volume_Percentage_Dif or
                // Both. With Both, one deviation can produce two messages, one from each rule set.
                if (Tools_cls.CBCompairSettings_Obj.VolumeCheckMethod == Settings_cls.VolumeCheckMethodEnum.Volume_Percentage_Dif | Tools_cls.CBCompairSettings_Obj.VolumeCheckMethod == Settings_cls.VolumeCheckMethodEnum.Both)
                {
                    if (SolidBodypVolumeDiffRelPro != 0)
                    {
                        ModelDataRes_lp.ResultMsgExtendedDataAdd("SolidBodVol1", SolidBodyData1_Obj_p.Volume.ToString("F8"));
                        ModelDataRes_lp.ResultMsgExtendedDataAdd("SolidBodVol2", SolidBodyData2_Obj_p.Volume.ToString("F8"));
                        ModelDataRes_lp.ResultMsgExtendedDataAdd("SolidBodVoldifRel", SolidBodypVolumeDiffRelPro.ToString("F8"));
                    }

                    // The percentage is classified against its own rule set,
                    // VolumeDeviationPercentage_ResultClassiRules, and not against the absolute
                    // limits.
                    var res = JobManagerResultClassification.ResultClassificationEngine_cls.ValueInDeltaRange(Tools_cls.CBCompairSettings_Obj.VolumeDeviationPercentage_ResultClassiRules, SolidBodypVolumeDiffRelPro);
                    if (res.ResultStatus != JobManagerResultClassification.ResultStatus_enum.OK)
                    {
                        Volumen_ResOK = false;

                        string PartProp_check_T = "SolidBodies";
                        JobServer.DiffEsimated_As_enum as_MsgType;

                        if (res.ResultStatus == JobManagerResultClassification.ResultStatus_enum.WRN)
                        {
                            as_MsgType = JobServer.DiffEsimated_As_enum.DiffReport_as_WRN;
                            PartProp_check_T = PartProp_check_T + ".Volume";
                        }
                        else
                        {
                            as_MsgType = JobServer.DiffEsimated_As_enum.DiffReport_as_ERR;
                            PartProp_check_T = PartProp_check_T + ".Volume";
                        }



                        // This message carries the absolute difference, rounded to six decimals
                        // and given in mm^3, next to the rule's extended text.
                        String ExMsg = string.Format("{0} (absolute Deviation: {1} {2})", res.ResultMsgExtData, System.Math.Round(SolidBodypVolumeN1Diff, 6).ToString(), "mm^3");

                        ModelDataRes_lp.ResultMsgDetailedListAddValueDif1_ValueDiffReason(as_MsgType, "SolBod.VolumePercentage." + res.ResultMsg, PartProp_check_T, "",
                                                                  "", SolidBodyData1_Obj_p.Volume, SolidBodyData2_Obj_p.Volume,
                                                                  res.ResultMsg, ExMsg, "mm^3");
                    }
                }

                // Any difference in the number of volume bodies is reported. No classification
                // rules are involved here, and the check runs whatever VolumeCheckMethod is set.
                if (System.Math.Abs(SolidBodyData1_Obj_p.VolumeBodies_n - SolidBodyData2_Obj_p.VolumeBodies_n) > 0) // 如果不一致
                {
                    VolumeBodys_n_ResOK = false;

                    ModelDataRes_lp.ResultMsgDetailedListAddValueDif(true
                                                                         , "SolBod.VolBod_n", "SolidBodies.VolumeBodys_n", ""
                                                                         , SolidBodyData1_Obj_p.VolumeBodies_n, SolidBodyData2_Obj_p.VolumeBodies_n);
                }

                // The N1 comparison needs all four normalised vectors to have values. If any one
                // of them is missing, N1_Data_found stays as it was and the checks on the full
                // values below take over.
                if (SolidBodyData1_Obj_p.CentreOfGravityN1.XYZHasValue & SolidBodyData2_Obj_p.CentreOfGravityN1.XYZHasValue & SolidBodyData1_Obj_p.MomentOfInertiaN1.XYZHasValue & SolidBodyData2_Obj_p.MomentOfInertiaN1.XYZHasValue)
                {
                    N1_Data_found = true;
                    // The centre-of-gravity deviation is one distance between the two points,
                    // computed by Point3D.VectorDistance and then classified as a single number.
                    CentreOfGravity_dis = Data_cls.Point3D.VectorDistance(SolidBodyData1_Obj_p.CentreOfGravityN1, SolidBodyData2_Obj_p.CentreOfGravityN1);

                    JobManagerResultClassification.ResultClassiRule_cls res;


                    // The classification is computed even when CentreOfGravity_DoCompair is off,
                    // but its result is used only when that setting is on.
                    res = JobManagerResultClassification.ResultClassificationEngine_cls.ValueInDeltaRange(Tools_cls.CBCompairSettings_Obj.CentreOfGravity_ResultClassiRules,CentreOfGravity_dis);
                    if (Tools_cls.CBCompairSettings_Obj.CentreOfGravity_DoCompair)
                    {
                        if (res.ResultStatus != JobManagerResultClassification.ResultStatus_enum.OK)
                        {

                            CentreOfGravityN1_ResOK = false;
                            string PartProp_check_T = "SolidBodies";
                            JobServer.DiffEsimated_As_enum as_MsgType;
                            if (res.ResultStatus == JobManagerResultClassification.ResultStatus_enum.WRN)
                            {
                                as_MsgType = JobServer.DiffEsimated_As_enum.DiffReport_as_WRN;
                                // The label marks the value as density-normalised. An error adds a
                                // stronger note, because a density of 1 on both sides means the
                                // difference comes from the geometry.
                                PartProp_check_T = PartProp_check_T + ".CentreOfGravityN1 (Normalized with Density=1)";
                            }
                            else
                            {
                                as_MsgType = JobServer.DiffEsimated_As_enum.DiffReport_as_ERR;
                                PartProp_check_T = PartProp_check_T + ".CentreOfGravityN1 (!!--serious diff.--!! because Value is Normalized with Density=1)";
                            }


                            // The detail text adds a per-coordinate difference line and a 3D
                            // distance line, each starting with the column format from
                            // StartSpalteDetails_format.
                            String ExMsgDif = res.ResultMsgExtData +
                                              "\r\n" + ModelDataRes_lp.StartSpalteDetails_format("Difference in") + Data_cls.Point3D.DifReasonText_toString(SolidBodyData1_Obj_p.CentreOfGravityN1, SolidBodyData2_Obj_p.CentreOfGravityN1) +
                                              "\r\n" + ModelDataRes_lp.StartSpalteDetails_format("3D Dist") + Data_cls.Point3D.DifReasonVektor_toString(SolidBodyData1_Obj_p.CentreOfGravityN1, SolidBodyData2_Obj_p.CentreOfGravityN1);


                            // Each point is formatted with the other point as its argument, so the
                            // two values are shown in relation to each other.
                            ModelDataRes_lp.ResultMsgDetailedListAddValueDif1_ValueDiffReason(as_MsgType, "SolBod.COfGrav." + res.ResultMsg, PartProp_check_T, "", "",
                                                                      SolidBodyData1_Obj_p.CentreOfGravityN1.ToString(SolidBodyData2_Obj_p.CentreOfGravityN1), SolidBodyData2_Obj_p.CentreOfGravityN1.ToString(SolidBodyData1_Obj_p.CentreOfGravityN1),
                                                                      res.ResultMsg, ExMsgDif, "");
                        }
                    }


                    // Unlike the centre of gravity, the N1 moment of inertia is always compared.
                    // No setting switches this check off.
                    MomentOfInertia_dis = Data_cls.Point3D.VectorDistance(SolidBodyData1_Obj_p.MomentOfInertiaN1, SolidBodyData2_Obj_p.MomentOfInertiaN1);

                    res = JobManagerResultClassification.ResultClassificationEngine_cls.ValueInDeltaRange(Tools_cls.CBCompairSettings_Obj.MomentOfInertia_ResultClassiRules, MomentOfInertia_dis);
                    if (res.ResultStatus != JobManagerResultClassification.ResultStatus_enum.OK)
                    { 

                        MomentOfInertiaN1_ResOK = false;

                        string PartProp_check_T = "SolidBodies";
                        JobServer.DiffEsimated_As_enum as_MsgType;
                        if (res.ResultStatus == JobManagerResultClassification.ResultStatus_enum.WRN)
                        {
                            as_MsgType = JobServer.DiffEsimated_As_enum.DiffReport_as_WRN;
                            PartProp_check_T = PartProp_check_T + ".MomentOfInertiaN1 (Normalized with Density=1)";
                        }
                        else
                        {
                            as_MsgType = JobServer.DiffEsimated_As_enum.DiffReport_as_ERR;
                            PartProp_check_T = PartProp_check_T + ".MomentOfInertiaN1 (!!--serious diff.--!! because Value is Normalized with Density=1)";
                        }

                        // For the moment of inertia only the 3D distance line is added. There is
                        // no per-coordinate difference line.
                        String ExMsgDif = res.ResultMsgExtData + 
                                          "\r\n" + ModelDataRes_lp.StartSpalteDetails_format("3D Dist") + Data_cls.Point3D.DifReasonVektor_toString(SolidBodyData1_Obj_p.MomentOfInertiaN1, SolidBodyData2_Obj_p.MomentOfInertiaN1);


                            ModelDataRes_lp.ResultMsgDetailedListAddValueDif1_ValueDiffReason(as_MsgType, "SolBod.MOfInN1." + res.ResultMsg, PartProp_check_T, "", "",
                                                                      SolidBodyData1_Obj_p.MomentOfInertiaN1.ToString(SolidBodyData2_Obj_p.MomentOfInertiaN1), SolidBodyData2_Obj_p.MomentOfInertiaN1.ToString(SolidBodyData1_Obj_p.MomentOfInertiaN1),
                                                                      res.ResultMsg, ExMsgDif, "");
                    }

                }


                // N1 counts as failed if either normalised check failed. This also holds for a
                // failure left from before the call, since the flags are only ever cleared here.
                if (!CentreOfGravityN1_ResOK | !MomentOfInertiaN1_ResOK)
                {
                    N1_ResOK = false;
                }




                // When N1 data exists, an error status on the full values is reported only as a
                // warning. The normalised checks have already judged these quantities. Without N1
                // data, the full checks use whatever value this field already holds.
                if (N1_Data_found)
                {
                    ProtoTypeDCOfGrMoOfIn_Diff_as_Error = JobServer.DiffEsimated_As_enum.DiffReport_as_WRN;
                }

                // The full, non-normalised values are checked when N1 has failed or no N1 data was
                // found. They use the same rule sets as N1.
                if (!N1_ResOK | !N1_Data_found)
                {


                    // This distance is used only for classification here. The result row stores
                    // the N1 distance instead.
                    double CentreOfGravityFull_dis = Data_cls.Point3D.VectorDistance(SolidBodyData1_Obj_p.CentreOfGravity, SolidBodyData2_Obj_p.CentreOfGravity);

                    var res = JobManagerResultClassification.ResultClassificationEngine_cls.ValueInDeltaRange(Tools_cls.CBCompairSettings_Obj.CentreOfGravity_ResultClassiRules, CentreOfGravityFull_dis);
                    if (Tools_cls.CBCompairSettings_Obj.CentreOfGravity_DoCompair)
                    {
                        if (res.ResultStatus != JobManagerResultClassification.ResultStatus_enum.OK)
                        {

                            // The property label comes from ModelBodysCheck_TextGet and depends on
                            // whether N1 data was found. The same flag is also passed with the
                            // message below.
                            string PartProp_check_T = Tools_cls.ModelBodysCheck_TextGet("SolidBodies.CentreOfGravity", N1_Data_found);
                           
                            JobServer.DiffEsimated_As_enum as_MsgType;

                            if (res.ResultStatus == JobManagerResultClassification.ResultStatus_enum.WRN)
                            {
                                as_MsgType = JobServer.DiffEsimated_As_enum.DiffReport_as_WRN;
                                
                            }
                            else
                            {
                                // A non-warning status takes its severity from
                                // ProtoTypeDCOfGrMoOfIn_Diff_as_Error, which is a warning whenever
                                // N1 data was found.
                                as_MsgType = ProtoTypeDCOfGrMoOfIn_Diff_as_Error;
                            }

                            String ExMsgDif = res.ResultMsgExtData +
                                              "\r\n" + ModelDataRes_lp.StartSpalteDetails_format("Difference in") + Data_cls.Point3D.DifReasonText_toString(SolidBodyData1_Obj_p.CentreOfGravity, SolidBodyData2_Obj_p.CentreOfGravity) +
                                              "\r\n" + ModelDataRes_lp.StartSpalteDetails_format("3D Dist") + Data_cls.Point3D.DifReasonVektor_toString(SolidBodyData1_Obj_p.CentreOfGravity, SolidBodyData2_Obj_p.CentreOfGravity);


                            ModelDataRes_lp.ResultMsgDetailedListAddValueDif1_ValueDiffReason(as_MsgType, "SolBod.COfGrav." + res.ResultMsg, PartProp_check_T, "", "",
                                                                      SolidBodyData1_Obj_p.CentreOfGravity.ToString(SolidBodyData2_Obj_p.CentreOfGravity), SolidBodyData2_Obj_p.CentreOfGravity.ToString(SolidBodyData1_Obj_p.CentreOfGravity),
                                                                      res.ResultMsg, ExMsgDif, "", N1_Data_found);
                        }
                    }


                    // As in the N1 block, the full moment of inertia is compared whatever
                    // CentreOfGravity_DoCompair says.
                    double MomentOfInertiaFull_dis = Data_cls.Point3D.VectorDistance(SolidBodyData1_Obj_p.MomentOfInertia, SolidBodyData2_Obj_p.MomentOfInertia);
                    res = JobManagerResultClassification.ResultClassificationEngine_cls.ValueInDeltaRange(Tools_cls.CBCompairSettings_Obj.MomentOfInertia_ResultClassiRules, MomentOfInertiaFull_dis);
                    if (res.ResultStatus != JobManagerResultClassification.ResultStatus_enum.OK)
                    { 

                        string PartProp_check_T = Tools_cls.ModelBodysCheck_TextGet("SolidBodies.MomentOfInertia", N1_Data_found);

                        JobServer.DiffEsimated_As_enum as_MsgType;
                        if (res.ResultStatus == JobManagerResultClassification.ResultStatus_enum.WRN)
                        {
                            as_MsgType = JobServer.DiffEsimated_As_enum.DiffReport_as_WRN;
                        }
                        else
                        {
                            as_MsgType = ProtoTypeDCOfGrMoOfIn_Diff_as_Error;
                        }
                         



                        String ExMsgDif = res.ResultMsgExtData + "\r\n" + ModelDataRes_lp.StartSpalteDetails_format("3D Dist") + Data_cls.Point3D.DifReasonVektor_toString(SolidBodyData1_Obj_p.MomentOfInertia, SolidBodyData2_Obj_p.MomentOfInertia);


                            ModelDataRes_lp.ResultMsgDetailedListAddValueDif1_ValueDiffReason(as_MsgType, "SolBod.MOfIn." + res.ResultMsg, PartProp_check_T, "", "",
                                                                      SolidBodyData1_Obj_p.MomentOfInertia.ToString(SolidBodyData2_Obj_p.MomentOfInertia), SolidBodyData2_Obj_p.MomentOfInertia.ToString(SolidBodyData1_Obj_p.MomentOfInertia),
                                                                      res.ResultMsg, ExMsgDif, "", N1_Data_found);

                    }


                }


                // A row is added only when a collection is passed. It is tied to the collection's
                // TempObjectDataCurrentObj and holds both volumes, the absolute and relative
                // differences, and the N1 distances, which are 0 without N1 data.
                if (CheckBoxDataColl_obj_p != null)
                {
                    CheckBoxDataColl_obj_p.PrototypeVolumeResults.Add(   new JobServer.VolumeResult_cls(CheckBoxDataColl_obj_p.TempObjectDataCurrentObj, SolidBodyData1_Obj_p.Volume, SolidBodyData2_Obj_p.Volume, SolidBodypVolumeN1Diff, SolidBodypVolumeDiffRelPro, CentreOfGravity_dis, MomentOfInertia_dis));

                }

                // Any failed check, including flags set before this call, turns part and assembly
                // solid-body analysis on. This holds whatever solid-body method was selected at
                // the start.
                if (!N1_ResOK | !Volumen_ResOK | !VolumeBodys_n_ResOK | !CentreOfGravity_ResOK | !MomentOfInertia_ResOK)
                {
                    PartAndAssemblySolidBodiesDoAnalyse = true;
                }

            } // AnalyseViaCompare

        }  // PrototypeAnalysisDataCompair_cls


        /// <summary>
        /// The members carry explicit values 0, 1, 2 and 4, and 3 is not used. Any stored or
        /// compared numbers rely on these exact values, so a new member must not reuse one of them.
        /// </summary>
        public enum AsCompMatchCase_enum
        {
            C0_NON = 0,
            C1_Handel = 1,
            C2_InstHandel = 2,
            C4_File_Matrix = 4,
        }

    } // Tools_cls
} // JobManager.CmdTools.CheckBox
