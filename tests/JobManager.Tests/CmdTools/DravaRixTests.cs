/*
 * Runs the sub-actions of the DravaRix_PLMWeb_to_DoubleDutch_2016_10 tool against a private copy
 * of the conference fixture. It then checks the import lists, compare reports, room files and PDF
 * folders the tool writes. xUnit builds a new instance for each test, so each test gets a fresh
 * temp copy, which Dispose deletes; tests may therefore edit or delete inputs freely. Run passes
 * that copy as -ConferenceRoot_DP, and Lines reads a file under it. The DoubleDutch compare and
 * agenda-folder tests run SubA4_DoubleDutchImportListsCreate first and check only the later step's
 * exit code.
 */
using System;
using System.IO;
using System.Linq;
using JobManager.CmdTools.Controller;
using Xunit;

namespace JobManager.Tests.CmdTools
{
    /// <summary>
    /// DravaRix_PLMWeb_to_DoubleDutch_2016_10 through the start, on a temporary copy of the conference
    /// folder DravaRix_Conference (beside this file): the web export (02-ElriZoExport: four sessions in
    /// two rooms, three presenters, four attendees of which one is cancelled), the DoubleDutch export
    /// (04-DoubleDutchExport) and the speakers' PDFs of two sessions (11-PDocs).
    /// </summary>
    [Collection("CmdTools")]
    public class DravaRixTests : IDisposable
    {
        /// <summary>
        /// The root of this test's temp copy; the GUID in its name keeps copies from different
        /// tests apart.
        /// </summary>
        readonly string Root_DP;

        public DravaRixTests()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test binaries' folder until it reaches a folder that has a "tests"
            // subfolder, and uses that as the base for the fixture path.
            while (!Directory.Exists(Path.Combine(dir.FullName, "tests")))
            {
                dir = dir.Parent;
            }
            string source_DP = Path.Combine(dir.FullName, "tests", "JobManager.Tests", "CmdTools", "DravaRix_Conference");
            Root_DP = Path.Combine(Path.GetTempPath(), "DravaRixTests_" + Guid.NewGuid().ToString("N"));
            foreach (string file in Directory.GetFiles(source_DP, "*", SearchOption.AllDirectories))
            {
                // Cuts the fixture root and its separator from each path, so the folder tree is
                // rebuilt under Root_DP. For example,
                // …\DravaRix_Conference\02-ElriZoExport\AgendaData.txt becomes
                // Root_DP\02-ElriZoExport\AgendaData.txt.
                string target = Path.Combine(Root_DP, file.Substring(source_DP.Length + 1));
                // Only files are enumerated, so folders are created on the way; an empty fixture
                // folder is not recreated.
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
        }

        public void Dispose()
        {
            // An IOException, such as a file still held open, leaves the temp folder behind
            // instead of failing the test.
            try { Directory.Delete(Root_DP, true); } catch (IOException) { }
        }

        MainController Run(string subAction)
        {
            // No job folder is involved; the tool gets only the conference root.
            return ProcessStateKeeper.Run(new[] { "-Action", "DravaRix_PLMWeb_to_DoubleDutch_2016_10", "-SubAction", subAction, "-ConferenceRoot_DP", Root_DP });
        }

        /// <summary>
        /// Prepends Root_DP to the path parts, e.g. Lines("03-DoubleDutchImport", "Attendee.txt").
        /// </summary>
        string[] Lines(params string[] path) => File.ReadAllLines(Path.Combine(new[] { Root_DP }.Concat(path).ToArray()));

        [Fact]
        public void TheDoubleDutchImportListsHoldTheSessionsAndTheAttendeesNotCancelledAndNotYetInTheApp()
        {
            Assert.Equal(0, Run("SubA4_DoubleDutchImportListsCreate").ExitCode);

            // Only two of the four attendees are listed; the cancelled one is not among them.
            Assert.Equal(new[] { "FirstName;LastName;EMail", "Ben;Cole;ben.cole@beta.example", "Clara;Diaz;clara.diaz@gamma.example" },
                Lines("03-DoubleDutchImport", "Attendee.txt"));
            // The session list passes through unchanged.
            Assert.Equal(Lines("02-ElriZoExport", "AgendaData.txt"), Lines("03-DoubleDutchImport", "AgendaData.txt"));
        }

