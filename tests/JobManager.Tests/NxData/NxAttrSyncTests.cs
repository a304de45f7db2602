using System;
using System.Data.Common;
using System.IO;
using System.Linq;
using Infragistics.Documents.Excel;
using JobManager.Tests.CmdTools;
using JobManager.Tests.Refile;
using JobManager.Tests.Tc;
using JobManagerResultSections;
using VALSALOR.PlmJobManager.JobServer;
using Xunit;

namespace JobManager.Tests.NxData
{
    [Collection("CmdTools")]
    public class NxAttrSyncTests
    {
        internal static string Query(TcDb db, string sql)
        {
            using (var connection = DbProviderFactories.GetFactory(TcDb.Provider).CreateConnection())
            {
                connection.ConnectionString = "Data Source=" + db.Db_DPNE;
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    return Convert.ToString(command.ExecuteScalar());
                }
            }
        }

        /// <summary>
        /// The job: the site's Teamcenter database and three native parts, 4711 with metadata revision 01 (A), 4712 with
        /// revision 02 (B, which Teamcenter does not have) and 4713 without metadata; the material mapping list.
        /// </summary>
        static TcDb PartsJob(JobFolder job)
        {
            var db = new TcDb(job);
            var package = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData1ToProcess_xml);
            package.ObjectDataSet_Obj.Clear();
            foreach (var part in new[] { new[] { "4711", "01" }, new[] { "4712", "02" }, new[] { "4713", null } })
            {
                string file = job.File_DPNE(Path.Combine("Parts", part[0] + ".prt"));
                NxDataProcessingTests.Write(file, "solid " + part[0]);
                if (part[1] != null)
                {
                    NxDataProcessingTests.WriteMetaData(job.File_DPNE(Path.Combine("Parts", part[0] + ".xml")), part[0], part[1]);
                }
                package.AddObjectTry(new ObjectData_cls
                {
                    ObjectFromSiteID = "tc10", ObjectCliName = "@FS/" + part[0] + ".prt", ObjectClass = "DS", ObjectType = "UGMASTER",
                    ObjectName = part[0], ObjectPuid = "fs_" + part[0], ObjectFs_DPNE = file, ObjectFs_NE = part[0] + ".prt", ObjectUgMaster_Type = "SP"
                });
            }
            package.WriteToXml(job.Root_DP, JobDataObjectsPackage_cls.JobDataXmlFileType.JobData1ToProcess_xml);
            var materials = new Workbook(WorkbookFormat.Excel2007);
            materials.Worksheets.Add("Materials").Rows[0].Cells[0].Value = "S235";
            materials.Worksheets[0].Rows[0].Cells[1].Value = "S235JR";
            materials.Save(job.File_DPNE("Materials.xlsx"));
            return db;
        }

        /// <summary>Runs AttrSync_Custom01 with the data import stand-in on the site's database.</summary>
        static int Run(JobFolder job, TcDb db, params string[] args)
        {
            Environment.SetEnvironmentVariable("TCSTUB_DB_PROVIDER", TcDb.Provider);
            Environment.SetEnvironmentVariable("TCSTUB_DB_CONNECTION", "Data Source=" + db.Db_DPNE);
            try
            {
                return TcDb.RunProgram(job, new[] { "-Action", "NxDataProcessing_2013_09", "-SubAction", "AttrSync_Custom01",
                    "-JobTemp_DP", job.File_DPNE("JobTemp"), "-TcSQL_DP", TcDb.Sql_DP, "-MappingList_DPNE", job.File_DPNE("Materials.xlsx"),
                    "-ShellExecProg_AttrSync_DPNE", RefileJob.Stub_DPNE("TcpbDataImport", "tcpb_data_import.exe"), "-u", "infodba",
                    "-AttrSyncDryRun", "False" }.Concat(args).ToArray());
            }
            finally
            {
                Environment.SetEnvironmentVariable("TCSTUB_DB_PROVIDER", null);
                Environment.SetEnvironmentVariable("TCSTUB_DB_CONNECTION", null);
            }
        }

        static ResultSecs_cls Sections(JobFolder job, string part)
        {
            return job.Object(job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml), "@FS/" + part + ".prt").ProcessData_Obj.ResGroups.Default;
        }

        /// <summary>
        /// AttrSync_Custom01: each part's metadata gives its Teamcenter item and revision; a part whose item the site's
        /// database has goes into the attribute sync input (one without metadata does not, and the run goes on),
        /// Teamcenter's data import (stand-in) writes the attributes and the release status, and its log grades each
        /// part: SUCCESS or a record that failed (420).
        /// </summary>
        [Fact]
        public void AttrSyncCustom01SyncsThePartsWhoseItemIsInTeamcenterAndGradesThemByTheImportLog()
        {
            using (var job = new JobFolder())
            {
                var db = PartsJob(job);

                Assert.Equal(0, Run(job, db, "-p", "infodba", "-SetReleaseStateCheck", "ON", "-ReleaseStatus", "Released"));

                var synced = Sections(job, "4711");
                Assert.True(synced.ResSecGet("AttrSync").ResOk);
                Assert.True(synced.ResSecGet("RelStatus").ResOk);
                Assert.Equal("part 4711", Query(db, "SELECT pobject_desc FROM PWORKSPACEOBJECT WHERE puid = 'i4711'"));
                Assert.Equal("Released", Query(db, "SELECT s.pname FROM PRELEASE_STATUS_LIST l JOIN PRELEASESTATUS s ON s.puid = l.pvalu_0 WHERE l.puid = 'ds4711A'"));
                // metadata revision 02 is B, which Teamcenter does not have
                Assert.Equal("420", Sections(job, "4712").ResSecGet("AttrSync").ResCode);
                Assert.Equal("", Query(db, "SELECT pobject_desc FROM PWORKSPACEOBJECT WHERE puid = 'i4712'"));
                // no metadata beside the part: no record in the input
                var noMetaData = Sections(job, "4713");
                Assert.Equal("11", noMetaData.ResSecGet("MetaData").ResCode);
                Assert.False(noMetaData.ResSecGet("AttrSync").ResOk);
            }
        }

        /// <summary>
        /// The data import refuses to run (no password) and writes no log: no part counts as synced.
        /// </summary>
        [Fact]
        public void AttrSyncCustom01WithoutTheImportLogSyncsNoPart()
        {
            using (var job = new JobFolder())
            {
                var db = PartsJob(job);

                Assert.Equal(0, Run(job, db));

                Assert.False(File.Exists(job.File_DPNE(Path.Combine("JobTemp", "02-AttributeSync.log"))));
                Assert.True(Sections(job, "4711").ResSecGet("MetaData").ResOk);
                Assert.False(Sections(job, "4711").ResSecGet("AttrSync").ResOk);
                Assert.Equal("", Query(db, "SELECT pobject_desc FROM PWORKSPACEOBJECT WHERE puid = 'i4711'"));
            }
        }

        /// <summary>
        /// Release status of an item with two revisions (4712: A, and B of the part's metadata): each revision's dataset
        /// is released under its own revision.
        /// </summary>
        [Fact]
        public void AttrSyncCustom01ReleasesTheDatasetOfEachRevisionUnderItsOwnRevision()
        {
            using (var job = new JobFolder())
            {
                var db = PartsJob(job);
                Query(db, "INSERT INTO PITEMREVISION VALUES ('ir4712B', 'i4712', 'B')");
                Query(db, "INSERT INTO PDATASET VALUES ('ds4712B', 'a4712B')");
                Query(db, "INSERT INTO PWORKSPACEOBJECT VALUES ('ir4712B', 'Housing', '', 'ItemRevision'), ('ds4712B', '4712-B', 'master part', 'UGMASTER')");
                Query(db, "INSERT INTO PPOM_APPLICATION_OBJECT VALUES ('ir4712B', '2016-02-01 09:00:00', '2016-02-01 09:30:00', 'u_smith', 'g_eng', 'u_smith'), " +
                    "('ds4712B', '2016-02-01 09:01:00', '2016-02-01 09:30:00', 'u_smith', 'g_eng', 'u_smith')");
                Query(db, "INSERT INTO PIMANRELATION VALUES ('r4712B', 'ir4712B', 'ds4712B', 't_spec')");
                Query(db, "INSERT INTO PREVISIONS VALUES ('a4712B', 0, 'ds4712B')");

                Assert.Equal(0, Run(job, db, "-p", "infodba", "-SetReleaseStateCheck", "ON", "-ReleaseStatus", "Released"));

                Assert.Equal("Released", Query(db, "SELECT s.pname FROM PRELEASE_STATUS_LIST l JOIN PRELEASESTATUS s ON s.puid = l.pvalu_0 WHERE l.puid = 'ds4712A'"));
                Assert.Equal("Released", Query(db, "SELECT s.pname FROM PRELEASE_STATUS_LIST l JOIN PRELEASESTATUS s ON s.puid = l.pvalu_0 WHERE l.puid = 'ds4712B'"));
            }
        }
    }
}
