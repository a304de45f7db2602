/*
 * Reads the REAL figure from a syslog line that begins with "TOTAL CPU =" and stores it in
 * MeasureResult.CpuTOTALReal, keeping the first value found. The "TOTAL   CPU =" parser writes the
 * same field for lines with wider spacing.
 */
using System.Globalization;
using System.Text.RegularExpressions;

namespace JobManager.CmdTools.PLMPerfSyslogParser_2012_01
{
    
    public class TotalCpuSyslogLineParser : ISyslogLineParser
    {
        public TotalCpuSyslogLineParser()
            : base()
        {
        }

        #region ISyslogLineParser Members

        public string LineBeginString
        {
            get
            {
                return "TOTAL CPU =";
            }
        }

        /// <summary>
        /// Pre-Conditions: line.Contains(StartsWith)
        /// Post-Conditions: result contains value
        /// </summary>
        public void ParseLine(string line, ref MeasureResult into)
        {
            // There is no ".*" after the first number, so the CPU figure must be followed directly
            // by spaces and "REAL = ". Group 2, the REAL figure, is the one used. For example,
            // "TOTAL CPU =  5.10  REAL =  7,25" gives 7.25.
            string pattern = LineBeginString +
                             "[ ]+([0-9]+.[0-9]+)" +
                             "[ ]+REAL = " +
                             "[ ]+([0-9]+.[0-9]+).*";
            Regex regex = new Regex(pattern);
            Match match = regex.Match(line);
            double doubleOut;
            // The field is set only while still null, so a CpuTOTALReal set earlier by either
            // total parser is kept.
            if (match.Success && match.Groups.Count > 2 && match.Groups[2].Success
                && !into.CpuTOTALReal.HasValue
                && double.TryParse(match.Groups[2].Value.ToString().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out doubleOut))
            {
                into.CpuTOTALReal = doubleOut;
            }
        }

        #endregion
    }
}
