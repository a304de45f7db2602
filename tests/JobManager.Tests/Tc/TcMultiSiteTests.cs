/*
 * Runs TcMultiSite_2012_02's DataShare, DataSync and CustomPurge sub-actions through JobFolder.Run
 * and checks each object's result code, message, warning flag and link in JobData2Result_xml. The
 * DataShare tests share one helper that points the data_share stub at the job's TcDb and at an
 * idsm folder through TCSTUB_ environment variables. The helper runs the tool with that same
 * folder as -ImportLogsDir_DP and clears the variables afterwards. Each test first changes the
 * database or the volume to make one item fail. DataSync and CustomPurge need no stub: the test
 * writes the report or purge log that the tool reads.
 */
using System;
using System.IO;
using JobManager.Tests.CmdTools;
using VALSALOR.PlmJobManager.JobServer;
using Xunit;
using JobManager.Tests.Refile;

namespace JobManager.Tests.Tc
{
    /// <summary>
    /// TcMultiSite's data share through the program's start: the stand-in of Multi-Site's data_share (stubs/TcDataShare)
    /// sends the job's items from the site's database and writes the report, the export log and the importing site's
    /// log, which the tool then compares.
    /// </summary>
    [Collection("CmdTools")]
    public class TcMultiSiteTests
    {
        /// <summary>
        /// Sets the stub's environment, runs the data share and returns the result package. The
        /// exit-code check sits inside try so a failed run still clears the variables in finally,
        /// since all test classes share the process environment.
        /// </summary>
        private static JobDataObjectsPackage_cls DataShare(JobFolder job, TcDb db)
        {
            Environment.SetEnvironmentVariable("TCSTUB_DB_PROVIDER", TcDb.Provider);
            Environment.SetEnvironmentVariable("TCSTUB_DB_CONNECTION", "Data Source=" + db.Db_DPNE);
            // TCSTUB_IDSM_LOG_DP and -ImportLogsDir_DP name the same idsm folder, so the log the
            // stub writes as the importing site is where the tool looks for it.
            Environment.SetEnvironmentVariable("TCSTUB_IDSM_LOG_DP", job.File_DPNE("idsm"));
            try
            {
                var controller = job.Run("-Action", "TcMultiSite_2012_02", "-SubAction", "DataShare", "-ClassOutType", "I",
                    "-ShellExecProg_DPNE", RefileJob.Stub_DPNE("TcDataShare", "data_share.exe"), "-ShellExecArguments", "-f=send -site=tc83",
                    "-ShellMaxDurationSEC", "60", "-u", "infodba", "-p", "secret", "-g", "dba",
                    "-JobTemp_DP", job.File_DPNE("temp"), "-ImportLogsDir_DP", job.File_DPNE("idsm"));
                Assert.Equal(0, controller.ExitCode);
            }
            finally
            {
                Environment.SetEnvironmentVariable("TCSTUB_DB_PROVIDER", null);
                Environment.SetEnvironmentVariable("TCSTUB_DB_CONNECTION", null);
                Environment.SetEnvironmentVariable("TCSTUB_IDSM_LOG_DP", null);
            }
            return job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
        }

        [Fact]
        public void DataShareSendsTheItemsAndComparesTheExportWithTheImportLog()
        {
            using (var job = new JobFolder())
            {
                var result = DataShare(job, new TcDb(job));

                foreach (string cli in new[] { "@DB/4711", "@DB/4712" })
                {
                    var item = job.Object(result, cli).ProcessData_Obj;
                    Assert.Equal("0", item.ProcessResultCode);
                    // Every bracketed step reports OK for both items, and no warning is set.
                    Assert.Equal("[InpFile:OK][DataShare:OK][ResFile:OK][Syslog:OK][Log:OK]", item.ProcessResultMsg);
                    Assert.False(item.ProcessResultHasWarning);
                }
                // The importing site's log is moved beside the export log.
                Assert.Empty(Directory.GetFiles(job.File_DPNE("idsm")));
                Assert.Single(Directory.GetFiles(job.File_DPNE(Path.Combine("temp", "UsersNotMapped")), "idsm_*.log"));
            }
        }

