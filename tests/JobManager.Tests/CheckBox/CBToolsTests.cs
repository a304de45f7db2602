/*
 * Runs CBTools_2012_05 sub-actions end to end, each test inside a fresh CBJob and, where loose
 * extraction XML is needed, a CBFiles folder, and then reads back the job's result data, exit
 * codes and the files the tool leaves. Most tests first call ExtractAndArchive, which runs
 * CBExtractExecute and then CBMoveCBFilesToCBArchiv. Later sub-actions (CBResultGen,
 * CBResultGenTIF, CBCompair_Custom03 and others) read the CB1/CB2 extractions that this move
 * placed under JobMgrData\tc10\<item>\<item>\A. The collection name puts these tests in one group
 * with the other CmdTools tests.
 */
using System.IO;
using System.Linq;
using Xunit;
using JobManager.Tests.Refile;

namespace JobManager.Tests.CheckBox
{
    /// <summary>
    /// CBTools_2012_05 through the program's start, on a copy of the example job folder with the NX CheckBox and image
    /// converter stand-ins (stubs/NxCheckBox, stubs/Cgm2Tiff).
    /// </summary>
    [Collection("CmdTools")]
    public class CBToolsTests
    {
        /// <summary>
        /// A part line giving sheet SHT1 a drawing value. Tests that expect a .cgm or .tif for 4711
        /// add it to that part's lines.
        /// </summary>
        static readonly string[] Sheet1 = { "Sheet.SHT1=LINE 10 10 100 10;LINE 100 10 100 80" };

        [Fact]
        public void TheInputListNamesThePartsOfTheJobsDatasets()
        {
            using (var job = new CBJob())
            {
                // Writes the list to the path passed with -CBPara_partListGen. No extraction runs,
                // so no parts are created.
                var controller = job.Run("CBExtractInputListGen", "-CBPara_partListGen", job.File_DPNE("NXCBInputList.txt"));

                Assert.Equal(0, controller.ExitCode);
                // Blank lines are dropped before comparing, so only the two dataset entries count,
                // in the order 4711, 4712.
                Assert.Equal(new[] { "@DB/4711/A", "@DB/4712/A" }, File.ReadAllLines(job.File_DPNE("NXCBInputList.txt")).Where(l => l != ""));
            }
        }

        [Fact]
        public void AnExtractionIsEvaluatedAndMovedToTheArchive()
        {
            using (var job = new CBJob())
            {
                // Part 4711 gets an attribute, a volume and a sheet, so every section and the CGM
                // are expected to pass.
                job.Part(1, "4711", new[] { "ATTR.MATERIAL=STEEL", "Volume=1000" }.Concat(Sheet1).ToArray());
                // The Error.MD text contains "not solid", the key of the only classification rule
                // CBJob writes. That rule's message "body not solid" is therefore expected in
                // 4712's result.
                job.Part(1, "4712", "ATTR.MATERIAL=ALU", "Error.MD=Check_Model: body 2 is not solid -> in line 42 (body 2)");

                job.ExtractAndArchive(1);

                var ok = job.Result("@DB/4711/A/master/4711-A");
                Assert.Equal("D.OK", ok.ProcessState);
                Assert.Contains("[PH:OK][MD:OK]", ok.ProcessResultMsg);
                Assert.Contains("[CBXml:OK][CGM:OK]", ok.ProcessResultMsg);
                // Archived names are built as item_revision_master_dataset_#CB1.xml for the
                // extraction and item_revision_sheet_#CB1.cgm for each sheet.
                Assert.True(File.Exists(Path.Combine(job.ArchiveDir_DP("4711"), "4711_A_master_4711-A_#CB1.xml")));
                Assert.True(File.Exists(Path.Combine(job.ArchiveDir_DP("4711"), "4711_A_SHT1_#CB1.cgm")));
                // The part's XML was moved out of the extraction folder, not copied.
                Assert.False(File.Exists(Path.Combine(job.ExtractDir_DP(1), "4711_A.xml")));

                var failed = job.Result("@DB/4712/A/master/4712-A");
                // the classification rule names the failed section; the part's XML was written, so it ends with a warning
                Assert.Contains("[MD:ERR:body not solid]", failed.ProcessResultMsg);
                // The failed section gives D.WRN, not D.ERR, in contrast to the compare test below
                // where a differing attribute gives D.ERR.
                Assert.Equal("D.WRN", failed.ProcessState);
            }
        }

