using System;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;
using JobManager.CmdTools.TcExtractData_2013_10;
using System.Collections.Generic;
using System.Linq;
using static VALSALOR.PlmJobManager.JobServer.NameMapping;

namespace JobManager.CmdTools.MigCmm3D2NX_2013_10

{
    public class VerificationAndEvalTools_cls
    {
        /// <summary>
        /// Holds the datasets of one item revision. The constructor stores it and the checks below
        /// read from it.
        /// </summary>
        readonly ObjectDataSetOfItemRevision ObjectDataSetOfItemRev_Obj;    // ItemRevision cmm3D/2D Datasets and NX Dataset
        
        public VerificationAndEvalTools_cls(ObjectDataSetOfItemRevision objectDataSetOfItemRevisionObj_p)
        {
            ObjectDataSetOfItemRev_Obj = objectDataSetOfItemRevisionObj_p;
        }

        public ObjectData_cls NxMasterForCmm3DPart (ObjectData_cls cmm3DPartOrAssembly_p )
        {
            // The argument is not used. FirstOrDefault returns null when there are no masters and
            // the first one when there is more than one.
            return ObjectDataSetOfItemRev_Obj.GetNxMasters().FirstOrDefault();
        }


        /// <summary>
        /// TCO-002 Expect that Name of Cmm2DDrawing is as same as Name of NX-Part it is derived from
        /// But we received already 2DDrawing Files which have a different name than the Nx-Part
        /// </summary>
        public ObjectData_cls NxPartForCmm2DDrawing(ObjectData_cls cmm2DDrawing_p, ObjectDataSetOfItemRevision ObjectDataSetOfIr_p, ref JF_Return_cls Result_r)
        {
            var ugPartForDrawing = ObjectDataSetOfIr_p.GetNxParts().Where(ugPart => ugPart.ObjectName.StringEqualsIgnoringCase(GetNxPartNameFromCmm2DDrawingName(cmm2DDrawing_p)));

            //---------------------------------------
            // [TCO-002] Workaround for Ugslassplan and for Ugslassplan-Zusammenbau
            // Ugslassplan-Zusammenbau-Rev okommen immer mit den beiden 2D-Zeichnung.
            // Das erste 2D-Zeichnungsdataset ist ein Child und wird als NxPart betrachtet, 
            // das zweite 2D-Zeichnung Dataset hat keine AbhÃ¤ngigkeit zu anderen Teilen.
            // Das zweite 2D-Zeichnungsdataset ist ein 2D-Zeichnungszusammenbau und wird als Master betrachtet.
            // Lt. TCO-002: Es sollen beide Zeichnungen bis inkl. BJT gleichzeitig kommen, die Automatik aber für Ugslassplan-Zusammenbau: Vergleich gegen NXMaster und nicht gegen Part
            // um nach BJT Part- und Masterzeichnungen verar1bfolgen zu können.
            // Bei Zeichnungen NICHT schauen, ob Titelblöcke übereinstimmen.
            // Stand 14.02.2020

            if ((ugPartForDrawing.Count() == 0) && (ObjectDataSetOfIr_p.GetCmm2DDrawings().Count() == 1) && (ObjectDataSetOfIr_p.GetNxParts().Count == 0) && (ObjectDataSetOfIr_p.GetNxMasters().Count == 1))
            {
                // Fallback for an item revision with no NX part, exactly one 2D drawing and
                // exactly one NX master: the drawing is matched against the master instead, so the
                // caller gets the master rather than null.
                ugPartForDrawing = ObjectDataSetOfIr_p.GetNxMasters();
                return ugPartForDrawing.SingleOrDefault();
            }
            //---------------------------------------

            if (ugPartForDrawing.Count() <= 1)
                return ugPartForDrawing.SingleOrDefault();
            else
            {
                // Several NX parts share the derived name; the first one is still returned and the
                // message is left in Result_r for the caller to report.
                Result_r.ErrMsg = "because IR has Multible NX.Dataset(s) with same Name";
                return ugPartForDrawing.First();
            }
        }



