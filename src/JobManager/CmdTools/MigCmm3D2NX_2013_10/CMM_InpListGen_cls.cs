/*
 * Builds the CMM input list for a job: each object in the job data is checked, and the ones that
 * pass are collected into a selection that is written to an XML file. Objects of IDEAS or PRO type
 * go through an optional BOM check, a release-status check and a check for an existing NX dataset.
 * The force flag turns any failed check into a warning and keeps the object. After the list is
 * written, every object gets its result code, end time and interpreted process state, and all job
 * results are saved. The static Run builds the instance from the shared CLAs_cls object and calls
 * CMM_InpListGen once.
 */
namespace JobManager.CmdTools.MigCmm3D2NX_2013_10;

using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;
using static VALSALOR.PlmJobManager.JobServer.NameMapping;
using JobManager.CmdTools.TcExtractData_2013_10;
using JobManager.CmdTools.Controller;

/// <summary>
/// Generate CMM.InputList.<br/>
/// No force: for Object of Format IDEAS,PRO(*) is done an assembly analyse and files written in Cache are checked.
/// and files written in TCM are checked.
/// Those objects which are not OK are do not feed over <br/>
/// Force: for Pro... as well as Idea... items is done no analyse at assemblys or checks in Cache or TC-File-System<br/>
/// (ok for PRO because Pro has own CMM machine and CMM-InputList is only for IDEA relevant)
/// </summary>
/// <remarks></remarks>
public class CMM_InpListGen_cls
{
    #region " ENUM"
    #endregion " END ENUM"

    #region " Variable"
    /// <summary>
    /// Shared job context: input and output paths, the force flag and the Globals job data whose
    /// objects are read and updated in place. It is set once by the constructor.
    /// </summary>
    private CLAs_cls CLAs_Obj;
    #endregion " END VARIABLE"

    #region " Construktor"

    public CMM_InpListGen_cls(CLAs_cls CLAs_Obj_p)
    {
        CLAs_Obj = CLAs_Obj_p;
    }
    #endregion " END CONSTRUKTOR"

    #region " Run"

    /// <summary>
    /// Shared Run Call
    /// </summary>
    /// <param name="CLAs_Obj_p"></param>
    /// <returns></returns>
    /// <remarks></remarks>
    public static JF_Return_cls Run(CLAs_cls CLAs_Obj_p)
    {
        //Create Object and call run
        return new CMM_InpListGen_cls(CLAs_Obj_p).CMM_InpListGen();
    }
    #endregion " END RUN"

