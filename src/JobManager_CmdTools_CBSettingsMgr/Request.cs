/*
 * Request body: a service API environment path plus the DomainItem search groups that
 * SchedulerQueryBuilder.GetQuery accepts.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace JobManager_CmdTools_CBSettingsMgr
{
    public class Request
    {
        public string envPath2ServiceApi { get; set; }
        public List<DomainItem> searchItems { get; set; }

    }
}