        /// <summary>
        /// [TCO-002] Start if NX-Part is begin delivered
        /// If Cmm-Dataset is PRT or CYRETIX --> get NxMaster
        /// If Cmm-Dataset is DRW --> get NxPart
        /// </summary>
        public ObjectData_cls NxDatasetForCmm3D2DDataset (ObjectData_cls cmmDataset_p, ObjectDataSetOfItemRevision ObjectDataSetOfIr_p, ref JF_Return_cls Result_r)
        {
            // Stays null when the dataset type is none of the listed 3D or 2D types.
            ObjectData_cls NxDataset = null;

            if (ObjectTypeOf(cmmDataset_p, UgDataSetTypeNamesTc_Enum.IdeasPart) | ObjectTypeOf(cmmDataset_p, UgDataSetTypeNamesTc_Enum.IdeasAssembly) | ObjectTypeOf(cmmDataset_p, UgDataSetTypeNamesTc_Enum.ProCyretix) | ObjectTypeOf(cmmDataset_p, UgDataSetTypeNamesTc_Enum.ProPrt))
                NxDataset = NxMasterForCmm3DPart(cmmDataset_p);
            else if (ObjectTypeOf(cmmDataset_p, UgDataSetTypeNamesTc_Enum.IdeasDrawing) | ObjectTypeOf(cmmDataset_p, UgDataSetTypeNamesTc_Enum.ProDrw))
                NxDataset = NxPartForCmm2DDrawing(cmmDataset_p, ObjectDataSetOfIr_p, ref Result_r);

            return NxDataset;

        }


        public ProcessResult_enum Cmm3DPartHasMatchingNxMaster(ObjectData_cls cmm3DPartOrAssembly_p)
        {
            // Upper-cased once here so that the Contains test below ignores case.
            var ugMasterNameFromCmm3DPartOrAssembly = GetUgMasterNameFromCmm3DPartOrAssemblyName(cmm3DPartOrAssembly_p).ToUpper();

            bool hasAnyUgMaster = ObjectDataSetOfItemRev_Obj.GetNxMasters().Any();
            // Uses Contains, not equality, so a master whose name merely includes the derived name
            // counts as matching. Both sides are upper-cased, so case is ignored.
            var hasMatchingUgMaster = ObjectDataSetOfItemRev_Obj.GetNxMasters().Where(ugMaster => ugMaster.ObjectName.ToUpper().Contains(ugMasterNameFromCmm3DPartOrAssembly)).Any();

            var result = ProcessResult_enum.ERR;
            if (hasMatchingUgMaster)
                result = ProcessResult_enum.OK;
            else if (hasAnyUgMaster)
                result = ProcessResult_enum.WRN;

            return result;
        }


        public ProcessResult_enum Cmm2DDrawHasMatchingNxPart(ObjectData_cls cmm2DDrawing_p)
        {
            // A drawing matches an NX part if the part name equals either the derived (possibly
            // truncated) name or the full drawing name, both ignoring case.
            var hasMatchingNxPart = ObjectDataSetOfItemRev_Obj.GetNxParts().Where(NxPart => NxPart.ObjectName.StringEqualsIgnoringCase(GetNxPartNameFromCmm2DDrawingName(cmm2DDrawing_p)) | NxPart.ObjectName.StringEqualsIgnoringCase(cmm2DDrawing_p.ObjectName)).Any();

            // [TCO-002] Workaround for Ugslassplan-Zusammenbau
            if ((hasMatchingNxPart == false) && (ObjectDataSetOfItemRev_Obj.GetCmm3DPartsAndAssemblies().Count() == 0) && (ObjectDataSetOfItemRev_Obj.GetNxParts().Count == 0) && (ObjectDataSetOfItemRev_Obj.GetNxMasters().Count == 1))
                hasMatchingNxPart = true;
            
            var result = ProcessResult_enum.ERR;
            if (hasMatchingNxPart == true)
                result = ProcessResult_enum.OK;

            return result;
        }