    #region " Main"
    /// <summary>
    /// Generate CMM Input-List.
    /// Validate of TC.Data and Nx.Data
    /// </summary>
    /// <returns>Function Return</returns>
    public JF_Return_cls CMM_InpListGen()
    {
        // Collects one entry per accepted object. It is written to disk only if it ends up
        // non-empty.
        var selection = new CMM_InpList_Def_cls.selection();
        // Stays a default result when the job data has no objects. Otherwise it carries the result
        // of the directory creation or of the XML write.
        JF_Return_cls retVals = new JF_Return_cls();
        string processStepName = "CMM InputList";
        

        JF_ObjectSerialization_cls OSer = new JF_ObjectSerialization_cls();

        //// Read in Pre-Processed Datas (=tcExtractedData) of TC.DB.
        //// (formal UgMaster exist from Catia-Dataset..TranslatorDataGen.. ok), 
        //// but, Checking also if this UgMaster really exist...)
        TcExtractedData_cls tcExtractedData = TcExtractedData_cls.ReadFromXml(CLAs_Obj.TcDataSetExtract_DPNE);
        //// Read in Pre-Processed BOMs to SAVE PERFORMANCE much ??!!

        Tools.PrintLine(Tools.PrintType_enum.Verbose, '.', "");

        // Everything below runs only when the job data holds at least one object. Otherwise only a
        // message is printed, so no list is written and no results are saved.
        if (CLAs_Obj.Globals.JobData1ToProcess.ObjectDataSet_Obj.Values.Any())
        {
            // The BOM file is optional. When it is missing this stays null, and the BOM check
            // below is skipped for every item.
            TcExtractData_BOMs_cls tcExtractData_BOMs = null;
            if (System.IO.File.Exists(CLAs_Obj.BOM_Datasets_XML_DPNE))
            {
                tcExtractData_BOMs = TcExtractData_BOMs_cls.ReadFromXml(CLAs_Obj.BOM_Datasets_XML_DPNE);
            }

            Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, processStepName, CLAs_Obj.Globals, DisplayDetails: true);
            foreach (ObjectData_cls item in CLAs_Obj.Globals.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                item.ProcessData_Obj.ProcessResultMsg = "";
                var item1 = item;
                Tools.PrintMsg(Tools.PrintType_enum.Verbose, VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> do process via to CMM:" + item.ObjectCliNameFromSiteIdForOutput, 80, '.', ": ", '~'), NewLine_p: false);
                // Each item starts out accepted and each failed check clears the flag. Short
                // reasons pile up in msg and detailed ones in msgExtendedData.
                bool itemToNxCap = true;
                bool forceForCmmItem = false;
                string msg = "", msgExtendedData = "";
                // Reset so that an accepted or rejected item of a valid type ends up with its own
                // code, not one left from earlier.
                item.ProcessData_Obj.ProcessResultCodeBinary = 0;

                // Init
                CMM_InpList_Def_cls.item_cls itemtemp = new();

                //---- do check each Item....
                if (item.ObjectType.ToUpper().StartsWith("IDEAS") 
                    | item.ObjectType.ToUpper().StartsWith("PRO"))
                {
                    //Verify if Bom per level OK.
                    if (item.ObjectUgMaster_Type.Equals("AP") && (item.ObjectUgMaster_CompCount > 0) && tcExtractData_BOMs != null)
                    {
                        // Analyse Bom per Part
                        Tools.PrintMsg(Tools.PrintType_enum.Verbose, "Start: Get BomView from XML", NewLine_p: true);
                        // Only assemblies (UgMaster type "AP" with at least one component) are
                        // checked. A linear search over the BOM views finds the one whose item
                        // revision PUID matches, and the first match wins.
                        TcExtractData_BOM_cls bomView_tcMasterPseudo_curIr = null;
                        foreach (var tcBomViews_item in tcExtractData_BOMs.TcExtractData_BOMs_Obj)
                        {
                            if (tcBomViews_item.BOMObject.ObjectIr.ir_puid.Equals(item.ObjectIr.ir_puid))
                            {
                                bomView_tcMasterPseudo_curIr = tcBomViews_item;
                                Tools.PrintMsg(Tools.PrintType_enum.Verbose, "END: Get BomView from XML OK", NewLine_p: true);
                                break;
                            }
                        }
                        // No matching BOM view for an assembly counts as a failure and excludes
                        // the item unless force is set.
                        if (bomView_tcMasterPseudo_curIr != null)
                        {
                            Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "Start", "BomView Analyse ", DisplayDetails: true);

                            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Execute", "BomView Analyse", DisplayDetails: true);
                            MigIdeas2NX_34_APBomChecker_cls MigIdeas2NX_34_APBomChecker = new MigIdeas2NX_34_APBomChecker_cls(bomView_tcMasterPseudo_curIr);
                            MigIdeas2NX_34_APBomChecker.BOMAnalyseForNxData();
                            // Only ERR and OK results are handled. Any other status leaves the
                            // flag and the messages as they are.
                            if (MigIdeas2NX_34_APBomChecker.Result.ResultStatus == JobManagerResultClassification.ResultStatus_enum.ERR)
                            {
                                itemToNxCap = false;
                                msg += MigIdeas2NX_34_APBomChecker.Result.ResultMsg;
                                msgExtendedData += MigIdeas2NX_34_APBomChecker.Result.ResultMsgExtData;
                                Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "END BomView Analyse", MigIdeas2NX_34_APBomChecker.Result.ResultMsgExtData, DisplayDetails: true);
                            }
                            else if (MigIdeas2NX_34_APBomChecker.Result.ResultStatus == JobManagerResultClassification.ResultStatus_enum.OK)
                            {
                                // On OK, msg is replaced by the checker's message while the
                                // extended data is still appended.
                                msg = MigIdeas2NX_34_APBomChecker.Result.ResultMsg;
                                msgExtendedData += MigIdeas2NX_34_APBomChecker.Result.ResultMsgExtData;
                                Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "END BomView Analyse", MigIdeas2NX_34_APBomChecker.Result.ResultMsg, DisplayDetails: true);
                            }
                        }
                        else
                        {
                            Tools.PrintMsg(Tools.PrintType_enum.Verbose, $"END: Get BomView from XML ERR [BomAnalyse:ERR:No expected BomView found in {CLAs_Obj.BOM_Datasets_XML_DPNE}]", NewLine_p: true);
                            itemToNxCap = false;
                            msg += "[BomAnalyse:ERR:No expected BomView found]";
                            msgExtendedData += $"[BomAnalyse:ERR:No expected BomView found in {CLAs_Obj.BOM_Datasets_XML_DPNE}]";
                        }
                    }

                    // TC.Validations ----->CMM.InputList is generated via dataset-info's from TcExtractData-Dataset
                    if ((itemToNxCap) | CLAs_Obj.force)
                    {

                        // Initial ObjectReleasestate must be => WorkingRev
                        var datasetOfTc = tcExtractedData.ObjectDataSetOfItemRevisions.SelectMany(
                            objectDataSetOfItemRevision => objectDataSetOfItemRevision.ObjectDataSets,
                            (objectDataSetOfItemRevision, dataset) => new { objectDataSetOfItemRevision, dataset }).Where(
                            item0 => item0.dataset.ObjectPuid == item.ObjectPuid).Select(item0 => new
                            {
                                ODSofIr = item0.objectDataSetOfItemRevision,
                                DS = item0.dataset
                            }).SingleOrDefault();
                        // The TC checks run only if the item passed the BOM check or force is set.
                        // The query pairs every dataset with its item revision set and keeps the
                        // one whose PUID matches the item. With no match it is null and these
                        // checks are skipped, so the flag keeps its value. More than one match
                        // makes SingleOrDefault throw, and that exception is not caught in this
                        // loop.
                        if (datasetOfTc != null)
                        {
                            // The verifier is built on the item revision's dataset group that
                            // contains the matched dataset.
                            var VerificationAndEval_Obj = new VerificationAndEvalTools_cls(datasetOfTc.ODSofIr);
                            // check state of release must be <=> WorkingRev else do _NOT_ feed to output list
                            if (!(VerificationAndEval_Obj.DatasetHasCmmInitialStatus(datasetOfTc.DS)))
                            {
                                // A dataset that is not in the CMM initial release state is
                                // excluded, with a WRN tag in the messages.
                                itemToNxCap = false;
                                msg += "[Status:WRN:Wrong status]";
                                msgExtendedData += $"[Status:WRN: has not the required status {Main_cls.CLAs_Obj.Status_CMMInitial} but has status:{datasetOfTc.DS.ObjectReleaseState}]";
                            }

                            // 20200916: 2020 generation Cmm gives the wrong _file format_ to Nx!?:
                            if (VerificationAndEvalTools_cls.ObjectTypeOf(item, UgDataSetTypeNamesTc_Enum.IdeasPart) |
                                VerificationAndEvalTools_cls.ObjectTypeOf(item, UgDataSetTypeNamesTc_Enum.IdeasAssembly) |
                                VerificationAndEvalTools_cls.ObjectTypeOf(item, UgDataSetTypeNamesTc_Enum.ProPrt) |
                                VerificationAndEvalTools_cls.ObjectTypeOf(item, UgDataSetTypeNamesTc_Enum.ProCyretix))
                            {
                                // A result ranked below ERR (OK or WRN) means a matching NX master is
                                // already in TC.DB. The part or assembly is then left out unless
                                // force is set.
                                if (VerificationAndEval_Obj.Cmm3DPartHasMatchingNxMaster(datasetOfTc.DS) < ProcessResult_enum.ERR)
                                {
                                    // Part and assembly types (IDEAS part or assembly, PRO part or
                                    // Cyretix) are tested for an existing NX master. Because of
                                    // the else-if, these types never get the drawing test.
                                    msg += "[NxObj:WRN:NX.Dataset exist]";
                                    msgExtendedData += $"[NxObj:WRN:because NX.Dataset(UgMaster) do exist in TC.DB already]";
                                    itemToNxCap = false;
                                }
                            }
                            else if (VerificationAndEval_Obj.Cmm2DDrawHasMatchingNxPart(datasetOfTc.DS) < ProcessResult_enum.ERR)
                            {
                                // All other types get the drawing test instead. A result ranked
                                // below ERR means a matching NX part already exists, so the item
                                // is excluded.
                                msg += "[NxObj:WRN:NX.Dataset exist]";
                                msgExtendedData += $"[NxObj:WRN:because NX.Dataset(UgPart) do exist in TC.DB already]";
                                itemToNxCap = false;
                            }
                        }
                    }

                    // With force set, any exclusion is undone and every "ERR" in the messages
                    // becomes "WRN". For example, "[BomAnalyse:ERR:No expected BomView found]"
                    // becomes "[BomAnalyse:WRN:No expected BomView found]". Only IDEAS and PRO
                    // types reach this point, so force never lets other types through.
                    if (!itemToNxCap & CLAs_Obj.force)
                    {
                        msg = msg.Replace("ERR", "WRN");
                        msgExtendedData = msgExtendedData.Replace("ERR", "WRN");
                        itemToNxCap = true;
                        // Marks the item so its result message gets the ".force" prefix below.
                        forceForCmmItem = true;
                    }
                }
                else
                {
                    // this should never happen (reverence cli-command jobmgr2 -ArgN ....)
                    itemToNxCap = false;
                    // Types that do not start with IDEAS or PRO are rejected whatever force says,
                    // and their binary result code is set to 1.
                    msg += "[Cmm3DObj:ERR:NonCmm3D Dataset]";
                    msgExtendedData += $"[Cmm3DObj:ERR:NonCmm3D Dataset in JobData1ToProcess.xml it makes no sens to process this Type of object. #Info:ObjType:IS:{item.ObjectType}]";
                    item.ProcessData_Obj.ProcessResultCodeBinary = 0x1;
                }

