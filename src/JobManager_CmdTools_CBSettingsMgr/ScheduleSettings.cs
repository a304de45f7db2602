/*
 * String-only settings that JobSettingsRetriever.GetSettings fills from a Scheduler hit. They
 * cover the start date, frequency value and type, duration, flow number, application, and
 * component type and assembly ids.
 */
namespace JobManager_CmdTools_CBSettingsMgr
{
    public class ScheduleSettings 
    {
        public string Date { get; set; }
        public string Frequency { get; set; }
        public string FrequencyType { get; set; }
        public string Duration { get; set; }
        public string FlowValue { get; set; }
        public string Application { get; set; }
        public string Component { get; set; }
        public string Subcomponent { get; set; }

        public ScheduleSettings()
        {

        }
    }
}