        [Fact]
        public void TheDurationsOfAnExtractionAreAddedToTheDurationWorkbook()
        {
            // The workbook lies outside the job folder, so it outlives CBJob's cleanup and is
            // deleted at the end of the test.
            string workbook = Path.Combine(Path.GetTempPath(), "CBDurations_" + System.Guid.NewGuid().ToString("N") + ".xlsx");
            // These elements are inserted into CBMgrConfig.xml after the fixed ones and switch on
            // writing durations to this workbook.
            using (var job = new CBJob("<CBDurationToExcel>true</CBDurationToExcel><CBDurationToExcelFile_DPNE>" + workbook + "</CBDurationToExcelFile_DPNE>"))
            {
                job.Part(1, "4711", "ATTR.MATERIAL=STEEL");
                job.Part(1, "4712", "ATTR.MATERIAL=ALU");

                job.ExtractAndArchive(1);
                // The same extraction runs twice, so each of the two datasets gets two rows.
                job.ExtractAndArchive(1);

                var sheet = Infragistics.Documents.Excel.Workbook.Load(workbook).Worksheets["Durations"];
                // Rows with an empty first cell are skipped. Row 0 is the header, so four data
                // rows remain.
                var rows = sheet.Rows.Where(r => r.Cells[0].Value != null).ToList();
                Assert.Equal("ID", rows[0].Cells[0].Value);
                // one row per extraction of each dataset, numbered as its measure 1, 2
                Assert.Equal(new[] { "1", "1", "2", "2" }, rows.Skip(1).Select(r => System.Convert.ToString(r.Cells[7].Value)).OrderBy(m => m).ToArray());
                // Every data row carries the job folder's name in its second column.
                Assert.All(rows.Skip(1), r => Assert.Equal("tc10_JobDataEdit_Example", r.Cells[1].Value));
            }
            // Runs only when every assertion above passes.
            File.Delete(workbook);
        }

        [Fact]
        public void ADrawingIndexTheJobManagersDatabaseDoesNotTakeIsAnErrorOfThePart()
        {
            // Switches on writing drawing data to the job manager's database, whose server CBJob
            // sets to an address with no listener.
            using (var job = new CBJob("<CBDrawingDataToJobMgrDB>true</CBDrawingDataToJobMgrDB>"))
            {
                job.Part(1, "4711", new[] { "ATTR.MATERIAL=STEEL" }.Concat(Sheet1).ToArray());
                job.Part(1, "4712", "ATTR.MATERIAL=ALU");

                job.ExtractAndArchive(1);

                // the server settings' database (127.0.0.1 port 1) does not answer: the object's old entries cannot be deleted
                var result = job.Result("@DB/4711/A/master/4711-A");
                Assert.Contains("[DIS:ERR]", result.ProcessResultMsg);
                // The part's result code is DIS-103, and its message holds the DIS error tag.
                Assert.Equal("DIS-103", result.ProcessResultCode);
            }
        }

        [Fact]
        public void APartNXCheckBoxCannotLoadHasNoExtraction()
        {
            using (var job = new CBJob())
            {
                // Only 4711 gets a part file in parts1, so NX CheckBox has nothing to load for
                // 4712.
                job.Part(1, "4711", "ATTR.MATERIAL=STEEL");

                job.ExtractAndArchive(1);

                var result = job.Result("@DB/4712/A/master/4712-A");
                Assert.NotEqual("0", result.ProcessResultCode);
                Assert.Contains("[PL:ERR", result.ProcessResultMsg);
                // With no part loaded, no CB1 extraction is archived for 4712.
                Assert.False(File.Exists(Path.Combine(job.ArchiveDir_DP("4712"), "4712_A_master_4712-A_#CB1.xml")));
            }
        }

