/*
 * Builds an Elasticsearch bool query over Scheduler documents. Each DomainItem becomes a must
 * clause joining match queries for its name/value pairs, and the outer should needs at least two
 * of these groups to match.
 */
using System.Collections.Generic;
using System.Linq;
using Nest;
using DomainItem = JobManager_CmdTools_CBSettingsMgr.DomainItem;

namespace GettingSettingsFromElastic.QueryBuilder
{
    public class SchedulerQueryBuilder
    {
        public QueryContainer GetQuery(List<DomainItem> searchItems)
        {
            var minShouldMatch = "2";

            var should = new List<QueryContainer>();
            foreach(var domainItem in searchItems)
            {
                // Aggregate without a seed throws InvalidOperationException when a group has no
                // items; the && operator merges the matches into one bool must.
                var must = domainItem.items.Select(someItem => new QueryContainerDescriptor<Domain.DataModels.Scheduler>().Match(match => match.Field(someItem.name).Query(someItem.value))).Aggregate((y, x) => y && x);

                var boolContainer = new QueryContainerDescriptor<Domain.DataModels.Scheduler>().Bool(q => q.Must(must));
                should.Add(boolContainer);
            }
            return new QueryContainerDescriptor<Domain.DataModels.Scheduler>().Bool(q => q.Should(should.ToArray()).MinimumShouldMatch(minShouldMatch));
        }
    }
}
