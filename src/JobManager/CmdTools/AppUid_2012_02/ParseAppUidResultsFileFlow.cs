/*
 * Turns an upgrade tool's text report into per-object results in a job-data package. The report
 * lines are read, cut into one group per upgrade-set header, and parsed into upgrade sets holding
 * the items and item revisions they name. The job-data-1 XML is then loaded, and each matching
 * UGMASTER dataset and named revision dataset is stamped with result code "0". Every object still
 * without a result code is then marked OK too. The package is written out as job-data-2 XML and
 * printed. A lazily created state interpreter is shared by all stamping calls.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic;

using static VALSALOR.Tools.JF_ToolsString;
using static VALSALOR.Tools.JF_ToolsFile;
using VALSALOR.PlmJobManager.JobServer;
using JobManager.CmdTools.Controller;

namespace JobManager.CmdTools.AppUid_2012_02
{
    public class ParseAppUidResultsFileFlow
    {
        /// <summary>
        /// Severity levels carried by the parsed report objects; the constructors start each one at
        /// Ok.
        /// </summary>
        enum ResultCode
        {
            Ok = 0,
            Wrn = 1,
            Err = 2
        }

        /// <summary>
        /// One parsed "Processing upgrade-set #N" block and the items found inside it.
        /// </summary>
        class UpgradeSet
        {
            public int Number;
            public List<ProcessedItem> ProcessedItems;
            public ResultCode ResultCode;

            public UpgradeSet()
            {
                this.ProcessedItems = new List<ProcessedItem>();
                this.ResultCode = ResultCode.Ok;
            }
        }

        class ProcessedItem
        {
            public string Name;
            public List<ProcessedRevision> ProcessedRevisions;
            public ResultCode ResultCode;

            public ProcessedItem()
            {
                this.ProcessedRevisions = new List<ProcessedRevision>();
                this.ResultCode = ResultCode.Ok;
            }

            /// <summary>
            /// True when the report listed no revision lines for this item, so matching then
            /// ignores the revision.
            /// </summary>
            public bool AnyRevision
            {
                get { return (this.ProcessedRevisions.Count == 0); }
            }

            public override string ToString()
            {
                return string.Format("ItemID:{0} AnyRevision :{1} ProcessedRevisions.N:{2} ResultCode:{3}",
                    this.Name, this.AnyRevision, this.ProcessedRevisions.Count, this.ResultCode);
            }
        }

        class ProcessedRevision
        {
            public string Name;
            public string Dataset;
            public ResultCode ResultCode;

            public ProcessedRevision()
            {
                this.ResultCode = ResultCode.Ok;
            }

            public override string ToString()
            {
                return string.Format("Name:{0} Dataset:{1} ResultCode:{2}", this.Name, this.Dataset, this.ResultCode);
            }
        }

        /// <summary>
        /// Shared by every ProcessObjectData call; it is created on first use and kept for the life
        /// of the process.
        /// </summary>
        static ProcessStateInterpreted_cls processStateInterpreted;

        /// <summary>
        /// The stages run innermost first: read lines, group them, parse the groups, then edit and
        /// write the job data.
        /// </summary>
        public static void Process(FileInfo AppUidResultsFile_p
            , FileInfo JobData1ToProcess_xml_FileInfo_p
            , FileInfo JobData2Result_xml_FileInfo_p
            , string VersionStamp_p)
        {
            EditJobDataProcessInfo
            (ParseUpgradeSetsReportLines
                (GroupReportLinesByUpgradeSets
                    (ReadAppUidReportToLines(AppUidResultsFile_p)))
            , JobData1ToProcess_xml_FileInfo_p
            , JobData2Result_xml_FileInfo_p
            , VersionStamp_p
             );
        }

        /// <summary>
        /// Reads the whole report through the file helper and copies its line list into an array.
        /// </summary>
        static IEnumerable<string> ReadAppUidReportToLines(FileInfo AppUidResultsFile)
        {
            var file = new JF_FileProcessing_cls(AppUidResultsFile.FullName);
            file.FileReadAllText();
            return file.ListOfString.ToArray();
        }

        /// <summary>
        /// A new group starts at each header line, and the header stays in its own group. Lines
        /// before the first header are dropped because no group exists yet. A report with no header
        /// gives an empty result.
        /// </summary>
        static IEnumerable<IEnumerable<string>> GroupReportLinesByUpgradeSets(IEnumerable<string> reportLines)
        {
            var groupByUpgradeSets = new List<IEnumerable<string>>();
            List<string> reportLinesGroupedByUpgradeSet = null;

            foreach (string reportLine in reportLines)
            {
                if (reportLine.Contains("Processing upgrade-set #"))
                {
                    reportLinesGroupedByUpgradeSet = new List<string>();
                    groupByUpgradeSets.Add(reportLinesGroupedByUpgradeSet);
                }
                if (reportLinesGroupedByUpgradeSet != null)
                    reportLinesGroupedByUpgradeSet.Add(reportLine);
            }

            return groupByUpgradeSets;
        }

        static IEnumerable<UpgradeSet> ParseUpgradeSetsReportLines
            (IEnumerable<IEnumerable<string>> reportLinesGroupedByUpgradeSets_p)
        {
            var upgradeSets = new List<UpgradeSet>();

            foreach (var reportLinesGroupedByUpgradeSet in reportLinesGroupedByUpgradeSets_p)
                upgradeSets.Add(ParseUpgradeSetReportLines(reportLinesGroupedByUpgradeSet));

            return upgradeSets;
        }

        /// <summary>
        /// Each line is tested against all three patterns. An item line makes the new item current,
        /// and later revision lines attach to it until the next item line.
        /// </summary>
        static UpgradeSet ParseUpgradeSetReportLines(IEnumerable<string> reportLinesGroupedByUpgradeSets)
        {
            var upgradeSet = new UpgradeSet();
            ProcessedItem processedItem = null;
            ProcessedRevision processedRevision = null;

            // Greedy groups capture to the end of the line, so an item name includes any trailing
            // text after "Processing Item ".
            var regex = new Regex(".*Processing upgrade-set #([0-9]+).*");
            var regex1 = new Regex(".*Processing Item (.+).*");
            // Group 1 is the dataset name before the last usable '[' and group 2 is the revision
            // after the last '/'. For example, "Process MyPart[000123/A] for AUID objects" gives
            // Dataset "MyPart" and revision "A".
            var regex2 = new Regex(".*Process (.+)\\[.+/(.+)\\] for AUID objects.*");
            Match match = null;


            foreach (string reportLine in reportLinesGroupedByUpgradeSets)
            {
                match = regex.Match(reportLine);
                // When the digits don't parse, TryParse leaves Number at 0.
                if (match.Success)
                    int.TryParse(match.Groups[1].Value.ToString(), out upgradeSet.Number);

                match = regex1.Match(reportLine);
                if (match.Success)
                {
                    processedItem = new ProcessedItem();
                    processedItem.Name = match.Groups[1].Value.ToString();
                    upgradeSet.ProcessedItems.Add(processedItem);
                }

                match = regex2.Match(reportLine);
                // Revision lines seen before any item line in the group are ignored.
                if ((match.Success) & (processedItem != null))
                {
                    processedRevision = new ProcessedRevision();
                    processedRevision.Name = match.Groups[2].Value.ToString();
                    processedRevision.Dataset = match.Groups[1].Value.ToString();
                    processedItem.ProcessedRevisions.Add(processedRevision);
                }
            }

            return upgradeSet;
        }

        static void EditJobDataProcessInfo(IEnumerable<UpgradeSet> upgradeSets_p, FileInfo JobData1ToProcess_xml_FileInfo_p
            , FileInfo JobData2Result_xml_FileInfo_p, string VersionStamp_p)
        {

            JobDataObjectsPackage_cls jobDataObjectsPackage =
                JobDataObjectsPackage_cls.ReadFromXml(JobData1ToProcess_xml_FileInfo_p.FullName);

            // An item without revisions is matched against any revision's master; otherwise each
            // listed revision is matched on its own.
            foreach (UpgradeSet upgradeSet in upgradeSets_p)
            {
                foreach (ProcessedItem processedItem in upgradeSet.ProcessedItems)
                {
                    if (processedItem.AnyRevision)
                        EditItemRevisionDataSets(jobDataObjectsPackage, processedItem);
                    else
                        foreach (ProcessedRevision processedRevision in processedItem.ProcessedRevisions)
                            EditItemRevisionDataSets(jobDataObjectsPackage, processedItem, processedRevision);
                }
            }

            // The query is lazy and is evaluated during the loop below, after the report-driven
            // edits. Objects already stamped with "0" are skipped there, so their "Upgraded"
            // message is not overwritten.
            var objectData = jobDataObjectsPackage.ObjectDataSet_Obj.Values
                .Where(objectData1 => (string.IsNullOrEmpty(objectData1.ProcessData_Obj.ProcessResultCode)))
                .Select(objectData1 => objectData1);

            foreach (var objectData1 in objectData)
                ProcessObjectData(objectData1, jobDataObjectsPackage.JobData_Obj);

            // The end time is set before writing, so both the XML and the printout include it.
            jobDataObjectsPackage.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;

            //job-data-2 xml
            jobDataObjectsPackage.WriteToXml(JobData2Result_xml_FileInfo_p.FullName);

            //job-data-2 txt
            JobManager.CmdTools.Controller.Tools.JobDataObjectsPrint(jobDataObjectsPackage, VersionStamp_p, "Edit JobData ProcessInfo", true);

        }

        /// <summary>
        /// A null revision means "match the item's master dataset in whatever revision comes
        /// first".
        /// </summary>
        static void EditItemRevisionDataSets(JobDataObjectsPackage_cls JobDataObjectsPackage_Obj_p
            , ProcessedItem ProcessedItem_p, ProcessedRevision processedRevision_p = null)
        {
            //udui UGMASTER
            var keys = JobDataObjectsPackage_Obj_p.ObjectDataSet_Obj.Keys;
            // The package's keys carry no CLI name (they are made from the puid); it is parsed from each key's object.
            ObjectCliName_cls CLIName(ObjectDataUniqueIdentifier_cls key_p) => JobDataObjectsPackage_Obj_p.ObjectDataSet_Obj[key_p].ObjectCliNameParse_Obj;

            // The master is found by the CLI name parsed from each object: the same item, the same
            // revision if one is given, and the master type. Objects whose name can't be parsed
            // are excluded before any field is read.
            var key = keys
                .Where(key1 => (CLIName(key1) != null) && (CLIName(key1).Item == ProcessedItem_p.Name))
                .Where(key1 => (processedRevision_p == null) || (CLIName(key1).Rev == processedRevision_p.Name))
                .Where(key1 => (CLIName(key1).ObjectTypeCLI == NameMapping.UgDataSetTypeNamesCLI_Enum.master.ToString()))
                .Select(key1 => key1)
                .FirstOrDefault();

            ObjectData_cls objectData;

            if (key != null)
                objectData = JobDataObjectsPackage_Obj_p.ObjectDataSet_Obj[key];
            else
            {//create new ODUI(ItemID-Rev-UGMASTER)
                // Without a revision, a new item-revision-master name can't be built, so nothing
                // is created.
                if (processedRevision_p == null)
                    return;
                string itemId = ProcessedItem_p.Name;
                string itemRev = processedRevision_p.Name;
                string dsName = "";
                var dsType = NameMapping.UgDataSetTypeNamesCLI_Enum.master;

                var cliName = ObjectCliName_cls.Build(itemId, itemRev, dsName, dsType.ToString());

                // A new master object gets an empty object id and the job's own site, and its
                // typed name is UGMASTER.
                objectData = new ObjectData_cls
                {
                    ObjectFromSiteID = JobDataObjectsPackage_Obj_p.JobData_Obj.ProcessOnSiteID,
                    ObjectCliName = cliName.ToString(),
                    ObjectId = "",
                    ObjectClass = "DS",
                    ObjectType = NameMapping.UgDataSetTypeNamesTc_Enum.UGMASTER.ToString()
                };

                // The object is stamped before it is added to the set, then stamped again below
                // together with the found case.
                ProcessObjectData(objectData, JobDataObjectsPackage_Obj_p.JobData_Obj);

                JobDataObjectsPackage_Obj_p.ObjectDataSet_Obj.AddOrUpdateObject(objectData);
            }

            ProcessObjectData(objectData, JobDataObjectsPackage_Obj_p.JobData_Obj);

            // The revision's own dataset, named in the report line, is stamped as upgraded. The
            // keys are read again so that a master created above is also searched.
            if (processedRevision_p != null)
            {
                var keys2 = JobDataObjectsPackage_Obj_p.ObjectDataSet_Obj.Keys;

                var key2 = keys2
                    .Where(key1 => (CLIName(key1) != null) && (CLIName(key1).Item == ProcessedItem_p.Name))
                    .Where(key1 => (CLIName(key1).Rev == processedRevision_p.Name))
                    .Where(key1 => (CLIName(key1).ObjectName == processedRevision_p.Dataset))
                    .Select(key1 => key1)
                    .FirstOrDefault();

                if (key2 != null)
                {
                    objectData = JobDataObjectsPackage_Obj_p.ObjectDataSet_Obj[key2];
                    ProcessObjectData(objectData, JobDataObjectsPackage_Obj_p.JobData_Obj, true);
                }
            }

        }

        /// <summary>
        /// Result code and message are set first, then the state column is copied from the job,
        /// because the interpreter reads the object to compute its current status. Calling this
        /// again on the same object overwrites the earlier result and end time.
        /// </summary>
        static void ProcessObjectData(ObjectData_cls ObjectData_Obj_p, JobData_cls JobData_Obj_p, bool IsUpgraded_p = false)
        {
            if (processStateInterpreted == null)
                processStateInterpreted = new ProcessStateInterpreted_cls();

            ObjectData_Obj_p.ProcessData_Obj.ProcessResultCode = "0";
            ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg = "AppUid:OK";
            if (IsUpgraded_p)
                ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg = "AppUid:OK:Upgraded";

            ObjectData_Obj_p.ObjectDataTableProcStateCol = JobData_Obj_p.ProcessProcStateCol;
            // The object is passed by ref, so the interpreter may replace it. Only the local
            // parameter would change; the caller's reference stays as it was.
            ObjectData_Obj_p.ObjectProcStateColStatusCur = processStateInterpreted.ProcessStateInterpreted(ref ObjectData_Obj_p, JobData_Obj_p);

            // The start time is the job's overall start rather than a per-object time.
            ObjectData_Obj_p.ProcessData_Obj.ProcessTimeStart = JobData_Obj_p.ProcessEntireTimeStart;
            ObjectData_Obj_p.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
        }

        /// <summary>
        /// Loads a job-data package from the given XML file path.
        /// </summary>
        static JobDataObjectsPackage_cls LoadJobDataInputXml(FileInfo jobDataInputXmlFile)
        {
            return JobDataObjectsPackage_cls.ReadFromXml(jobDataInputXmlFile.FullName);
        }

    }


}
