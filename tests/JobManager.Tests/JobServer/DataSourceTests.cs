/*
 * Each test writes settings through a data source opened as JobServer and reads them through one
 * opened as JobClient, so what is asserted has passed through the test database. The tests cover
 * process groups with their states, global config entries by class key, and job scripts found by
 * name.
 */
using System.Drawing;
using System.Linq;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.PlmJobManager.JobServer.ProcessGroupConfig;
using VALSALOR.PlmJobManager.JobServer.ProcessState;
using Xunit;

namespace JobManager.Tests.JobServer
{
    [Collection("JobServer")]
    public class DataSourceTests
    {
        [Fact]
        public void ProcessGroupsSavedToTheDatabaseAreLoadedBack()
        {
            using (var root = new JobServerRoot())
            using (var database = new JobServerDatabase(root))
            {
                var server = database.DataSource("JobServer");
                var groups = server.ProcessGroupsLoadFromDB();
                // The database holds ProcessGroupMaxN numbered groups plus two more, and one of
                // the two is the NX.Rf group found by ProcStateColRf below.
                Assert.Equal(ProcessGroupSettings.ProcessGroupMaxN + 2, groups.Count);
                var print = groups.Single(g => g.ProcStateCol == "ProcStateCol03");
                print.Name = "Print";
                print.Active = true;
                // The new state has a custom colour, which must come back after the save and load
                // with the same ARGB value.
                print.ProcStates.Add(new ProcState("D.RETRY", "tried again later") { Active = true, CustomBackgroundColor = Color.Orange });
                server.ProcessGroupsSaveToDB(groups);

                var loaded = new ProcessGroupSettings(database.DataSource("JobClient").ProcessGroupsLoadFromDB());

                Assert.Equal("Print", loaded.ProcessGroup03.Name);
                Assert.True(loaded.ProcessGroup03.Active);
                Assert.Equal("NX.Rf", loaded.ProcessGroup_FindByProcStateCol("ProcStateColRf").Name);
                Assert.Equal(ProcessGroupSettings.ProcessGroupMaxN + 2, loaded.ProcessGroups.Count);
                ProcState retry = null;
                // The name is looked up in lower case, so state names match without regard to
                // case.
                Assert.True(loaded.ProcessGroup03.ProcStates.TryGet("d.retry", ref retry));
                Assert.Equal("tried again later", retry.Description);
                Assert.Equal(Color.Orange.ToArgb(), retry.BackgroundColor.ToArgb());
                // A state with no custom colour takes its background from its name: D.ERR gets the
                // error colour.
                Assert.Equal(ProcStateColors.Err_Error.Background, new ProcState("D.ERR").BackgroundColor);
            }
        }

        [Fact]
        public void GlobalConfigIsStoredByItsClassKey()
        {
            using (var root = new JobServerRoot())
            using (var database = new JobServerDatabase(root))
            {
                var server = database.DataSource("JobServer");
                server.GlobalConfig_tbl_Set_GlobalConfig_obj_ByClassKey(new GlobalConfig_cls { ClassKey = "MailSettings", ConfigXML = "<Mail/>", Note = "smtp" });
                server.GlobalConfig_tbl_update();

                // The class key is given in lower case and still matches, and the entry read back
                // keeps the spelling it was stored with.
                var read = database.DataSource("JobClient").GlobalConfig_tbl_Get_GlobalConfig_obj_ByClassKey("mailsettings");

                Assert.Equal("MailSettings", read.ClassKey);
                Assert.Equal("<Mail/>", read.ConfigXML);
                // An unknown class key gives null.
                Assert.Null(database.DataSource("JobClient").GlobalConfig_tbl_Get_GlobalConfig_obj_ByClassKey("Other"));
            }
        }
    

        [Fact]
        public void AJobScriptSetUpOnTheServerIsFoundByItsName()
        {
            using (var root = new JobServerRoot())
            using (var database = new JobServerDatabase(root))
            {
                var server = database.DataSource("JobServer");
                var script = server.JobScript_tbl.NewRow();
                script["JobScriptName"] = "Refile";
                script["JobScript_PPNE"] = "Refile.cmd";
                script["JobScriptParameters"] = "-action refile";
                server.JobScript_tbl.Rows.Add(script);
                server.JobScript_tbl_update();

                var client = database.DataSource("JobClient");

                // When the name is found, the script's file and parameters are filled into the
                // client's properties; when it is not found, the lookup returns false.
                Assert.True(client.JobScriptGet_by_JobScriptName("Refile", false));
                Assert.Equal("Refile.cmd", client.JobScript_PPNE);
                Assert.Equal("-action refile", client.JobScriptParameters);
                // No extended parameters were set, and they read back as an empty string.
                Assert.Equal("", client.JobScriptParametersExtended);
                Assert.False(client.JobScriptGet_by_JobScriptName("Export", false));
            }
        }
    }
}