        [Fact]
        public void TheAgendaCompareListsTheSessionsThatDifferOrAreMissingOnEitherSide()
        {
            Run("SubA4_DoubleDutchImportListsCreate");

            Assert.Equal(0, Run("SubA2_AgendaCompair").ExitCode);

            // "Opening" is equal in both lists, "PLM in the cloud" has the same slot but another title,
            // the others have no session in their slot on the other side.
            Assert.Equal(new[]
            {
                "Key;Status;Start;Room;Name;SpeakerIDs",
                "DravaRixAgenda;Reffy_WRN;2016-10-24 10:00;Room 1;PLM in the cloud;S02",
                "DravaRixAgenda;Reffn_ERR;2016-10-25 09:00;Room 1;Data migration;S03",
                "DravaRixAgenda;Reffn_ERR;2016-10-25 16:00;Hall A;Closing;",
                "DoubleDutch;Reffy_WRN;2016-10-24 10:00;Room 1;PLM in the Cloud (new);S02",
                "DoubleDutch;Reffn_ERR;2016-10-26 09:00;Room 2;Extra;S09",
            }, Lines("05-ElriZoAgendaForRooms", "_Report1Issues.csv"));
            // A room file holds the room name and a blank line, then for each day a heading
            // followed by "HH:mm Title" lines.
            Assert.Equal(new[] { "Room 1", "", "Monday, 2016-10-24", "10:00 PLM in the cloud", "", "Tuesday, 2016-10-25", "09:00 Data migration" },
                Lines("05-ElriZoAgendaForRooms", "02_Room_1.txt"));
            // Index 1 is the first row after the header; the session equal on both sides is marked
            // Reffy__OK.
            Assert.Equal("Reffy__OK;2016-10-24 09:00;Hall A;Opening;S01", Lines("05-ElriZoAgendaForRooms", "_Report2RoomsTxtAll.txt")[1]);
        }

        [Fact]
        public void TheAgendaDirsGiveEachSessionsPdfToTheWebAndListASessionWithoutPdfAsIssue()
        {
            Run("SubA4_DoubleDutchImportListsCreate");

            Assert.Equal(0, Run("SubA3_AgendaDirCreate").ExitCode);

            // The web name is yyMMdd_HHmm_Title with spaces turned into underscores: 2016-10-24
            // 10:00 "PLM in the cloud" becomes 161024_1000_PLM_in_the_cloud.pdf.
            Assert.Equal("%PDF-1.4 b", Lines("11-PDocs", "_ToWeb", "161024_1000_PLM_in_the_cloud.pdf").Single());
            // Only the two sessions whose folders hold a PDF appear in _ToWeb.
            Assert.Equal(new[] { "161024_0900_Opening.pdf", "161024_1000_PLM_in_the_cloud.pdf" },
                Directory.GetFiles(Path.Combine(Root_DP, "11-PDocs", "_ToWeb")).Select(Path.GetFileName).OrderBy(n => n));
            // Single() also requires exactly one Issues_*.txt file. The session without a PDF is
            // listed there with an address and its folder name.
            string issues = File.ReadAllText(Directory.GetFiles(Path.Combine(Root_DP, "11-PDocs", "_Issues"), "Issues_*.txt").Single());
            Assert.Contains("clara.diaz@gamma.example 161025_0900_Data_migration", issues);
            Assert.Contains("No .pdf found in Dir:", issues);
        }

        [Fact]
        public void TheCoreAppsImportListsHoldTheSessionsAndThePresenters()
        {
            Assert.Equal(0, Run("SubA5_coreAppsImportListsCreate").ExitCode);

            Assert.Equal(Lines("02-ElriZoExport", "AgendaData.txt"), Lines("10-coreAppsImport", "AgendaData.txt"));
            Assert.Equal(Lines("02-ElriZoExport", "PresenterData.txt"), Lines("10-coreAppsImport", "PresenterData.txt"));
        }

