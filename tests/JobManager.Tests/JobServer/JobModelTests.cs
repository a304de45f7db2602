/*
 * Tests for the job model. Custom variables rewrite a rule's argument line from an object's data,
 * command-line dataset type names are mapped, sub-action plug-ins are found in a copied tools
 * library, and a parameter panel is loaded by its file name. The class is in the JobServer
 * collection. That collection is defined without parallelization, so these tests never run
 * alongside others that change the same process-wide settings, folders or current directory.
 */
using System.IO;
using System.Linq;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.PlmJobManager.JobServer.SubActions;
using Xunit;

namespace JobManager.Tests.JobServer
{
    [Collection("JobServer")]
    public class JobModelTests
    {
        [Fact]
        public void ACustomVariableTakesTheObjectsValuesThroughItsReplacingRules()
        {
            var rule = new OpenFileRule();
            var part = new CustomVariable_cls { Name = "PartNo", Input = "#ObjectName#" };
            // The regex keeps what is before the last underscore. ObjectName 4711_A matches as
            // 4711 and A, and $1 leaves 4711 as the PartNo value.
            part.ReplacingRules.Rules.Add(new ReplacingRule_cls { Type = ReplacingRuleType.RegEx_Replace, Search = "^(.*)_(.*)$", Replace = "$1" });
            rule.CustomVariables.Variables.Add(part);
            var objectData = new ObjectData_cls { ObjectName = "4711_A", ObjectPuid = "xyzPUID" };

            // CustomVarReplace fills #PartNo# first. GitterVarReplace then fills the object's own
            // placeholders. The assertion shows that the lowercase #objectpuid# still picks up the
            // PUID.
            string arguments = OpenFileRule.GitterVarReplace(rule.CustomVariables.CustomVarReplace("-part #PartNo# -puid #objectpuid#", objectData), objectData);

            Assert.Equal("-part 4711 -puid xyzPUID", arguments);
        }

        [Fact]
        public void CommandLineDatasetTypesMapToTeamcenterNames()
        {
            // The lookup runs in the Cli_To_Tc direction. The command-line names differ from their
            // results in case and in spelling: specification maps to UGPART.
            Assert.Equal("UGMASTER", NameMapping.DataSetTypes_MapTcCliName("Master", NameMapping.UGDataSetTypes_MapTcCli_Enum.Cli_To_Tc));
            Assert.Equal("UGPART", NameMapping.DataSetTypes_MapTcCliName("specification", NameMapping.UGDataSetTypes_MapTcCli_Enum.Cli_To_Tc));
            Assert.Equal("STEP", NameMapping.DataSetTypes_MapTcCliName("step", NameMapping.UGDataSetTypes_MapTcCli_Enum.Cli_To_Tc));
        }

        [Fact]
        public void TheSubActionPlugInsAreFoundInTheToolsLibrary()
        {
            using (var root = new JobServerRoot())
            {
                // The factory scans this folder for a library named JobManager.CmdToolsLib.dll.
                // Copying the assembly that defines ObjectData_cls under that name gives the scan
                // action classes to find.
                string binPublic_DP = Directory.CreateDirectory(root.Path_DPNE("03-BinPublic.ClientServer")).FullName;
                File.Copy(typeof(ObjectData_cls).Assembly.Location, Path.Combine(binPublic_DP, "JobManager.CmdToolsLib.dll"));
                // The static folder is set before the lookups because SubActionParametersGet below
                // is given no folder argument.
                SubActionSettings_cls.BinPublic_ClientServer_DP = binPublic_DP;

                Assert.Contains("JobControl_2018_10", SubActionSettingsFactory_cls.GetActions(binPublic_DP));
                // The subactions of JobControl_2018_10 come back in this order, with the UnKown
                // entry first.
                Assert.Equal(new[] { "UnKown", "ControlActivStatus" }, SubActionSettingsFactory_cls.GetSubactions("JobControl_2018_10", binPublic_DP));
                var parameters = SubActionSettingsFactory_cls.SubActionParametersGet("JobControl_2018_10", "ControlActivStatus").Select(p => p.ParameterName).ToList();
                Assert.Equal(new[] { "JobRoot_DP", "Type", "Name", "Status", "Description" }, parameters);
                // each action found is one the program's start runs (the mail tool under its namespace's name)
                Assert.Contains("MailCmd", SubActionSettingsFactory_cls.GetActions(binPublic_DP));
                // Every action name the scan returns must be a key of the controller's tool table.
                // An action class with no matching tool makes this list non-empty.
                Assert.Empty(SubActionSettingsFactory_cls.GetActions(binPublic_DP).Where(a => !JobManager.CmdTools.Controller.MainController.CmdToolsGet().ContainsKey(a)));
            }
        }

        [Fact]
        public void ACustomVariableNotNamedYetLeavesTheRulesArgumentsAsTheyAre()
        {
            var rule = new OpenFileRule { Arguments = "-part #ObjectName#" };
            rule.CustomVariables.Variables.Add(new CustomVariable_cls { Input = "#ObjectPuid#" });

            Assert.Equal("-part #ObjectName#", rule.CustomVariables.CustomVarReplace(rule.Arguments, new ObjectData_cls { ObjectName = "4711_A" }));
        }

        [Fact]
        public void AProcessGroupsParamsPanelNamedByItsFileNameLoadsWhenStartedFromAnotherFolder()
        {
            // the assembly list offers the panels' file names from the program's folder
            string workingDir = Directory.GetCurrentDirectory();
            // The panel assembly is named only by its file name. Moving the current directory to
            // the temp folder checks that the name is resolved against the program's folder, not
            // the working directory. The finally block restores the directory because it is
            // process-wide.
            try
            {
                Directory.SetCurrentDirectory(Path.GetTempPath());
                var config = new VALSALOR.PlmJobManager.OnDemand.ParamsPanel.Contract.ParameterPanelConfig("JobManager.Tests.dll", typeof(TestParamsPanel).FullName);

                Assert.True(config.ParamPanelAssemblyOK);
                Assert.NotNull(config.ParamsPanelInstanceCreate());
            }
            finally
            {
                Directory.SetCurrentDirectory(workingDir);
            }
        }

        /// <summary>
        /// This is the smallest panel the config can create from its full type name.
        /// CheckParamsAndValues reports true only while no handler is attached to DataChanged.
        /// </summary>
        public class TestParamsPanel : VALSALOR.PlmJobManager.OnDemand.ParamsPanel.Contract.IParamsPanel
        {
            public event VALSALOR.PlmJobManager.OnDemand.ParamsPanel.Contract.IParamsPanel.DataChangedEventHandler DataChanged;
            public VALSALOR.PlmJobManager.OnDemand.ParamsPanel.Contract.Parameters Parameters { get; set; }
            public string ParamValueLine => "";
            public bool CheckParamsAndValues() => DataChanged == null;
        }
    }
}
