/*
 * Reads the REAL figure from a syslog line that begins with "SQL" followed by spaces, and stores
 * it in MeasureResult.CpuSQLReal. Unlike the CPU parsers, the pattern has no CPU figure before
 * REAL.
 */
using System.Globalization;
using System.Text.RegularExpressions;

namespace JobManager.CmdTools.PLMPerfSyslogParser_2012_01
{
    
    public class SqlSyslogLineParser : ISyslogLineParser
    {
        public SqlSyslogLineParser()
            : base()
        {
        }

        #region ISyslogLineParser Members

        public string LineBeginString
        {
            get
            {
                // The trailing spaces are part of the prefix. The dispatcher's StartsWith test and
                // the regex both require them.
                return "SQL         ";
            }
        }

        /// <summary>
        /// Pre-Conditions: line.Contains(StartsWith)
        /// Post-Conditions: result contains value
        /// </summary>
        public void ParseLine(string line, ref MeasureResult into)
        {
            // Only one group is captured: the REAL value. The '.' matches any character, so a
            // comma decimal such as "0,75" matches and is converted below.
            string pattern = LineBeginString +
                             "[ ]+REAL = " +
                                "[ ]+([0-9]+.[0-9]+).*";
            Regex regex = new Regex(pattern);
            Match match = regex.Match(line);
            double doubleOut;
            // The value is set only if CpuSQLReal is still null, with the comma replaced by a
            // point for invariant parsing. "0,75" becomes 0.75.
            if (match.Success && match.Groups.Count > 1 && match.Groups[1].Success
                && !into.CpuSQLReal.HasValue
                && double.TryParse(match.Groups[1].Value.ToString().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out doubleOut))
            {
                into.CpuSQLReal = doubleOut;
            }
        }

        #endregion
    }
}
