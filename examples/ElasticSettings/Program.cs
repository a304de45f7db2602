// Indexes a scheduler (job 4711 of domain "demo") and its flow into Elasticsearch at the address given, then reads
// the job's settings with JobSettingsRetriever and the scheduler's flow rows with CallServiceElastic, and prints them.
//   ElasticSettingsExample.exe http://127.0.0.1:<port>
using System;
using System.Data;
using System.Text;
using Domain.DataModels;
using GettingSettingsFromElastic;
using JobManager_CmdTools_CBSettingsMgr;
using JobManager_CmdTools_CBSettingsMgr.Entities.DataModels.JobDetailsXml;
using Nest;

namespace ElasticSettingsExample
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // Only the first argument is read; without it the usage goes to standard error and the
            // exit code is 2.
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: ElasticSettingsExample.exe http://127.0.0.1:<port>");
                return 2;
            }

            // The indexes keep the field names of the data models as they are written.
            var client = new ElasticClient(new ConnectionSettings(new Uri(args[0])).DefaultFieldNameInferrer(n => n));
            // Every document this builds shares the scheduler id, start, frequency, flow number
            // and component, and differs only in Input_TypeName and InputValue. The three calls
            // below therefore give three input rows of the same job.
            Scheduler Input(string type, string value) => new Scheduler
            {
                Id_Scheduler = "4711", dt_start = "2024-05-01 06:00", FrequencyValue = "1", Id_FrequencyType = "DAY",
                Duriation = "120", Flow_Num = "12", Id_Application = "NX", Id_ComponentType = "CB_",
                Id_ComponentAssembly = "CB_FTZ", Input_TypeName = type, InputValue = value
            };
            // All three rows go into the same index, and their Flow_Num 12 matches the Id_Flow of
            // the CbFlow document.
            client.Index(Input("FlowFilePath", "flows/checkbox.xml"), i => i.Index("talreria_tbl_scheduler_demo"));
            client.Index(Input("FlowName", "CheckBox"), i => i.Index("talreria_tbl_scheduler_demo"));
            client.Index(Input("extFilename", "in/MID_4711.txt"), i => i.Index("talreria_tbl_scheduler_demo"));
            // Links flow 12 to the non-native flow 120 indexed next.
            client.Index(new CbFlow {Id_Flow = "12", Id_Flow_NonNative = "120", Id_Flow_NativeEasy = "0"},
                i => i.Index("talreria_tbl_cb_flow_demo"));
            // The flow definition is stored as UTF-8 bytes of XML; its extFilename value matches
            // the extFilename input row above.
            client.Index(new Flow
            {
                Id_Flow = "120",
                Nf_FlowDetailInfo = Encoding.UTF8.GetBytes(
                    "<FlowDef><extFilename Value=\"in/MID_4711.txt\" BizContent=\"C:\\in\\MID_4711.txt\"/></FlowDef>")
            }, i => i.Index("talreria_tbl_flow_NonNative_demo"));

            // The domain and job number are the ones the documents above were indexed with.
            var settings = JobSettingsRetriever.GetSettings(client, "demo", 4711);
            Console.WriteLine("Job 4711: start {0}, every {1} {2}, duration {3}, flow {4}, application {5}, component {6}/{7}",
                settings.Date, settings.Frequency, settings.FrequencyType, settings.Duration, settings.FlowValue,
                settings.Application, settings.Component, settings.Subcomponent);

            var jobInfo = new XMLJobDetails {Id_Scheduler = "4711", Id_Flow = "12", Domain = "demo"};
            // jobInfo carries the scheduler, flow and domain of the indexed data. Each returned
            // row is printed by its name and value columns.
            var flow = new CallServiceElastic().GetSchDataByRowOrCol(client, jobInfo, 0);
            Console.WriteLine("Flow of scheduler 4711:");
            foreach (DataRow row in flow.Rows)
                Console.WriteLine("  {0} = {1}", row["name"], row["value"]);
            return 0;
        }
    }
}