        [Fact]
        public void TheResultOfTwoExtractionsComparesEachPart()
        {
            using (var job = new CBJob())
            {
                job.Part(1, "4711", "ATTR.MATERIAL=STEEL", "Volume=1000");
                job.Part(1, "4712", "ATTR.MATERIAL=ALU", "Volume=250");
                job.Part(2, "4711", "ATTR.MATERIAL=STEEL", "Volume=1000");
                // Between the two extractions only 4712's MATERIAL changes (ALU to TITAN); volumes
                // stay equal, so 4711 must compare equal.
                job.Part(2, "4712", "ATTR.MATERIAL=TITAN", "Volume=250");
                job.ExtractAndArchive(1);
                job.ExtractAndArchive(2);

                // Compares the CB2 and CB1 extractions already in the archive, so both
                // ExtractAndArchive calls must come first.
                var controller = job.Run("CBResultGen");

                Assert.Equal(0, controller.ExitCode);
                var same = job.Result("@DB/4711/A/master/4711-A");
                Assert.Equal("D.OK", same.ProcessState);
                Assert.StartsWith("[PH:OK][MD:OK]", same.ProcessResultMsg);
                var differ = job.Result("@DB/4712/A/master/4712-A");
                Assert.Equal("D.ERR", differ.ProcessState);
                // The attribute difference shows in the part header section as "PH:ERR:Attr", and
                // the state becomes D.ERR.
                Assert.StartsWith("[PH:ERR:Attr]", differ.ProcessResultMsg);
                // The report name puts the newer extraction first: #CB2_#CB1_CBDif.txt, beside the
                // archived XML files.
                string report = File.ReadAllText(Path.Combine(job.ArchiveDir_DP("4712"), "4712_A_master_4712-A_#CB2_#CB1_CBDif.txt"));
                Assert.Contains("ALU", report);
                Assert.Contains("TITAN", report);
            }
        }

        [Fact]
        public void TwoXmlFilesAreComparedIntoAReportBesideTheSecond()
        {
            using (var job = new CBJob())
            using (var cb = new CBFiles())
            {
                // given in the other order: the tool puts the CB1 extraction first
                string cb2 = cb.Extraction("4711_A_#CB2.xml", "@DB/4711/A", 1000m, "MATERIAL=TITAN");
                // Both files carry the same CliName and volume, so MATERIAL is their only
                // difference.
                string cb1 = cb.Extraction("4711_A_#CB1.xml", "@DB/4711/A", 1000m, "MATERIAL=STEEL");

                var controller = job.Run("Compair2XmlFiles", "-InFile1", cb2, "-InFile2", cb1);

                Assert.Equal(0, controller.ExitCode);
                string report = File.ReadAllText(cb.File_DPNE("4711_A_#CB2_#CB1_CBDif.txt"));
                Assert.Contains("[PH:ERR:Attr]", report);
                Assert.True(report.IndexOf("STEEL") < report.IndexOf("TITAN"));
            }
        }

        [Fact]
        public void TwoXmlFilesWithOneMissingEndInError()
        {
            using (var job = new CBJob())
            using (var cb = new CBFiles())
            {
                // Only CB1 is written. File_DPNE below only builds the CB2 path and creates no
                // file.
                string cb1 = cb.Extraction("4711_A_#CB1.xml", "@DB/4711/A", 1000m, "MATERIAL=STEEL");

                var controller = job.Run("Compair2XmlFiles", "-InFile1", cb1, "-InFile2", cb.File_DPNE("4711_A_#CB2.xml"));

                // A missing input file ends the sub-action with exit code 1 instead of 0.
                Assert.Equal(1, controller.ExitCode);
            }
        }

