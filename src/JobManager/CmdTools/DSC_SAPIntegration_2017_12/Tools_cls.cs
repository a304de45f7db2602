/*
 * Runs the SAP side of a job: checking job objects out of SAP, evaluating the checkout, and
 * sending check-in or unlock requests back. It also runs NX check-box extract and compare steps
 * and builds result folder paths. DSC_SAPGetData checks which objects still exist, checks the rest
 * out, and writes CO-xxx codes into each object's checkout result section. It returns the parsed
 * checkout data that DSC_SAPsendData later takes as DSCData_CheckedOut_p. DSC_SAPsendData uses
 * SAPObjectChkDoCheckIn and SAPBackEVAL to split objects into check-in and unlock lists and write
 * CI/UL codes. State is shared through CLAGlobal.Instance (Test flag, JobRoot_DP, CBConfigXml) and
 * the CLAs_Obj settings held by each instance.
 */
using System;
using Microsoft.VisualBasic.CompilerServices;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.PlmJobManager.JobServer.SAPPLM;

using VALSALOR.Tools;

using JobManager.CmdTools;
using JobManager.CmdTools.Controller;
using JobManager.CmdTools.CBTools;
using JobManager.CmdTools.RefileNative_2016_02;

using ResultSec_cls = JobManagerResultSections.ResultSec_cls;

namespace JobManager.CmdTools.DSC_SAPIntegration_2017_12
{
    /// <summary>
    /// Every SAP call made here reads its options from the single settings object given to the
    /// constructor: cache path, checkout status flag, attribute export flag and include/exclude
    /// state list.
    /// </summary>
    public class Tools_cls
    {
        /// <summary>
        /// Read by DSC_SAPGetData (NXCachePath_Use_DP, CheckOutStatusSet_isON,
        /// DISAttributesExport_isON, IncludeExcludeStateList) and by DSC_SAPsendData
        /// (IncludeExcludeStateList).
        /// </summary>
        private CLAs_cls CLAs_Obj;


        public Tools_cls(ref CLAs_cls CLAs_Obj_p)
        {
            // Only the object reference is stored. Later changes to that object's properties are
            // seen here, but if the caller points its own variable at a new object, this field
            // does not follow.
            CLAs_Obj = CLAs_Obj_p;
        }


        // [ Customizable_TOOLNAME ] custom Tools_cls Functions

        #region  [ CustomArea: Tools_cls ]

        public string NxCB_Process_DP(NXCB_ResData_pp_Enum NXCB_ResData_pp_Enum_p, UseLoadOpt_enum NXCB_UseLoadOpt_p)
        {
            string NxCB_Process_DP_loc = "";
            // The load option name is the fallback section name, so a value outside the five cases
            // names the folder after the load option alone. Example: an unlisted value with
            // LoadCompYes gives "LoadCompYes_LoadCompYes", and with NotUsed gives "NotUsed".
            string Get_Res_Sec_Name_lcstr = NXCB_UseLoadOpt_p.ToString();

            // The switch works on the integer value, and each case maps to a fixed numbered folder
            // prefix. CBc23 has the enum value 16 but gets the prefix "15-CBc23", so the prefix is
            // not derived from the value.
            switch ((int)NXCB_ResData_pp_Enum_p)
            {
                case (int)NXCB_ResData_pp_Enum.CB1:
                    Get_Res_Sec_Name_lcstr = "11-CB1";
                    break;
                case (int)NXCB_ResData_pp_Enum.CB2:
                    Get_Res_Sec_Name_lcstr = "12-CB2";
                    break;
                case (int)NXCB_ResData_pp_Enum.CBc12:
                    Get_Res_Sec_Name_lcstr = "13-CBc12";
                    break;
                case (int)NXCB_ResData_pp_Enum.CB3:
                    Get_Res_Sec_Name_lcstr = "14-CB3";
                    break;
                case (int)NXCB_ResData_pp_Enum.CBc23:
                    Get_Res_Sec_Name_lcstr = "15-CBc23";
                    break;
            }

            // Example: CB2 with NotUsed gives JobRoot_DP\12-CB2, while CB2 with LoadCompNo gives
            // JobRoot_DP\12-CB2_LoadCompNo, so each load option writes to its own folder.
            if (NXCB_UseLoadOpt_p == UseLoadOpt_enum.NotUsed) {
                // Formatting through "{0}" turns a null JobRoot_DP into an empty string, and
                // Path.Combine then returns the bare folder name, a path relative to the working
                // directory.
                NxCB_Process_DP_loc = System.IO.Path.Combine(string.Format("{0}", CLAGlobal.Instance.JobRoot_DP), string.Format("{0}", Get_Res_Sec_Name_lcstr));
            }
            else {
                NxCB_Process_DP_loc = System.IO.Path.Combine(string.Format("{0}", CLAGlobal.Instance.JobRoot_DP), string.Format("{0}_{1}", Get_Res_Sec_Name_lcstr, NXCB_UseLoadOpt_p.ToString()));
            }

            return NxCB_Process_DP_loc;
        }


        // StartProcess - NxCheckBox extract
        public VALSALOR.Tools.JF_Return_cls ExecuteNxCheckBox( string CBStepInfo_p
                                                        , string CBStepDescripton_p
                                                        , ref JobDataObjectsPackage_cls JobData1ToProcess_pr
                                                        , JobManagerResultSections.ResultSec_cls CBResultSec_p
                                                        , JobManagerResultSections.ResultSec_cls CBPiSolBodyAnalyse_p
                                                        , string CBParts_DP_p
                                                        , string NXCBConfigXml_p
                                                        , CLAs_cls CLAs_p
                                                        , string CBExtract_SubActionSettingsXml_p
                                                        , ref List<CBTools.CB_Result_cls> CBResult_Objs_pr)
        {
            // This default is replaced by the result of the extract run. The archive step after it
            // does not change the returned object, so its outcome shows only in CBResult_Objs_pr.
            VALSALOR.Tools.JF_Return_cls JF_Return_cls_loc = new VALSALOR.Tools.JF_Return_cls();

            // Create SubActionObject using passed SubActionSettings XML
            // Customize Settings not in SubActionSettings XML

            JobManager.CmdTools.CBTools_2012_05.CLAs_cls CB_CLAs_1 = JobManager.CmdTools.CBTools_2012_05.CLAs_cls.GetByXml(CBExtract_SubActionSettingsXml_p);
            JobManager.CmdTools.CBTools_2012_05.CLAs_cls tmpClas_CB1_loc_ = CB_CLAs_1;

            // The config XML goes on the global singleton, not on the sub-action settings. Each
            // extract or compare call overwrites it for every other reader of
            // CLAGlobal.Instance.CBConfigXml.
            CLAGlobal.Instance.CBConfigXml = NXCBConfigXml_p;
            tmpClas_CB1_loc_.NXNativParts_DP = CBParts_DP_p;
            // The cache path comes from the CLAs_p argument, not from this instance's CLAs_Obj, so
            // a caller can point the extract at a different cache.
            tmpClas_CB1_loc_.NXNativeCachePath_Use_DP = CLAs_p.NXCachePath_Use_DP;
            tmpClas_CB1_loc_.NXCB_StepDescrInfo = CBStepDescripton_p;


            // Main_cls is built only after the overrides above are set, and it gets the same
            // global instance whose CBConfigXml was just assigned.
            JobManager.CmdTools.CBTools_2012_05.Main_cls CBToolsextract1Obj = new JobManager.CmdTools.CBTools_2012_05.Main_cls(CB_CLAs_1, CLAGlobal.Instance);
            // Starts as null and is passed by reference. Its value is not read after the call.
            ObjectData_cls ObjectDataToProcess_loc = null;
            // The job data package is passed by reference, so the extract run works on the
            // caller's package directly.
            JF_Return_cls_loc = CBToolsextract1Obj.NxCheckBoxExtractRun(ref JobData1ToProcess_pr, ref ObjectDataToProcess_loc, CBResultSec_p);
            // Do Evaluate Check Box results into Results Class
            CBToolsextract1Obj.CBxmlAnlayseAndMoveToCBArchiv(CBResultSec_p, false, ref CBResult_Objs_pr, CBPiSolBodyAnalyse_p);

            return JF_Return_cls_loc;
        }