        public ProcessResult_enum Cmm2DDrawHasMatchingNxMaster(ObjectData_cls cmm2DDrawing_p, List<ObjectData_cls> cmm2DDrawings_p)
        {
            var nxMasterNameFromCmm2DDrawing = GetNxMasterNameFromCmm2DDrawingName(cmm2DDrawing_p);

            bool hasAnyUgMaster = ObjectDataSetOfItemRev_Obj.GetNxMasters().Any();
            var hasMatchingUgMaster = ObjectDataSetOfItemRev_Obj.GetNxMasters().Where(ugMaster => ugMaster.ObjectName.Equals(nxMasterNameFromCmm2DDrawing, StringComparison.InvariantCultureIgnoreCase) ).Any();

            var result = ProcessResult_enum.ERR;
            // A master named in the IR-name-rev form gives OK; other NX masters give WRN, as
            // for 3D parts.
            if (hasMatchingUgMaster)
            {
                result = ProcessResult_enum.OK;
                // More than one drawing in the list downgrades the result to WRN whenever it would
                // have been OK.
                if (cmm2DDrawings_p.Count > 1)
                    result = ProcessResult_enum.WRN;
            }
            else if (hasAnyUgMaster)
                result = ProcessResult_enum.WRN;


            return result;
        }



        public ProcessResult_enum Cmm3DDatasetHasMatchingNxDataset(ObjectData_cls cmm3DDataset_p)
        {
            // Starts at the enum's default value, which is what is returned when the dataset is
            // neither a 3D nor a 2D type.
            ProcessResult_enum result = new ProcessResult_enum(); ;

            if (ObjectTypeOf(cmm3DDataset_p, UgDataSetTypeNamesTc_Enum.IdeasPart) | ObjectTypeOf(cmm3DDataset_p, UgDataSetTypeNamesTc_Enum.IdeasAssembly) | ObjectTypeOf(cmm3DDataset_p, UgDataSetTypeNamesTc_Enum.ProPrt) | ObjectTypeOf(cmm3DDataset_p, UgDataSetTypeNamesTc_Enum.ProCyretix))
                result = Cmm3DPartHasMatchingNxMaster(cmm3DDataset_p);

            else if (ObjectTypeOf(cmm3DDataset_p, UgDataSetTypeNamesTc_Enum.IdeasDrawing) | ObjectTypeOf(cmm3DDataset_p, UgDataSetTypeNamesTc_Enum.ProDrw))
                result = Cmm2DDrawHasMatchingNxPart(cmm3DDataset_p);

            return result;
        }



        public bool DatasetHasCmmInitialStatus(ObjectData_cls dataset_p)
        {
            return dataset_p.ObjectReleaseState.StringEqualsIgnoringCase(Main_cls.CLAs_Obj.Status_CMMInitial);
        }

        public bool DatasetHasCmmApprovedStatus(ObjectData_cls dataset_p)
        {
            return dataset_p.ObjectReleaseState.StringEqualsIgnoringCase(Main_cls.CLAs_Obj.Status_CMMApproved);
        }

        public bool DatasetHasCmmFailedStatus(ObjectData_cls dataset_p)
        {
            return dataset_p.ObjectReleaseState.StringEqualsIgnoringCase(Main_cls.CLAs_Obj.Status_CMMFailed);
        }



        /// <summary>
        /// Usually is still in work (Status CMM_INITIAL), but can be in a different state (Status CMM_APPROVED, ...)
        /// </summary>
        public bool DatasetHasUnknownStatus(ObjectData_cls dataset_p)
        {
            // True only if the release state matches none of the three known CMM states, compared
            // ignoring case.
            return !(DatasetHasCmmInitialStatus(dataset_p) | DatasetHasCmmApprovedStatus(dataset_p) | DatasetHasCmmFailedStatus(dataset_p));
        }