        [Fact]
        public void TheDrawingsOfTwoExtractionsAreComparedAsImages()
        {
            using (var job = new CBJob())
            {
                job.Part(1, "4711", "Sheet.SHT1=LINE 10 10 100 10;LINE 100 10 100 80");
                job.Part(1, "4712", "Sheet.SHT1=LINE 10 10 100 10");
                // Extraction 2 moves the end of 4711's second line from y 80 to y 120, while
                // 4712's sheet stays the same in both extractions.
                job.Part(2, "4711", "Sheet.SHT1=LINE 10 10 100 10;LINE 100 10 100 120");
                job.Part(2, "4712", "Sheet.SHT1=LINE 10 10 100 10");
                job.ExtractAndArchive(1);
                job.ExtractAndArchive(2);

                // -ImageMagick_DP points at the job folder itself.
                var controller = job.Run("CBResultGenTIF", "-ImageMagick_DP", job.Root_DP);

                Assert.Equal(0, controller.ExitCode);
                Assert.True(File.Exists(Path.Combine(job.ArchiveDir_DP("4711"), "4711_A_SHT1_#CB1.tif")));
                // Besides the TIF of each extraction's sheet, a merged image #CB2_#CB1_1Merge.tif
                // is written for the pair.
                Assert.True(File.Exists(Path.Combine(job.ArchiveDir_DP("4711"), "4711_A_SHT1_#CB2_#CB1_1Merge.tif")));
                // The changed line gives 4711 a Dif.Tif warning with a pixel count after "PPM:".
                Assert.Contains("Dif.Tif:WRN/PPM:", job.Result("@DB/4711/A/master/4711-A").ProcessResultMsg);
            }
        }

        [Fact]
        public void TwoDrawingImagesOfEqualHeightAreComparedWhenTheSecondIsWider()
        {
            using (var job = new CBJob())
            {
                // No extraction runs here; the archive folder is created by hand and gets two TIFs
                // directly.
                Directory.CreateDirectory(job.ArchiveDir_DP("4711"));
                // Both images are 100 pixels high, and CB2 is 100 pixels wider (300 against 200).
                // The black line from x 10 to 150 lies inside the first 200 columns of both.
                foreach (var image in new[] { new { Name = "4711_A_SHT1_#CB1.tif", Width = 200 }, new { Name = "4711_A_SHT1_#CB2.tif", Width = 300 } })
                {
                    using (var bitmap = new System.Drawing.Bitmap(image.Width, 100))
                    using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
                    {
                        graphics.Clear(System.Drawing.Color.White);
                        graphics.DrawLine(System.Drawing.Pens.Black, 10, 10, 150, 10);
                        bitmap.Save(Path.Combine(job.ArchiveDir_DP("4711"), image.Name), System.Drawing.Imaging.ImageFormat.Tiff);
                    }
                }

                // -CgmToTif OFF is passed because the archive holds only these two TIFs and no
                // CGM.
                job.Run("CBResultGenTIF", "-ImageMagick_DP", job.Root_DP, "-CgmToTif", "OFF");

                // the columns both images hold are the same
                Assert.Contains("Dif.Tif:OK/PPM:0", job.Result("@DB/4711/A/master/4711-A").ProcessResultMsg);
            }
        }

