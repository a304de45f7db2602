using System.IO;
using System.Linq;
using JobManager.Tests.CmdTools;
using JobManager.Tests.Refile;
using Xunit;

namespace JobManager.Tests.NxData
{
    /// <summary>
    /// The sub-actions that take each part's metadata from the mapping list workbook (TestData/MappingList.xlsx, made
    /// with LibreOffice from MappingList.fods: sheet Parts with bracket.prt 4711/A, housing.prt 4712/B and cover.prt
    /// CV-300/A of type C_Item, sheet Drawings with bracket_dwg.prt), on the site's Teamcenter database.
    /// </summary>
    [Collection("CmdTools")]
    public class NxMappingListTests
    {
        static string MappingList_DPNE => Path.Combine(RefileJob.TestsFolder_DP("NxData"), "TestData", "MappingList.xlsx");

        static string[] MappingListArgs(JobFolder job) => new[] { "-MetaDataFromExcel_DPNE", MappingList_DPNE,
            "-MetaDataFromXML_DPNE", job.File_DPNE("MappingList.xml") };

        /// <summary>
        /// NxToTc_tcin_import: the clone log names each part with the item, revision, type and owner of its row in the
        /// mapping list; NX's tcin_import (stand-in) imports it into Teamcenter, and the check afterwards finds each item
        /// revision with its master dataset.
        /// </summary>
        [Fact]
        public void NxToTcTcinImportImportsThePartsUnderTheItemsOfTheMappingList()
        {
            using (var job = new JobFolder())
            {
                var db = NxDataProcessingTests.NativePartsJob(job, new[] { "cover" }, new[] { "housing" });

                Assert.Equal(0, NxDataProcessingTests.RunWithTcDb(job, db, new[] { "-SubAction", "NxToTc_tcin_import",
                    "-ShellExecProg_DPNE", RefileJob.Stub_DPNE("NxTcinImport", "tcin_import.exe"), "-u", "infodba", "-g", "dba" }
                    .Concat(MappingListArgs(job)).ToArray()));

                Assert.True(File.Exists(job.File_DPNE("MappingList.xml")));
                Assert.Contains("Clone_Name: @DB/CV-300/A", File.ReadAllText(job.File_DPNE(Path.Combine("JobTemp", "ImportProcess.clone"))));
                Assert.Equal("solid cover", File.ReadAllText(job.File_DPNE(Path.Combine("TcDb", "CV-300_A.prt"))).Trim());
                foreach (var part in new[] { "cover", "housing" })
                {
                    var imported = NxDataProcessingTests.Sections(job, part);
                    Assert.True(imported.ResSecGet("Nx2Tc.Imp").ResOk);
                    Assert.Equal("0", imported.ResSecGet("Nx2Tc.Res").ResCode);
                    Assert.Equal("OK", imported.ResSecGet("Nx2Tc.Res").ResMsg);
                }
                // C_Item is Teamcenter's ES4_E_Design; the row's owner smith (group Engineering) owns the new item
                Assert.Equal("ES4_E_Design smith", NxAttrSyncTests.Query(db, "SELECT w.pobject_type || ' ' || u.puser_id FROM PITEM i " +
                    "JOIN PWORKSPACEOBJECT w ON w.puid = i.puid JOIN PPOM_APPLICATION_OBJECT a ON a.puid = i.puid JOIN PPOM_USER u ON u.puid = a.rowning_useru WHERE i.pitem_id = 'CV-300'"));
                // housing.prt is revision B of the existing item 4712
                Assert.Equal("2", NxAttrSyncTests.Query(db, "SELECT COUNT(*) FROM PITEMREVISION WHERE ritems_tagu = 'i4712'"));
            }
        }