        [Fact]
        public void TheCoreAppsAgendaDirsCopyEachSessionsPdfToTheWebAndToItsRoomsWebFolder()
        {
            // Runs without the DoubleDutch import step, unlike the SubA3 tests.
            Assert.Equal(0, Run("SubA5_coreAppsAgendaDirCreate").ExitCode);

            Assert.Equal("%PDF-1.4 a", Lines("11-PDocs", "_ToWeb", "161024_0900_Opening.pdf").Single());
            // _ToWebFolder adds a folder for each room, named with underscores ("Hall A" becomes
            // Hall_A).
            Assert.Equal("%PDF-1.4 a", Lines("11-PDocs", "_ToWebFolder", "Hall_A", "161024_0900_Opening.pdf").Single());
            // A session folder is made even for a session that has no PDF.
            Assert.True(Directory.Exists(Path.Combine(Root_DP, "11-PDocs", "Room_1", "161025_0900_Data_migration")));
            Assert.Single(Directory.GetFiles(Path.Combine(Root_DP, "11-PDocs", "_Issues"), "Issues_*.txt"));
        }

        [Fact]
        public void TheCoreAppsAgendaForRoomsWritesAFileARoomWithTheSessionsByDay()
        {
            Assert.Equal(0, Run("SubA5_coreAppsAgendaForRooms").ExitCode);

            Assert.Equal(new[] { "Hall A", "", "Monday, 2016-10-24", "09:00 Opening", "", "Tuesday, 2016-10-25", "16:00 Closing" },
                Lines("05-ElriZoAgendaForRooms", "01_Hall_A.txt"));
            // In this report the cloud session carries Reffn_ERR.
            Assert.Equal("Reffn_ERR;2016-10-24 10:00;Room 1;PLM in the cloud;S02", Lines("05-ElriZoAgendaForRooms", "_Report2RoomsTxtAll.txt")[4]);
        }

        [Fact]
        public void TheCoreAppsStepsLeaveOutASessionWithoutAValidStart()
        {
            string agenda = Path.Combine(Root_DP, "02-ElriZoExport", "AgendaData.txt");
            // Replaces the start of "Data migration" with text that is not a date.
            File.WriteAllText(agenda, File.ReadAllText(agenda).Replace("Data migration;Talk;2016-10-25 09:00", "Data migration;Talk;someday"));

            Assert.Equal(0, Run("SubA5_coreAppsAgendaDirCreate").ExitCode);
            Assert.Equal(0, Run("SubA5_coreAppsAgendaForRooms").ExitCode);

            // No folder with a zeroed date prefix is created for the session without a valid
            // start.
            Assert.False(Directory.Exists(Path.Combine(Root_DP, "11-PDocs", "Room_1", "000000_0000_Data_migration")));
            // Room 1 now shows only Monday, because its only other session was the one left out.
            Assert.Equal(new[] { "Room 1", "", "Monday, 2016-10-24", "10:00 PLM in the cloud" }, Lines("05-ElriZoAgendaForRooms", "02_Room_1.txt"));
        }

        [Fact]
        public void AMissingInputListEndsNonZeroNamingTheFile()
        {
            File.Delete(Path.Combine(Root_DP, "02-ElriZoExport", "PresenterData.txt"));

            var controller = Run("SubA5_coreAppsImportListsCreate");

            Assert.Equal(1, controller.ExitCode);
            // The missing list gives exit code 1, and the exception message names the file.
            Assert.Contains("PresenterData.txt", controller.Result.Ex.Message);
        }

        [Fact]
        public void TheAgendaDirsListASessionWithTwoPdfsAsIssue()
        {
            // A second PDF in the same session folder should make the session an issue rather than
            // pick one file.
            File.WriteAllText(Path.Combine(Root_DP, "11-PDocs", "Room_1", "161024_1000_PLM_in_the_cloud", "cloud2.pdf"), "%PDF-1.4 c");
            Run("SubA4_DoubleDutchImportListsCreate");

            Assert.Equal(0, Run("SubA3_AgendaDirCreate").ExitCode);

            string issues = File.ReadAllText(Directory.GetFiles(Path.Combine(Root_DP, "11-PDocs", "_Issues"), "Issues_*.txt").Single());
            Assert.Contains("161024_1000_PLM_in_the_cloud", issues);
        }
    }
}
