/*
 * Tests the syslog performance parser action end to end and its line parsers on their own. The
 * end-to-end tests copy test data into a JobFolder and run a sub-action (ViaNxSyslog, ViaNxCB or
 * ViaCustomProg) through job.Run. They then check the CSV import file, the result command file,
 * and each object's code and extended data in the result package. The unit tests pass single lines
 * to SyslogLineParsers.ParseLine, or a list of lines through Main_cls's FilterLines,
 * SplitLinesByMeasures and GetMeasureResults. They read back which MeasureResult fields were
 * filled through Filled. Tests that depend on the culture set it on the thread and restore it in
 * finally.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using JobManager.CmdTools.PLMPerfSyslogParser_2012_01;
using JobManager.Tests.CmdTools;
using VALSALOR.PlmJobManager.JobServer;
using Xunit;

namespace JobManager.Tests.Integrations
{
    /// <summary>
    /// PLMPerfSyslogParser_2012_01: NX syslogs into the performance-analysis import file, and its line parsers.
    /// The parsers read the numbers the way the tool's users run it, in a decimal-comma culture (they turn the
    /// syslog's '.' into ','), so these tests run under de-DE.
    /// </summary>
    [Collection("CmdTools")]
    public class PerfSyslogTests
    {
        /// <summary>
        /// Runs the action under de-DE and restores the thread's previous culture even when the
        /// action throws, so later tests on the same thread keep their culture.
        /// </summary>
        static void InGerman(Action action)
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try { action(); }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }

        [Fact]
        public void TwoSyslogsAreAppendedToTheImportFileOfTheConfigAndTheObjectsGetTheFirstMeasure()
        {
            InGerman(() =>
            {
                using (var job = new JobFolder())
                {
                    string data_DP = Stubs.TestData_DP("PerfSyslog");
                    foreach (var name in new[] { "ugraf_4711.syslog", "ugraf_4712.syslog", "PLMPerfAnalyseImportConfig.xsd" })
                    {
                        File.Copy(Path.Combine(data_DP, name), job.File_DPNE(name));
                        // The fixed last write time gives every measure row the same date and time
                        // columns, which the expected lines below rely on.
                        File.SetLastWriteTime(job.File_DPNE(name), new DateTime(2026, 3, 2, 10, 15, 0));
                    }
                    // The #JobRoot_DP# placeholder in the config is replaced with the job root, so
                    // the import file is written inside the job folder.
                    File.WriteAllText(job.File_DPNE("PLMPerfAnalyseImportConfig.xml"),
                        File.ReadAllText(Path.Combine(data_DP, "PLMPerfAnalyseImportConfig.xml")).Replace("#JobRoot_DP#", job.Root_DP));

                    // One run per part, each with a mask that matches only that part's syslog.
                    // Both runs append to the same import file.
                    foreach (var part in new[] { "4711", "4712" })
                    {
                        var controller = job.Run("-Action", "PLMPerfSyslogParser_2012_01", "-SubAction", "ViaNxSyslog",
                            "-SyslogFindMask", job.File_DPNE("ugraf_" + part + "*.syslog"),
                            "-ImportConfigXml", job.File_DPNE("PLMPerfAnalyseImportConfig.xml"), "-ImportConfigName", "NX_LoadPart",
                            "-ReturnResultCmdFile", job.File_DPNE("PerfResult.cmd"), "-TotalReal_SendMail_IFGT", "4");
                        Assert.Equal(0, controller.ExitCode);
                    }

                    // The import file name carries the current date in yyyy-MM-dd form, taken from
                    // DateTime.Now.
                    string import_DPNE = Path.Combine(job.Root_DP, "PerfImport", "NxLoad_" + DateTime.Now.ToString("yyyy-MM-dd") + ".csv");
                    // The first syslog yields measures 1 and 2, and the second yields measure 1,
                    // since numbering starts again for each run. Measure 2 and the second run's
                    // measure have no PDI or SQL line, so those columns stay empty. Numbers are
                    // written with a decimal comma.
                    Assert.Equal(new[]
                    {
                        "MessungNr;Datum;Zeit;Users;CpuTOTALReal;LoadUpdCpuReal;LoadUpdCpu;CpuUGMGRReal;CpuPDIReal;CpuSQLReal",
                        "1;02.03.2026;10:15:00;-1;4,8;3,4;1,2;1,1;0,6;0,35",
                        "2;02.03.2026;10:15:00;-1;2,5;2,05;0,8;0,9;;",
                        "1;02.03.2026;10:15:00;-1;3,25;2,1;0,95;0,7;;",
                    }, File.ReadAllLines(import_DPNE));

                    var result = File.ReadAllLines(job.File_DPNE("PerfResult.cmd"));
                    // The file holds the figures of the last run, whose only measure has a total
                    // of 3,25. That value is not above the threshold 4 given by
                    // -TotalReal_SendMail_IFGT, so the mail flag is false.
                    Assert.Contains("set PLMPerf_TotalRealMax=3,25", result);
                    Assert.Contains("set PLMPerf_TotalReal_SendMail_IFGT=false", result);

                    // @DB/4711 collects one PDMPerf block per run, holding that run's first
                    // measure: 4,8 from the first run, then 3,25 from the second.
                    var item = job.Object(job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml), "@DB/4711");
                    Assert.Equal("0", item.ProcessData_Obj.ProcessResultCode);
                    Assert.Equal("PDMPerf:[4,8;3,4;1,2;1,1;0,6;0,35]PDMPerf:[3,25;2,1;0,95;0,7;;]", item.ProcessData_Obj.ProcessResultExtendedData);
                }
            });
        }

        [Fact]
        public void AMissingSyslogSetsCode1OnEveryObject()
        {
            using (var job = new JobFolder())
            {
                // No file matches the mask, so the run exits 1 and every object of the package
                // gets code 1.
                var controller = job.Run("-Action", "PLMPerfSyslogParser_2012_01", "-SubAction", "ViaNxSyslog",
                    "-SyslogFindMask", job.File_DPNE("ugraf_*.syslog"));

                Assert.Equal(1, controller.ExitCode);
                Assert.Equal(1, controller.Result.ResultCode);
                var package = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                Assert.All(package.ObjectDataSet_Obj.Values, o => Assert.Equal("1", o.ProcessData_Obj.ProcessResultCode));
            }
        }

        [Fact]
        public void ViaNxCBWritesTheDurationsOfTheCheckBoxRunOfEachMatchingObjectToThePDMPerfFile()
        {
            using (var job = new JobFolder())
            {
                string data_DP = Stubs.TestData_DP("PerfNxCB");
                // The CheckBox result XML goes into the NxCheckBox subfolder, and the extraction
                // result CSV, passed as -CBPara_result, goes into the job root.
                Directory.CreateDirectory(job.File_DPNE("NxCheckBox"));
                File.Copy(Path.Combine(data_DP, "NXCB_4711_A.xml"), job.File_DPNE("NxCheckBox/NXCB_4711_A.xml"));
                File.Copy(Path.Combine(data_DP, "CBExtract_Result.csv"), job.File_DPNE("CBExtract_Result.csv"));

                // -PDMPerfFile_DPNE keeps the #JobRoot_DP# placeholder, and the file read below
                // shows it resolved to the job root.
                var controller = job.Run("-Action", "PLMPerfSyslogParser_2012_01", "-SubAction", "ViaNxCB",
                    "-CBPara_result", job.File_DPNE("CBExtract_Result.csv"), "-PDMPerfFile_DPNE", "#JobRoot_DP#/PDMPerf.csv");

                Assert.Equal(0, controller.ExitCode);
                // load 10:00:05-10:00:17, run 10:00:00-10:00:45; the IR and its UGMASTER dataset match @DB/4711/A
                Assert.Equal(new[]
                {
                    "MessungNr;Datum;Zeit;Users;LoadUpdCpuReal;LoadUpdCpu;TotalReal;UGMGRReal;PDIReal;SQLReal",
                    "1;02.03.2026;10:00:45;-1;12;-1;-1;12;45;40",
                    "2;02.03.2026;10:00:45;-1;40;-1;-1;12;45;40",
                    "1;02.03.2026;10:00:45;-1;12;-1;-1;12;45;40",
                    "2;02.03.2026;10:00:45;-1;40;-1;-1;12;45;40",
                }, File.ReadAllLines(job.File_DPNE("PDMPerf.csv")));
                // @DB/4711/A gets code 0 and its master dataset gets the load, extract and entire
                // seconds, for example 12 for a load from second 5 to 17. @DB/4712/A has no
                // CheckBox data and gets unk-100.
                var package = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                Assert.Equal("0", job.Object(package, "@DB/4711/A").ProcessData_Obj.ProcessResultCode);
                Assert.Equal("PDMPerf:[Load/Extract/Entire:[12/45/40 sec] Users:[-1]]", job.Object(package, "@DB/4711/A/master/4711-A").ProcessData_Obj.ProcessResultExtendedData);
                Assert.Equal("unk-100", job.Object(package, "@DB/4712/A").ProcessData_Obj.ProcessResultCode);
            }
        }

        [Fact]
        public void ViaCustomProgTimesTheProgramForTheFirstObjectIntoTheImportFile()
        {
            using (var job = new JobFolder())
            {
                string data_DP = Stubs.TestData_DP("PerfSyslog");
                File.Copy(Path.Combine(data_DP, "PLMPerfAnalyseImportConfig.xsd"), job.File_DPNE("PLMPerfAnalyseImportConfig.xsd"));
                File.WriteAllText(job.File_DPNE("PLMPerfAnalyseImportConfig.xml"),
                    File.ReadAllText(Path.Combine(data_DP, "PLMPerfAnalyseImportConfig.xml")).Replace("#JobRoot_DP#", job.Root_DP));

                // /bin/sleep 0.5 makes the timed program take at least half a second, so the total
                // in field 4 is expected between 0.5 and 60.
                var controller = job.Run("-Action", "PLMPerfSyslogParser_2012_01", "-SubAction", "ViaCustomProg",
                    "-ImportConfigXml", job.File_DPNE("PLMPerfAnalyseImportConfig.xml"), "-ImportConfigName", "TC_Expand",
                    "-ShellExecProg_DPNE", "/bin/sleep", "-ShellExecArguments", "0.5");

                Assert.Equal(0, controller.ExitCode);
                var lines = File.ReadAllLines(Path.Combine(job.Root_DP, "PerfImport", "TcExpand" + DateTime.Now.ToString("yyyy-MM-dd") + ".csv"));
                // A header and a single measure line, because ViaCustomProg times the program
                // once, for the first object.
                Assert.Equal(2, lines.Length);
                var fields = lines[1].Split(';');
                // Field 0 is the measure number 1, field 1 is the current date in dd.MM.yyyy form,
                // and field 3 is the user count -1.
                Assert.Equal(new[] { "1", DateTime.Now.ToString("dd.MM.yyyy"), "-1" }, new[] { fields[0], fields[1], fields[3] });
                Assert.InRange(double.Parse(fields[4]), 0.5, 60);
                var package = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                Assert.Equal("0", job.Object(package, "@DB/4711").ProcessData_Obj.ProcessResultCode);
            }
        }

        /// <summary>
        /// Each line kind fills only its own fields, and both TOTAL spacings are accepted. The last
        /// three cases fill nothing: a TOTAL line with text between CPU and REAL, a SQL line with a
        /// single space, and a TCIN line with leading spaces. The parsers therefore depend on the
        /// exact column layout.
        /// </summary>
        [Theory]
        [InlineData("Loaded and updated @DB/4711/A, cpu    1.20, real    3.40", "LoadUpdCpu=1,2 LoadUpdCpuReal=3,4")]
        [InlineData("Loaded and displayed @DB/4711/A CPU time:   2.50 secs, Real time:   4.75 secs", "CpuTOTALReal=4,75")]
        [InlineData("TCIN  CPU =    0.45   REAL =    1.10", "CpuUGMGRReal=1,1")]
        [InlineData("PDI   CPU =    0.20   REAL =    0.60", "CpuPDIReal=0,6")]
        [InlineData("SQL            REAL =    0.35", "CpuSQLReal=0,35")]
        [InlineData("TOTAL CPU =    2.10   REAL =    4.80", "CpuTOTALReal=4,8")]
        [InlineData("TOTAL   CPU =    1.90   REAL =    3.25", "CpuTOTALReal=3,25")]
        [InlineData("TOTAL CPU =    2.10 (x) REAL =    4.80", "")]
        [InlineData("SQL REAL =    0.35", "")]
        [InlineData("  TCIN  CPU =    0.45   REAL =    1.10", "")]
        public void EachLineParserFillsItsFieldFromItsOwnLineKind(string line, string expected)
        {
            // Under de-DE, Filled prints the parsed values with a decimal comma, as in the
            // expected strings.
            InGerman(() =>
            {
                var result = new MeasureResult();
                new SyslogLineParsers().ParseLine(line, ref result);
                Assert.Equal(expected, Filled(result));
            });
        }

        [Fact]
        public void TheFirstValueOfABlockStaysAndBlocksWithoutTotalAreDropped()
        {
            InGerman(() =>
            {
                // Main_cls is built with null arguments because only its line-handling methods are
                // called.
                var main = new Main_cls(null, null);
                var parsers = new SyslogLineParsers();
                // FilterLines drops the unrelated line. The remaining lines are then split into
                // blocks by SplitLinesByMeasures, and GetMeasureResults makes results from the
                // blocks.
                var lines = main.FilterLines(new[]
                {
                    "TOTAL CPU =    9.00   REAL =    9.00",
                    "Loaded and updated a, cpu    1.00, real    2.00",
                    "unrelated line",
                    "Loaded and displayed a CPU time:   1.00 secs, Real time:   5.00 secs",
                    "TOTAL CPU =    3.00   REAL =    6.00",
                    "Loaded and updated b, cpu    1.00, real    2.00",
                    "TCIN  CPU =    0.45   REAL =    1.10",
                }, parsers);

                var results = main.GetMeasureResults(main.SplitLinesByMeasures(lines), parsers);

                Assert.Equal(1, results.Count);
                // Trace: the first block yields total 5 from the displayed line, which is kept
                // over the later TOTAL 6, plus LoadUpdCpuReal 2 and LoadUpdCpu 1. The second block
                // has no TOTAL line and is dropped, and the leading TOTAL 9 ends up in no result.
                Assert.Equal("5;2;1;;;", results[0].ToString());
            });
        }

        /// <summary>
        /// Joins each public MeasureResult field that is not null as name=value, in the order
        /// GetFields returns them, separated by spaces. A result with no field set gives an empty
        /// string.
        /// </summary>
        static string Filled(MeasureResult result)
        {
            return string.Join(" ", typeof(MeasureResult).GetFields()
                .Where(f => f.GetValue(result) != null)
                .Select(f => f.Name + "=" + f.GetValue(result)));
        }

        [Fact]
        public void ViaCustomProgMarksTheObjectWhoseProgramFails()
        {
            using (var job = new JobFolder())
            {
                string data_DP = Stubs.TestData_DP("PerfSyslog");
                File.Copy(Path.Combine(data_DP, "PLMPerfAnalyseImportConfig.xsd"), job.File_DPNE("PLMPerfAnalyseImportConfig.xsd"));
                File.WriteAllText(job.File_DPNE("PLMPerfAnalyseImportConfig.xml"),
                    File.ReadAllText(Path.Combine(data_DP, "PLMPerfAnalyseImportConfig.xml")).Replace("#JobRoot_DP#", job.Root_DP));

                // /bin/false exits with a non-zero code, so the object the program ran for gets
                // code 200. The run's own exit code is not checked here.
                job.Run("-Action", "PLMPerfSyslogParser_2012_01", "-SubAction", "ViaCustomProg",
                    "-ImportConfigXml", job.File_DPNE("PLMPerfAnalyseImportConfig.xml"), "-ImportConfigName", "TC_Expand",
                    "-ShellExecProg_DPNE", "/bin/false");

                var package = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                Assert.Equal("200", job.Object(package, "@DB/4711").ProcessData_Obj.ProcessResultCode);
            }
        }

        [Fact]
        public void TheLineParsersReadTheSyslogsNumbersInACultureWithoutDecimalComma()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // Under the invariant culture the values come out with a dot. They are parsed as 1.2
            // and not as 12, so the parsers read the syslog's numbers correctly in this culture
            // too.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var result = new MeasureResult();
                foreach (var line in new[] { "Loaded and updated @DB/4711/A, cpu    1.20, real    3.40", "TCIN  CPU =    0.45   REAL =    1.10",
                    "PDI   CPU =    0.20   REAL =    0.60", "SQL            REAL =    0.35", "TOTAL   CPU =    1.90   REAL =    3.25" })
                {
                    // A single result collects all five lines, and each line fills only its own
                    // fields.
                    new SyslogLineParsers().ParseLine(line, ref result);
                }
                Assert.Equal("CpuTOTALReal=3.25 CpuUGMGRReal=1.1 CpuPDIReal=0.6 CpuSQLReal=0.35 LoadUpdCpu=1.2 LoadUpdCpuReal=3.4", Filled(result));
            }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }
    }
}
