namespace JobManager.CmdTools.CheckBox
{
    /// <summary>
    /// The texts the CheckBox compare report is labelled with: a description of the report and
    /// the short and full names of the two extractions it compares (CB1, CB2).
    /// </summary>
    public class CBReportSettings_cls
    {
        private string _CBReportDesc = "";
        private string _CB1DescShort = "";
        private string _CB1DescFull = "";
        private string _CB2DescShort = "";
        private string _CB2DescFull = "";

        public string CBReportDesc
        {
            get { return _CBReportDesc; }
            set { _CBReportDesc = value; }
        }

        public string CB1DescShort
        {
            get { return _CB1DescShort; }
            set { _CB1DescShort = value; }
        }

        public string CB1DescFull
        {
            get { return _CB1DescFull; }
            set { _CB1DescFull = value; }
        }

        public string CB2DescShort
        {
            get { return _CB2DescShort; }
            set { _CB2DescShort = value; }
        }

        public string CB2DescFull
        {
            get { return _CB2DescFull; }
            set { _CB2DescFull = value; }
        }
    }
}
