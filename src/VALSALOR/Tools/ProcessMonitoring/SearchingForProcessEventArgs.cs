/*
 * Event data carrying a single read-only wait time, set when the arguments are constructed.
 */
using System;

namespace VALSALOR.Tools.ProcessMonitoring
{
    public class SearchingForProcessEventArgs : EventArgs
    {
        private TimeSpan WaitTime_lp;

        public TimeSpan WaitTime
        {
            get { return WaitTime_lp; }
        }

        public SearchingForProcessEventArgs(TimeSpan waitTimeLp)
        {
            WaitTime_lp = waitTimeLp;
        }
    }
}