        [Fact]
        public void TheFirstSheetOfReleasedPartsGoesToTheCGMStoreAndThenAsImageToTheArchive()
        {
            using (var job = new CBJob())
            {
                // Leaves only dataset objects in the job and gives 4711's dataset the release
                // state PF13. 4712's dataset keeps its state.
                job.JobObjects("DS", "PF13", "@DB/4711/A/master/4711-A");
                job.Part(1, "4711", Sheet1);
                job.Part(1, "4712", Sheet1);
                // Runs only the extraction, without the archive move, so the sheet CGMs stay in
                // the extraction folder for the next step.
                job.Run("CBExtractExecute", "-NXCB_JobParaBase", "''-partsdir=" + job.File_DPNE("parts1") + "''",
                    "-NXCB_CBDataAndProcessSubDir_pp", Path.GetFileName(job.ExtractDir_DP(1)));

                job.Run("CBDataOrg_CGMToCGMStore_Custom01", "-CBPara_result", Path.Combine(job.ExtractDir_DP(1), "03-NXCBResult.csv"),
                    "-CBPara_ExtractCGM_toDir", job.ExtractDir_DP(1));

                // The CGM store is the zzCGMStore folder under the site folder tc10 of the
                // archive.
                string store = Path.Combine(job.Archive_DP, "tc10", "zzCGMStore");
                Assert.True(File.Exists(Path.Combine(store, "4711_A.cgm")));
                // 4712 has the same sheet but not the PF13 state, and it gets CGMExtr-101 instead
                // of a store entry.
                Assert.Equal("CGMExtr-101", job.Result("@DB/4712/A/master/4712-A").ProcessResultCode);

                // Takes no paths; it works from the CGM store filled by the step before.
                job.Run("CBDataOrg_CGMToTifOrPdf_FileToFileArchiv_Custom01");

                // The image goes to folder "4711_" directly under the archive root, not to the
                // tc10 object folder.
                Assert.True(File.Exists(Path.Combine(job.Archive_DP, "4711_", "4711_A.tif")));
                // The CGM leaves the store once its image is made.
                Assert.False(File.Exists(Path.Combine(store, "4711_A.cgm")));
                Assert.Equal("OK:Tif:[4711_A.tif]", job.Result("@DB/4711/A/master/4711-A").ProcessResultMsg);
            }
        }

        [Fact]
        public void APartWhoseSaveHistoryIsTheKnownOneIsMarkedForDeletion()
        {
            using (var job = new CBJob())
            {
                // Numbers the known history 1 to 12 in its given order, so History.1 is the newest
                // save ("12 31 Jul 2014 ...") and History.12 is the oldest.
                job.Part(1, "4711", KnownHistory.Select((h, i) => "History." + (i + 1) + "=" + h).ToArray());
                // Only entry i = 5 changes: "7 13 Aug 2007 15:59 ... userc" becomes "... 16:00 ...
                // userd". One changed save is enough to make 4712 "different".
                job.Part(1, "4712", KnownHistory.Select((h, i) => "History." + (i + 1) + "=" + (i == 5 ? "7 13 Aug 2007 16:00 NT Intel userd NX 4.0.3.3" : h)).ToArray());
                job.ExtractAndArchive(1);

                // With -DryRun a matching part is marked but its file stays, as the
                // "prtFileDelete:DryRun" expected below shows.
                var controller = job.Run("CBCompair_Custom03", "-DryRun");

                Assert.Equal(0, controller.ExitCode);
                Assert.Equal("[partHist:equal][prtFileDelete:DryRun]", job.Result("@DB/4711/A/master/4711-A").ProcessResultMsg);
                Assert.Equal("[partHist:different][prtFileDelete:NO]", job.Result("@DB/4712/A/master/4712-A").ProcessResultMsg);
                // The item revision object itself, not its dataset, gets CB-104.
                Assert.Equal("CB-104", job.Result("@DB/4711/A").ProcessResultCode);
            }
        }

        [Fact]
        public void APartWithAShorterSaveHistoryThanTheKnownOneIsNotMarked()
        {
            using (var job = new CBJob())
            {
                // Skip(7) keeps the five oldest saves, from "5 13 Aug 2007 15:52" down, numbered
                // History.1 to 5. Their order matches the tail of the known history, but they do
                // not match it in full.
                job.Part(1, "4711", KnownHistory.Skip(7).Select((h, i) => "History." + (i + 1) + "=" + h).ToArray());
                job.ExtractAndArchive(1);

                job.Run("CBCompair_Custom03", "-DryRun");

                Assert.Equal("[partHist:different][prtFileDelete:NO]", job.Result("@DB/4711/A/master/4711-A").ProcessResultMsg);
            }
        }