        [Fact]
        public void AnObjectMissingFromTheImportLogGivesTheWarningAndTheListOfMissingObjects()
        {
            using (var job = new JobFolder())
            {
                var db = new TcDb(job);
                // The part file of 4712/A is gone from the volume: its dataset is exported, but the importing site cannot take it.
                File.Delete(Path.Combine(job.File_DPNE("vol1"), "smith_c3d4", "4712_a_0000.prt"));

                var result = DataShare(job, db);

                foreach (string cli in new[] { "@DB/4711", "@DB/4712" })
                {
                    var item = job.Object(result, cli).ProcessData_Obj;
                    // Both items get the Log warning, not only 4712. Their link points at
                    // missing_objects_at_import.log under temp, which names only the dataset
                    // ds4712A.
                    Assert.Equal("[InpFile:OK][DataShare:OK][ResFile:OK][Syslog:OK][Log:WRN:Not all objects were imported (look at JobLink)]", item.ProcessResultMsg);
                    Assert.True(item.ProcessResultHasWarning);
                    Assert.Equal(Path.Combine("#JobLog_lnk#", "temp", "missing_objects_at_import.log"), item.ProcessResultLink);
                }
                Assert.Equal("ds4712A(DatasetImpl) not in import log", File.ReadAllText(job.File_DPNE(Path.Combine("temp", "missing_objects_at_import.log"))).Trim());
            }
        }

        [Fact]
        public void AnItemTheSiteDoesNotHoldGetsTheReportsErrorAndIsNotInTheImportLog()
        {
            using (var job = new JobFolder())
            {
                var db = new TcDb(job);
                // With 4712 gone from PITEM, its ResFile step fails with NOT:FOUND, the import log
                // lacks it and its code is 2, while 4711 stays fully OK.
                db.Execute("DELETE FROM PITEM WHERE pitem_id = '4712'");

                var result = DataShare(job, db);

                Assert.Equal("[InpFile:OK][DataShare:OK][ResFile:OK][Syslog:OK][Log:OK]", job.Object(result, "@DB/4711").ProcessData_Obj.ProcessResultMsg);
                var missing = job.Object(result, "@DB/4712").ProcessData_Obj;
                Assert.Equal("2", missing.ProcessResultCode);
                Assert.Equal("[InpFile:OK][DataShare:OK][ResFile:ERR:NOT:FOUND:FAILED][Syslog:OK][Log:WRN: Item ID is not listed in import log!]", missing.ProcessResultMsg);
                Assert.True(missing.ProcessResultHasWarning);
            }
        }

        [Fact]
        public void DataSyncReportGivesEachItemItsLineOrNotListed()
        {
            using (var job = new JobFolder())
            {
                string report = job.File_DPNE("data_sync_report.txt");
                // Each line puts the item id in a 125-character field so the message starts at
                // index 125; 4711's message is a plain object line, while 4712's begins with
                // ERROR.
                File.WriteAllLines(report, new[]
                {
                    "4711".PadRight(125) + "Item (Item)",
                    "4712".PadRight(125) + "ERROR: site tc83 not reachable",
                });

                job.Run("-Action", "TcMultiSite_2012_02", "-SubAction", "DataSync", "-DataSync_Report_DPNE", report);

                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                // 4711 is looked up as the revision @DB/4711/A and 4712 as the item @DB/4712; each
                // result message quotes the id and the message text from its report line.
                var synced = job.Object(result, "@DB/4711/A").ProcessData_Obj;
                Assert.Equal("0", synced.ProcessResultCode);
                Assert.Equal("DataSync.OK: Obj:[4711] Msg:[Item (Item)]", synced.ProcessResultMsg);
                var failed = job.Object(result, "@DB/4712").ProcessData_Obj;
                Assert.Equal("2", failed.ProcessResultCode);
                Assert.Equal("Sync.Err: Obj:[4712] Msg:[ERROR: site tc83 not reachable]", failed.ProcessResultMsg);
            }
        }

        [Fact]
        public void PurgeLogMarksThePurgedRevisionsAndTheOthersAsNotListed()
        {
            using (var job = new JobFolder())
            {
                string log = job.File_DPNE("purge.log");
                // The line names ItemId 4711 and RevId A; 4712/A is not named, so it gets code 1
                // and a message naming the log file.
                File.WriteAllLines(log, new[] { "2026/12/13 10:00:00 ItemId [4711] RevId [A] Name [4711] purged" });

                job.Run("-Action", "TcMultiSite_2012_02", "-SubAction", "CustomPurge", "-Purge_Log_DPNE", log);

                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                Assert.Equal("Purge.OK", job.Object(result, "@DB/4711/A").ProcessData_Obj.ProcessResultMsg);
                var other = job.Object(result, "@DB/4712/A").ProcessData_Obj;
                Assert.Equal("1", other.ProcessResultCode);
                Assert.Equal("Err:Object not listed in:purge.log", other.ProcessResultMsg);
            }
        }
    }
}