        /// <summary>
        /// TC-Assemblies, TC-Parts and IDEAS-Assemblies and IDEAS-Parts -->
        ///     /Gehäuse/Gehäuse-D --> /Gehäuse-Gehäuse-D
        /// Otherwise:
        ///     Teilename bleibt unverändert
        /// </summary>
        public string GetUgMasterNameFromCmm3DPartOrAssemblyName (ObjectData_cls cmm3DPartOrAssembly_p) 
        {
            var cmm3DPartOrAssemblyName = cmm3DPartOrAssembly_p.ObjectName;
            var idxOfSlash = cmm3DPartOrAssemblyName.LastIndexOf('/');

            string masterName;
            // Non-short-circuit | and & mean every operand is evaluated, so ObjectType must not be
            // null. Types are tested by prefix after upper-casing.
            if ((cmm3DPartOrAssembly_p.ObjectType.ToUpper().StartsWith("IDEAS") | cmm3DPartOrAssembly_p.ObjectType.ToUpper().StartsWith("PRTFILE") | cmm3DPartOrAssembly_p.ObjectType.ToUpper().StartsWith("ASMFILE")) 
                & idxOfSlash > 0 
                & cmm3DPartOrAssemblyName.Length > (idxOfSlash + 1) )
            {
                 // Only the last slash is replaced. Example: "/Gehäuse/Gehäuse-D" has its last
                 // slash at index 8, giving "/Gehäuse" + "-" + "Gehäuse-D" = "/Gehäuse-Gehäuse-D";
                 // the leading slash stays.
                 masterName = cmm3DPartOrAssemblyName.Substring(0, idxOfSlash) + "-" + cmm3DPartOrAssemblyName.Substring(idxOfSlash + 1);
            }
            else
                masterName = cmm3DPartOrAssemblyName;
            
            return masterName;
        }
        
        
        
        /// <summary>
        /// IDEAS-2D-Drawing -->
        /// IDEAS-2D-Drawing /Gehäuse/Gehäuse-D          
        ///             --> cut off if longer than 32 chars
        /// PRO-2D-Drawing -->
        /// PRO-2D-Drawing 7250-1163-2.AWG-A1.P-231690-4-14-23-A-P-16.01.13
        ///             --> 7250-1163-2.AWG-A1.P-231690-4-14-23-A-P-16.01.13 (always less than 32 chars)
        /// Otherwise
        ///             --> Titelblock-Feld unverändert zurückgeben
        /// </summary>
        public static string GetNxPartNameFromCmm2DDrawingName (ObjectData_cls cmm2DDrawing_p)
        {
            var cmm2DDrawingName = cmm2DDrawing_p.ObjectName;
            
            string ugName;
            if ( (cmm2DDrawing_p.ObjectType.ToUpper().StartsWith("IDEAS") | cmm2DDrawing_p.ObjectType.ToUpper().StartsWith("DRWFILE")) 
                 & cmm2DDrawingName.Length > 32)
            {
                 // Example: a 40-character IDEAS drawing name keeps its first 32 characters, and
                 // trailing blanks are then trimmed, so the result can be shorter than 32.
                 ugName = cmm2DDrawingName.Substring(0, 32).TrimEnd();
            }
            else
                ugName = cmm2DDrawingName;

            return ugName;
        }

        /// <summary>
        /// IR-Name + "-" + IR-Rev
        /// </summary>
        public static string GetNxMasterNameFromCmm2DDrawingName(ObjectData_cls cmm2DDrawing_p)
        {
            // Example: item name "Gehäuse" with revision "A" gives "Gehäuse-A". The drawing must
            // have an ObjectIr.
            return cmm2DDrawing_p.ObjectIr.ItemName + "-" + cmm2DDrawing_p.ObjectIr.Rev;
        }




        /// <summary>
        /// Example: If ObjectData is IDEAS_PART/IDEAS_ASSEMBLY/IDEAS_DRAWING and "IdeasPart"/"IdeasAssembly"/"IdeasDrawing" --> TRUE
        /// Example: If ObjectData is PRO_CYRETIX/PRO_PRT/PRO_DRW and "ProCyretix"/"ProPrt"/"ProDrw" --> TRUE
        /// </summary>
        static public bool ObjectTypeOf(ObjectData_cls objectData, UgDataSetTypeNamesTc_Enum equals)
        {
            // Compares against the enum member's name, ignoring case, so the dataset type string
            // must spell out the member name exactly.
            return JF_ToolsString.StringEqualsIgnoringCase(objectData.ObjectType, equals.ToString());
        }



    }
}