        [Fact]
        public void TheFileOfAMarkedPartIsExportedAndRemovedFromItsDataset()
        {
            using (var job = new CBJob())
            {
                job.Part(1, "4711", KnownHistory.Select((h, i) => "History." + (i + 1) + "=" + h).ToArray());
                job.ExtractAndArchive(1);
                // Without -DryRun the sub-action removes the file, and this program is copied into
                // the job folder for that.
                File.Copy(RefileJob.Stub_DPNE("RemoveFileFromDataset", "RemoveFileFromDataset.exe"), job.File_DPNE("RemoveFileFromDataset.exe"));
                // The dataset's volume folder TcVolume\ds4711A, holding the part file the run
                // should remove.
                string dataset = job.File_DPNE(Path.Combine("TcVolume", "ds4711A"));
                Directory.CreateDirectory(dataset);
                File.WriteAllText(Path.Combine(dataset, "4711-A.prt"), "part 4711/A");

                job.Run("CBCompair_Custom03");

                var result = job.Result("@DB/4711/A/master/4711-A");
                Assert.Equal("[partHist:equal][prtFileDelete:OK]", result.ProcessResultMsg);
                Assert.False(File.Exists(Path.Combine(dataset, "4711-A.prt")));
                // The removed file is first exported, unchanged in content, into 4711's archive
                // folder.
                Assert.Equal("part 4711/A", File.ReadAllText(Path.Combine(job.ArchiveDir_DP("4711"), "4711-A.prt")));
            }
        }

        [Fact]
        public void AnItemIsComparedWithTheRevisionOfTheOtherSiteTheCsvNames()
        {
            using (var job = new CBJob())
            using (var cb = new CBFiles())
            {
                job.Part(1, "4711", "ATTR.MATERIAL=STEEL");
                job.Part(1, "4712", "ATTR.MATERIAL=ALU");
                job.ExtractAndArchive(1);
                // site tc20's extraction of revision B, archived there under its own site and revision
                string otherSite = Path.Combine(job.Archive_DP, "tc20", "4711", "4711", "B");
                Directory.CreateDirectory(otherSite);
                // A CB2 extraction with CliName @DB/4711/B and MATERIAL=TITAN, stored under site
                // tc20, item 4711, revision B.
                File.Copy(cb.Extraction("x.xml", "@DB/4711/B", 0m, "MATERIAL=TITAN"), Path.Combine(otherSite, "4711_B_master_4711-B_#CB2.xml"));
                string jobs = job.File_DPNE(Path.Combine("GeoComp", "ProcessData", "01-Jobs", "inProcess"));
                Directory.CreateDirectory(jobs);
                // Each row reads: item; first site; revision; date; second site; revision; date.
                // It pairs 4711's tc10 revision A with its tc20 revision B.
                File.WriteAllText(Path.Combine(jobs, "jobs.csv"), "4711;tc10;A;01.01.2020;tc20;B;02.02.2021\n");

                job.Run("CBGeomComp_Custom02", "-CBGeoCompWorkingDirectory_DP", job.File_DPNE("GeoComp"));

                // The two extractions differ in MATERIAL (STEEL against TITAN) and in CliName (A
                // against B); the message expected starts with "[PH:ERR:Attr,WRN:Cli]".
                Assert.StartsWith("[PH:ERR:Attr,WRN:Cli]", job.Result("@DB/4711/A/master/4711-A").ProcessResultMsg);
                // The result folder and report names are built from item, sites and revisions:
                // 4711_tc10_RevA_tc20_RevB.
                string report = File.ReadAllText(job.File_DPNE(Path.Combine("GeoComp", "ResultData", "4711_tc10_RevA_tc20_RevB", "4711_tc10_RevA_tc20_RevB_UGMASTER_4711-A_CBDiv.txt")));
                Assert.Contains("TITAN", report);
                Assert.Equal("CB-104", job.Result("@DB/4712/A/master/4712-A").ProcessResultCode);
            }
        }

