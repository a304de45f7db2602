using System.IO;
using System.Linq;
using JobManager.Tests.CmdTools;
using VALSALOR.PlmJobManager.JobServer;
using Xunit;

namespace JobManager.Tests.Tc
{
    /// <summary>
    /// TcExtractData's I_IR_BOM_DS extract from the site's database (SQLite through DbProviderFactories) and
    /// TcMultiSite's comparison of the pre and post extracts, through the program's start.
    /// </summary>
    [Collection("CmdTools")]
    public class TcExtractCompareTests
    {
        private static int Extract(JobFolder job, string prePost)
        {
            return TcDb.RunProgram(job, "-Action", "TcExtractData_2013_10", "-SubAction", "I_IR_BOM_DS_extract",
                "-TcSQL_DP", TcDb.Sql_DP, "-JobMgrDataOrg_Root_DP", job.File_DPNE("DataOrg"), "-extract_PrePost", prePost);
        }

        private static ObjectData_cls Compare(JobFolder job, params string[] options)
        {
            var controller = job.Run(new[] { "-Action", "TcMultiSite_2012_02", "-SubAction", "I_IR_BOM_DS_eval", "-ClassOutType", "I",
                "-JobMgrDataOrg_Root_DP", job.File_DPNE("DataOrg") }.Concat(options).ToArray());
            Assert.Equal(0, controller.ExitCode);
            return job.Object(job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml), "@DB/4711");
        }

        /// <summary>A file of the item 4711 in the job's data organisation (named after the item's CLI name @DB/4711).</summary>
        private static string DataOrgFile(JobFolder job, string name)
        {
            return Directory.GetFiles(job.File_DPNE("DataOrg"), "I_IR_BOM_DS_Info__DB_4711_" + name, SearchOption.AllDirectories).Single();
        }

        [Fact]
        public void TheExtractWritesItemRevisionsDatasetsAndNamedRefsOfTheSiteDatabase()
        {
            using (var job = new JobFolder())
            {
                new TcDb(job);

                Assert.Equal(0, Extract(job, "pre"));

                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                Assert.Equal("0", job.Object(result, "@DB/4711/A").ProcessData_Obj.ProcessResultCode);
                var info = I_IR_BOM_DS_Info_cls.ReadFromXml(DataOrgFile(job, "1-Pre.xml"));
                Assert.Equal("Bracket", info.ItemName);
                Assert.Equal("infodba", info.ItemCreationUser);
                Assert.Equal(new System.DateTime(2014, 3, 10, 8, 15, 0), info.ItemCreationDate);
                var revision = info.ItemRevInfos.Single();
                Assert.Equal("4711/A", revision.ItemRevID);
                var dataset = revision.DatasetInfos.Single();
                Assert.Equal("UGMASTER", dataset.DatasetType);
                Assert.Equal("IMAN_specification", dataset.DatasetRelation);
                var namedRef = dataset.NamedRefInfos.Single();
                Assert.Equal("4711-a.prt", namedRef.NamedRefFileName_NE);
                Assert.Equal(job.File_DPNE(Path.Combine("vol1", "smith_a1b2", "4711_a_0000.prt")), namedRef.NamedRefFileName_DPNE);
                Assert.Matches("^([0-9A-F]{2}-){19}[0-9A-F]{2}$", namedRef.NamedRefFileHashCode);
            }
        }

        [Fact]
        public void ASecondExtractInTheSameProcessStillReadsTheSiteDatabase()
        {
            using (var job = new JobFolder())
            {
                new TcDb(job);
                foreach (string prePost in new[] { "pre", "post" })
                {
                    job.Run("-Action", "TcExtractData_2013_10", "-SubAction", "I_IR_BOM_DS_extract",
                        "-TcSQL_DP", TcDb.Sql_DP, "-JobMgrDataOrg_Root_DP", job.File_DPNE("DataOrg"), "-extract_PrePost", prePost);
                }

                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                Assert.Equal("0", job.Object(result, "@DB/4711/A").ProcessData_Obj.ProcessResultCode);
            }
        }

