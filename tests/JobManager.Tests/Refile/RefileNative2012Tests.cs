/*
 * Runs the GB variant of RefileNative_2012_01's RfResultEval on folders the tests build
 * themselves: refiled parts, a Matrix vault with a .lock file per checked-out part, and the
 * checkout, refile and NX syslog logs. Each test points the program under stubs/MatrixMql at the
 * vault through the process-wide MXSTUB_VAULT_DP and runs the controller once. It then checks each
 * part's tags and codes, the check-in and unlock lists, and the vault. Snapshot writes the
 * CheckBox XML files that the second test compares.
 */
using System;
using System.IO;
using System.Linq;
using JobManager.CmdTools.Controller;
using Xunit;

namespace JobManager.Tests.Refile
{
    /// <summary>
    /// xUnit runs the tests of this collection one at a time, so two of them never set
    /// MXSTUB_VAULT_DP at once.
    /// </summary>
    [Collection("CmdTools")]
    public class RefileNative2012Tests
    {
        /// <summary>
        /// The native refile's evaluation (-RfResultEvalCustom GB): checkout log, refile log and NX syslog decide the check-in
        /// and the unlock list, which Matrix's SYS_RefilePart (stubs/MatrixMql, its vault in MXSTUB_VAULT_DP) then runs.
        /// </summary>
        [Theory]
        [InlineData("02-NxDataProcessed")]
        // mql gets the lists and logs of a folder with a space each as one argument
        [InlineData("02-NxData Processed")]
        public void GbEvaluationChecksInRefiledAndExtraSavedPartsAndUnlocksFailedAndNotProcessedOnes(string doneFolder)
        {
            using (var job = new RefileJob())
            {
                // Four parts, each traced to a different outcome: bracket is checked in, housing
                // and shaft are unlocked, and cover was never checked out.
                foreach (var name in new[] { "bracket", "housing", "shaft", "cover" })
                {
                    job.AddNativePart(name);
                }
                string done = job.File_DPNE(doneFolder);
                Directory.CreateDirectory(done);
                foreach (var name in new[] { "bracket", "housing", "washer" })
                {
                    File.WriteAllText(Path.Combine(done, name + ".prt"), "refiled NX part");
                }
                // Matrix's vault: the four parts, checked out except cover
                string vault = job.File_DPNE("MxVault");
                Directory.CreateDirectory(vault);
                foreach (var name in new[] { "bracket", "housing", "shaft", "cover" })
                {
                    File.WriteAllText(Path.Combine(vault, name + ".prt"), "NX part");
                    if (name != "cover") File.WriteAllText(Path.Combine(vault, name + ".prt.lock"), "");
                }
                string logs = job.File_DPNE("01-RefileLog");
                Directory.CreateDirectory(logs);
                // Matrix's checkout run: cover was not checked out
                File.WriteAllLines(Path.Combine(logs, "_10_CoRun.log"), new[] { "bracket.prt;0;checked out", "housing.prt;0;checked out", "shaft.prt;0;checked out" });
                // bracket passes. housing fails, with the following line as its reason, which
                // shows in its [RF:2:...] tag. shaft has no entry and gets [RF:NO Rf.Result found
                // in:...].
                File.WriteAllLines(Path.Combine(logs, "_20_RfLog.txt"), new[] {
                    "  File Name: " + Path.Combine(done, "bracket.prt"), "  Status: PASS",
                    "  File Name: " + Path.Combine(done, "housing.prt"), "  Status: FAIL", "Update undo happened." });
                // The syslog records saves of bracket and of washer, a file that is not a job
                // object.
                File.WriteAllLines(Path.Combine(logs, "refile.syslog"), new[] {
                    "Completed save of \"" + Path.Combine(done, "bracket.prt") + "\"",
                    "Completed save of \"" + Path.Combine(done, "washer.prt") + "\"" });

                // This variable is read by the program under stubs/MatrixMql and is cleared in
                // finally even if Run throws.
                Environment.SetEnvironmentVariable("MXSTUB_VAULT_DP", vault);
                MainController controller;
                try
                {
                    // -CoCi_CiExtraSavedFiles YES is set here for the extra saved washer, and
                    // -Parts_RfNONE_DP points at the unrefiled copies that AddNativePart wrote
                    // into Parts.
                    controller = job.Run("-Action", "RefileNative_2012_01", "-SubAction", "RfResultEval", "-RfResultEvalCustom", "GB",
                        "-mxCoRun_Log_DPNE", Path.Combine(logs, "_10_CoRun.log"), "-RfLog_DPNE", Path.Combine(logs, "_20_RfLog.txt"), "-RfLog_DP", logs,
                        "-Parts_RfDONE_DP", done, "-Parts_RfNONE_DP", job.File_DPNE("Parts"), "-CoCi_CiExtraSavedFiles", "YES",
                        "-CoCi_CiDo", "YES", "-MatrixSiteId", "MATRIX-R.test", "-mql_exe_DPNE", RefileJob.Stub_DPNE("MatrixMql", "mql.exe"));
                }
                finally
                {
                    Environment.SetEnvironmentVariable("MXSTUB_VAULT_DP", null);
                }

                Assert.Equal(0, controller.ExitCode);
                var bracket = job.Result("@FS/bracket.prt").ProcessData_Obj;
                Assert.Equal("0", bracket.ProcessResultCode);
                Assert.Contains("[RF:OK]", bracket.ProcessResultMsg);
                Assert.EndsWith("[CI:checked in]", bracket.ProcessResultMsg);
                // housing's refile failure keeps it out of the check-in: it gets code GB-CU-911
                // and a place in the unlock list.
                Assert.Equal("GB-CU-911", job.Result("@FS/housing.prt").ProcessData_Obj.ProcessResultCode);
                Assert.Contains("[RF:2:Update undo happened.", job.Result("@FS/housing.prt").ProcessData_Obj.ProcessResultMsg);
                Assert.Contains("[RF:NO Rf.Result found in:", job.Result("@FS/shaft.prt").ProcessData_Obj.ProcessResultMsg);
                Assert.EndsWith("[CU:unlocked]", job.Result("@FS/shaft.prt").ProcessData_Obj.ProcessResultMsg);
                Assert.Contains("GB-CO-900", job.Result("@FS/cover.prt").ProcessData_Obj.ProcessResultMsg);
                // cover has no .lock in the vault, so its unlock fails with 'not checked out'.
                Assert.EndsWith("[CU:ERR: not checked out]", job.Result("@FS/cover.prt").ProcessData_Obj.ProcessResultMsg);

                // _30_CiList.txt and _40_CuList.txt are expected in the done folder, including the
                // one whose name has a space.
                var checkin = File.ReadAllLines(Path.Combine(done, "_30_CiList.txt"));
                Assert.Equal(2, checkin.Length);
                // In the check-in list, bracket's path is followed by ;' and washer's by ;;, with
                // bracket first and washer second.
                Assert.StartsWith(Path.Combine(done, "bracket.prt") + ";'", checkin[0]);
                // the extra saved part is checked in from its copy in 05-Parts_ExtraSaved
                Assert.StartsWith(job.File_DPNE("05-Parts_ExtraSaved", "washer.prt") + ";;", checkin[1]);
                var unlock = File.ReadAllLines(Path.Combine(done, "_40_CuList.txt")).Select(l => l.Split(';')[0]).ToArray();
                // The unlock order is housing, shaft, cover; only the file name of each line's
                // first field is compared.
                Assert.Equal(new[] { "housing.prt", "shaft.prt", "cover.prt" }, unlock.Select(Path.GetFileName).ToArray());
                // Matrix: the refiled and the extra saved part are stored, no part stays checked out
                Assert.Equal("refiled NX part", File.ReadAllText(Path.Combine(vault, "bracket.prt")));
                Assert.True(File.Exists(Path.Combine(vault, "washer.prt")));
                // Every .lock is gone: cover never had one, and the other three no longer do after
                // check-in or unlock.
                Assert.Empty(Directory.GetFiles(vault, "*.lock"));
            }
        }
    

