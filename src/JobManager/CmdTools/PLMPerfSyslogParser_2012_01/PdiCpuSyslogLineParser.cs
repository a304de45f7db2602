/*
 * Reads the REAL figure from a syslog line that begins with "PDI   CPU =" and stores it in
 * MeasureResult.CpuPDIReal. Only the first value found for a result is kept.
 */
using System.Globalization;
using System.Text.RegularExpressions;

namespace JobManager.CmdTools.PLMPerfSyslogParser_2012_01
{
    
    public class PdiCpuSyslogLineParser : ISyslogLineParser
    {
        public PdiCpuSyslogLineParser()
            : base()
        {
        }

        #region ISyslogLineParser Members

        public string LineBeginString
        {
            get
            {
                return "PDI   CPU =";
            }
        }

        /// <summary>
        /// Pre-Conditions: line.Contains(StartsWith)
        /// Post-Conditions: result contains value
        /// </summary>
        public void ParseLine(string line, ref MeasureResult into)
        {
            // Group 1 captures the CPU figure and is not used. Group 2 captures the REAL figure.
            // Each unescaped '.' matches any character, so "3,45" also matches. "REAL = " must be
            // followed by at least one more space. For example, "PDI   CPU =   1.20 ...  REAL =
            // 3,45" yields 3.45.
            string pattern = LineBeginString +
                                "[ ]+([0-9]+.[0-9]+).*" +
                             "[ ]+REAL = " +
                                "[ ]+([0-9]+.[0-9]+).*";
            Regex regex = new Regex(pattern);
            Match match = regex.Match(line);
            double doubleOut;
            // The field is written only while it is still null, so an earlier line wins. A value
            // that fails to parse leaves the field unchanged.
            if (match.Success && match.Groups.Count > 2 && match.Groups[2].Success
                && !into.CpuPDIReal.HasValue
                && double.TryParse(match.Groups[2].Value.ToString().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out doubleOut))
            {
                into.CpuPDIReal = doubleOut;
            }
        }

        #endregion
    }
}
