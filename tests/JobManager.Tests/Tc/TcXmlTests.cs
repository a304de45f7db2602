/*
 * Runs the TcXmlExport, TcXmlImport and TcXmlConfirmExport sub-actions of TcPLMxml_Export_2016_02
 * one after another in the same job folder, so each later step works on the files the earlier runs
 * left. After each run the tests check the result of @DB/4711/A. ItemsJob prepares a job without
 * DS objects and with the site's database. Run wraps one program run in TcDb.ForStandIns on
 * tc10.db and rereads JobData2Result_xml each time.
 */
using System.IO;
using System.Linq;
using JobManager.Tests.CmdTools;
using VALSALOR.PlmJobManager.JobServer;
using Xunit;
using JobManager.Tests.Refile;

namespace JobManager.Tests.Tc
{
    /// <summary>
    /// TcPLMxml_Export's TCXML export, import and confirm through the program's start, with the stand-ins of tcxml_export,
    /// tcxml_import and tcxml_confirm_export (stubs/TcXml*) in the utilities' place.
    /// </summary>
    [Collection("CmdTools")]
    public class TcXmlTests
    {
        private static ObjectData_cls Run(JobFolder job, string subAction, string stub, string exe)
        {
            using (TcDb.ForStandIns(job.File_DPNE("tc10.db")))
            {
                job.Run("-Action", "TcPLMxml_Export_2016_02", "-SubAction", subAction, "-ShellExecProg_DPNE", RefileJob.Stub_DPNE(stub, exe),
                    "-JobMgrDataOrg_Root_DP", job.File_DPNE("DataOrg"), "-u", "infodba", "-p", "secret", "-g", "dba");
            }
            return job.Object(job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml), "@DB/4711/A");
        }

        /// <summary>The example job with its items and revisions only (the utilities export items and revisions), and the
        /// site's database, which the export looks them up in.</summary>
        private static JobFolder ItemsJob()
        {
            var job = new JobFolder();
            // The TcDb is built only for what its construction does to the job; the instance is
            // not kept.
            new TcDb(job);
            var package = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData1ToProcess_xml);
            // The keys of DS objects are collected with ToList first, so the collection is not
            // changed while the query is still enumerating it; the reduced package is then written
            // back for the runs to read.
            foreach (var key in package.ObjectDataSet_Obj.Where(o => o.Value.ObjectClass == "DS").Select(o => o.Key).ToList())
            {
                package.ObjectDataSet_Obj.Remove(key);
            }
            package.WriteToXml(job.Root_DP, JobDataObjectsPackage_cls.JobDataXmlFileType.JobData1ToProcess_xml);
            return job;
        }

        [Fact]
        public void TcXmlExportImportAndConfirmRunOneAfterAnother()
        {
            using (var job = ItemsJob())
            {
                var exported = Run(job, "TcXmlExport", "TcXmlExport", "tcxml_export.exe").ProcessData_Obj;
                Assert.Equal("0", exported.ProcessResultCode);
                // The export's result link is its log; the .tcxml file shares that folder and base
                // name, and the later steps name their files after the same base.
                string tcxml = Path.GetFileNameWithoutExtension(exported.ProcessResultLink);
                Assert.Contains("</TCXML>", File.ReadAllText(Path.ChangeExtension(exported.ProcessResultLink, ".tcxml")));

                var imported = Run(job, "TcXmlImport", "TcXmlImport", "tcxml_import.exe").ProcessData_Obj;
                Assert.Equal("0", imported.ProcessResultCode);
                Assert.EndsWith(tcxml + "_importer.log", imported.ProcessResultLink);

                var confirmed = Run(job, "TcXmlConfirmExport", "TcXmlConfirmExport", "tcxml_confirm_export.exe").ProcessData_Obj;
                Assert.Equal("0", confirmed.ProcessResultCode);
                Assert.StartsWith("[Confirm:OK]", confirmed.ProcessResultMsg);
                string confirmFile = Path.Combine(Path.GetDirectoryName(exported.ProcessResultLink), tcxml + "_confirm_export.txt");
                // The confirm file sits beside the export log and is expected to hold two lines.
                Assert.Equal(2, File.ReadAllLines(confirmFile).Length);
            }
        }

        [Fact]
        public void AnObjectTheImportCannotTakeFailsTheImportAndTheConfirmation()
        {
            using (var job = ItemsJob())
            {
                string log = Run(job, "TcXmlExport", "TcXmlExport", "tcxml_export.exe").ProcessData_Obj.ProcessResultLink;
                // The export file without the item: the revision refers to an object the file does not hold.
                string tcxml = Path.ChangeExtension(log, ".tcxml");
                var doc = System.Xml.Linq.XDocument.Load(tcxml);
                // LocalName is compared so the element is found whatever namespace the file
                // declares.
                doc.Root.Elements().First(e => e.Name.LocalName == "Item").Remove();
                doc.Save(tcxml);

                var imported = Run(job, "TcXmlImport", "TcXmlImport", "tcxml_import.exe").ProcessData_Obj;
                Assert.Equal("TCxml_Imp-0008", imported.ProcessResultCode);

                var confirmed = Run(job, "TcXmlConfirmExport", "TcXmlConfirmExport", "tcxml_confirm_export.exe").ProcessData_Obj;
                // Import and confirmation each fail the revision with their own code, while the
                // item keeps code 0.
                Assert.Equal("TCxml_Conf-0006", confirmed.ProcessResultCode);
                // The item itself was imported and confirmed.
                var item = job.Object(job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml), "@DB/4711").ProcessData_Obj;
                Assert.Equal("0", item.ProcessResultCode);
            }
        }

        [Fact]
        public void AConfirmationWithoutTheImportResultsFailsTheObjectAndTheResultIsWritten()
        {
            using (var job = ItemsJob())
            {
                // Only the export runs, so the confirmation has no import results to work from and
                // fails with TCxml_Conf-0004.
                Run(job, "TcXmlExport", "TcXmlExport", "tcxml_export.exe");

                var confirmed = Run(job, "TcXmlConfirmExport", "TcXmlConfirmExport", "tcxml_confirm_export.exe").ProcessData_Obj;
                Assert.Equal("TCxml_Conf-0004", confirmed.ProcessResultCode);
            }
        }
    }
}
