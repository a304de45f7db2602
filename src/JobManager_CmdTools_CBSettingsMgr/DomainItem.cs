/*
 * One search group: a domain plus name/value pairs that SchedulerQueryBuilder turns into match
 * clauses that must all hold.
 */
using System.Collections.Generic;

namespace JobManager_CmdTools_CBSettingsMgr
{
    public class DomainItem
    {
        public string domain { get; set; }
        public List<ItemValue> items { get; set; }
    }

    public class ItemValue
    {
    public string name { get; set; }
    public string value { get; set; }
    }
}