                if (itemToNxCap)
                {
                    // Item id and revision come from the parsed CLI name of the object.
                    itemtemp.id = item.ObjectCliNameParse_Obj.Item;
                    itemtemp.revisionId = item.ObjectCliNameParse_Obj.Rev;
                    // special syntax-> see CMM-Doku for details
                    itemtemp.dataset = item.ObjectPuid + Strings.StrDup(13, 'A');
                    // The dataset entry, set just above, is the object PUID followed by 13 'A'
                    // characters. For example, PUID "x1" gives "x1AAAAAAAAAAAAA".
                    selection.items.Add(itemtemp);
                    Tools.PrintMsg(Tools.PrintType_enum.Verbose, $"YES DS:[{itemtemp.ToString()}]", NewLine_p: true);
                    if (forceForCmmItem == true)
                    {
                        // The result message says the item is selected but CMM has not run yet.
                        // The accumulated warnings follow the prefix.
                        item.ProcessData_Obj.ProcessResultMsg = "[CMM:DoExecute:YES.force..(!but is not yet done!)]" + msg;
                    }
                    else
                    {
                        item.ProcessData_Obj.ProcessResultMsg = "[CMM:DoExecute:YES..(!but is not yet done!)]" + msg;
                    }
                    // Accepted items get this code. It is turned into the string ProcessResultCode
                    // in the second loop.
                    item.ProcessData_Obj.ProcessResultCodeBinary = -9999L;
                }
                else
                {
                    // Rejected items get the detailed reasons appended to any extended data they
                    // already have, while ProcessResultMsg is overwritten.
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, $"NO {msgExtendedData}", NewLine_p: true);
                    item.ProcessData_Obj.ProcessResultExtendedData += $"[CMM:DoExecute:{"NO"}]{msgExtendedData}";
                    item.ProcessData_Obj.ProcessResultMsg = $"[CMM:DoExecute:{"NO"}]{msg}";
                }
                // Release ref.:
                item1 = null;
            } // For each


            /// * * * * * * * * * * * * * * * * * * * * * * * * * * *
            /// CMM Input-List((selection)) Generation
            /// * * * * * * * * * * * * * * * * * * * * * * * * * * *
            // Generate CMM.Inputlist 
            //  see CMM-Doku for syntax-details. 
            
            try
            {
                // The output directory is created first. If that fails, retVals keeps the failure
                // and nothing is written or deleted.
                retVals = JF_ToolsFile.DirCreate(CLAs_Obj.CMM_InpList_DP);
                if (retVals.ResultIsEverythingOk)
                {
                    if (selection.items.Any())
                    {
                        // The selection is serialized as UTF-8 XML to the list path, replacing
                        // what the serializer finds there.
                        OSer.WriteToXML_DPNE(selection, CLAs_Obj.CMM_InpList_DPNE, System.Text.Encoding.UTF8, null);
                        // The serializer reports through its ReturnValues instead of throwing, so
                        // its result becomes this method's result.
                        retVals = OSer.ReturnValues;
                        if (retVals.ResultIsEverythingOk)
                        {
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrintOK, $"{processStepName} generated and contains:[{ selection.items.Count }] Cmm3D Objects to process via CMM tool.");
                        }
                        else
                        {
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, retVals.Ex, processStepName));
                        }
                    }
                    else
                    {
                        // With an empty selection, any list left at the target path is deleted so
                        // no earlier selection remains. ResultCode 1 and the message then describe
                        // the missing list.
                        JF_ToolsFile.FileDelete(CLAs_Obj.CMM_InpList_DPNE);
                        retVals.ResultCode = 1;
                        retVals.ErrMsg = $"{processStepName} NOT generated because NO Data found to process via CMM tool.";
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, retVals.ErrMsg);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is only stored, not rethrown, so the result pass and the save
                // below still run.
                retVals.Ex = ex;
            }

            // A second pass over all objects, accepted or not, runs after the list is handled.
            // This way each item's result reflects the checks above.
            foreach (ObjectData_cls item in CLAs_Obj.Globals.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                ObjectData_cls itemRef = item;
                // The binary code is copied as a decimal string, so -9999 becomes "-9999", 1
                // becomes "1" and 0 becomes "0".
                item.ProcessData_Obj.ProcessResultCode = item.ProcessData_Obj.ProcessResultCodeBinary.ToString();

                // Stamps the end time. The process state is then interpreted from the item's
                // results and the job data, and stored as the item's current status.
                item.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
                // ProcessStatus -----> REF **** !!! ALWAYS INTERPRETE PROCESS-STATE !!! ****
                item.ObjectProcStateColStatusCur = JobManager.CmdTools.Controller.Tools.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref itemRef, CLAs_Obj.Globals.JobData1ToProcess.JobData_Obj);
            }
            // All Results Save -------------
            CLAs_Obj.Globals.JobData2Result_Write();
        }
        else
        {
            // Reached only when the job data holds no objects. No list is written and no job
            // results are saved in this case.
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, $"{processStepName}.List generated", $"NO because NO valid Data contained in JobData", DisplayDetails: true);
        }
        // The caller gets the directory, write or empty-list outcome, including any exception
        // stored by the catch above.
        return retVals;
    }
    #endregion " END MAIN"
}