        [Fact]
        public void AnExtractionWhoseXmlIsCutShortIsArchivedAsAnError()
        {
            using (var job = new CBJob())
            {
                job.Part(1, "4711", "ATTR.MATERIAL=STEEL");
                job.Part(1, "4712", "ATTR.MATERIAL=ALU");
                string dir = job.ExtractDir_DP(1);
                job.Run("CBExtractExecute", "-NXCB_JobParaBase", "''-partsdir=" + job.File_DPNE("parts1") + "''", "-NXCB_CBDataAndProcessSubDir_pp", Path.GetFileName(dir));
                // the XML ends before its root element's end tag, as when NX CheckBox stops while writing it
                string xml = Path.Combine(dir, "4711_A.xml");
                // Reversing, skipping one line and reversing back drops only the file's final
                // line.
                File.WriteAllLines(xml, File.ReadAllLines(xml).Reverse().Skip(1).Reverse());

                job.Run("CBMoveCBFilesToCBArchiv", "-CBPara_result", Path.Combine(dir, "03-NXCBResult.csv"), "-CBPara_outdir", dir,
                    "-CBPara_ExtractCGM_toDir", dir, "-CBPara_log", Path.Combine(dir, "02-NXCBLog.txt"), "-CBMgrConfigXml_usesCBVer", "VER1");

                // The cut file is still archived, with "_ERROR" before ".xml".
                Assert.True(File.Exists(Path.Combine(job.ArchiveDir_DP("4711"), "4711_A_master_4711-A_#CB1_ERROR.xml")));
                // The error with 4711 does not stop 4712's complete extraction from being archived
                // normally.
                Assert.True(File.Exists(Path.Combine(job.ArchiveDir_DP("4712"), "4712_A_master_4712-A_#CB1.xml")));
            }
        }

        [Fact]
        public void AnItemWhoseCsvRowHasAnUnreadableDateIsNotCompared()
        {
            using (var job = new CBJob())
            {
                string jobs = job.File_DPNE(Path.Combine("GeoComp", "ProcessData", "01-Jobs", "inProcess"));
                Directory.CreateDirectory(jobs);
                File.WriteAllText(Path.Combine(jobs, "jobs.csv"), "4711;tc10;A;01.01.2020;tc20;B;unknown\n");

                job.Run("CBGeomComp_Custom02", "-CBGeoCompWorkingDirectory_DP", job.File_DPNE("GeoComp"));

                // The row is passed over, and the object gets CB-104.
                Assert.Equal("CB-104", job.Result("@DB/4711/A/master/4711-A").ProcessResultCode);
            }
        }

        /// <summary>The save history CBCompair_Custom03 looks for (Main_cls's partHistoryMetric), newest first.</summary>
        static readonly string[] KnownHistory =
        {
            "12 31 Jul 2014 11:09 NT x64 usera NX 8.5.3.3 (NX Manager refile)", "11 13 Nov 2011 00:09 NT x64 userb NX 7.5.4.4 (NX Manager refile)",
            "10 25 Okt 2007 12:02 NT Intel userc NX 4.0.3.3", "9 13 Aug 2007 17:17 NT Intel userc NX 4.0.3.3", "8 13 Aug 2007 17:10 NT Intel userc NX 4.0.3.3",
            "7 13 Aug 2007 15:59 NT Intel userc NX 4.0.3.3", "6 13 Aug 2007 15:55 NT Intel userc NX 4.0.3.3", "5 13 Aug 2007 15:52 NT Intel userc NX 4.0.3.3",
            "4 07 Aug 2007 17:54 NT Intel userc NX 4.0.3.3", "3 07 Aug 2007 16:47 NT Intel userc NX 4.0.3.3", "2 12 Jul 2007 11:59 NT Intel userc NX 4.0.3.3",
            "1 22 Nov 2006 08:40 NT Intel ideasadm NX 4.0.2.2",
        };
    }
}
