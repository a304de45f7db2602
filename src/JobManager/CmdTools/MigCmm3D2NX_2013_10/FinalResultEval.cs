/*
 * Evaluates the final outcome of the CMM 3D-to-NX migration job for each item revision and writes
 * it back to the job result. Run collects the distinct revisions of the "DS" objects in the
 * temporary job result and looks each one up in the data extract read from XML. VerifyAndEval
 * scores every CMM dataset of a revision into a bit code, a warning flag and a bracketed message.
 * Run then copies that outcome onto the matching job-result object, optionally runs a custom
 * program whose arguments come from FillGitterVar, and refreshes the state of every "DS" object
 * before writing the result back.
 */
namespace JobManager.CmdTools.MigCmm3D2NX_2013_10
{
    using VALSALOR.PlmJobManager.JobServer;
    using VALSALOR.Tools;
    using JobManager.CmdTools.TcExtractData_2013_10;

    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;

    using System;
    using System.IO;
    using System.Linq;
    using JobManager.CmdTools.Controller;

    public class FinalResultEval
    {

        /// <summary>
        /// Command-line settings and globals for the whole evaluation; set once by the constructor
        /// and read by both instance methods.
        /// </summary>
        private readonly CLAs_cls CLAs_Obj;

        /// <summary>
        /// Private, so instances exist only inside the static Run entry point.
        /// </summary>
        private FinalResultEval(CLAs_cls clAsObj_p)
        {
            CLAs_Obj = clAsObj_p;
        }

