/*
 * Fetches one job's schedule settings from Elasticsearch and copies selected Scheduler fields into
 * a ScheduleSettings.
 */
using JobManager_CmdTools_CBSettingsMgr;
using Nest;
using System.Linq;
using Domain.DataModels;
using GettingSettingsFromElastic;
using JsonSerializer = Newtonsoft.Json.JsonSerializer;

namespace JobManager_CmdTools_CBSettingsMgr
{
    public class JobSettingsRetriever
    {
        public static ScheduleSettings GetSettings(ElasticClient client, string domain, int jobId)
        {
            // The index is chosen per domain, so domain "x" reads from talreria_tbl_scheduler_x;
            // an unknown domain points the search at an index that may not exist.
            var indexName = $"talreria_tbl_scheduler_{domain}" +
                            $"";

            // Runs a match query on Id_Scheduler with up to 1000 hits; match is analyzed full-text
            // search, so hits come back ordered by score.
            var result = client.Search<Scheduler>(s =>
                    s.Size(1000)
                        .Index(indexName)
                        .Query(q => q
                            .Match(m => m
                                .Field("Id_Scheduler")
                                .Query(jobId.ToString()))));


            // Only the first hit is used, and with no hits First throws InvalidOperationException.
            return result.Hits
                .Select(v =>
                    new ScheduleSettings
                    {
                        Date = v.Source.dt_start,
                        Frequency= v.Source.FrequencyValue,
                        FrequencyType = v.Source.Id_FrequencyType,
                        Duration = v.Source.Duriation,
                        FlowValue = v.Source.Flow_Num,
                        Application = v.Source.Id_Application,
                        Component = v.Source.Id_ComponentType,
                        Subcomponent = v.Source.Id_ComponentAssembly
                    })
                .ToList().First();

        }
    }
}
