/*
 * Takes the real time from a "Loaded and displayed" syslog line into MeasureResult.CpuTOTALReal.
 * The CPU time group is matched but not stored.
 */
using System;
using System.Globalization;

using System.Text.RegularExpressions;


namespace JobManager.CmdTools.PLMPerfSyslogParser_2012_01
{
    public class LoadedAndDisplaySyslogLineParser : ISyslogLineParser
    {
        public LoadedAndDisplaySyslogLineParser()
        {
        }

        public string LineBeginString
        {
            get
            {
                return "Loaded and displayed";
            }
        }

        public void ParseLine(string line_p, ref MeasureResult MeasureResult_p)
        {
            string regText = this.LineBeginString + ".* CPU time:[ ]+([0-9]+.[0-9]+)[ ]secs, Real time:[ ]+([0-9]+.[0-9]+).*";

            Match m = new Regex(regText).Match(line_p);

            double v;

            // Only the first matching line fills the value. The unescaped '.' in the pattern lets
            // "2,50" match, and swapping the comma for a dot makes it parse as 2.5 under the
            // invariant culture.
            if (m.Success && m.Groups.Count > 2 && m.Groups[2].Success && !MeasureResult_p.CpuTOTALReal.HasValue)
                if (double.TryParse(m.Groups[2].Value.ToString().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out v))
                    MeasureResult_p.CpuTOTALReal = v;
        }
    }
}
