using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Domain.DataModels;
using GettingSettingsFromElastic;
using GettingSettingsFromElastic.ExportToTree;
using JobManager_CmdTools_CBSettingsMgr;
using JobManager_CmdTools_CBSettingsMgr.Entities.DataModels.JobDetailsXml;
using Nest;
using Xunit;

namespace JobManager.Tests.Elastic
{
    /// <summary>
    /// The Elasticsearch stand-in on a free port of 127.0.0.1, and a client for it that keeps the data models'
    /// field names, as the indexes have them.
    /// </summary>
    public sealed class ElasticServer : IDisposable
    {
        readonly Process process;
        public readonly ElasticClient Client;

        public ElasticServer()
        {
            process = Integrations.Stubs.Start("ElasticsearchServer", "0");
            var port = process.StandardOutput.ReadLine().Split(' ')[1];
            Client = new ElasticClient(new ConnectionSettings(new Uri("http://127.0.0.1:" + port))
                .DefaultFieldNameInferrer(n => n));
        }

        public void Dispose()
        {
            if (!process.HasExited) process.Kill();
        }
    }

    /// <summary>
    /// A job's scheduler settings (JobSettingsRetriever) and a scheduler's flow rows (CallServiceElastic) read from
    /// the stand-in, each test on the documents it indexes in a domain of its own.
    /// </summary>
    public class ElasticSettingsTests : IClassFixture<ElasticServer>
    {
        readonly ElasticClient client;

        public ElasticSettingsTests(ElasticServer server)
        {
            client = server.Client;
        }

        void Index<T>(string index, T document) where T : class
        {
            Assert.True(client.Index(document, i => i.Index(index)).IsValid);
        }

        static Scheduler Input(string idScheduler, string type, string value, string start = "2024-05-01 06:00")
        {
            return new Scheduler
            {
                Id_Scheduler = idScheduler, dt_start = start, FrequencyValue = "2", Id_FrequencyType = "WEEK",
                Duriation = "90", Flow_Num = "12", Id_Application = "NX", Id_ComponentType = "CB_",
                Id_ComponentAssembly = "CB_FUP", Input_TypeName = type, InputValue = value
            };
        }

        [Fact]
        public void AJobsSettingsComeFromItsDomainsIndex()
        {
            Index("talreria_tbl_scheduler_plant1", Input("5150", "FlowName", "CheckBox", "2024-06-03 22:00"));
            Index("talreria_tbl_scheduler_plant1", Input("515", "FlowName", "CheckBox", "2024-01-01 00:00"));
            Index("talreria_tbl_scheduler_plant2", Input("5150", "FlowName", "CheckBox", "2030-12-31 23:59"));

            var settings = JobSettingsRetriever.GetSettings(client, "plant1", 5150);

            Assert.Equal(new[] {"2024-06-03 22:00", "2", "WEEK", "90", "12", "NX", "CB_", "CB_FUP"},
                new[]
                {
                    settings.Date, settings.Frequency, settings.FrequencyType, settings.Duration, settings.FlowValue,
                    settings.Application, settings.Component, settings.Subcomponent
                });
        }

        [Fact]
        public void ASchedulersFlowRowsFillTheTable()
        {
            Index("talreria_tbl_scheduler_plant3", Input("77", "FlowFilePath", "flows/cb.xml"));
            Index("talreria_tbl_scheduler_plant3", Input("77", "FlowName", "CheckBox"));
            Index("talreria_tbl_scheduler_plant3", Input("77", "extFilename", "in/TRAD_77.txt"));
            Index("talreria_tbl_scheduler_plant3", Input("777", "extFilename", "in/TRAD_777.txt"));
            Index("talreria_tbl_cb_flow_plant3",
                new CbFlow {Id_Flow = "31", Id_Flow_NonNative = "310", Id_Flow_NativeEasy = "311"});
            Index("talreria_tbl_flow_NonNative_plant3", new Flow {Id_Flow = "310", Nf_FlowDetailInfo = new byte[0]});
            Index("talreria_tbl_flow_nativeeasy_plant3", new Flow
            {
                Id_Flow = "311",
                Nf_FlowDetailInfo = Encoding.UTF8.GetBytes("<FlowDef><Input><extFilename Value=\"IN/trad_77.TXT\" " +
                                                           "BizContent=\"C:\\data\\TRAD_77.txt\"/></Input></FlowDef>")
            });
            var service = new CallServiceElastic();

            var table = service.GetSchDataByRowOrCol(client,
                new XMLJobDetails {Id_Scheduler = "77", Id_Flow = "31", Domain = "plant3"}, 0);

            Assert.Same(table, service.bindingTbl);
            Assert.Equal(new[] {"TRAD_77.txt=D:\\MIMEVANTestFileLocation\\Clearing\\input\\YYYY\\MM\\DD\\"},
                table.Rows.Cast<DataRow>().Select(r => r["name"] + "=" + r["value"]));
        }

        [Fact]
        public void AJobsSettingsFillTheSettingsTree()
        {
            Index("talreria_tbl_scheduler_plant5", Input("99", "FlowName", "CheckBox"));
            var settings = JobSettingsRetriever.GetSettings(client, "plant5", 99);
            var top = new TreeView().Nodes.Add("settings");
            top.Nodes.Add(new cbXMLExport.UIControlElement(ServerParams.intNativeEasyFlowKeyID.ToString()));
            SchedulerMethods.globalTopNode = top;
            SchedulerMethods.globalBGridColsetTree = new[]
                {new cbXMLExport.UIColumn {colGuide = new[] {"SCH", "FUP", "SCHEDULE_FLOW"}, headerText = "Flow"}};
            var job = new cbXMLExport.XMLJobDetails
            {
                Id_Scheduler = "99", Id_Type = new[] {settings.Application}, Id_ComponentType = new[] {settings.Component},
                Id_ComponentAssembly = new[] {settings.Subcomponent},
                forTreenodeMap1 = {{"SchInputPathType_SCHEDULE_FLOW", "SCHEDULE_FLOW"}}
            };

            Assert.Equal(0, SchedulerMethods.setTree(SchedulerMethods.GetFieldMaps(""), job, "export"));

            var path = new System.Collections.Generic.List<string>();
            for (var node = top.Nodes[0]; node != null; node = node.Nodes.Count == 1 ? node.Nodes[0] : null)
                path.Add(node.Text);
            Assert.Equal(new[] {"0", "NX", "CB_", "CB_FUP", "SCHEDULE_FLOW"}, path);
            Assert.Same(job, SchedulerMethods.globalTreenodeMap["SCHEDULE_FLOW"].Tag);
        }

        [Fact]
        public void AJobIdWithNoDocumentFailsOnTheFirstHit()
        {
            Index("talreria_tbl_scheduler_plant4", Input("88", "FlowName", "CheckBox"));

            var error = Assert.Throws<InvalidOperationException>(() =>
                JobSettingsRetriever.GetSettings(client, "plant4", 89));

            Assert.Contains("no elements", error.Message);
        }
    }
}
