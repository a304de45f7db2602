/*
 * Holds the logging state for one part-utility job: a list of log lines, a separate list for
 * failed entries, an NX syslog analyser and a temp directory path. The constructor creates both
 * lists and the analyser, so callers can append to them right away without null checks.
 */
using System.Collections.Generic;

namespace JobManager.CmdTools.PartUtility_2018_04
{
    public class PUJobLogs_cls
    {
        #region constructors

        public PUJobLogs_cls()
        {
            _PUJobLogTxt = new List<string>();
            _PUJobLogfailedTxt = new List<string>();
            NxSyslogFile_Obj = new NxSyslogAnalyse_cls();
        }

        #endregion

        System.Collections.Generic.List<string> _PUJobLogTxt;
        public System.Collections.Generic.List<string> PUJobLogTxt
        {
            get { return _PUJobLogTxt; }
            set { _PUJobLogTxt = value; }
        }

        System.Collections.Generic.List<string> _PUJobLogfailedTxt;
        public System.Collections.Generic.List<string> PUJobLogfailedTxt
        {
            get { return _PUJobLogfailedTxt; }
            set { _PUJobLogfailedTxt = value; }
        }

        NxSyslogAnalyse_cls _NxSyslogFile_Obj;
        public NxSyslogAnalyse_cls NxSyslogFile_Obj
        {
            get { return _NxSyslogFile_Obj; }
            set { _NxSyslogFile_Obj = value; }
        }

        /// <summary>
        /// The temp directory path is not set by the constructor, so it stays null until a caller
        /// assigns it.
        /// </summary>
        string _JobTemp_DP;
        public string JobTemp_DP
        {
            get { return _JobTemp_DP; }
            set { _JobTemp_DP = value; }
        }

    }
}
