/*
 * Starts a search server process once for the test class, builds a NEST client on its port, and
 * indexes Scheduler, CbFlow and Flow documents into indexes named after a domain that no other
 * test uses. JobSettingsRetriever.GetSettings reads a job's settings from its domain.
 * CallServiceElastic fills a name/value table from a scheduler's inputs and flow details.
 * SchedulerMethods.setTree builds a settings tree from those settings. The tree tests rely on
 * SchedulerMethods' static fields, so SettingsTree resets them before each build.
 */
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
            // The process's first output line is split on spaces and its second word taken as the
            // port, so the constructor blocks until that line is written.
            var port = process.StandardOutput.ReadLine().Split(' ')[1];
            // NEST camel-cases property names by default; the identity inferrer makes documents be
            // indexed and read under names such as Id_Scheduler, exactly as the models spell them.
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
            // Each index call must succeed, so a refused document fails the test here rather than
            // as a missing hit later.
            Assert.True(client.Index(document, i => i.Index(index)).IsValid);
        }

        /// <summary>
        /// Every field but the scheduler id, input type, input value and start date is fixed, so
        /// the settings tests expect "2", "WEEK", "90", "12", "NX", "CB_" and "CB_FUP" back.
        /// </summary>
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
            // Only this plant1 document with id 5150 may give the settings. The plant2 document
            // shares its id and the one for 515 shares its index, and each has a start date that
            // would show if it were read.
            Index("talreria_tbl_scheduler_plant1", Input("5150", "FlowName", "CheckBox", "2024-06-03 22:00"));
            Index("talreria_tbl_scheduler_plant1", Input("515", "FlowName", "CheckBox", "2024-01-01 00:00"));
            Index("talreria_tbl_scheduler_plant2", Input("5150", "FlowName", "CheckBox", "2030-12-31 23:59"));

            var settings = JobSettingsRetriever.GetSettings(client, "plant1", 5150);

            // The expected values trace dt_start, FrequencyValue, Id_FrequencyType, Duriation,
            // Flow_Num, Id_Application, Id_ComponentType and Id_ComponentAssembly onto Date
            // through Subcomponent, in that order.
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
            // Scheduler 77 has three inputs but only one extFilename; scheduler 777's extFilename
            // sits in the same index and must give no row.
            Index("talreria_tbl_scheduler_plant3", Input("77", "FlowFilePath", "flows/cb.xml"));
            Index("talreria_tbl_scheduler_plant3", Input("77", "FlowName", "CheckBox"));
            Index("talreria_tbl_scheduler_plant3", Input("77", "extFilename", "in/TRAD_77.txt"));
            Index("talreria_tbl_scheduler_plant3", Input("777", "extFilename", "in/TRAD_777.txt"));
            // The CbFlow links flow 31 to non-native flow 310, whose detail is empty, and to
            // native-easy flow 311, whose detail holds an extFilename that differs from scheduler
            // 77's only in letter case.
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
            // One row results: its name is the file name of scheduler 77's extFilename, and its
            // value is a folder rather than the BizContent path of the flow detail.
            Assert.Equal(new[] {"TRAD_77.txt=D:\\MIMEVANTestFileLocation\\Clearing\\input\\YYYY\\MM\\DD\\"},
                table.Rows.Cast<DataRow>().Select(r => r["name"] + "=" + r["value"]));
        }

        /// <summary>
        /// An empty settings tree under its master node, with the guide column given, as the settings manager starts
        /// an export: no tree, job or pane path is kept from an export before.
        /// </summary>
        static TreeNode SettingsTree(string[] colGuide, string fieldsConfig = "")
        {
            // All of these are static fields of SchedulerMethods, shared by every test that builds
            // a tree, so each is reset here before a build.
            SchedulerMethods.globalTreenodeMap.Clear();
            SchedulerMethods.forCacheTreenodeMap.Clear();
            SchedulerMethods.globalTPaneStack.Clear();
            SchedulerMethods.globalBGridDatasetTree = new DataSet();
            SchedulerMethods.cachedJD = null;
            SchedulerMethods.globalPTopNode = null;
            SchedulerMethods.globalFieldsConfigFile = fieldsConfig;
            var top = new TreeView().Nodes.Add("settings");
            top.Nodes.Add(new cbXMLExport.UIControlElement(ServerParams.intNativeEasyFlowKeyID.ToString()));
            SchedulerMethods.globalTopNode = top;
            // A single guide column holds the given guide path and the header "Flow", which the
            // guide table's column later takes as its caption.
            SchedulerMethods.globalBGridColsetTree = new[] {new cbXMLExport.UIColumn {colGuide = colGuide, headerText = "Flow"}};
            return top;
        }

        static cbXMLExport.XMLJobDetails Job(ScheduleSettings settings, string id, string property, string key)
        {
            // Application, component and subcomponent go in as one-element arrays and become the
            // tree's levels under the master child; forTreenodeMap1 maps the key to the job's
            // property.
            return new cbXMLExport.XMLJobDetails
            {
                Id_Scheduler = id, Id_Type = new[] {settings.Application}, Id_ComponentType = new[] {settings.Component},
                Id_ComponentAssembly = new[] {settings.Subcomponent}, forTreenodeMap1 = {{key, property}}
            };
        }

        [Fact]
        public void AJobsSettingsFillTheSettingsTree()
        {
            Index("talreria_tbl_scheduler_plant5", Input("99", "FlowName", "CheckBox"));
            var settings = JobSettingsRetriever.GetSettings(client, "plant5", 99);
            var top = SettingsTree(new[] {"SCH", "FUP", "SCHEDULE_FLOW"});
            var job = Job(settings, "99", "SCHEDULE_FLOW", "SchInputPathType_SCHEDULE_FLOW");

            Assert.Equal(0, SchedulerMethods.setTree(SchedulerMethods.GetFieldMaps(""), job, "export"));

            var path = new System.Collections.Generic.List<string>();
            // The walk goes down while a node has exactly one child, so the expected path is a
            // single unbranched chain from the master child to the property node.
            for (var node = top.Nodes[0]; node != null; node = node.Nodes.Count == 1 ? node.Nodes[0] : null)
                path.Add(node.Text);
            Assert.Equal(new[] {"0", "NX", "CB_", "CB_FUP", "SCHEDULE_FLOW"}, path);
            // The property node is registered in globalTreenodeMap under its name and carries the
            // job as its Tag.
            Assert.Same(job, SchedulerMethods.globalTreenodeMap["SCHEDULE_FLOW"].Tag);
        }

        [Fact]
        public void AnExportWritesTheConfiguredFieldsUnderTheJobsPanes()
        {
            Index("talreria_tbl_scheduler_plant6", Input("66", "FlowName", "CheckBox"));
            var settings = JobSettingsRetriever.GetSettings(client, "plant6", 66);
            // In this fields file, FrequencyType and Duration go under a Schedule pane, FlowValue
            // has no pane and the new name flow, and Note01 sits under Notes.
            var top = SettingsTree(new[] {"SCH", "FUP", "SCHEDULE_FLOW"},
                "<Fields><Schedule><Field sysFieldName='FrequencyType' trueFieldName='frequencyType' tagAttribute='Schedule'/>" +
                "<Field sysFieldName='Duration' tagAttribute='Schedule'/></Schedule>" +
                "<Field sysFieldName='FlowValue' trueFieldName='flow'/><Field sysFieldName='Note01' tagAttribute='Notes'/></Fields>");
            var job = Job(settings, "66", "SCHEDULE_FLOW", "SchInputPathType_SCHEDULE_FLOW");
            job.fields["FrequencyType"] = settings.FrequencyType;
            job.fields["Duration"] = settings.Duration;
            job.fields["FlowValue"] = settings.FlowValue;

            Assert.Equal(0, SchedulerMethods.setTree(SchedulerMethods.GetFieldMaps(""), job, "export"));

            var panes = top.Nodes[0].Nodes["NX"].Nodes["CB_"].Nodes["CB_FUP"];
            // Each node is named by trueFieldName, or by sysFieldName when none is given, as for
            // Duration, and it carries the job's value as its Tag.
            Assert.Equal(new object[] {"WEEK", "90", "12"}, new[]
            {
                panes.Nodes["Schedule"].Nodes["frequencyType"].Tag, panes.Nodes["Schedule"].Nodes["Duration"].Tag,
                panes.Nodes["flow"].Tag
            });
            // The Notes pane is not made, as the job has no value for its only field; the pane
            // stack is empty again once the export is done.
            Assert.Null(panes.Nodes["Notes"]);
            Assert.Empty(SchedulerMethods.globalTPaneStack);
        }

        [Fact]
        public void AJobOfTheCachedShapeTakesTheGuideColumnsOfTheCachedJobsTopNode()
        {
            Index("talreria_tbl_scheduler_plant7", Input("70", "FlowName", "CheckBox"));
            var settings = JobSettingsRetriever.GetSettings(client, "plant7", 70);
            SettingsTree(new[] {"FM", "FUP", "JOB_CMD"});
            // Three jobs of the same shape, JOB_CMD under the FM guide path, are built; only the
            // first has a Flow_JOB value.
            var jobs = new[] {"70", "71", "72"}.Select(id => Job(settings, id, "JOB_CMD", "SchInputPathType_JOB_CMD")).ToArray();
            jobs[0].fields["Flow_JOB"] = settings.FlowValue;

            foreach (var job in jobs)
                Assert.Equal(0, SchedulerMethods.setTree(SchedulerMethods.GetFieldMaps(""), job, "export"));

            // After the three builds, the first job's top node is JOB and the third job has the
            // first one's Flow_JOB value. The GuideCols table holds a Flow_JOB column, captioned
            // from the guide column's header and first in order, with that value in its first row.
            Assert.Equal("JOB", jobs[0].topNode);
            Assert.Equal("12", jobs[2].fields["Flow_JOB"]);
            var column = SchedulerMethods.globalBGridDatasetTree.Tables["GuideCols"].Columns["Flow_JOB"];
            Assert.Equal(new object[] {"Flow", 0, "12"}, new object[] {column.Caption, column.Ordinal, column.Table.Rows[0][column]});
        }

        [Fact]
        public void AJobIdWithNoDocumentFailsOnTheFirstHit()
        {
            Index("talreria_tbl_scheduler_plant4", Input("88", "FlowName", "CheckBox"));

            var error = Assert.Throws<InvalidOperationException>(() =>
                JobSettingsRetriever.GetSettings(client, "plant4", 89));

            // The message speaks of no elements, as LINQ's Enumerable.First does on an empty
            // sequence.
            Assert.Contains("no elements", error.Message);
        }
    }
}