        [Fact]
        public void ABomTheSitesQueryCannotReadFailsTheItemsResult()
        {
            using (var job = new JobFolder())
            {
                var db = new TcDb(job);
                // 4711/A has a precise BOM of one line, 4712/A; the site's BOM query lacks the column of the line's occurrence.
                db.Execute("INSERT INTO PPSBOMVIEWREVISION VALUES ('bvr4711A', 'bv4711', 1, '2014-03-12 10:00:00')");
                db.Execute("INSERT INTO PSTRUCTURE_REVISIONS VALUES ('ir4711A', 'bvr4711A')");
                db.Execute("INSERT INTO PPSOCCURRENCE VALUES ('o4711A_1', 'bvr4711A', 'ir4712A', '10', 1, NULL)");
                string sql_DP = job.File_DPNE("TcSQL");
                Directory.CreateDirectory(sql_DP);
                foreach (string file in Directory.GetFiles(TcDb.Sql_DP))
                {
                    File.Copy(file, Path.Combine(sql_DP, Path.GetFileName(file)));
                }
                string precise = Path.Combine(sql_DP, "BOM_Extract_Precise.sql");
                File.WriteAllText(precise, File.ReadAllText(precise).Replace("o.puid AS BOML_OcN_ptt_puid, ", ""));

                TcDb.RunProgram(job, "-Action", "TcExtractData_2013_10", "-SubAction", "I_IR_BOM_DS_extract",
                    "-TcSQL_DP", sql_DP, "-JobMgrDataOrg_Root_DP", job.File_DPNE("DataOrg"), "-extract_PrePost", "pre");

                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                Assert.Equal("202", job.Object(result, "@DB/4711/A").ProcessData_Obj.ProcessResultCode);
                Assert.Equal("0", job.Object(result, "@DB/4712/A").ProcessData_Obj.ProcessResultCode);
            }
        }

        [Fact]
        public void EqualExtractsCompareOk()
        {
            using (var job = new JobFolder())
            {
                new TcDb(job);
                Extract(job, "pre");
                Extract(job, "post");

                var item = Compare(job);

                Assert.Equal("0", item.ProcessData_Obj.ProcessResultCode);
                Assert.Equal(DataOrgFile(job, "3-PrePost_compare.log"), item.ProcessData_Obj.ProcessResultLink);
            }
        }

        [Fact]
        public void DifferentExtractsGiveTheSectionsCodesAndLogTheDifferences()
        {
            using (var job = new JobFolder())
            {
                var db = new TcDb(job);
                Extract(job, "pre");
                // On the post site the item was renamed, its dataset changed group and its part file changed.
                db.Execute("UPDATE PWORKSPACEOBJECT SET pobject_name = 'Bracket, left' WHERE puid = 'i4711'");
                db.Execute("UPDATE PPOM_APPLICATION_OBJECT SET rowning_groupu = 'g_dba' WHERE puid = 'ds4711A'");
                db.FileWrite("smith_a1b2/4711_a_0000.prt", "part 4711/A, changed");
                Extract(job, "post");

                var item = Compare(job);

                Assert.Equal("200,500,600", item.ProcessData_Obj.ProcessResultCode);
                string log = File.ReadAllText(DataOrgFile(job, "3-PrePost_compare.log"));
                Assert.Contains("Bracket, left", log);
                Assert.Contains("Engineering", log);
            }
        }

        [Fact]
        public void AMissingExtractIsReportedWithCode10()
        {
            using (var job = new JobFolder())
            {
                new TcDb(job);
                Extract(job, "pre");

                var item = Compare(job);

                Assert.Equal("10", item.ProcessData_Obj.ProcessResultCode);
                Assert.Contains("(post [", item.ProcessData_Obj.ProcessResultMsg);
            }
        }

        [Fact]
        public void AMissingPreFileGivesTheFileSizeDifferenceToThePostFile()
        {
            using (var job = new JobFolder())
            {
                var db = new TcDb(job);
                Extract(job, "pre");
                // On the post site the dataset holds a new file; the pre file is gone.
                db.Execute("UPDATE PIMANFILE SET pfile_name = '4711_a_0001.prt' WHERE puid = 'f4711A'");
                db.FileWrite("smith_a1b2/4711_a_0001.prt", "part 4711/A");
                Extract(job, "post");
                File.Delete(job.File_DPNE(Path.Combine("vol1", "smith_a1b2", "4711_a_0000.prt")));

                var item = Compare(job, "-CheckNamedRefFileSize", "True");

                Assert.Equal("600", item.ProcessData_Obj.ProcessResultCode);
                Assert.Contains("[Section:File Size]", File.ReadAllText(DataOrgFile(job, "3-PrePost_compare.log")));
            }
        }
    }
}
