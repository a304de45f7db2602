/*
 * Turns job data into a checkout request package and prepares the job data for processing. Each
 * object entry becomes a checkout request carrying its ids, name, revision, parsed release state,
 * attribute-update flag and master-part properties, and the package is serialized. After that,
 * each entry gets a process-start report line, the job-level start time, and a fresh result
 * message in which every step is not processed except checkout, which is in-process. The updated
 * job data goes to a separate output file, so the input file is left unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;

using JobManager.CmdTools.Controller;

namespace JobManager.CmdTools.QuaneTo_2012_03.Flows
{
    public class GenerateCheckoutRequestObjectsPackageFlow
    {
        public GenerateCheckoutRequestObjectsPackageFlow() { }

        public static void Process(System.IO.FileInfo jobDataInputXmlFile, 
                                   System.IO.FileInfo jobDataOutputXmlFile,
                                   System.IO.FileInfo processingObjectsPackageXmlFile,
                                   bool               checkoutWithAttributeXml,
                                   String             versionStamp )
        {
            var JobData = LoadJobDataXml(jobDataInputXmlFile);                          // Load JobDataXml from FileSystem...
            var objectDataCollection = GetObjectCollectionFrom(JobData);                // Extract List<> of ObjectData (cxCommonData version of JobData) objects...
            // The package is built before the loop below changes the entries, so it does not
            // depend on the new start times or result messages.
            var procObjPackage = BuildProcessingObjectsPackageFrom(objectDataCollection, 
                                                                   checkoutWithAttributeXml);            // Create package of ProcessingObjects from ObjectData List<>...
            procObjPackage.SerializeTo(processingObjectsPackageXmlFile.FullName);   // Save package as XML file...;

            // Collect info in ObjectDataSetLog
            foreach (ObjectData_cls objDataSetItem in JobData.ObjectDataSet_Obj.Values)
            {
                // Adds a process-start line with the tool's description and version to each
                // object's result report.
                JobManager.CmdTools.Controller.Tools.ObjectDataSetLog.TextBrickAdd(JobManager.CmdTools.Controller.Tools.ObjectDataSetLog.LogTyp.ResultReport,
                                                                                       objDataSetItem,
                                                                                       JobManager.CmdTools.Controller.Tools.ObjectDataSetLog.TextBrick_enum.ProcessInfoStart,
                                                                                       Main_cls.DescriptionAndVersionGet(),
                                                                                       true,
                                                                                       true);
                ///
                /// Speichere in den XML-Datensatz der bearbeitet wird den Zeitpunkt an dem der gesamte ArbeitsSchritt gestartet wurde.
                /// 
                objDataSetItem.ProcessData_Obj.ProcessTimeStart = JobData.JobData_Obj.ProcessEntireTimeStart;

                ///
                /// Stelle bei jeden Objekt sicher, dass der erste Process-Schritt auf "In-Process" gesetzt ist
                /// 
                var processResults = QuaneTo_2012_03.Process.ProcessResults.GetAllStepsNotProcessed();
                // A fresh results object is used, so writing its message replaces any step
                // statuses from an earlier run. Only the checkout step is set to IP.
                processResults.Step010_CO.Status = QuaneTo_2012_03.Process.ProcessStepStatus.IP;
                objDataSetItem.ProcessData_Obj.ProcessResultMsg = processResults.ResultMsgGet();
            }/// foreach (ObjectData_cls objDataSetItem in JobData.ObjectDataSet_Obj.Values)

            JobData.WriteToXml(jobDataOutputXmlFile.FullName);  // Save changed JobData as new XML file...
        }

        #region helpers...

        private static JobDataObjectsPackage_cls LoadJobDataXml(FileInfo JobDataXmlFile)
        {
            return JobDataObjectsPackage_cls.ReadFromXml(JobDataXmlFile.FullName);
        }
        private static IEnumerable<ObjectData_cls> GetObjectCollectionFrom(JobDataObjectsPackage_cls jobDataObjectsPackage)
        {
            return jobDataObjectsPackage.ObjectDataSet_Obj.Values;
        }
        /// <summary>
        /// Produces one checkout request per entry, in the order the collection yields them. All
        /// requests share the same attribute-update flag.
        /// </summary>
        private static ProcessingObjectsPackage BuildProcessingObjectsPackageFrom(IEnumerable<ObjectData_cls> objectDataCollection,
                                                                                  bool checkoutWithAttributeXml_p)
        {
            var processingObjectsPackage = new ProcessingObjectsPackage();

            foreach(ObjectData_cls jobDataObj in objectDataCollection)
            {
                ObjectStatus objState;
                try
                {
			        // The parse ignores case. Enum.Parse also accepts numeric text such as "3" and
			        // comma-separated names, while null, empty or unmatched text throws.
			        objState = (ObjectStatus) Enum.Parse(typeof(ObjectStatus), jobDataObj.ObjectReleaseState, true);
                }
		        catch(Exception ex)
		        {
			        // Any parse failure maps to Unknown instead of stopping the whole package.
			        objState = ObjectStatus.Unknown;
		        }

                // File properties are left null for checkout. The attribute-update flag is passed
                // through ObjectAttributes.Update.
                var processingObj = new ProcessingToplevelObject() 
                {
                    JobServerIds          = JobServerIds.GetFrom(jobDataObj.ObjectCliName, jobDataObj.Objects_tbl_ID),
                    BUSID                 = jobDataObj.ObjectPuid,
                    Name                  = jobDataObj.ObjectName,
                    Revision              = jobDataObj.ObjectIr.Rev,
                    Status                = objState,
                    SubAction             = ProcessSubAction.Checkout,
                    FilePropertiesCollection = null,
                    ObjectAttributes         = new ObjectAttributes() { Update = checkoutWithAttributeXml_p },
                };

                var ug = processingObj.UgMasterProperties;
                // The type is compared case-insensitively, so "ap" maps to AP. Any other text,
                // including empty, maps to Unknown.
                switch (jobDataObj.ObjectUgMaster_Type.ToUpper())
                {
                    case "AP":
                        ug.Type = UGMasterType.AP;
                        break;
                    case "SP":
                        ug.Type = UGMasterType.SP;
                        break;
                    default:
                        ug.Type = UGMasterType.Unknown;
                        break;
                }
                ug.APLevels = jobDataObj.ObjectUgMaster_APLevels;
                ug.ComponentCount = jobDataObj.ObjectUgMaster_CompCount;
                // The raw part-family member name is passed as is, and splitting it into name and
                // revision is left to SetPartFamilyNameRev.
                ug.SetPartFamilyNameRev(jobDataObj.ObjectUgMaster_PartFamMemName);

                // Every entry is added, including those whose release state became Unknown.
                processingObjectsPackage.ToplevelObjects.Add(processingObj);
            }

            return processingObjectsPackage;
        }

        #endregion

    }

}
