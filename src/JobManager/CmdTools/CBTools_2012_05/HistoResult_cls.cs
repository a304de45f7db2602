namespace JobManager.CmdTools.CBTools_2012_05
{
    /// <summary>
    /// The histogram of a difference image (black and white pixel counts) and the share of
    /// differing (black) pixels in parts per million, with the code and message of the run
    /// that read it (0 = OK).
    /// </summary>
    public class HistoResult_cls
    {
        public long HistoBlackPoints { get; set; }
        public long HistoWhitePoints { get; set; }
        public long HistoSum { get; set; }
        public long HistoPPm { get; set; }
        /// <summary>
        /// True when the PPM value was got from a merged image without error.
        /// </summary>
        public bool HistoPPmValueGetWasSuccesFullProcessed { get; set; }
        public int RunResultCode { get; set; }
        public string RunResultMessage { get; set; } = "";
    }
}