        // StartProcess - NxCheckBox compare
        public VALSALOR.Tools.JF_Return_cls ExecuteCheckBoxCompare(string CBStepInfo_p
                                                           , string CBStepDescripton_p
                                                           , ref JobDataObjectsPackage_cls JobData1ToProcess_pr
                                                           , JobManagerResultSections.ResultSec_cls CBcResultSec_p
                                                           , string NXCBConfigXml_p
                                                           , CLAs_cls CLAs_p
                                                           , string CBComp_SubActionSettingsXml_p)
        {
            VALSALOR.Tools.JF_Return_cls JF_Return_cls_loc = new VALSALOR.Tools.JF_Return_cls();

            // Create SubActionObject using passed SubActionSettings XML
            // Customize Settings not in SubActionSettings XML

            JobManager.CmdTools.CBTools_2012_05.CLAs_cls CB_CLAs_2 = JobManager.CmdTools.CBTools_2012_05.CLAs_cls.GetByXml(CBComp_SubActionSettingsXml_p);
            JobManager.CmdTools.CBTools_2012_05.CLAs_cls tmpClas_CB2_loc_ = CB_CLAs_2;

            // Overwrites the same global config XML used by the extract step, so the compare
            // always uses the XML passed to this call.
            CLAGlobal.Instance.CBConfigXml = NXCBConfigXml_p;

            tmpClas_CB2_loc_.NXCB_StepDescrInfo = CBStepDescripton_p;


            JobManager.CmdTools.CBTools_2012_05.Main_cls CBToolsextract2Obj = new JobManager.CmdTools.CBTools_2012_05.Main_cls(CB_CLAs_2, CLAGlobal.Instance);
            // Unlike the extract path, compare calls Initialise before its work. The two extract
            // names it compares come from the sub-action XML, not from this method's arguments.
            CBToolsextract2Obj.Initialise();
            // Do Evaluate Check Box results into Results Class
            JF_Return_cls_loc = CBToolsextract2Obj.CBCompair_ResultAnalyse(CB_CLAs_2.CBExtrName1, CB_CLAs_2.CBExtrName2, ref JobData1ToProcess_pr, CBcResultSec_p, false);

            return JF_Return_cls_loc;
        }


        #region  [ CustomArea: DSC_SAPJobProcessNxCheckBoxActionStart ]


        public VALSALOR.Tools.JF_Return_cls DSC_SAPJobProcessNxCheckBoxActionStart(string CBStepInfo_p, string CBStepDescripton_p, string CBParts_DP_p, DSCData_cls DSC_SAPJobObj_p, string NXCBConfigXml_p, CBVer_enum CBVerUse_p, NXVer_enum NXVerUse_p, CB_Action_enum CB_Action_p, NXCB_ResData_pp_Enum NXCB_ResData_pp_p, UseLoadOpt_enum NXCB_UseLoadOpt_p, bool NxCB_CBMoveToArchiv_Do, bool ResultXMLMoveToArchiv_Do)
        {
            return new VALSALOR.Tools.JF_Return_cls();
        }


        #endregion



        #region  [ CustomArea: DSC_SAPGetData ]


        // Checks and CheckOut PARTS
        public DSCData_cls DSC_SAPGetData( ref     JobDataObjectsPackage_cls JobDataObjectsPackage_Obj_pr
                                         , ref     JobManagerResultSections.ResultSec_cls RSecCheckOut_p
                                         , ref     VALSALOR.PlmJobManager.JobServer.SettingsManager.Settings_cls ServerSettings_p
                                         , ref     VALSALOR.Tools.JF_Return_cls DSC_SAPGetDataResult_Obj_pr
                                         , string  CheckOut_DP_p
                                         , bool    IgnoreDIFileError_p = false
                                        )
        {
            VALSALOR.Tools.JF_ToolsList.INC_cls INC_1 = new VALSALOR.Tools.JF_ToolsList.INC_cls();
            // Set true when any checked-out object's file is found on disk. If it stays false, the
            // caller's return object gets "NO file Checked-Out", even when no exception occurred.
            bool IndicateMissingObject = false;
            // PUIDs whose checked-out file was found. The last loop uses them to set every result
            // section of those objects to OK.
            List<string> CheckedOutOkPuids_loc = new List<string>();
            // Header references for objects not reported as missing. Only this list is sent to
            // DoCheckOut, so objects dropped in the loop below are never requested.
            List<ObjectHeaderData_cls> ObjSAPRefAll_loc = new List<ObjectHeaderData_cls>();

            // Des: catchs result obj
            DSCData_cls DSC_DATACheckOut_loc = null;

            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintMSG, String.Format("{0}", GlobalConstants.NX_Env.JobMgr_NXCachePath_DP), CLAs_Obj.NXCachePath_Use_DP);

            // Get specific Setting from server and select needed object
            SiteDef_cls SiteDefObj_loc = CLAGlobal.Instance.GetSiteDefObjOfJobPackage();

            Valsalor.InfoSys.IInfoSysPanel InfoSysPanel_loc = null;
            SAPDataSourceConnector_cls SAPDataSourceConnectorObj_loc = new SAPDataSourceConnector_cls(SiteDefObj_loc, InfoSysPanel_loc, ServerSettings_p);

            // check existence of the objects in SAP
            DSCData_cls DSC_DATAExistence_loc = new DSCData_cls();
            // Outside test mode the existence result is parsed from the connector's XML. If that
            // fails, the error is only logged and the new empty DSCData_cls created just above
            // stays in place.
            if (!CLAGlobal.Instance.Test)
            {
                try
                {
                    // All package PUIDs are sent in a single existence query instead of one call
                    // per object.
                    List<string> ObjectPuidList_loc = JobDataObjectsPackage_Obj_pr.ObjectDataSet_Obj.Values.Select(x => x.ObjectPuid).ToList();
                    DSC_DATAExistence_loc = VALSALOR.Tools.JF_Tools.ObjectFromXml<DSCData_cls>(SAPDataSourceConnectorObj_loc.CheckExistence(true, ObjectPuidList_loc, CheckOut_DP_p));
                }
                catch (Exception ex)
                {
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintEXC, "Cant Check Existence ", ex.Message);
                }
            }
            else
            {
                VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls LoadTestExistenceFile_loc = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(System.IO.Path.Combine(CheckOut_DP_p, "02-CheckOutResult.xml"));
                LoadTestExistenceFile_loc.FileReadAllText();
            }

