namespace JobManager_CmdTools_CBSettingsMgr
{
    /// <summary>
    /// Parameter bag of a flat-file request: the flat files, each with its source type and its name/value
    /// columns.
    /// </summary>
    public class BagFlatFile
    {
        public flatFile[] flatFile { get; set; }
    }

    public class flatFile
    {
        public string srcType { get; set; }
        public itemBag[] columnBag { get; set; }
    }

    public class itemBag
    {
        public string name { get; set; }
        public string value { get; set; }
    }
}