        /// <summary>
        /// The GB evaluation's CheckBox compares: the snapshots taken before (CB1), at (CB2) and after the refile (CB3) of
        /// each part in -CBData_DP. A CB1-CB2 difference only warns; a CB2-CB3 difference (here a component the refile lost)
        /// keeps the part from the check-in and unlocks it. Snapshots and compare report go to the part's archive folder.
        /// </summary>
        [Fact]
        public void GbEvaluationComparesTheCheckBoxSnapshotsAndUnlocksAPartTheRefileChanged()
        {
            using (var job = new RefileJob())
            {
                // Folders and vault are set up as in the theory above, plus 04-CBTemp for the
                // snapshots.
                string done = job.File_DPNE("02-NxDataProcessed"), vault = job.File_DPNE("MxVault"), logs = job.File_DPNE("01-RefileLog");
                string snapshots = job.File_DPNE("04-CBTemp");
                foreach (var dir in new[] { done, vault, logs, snapshots }) Directory.CreateDirectory(dir);
                var rfLog = new System.Collections.Generic.List<string>();
                foreach (var name in new[] { "bracket", "housing" })
                {
                    job.AddNativePart(name);
                    File.WriteAllText(Path.Combine(done, name + ".prt"), "refiled NX part");
                    File.WriteAllText(Path.Combine(vault, name + ".prt"), "NX part");
                    File.WriteAllText(Path.Combine(vault, name + ".prt.lock"), "");
                    // Both parts pass the refile, so only the CheckBox compares can keep one of
                    // them from the check-in.
                    rfLog.AddRange(new[] { "  File Name: " + Path.Combine(done, name + ".prt"), "  Status: PASS" });
                }
                // Both lines say checked out, and both parts start locked in the vault.
                File.WriteAllLines(Path.Combine(logs, "_10_CoRun.log"), new[] { "bracket.prt;0;checked out", "housing.prt;0;checked out" });
                File.WriteAllLines(Path.Combine(logs, "_20_RfLog.txt"), rfLog);
                // bracket: CB1 still had a component that is gone in CB2 (before the refile); housing: the refile lost one
                Snapshot(snapshots, "bracket_CB1.xml", "bracket", "screw", "washer");
                // Tracing the compares: bracket differs only from CB1 to CB2 (washer), and housing
                // differs only from CB2 to CB3 (washer).
                Snapshot(snapshots, "bracket_CB2.xml", "bracket", "screw");
                Snapshot(snapshots, "bracket_CB3.xml", "bracket", "screw");
                Snapshot(snapshots, "housing_CB1.xml", "housing", "screw", "washer");
                Snapshot(snapshots, "housing_CB2.xml", "housing", "screw", "washer");
                Snapshot(snapshots, "housing_CB3.xml", "housing", "screw");
                string settings = job.File_DPNE("CBSettings.xml");
                File.WriteAllText(settings, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Settings_cls />\n");

                // Cleared in finally, as in the theory.
                Environment.SetEnvironmentVariable("MXSTUB_VAULT_DP", vault);
                MainController controller;
                try
                {
                    // -CBData_DP is given as #JobRoot_DP#/04-CBTemp, the snapshots folder, and
                    // -JobMgrDataOrg_Root_DP is the archive root; -CoCi_CiExtraSavedFiles is not
                    // passed.
                    controller = job.Run("-Action", "RefileNative_2012_01", "-SubAction", "RfResultEval", "-RfResultEvalCustom", "GB",
                        "-mxCoRun_Log_DPNE", Path.Combine(logs, "_10_CoRun.log"), "-RfLog_DPNE", Path.Combine(logs, "_20_RfLog.txt"), "-RfLog_DP", logs,
                        "-Parts_RfDONE_DP", done, "-Parts_RfNONE_DP", job.File_DPNE("Parts"), "-CoCi_CiDo", "YES", "-MatrixSiteId", "MATRIX-R.test",
                        "-mql_exe_DPNE", RefileJob.Stub_DPNE("MatrixMql", "mql.exe"), "-CBData_DP", "#JobRoot_DP#/04-CBTemp",
                        "-CB_Setting_DPNE", settings, "-JobMgrDataOrg_Root_DP", job.File_DPNE("JobMgrData"));
                }
                finally
                {
                    Environment.SetEnvironmentVariable("MXSTUB_VAULT_DP", null);
                }

                Assert.Equal(0, controller.ExitCode);
                var bracket = job.Result("@FS/bracket.prt").ProcessData_Obj;
                Assert.Equal("0", bracket.ProcessResultCode);
                // The CB1-2 difference sets the warning flag but leaves the code at 0 and does not
                // stop the check-in.
                Assert.True(bracket.ProcessResultHasWarning);
                Assert.Contains("[CBC1-2:AS.Check:WRN", bracket.ProcessResultMsg);
                Assert.Contains("[CBC2-3:AS.Check:OK]", bracket.ProcessResultMsg);
                Assert.EndsWith("[CI:checked in]", bracket.ProcessResultMsg);
                var housing = job.Result("@FS/housing.prt").ProcessData_Obj;
                Assert.Contains("[CBC1-2:AS.Check:OK]", housing.ProcessResultMsg);
                Assert.Contains("[CBC2-3:AS.Check:ERR", housing.ProcessResultMsg);
                Assert.EndsWith("[CU:unlocked]", housing.ProcessResultMsg);
                // housing's CB2-3 difference gives the same GB-CU-911 that a failed refile gives
                // in the theory above.
                Assert.Equal("GB-CU-911", housing.ProcessResultCode);
                Assert.Equal("refiled NX part", File.ReadAllText(Path.Combine(vault, "bracket.prt")));
                // housing's vault file keeps its old content because it was unlocked rather than
                // checked in.
                Assert.Equal("NX part", File.ReadAllText(Path.Combine(vault, "housing.prt")));
                // the part's archive: both snapshots of a compare and its report, which the result links
                string archive = job.File_DPNE("JobMgrData", "housing_", "housing");
                Assert.True(File.Exists(Path.Combine(archive, "housing_CB3.xml")));
                // ProcessResultLink points at the compare report inside that folder, e.g.
                // JobMgrData/housing_/housing/<report>.
                Assert.Equal(archive, Path.GetDirectoryName(housing.ProcessResultLink));
                Assert.Contains("RefDat NOT found for AS.Comp", File.ReadAllText(housing.ProcessResultLink));   // the lost component
            }
        }

        /// <summary>A CheckBox snapshot of a part whose assembly holds the given components (level 1).</summary>
        static void Snapshot(string dir, string file, string part, params string[] components)
        {
            // One Component element per name. For part housing and component washer, Handle and
            // InstanceHandle are housing_washer, File is washer.prt, the level is 1 and
            // InstanceName is WASHER.
            string components_l = string.Concat(components.Select(c =>
                $"<Component><Handle>{part}_{c}</Handle><InstanceHandle>{part}_{c}</InstanceHandle><File>{c}.prt</File><ComponentLevel>1</ComponentLevel><InstanceName>{c.ToUpper()}</InstanceName></Component>"));
            // CliName is @FS/<part>.prt, the form AddNativePart gives each job object, and the
            // components go inside AssemblyData.
            File.WriteAllText(Path.Combine(dir, file),
$@"<?xml version=""1.0"" encoding=""utf-8""?>
<PLMJobManager_CheckBoxData>
  <ProgramData><ProgramName>NX CheckBox</ProgramName></ProgramData>
  <RunData><Action>extract</Action></RunData>
  <NxData><NXRelease>NX 12.0.2</NXRelease></NxData>
  <CheckBoxData>
    <PartHeader><Units>mm</Units><CliName>@FS/{part}.prt</CliName></PartHeader>
    <AssemblyData><Components>{components_l}</Components></AssemblyData>
  </CheckBoxData>
</PLMJobManager_CheckBoxData>
");
        }
    }
}