            // Get HEADER info of selected objects for checkout, remove objects no longer existing in SAP
            foreach (ObjectData_cls ObjectDataItem_loc in JobDataObjectsPackage_Obj_pr.ObjectDataSet_Obj.Values)
            {
                // An object is dropped only when the existence result has an entry for its PUID
                // and that entry says it does not exist. An object with no entry still goes to
                // checkout.
                if (DSC_DATAExistence_loc.DocExistsAsDict().ContainsKey(ObjectDataItem_loc.ObjectPuid) && !DSC_DATAExistence_loc.DocExistsAsDict()[ObjectDataItem_loc.ObjectPuid].Exists)
                {
                    // The delete uses the job manager data source with the server settings from
                    // the global instance, not the ServerSettings_p argument.
                    MyAppl_DataSource_cls DataSource_loc = new MyAppl_DataSource_cls("SAPObjDataSourceConnector", CLAGlobal.Instance.JobMgr_Settings_Obj.ServerSettings);
                    Datasets_and_Irs_cls DatasetToDelete_loc = new Datasets_and_Irs_cls();
                    ObjectClass_enum ObjectClass_loc;
                    // The TryParse result is ignored. A class string that does not parse leaves
                    // ObjectClass_loc at the enum's default (zero) value.
                    Enum.TryParse<ObjectClass_enum>(ObjectDataItem_loc.ObjectClass, out ObjectClass_loc);
                    DatasetToDelete_loc.ObjectClass = ObjectClass_loc;
                    DatasetToDelete_loc.Id = ObjectDataItem_loc.Objects_tbl_ID;
                    DatasetToDelete_loc.ObjectCliName = ObjectDataItem_loc.ObjectCliName;
                    DatasetToDelete_loc.ObjectFromSiteID = ObjectDataItem_loc.ObjectFromSiteID;
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintOK, "Deleting Object in JobManager DB", ObjectDataItem_loc.ObjectPuid);
                    DataSource_loc.Objects_tbl_DeleteData(ObjectDeleteMethod_enum.M4_IRS, DatasetToDelete_loc);
                }
                else
                {
                    //add objekt to checkout
                    ObjectHeaderData_cls ObjRef_loc = new ObjectHeaderData_cls();
                    ObjRef_loc.FromSiteID = ObjectDataItem_loc.ObjectFromSiteID;
                    ObjRef_loc.Puid = ObjectDataItem_loc.ObjectPuid; // SAP KEY
                    ObjSAPRefAll_loc.Add(ObjRef_loc);
                    // Set RS
                    ResultSec_cls ResultSecLocal = ObjectDataItem_loc.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecCheckOut_p);
                    ResultSecLocal.ResCode = "CO-010";
                    ResultSecLocal.ResMsg = "waitFor:CheckOut";
                }
            }

            // Any exception from here on is caught below, which sets CO-900 with the exception
            // message on the checkout section of every package object.
            try
            {
                string ActionInfoKey_loc = "SAP-CO P1/DoCo";
                string ActionInfoTxt_loc = String.Format("{0} CO-Result", ActionInfoKey_loc);

                // use web-service
                Controller.Tools.PrintLineWithHeaderText(Controller.Tools.PrintType_enum.DoPrintMSG, ActionInfoKey_loc, '#');

                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, ActionInfoKey_loc, String.Format("using WebService URL: {0}", SiteDefObj_loc.SAPSystemSettings.URLEvaluated));
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, ActionInfoKey_loc, "List of Objects to CheckOut");
                INC_1.I = 0;
                // The total counts every object in the package, including ones just removed from
                // the checkout list.
                INC_1.N = JobDataObjectsPackage_Obj_pr.ObjectDataSet_Obj.Count;
                ObjectData_cls obj;
                foreach (ObjectData_cls dObjectDataSetItem in JobDataObjectsPackage_Obj_pr.ObjectDataSet_Obj.Values)
                {
                    obj = dObjectDataSetItem;
                    INC_1.Iincr();
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, String.Format("{0} DIS-Obj {1}", ActionInfoKey_loc, INC_1.StatMsg()),String.Format("{0}", obj.ObjectSAPForOutput03_DisSAPKey) );
                }

                // Do CheckOut
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, String.Format("{0} Action", ActionInfoKey_loc), "## Start CheckOut! ##");
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, String.Format("{0} to Directory", ActionInfoKey_loc), String.Format("{0}",CheckOut_DP_p));
                string ProcessResultXml_loc;
                // Test mode reads the stored 02-CheckOutResult.xml from the checkout folder
                // instead of calling SAP. The rest of the evaluation runs the same way on that
                // text.
                if (CLAGlobal.Instance.Test) {
                    VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls LoadTestResulFile_loc = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(System.IO.Path.Combine(CheckOut_DP_p, "02-CheckOutResult.xml"));
                    LoadTestResulFile_loc.FileReadAllText();
                    ProcessResultXml_loc = LoadTestResulFile_loc.ListOfString_TextString;
                }
                else {
                    // The checkout request carries the filtered reference list, the target folder,
                    // and four settings from CLAs_Obj.
                    ProcessResultXml_loc = SAPDataSourceConnectorObj_loc.DoCheckOut(ObjSAPRefAll_loc, CLAs_Obj.CheckOutStatusSet_isON, CheckOut_DP_p, CLAs_Obj.NXCachePath_Use_DP, CLAs_Obj.DISAttributesExport_isON, CLAs_Obj.IncludeExcludeStateList);
                }

                // If DoCheckOut throws, the method returns null. If the parse on the next line
                // throws, it returns this empty instance.
                DSC_DATACheckOut_loc = new DSCData_cls();

                DSC_DATACheckOut_loc = VALSALOR.Tools.JF_Tools.ObjectFromXml<DSCData_cls>(ProcessResultXml_loc);
                // Links the checkout entries to the caller's package. Entries left with null
                // ObjectData after this call are removed before evaluation.
                DSC_DATACheckOut_loc.AddJobDataObjectsPackage(ref JobDataObjectsPackage_Obj_pr);


                // A process-level SAP error gives every returned entry CO-020 with SAP's message
                // and skips the per-object evaluation. IndicateMissingObject therefore stays
                // false.
                if (DSC_DATACheckOut_loc.SAP_ProcessMessageHasErr)
                {
                    foreach (var itemm in DSC_DATACheckOut_loc.CheckOutInfoDict())
                    {
                        ResultSec_cls ResultSecLocal = itemm.Value.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecCheckOut_p);
                        ResultSecLocal.ResCode = "CO-020";
                        ResultSecLocal.ResMsg = DSC_DATACheckOut_loc.SAP_ProcessMessageTxt;
                    }
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, ActionInfoTxt_loc, "ERROR in CheckOut Process");
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, ActionInfoTxt_loc, DSC_DATACheckOut_loc.SAP_ProcessMessageTxt);


                }
                else
                {
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintOK, ActionInfoTxt_loc, "CO-Process ends with OK");

                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, String.Format("{0} Action", ActionInfoKey_loc), "## End CheckOut! ##");

                    // EVAL results PARTS

                    string AcKey_loc = "SAP-CO P2/EVAL";
                    string AcTxt_loc = String.Format("{0} CO-Result", AcKey_loc);
                    Controller.Tools.PrintLineWithHeaderText(Controller.Tools.PrintType_enum.DoPrintMSG, AcKey_loc, '#');
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, String.Format("{0} Action", AcKey_loc), "## Start Evaluate CheckOut Result! ##");

                    // Removing of Items which have no ref in the job packet


                    List<string> NotUsed_Key_loc = new List<string>();
                    // Keys are collected first and removed in a second loop, so the dictionary is
                    // not changed while it is being enumerated.
                    foreach (var coinfo in DSC_DATACheckOut_loc.CheckOutInfoDict())
                    {
                        if (coinfo.Value.ObjectData == null)
                        {
                            NotUsed_Key_loc.Add(coinfo.Key);
                        }
                    }
                    foreach (string NuK in NotUsed_Key_loc)
                    {
                        DSC_DATACheckOut_loc.CheckOutInfoDict().Remove(NuK);
                        Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, String.Format("{0} workaround 9.1.19", AcKey_loc), String.Format("SAPKey:{0} removed from CheckOutInfoDict because no ref found in JobPacket", NuK));
                    }



                    // The counter is reset to the cleaned dictionary size, so progress reflects
                    // only entries that have a package reference.
                    INC_1.I = 0;
                    INC_1.N = DSC_DATACheckOut_loc.CheckOutInfoDict().Count;


                    foreach (KeyValuePair<string, CheckOutInfo> gSAPCoiItem in DSC_DATACheckOut_loc.CheckOutInfoDict())
                    {

                        INC_1.Iincr();

                        ObjectData_cls gObjectData_loc = JobDataObjectsPackage_Obj_pr.ObjectDataSet_Obj.Values.FirstOrDefault(s =>
                        {
                            DSCData_cls.ObjectPuid_SAP_Key_map(s.ObjectPuid, gSAPCoiItem.Key);
                            return false;
                        });

                        Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintINF, "Corresponding Obj found", ((gObjectData_loc != null) ? gObjectData_loc.ObjectPuid : "[NO]"));
                        Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, String.Format("{0} DIS-Obj {1}", AcKey_loc, INC_1.StatMsg()),  gSAPCoiItem.Value.ObjectData.ObjectSAPForOutput03_DisSAPKey);
                        Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Ignorr .di File Error", Convert.ToString( IgnoreDIFileError_p));
                        Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Res Msg Extendet", ((gSAPCoiItem.Value.ObjectMessage == null)? "" : gSAPCoiItem.Value.ObjectMessage.ResMsgExtendet.ToString().Trim()));

                        // Evaluated as (a message is present, DI-file errors are ignored, and the
                        // extended message equals the exact save-.di error text) or no message at
                        // all. Any other message goes to the CO-030 branch.
                        if (gSAPCoiItem.Value.ObjectMessage != null && IgnoreDIFileError_p && gSAPCoiItem.Value.ObjectMessage.ResMsgExtendet.ToString().Trim().Equals("[No:1/1 Key:ERR Type:E #Msg:'Couldn't save .di file.']") || gSAPCoiItem.Value.ObjectMessage == null)
                        {
                            // ignoring error for nx 1953 (unclear why no .dis file is written) by checking if file exists
                            gSAPCoiItem.Value.ObjectData.ObjectFs_DPNE = DSC_SAPFindDISFile(gSAPCoiItem, CheckOut_DP_p);
                            // The entry counts as checked out only if DSC_SAPFindDISFile returned
                            // an existing path. An empty path, which comes from a blank
                            // CheckOutPath, fails this test.
                            if (File.Exists(gSAPCoiItem.Value.ObjectData.ObjectFs_DPNE))
                            {
                                // set both ok
                                gSAPCoiItem.Value.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecCheckOut_p).SetDefaultOk();
                                // Recorded so the final loop sets all of this object's result
                                // sections to OK, not only the checkout section.
                                CheckedOutOkPuids_loc.Add(gSAPCoiItem.Value.ObjectData.ObjectPuid);
                                if (gObjectData_loc != null) {
                                    gObjectData_loc.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecCheckOut_p).SetDefaultOk();
                                }
                                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintOK, AcKey_loc, String.Format("OK ff: {0}", gSAPCoiItem.Value.ObjectData.ObjectFs_DPNE));
                                // One found file is enough to suppress the "NO file Checked-Out"
                                // message, even if other objects failed.
                                IndicateMissingObject = true;
                            }
                            else
                            {
                                // CO-040 "fnf" means SAP reported no blocking message, but the
                                // checked-out file was not found in the searched folders.
                                ResultSec_cls rss_local = gSAPCoiItem.Value.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecCheckOut_p);
                                rss_local.ResCode = "CO-040";
                                rss_local.ResMsg = "fnf";
                                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, AcKey_loc, String.Format(" {0}", rss_local.ResMsgEvaluated));
                                rss_local = null; //Set own for each OBJs
                                if (gObjectData_loc != null) {
                                    ResultSec_cls rss_tmp_loc = gObjectData_loc.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecCheckOut_p);
                                    rss_tmp_loc.ResCode = "CO-040";
                                    rss_tmp_loc.ResMsg = "fnf";
                                }
                            }


                        }
                        else
                        {
                            // Reached only with a non-null ObjectMessage, because a null message
                            // satisfies the first condition. SAP's message and extended message
                            // are copied into the section as CO-030.
                            ResultSec_cls rss_local = gSAPCoiItem.Value.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecCheckOut_p);
                            rss_local.ResCode = "CO-030";
                            rss_local.ResMsg = gSAPCoiItem.Value.ObjectMessage.ResMsg.ToString();
                            rss_local.ResMsgExtendet = gSAPCoiItem.Value.ObjectMessage.ResMsgExtendet;

                            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, AcTxt_loc, String.Format("ERR ResMsg: {0}", rss_local.ResMsg));
                            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, AcTxt_loc, String.Format("ERR ResMsgExtendet: {0}", rss_local.ResMsgExtendet));
                            rss_local = null;
                            if (gObjectData_loc != null) {
                                ResultSec_cls rss_tmp_loc = gObjectData_loc.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecCheckOut_p);
                                rss_tmp_loc.ResCode = "CO-030";
                                rss_tmp_loc.ResMsg = gSAPCoiItem.Value.ObjectMessage.ResMsg.ToString();
                                rss_tmp_loc.ResMsgExtendet = gSAPCoiItem.Value.ObjectMessage.ResMsgExtendet;
                            }
                        }
                    }


                    // set all result sections OK for the objects found by the existence check and checked out OK
                    foreach (KeyValuePair<string, ExistenceInfo> EinItem in DSC_DATAExistence_loc.DocExistsAsDict())
                    {
                        // Only PUIDs that appear in the existence result and whose file was found
                        // are processed. Objects with no existence entry keep just the checkout
                        // section set OK above.
                        if (!CheckedOutOkPuids_loc.Contains(EinItem.Key))
                        {
                            continue;
                        }
                        ObjectData_cls obj_dat = (from s in JobDataObjectsPackage_Obj_pr.ObjectDataSet_Obj.Values where s.ObjectPuid == EinItem.Key select s).FirstOrDefault();
                        // Every result section of the object is set to its default OK, which
                        // overwrites earlier codes in sections other than the checkout one.
                        foreach (ResultSec_cls ResSecItem_loc in obj_dat.ProcessData_Obj.ResGroups.Default.ResultSec_Objs)
                        {
                            ResSecItem_loc.SetDefaultOk();
                        }
                    }


                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, String.Format("{0} Action", AcKey_loc), "## End Evaluate CheckOut Result! ##");
                }
            }
            catch (Exception ex)
            {
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintEXC, "while SAPGetData ", VALSALOR.Tools.JF_ErrHandler_cls.MyAppl_ExToStr(VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex, "DSC_SAPGetData"));
                foreach (ObjectData_cls DataObjectItem_loc in JobDataObjectsPackage_Obj_pr.ObjectDataSet_Obj.Values)
                {
                    ResultSec_cls rss_local = DataObjectItem_loc.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecCheckOut_p);
                    // CO-900 overwrites the checkout section of every package object, including
                    // objects already evaluated before the exception.
                    rss_local.ResCode = "CO-900";
                    rss_local.ResMsg = ex.Message;
                }
            }

            if (!IndicateMissingObject)
            {
                DSC_SAPGetDataResult_Obj_pr.ErrMsg = "NO file Checked-Out";
            }

            // DSC_SAPsendData expects this value as DSCData_CheckedOut_p. It is null when the
            // checkout call itself threw.
            return DSC_DATACheckOut_loc;
        }


        /// <summary>
        /// Takes the file name from the entry's CheckOutPath and searches for it in a
        /// semicolon-separated folder list. An empty CheckOutPath skips the search and returns an
        /// empty string.
        /// </summary>
        public string DSC_SAPFindDISFile(KeyValuePair<string, CheckOutInfo> Co_Info_p, string CheckOut_DP_p)
        {
            string DiSLocalMove_Result_loc = "";
            if (Co_Info_p.Value.CheckOutPath != "") {
                // Search the DIS
                if (CLAGlobal.Instance.Test) {
                    // Test mode searches the job's checkout folder first, then the folder from
                    // CheckOutPath. Normal mode uses the reverse order, so the file at SAP's
                    // reported location wins when both exist.
                    DiSLocalMove_Result_loc = VALSALOR.Tools.JF_ToolsFile.FileFindInPath(VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(Co_Info_p.Value.CheckOutPath), String.Format("{0};{1};", CheckOut_DP_p, VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(Co_Info_p.Value.CheckOutPath)));
                } else {
                    DiSLocalMove_Result_loc = VALSALOR.Tools.JF_ToolsFile.FileFindInPath(VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(Co_Info_p.Value.CheckOutPath), String.Format("{0};{1}", VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(Co_Info_p.Value.CheckOutPath), CheckOut_DP_p));
                }
            }

            return DiSLocalMove_Result_loc;
        }


    #endregion




    #region  [ CustomArea: DSC_SAPsendData ]


        /// <summary>
        /// Writes the outcome of a check-in ("CI") or unlock ("UL") request into the given result
        /// section of every listed object. Process-level errors are also returned through ErrMsg.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls SAPBackEVAL(string ActionInfoKey_p
                                                  , string ActionInfoTxt_p
                                                  , DSCData_cls DSCData_p
                                                  , List<SAPObjectForCI_cls> SAPObjectsCIUL_p
                                                  , JobDataObjectsPackage_cls JobDataObjectsPackage_Obj_p
                                                  , JobManagerResultSections.ResultSec_cls ResSecCiULKey_p
                                                  , string ResCodeOnCiProcessErr_p 
                                                  , string ResCodeOnCiDISErr_p
                                                  , string ProcessResultXml_DPNE_p
                                                  , bool CheckOutStatusSet_isON_p
                                                  )
        {
            // Only a process-level SAP error sets ErrMsg here. Per-object errors are written to
            // result sections and do not make the returned object fail.
            VALSALOR.Tools.JF_Return_cls JF_Return_cls_loc = new VALSALOR.Tools.JF_Return_cls();

            // One resolver is reused for the whole list. Each SAPKeySet assignment points
            // RSecObj_r at the section of the object with that key.
            ObjectDataAndRSecGet_cls ObjDatAndRSec_loc = new ObjectDataAndRSecGet_cls(JobDataObjectsPackage_Obj_p, ResSecCiULKey_p);



            // [0] OK CASE
            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, String.Format("{0}", ActionInfoTxt_p), "End with Result: ", false);


            // No Update Needed
            if (ActionInfoKey_p == "UL" & CheckOutStatusSet_isON_p == false)
            {
                // Dump in shortform to report
                foreach (SAPObjectForCI_cls CuItem in SAPObjectsCIUL_p)
                {
                    // No unlock was sent because checkout did not set a status. Each object only
                    // gets ResMsg "OK:np", and its code stays as set earlier (UL-010 from
                    // DSC_SAPsendData).
                    ObjDatAndRSec_loc.SAPKeySet = CuItem.SAPKey;
                    ObjDatAndRSec_loc.RSecObj_r.ResMsg = "OK:np";
                }

                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintOK, String.Format( "not process because set status during SABgetData is:{0}",VALSALOR.Tools.JF_Tools.BoolToTxt( CheckOutStatusSet_isON_p ,VALSALOR.Tools.JF_Tools.BoolToTxtType_enum.OnOff, VALSALOR.Tools.JF_Tools.BoolTxtFormat_enum.Default ) ));
            } else {
                // [0] ERR CASE
                if (DSCData_p.SAP_ProcessMessageHasErr) {
                    // A process error gives every listed object the caller's process error code
                    // and the SAP text prefixed with "ERR:", without looking at per-object
                    // messages.
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, String.Format("{0} ERR:", ActionInfoKey_p) + DSCData_p.SAP_ProcessMessageTxt);
                    // Set RS
                    foreach (SAPObjectForCI_cls CuItem in SAPObjectsCIUL_p)
                    {
                        ObjDatAndRSec_loc.SAPKeySet = CuItem.SAPKey;
                        ResultSec_cls rss_tmp_loc = ObjDatAndRSec_loc.RSecObj_r;
                        rss_tmp_loc.ResCode = ResCodeOnCiProcessErr_p; // "CI-020";
                        rss_tmp_loc.ResMsg = String.Format("ERR:{0}", DSCData_p.SAP_ProcessMessageTxt);
                    }
                    JF_Return_cls_loc.ErrMsg = DSCData_p.SAP_ProcessMessageTxt;
                }
                else {

                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintOK, "OK");

                    // Without an object-message dictionary no section is touched, so objects keep
                    // the pending codes set before the request.
                    if (DSCData_p.ObjectMessagesAsDict() != null)
                    {
                        foreach (SAPObjectForCI_cls CuItem in SAPObjectsCIUL_p)
                        {
                            ObjDatAndRSec_loc.SAPKeySet = CuItem.SAPKey;
                            // StatusOK skips keys that are not in the package. Resolved objects
                            // become default OK, then get the DIS error code and SAP's text only
                            // if SAP returned a message for their key.
                            if (ObjDatAndRSec_loc.StatusOK)
                            {
                                // Set first so that objects SAP did not mention end as OK. The
                                // block below overrides both code and message for objects with a
                                // SAP message.
                                ObjDatAndRSec_loc.RSecObj_r.SetDefaultOk();
                                if (DSCData_p.ObjectMessagesAsDict().ContainsKey(CuItem.SAPKey))
                                {
                                    ResultSec_cls rss_tmp_loc = ObjDatAndRSec_loc.RSecObj_r;
                                    rss_tmp_loc.ResMsg = DSCData_p.ObjectMessagesAsDict()[CuItem.SAPKey].ResMsg.ToString(); //Set Specific Msg
                                    rss_tmp_loc.ResCode = ResCodeOnCiDISErr_p; // "CI-030";

                                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, String.Format("{0} with ERR", ActionInfoKey_p), String.Format("{0} [{1}:{2}]", ObjDatAndRSec_loc.ObjectSAPForOutput_r, rss_tmp_loc.ResCodeWithSecKey(':'), rss_tmp_loc.ResMsg));
                                    rss_tmp_loc = null; //Set own for each OBJs
                                }
                            }
                        }
                    }
                }
            }

            return JF_Return_cls_loc;
        }
        
        #endregion


        #region  [ CustomArea: DSC_SAPsendData ]
        

        /// <summary>
        /// Decides whether one checked-out object may be checked in and fills the check-in item
        /// with file path, key and versions. A non-OK result tells DSC_SAPsendData to put the
        /// object on the unlock list instead.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls SAPObjectChkDoCheckIn(ObjectDataAndRSecGet_cls ObjectDataGetViaSAPKey_p, ref SAPObjectForCI_cls SAPObjCIandCU_pr, string NXDataSourceOrigin_DP_p, string NXDataSource_DP_p, CheckOutInfo SAPCheckOutInfo_p)
        {
            VALSALOR.Tools.JF_Return_cls JF_Return_cls_loc = new VALSALOR.Tools.JF_Return_cls();
            VALSALOR.Tools.JF_FileDef_cls DIS_FileDef_cls_loc = new VALSALOR.Tools.JF_FileDef_cls();
            string PrintToolsSource_lcstr = "Do CheckIn";
            try
            {
                // Check if upper Res OK (From Download)
                if (!SAPCheckOutInfo_p.ObjectData.ProcessData_Obj.ResGroups.Default.EntireResOK())
                {
                    // Any non-OK section of the checkout entry's object stops the check-in. ErrMsg
                    // then lists the section messages, and the second check below lists section
                    // codes instead.
                    JF_Return_cls_loc.ErrMsg = String.Format("NO because P.Res: {0}", SAPCheckOutInfo_p.ObjectData.ProcessData_Obj.ResGroups.Default.EntireResMsg(false));
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, String.Format("{0}", PrintToolsSource_lcstr), String.Format("{0}", JF_Return_cls_loc.ErrMsg));
                    return JF_Return_cls_loc;
                }  
                // Check if Process Res OK ( CHECK-OUT )
                if (!ObjectDataGetViaSAPKey_p.ObjectData_r.ProcessData_Obj.ResGroups.Default.EntireResOK())
                {
                    JF_Return_cls_loc.ErrMsg = String.Format("NO because P.Res: {0}", ObjectDataGetViaSAPKey_p.ObjectData_r.ProcessData_Obj.ResGroups.Default.EntireResCodes(false, ':'));
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, String.Format("{0}", PrintToolsSource_lcstr), String.Format("{0}", JF_Return_cls_loc.ErrMsg));
                    return JF_Return_cls_loc;
                } 

                //Fill CI-Details
                SAPObjectForCI_cls tmp_SAPCheckInObj_loc = SAPObjCIandCU_pr;         
                //Provide Attribues to Checkin into Workspace
                tmp_SAPCheckInObj_loc.ObjectType = SAPCheckOutInfo_p.ObjectData.ObjectType;
                // Type, AP level and component count are copied from the checkout entry's object
                // before the file checks run.
                tmp_SAPCheckInObj_loc.APLevel = SAPCheckOutInfo_p.ObjectData.ObjectUgMaster_APLevels;
                tmp_SAPCheckInObj_loc.Components = SAPCheckOutInfo_p.ObjectData.ObjectUgMaster_CompCount;


                //ADD Info for check-in
                DIS_FileDef_cls_loc.File_DPNE = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(NXDataSource_DP_p, VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(SAPCheckOutInfo_p.ObjectData.ObjectFs_DPNE));
                // Both paths name a companion folder built from the file name, a comma, and the
                // extension without its dot. Example: if File_N is part1, File_E is .prt and the
                // origin is D:\orig, the path is D:\orig\part1,prt.
                string tmpFindPath1_dat = NXDataSourceOrigin_DP_p + @"\" + DIS_FileDef_cls_loc.File_N + "," + DIS_FileDef_cls_loc.File_E.TrimStart(new char[] { '.' });
                string tmpFindPath2_dat = NXDataSource_DP_p + @"\" + DIS_FileDef_cls_loc.File_N + "," + DIS_FileDef_cls_loc.File_E.TrimStart(new char[] { '.' });
                // Check-in needs both the found file and the companion folder in the origin
                // source. If either is missing, ErrMsg is set and Filepath is not assigned.
                if (DIS_FileDef_cls_loc.File_Exists)
                {
                    if (System.IO.Directory.Exists(tmpFindPath1_dat))
                    {
                        SAPObjCIandCU_pr.Filepath = DIS_FileDef_cls_loc.File_DPNE; // Use local CO File
                        SAPObjCIandCU_pr.SAPKey = SAPCheckOutInfo_p.ObjectData.ObjectPuid;
                        // JobMgr 21 ext
                        if (ObjectDataGetViaSAPKey_p.ObjectData_r.NXVersionInfo_Obj != null && ObjectDataGetViaSAPKey_p.ObjectData_r.NXVersionInfo_Obj.NX_VERSION_forSAPECTR != "")
                        {
                            // Version strings are sent only when version info exists and its SAP
                            // version text is non-empty. Otherwise a warning is logged and
                            // check-in goes ahead without them.
                            SAPObjCIandCU_pr.App_Version = ObjectDataGetViaSAPKey_p.ObjectData_r.NXVersionInfo_Obj.NX_VERSION_forSAPECTR;
                            SAPObjCIandCU_pr.App_Version_Ext = ObjectDataGetViaSAPKey_p.ObjectData_r.NXVersionInfo_Obj.UGII_FULL_VERSION_NoV;

                            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintOK, String.Format("{0} NX Version", PrintToolsSource_lcstr), String.Format( "{0}", SAPObjCIandCU_pr.App_Version));
                            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintOK, String.Format("{0} NX Version Extendet", PrintToolsSource_lcstr), String.Format( "{0}", SAPObjCIandCU_pr.App_Version_Ext));
                        } else {
                            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintWRN, String.Format("{0} NX Version", PrintToolsSource_lcstr), "ISSUE NOT avilable");
                        }

                        // dat file process
                        if (!System.IO.Directory.Exists(tmpFindPath2_dat))
                        {
                            // The companion folder is copied from the origin source to the working
                            // source only when the working source does not have it yet. An
                            // existing folder is left unchanged.
                            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, String.Format("{0} copy di-files from", PrintToolsSource_lcstr), String.Format("{0}", tmpFindPath1_dat));
                            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, String.Format("{0} copy di-files to", PrintToolsSource_lcstr), String.Format("{0}", tmpFindPath2_dat));
                            // The copy result replaces the return object. If the copy is not fully
                            // OK, ResultIsEverythingOk is false and the caller handles the object
                            // as unlock-only.
                            JF_Return_cls_loc = VALSALOR.Tools.JF_ToolsFile.DirCopyUpdate(tmpFindPath1_dat, tmpFindPath2_dat, null, null, true, true);
                            if (!JF_Return_cls_loc.ResultIsEverythingOk)
                            {
                                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, String.Format("{0} copy di-files", PrintToolsSource_lcstr), String.Format("{0}", JF_Return_cls_loc.ResultMsgEvaluate));
                            }
                            
                        }
                        Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintOK, String.Format("{0}", PrintToolsSource_lcstr), String.Format("OK do CheckIn file:{0}", SAPObjCIandCU_pr.Filepath));
                    }
                    else
                    {
                        JF_Return_cls_loc.ErrMsg = String.Format("NO because expected DSC .di-file dir nf:{0}", tmpFindPath1_dat);
                        Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, String.Format("{0}", PrintToolsSource_lcstr), String.Format("{0}", JF_Return_cls_loc.ErrMsg));
                    }
                }
                else
                {
                    JF_Return_cls_loc.ErrMsg = String.Format("NO because expected file nf:{0}",DIS_FileDef_cls_loc.File_DPNE);
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, String.Format("{0}", PrintToolsSource_lcstr), String.Format("{0}", JF_Return_cls_loc.ErrMsg));
                }
            }
            catch (System.Exception e)
            {
                // Exceptions are stored in Ex instead of being thrown. The caller only reads
                // ResultIsEverythingOk to pick check-in or unlock.
                JF_Return_cls_loc.Ex = e;
            }

            return JF_Return_cls_loc;
        }






        public VALSALOR.Tools.JF_Return_cls DSC_SAPsendData(ref bool IgnoreChecks_p, bool TryRun_IsOn_p, bool CheckOutStatusSet_isON_p, ref JobDataObjectsPackage_cls JobDataObjectsPackage_Obj_p, ref JobManagerResultSections.ResultSec_cls RSecSAPBack_p, ref VALSALOR.PlmJobManager.JobServer.SettingsManager.Settings_cls ServerSettings_p, ref DSCData_cls DSCData_CheckedOut_p, ref string DataSourceOrigin_DP_p, ref string DataSource_DP_p, VALSALOR.PlmJobManager.JobServer.SAPPLM.PARAMETERS additionalParameters_p = null, List<VALSALOR.PlmJobManager.JobServer.SAPPLM.TABLE> additionalTables_p = null)
        {
            VALSALOR.Tools.JF_Return_cls JF_Return_cls_loc = new VALSALOR.Tools.JF_Return_cls();



            try
            {
                // Stored result files read in test mode. The paths are also passed on to
                // SAPBackEVAL.
                string ProcessResultXml_CI_DPNE_p = System.IO.Path.Combine(DataSource_DP_p, "04-CheckInResult.xml");
                string ProcessResultXml_UL_DPNE_p = System.IO.Path.Combine(DataSource_DP_p, "04-UnLockResult.xml");
                SiteDef_cls SiteDefObj_loc = CLAGlobal.Instance.GetSiteDefObjOfJobPackage();
                string ProcessResultXml_loc = "";
                string ProcessResultUnlockXml_loc = "";


                //## START and INIT CheckIn
                Controller.Tools.PrintLine(Controller.Tools.PrintType_enum.DoPrint, Controller.Tools.PrintLineType_Enum.Anotation);

                //ADD for send
                ObjectDataAndRSecGet_cls ObjDataAndRSec_loc = new ObjectDataAndRSecGet_cls(JobDataObjectsPackage_Obj_p, RSecSAPBack_p);



                // Skip if not findings
                if (DSCData_CheckedOut_p == null) {
                    // Without checkout data every object's SAPBack section gets a message. Outside
                    // test mode the method returns here with a default, error-free return object.
                    foreach (ObjectData_cls DataObjectItem_loc in JobDataObjectsPackage_Obj_p.ObjectDataSet_Obj.Values)
                    {
                        DataObjectItem_loc.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecSAPBack_p).ResMsg = "No CO-Data to send back to SAP";
                    }
                    if (!CLAGlobal.Instance.Test) {
                        return JF_Return_cls_loc;
                    }
                }


                // Each checkout entry ends in the check-in list, the unlock list, both (test mode
                // with a failed check), or neither (key not in the package).
                List<SAPObjectForCI_cls> SAPObjectsCIandCU_All_loc = new List<SAPObjectForCI_cls>();
                List<SAPObjectForCI_cls> SAPObjectsULonly_All_loc = new List<SAPObjectForCI_cls>();
                foreach (KeyValuePair<string, CheckOutInfo> SAPCheckOutInfo_Item in DSCData_CheckedOut_p.CheckOutInfoDict())
                {
                    SAPObjectForCI_cls SAPObjCIandCU_tmp_loc = new SAPObjectForCI_cls();
                    bool CheckResult_isOk = false;

                    //Catch and Log from AddPlm
                    ObjDataAndRSec_loc.SAPKeySet = SAPCheckOutInfo_Item.Value.ObjectData.ObjectPuid;
                    if (!ObjDataAndRSec_loc.StatusOK) {
                        Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, String.Format("ERROR in JobData no ref found"), String.Format("for SAPKey: {0}", SAPObjCIandCU_tmp_loc.SAPKey));
                        continue;
                    } else {
                        Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, String.Format("SAPBack check CI/UL for"), ObjDataAndRSec_loc.ObjectSAPForOutput_r);
                    }


                    // dry run for performance
                    if (!TryRun_IsOn_p)
                    {
                        // With TryRun on, this whole block is skipped, no check runs, and every
                        // object goes to the unlock list tagged ":UL:TryRun".
                        if (CLAGlobal.Instance.Test) {
                            // just add ignoring errors
                            SAPObjCIandCU_tmp_loc.SAPKey = SAPCheckOutInfo_Item.Value.ObjectData.ObjectPuid;
                            SAPObjectsCIandCU_All_loc.Add(SAPObjCIandCU_tmp_loc);
                            CheckResult_isOk = true;
                            // In test mode the item is added to the check-in list before the check
                            // runs, so an item whose check fails is also added to the unlock list
                            // below.
                            CheckResult_isOk = SAPObjectChkDoCheckIn(ObjDataAndRSec_loc, ref SAPObjCIandCU_tmp_loc, DataSourceOrigin_DP_p, DataSource_DP_p, SAPCheckOutInfo_Item.Value).ResultIsEverythingOk;
                        } else if (SAPObjectChkDoCheckIn(ObjDataAndRSec_loc, ref SAPObjCIandCU_tmp_loc, DataSourceOrigin_DP_p, DataSource_DP_p, SAPCheckOutInfo_Item.Value).ResultIsEverythingOk) {
                            // The item is added after the check has filled its file path, key and
                            // versions.
                            SAPObjectsCIandCU_All_loc.Add(SAPObjCIandCU_tmp_loc);
                            CheckResult_isOk = true;

                            // upd RS
                            ResultSec_cls rss_local = ObjDataAndRSec_loc.RSecObj_r;
                            // ":CI" tags the SAPBack section as a check-in. CI-010 stays until
                            // SAPBackEVAL changes it.
                            rss_local.KeyExt = ":CI";
                            rss_local.ResCode = "CI-010";
                            rss_local.ResMsg = "waitFor:CheckIn";

                        }
                    }


                    // Processing Unlock
                    if (CheckResult_isOk == false)
                    {
                        // ERR Handling for able to send back UL states
                        SAPObjCIandCU_tmp_loc.Filepath = "";
                        // File path and versions are cleared so the item becomes an unlock-only
                        // request, even if the failed check had already filled them.
                        SAPObjCIandCU_tmp_loc.App_Version = "";
                        SAPObjCIandCU_tmp_loc.App_Version_Ext = "";
                        
                        SAPObjCIandCU_tmp_loc.SAPKey = SAPCheckOutInfo_Item.Value.ObjectData.ObjectPuid;

                        SAPObjectsULonly_All_loc.Add(SAPObjCIandCU_tmp_loc);

                        // log only info
                        if (TryRun_IsOn_p)
                        {
                            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintWRN, "add to Unlock List (TryRun=ON)", ObjDataAndRSec_loc.ObjectSAPForOutput_r);
                        } else {
                            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "add to Unlock List", ObjDataAndRSec_loc.ObjectSAPForOutput_r);
                        }

                        // upd RS
                        ResultSec_cls rss_local = ObjDataAndRSec_loc.RSecObj_r;
                        // ":UL" tags the SAPBack section as an unlock. In TryRun it is replaced by
                        // ":UL:TryRun" so dry-run results can be told apart.
                        rss_local.KeyExt = ":UL";
                        rss_local.ResCode = "UL-010";
                        rss_local.ResMsg = "waitFor:Unlock";
                        if (TryRun_IsOn_p) {
                            rss_local.KeyExt = ":UL:TryRun";
                        }
                        rss_local = null;


                    }

                }


                // Send CheckIn Data to SAP Server and add back
                DSCData_cls DSCData_CheckInResult_loc = new DSCData_cls();
                // Starts empty and stays empty when checkout set no status. SAPBackEVAL then takes
                // its "UL" no-update path for these objects.
                DSCData_cls DSCData_UnlockResult_loc = new DSCData_cls();
                Valsalor.InfoSys.IInfoSysPanel InfoSysPanel_loc = null;
                SAPDataSourceConnector_cls SAPDataSourceConnectorObj_loc = new SAPDataSourceConnector_cls(SiteDefObj_loc, InfoSysPanel_loc, ServerSettings_p);


                Controller.Tools.PrintLine(Controller.Tools.PrintType_enum.DoPrintMSG, Controller.Tools.PrintLineType_Enum.Anotation);


                // SAP is called only when at least one object passed the check-in checks.
                if (SAPObjectsCIandCU_All_loc.Count > 0)
                {

                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "CheckIn Objects", "List");
                    foreach (SAPObjectForCI_cls gCUItem_3 in SAPObjectsCIandCU_All_loc)
                    {
                        ObjDataAndRSec_loc.SAPKeySet = gCUItem_3.SAPKey;
                        Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Checking in:", ObjDataAndRSec_loc.ObjectSAPForOutput_r);
                    }


                    if (CLAGlobal.Instance.Test) {
                        // use the stored result, or an empty result if it is missing
                        if (System.IO.File.Exists(ProcessResultXml_CI_DPNE_p))
                        {
                            ProcessResultXml_loc = System.IO.File.ReadAllText(ProcessResultXml_CI_DPNE_p);
                        }
                        else
                        {
                            // Used in test mode when no stored check-in result exists: a minimal
                            // function document with empty PARAMETERS and TABLES is parsed
                            // instead.
                            ProcessResultXml_loc = "<FUNCTION process=" + "\"" + " addplm.proc.service.PlmServiceFunctionDocCheckin" + "\"" + " version=" + "\"" + " 1" + "\"" + "><PARAMETERS/><TABLES/></FUNCTION>";
                        }                       
                    }
                    else {
                        // SEND Result back
                        ProcessResultXml_loc = SAPDataSourceConnectorObj_loc.DoCheckIn(IgnoreChecks_p, SiteDefObj_loc, SAPObjectsCIandCU_All_loc, DataSource_DP_p, CLAs_Obj.IncludeExcludeStateList, additionalParameters_p, additionalTables_p);
                    }                    

                    DSCData_CheckInResult_loc = VALSALOR.Tools.JF_Tools.ObjectFromXml<DSCData_cls>(ProcessResultXml_loc);
                    
                    // Its return object becomes this method's result. The unlock evaluation below
                    // discards its return value, so only check-in process errors reach the caller.
                    JF_Return_cls_loc = SAPBackEVAL("CI", "CheckIn Objects", DSCData_CheckInResult_loc, SAPObjectsCIandCU_All_loc, JobDataObjectsPackage_Obj_p, RSecSAPBack_p, "CI-020", "CI-030", ProcessResultXml_CI_DPNE_p, CheckOutStatusSet_isON_p);
                } else {
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintMSG, "CheckIn Objects", "nothing to checkin");
                }

                // After CI execute Unlock (objects added as SAP-CI-DataItem with empty Filepath and only UL key)
                if (SAPObjectsULonly_All_loc.Count > 0)
                {
                    // The unlock request is sent only when checkout set a status in SAP. Otherwise
                    // the empty result goes to SAPBackEVAL, which marks the objects "OK:np".
                    if (CheckOutStatusSet_isON_p)
                    {
                        Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "UnLock Objects", "Start");

                        List<string> KeyUnlocList_tmp_loc = new List<string>();
                        foreach (SAPObjectForCI_cls ItemUL_loc in SAPObjectsULonly_All_loc)
                        {
                            ObjDataAndRSec_loc.SAPKeySet = ItemUL_loc.SAPKey;
                            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Unlock Object", ObjDataAndRSec_loc.ObjectSAPForOutput_r);
                            KeyUnlocList_tmp_loc.Add(ItemUL_loc.SAPKey);
                        }


                        if (!CLAGlobal.Instance.Test) {
                            ProcessResultUnlockXml_loc = SAPDataSourceConnectorObj_loc.UnlockSAPDIS(KeyUnlocList_tmp_loc, DataSource_DP_p);
                        } else {
                            // Test mode reads the stored 04-UnLockResult.xml from the working data
                            // source folder instead of calling SAP.
                            ProcessResultUnlockXml_loc = System.IO.File.ReadAllText(System.IO.Path.Combine(DataSource_DP_p, "04-UnLockResult.xml"));
                        }
                        DSCData_UnlockResult_loc = VALSALOR.Tools.JF_Tools.ObjectFromXml<DSCData_cls>(ProcessResultUnlockXml_loc);
                    }
                    // Reuse
                    SAPBackEVAL("UL", "Unlock Objects", DSCData_UnlockResult_loc, SAPObjectsULonly_All_loc, JobDataObjectsPackage_Obj_p, RSecSAPBack_p, "UL-020", "UL-030", ProcessResultXml_UL_DPNE_p, CheckOutStatusSet_isON_p);

                } else {
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintMSG, "Unlock Objects", "nothing to unlog");
                }


                Controller.Tools.PrintLine(Controller.Tools.PrintType_enum.DoPrintOK, Controller.Tools.PrintLineType_Enum.Anotation);
            }
            catch (Exception Ex)
            {
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, Ex, "Checkin/Unlock Error");

                JF_Return_cls_loc.Ex = Ex;

                // On an exception every package object's SAPBack section is marked "EXC",
                // including objects whose check-in or unlock had already been evaluated.
                foreach (ObjectData_cls DataObjectItem_loc in JobDataObjectsPackage_Obj_p.ObjectDataSet_Obj.Values)
                {
                    ResultSec_cls rss_local = DataObjectItem_loc.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecSAPBack_p);
                    rss_local["-"] = "900";
                    rss_local.ResMsg = "EXC";
                    rss_local = null;
                }

            }

            return JF_Return_cls_loc;
        }


        #endregion

        #region  [ CustomArea:  ]



        /// <summary>
        /// Keeps a non-empty path that exists. Otherwise it tries Part_DP joined with Part_NE.
        /// Example: an empty ref path with C:\p and a.prt becomes C:\p\a.prt and returns true if
        /// that file exists; if not, it returns false and leaves the ref unchanged.
        /// </summary>
        public bool ObjectFs_DPNE_Find(ref string Part_DPNE_pr, string Part_DP, string Part_NE)
        {
            bool ObjectFs_DPNE_Find_loc = false;

            // Set value before in Ref and use it if true!
            if (Part_DPNE_pr != "" && System.IO.File.Exists(Part_DPNE_pr))
            {
                ObjectFs_DPNE_Find_loc = true;
            }
            else
            {
                // Try if it as direct effort.
                string FindResult_tmp_loc = System.IO.Path.Combine(Part_DP, Part_NE);
                if (System.IO.File.Exists(FindResult_tmp_loc))
                {
                    Part_DPNE_pr = FindResult_tmp_loc;
                    ObjectFs_DPNE_Find_loc = true;
                }
                else
                {
                    ObjectFs_DPNE_Find_loc = false;
                }
            }
                        
            return ObjectFs_DPNE_Find_loc;
        }


        public string RfResultEvalCustom_DSCSAP_Get_Part_N(ObjectData_cls ObjectDataSet_Obj_p)
        {
            // Only appends ".prt" to the object name and does not check that such a file exists.
            return ObjectDataSet_Obj_p.ObjectName + ".prt";
        }


        public string RfResultEvalCustom_DSCSAP_GetPart_Rf02_RfNONE_DPNE(ObjectData_cls ObjectDataSet_Obj_p)
        {
            // Each of these refile helpers joins the object's file name to a folder from
            // RfJobFile_Org. Only the folder differs: none, done, do-not-refile, and (for Rf06)
            // P04_PNotToP_DP.
            return System.IO.Path.Combine(RfJobFile_Org.P02_PNone_DP, ObjectDataSet_Obj_p.ObjectFs_NE);
        }


        public string RfResultEvalCustom_DSCSAP_GetPart_Rf03_RfDONE_DPNE(ObjectData_cls ObjectDataSet_Obj_p)
        {
            return System.IO.Path.Combine(RfJobFile_Org.P03_PDone_DP, ObjectDataSet_Obj_p.ObjectFs_NE);
        }

        public string RfResultEvalCustom_DSCSAP_GetPart_Rf04_RfDoNotRefile_DPNE(ObjectData_cls ObjectDataSet_Obj_p)
        {
            return System.IO.Path.Combine(RfJobFile_Org.Rf04_RfDoNotRefile_DP, ObjectDataSet_Obj_p.ObjectFs_NE);
        }


        public string RfResultEvalCustom_DSCSAP_GetPart_Rf06_DoNotCheckIn_DPNE(ObjectData_cls ObjectDataSet_Obj_p)
        {
            return System.IO.Path.Combine(RfJobFile_Org.P04_PNotToP_DP, ObjectDataSet_Obj_p.ObjectFs_NE);
        }

        #endregion


        #region  [ new debug obj tbl debug ]


        public void DebugPrintResults(string DebugDescrption_p, bool ForcePrint = false)
        {
            // The loop runs when Verbose is on or ForcePrint is set, and is skipped only when both
            // are off.
            if (!(CLAGlobal.Instance.Verbose == false && !ForcePrint))
            {
                foreach (ObjectData_cls DataObjectItem_loc in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    if (DataObjectItem_loc.ProcessData_Obj.ResGroups != null)
                    {
                        var tmp_loc = DataObjectItem_loc.ProcessData_Obj.ResGroups.Default;
                    }
                }
            }
        }

        #endregion


        #region  [ class ObjectDataAndRSecGet ]
        /// <summary>
        /// Maps a SAP key to the package object with that PUID and to that object's result section
        /// for one fixed key. Callers assign SAPKeySet once per item, then read StatusOK before
        /// using ObjectData_r or RSecObj_r.
        /// </summary>
        public class ObjectDataAndRSecGet_cls
        {

            private JobDataObjectsPackage_cls _JobDataObjectsPackage_Obj_p;
            private JobManagerResultSections.ResultSec_cls _ResSecKey_p;

            private JobManagerResultSections.ResultSec_cls _RSecObj_r;
            private ObjectData_cls _ObjectData_r;
            /// <summary>
            /// Placeholder until SAPKeySet is assigned. ToString reports it when nothing was
            /// resolved.
            /// </summary>
            private string SAPKey_lp = "!NOT SET!";

            /// <summary>
            /// Stays false until a SAPKeySet assignment resolves both the object and its section.
            /// </summary>
            private bool _StatusOK = false;


            public ObjectDataAndRSecGet_cls(JobDataObjectsPackage_cls JobDataObjectsPackage_Obj_p, JobManagerResultSections.ResultSec_cls ResSecGetKey_p, string SAPKey_p = "")
            {
                this.JobDataObjectsPackage_Obj_p = JobDataObjectsPackage_Obj_p;
                this.ResSecKey_p = ResSecGetKey_p;

                // To override/setup SAPKey On Creation
                if (SAPKey_p != "")
                {
                    this.SAPKeySet = SAPKey_p;
                }
                
            }


            #region  Definition 


            public JobDataObjectsPackage_cls JobDataObjectsPackage_Obj_p
            {
                get { return _JobDataObjectsPackage_Obj_p; }
                set { _JobDataObjectsPackage_Obj_p = value; }
            }
            
            
            public JobManagerResultSections.ResultSec_cls ResSecKey_p
            {
                get { return _ResSecKey_p; }
                set { _ResSecKey_p = value; }
            }

            #endregion


            #region  Out/Result

            public JobManagerResultSections.ResultSec_cls RSecObj_r
            {
                get { return _RSecObj_r; }
                set { _RSecObj_r = value; }
            }


            public ObjectData_cls ObjectData_r
            {
                get { return _ObjectData_r; }
                set { _ObjectData_r = value; }
            }


            #endregion


            #region  other Return values


            public string ObjectSAPForOutput_r
            {
                get {
                    string _tmp_loc;
                    // Empty when the last key did not resolve, so log lines for unknown keys show
                    // no object label.
                    if (this.StatusOK) { _tmp_loc = String.Format("{0} {1}", ObjectData_r.ObjectFromSiteID, ObjectData_r.ObjectSAPForOutput03_DisSAPKey); }
                    else
                    {
                        _tmp_loc = "";
                    }
                    return _tmp_loc;
                }
            }
            #endregion


            #region  set once by SAP KEY

            public string SAPKey
            {
                get{ return SAPKey_lp;}
            }


            public bool StatusOK
            {
                get { return _StatusOK; }
                set { _StatusOK = value; }
            }


            public string SAPKeySet
            {
                set
                {
                    // The key is stored before the lookup, so SAPKey and ToString report it even
                    // when the lookup fails.
                    SAPKey_lp = value;
                    try
                    {
                        // A PUID not in the package yields null here. The next line then throws a
                        // NullReferenceException, which the catch turns into StatusOK false.
                        ObjectData_r = (from s in JobDataObjectsPackage_Obj_p.ObjectDataSet_Obj.Values where s.ObjectPuid == SAPKey_lp select s).FirstOrDefault<ObjectData_cls>();
                        this.RSecObj_r = ObjectData_r.ProcessData_Obj.ResGroups.Default.ResSecGet(ResSecKey_p);
                        // Set only after both lookups succeed. On failure ObjectData_r may be null
                        // while RSecObj_r still holds the previous key's section, so callers must
                        // check StatusOK first.
                        this.StatusOK = true;
                    }
                    catch (Exception ex)
                    {
                        this.StatusOK = false;
                        Controller.Tools.PrintLine(Controller.Tools.PrintType_enum.DoPrintEXC, '!');
                        Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintEXC, "ERROR find ObjectData in JobData", String.Format("for SAPKey:{0}", SAPKey_lp));
                        Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintEXC, "ERROR Exception Message", String.Format("{0}", ex.Message));
                        Controller.Tools.PrintLine(Controller.Tools.PrintType_enum.DoPrintEXC, '!');
                    }
                }
            }



            #endregion



            #region  Out DEBUG only methods

            public override string ToString()
            {
                string _tmp_loc;
                if (this.StatusOK)
                { _tmp_loc = String.Format("ObjData:{0} // RSec:{1} // {2}", ObjectData_r.ToString(), RSecObj_r.ToString(), ObjectData_r.ObjectSAPForOutput03_DisSAPKey); }
                else {
                    _tmp_loc = String.Format("NO DATA avilable OR ISSUE happend for SAPkey:{0}", this.SAPKey);
                }
                return _tmp_loc;
            }
            #endregion


        }
        #endregion

        #region  class DSCSAP_ObjectProcessResults


        /// <summary>
        /// Pairs an object's process data with a send-data action and stores both as an XML file
        /// derived from a part's path.
        /// </summary>
        public class DSCSAP_ObjectProcessResults
        {

            private ObjectProcessData_cls _ObjectProcessData;
            private VALSALOR.PlmJobManager.JobServer.SAPPLM.sendDataAction_enum _SAPBack_sendDataAction;

            private VALSALOR.Tools.JF_ObjectSerialization_cls JF_ObjectSerialization_Obj;

            public DSCSAP_ObjectProcessResults()
            {
                // Process data is created up front so a new instance has a non-null
                // ObjectProcessData before any read.
                ObjectProcessData = new VALSALOR.PlmJobManager.JobServer.ObjectProcessData_cls();
                JF_ObjectSerialization_Obj = new VALSALOR.Tools.JF_ObjectSerialization_cls();
            }

            #region  Data 


            public ObjectProcessData_cls ObjectProcessData
            {
                get { return _ObjectProcessData; }
                set { _ObjectProcessData = value; }
            }


            public VALSALOR.PlmJobManager.JobServer.SAPPLM.sendDataAction_enum SAPBack_sendDataAction
            {
                get { return _SAPBack_sendDataAction; }
                set { _SAPBack_sendDataAction = value; }
            }


            #endregion




            #region  Method 


            public DSCSAP_ObjectProcessResults ReadFromXML(string Part_DPNE_p)
            {
                // Returns the instance read from the derived XML path. Callers must use the return
                // value to get the loaded data.
                return JF_ObjectSerialization_Obj.ReadFromXML_DPNE<DSCSAP_ObjectProcessResults>(CustomProcessPartResultXML_DPNE(Part_DPNE_p));
            }


            public void WriteToXML(string Part_DPNE_p)
            {
                JF_ObjectSerialization_Obj.WriteToXML_DPNE(this, CustomProcessPartResultXML_DPNE(Part_DPNE_p));
            }            
            
            #endregion


            #region  other subs/smalls/privates


            private string CustomProcessPartResultXML_DPNE(string Part_DPNE_p)
            {
                // Builds the XML path from the part path with the "_CP_Result" suffix and an
                // ".xml" extension. ReadFromXML and WriteToXML therefore use the same file for the
                // same part.
                return VALSALOR.Tools.JF_ToolsFile.ParsePath_NExtendAtEnd_E_Replace(Part_DPNE_p, "_CP_Result", ".xml");
            }



            #endregion

        }
        #endregion


        #region  enums

        public enum CBVer_enum : int
        {
            Ver1 = 0,
            Ver2 = 1,
        }

        public enum CB_Action_enum : int
        {
            NxCB_Extract = 0,
            CB_Compare = 1,
        }

        /// <summary>
        /// Used through the switch in NxCB_Process_DP. CBc23 is 16 here while its folder prefix is
        /// 15, so changing these values does not change the folder names.
        /// </summary>
        public enum NXCB_ResData_pp_Enum : int
        {
            CB1 = 11,
            CB2 = 12,
            CBc12 = 13,
            CB3 = 14,
            CBc23 = 16,
        }

        public enum NXVer_enum : int
        {
            NXVer1 = 0,
            NXVer2 = 1,
        }

        /// <summary>
        /// NotUsed leaves result folder names without a suffix. The other names are appended after
        /// an underscore.
        /// </summary>
        public enum UseLoadOpt_enum : int
        {
            NotUsed = 0,
            LoadCompNo = 1,
            LoadCompYes = 2,
        }

        #endregion

        #endregion

    }

}
