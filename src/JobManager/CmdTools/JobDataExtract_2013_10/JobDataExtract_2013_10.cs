/*
 * Command tool that writes one formatted text line per job object into an input-list file.
 * CLAs_cls holds the tool's arguments, filled either from the command line or from a sub-action
 * settings XML. Main_cls runs the sub-action named by SubAction. InputListExtract picks the job
 * data set to read, narrows it by object class, and expands the placeholder tokens of the format
 * argument for each object. It then filters by object type and drops duplicate lines before
 * writing the list file. Write failures are returned in the result object rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using VALSALOR.PlmJobManager.JobServer;
using JobManager.CmdTools.Contracts;
using VALSALOR.Tools.CLA;
using VALSALOR.PlmJobManager.JobServer.SubActions;
using VALSALOR.Tools;

namespace JobManager.CmdTools.JobDataExtract_2013_10
{
    public class CLAs_cls : CLAGlobals
    {
        private String _TemplateCmdArgument;
        private String _SubAction;
        private String _format;
        private String _inputList_DPNE;
        private String _objectType;
        private String _objectClass;
        private String _HeaderLine;

        /// <summary>
        /// Hands this instance, as a ref object, to ApplCLAs_Parse together with the given
        /// arguments; the return value is kept in hasAnyValideArguments.
        /// </summary>
        public CLAs_cls(JobManager.CmdTools.DomainModel.CommandLineArguments commandlineArguments)
        {
            object thisObj = this;
            this.hasAnyValideArguments = VALSALOR.Tools.CLA.Tools.ApplCLAs_Parse(commandlineArguments, ref thisObj);
        }
        /// <summary>
        /// Locates the settings file from the given name and the global job root, and turns its
        /// parameter list into a read-only argument list. That list is parsed like a command line,
        /// so settings files and real command lines fill the same properties.
        /// </summary>
        public static CLAs_cls GetByXml(String SubActionSettingsXml_p)
        {
            VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls objSetttings;
            objSetttings = VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls.ReadFromXml(VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls.SettingsXmlFileDPNEGet(SubActionSettingsXml_p, CLAGlobal.Instance.JobRoot_DP), false);
            JobManager.CmdTools.DomainModel.CommandLineArguments commandLineArgs = new JobManager.CmdTools.DomainModel.CommandLineArguments(objSetttings.ParamListOfStringGet().AsReadOnly());
            return new CLAs_cls(commandLineArgs);
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "example usage", "argument description")]
        public String TemplateCmdArgument
        {
            get
            {
                return _TemplateCmdArgument;
            }
            set
            {
                _TemplateCmdArgument = value;
            }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "InputListExtract", "defines the sub action of 'JobDataExtract_2013_10'")]
        public String SubAction
        {
            get
            {
                return _SubAction;
            }
            set
            {
                _SubAction = value;
            }
        }

        /// <summary>
        /// Placeholders match case-insensitively because InputListExtract uppercases the format
        /// before replacing. As a result the whole line, literal text included, comes out in upper
        /// case.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", "#ItemID#_#Rev#", "defines the format of the imput list [New: 2.1200;23.10.2013;T.Sample]\r\navialable variables are:\\n#ItemId#\\n#Rev#\\n#ObjectId#\\n#ObjectName#\\n#ObjectType#\\n#ObjectOwningSiteID#\\n#ObjectFromSiteID#\\n#ObjectCliName#\\n#ObjectFs_Vol#\\n#ObjectGroup#\\n#ObjectOwner#\\n#ObjectPuid#\\n#IrNameCLI#\\n#ObjectCreateDate#\\n#ObjectFs_DPNE#\\n#ObjectLastModDate#\\n#ObjectLastModUser#\\n#ObjectUgMaster_Type#\\n#ProcStateCol01#\\n#ProcStateCol02#\\n#ProcStateCol03#\\n#ProcStateCol04#\\n#ProcStateCol05#\\n#ProcStateCol06#\\n#ProcStateCol07#\\n#ProcStateCol08#\\n#ProcStateCol09#\\n#ProcStateCol10#\\n#ProcStateColRf#")]
        public String format
        {
            get
            {
                return _format;
            }
            set
            {
                _format = value;
            }
        }

        [VALSALOR.Tools.CLA.Tools.Param("", "c:\\temp\\inputList.txt", "defines the full path and name of the input list file [New: 2.1200;23.10.2013;T.Sample]")]
        public String inputList_DPNE
        {
            get
            {
                return _inputList_DPNE;
            }
            set
            {
                _inputList_DPNE = value;
            }
        }
        /// <summary>
        /// Matched by substring against the uppercased value, so "UGMASTER;UGPART" selects both
        /// types; an empty value selects every type.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", "UGMASTER;UGPART", "only objects with the given object type will be extracted, seperate with ; (UGMASTER;UGPART)")]
        public String objectType
        {
            get
            {
                return _objectType;
            }
            set
            {
                _objectType = value;
            }
        }
        /// <summary>
        /// Only the single values I, IR or DS narrow the objects; any other value, including the
        /// example "I|IR|DS", keeps every object.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", "I|IR|DS", "only objects with the given class will be extracted")]
        public String objectClass
        {
            get
            {
                return _objectClass;
            }
            set
            {
                _objectClass = value;
            }
        }
        /// <summary>
        /// Written as the first line of the file when not null or empty; it is written as given,
        /// without placeholder expansion.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", "ItemId;RevId;ObjectName", "Optinal HeaderLine at beginning of list")]
        public String HeaderLine
        {
            get
            {
                return _HeaderLine;
            }
            set
            {
                _HeaderLine = value;
            }
        }
    }
    public class Main_cls : ICmdTool
    {
        private CLAs_cls CLAs_Obj;
        private ICLAGlobal CLAGlobal_Obj;

        public String VersionStamp
        {
            get
            {
                return "(V2018-10-23.01/R.Doe)";
            }
        }
        public String CmdToolName
        {
            get
            {
                return "JobDataExtract_2013_10";
            }
        }

        /// <summary>
        /// Exposes the parsed arguments through the base CLA type.
        /// </summary>
        public VALSALOR.Tools.CLA.CLA_Base_cls LocalCLAs
        {
            get
            {
                return CLAs_Obj;
            }
        }

        /// <summary>
        /// Both dependencies come from the caller; CLAGlobal_Obj supplies the job data sets that
        /// InputListExtract reads.
        /// </summary>
        public Main_cls(CLAs_cls cla, ICLAGlobal claGlobal)
        {
            this.CLAs_Obj = cla;
            this.CLAGlobal_Obj = claGlobal;
        }

        /// <summary>
        /// Only the exact, case-sensitive value "InputListExtract" runs a sub-action. Any other
        /// value, null included, returns a result that carries only an error message.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls MainExecute()
        {
            VALSALOR.Tools.JF_Return_cls objReturn_gen = new VALSALOR.Tools.JF_Return_cls();
            string tmpString = CLAs_Obj.SubAction;
            switch (tmpString)
            {
                case "InputListExtract":
                    {
                        objReturn_gen = InputListExtract();
                        break;
                    }
                default:
                    {
                        // Echoes the received value in brackets so the message shows exactly what
                        // was passed, including an empty value.
                        objReturn_gen.ErrMsg = String.Format("No valid value vor SubAction found. Please check value of parameter: -SubAction\r\n#Debug Info: Value was [-SubAction {0}]", CLAs_Obj.SubAction);
                    } break;
            }
            return objReturn_gen;
        }

        private VALSALOR.Tools.JF_Return_cls InputListExtract()
        {
            VALSALOR.Tools.JF_Return_cls objReturn_gen = new VALSALOR.Tools.JF_Return_cls();
            VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls JobDataPackageTmp_obj;
            // Prefers JobData2Result whenever it holds any objects, and falls back to
            // JobData1ToProcess only when it is empty.
            if (CLAGlobal_Obj.JobData2Result.ObjectDataSet_Obj.Count > 0)
            {
                JobDataPackageTmp_obj = CLAGlobal_Obj.JobData2Result;
            }
            else
            {
                JobDataPackageTmp_obj = CLAGlobal_Obj.JobData1ToProcess;
            }

            // The file helper is bound to the output path here; lines are collected in its
            // ListOfString and written only at the end.
            VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls objJF_FileProcessing_cls = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(CLAs_Obj.inputList_DPNE);
            List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls> objsDS_List = new List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls>();
            List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls> objsIR_List = new List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls>();
            List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls> objsI_List = new List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls>();
            List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls> objsOri_List = new List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls>();
            // Every object goes into objsOri_List. It also goes into one class bucket when its
            // ObjectClass is exactly DS, IR or I; objects of other classes stay only in
            // objsOri_List.
            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls objData_obj in JobDataPackageTmp_obj.ObjectDataSet_Obj.Values)
            {
                if (objData_obj.ObjectClass.Equals("DS")) { objsDS_List.Add(objData_obj); }
                else if (objData_obj.ObjectClass.Equals("IR")) { objsIR_List.Add(objData_obj); }
                else if (objData_obj.ObjectClass.Equals("I")) { objsI_List.Add(objData_obj); }
                objsOri_List.Add(objData_obj);
            }

            // Replacing the list here swaps the full set for one bucket, so objects of every other
            // class are left out of the output.
            switch (CLAs_Obj.objectClass.ToUpper())
            {
                case "I":
                    objsOri_List = objsI_List;
                    break;
                case "IR":
                    objsOri_List = objsIR_List;
                    break;
                case "DS":
                    objsOri_List = objsDS_List;
                    break;
            }

            // The header is added before any object line, so it is first in the file and also
            // takes part in the duplicate check below.
            if (!String.IsNullOrEmpty(CLAs_Obj.HeaderLine))
            {
                objJF_FileProcessing_cls.ListOfString_AddString(CLAs_Obj.HeaderLine);
            }
            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls objData_obj in objsOri_List)
            {
                // Example: format "#ItemID#_#Rev#" becomes "#ITEMID#_#REV#", and an object with
                // ItemName 4711 and Rev B gives the line "4711_B". Tokens not handled below stay
                // in the line unchanged, in upper case.
                String tmpLine = CLAs_Obj.format.ToUpper();
                tmpLine = tmpLine.Replace("#ItemId#".ToUpper(), objData_obj.ObjectIr.ItemName);
                tmpLine = tmpLine.Replace("#ItemRevPuid#".ToUpper(), objData_obj.ObjectIr.ir_puid);
                tmpLine = tmpLine.Replace("#Rev#".ToUpper(), objData_obj.ObjectIr.Rev);
                // #IrId# is filled with the revision, the same value as #Rev#.
                tmpLine = tmpLine.Replace("#IrId#".ToUpper(), objData_obj.ObjectIr.Rev);
                tmpLine = tmpLine.Replace("#ObjectId#".ToUpper(), objData_obj.ObjectId);
                tmpLine = tmpLine.Replace("#ObjectName#".ToUpper(), objData_obj.ObjectName);
                tmpLine = tmpLine.Replace("#ObjectType#".ToUpper(), objData_obj.ObjectType);
                tmpLine = tmpLine.Replace("#ObjectOwningSiteId#".ToUpper(), objData_obj.ObjectOwningSiteID);
                tmpLine = tmpLine.Replace("#ObjectFromSiteId#".ToUpper(), objData_obj.ObjectFromSiteID);
                tmpLine = tmpLine.Replace("#ObjectCliName#".ToUpper(), objData_obj.ObjectCliName);
                // UGMASTER datasets get IrNameCLI from the parsed CLI name object; every other
                // type gets the raw ObjectCliName.
                tmpLine = tmpLine.Replace("#ObjectCliNameForNX#".ToUpper(), objData_obj.ObjectType.Equals(VALSALOR.PlmJobManager.JobServer.NameMapping.UgDataSetTypeNamesTc_Enum.UGMASTER.ToString()) ? objData_obj.ObjectCliNameParse_Obj.IrNameCLI : objData_obj.ObjectCliName);
                tmpLine = tmpLine.Replace("#ObjectFs_Vol#".ToUpper(), objData_obj.ObjectFs_Vol);
                tmpLine = tmpLine.Replace("#ObjectFs_NE#".ToUpper(), objData_obj.ObjectFs_NE);
                tmpLine = tmpLine.Replace("#ObjectFs_DPNE#".ToUpper(), objData_obj.ObjectFs_DPNE);
                tmpLine = tmpLine.Replace("#ObjectGroup#".ToUpper(), objData_obj.ObjectGroup);
                tmpLine = tmpLine.Replace("#ObjectOwner#".ToUpper(), objData_obj.ObjectOwner);
                tmpLine = tmpLine.Replace("#ObjectPuid#".ToUpper(), objData_obj.ObjectPuid);
                // #IrNameCLI# and #ItemIdCLI# both come from the parsed CLI name object, whatever
                // the object's type.
                tmpLine = tmpLine.Replace("#IrNameCLI#".ToUpper(), objData_obj.ObjectCliNameParse_Obj.IrNameCLI);
                tmpLine = tmpLine.Replace("#ItemIdCLI#".ToUpper(), objData_obj.ObjectCliNameParse_Obj.ItemIdCLI);
                tmpLine = tmpLine.Replace("#ObjectCreateDate#".ToUpper(), objData_obj.ObjectCreateDate.ToString());
                tmpLine = tmpLine.Replace("#ObjectFs_DPNE#".ToUpper(), objData_obj.ObjectFs_DPNE);
                tmpLine = tmpLine.Replace("#ObjectLastModDate#".ToUpper(), objData_obj.ObjectLastModDate.ToString());
                tmpLine = tmpLine.Replace("#ObjectLastModUser#".ToUpper(), objData_obj.ObjectLastModUser);
                tmpLine = tmpLine.Replace("#ObjectUgMaster_Type#".ToUpper(), objData_obj.ObjectUgMaster_Type);
                tmpLine = tmpLine.Replace("#ObjectUgMaster_APLevel#".ToUpper(), objData_obj.ObjectUgMaster_APLevels.ToString());
                tmpLine = tmpLine.Replace("#ObjectUgMaster_CompCount#".ToUpper(), objData_obj.ObjectUgMaster_CompCount.ToString());
                tmpLine = tmpLine.Replace("#ObjectUgMaster_CompCountUnique#".ToUpper(), objData_obj.ObjectUgMaster_CompCountUnique.ToString());
                tmpLine = tmpLine.Replace("#ObjectUgMaster_Lev1CompN#".ToUpper(), objData_obj.ObjectUgMaster_Lev1CompN.ToString());
                tmpLine = tmpLine.Replace("#ObjectUgMaster_Lev1CompUniqueN#".ToUpper(), objData_obj.ObjectUgMaster_Lev1CompUniqueN.ToString());
                tmpLine = tmpLine.Replace("#ObjectAttr01#".ToUpper(), objData_obj.ObjectAttr01);
                tmpLine = tmpLine.Replace("#ObjectAttr02#".ToUpper(), objData_obj.ObjectAttr02);
                tmpLine = tmpLine.Replace("#ObjectAttr03#".ToUpper(), objData_obj.ObjectAttr03);
                tmpLine = tmpLine.Replace("#ObjectAttr04#".ToUpper(), objData_obj.ObjectAttr04);
                tmpLine = tmpLine.Replace("#ObjectAttr05#".ToUpper(), objData_obj.ObjectAttr05);
                tmpLine = tmpLine.Replace("#ObjectAttr06#".ToUpper(), objData_obj.ObjectAttr06);
                tmpLine = tmpLine.Replace("#ObjectAttr07#".ToUpper(), objData_obj.ObjectAttr07);
                tmpLine = tmpLine.Replace("#ObjectAttr08#".ToUpper(), objData_obj.ObjectAttr08);
                tmpLine = tmpLine.Replace("#ObjectAttr09#".ToUpper(), objData_obj.ObjectAttr09);
                tmpLine = tmpLine.Replace("#ObjectAttr10#".ToUpper(), objData_obj.ObjectAttr10);
                tmpLine = tmpLine.Replace("#ProcStateCol01#".ToUpper(), objData_obj.ProcStateCol01);
                tmpLine = tmpLine.Replace("#ProcStateCol02#".ToUpper(), objData_obj.ProcStateCol02);
                tmpLine = tmpLine.Replace("#ProcStateCol03#".ToUpper(), objData_obj.ProcStateCol03);
                tmpLine = tmpLine.Replace("#ProcStateCol04#".ToUpper(), objData_obj.ProcStateCol04);
                tmpLine = tmpLine.Replace("#ProcStateCol05#".ToUpper(), objData_obj.ProcStateCol05);
                tmpLine = tmpLine.Replace("#ProcStateCol06#".ToUpper(), objData_obj.ProcStateCol06);
                tmpLine = tmpLine.Replace("#ProcStateCol07#".ToUpper(), objData_obj.ProcStateCol07);
                tmpLine = tmpLine.Replace("#ProcStateCol08#".ToUpper(), objData_obj.ProcStateCol08);
                tmpLine = tmpLine.Replace("#ProcStateCol09#".ToUpper(), objData_obj.ProcStateCol09);
                tmpLine = tmpLine.Replace("#ProcStateCol10#".ToUpper(), objData_obj.ProcStateCol10);
                tmpLine = tmpLine.Replace("#ProcStateCol11#".ToUpper(), objData_obj.ProcStateCol11);
                tmpLine = tmpLine.Replace("#ProcStateCol12#".ToUpper(), objData_obj.ProcStateCol12);
                tmpLine = tmpLine.Replace("#ProcStateCol13#".ToUpper(), objData_obj.ProcStateCol13);
                tmpLine = tmpLine.Replace("#ProcStateCol14#".ToUpper(), objData_obj.ProcStateCol14);
                tmpLine = tmpLine.Replace("#ProcStateCol15#".ToUpper(), objData_obj.ProcStateCol15);
                tmpLine = tmpLine.Replace("#ProcStateCol16#".ToUpper(), objData_obj.ProcStateCol16);
                tmpLine = tmpLine.Replace("#ProcStateCol17#".ToUpper(), objData_obj.ProcStateCol17);
                tmpLine = tmpLine.Replace("#ProcStateCol18#".ToUpper(), objData_obj.ProcStateCol18);
                tmpLine = tmpLine.Replace("#ProcStateCol19#".ToUpper(), objData_obj.ProcStateCol19);
                tmpLine = tmpLine.Replace("#ProcStateCol20#".ToUpper(), objData_obj.ProcStateCol20);
                tmpLine = tmpLine.Replace("#ProcStateColRf#".ToUpper(), objData_obj.ProcStateColRf);
                tmpLine = tmpLine.Replace("#ProcStateColMc#".ToUpper(), objData_obj.ProcStateColMc);

                // The line is kept when no type filter is set or when the filter text contains the
                // object's type, and only if an identical line has not already been collected. Two
                // objects that format to the same text therefore give one line, and a line equal
                // to the header is dropped. Only the filter is uppercased, so the object's type
                // must already be in upper case to match. The line is built before this test, so
                // excluded objects are still formatted.
                if ((CLAs_Obj.objectType.Equals("")
                    | (!(CLAs_Obj.objectType.Equals("")) && (CLAs_Obj.objectType.ToUpper().Contains(objData_obj.ObjectType))))
                    && (!objJF_FileProcessing_cls.ListOfString.Contains(tmpLine))
                    )
                {
                    objJF_FileProcessing_cls.ListOfString_AddString(tmpLine);
                }
            }
            try
            {
                // Any exception from writing is stored in Ex and the result is still returned, so
                // callers must check Ex to detect a failed write.
                objJF_FileProcessing_cls.FileWriteAllText(false);
            }
            catch (Exception ex)
            {
                objReturn_gen.Ex = ex;
            }

            return objReturn_gen;
        }
    }
}