        /// <summary>
        /// AttrSync_Custom02: one record a part of the mapping list goes into the attribute sync input; Teamcenter's data
        /// import (stand-in) writes the names and descriptions, and its log grades each part: SUCCESS, or a record that
        /// failed (420: revision B of 4712 is not in Teamcenter); a part not in the list has no metadata (11).
        /// </summary>
        [Fact]
        public void AttrSyncCustom02SyncsTheMappingListsAttributesAndGradesThePartsByTheImportLog()
        {
            using (var job = new JobFolder())
            {
                var db = NxDataProcessingTests.NativePartsJob(job, new[] { "bracket" }, new[] { "housing" }, new[] { "spring" });

                Assert.Equal(0, NxDataProcessingTests.RunWithTcDb(job, db, new[] { "-SubAction", "AttrSync_Custom02",
                    "-ShellExecProg_AttrSync_DPNE", RefileJob.Stub_DPNE("TcpbDataImport", "tcpb_data_import.exe"), "-u", "infodba", "-p", "infodba",
                    "-AttrSyncDryRun", "False" }.Concat(MappingListArgs(job)).ToArray()));

                Assert.True(NxDataProcessingTests.Sections(job, "bracket").ResSecGet("AttrSync").ResOk);
                Assert.Equal("Bracket welded", NxAttrSyncTests.Query(db, "SELECT pobject_name FROM PWORKSPACEOBJECT WHERE puid = 'i4711'"));
                Assert.Equal("first issue", NxAttrSyncTests.Query(db, "SELECT pobject_desc FROM PWORKSPACEOBJECT WHERE puid = 'ir4711A'"));
                Assert.Equal("420", NxDataProcessingTests.Sections(job, "housing").ResSecGet("AttrSync").ResCode);
                Assert.Equal("Housing", NxAttrSyncTests.Query(db, "SELECT pobject_name FROM PWORKSPACEOBJECT WHERE puid = 'i4712'"));
                var notListed = NxDataProcessingTests.Sections(job, "spring");
                Assert.Equal("11", notListed.ResSecGet("MetaData").ResCode);
                Assert.False(notListed.ResSecGet("AttrSync").ResOk);
            }
        }

        /// <summary>
        /// A character outside the allowed set that no replace condition names becomes a '?' in the cell's text.
        /// </summary>
        [Fact]
        public void ACellsCharacterOutsideTheAllowedSetBecomesAQuestionMark()
        {
            var workbook = new Infragistics.Documents.Excel.Workbook(Infragistics.Documents.Excel.WorkbookFormat.Excel2007);
            var row = workbook.Worksheets.Add("Parts").Rows[1];
            row.Cells[0].Value = "Plate\u00a4 4\u00a4";

            Assert.Equal("Plate? 4?", JobManager.CmdTools.AttributeMappingList.ReadValueFromExcelCell(row, 0));
        }

        /// <summary>
        /// AttrSync_Custom02 on a mapping list (its XML, as newer than the workbook) whose row for bracket.prt refers to
        /// a part that has no row: bracket has no metadata (11), and the other part is still synced and graded.
        /// </summary>
        [Fact]
        public void AttrSyncCustom02GivesAPartWhoseReferencedPartHasNoRowNoMetaDataAndGradesTheOthers()
        {
            using (var job = new JobFolder())
            {
                var db = NxDataProcessingTests.NativePartsJob(job, new[] { "bracket" }, new[] { "housing" });
                new VALSALOR.Tools.JF_ObjectSerialization_cls().WriteToXML_DPNE(new System.Collections.Generic.List<JobManager.CmdTools.UG_Import_cls>
                {
                    new JobManager.CmdTools.UG_Import_cls { Filename = "bracket.prt", ItemID = "4711", Revision = "A", ref_prt = "frame.prt" },
                    new JobManager.CmdTools.UG_Import_cls { Filename = "housing.prt", ItemID = "4712", Revision = "B" },
                }, job.File_DPNE("MappingList.xml"), System.Text.Encoding.Unicode);
                File.SetLastWriteTime(job.File_DPNE("MappingList.xml"), File.GetLastWriteTime(MappingList_DPNE).AddMinutes(1));

                Assert.Equal(0, NxDataProcessingTests.RunWithTcDb(job, db, new[] { "-SubAction", "AttrSync_Custom02",
                    "-ShellExecProg_AttrSync_DPNE", RefileJob.Stub_DPNE("TcpbDataImport", "tcpb_data_import.exe"), "-u", "infodba", "-p", "infodba",
                    "-AttrSyncDryRun", "False" }.Concat(MappingListArgs(job)).ToArray()));

                Assert.Equal("11", NxDataProcessingTests.Sections(job, "bracket").ResSecGet("MetaData").ResCode);
                Assert.Equal("420", NxDataProcessingTests.Sections(job, "housing").ResSecGet("AttrSync").ResCode);
            }
        }
    }
}
