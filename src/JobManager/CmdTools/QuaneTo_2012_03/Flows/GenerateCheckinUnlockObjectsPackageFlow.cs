/*
 * Builds the check-in/unlock request package from the checkout results. For each checked-out
 * object it looks up the job-data entry. The object is checked in when none of its process steps
 * is ERR, and unlocked when a step is ERR or no entry exists. Check-in objects also get the .gif
 * and .jpg files found next to their attribute XML. The check-in/unlock step is marked in-process
 * with CI or UL as its info, and each decision is logged. If building an object's request throws,
 * that object falls back to an unlock request. The request package is serialized before the job
 * data is written back.
 */
using System;
using System.Linq;
using System.IO;


using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;

using JobManager.CmdTools.Controller;


namespace JobManager.CmdTools.QuaneTo_2012_03.Flows
{
    public class GenerateCheckinUnlockObjectsPackageFlow
    {
        public GenerateCheckinUnlockObjectsPackageFlow() { }

        public static void Process(System.IO.FileInfo jobDataXmlFile, 
                                   System.IO.FileInfo checkoutResultXmlFile,
                                   System.IO.FileInfo checkinRequestXmlFile)
        {
            string flowMethod = string.Format("CIUL [{0}]", "Generate CheckinUnlock ObjectsPackage based on informations from the JobDataXml file.");
            // Logs the start of the flow with its description. The null argument is passed the
            // same way for every log call in this flow.
            Controller.Tools.LogFilesWrite_zzTracActionInfo_logS(flowMethod, null);        

            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Loading JobDataInput XML...", true, "");
            var JobData = JobDataObjectsPackage_cls.ReadFromXml(jobDataXmlFile.FullName);

            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Loading Checkout Results XML...", true, "");
            var procObjectsPackage = ProcessedObjectsPackage.DeserializeFrom(checkoutResultXmlFile.FullName);

            ProcessingObjectsPackage procObjectsPackage_forCheckinUnlock = new ProcessingObjectsPackage();

            foreach (ProcessedToplevelObject ptlo in procObjectsPackage.ToplevelObjects)
            {
                try
                {
                    bool sendToCi = false;
                    Guid gTO = ptlo.JobServerIds.DatabaseId;

                    // This is null when the object is missing from the job data. That case is
                    // handled below as an unlock.
                    ObjectData_cls ourJDOData_Gjt = JobData.ObjectDataSet_Obj.Values.Where(jdo => jdo.Objects_tbl_ID == gTO)
                                                                                    .Select(jdo => jdo)
                                                                                    .FirstOrDefault();

                    // This is built before the null check, so for objects missing from the job
                    // data it receives null.
                    string tracInfo = ToolsCA.TracInfoObj_Default("CiUL", 
                                                                  ourJDOData_Gjt);

                    string info = "";
                    if (ourJDOData_Gjt != null)
                    {
                        using (QuaneTo_2012_03.Process.ProcessResults processResults = QuaneTo_2012_03.Process.ProcessResults.ParseResultsMessageFromObjectData(ourJDOData_Gjt))
                        {
                            // Only ERR blocks check-in. Objects whose steps are OK, WRN or in
                            // another state are still checked in.
                            if (processResults.HasAnyStepsOfStatus(QuaneTo_2012_03.Process.ProcessStepStatus.ERR) == false)
                            {
                                info = string.Format("Checkin Object Reason:Processes ends with OK:ResultCode:'{0}'", ourJDOData_Gjt.ProcessData_Obj.ProcessResultCode);
                                sendToCi = true;
                            }
                            else
                            {
                                info = string.Format("Unlock Object Reason:Processes ends with ERR:ResultCode:'{0}'", ourJDOData_Gjt.ProcessData_Obj.ProcessResultCode);
                                sendToCi = false;
                            }

                            // The check-in/unlock step is set to IP because the request is only
                            // being generated here. Its Info records which action was chosen.
                            processResults.Step090_CIUL.Status = QuaneTo_2012_03.Process.ProcessStepStatus.IP;
                            processResults.Step090_CIUL.Info = (sendToCi == true ? "CI" : "UL");
                        }
                    }
                    else
                    {
                        // Object can not be found in JobData...
                        info = "Unlock Object Reason:No Process Data found.";
                        sendToCi = false;
                    }

                    // Logs the chosen action together with its reason and the current result code.
                    Controller.Tools.LogFilesWrite_zzTracActionInfo_logS(tracInfo + " #Do:[" + info + "]", null);

                    // The request object is derived from the checkout result object, one request
                    // per processed object.
                    ProcessingToplevelObject ptlo_build = ProcessingToplevelObject.FromProcessedToplevelObject(ptlo);

                    if (sendToCi)
                    {
                        ptlo_build.SubAction = ProcessSubAction.CheckinUnlock;

                        ///
                        /// Add image files...
                        /// 
                        ptlo_build.AdditionalProcessingObjects.Clear();
                        // The search looks only at the top level of the directory taken from the
                        // object's attribute XML path, with no subfolders. The clear above runs
                        // first, so no earlier additional objects remain.
                        var imgFiles = JF_ToolsFile.FileFindAllFilesInSubDir(JF_ToolsFile.ParsePath_DP(ptlo.ObjectAttributes.XmlDPNE), 
                                                                            new string[] { "*.gif", "*.jpg" },
                                                                            Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);
                        // A null result means no images are added, and the object is still checked
                        // in.
                        if (imgFiles != null)
                        {
                            foreach (string imgFilePath in imgFiles)
                            {
                                var fp = new FileProperties { FileDPNE = imgFilePath };
                                // Image files go into FilePropertiesCollection, not into the
                                // AdditionalProcessingObjects list cleared above.
                                ptlo_build.FilePropertiesCollection.Add(fp);

                                Controller.Tools.LogFilesWrite_zzTracActionInfo_logS(tracInfo + " #Add Image File:[" + imgFilePath + "]", null);
                            }
                        }
                    }
                    else
                    {
                        // Unlock requests get no image files.
                        ptlo_build.SubAction = ProcessSubAction.Unlock;
                    }

                    procObjectsPackage_forCheckinUnlock.ToplevelObjects.Add(ptlo_build);
                }
                catch (Exception ex)
                {
                    // Any failure while deciding or building the request turns the object into a
                    // plain unlock request. If even that fails, the exception is logged and the
                    // object is left out of the package.
                    try
                    {
                        ProcessingToplevelObject ptlo_build = ProcessingToplevelObject.FromProcessedToplevelObject(ptlo);;
                        ptlo_build.SubAction = ProcessSubAction.Unlock;
                        procObjectsPackage_forCheckinUnlock.ToplevelObjects.Add(ptlo_build);
                    }
                    catch (Exception exx)
                    {
                        Controller.Tools.LogFilesWrite_zzTracActionInfo_logS(JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, exx, "GenerateCheckinUnlockObjectsPackageFlow.Process"), null);
                    }
                }
            }// foreach (ProcessedToplevelObject ptlo in procObjectsPackage.ToplevelObjects)

            // The request package is written first, then the job data. Both files are produced
            // even when every object fell back to unlock.
            procObjectsPackage_forCheckinUnlock.SerializeTo(checkinRequestXmlFile.FullName);
            JobData.WriteToXml(jobDataXmlFile.FullName);  // Save the marked CIUL steps in the JobData XML...
        }
    }
}
