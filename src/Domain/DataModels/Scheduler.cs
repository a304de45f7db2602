namespace Domain.DataModels
{
    /// <summary>
    /// One record of a domain's scheduler index (talreria_tbl_scheduler_&lt;domain&gt;): a scheduled job with
    /// one of its input parameters. The fields are named and kept as the index stores them.
    /// </summary>
    public class Scheduler
    {
        public string Id_Scheduler { get; set; }
        public string dt_start { get; set; }
        public string FrequencyValue { get; set; }
        public string Id_FrequencyType { get; set; }
        public string Duriation { get; set; }
        public string Flow_Num { get; set; }
        public string Id_Application { get; set; }
        public string Id_ComponentType { get; set; }
        public string Id_ComponentAssembly { get; set; }
        public string Input_TypeName { get; set; }
        public string InputValue { get; set; }
        public string pr_IndxPostClassname { get; set; }
        public string pr_JobPostClassname { get; set; }
    }
}
