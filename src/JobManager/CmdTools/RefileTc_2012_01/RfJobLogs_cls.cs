/*
 * Holds per-job log state as plain settable properties: two string lists of log text, an
 * NxSyslogAnalyse_cls object and the JobTemp_DP string.
 */
using System.Xml.Serialization;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Collections.Generic;

namespace JobManager.CmdTools.RefileTc_2012_01
{
    public class RfJobLogs_cls
    {
        private List<string> _RfJobLogTxt;
        public List<string> RfJobLogTxt
        {
            get { return _RfJobLogTxt; }
            set { _RfJobLogTxt = value; }
        }

        /// <summary>
        /// A separate list from RfJobLogTxt; nothing here moves or copies lines between the two.
        /// </summary>
        private List<string> _RfJobLogfailedTxt;
        public List<string> RfJobLogfailedTxt
        {
            get { return _RfJobLogfailedTxt; }
            set { _RfJobLogfailedTxt = value; }
        }
        private NxSyslogAnalyse_cls _NxSyslogFile_Obj;
        public NxSyslogAnalyse_cls NxSyslogFile_Obj
        {
            get { return _NxSyslogFile_Obj; }
            set { _NxSyslogFile_Obj = value; }
        }


        private string _JobTemp_DP;
        public string JobTemp_DP
        {
            get { return _JobTemp_DP; }
            set { _JobTemp_DP = value; }
        }
        /// <summary>
        /// Creates both lists and the analysis object so callers can use them at once without null
        /// checks. JobTemp_DP stays null until it is set, and any setter can still replace a member
        /// with null.
        /// </summary>
        public RfJobLogs_cls()
        {
            RfJobLogTxt = new List<string>();
            RfJobLogfailedTxt = new List<string>();
            NxSyslogFile_Obj = new NxSyslogAnalyse_cls();
        }

    }
}
