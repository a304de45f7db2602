namespace JobManager_CmdTools_CBSettingsMgr.Entities.DataModels.JobDetailsXml
{
    /// <summary>
    /// The details of a job as its job details XML gives them: its scheduler and flow, the domain whose indexes
    /// hold them, and the batch log and scheduler paths on the file share.
    /// </summary>
    public class XMLJobDetails
    {
        public string Id_Scheduler { get; set; }
        public string Id_Flow { get; set; }
        public string Domain { get; set; }
        public string NfsBatchLogPath { get; set; }
        public string NfsBatchSchPath { get; set; }
    }
}
