using System;
using System.IO;
using System.Linq;
using JobManager.CmdTools.Controller;
using Xunit;

namespace JobManager.Tests.Refile
{
    [Collection("CmdTools")]
    public class RefileNative2012Tests
    {
        /// <summary>
        /// The native refile's evaluation (-RfResultEvalCustom GB): checkout log, refile log and NX syslog decide the check-in
        /// and the unlock list, which Matrix's SYS_RefilePart (stubs/MatrixMql, its vault in MXSTUB_VAULT_DP) then runs.
        /// </summary>
        [Fact]
        public void GbEvaluationChecksInRefiledAndExtraSavedPartsAndUnlocksFailedAndNotProcessedOnes()
        {
            using (var job = new RefileJob())
            {
                foreach (var name in new[] { "bracket", "housing", "shaft", "cover" })
                {
                    job.AddNativePart(name);
                }
                string done = job.File_DPNE("02-NxDataProcessed");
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
                File.WriteAllLines(Path.Combine(logs, "_20_RfLog.txt"), new[] {
                    "  File Name: " + Path.Combine(done, "bracket.prt"), "  Status: PASS",
                    "  File Name: " + Path.Combine(done, "housing.prt"), "  Status: FAIL", "Update undo happened." });
                File.WriteAllLines(Path.Combine(logs, "refile.syslog"), new[] {
                    "Completed save of \"" + Path.Combine(done, "bracket.prt") + "\"",
                    "Completed save of \"" + Path.Combine(done, "washer.prt") + "\"" });

                Environment.SetEnvironmentVariable("MXSTUB_VAULT_DP", vault);
                MainController controller;
                try
                {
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
                Assert.Equal("GB-CU-911", job.Result("@FS/housing.prt").ProcessData_Obj.ProcessResultCode);
                Assert.Contains("[RF:2:Update undo happened.", job.Result("@FS/housing.prt").ProcessData_Obj.ProcessResultMsg);
                Assert.Contains("[RF:NO Rf.Result found in:", job.Result("@FS/shaft.prt").ProcessData_Obj.ProcessResultMsg);
                Assert.EndsWith("[CU:unlocked]", job.Result("@FS/shaft.prt").ProcessData_Obj.ProcessResultMsg);
                Assert.Contains("GB-CO-900", job.Result("@FS/cover.prt").ProcessData_Obj.ProcessResultMsg);
                Assert.EndsWith("[CU:ERR: not checked out]", job.Result("@FS/cover.prt").ProcessData_Obj.ProcessResultMsg);

                var checkin = File.ReadAllLines(Path.Combine(done, "_30_CiList.txt"));
                Assert.Equal(2, checkin.Length);
                Assert.StartsWith(Path.Combine(done, "bracket.prt") + ";'", checkin[0]);
                // the extra saved part is checked in from its copy in 05-Parts_ExtraSaved
                Assert.StartsWith(job.File_DPNE("05-Parts_ExtraSaved", "washer.prt") + ";;", checkin[1]);
                var unlock = File.ReadAllLines(Path.Combine(done, "_40_CuList.txt")).Select(l => l.Split(';')[0]).ToArray();
                Assert.Equal(new[] { "housing.prt", "shaft.prt", "cover.prt" }, unlock.Select(Path.GetFileName).ToArray());
                // Matrix: the refiled and the extra saved part are stored, no part stays checked out
                Assert.Equal("refiled NX part", File.ReadAllText(Path.Combine(vault, "bracket.prt")));
                Assert.True(File.Exists(Path.Combine(vault, "washer.prt")));
                Assert.Empty(Directory.GetFiles(vault, "*.lock"));
            }
        }
    }
}
