namespace VALSALOR.Tools
{
    /// <summary>
    /// What a time schedule allows the job client to do in the current time segment, read from
    /// the schedule string by TimeScheduler_cls: how many jobs may run (JOBSMAX=), the repeat
    /// interval in seconds (REDO=) and whether the client shall reboot.
    /// </summary>
    public class JobClientControl_cls
    {
        public JobClientControl_cls()
        {
            ResetToDefaultValue();
        }

        public int JobExecuteMax { get; set; }

        public int RedoIntervall { get; set; }

        /// <summary>
        /// 1 while a repeat interval is set, else 0.
        /// </summary>
        public int RedoIntervallActiv
        {
            get { return RedoIntervall > 0 ? 1 : 0; }
        }

        public bool RebootDo { get; set; }

        public void ResetToDefaultValue()
        {
            JobExecuteMax = 1;
            RedoIntervall = 0;
            RebootDo = false;
        }
    }
}
