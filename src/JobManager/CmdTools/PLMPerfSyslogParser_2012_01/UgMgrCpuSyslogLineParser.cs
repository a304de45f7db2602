/*
 * Reads the REAL figure from a syslog line that begins with "TCIN  CPU =" and stores it in
 * MeasureResult.CpuUGMGRReal. Only the first value found for a result is kept.
 */
using System.Globalization;
using System.Text.RegularExpressions;

namespace JobManager.CmdTools.PLMPerfSyslogParser_2012_01
{
    
    public class UgMgrCpuSyslogLineParser : ISyslogLineParser
    {
        public UgMgrCpuSyslogLineParser()
            : base()
        {
        }

        #region ISyslogLineParser Members

        public string LineBeginString
        {
            get
            {
                return "TCIN  CPU =";
            }
        }

        /// <summary>
        /// Pre-Conditions: line.Contains(StartsWith)
        /// Post-Conditions: result contains value
        /// </summary>
        public void ParseLine(string line, ref MeasureResult into)
        {
            // Group 1 is the CPU figure and is unused. ".*" allows any text between it and REAL.
            // Group 2 is the REAL figure. For example, "TCIN  CPU =  0.40 x  REAL =  2,00" gives
            // 2.0.
            string pattern = LineBeginString +
                                "[ ]+([0-9]+.[0-9]+).*" +
                             "[ ]+REAL = " +
                                "[ ]+([0-9]+.[0-9]+).*";
            Regex regex = new Regex(pattern);
            Match match = regex.Match(line);
            double doubleOut;
            // A field that is already set is left alone. A comma decimal is turned into a point
            // before invariant parsing.
            if (match.Success && match.Groups.Count > 2 && match.Groups[2].Success
                && !into.CpuUGMGRReal.HasValue
                && double.TryParse(match.Groups[2].Value.ToString().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out doubleOut))
            {
                into.CpuUGMGRReal = doubleOut;
            }
        }

        #endregion
    }
}