        /// <summary>
        /// Entry point: builds a one-shot instance around the given settings and runs the
        /// evaluation once.
        /// </summary>
        public static JF_Return_cls Run(CLAs_cls clAsObj_p)
        {
            return new FinalResultEval(clAsObj_p).Run();
        }
        private JF_Return_cls Run()
        {
            // The same result object is changed in place below and written back at the end of Run.
            var resultObj = CLAs_Obj.Globals.JobData3ResultTemp;

            // The extract is read in full before any dataset is visited, so a read failure here
            // aborts the run before anything is written back.
            var tcDataSetExtract = TcExtractedData_cls.ReadFromXml(CLAs_Obj.TcDataSetExtract_DPNE);

            // Each revision is visited once even when it owns several "DS" objects, because the
            // puids are passed through Distinct.
            var datasetsOfZs = resultObj.ObjectDataSet_Obj.Where(objectData =>
                objectData.Value.ObjectClass == "DS").Select(objectData =>
                objectData.Value.ObjectIr.ir_puid).Distinct();


            foreach (var datasetOfZpuid in datasetsOfZs)
            {
                var ir_puid = datasetOfZpuid;
                // A revision missing from the extract marks its "DS" objects with code "200"; with
                // more than one entry the first is used.
                var datasetObjectsOfIr = tcDataSetExtract.ObjectDataSetOfItemRevisions.Where(element => element.IR_Puid == datasetOfZpuid).FirstOrDefault();
                if (datasetObjectsOfIr == null)
                {
                    foreach (var missingObject in resultObj.ObjectDataSet_Obj.Values.Where(objectData => objectData.ObjectClass == "DS" && objectData.ObjectIr.ir_puid == ir_puid))
                    {
                        missingObject.ProcessData_Obj.ProcessResultCode = "200";
                        missingObject.ProcessData_Obj.ProcessResultMsg = "ERR:Tc.Extractdata nf.";
                    }
                    continue;
                }

                // VerifyAndEval changes the datasets in place and returns the same object, so the
                // datasets enumerated next already carry their evaluated codes and messages.
                datasetObjectsOfIr = VerifyAndEval(datasetObjectsOfIr);

                foreach (var datasetCmm3D2D in datasetObjectsOfIr.GetCmm3D2DDatasets())
                {
                    try
                    {
                        var dataSet_NX_IMAN_Specification = datasetCmm3D2D.ObjectPuid;
                        // SingleOrDefault throws when two result objects share both puid and
                        // revision; the catch at the end of this loop logs that and moves on to
                        // the next dataset.
                        var dataSets_NX = resultObj.ObjectDataSet_Obj.Values.Where(jds => jds.ObjectPuid == dataSet_NX_IMAN_Specification && jds.ObjectIr.ir_puid == ir_puid).SingleOrDefault();
                        if (dataSets_NX != null)
                        {
                            // The extract dataset's warning flag, bit code and message replace the
                            // result object's own values rather than being merged with them.
                            dataSets_NX.ProcessData_Obj.ProcessResultHasWarning= datasetCmm3D2D.ProcessData_Obj.ProcessResultHasWarning;
                            dataSets_NX.ProcessData_Obj.ProcessResultCodeBinary = datasetCmm3D2D.ProcessData_Obj.ProcessResultCodeBinary;
                            dataSets_NX.ProcessData_Obj.ProcessResultMsg = datasetCmm3D2D.ProcessData_Obj.ProcessResultMsg;
                            // The textual code is the bit sum, e.g. bits 2 and 8 give "10"; a
                            // clean dataset gives "0", which the custom-program branch below tests
                            // for.
                            dataSets_NX.ProcessData_Obj.ProcessResultCode = dataSets_NX.ProcessData_Obj.ProcessResultCodeBinary.ToString();
                            dataSets_NX.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
                            // The state is interpreted after the copied values are in place,
                            // because it is computed from them.
                            dataSets_NX.ObjectProcStateColStatusCur = Tools.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref dataSets_NX, resultObj.JobData_Obj);

                            // The custom program is optional: it runs only when a path is
                            // configured and the file exists, once per matched dataset.
                            if (!string.IsNullOrEmpty(CLAs_Obj.CustomProg_DPNE) && File.Exists(CLAs_Obj.CustomProg_DPNE))
                            {
                                var outP = "";
                                var errP = "";
                                // The configured argument template gets this dataset's placeholder
                                // values, e.g. "#ItemId#" becomes its item name.
                                var gitterExArguments = FillGitterVar(CLAs_Obj.CustomProgArguments, ref dataSets_NX);
                                string caption = "Executuion of " + JF_ToolsFile.ParsePath_NE(CLAs_Obj.CustomProg_DPNE) + " for " + dataSets_NX.ObjectCliNameParse_Obj.IrName;

                                var startHiden = false;
                                var customProg_Return = Tools.ShellExecute(caption, CLAs_Obj.CustomProg_DPNE, gitterExArguments, ref startHiden, ref outP, ref errP);
                                var customProgKey = CLAs_Obj.CustomProgKey;
                                // Without a configured key, the tag added to the message is
                                // derived from the program path through ParsePath_N.
                                if (string.IsNullOrEmpty(customProgKey))
                                {
                                    customProgKey = JF_ToolsFile.ParsePath_N(CLAs_Obj.CustomProg_DPNE);
                                }
                                // A non-zero exit code adds an ERR tag and extends the result
                                // code. A clean code "0" is replaced by the program's code, e.g.
                                // exit 3 gives "3", while a code that is already non-zero gets it
                                // appended, e.g. "10" becomes "10;3".
                                if (customProg_Return.ResultCode != 0)
                                {
                                    dataSets_NX.ProcessData_Obj.ProcessResultMsg += string.Format("[{0}:ERR]", customProgKey);
                                    switch (dataSets_NX.ProcessData_Obj.ProcessResultCode.Equals("0"))
                                    {
                                        case true:
                                            dataSets_NX.ProcessData_Obj.ProcessResultCode = customProg_Return.ResultCodeAsString;
                                            break;
                                        default:
                                            dataSets_NX.ProcessData_Obj.ProcessResultCode += ";" + customProg_Return.ResultCodeAsString;
                                            break;
                                    }
                                }
                                else
                                {
                                    // With exit code 0, a "*****ERROR" marker in the standard
                                    // output still raises a warning, but the result code stays
                                    // unchanged.
                                    if (outP.Contains("*****ERROR"))
                                    {
                                        dataSets_NX.ProcessData_Obj.ProcessResultMsg += string.Format("[{0}:WRN]", customProgKey);
                                        dataSets_NX.ProcessData_Obj.ProcessResultHasWarning = true;
                                    }
                                    else
                                    {
                                        dataSets_NX.ProcessData_Obj.ProcessResultMsg += string.Format("[{0}:OK]", customProgKey);
                                    }
                                }
                                // Both outputs are written to the job root whatever the exit code
                                // was, named from the program path and the revision name with
                                // forbidden characters replaced by "_". Each write has its own
                                // catch, so a failed standard-output file neither stops the
                                // error-output file nor ends the loop.
                                try
                                {
                                    var fileName = string.Format("{0}_{1}_StdOutput.txt", JF_ToolsFile.ParsePath_N(CLAs_Obj.CustomProg_DPNE), JF_ToolsFile.FileNameRemoveForbiddenChars(dataSets_NX.ObjectIr.ItemNameRev, "_"));
                                    File.WriteAllText(Path.Combine(CLAGlobal.Instance.JobRoot_DP, fileName), outP);
                                }
                                catch (Exception ex)
                                {
                                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on writing StdOutput of " + JF_ToolsFile.ParsePath_NE(CLAs_Obj.CustomProg_DPNE) + " to file", true);
                                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message, true);
                                }
                                try
                                {
                                    var fileName = string.Format("{0}_{1}_StdErrorOutput.txt", JF_ToolsFile.ParsePath_N(CLAs_Obj.CustomProg_DPNE), JF_ToolsFile.FileNameRemoveForbiddenChars(dataSets_NX.ObjectIr.ItemNameRev, "_"));
                                    File.WriteAllText(Path.Combine(CLAGlobal.Instance.JobRoot_DP, fileName), errP);
                                }
                                catch (Exception ex)
                                {
                                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on writing StdErrorOutput of " + JF_ToolsFile.ParsePath_NE(CLAs_Obj.CustomProg_DPNE) + " to file", true);
                                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message, true);
                                }
                            }
                           
                        }
                       
                    }
                    catch (Exception ex)
                    {
                        // Any failure while handling one dataset is only logged; that dataset
                        // keeps whatever values it had reached and the loop continues with the
                        // next one.
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex,$"try to get Job.Results of:{datasetCmm3D2D}", true);
                    }
                }
            } // foreach (var datasetOfZpuid in datasetsOfZs)
          
            // Second pass over every "DS" object, including those marked "200" and those already
            // interpreted above. It stamps the end time and interprets the state again, so every
            // master dataset has a state before the write-back.
            foreach (var item in resultObj.ObjectDataSet_Obj.Values)
            {
                var dataSetItem = item;
                if (dataSetItem.ObjectClass == "DS")  // Only the masterDatasets must be written back to the JobData
                {
                    dataSetItem.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
                    dataSetItem.ObjectProcStateColStatusCur = Tools.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref dataSetItem, resultObj.JobData_Obj);
                }
            }

            // The whole result is written once, after all revisions are done; per-dataset failures
            // live only in the dataset data and not in the returned object.
            CLAs_Obj.Globals.JobData2Result_Write(resultObj);
            return new JF_Return_cls();
        }

        /// <summary>
        /// Fills "#Name#" placeholders in the text with fields of the given dataset and returns the
        /// new string. Replace matches case-sensitively, and a placeholder with no matching line
        /// stays in the text, e.g. "-i #ItemId# -r #Rev#" for item "A100" revision "B" gives "-i
        /// A100 -r B".
        /// </summary>
        public static string FillGitterVar(string textToFill_p, ref ObjectData_cls ObjectDataSet_Obj_p)
        {
            ObjectData_cls ownerObject=null;
            // Searches the job's input data for the "IR" object with the same item name and
            // revision; if several match, the last one found wins.
            foreach (var item in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                if (item.ObjectClass.Equals("IR"))
                {
                    if (item.ObjectIr.ItemName.Equals(ObjectDataSet_Obj_p.ObjectIr.ItemName) && item.ObjectIr.Rev.Equals(ObjectDataSet_Obj_p.ObjectIr.Rev))
                    {
                        ownerObject = item;
                    }
                }
            }
            // Without an owning revision, "#IR_Owner#" and "#IR_Group#" are left in the text
            // unchanged.
            if (ownerObject != null)
            {
                textToFill_p = textToFill_p.Replace("#IR_Owner#", ownerObject.ObjectOwner);
                textToFill_p = textToFill_p.Replace("#IR_Group#", ownerObject.ObjectGroup);
            }

            // The dataset-level placeholders are replaced one by one in the order below; each
            // Replace returns a new string, which is why the result is reassigned every time.
            textToFill_p = textToFill_p.Replace("#ItemId#", ObjectDataSet_Obj_p.ObjectIr.ItemName);
            textToFill_p = textToFill_p.Replace("#Rev#", ObjectDataSet_Obj_p.ObjectIr.Rev);
            textToFill_p = textToFill_p.Replace("#IrId#", ObjectDataSet_Obj_p.ObjectIr.Rev);
            textToFill_p = textToFill_p.Replace("#Ir_Puid#", ObjectDataSet_Obj_p.ObjectIr.ir_puid);
            textToFill_p = textToFill_p.Replace("#ObjectId#", ObjectDataSet_Obj_p.ObjectId);
            textToFill_p = textToFill_p.Replace("#ObjectName#", ObjectDataSet_Obj_p.ObjectName);
            textToFill_p = textToFill_p.Replace("#ObjectType#", ObjectDataSet_Obj_p.ObjectType);
            textToFill_p = textToFill_p.Replace("#ObjectOwningSiteId#", ObjectDataSet_Obj_p.ObjectOwningSiteID);
            textToFill_p = textToFill_p.Replace("#ObjectFromSiteId#", ObjectDataSet_Obj_p.ObjectFromSiteID);
            textToFill_p = textToFill_p.Replace("#ObjectCliName#", ObjectDataSet_Obj_p.ObjectCliName);
            textToFill_p = textToFill_p.Replace("#ObjectFs_Vol#", ObjectDataSet_Obj_p.ObjectFs_Vol);
            textToFill_p = textToFill_p.Replace("#ObjectFs_NE#", ObjectDataSet_Obj_p.ObjectFs_NE);
            textToFill_p = textToFill_p.Replace("#ObjectFs_DPNE#", ObjectDataSet_Obj_p.ObjectFs_DPNE);
            textToFill_p = textToFill_p.Replace("#ObjectGroup#", ObjectDataSet_Obj_p.ObjectGroup);
            textToFill_p = textToFill_p.Replace("#ObjectOwner#", ObjectDataSet_Obj_p.ObjectOwner);
            textToFill_p = textToFill_p.Replace("#ObjectPuid#", ObjectDataSet_Obj_p.ObjectPuid);
            // These two values come from the parsed client-name object, which must not be null
            // here, otherwise the method throws.
            textToFill_p = textToFill_p.Replace("#IrNameCLI#", ObjectDataSet_Obj_p.ObjectCliNameParse_Obj.IrNameCLI);
            textToFill_p = textToFill_p.Replace("#ItemIdCLI#", ObjectDataSet_Obj_p.ObjectCliNameParse_Obj.ItemIdCLI);
            textToFill_p = textToFill_p.Replace("#ObjectCreateDate#", ObjectDataSet_Obj_p.ObjectCreateDate.ToString());
            textToFill_p = textToFill_p.Replace("#ObjectFs_DPNE#", ObjectDataSet_Obj_p.ObjectFs_DPNE);
            textToFill_p = textToFill_p.Replace("#ObjectLastModDate#", ObjectDataSet_Obj_p.ObjectLastModDate.ToString());
            textToFill_p = textToFill_p.Replace("#ObjectLastModUser#", ObjectDataSet_Obj_p.ObjectLastModUser);
            textToFill_p = textToFill_p.Replace("#ObjectUgMaster_Type#", ObjectDataSet_Obj_p.ObjectUgMaster_Type);
            textToFill_p = textToFill_p.Replace("#ProcStateCol01#", ObjectDataSet_Obj_p.ProcStateCol01);
            textToFill_p = textToFill_p.Replace("#ProcStateCol02#", ObjectDataSet_Obj_p.ProcStateCol02);
            textToFill_p = textToFill_p.Replace("#ProcStateCol03#", ObjectDataSet_Obj_p.ProcStateCol03);
            textToFill_p = textToFill_p.Replace("#ProcStateCol04#", ObjectDataSet_Obj_p.ProcStateCol04);
            textToFill_p = textToFill_p.Replace("#ProcStateCol05#", ObjectDataSet_Obj_p.ProcStateCol05);
            textToFill_p = textToFill_p.Replace("#ProcStateCol06#", ObjectDataSet_Obj_p.ProcStateCol06);
            textToFill_p = textToFill_p.Replace("#ProcStateCol07#", ObjectDataSet_Obj_p.ProcStateCol07);
            textToFill_p = textToFill_p.Replace("#ProcStateCol08#", ObjectDataSet_Obj_p.ProcStateCol08);
            textToFill_p = textToFill_p.Replace("#ProcStateCol09#", ObjectDataSet_Obj_p.ProcStateCol09);
            textToFill_p = textToFill_p.Replace("#ProcStateCol10#", ObjectDataSet_Obj_p.ProcStateCol10);
            textToFill_p = textToFill_p.Replace("#ProcStateCol11#", ObjectDataSet_Obj_p.ProcStateCol11);
            textToFill_p = textToFill_p.Replace("#ProcStateCol12#", ObjectDataSet_Obj_p.ProcStateCol12);
            textToFill_p = textToFill_p.Replace("#ProcStateCol13#", ObjectDataSet_Obj_p.ProcStateCol13);
            textToFill_p = textToFill_p.Replace("#ProcStateCol14#", ObjectDataSet_Obj_p.ProcStateCol14);
            textToFill_p = textToFill_p.Replace("#ProcStateCol15#", ObjectDataSet_Obj_p.ProcStateCol15);
            textToFill_p = textToFill_p.Replace("#ProcStateCol16#", ObjectDataSet_Obj_p.ProcStateCol16);
            textToFill_p = textToFill_p.Replace("#ProcStateCol17#", ObjectDataSet_Obj_p.ProcStateCol17);
            textToFill_p = textToFill_p.Replace("#ProcStateCol18#", ObjectDataSet_Obj_p.ProcStateCol18);
            textToFill_p = textToFill_p.Replace("#ProcStateCol19#", ObjectDataSet_Obj_p.ProcStateCol19);
            textToFill_p = textToFill_p.Replace("#ProcStateCol20#", ObjectDataSet_Obj_p.ProcStateCol20);
            textToFill_p = textToFill_p.Replace("#ProcStateColRf#", ObjectDataSet_Obj_p.ProcStateColRf);
            return textToFill_p;
        }

        /// <summary>
        /// Scores each CMM 3D/2D dataset of one revision and returns the same object. Bits are
        /// added to the code for each problem: 2 for an initial status without a failed NX
        /// counterpart, 4 for an unknown status, 8 for a missing NX dataset, 16 for a failed
        /// lookup, 32 for an NX import error and 64 for an exception. For example, an unknown
        /// status plus a missing NX dataset gives 4 + 8 = 12.
        /// </summary>
        public ObjectDataSetOfItemRevision VerifyAndEval(ObjectDataSetOfItemRevision ObjectDataSetOfIr_p)
        {
            var verifyAndEval = new VerificationAndEvalTools_cls(ObjectDataSetOfIr_p);

            // The list is used by both loops below, so the reset and the scoring cover the same
            // datasets.
            var cmmDatasets = ObjectDataSetOfIr_p.GetCmm3D2DDatasets();

            string evalInfo = "";

            // All codes are cleared before scoring because the loop below only adds bits with +=;
            // without this, codes from an earlier evaluation would carry over.
            foreach (var cmmDataset in cmmDatasets)
            {
                cmmDataset.ProcessData_Obj.ProcessResultCodeBinary = 0;

            }
            foreach (var cmmDataset in cmmDatasets)
            {
                try
                {
                   
                    JF_Return_cls getResult = new JF_Return_cls();
                   
                    // Cleared for each dataset so that no previous dataset's NX text reaches this
                    // dataset's message.
                    evalInfo = "";
                    // Looks up the NX counterpart, which may be null as the checks below allow,
                    // and reports the success of the lookup through getResult.
                    var evalResult_cmmDatasetNxMatch = verifyAndEval.NxDatasetForCmm3D2DDataset(cmmDataset, ObjectDataSetOfIr_p, ref getResult);
                    // The message starts as OK and is overwritten, not appended, by each status
                    // check below; when several apply, the last one sets the text while the bits
                    // still add up.
                    cmmDataset.ProcessData_Obj.ProcessResultMsg = "[Status.Cmm3D:OK:" + cmmDataset.ObjectReleaseState + "]";

                    if (verifyAndEval.DatasetHasCmmFailedStatus(cmmDataset))
                    {
                        cmmDataset.ProcessData_Obj.ProcessResultHasWarning = true;
                        cmmDataset.ProcessData_Obj.ProcessResultMsg = "[Status.Cmm3D:WRN:" + cmmDataset.ObjectReleaseState + "]";
                    }

                    // An initial CMM status only warns if an NX counterpart exists and has failed
                    // status; otherwise it counts as an error with bit 2.
                    if (verifyAndEval.DatasetHasCmmInitialStatus(cmmDataset))
                    {
                        if (evalResult_cmmDatasetNxMatch != null && verifyAndEval.DatasetHasCmmFailedStatus(evalResult_cmmDatasetNxMatch))
                        {
                            cmmDataset.ProcessData_Obj.ProcessResultHasWarning = true;
                            cmmDataset.ProcessData_Obj.ProcessResultMsg = "[Status.Cmm3D:WRN:" + cmmDataset.ObjectReleaseState + "]";
                            cmmDataset.ProcessData_Obj.ProcessResultMsg += "[Status.Nx:WRN:" + evalResult_cmmDatasetNxMatch.ObjectReleaseState + "]";
                        }
                        else
                        {
                            cmmDataset.ProcessData_Obj.ProcessResultCodeBinary += 2;
                            cmmDataset.ProcessData_Obj.ProcessResultMsg = $"[Status.Cmm3D:ERR:is wrong:{cmmDataset.ObjectReleaseState}]";
                        }
                    }

                    if (verifyAndEval.DatasetHasUnknownStatus(cmmDataset))
                    {
                        cmmDataset.ProcessData_Obj.ProcessResultCodeBinary += 4;
                        cmmDataset.ProcessData_Obj.ProcessResultMsg = $"[Status.Cmm3D:ERR:is wrong:{cmmDataset.ObjectReleaseState}]";
                    }

                    // The NX existence check runs only after a successful lookup; otherwise bit 16
                    // is added and the lookup's error text is appended.
                    if (getResult.ResultIsEverythingOk)
                    {
                        var cmmDatasetNxMatch = verifyAndEval.Cmm3DDatasetHasMatchingNxDataset(cmmDataset);
                        switch (cmmDatasetNxMatch)
                        {
                            case ProcessResult_enum.OK:
                                evalInfo = "NxObj:OK: NX.Dataset exist";
                                // In the finalChk_ResultEval sub-action, an existing NX dataset
                                // turns the errors found so far into a warning: the code is reset
                                // to 0 and every "ERR:" in the message becomes "WRN:". Bit 32 can
                                // still be added afterwards.
                                if (CLAs_Obj.SubAction_Enum == CLAs_cls.SubAction_Enums.finalChk_ResultEval && cmmDataset.ProcessData_Obj.ProcessResultCodeBinary!=0)
                                {
                                    cmmDataset.ProcessData_Obj.ProcessResultCodeBinary = 0;
                                    cmmDataset.ProcessData_Obj.ProcessResultHasWarning = true;
                                    cmmDataset.ProcessData_Obj.ProcessResultMsg = cmmDataset.ProcessData_Obj.ProcessResultMsg.Replace("ERR:", "WRN:");
                                }
                                break;
                            // A match found only through a shortened name is always a warning; in
                            // the final-check sub-action it also clears earlier error bits, and
                            // the warning flag set above stays in place.
                            case ProcessResult_enum.WRN:
                                cmmDataset.ProcessData_Obj.ProcessResultHasWarning = true;
                                evalInfo = "NxObj:WRN: NX.Dataset exist with shortend Dataset name";
                                if (CLAs_Obj.SubAction_Enum == CLAs_cls.SubAction_Enums.finalChk_ResultEval && cmmDataset.ProcessData_Obj.ProcessResultCodeBinary != 0)
                                {
                                    cmmDataset.ProcessData_Obj.ProcessResultCodeBinary = 0;
                                    cmmDataset.ProcessData_Obj.ProcessResultMsg = cmmDataset.ProcessData_Obj.ProcessResultMsg.Replace("ERR:", "WRN:");
                                }
                                break;
                            // A missing NX dataset adds bit 8 and is never turned into a warning,
                            // even in the final-check sub-action.
                            case ProcessResult_enum.ERR:
                                cmmDataset.ProcessData_Obj.ProcessResultCodeBinary += 8;
                                evalInfo = "NxObj:ERR: because NX.Dataset do not exist";
                                break;
                            default:
                                break;
                        }
                        if (evalResult_cmmDatasetNxMatch != null)
                        {
                            // An empty import error means the NX text is appended as it is; any
                            // other text turns its OK or WRN tag into ERR and adds bit 32.
                            if (evalResult_cmmDatasetNxMatch.ImportObjectErr == "")
                            {
                                cmmDataset.ProcessData_Obj.ProcessResultMsg += $"[{evalInfo}]";
                            }
                            else
                            {
                                cmmDataset.ProcessData_Obj.ProcessResultMsg += $"[{evalInfo} {$" but:{evalResult_cmmDatasetNxMatch.ImportObjectErr}"}]".Replace("NxObj:OK", "NxObj:ERR").Replace("NxObj:WRN", "NxObj:ERR");
                                cmmDataset.ProcessData_Obj.ProcessResultCodeBinary += 32;
                            }
                        }
                        else
                        {
                            cmmDataset.ProcessData_Obj.ProcessResultMsg += $"[{evalInfo}]";
                        }
                    }
                    else
                    {
                        cmmDataset.ProcessData_Obj.ProcessResultMsg += $"[NxObj:ERR: {getResult.ErrMsg}]";
                        cmmDataset.ProcessData_Obj.ProcessResultCodeBinary += 16;
                    }
                }
                catch (Exception ex)
                {
                    // An exception replaces the whole message and adds bit 64; the final prefix
                    // below is still applied, so the dataset ends up with "[final:ERR]".
                    cmmDataset.ProcessData_Obj.ProcessResultMsg = "[Validate.EXP:" + ex.Message + "]";
                    cmmDataset.ProcessData_Obj.ProcessResultCodeBinary += 64;
                }
                // The prefix summarises the result: code 0 without a warning gives "[final:OK]",
                // code 0 with a warning gives "[final:WRN]", and any non-zero code gives
                // "[final:ERR]", e.g. 12 gives "[final:ERR][Status.Cmm3D:ERR:…]".
                if (cmmDataset.ProcessData_Obj.ProcessResultCodeBinary == 0)
                {
                    if (!cmmDataset.ProcessData_Obj.ProcessResultHasWarning)
                    {
                        cmmDataset.ProcessData_Obj.ProcessResultMsg = "[final:OK]" + cmmDataset.ProcessData_Obj.ProcessResultMsg;
                    }
                    else
                    {
                        cmmDataset.ProcessData_Obj.ProcessResultMsg = "[final:WRN]" + cmmDataset.ProcessData_Obj.ProcessResultMsg;
                    }
                }
                else
                {
                    cmmDataset.ProcessData_Obj.ProcessResultMsg = "[final:ERR]" + cmmDataset.ProcessData_Obj.ProcessResultMsg;
                }
            }
            return ObjectDataSetOfIr_p;
        }
    }
}
