namespace JobManager.CmdTools.TCDataQuality_2016_09
{
    /// <summary>
    /// One line of a data quality report: the object's name, the value checked (e.g. its release
    /// state) and whether that value is an issue case.
    /// </summary>
    public class ObjectPropsForReport_cls
    {
        public ObjectPropsForReport_cls(string Name_p, string Description_p, bool IssueCase_p)
        {
            Name = Name_p;
            Description = Description_p;
            IssueCase = IssueCase_p;
        }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool IssueCase { get; set; }
    }
}
