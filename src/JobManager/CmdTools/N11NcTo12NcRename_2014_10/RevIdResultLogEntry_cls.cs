/*
 * Pairs a revision ID to process with the ID it has after processing; lists of these sit in
 * ResultLogEntry_cls.RevIDs.
 */
namespace JobManager.CmdTools.N11NcTo12NcRename_2014_10
{
    public class RevIdResultLogEntry_cls
    {
        private string _RevIDtoProcess;
        private string _RevIDProcessed;

        public RevIdResultLogEntry_cls()
        {
        }

        public string RevIDtoProcess
        {
            get { return _RevIDtoProcess; }
            set { _RevIDtoProcess = value; }
        }

        public string RevIDProcessed
        {
            get { return _RevIDProcessed; }
            set { _RevIDProcessed = value; }
        }
    }
}
