using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using JobManager.Tests.CmdTools;
using VALSALOR.PlmJobManager.JobServer;
using Xunit;
using JobManager.Tests.Refile;

namespace JobManager.Tests.Tc
{
    /// <summary>
    /// CustomCmdTools_2016_04 through the program's start: ChangeOwnerShipIrToI writes the input file of the job's
    /// revisions, runs the ownership-changing utility (stubs/TcChangeOwner, on the site's database) and parses its log.
    /// </summary>
    [Collection("CmdTools")]
    public class CustomCmdToolsTests
    {
        [Fact]
        public void ChangeOwnerShipSetsTheRevisionsOwnerAndReportsAnItemTheSiteDoesNotHold()
        {
            using (var job = new JobFolder())
            {
                var db = new TcDb(job);
                // 4711/A first gets another owner, so the owner check afterwards shows the utility
                // changed it.
                db.Execute("UPDATE PPOM_APPLICATION_OBJECT SET rowning_useru = 'u_smith', rowning_groupu = 'g_eng' WHERE puid = 'ir4711A'");
                // Without item 4712 the utility reports it as not found.
                db.Execute("DELETE FROM PITEM WHERE pitem_id = $p", "4712");
                // The stub reads its database from these; they are cleared in the finally because
                // they are process-wide.
                Environment.SetEnvironmentVariable("TCSTUB_DB_PROVIDER", TcDb.Provider);
                Environment.SetEnvironmentVariable("TCSTUB_DB_CONNECTION", "Data Source=" + db.Db_DPNE);
                try
                {
                    job.Run("-Action", "CustomCmdTools_2016_04", "-SubAction", "ChangeOwnerShipIrToI",
                        "-ChangeOwnerShipProg_DPNE", RefileJob.Stub_DPNE("TcChangeOwner", "change_owner.exe"),
                        "-JobTemp_DP", job.File_DPNE("temp"), "-u", "infodba", "-p", "secret", "-g", "dba");
                }
                finally
                {
                    Environment.SetEnvironmentVariable("TCSTUB_DB_PROVIDER", null);
                    Environment.SetEnvironmentVariable("TCSTUB_DB_CONNECTION", null);
                }

                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                var updated = job.Object(result, "@DB/4711/A").ProcessData_Obj;
                Assert.DoesNotContain("ERR", updated.ProcessResultMsg);
                // The new owner is the running user and group from -u infodba -g dba.
                Assert.Equal("u_infodba g_dba", Owner(db, "ir4711A"));
                var notFound = job.Object(result, "@DB/4712/A").ProcessData_Obj;
                Assert.Contains("314", notFound.ProcessResultCode);
                Assert.Contains("No item found with the identifier '4712'", notFound.ProcessResultMsg);
                // The items only gave their group to the input file: they are taken out of the result.
                Assert.DoesNotContain(result.ObjectDataSet_Obj.Values, o => o.ObjectClass == "I");
            }
        }

        /// <summary>
        /// Returns the owning user and group joined by a space, e.g. "u_infodba g_dba".
        /// </summary>
        private static string Owner(TcDb db, string puid)
        {
            using (var connection = DbProviderFactories.GetFactory(TcDb.Provider).CreateConnection())
            {
                connection.ConnectionString = "Data Source=" + db.Db_DPNE;
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT rowning_useru || ' ' || rowning_groupu FROM PPOM_APPLICATION_OBJECT WHERE puid = '" + puid + "'";
                    return Convert.ToString(command.ExecuteScalar());
                }
            }
        }

        [Fact]
        public void PropertySwapGivesEachItemAndRevisionTheResultOfItsLogLine()
        {
            using (var job = new JobFolder())
            {
                Directory.CreateDirectory(job.File_DPNE("temp"));
                // The script writes the log PropertySwap reads: 4711 OK and 4711/A failed, with no
                // line for 4712.
                File.WriteAllText(job.File_DPNE("swap.sh"), "printf '4711: OK\\n4711/A: failed\\n' > '" + Path.Combine(job.File_DPNE("temp"), "property_swap_1.log") + "'\n");
                job.Run("-Action", "CustomCmdTools_2016_04", "-SubAction", "PropertySwap", "-JobTemp_DP", job.File_DPNE("temp"),
                    "-ShellExecProg_DPNE", "/bin/sh", "-ShellExecArguments", job.File_DPNE("swap.sh"), "-Prop1", "a", "-Prop2", "b");

                var result = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                Assert.Equal("0", job.Object(result, "@DB/4711").ProcessData_Obj.ProcessResultCode);
                Assert.Equal("305", job.Object(result, "@DB/4711/A").ProcessData_Obj.ProcessResultCode);
                Assert.Equal("304", job.Object(result, "@DB/4712").ProcessData_Obj.ProcessResultCode);
                Assert.Equal("0", job.Object(result, "@DB/4711/A/master/4711-A").ProcessData_Obj.ProcessResultCode);
            }
        }
    }
}
