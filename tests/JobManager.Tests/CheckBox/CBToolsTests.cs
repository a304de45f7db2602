using System.IO;
using System.Linq;
using Xunit;

namespace JobManager.Tests.CheckBox
{
    /// <summary>
    /// CBTools_2012_05 through the program's start, on a copy of the example job folder with the NX CheckBox and image
    /// converter stand-ins (stubs/NxCheckBox, stubs/Cgm2Tiff).
    /// </summary>
    [Collection("CmdTools")]
    public class CBToolsTests
    {
        static readonly string[] Sheet1 = { "Sheet.SHT1=LINE 10 10 100 10;LINE 100 10 100 80" };

        [Fact(Skip = CBJob.Pending)]
        public void TheInputListNamesThePartsOfTheJobsDatasets()
        {
            using (var job = new CBJob())
            {
                var controller = job.Run("CBExtractInputListGen", "-CBPara_partListGen", job.File_DPNE("NXCBInputList.txt"));

                Assert.Equal(0, controller.ExitCode);
                Assert.Equal(new[] { "@DB/4711/A", "@DB/4712/A" }, File.ReadAllLines(job.File_DPNE("NXCBInputList.txt")).Where(l => l != ""));
            }
        }

        [Fact(Skip = CBJob.Pending)]
        public void AnExtractionIsEvaluatedAndMovedToTheArchive()
        {
            using (var job = new CBJob())
            {
                job.Part(1, "4711", new[] { "ATTR.MATERIAL=STEEL", "Volume=1000" }.Concat(Sheet1).ToArray());
                job.Part(1, "4712", "ATTR.MATERIAL=ALU", "Error.MD=Check_Model: body 2 is not solid -> in line 42 (body 2)");

                job.ExtractAndArchive(1);

                var ok = job.Result("@DB/4711/A/master/4711-A");
                Assert.Equal("D.OK", ok.ProcessState);
                Assert.Contains("[PH:OK][MD:OK]", ok.ProcessResultMsg);
                Assert.Contains("[CBXml:OK][CGM:OK]", ok.ProcessResultMsg);
                Assert.True(File.Exists(Path.Combine(job.ArchiveDir_DP("4711"), "4711_A_master_4711-A_#CB1.xml")));
                Assert.True(File.Exists(Path.Combine(job.ArchiveDir_DP("4711"), "4711_A_SHT1_#CB1.cgm")));
                Assert.False(File.Exists(Path.Combine(job.ExtractDir_DP(1), "4711_A.xml")));

                var failed = job.Result("@DB/4712/A/master/4712-A");
                // the classification rule names the failed section; the part's XML was written, so it ends with a warning
                Assert.Contains("[MD:ERR:body not solid]", failed.ProcessResultMsg);
                Assert.Equal("D.WRN", failed.ProcessState);
            }
        }

        [Fact(Skip = CBJob.Pending)]
        public void APartNXCheckBoxCannotLoadHasNoExtraction()
        {
            using (var job = new CBJob())
            {
                job.Part(1, "4711", "ATTR.MATERIAL=STEEL");

                job.ExtractAndArchive(1);

                var result = job.Result("@DB/4712/A/master/4712-A");
                Assert.NotEqual("0", result.ProcessResultCode);
                Assert.Contains("[PL:ERR", result.ProcessResultMsg);
                Assert.False(File.Exists(Path.Combine(job.ArchiveDir_DP("4712"), "4712_A_master_4712-A_#CB1.xml")));
            }
        }

        [Fact(Skip = CBJob.Pending)]
        public void TheResultOfTwoExtractionsComparesEachPart()
        {
            using (var job = new CBJob())
            {
                job.Part(1, "4711", "ATTR.MATERIAL=STEEL", "Volume=1000");
                job.Part(1, "4712", "ATTR.MATERIAL=ALU", "Volume=250");
                job.Part(2, "4711", "ATTR.MATERIAL=STEEL", "Volume=1000");
                job.Part(2, "4712", "ATTR.MATERIAL=TITAN", "Volume=250");
                job.ExtractAndArchive(1);
                job.ExtractAndArchive(2);

                var controller = job.Run("CBResultGen");

                Assert.Equal(0, controller.ExitCode);
                var same = job.Result("@DB/4711/A/master/4711-A");
                Assert.Equal("D.OK", same.ProcessState);
                Assert.StartsWith("[PH:OK][MD:OK]", same.ProcessResultMsg);
                var differ = job.Result("@DB/4712/A/master/4712-A");
                Assert.Equal("D.WRN", differ.ProcessState);
                Assert.StartsWith("[PH:WRN:Attr]", differ.ProcessResultMsg);
                string report = File.ReadAllText(Path.Combine(job.ArchiveDir_DP("4712"), "4712_A_master_4712-A_#CB2_#CB1_CBDif.txt"));
                Assert.Contains("ALU", report);
                Assert.Contains("TITAN", report);
            }
        }

        [Fact(Skip = CBJob.Pending)]
        public void TwoXmlFilesAreComparedIntoAReportBesideTheSecond()
        {
            using (var job = new CBJob())
            using (var cb = new CBFiles())
            {
                // given in the other order: the tool puts the CB1 extraction first
                string cb2 = cb.Extraction("4711_A_#CB2.xml", "@DB/4711/A", 1000m, "MATERIAL=TITAN");
                string cb1 = cb.Extraction("4711_A_#CB1.xml", "@DB/4711/A", 1000m, "MATERIAL=STEEL");

                var controller = job.Run("Compair2XmlFiles", "-InFile1", cb2, "-InFile2", cb1);

                Assert.Equal(0, controller.ExitCode);
                string report = File.ReadAllText(cb.File_DPNE("4711_A_#CB2_#CB1_CBDif.txt"));
                Assert.Contains("[PH:WRN:Attr]", report);
                Assert.True(report.IndexOf("STEEL") < report.IndexOf("TITAN"));
            }
        }

        [Fact(Skip = CBJob.Pending)]
        public void TheDrawingsOfTwoExtractionsAreComparedAsImages()
        {
            using (var job = new CBJob())
            {
                job.Part(1, "4711", "Sheet.SHT1=LINE 10 10 100 10;LINE 100 10 100 80");
                job.Part(1, "4712", "Sheet.SHT1=LINE 10 10 100 10");
                job.Part(2, "4711", "Sheet.SHT1=LINE 10 10 100 10;LINE 100 10 100 120");
                job.Part(2, "4712", "Sheet.SHT1=LINE 10 10 100 10");
                job.ExtractAndArchive(1);
                job.ExtractAndArchive(2);

                var controller = job.Run("CBResultGenTIF", "-ImageMagick_DP", job.Root_DP);

                Assert.Equal(0, controller.ExitCode);
                Assert.True(File.Exists(Path.Combine(job.ArchiveDir_DP("4711"), "4711_A_SHT1_#CB1.tif")));
                Assert.True(File.Exists(Path.Combine(job.ArchiveDir_DP("4711"), "4711_A_SHT1_#CB2_#CB1_1Merge.tif")));
                Assert.Contains("Dif.Tif:WRN/PPM:", job.Result("@DB/4711/A/master/4711-A").ProcessResultMsg);
            }
        }
    }
}
