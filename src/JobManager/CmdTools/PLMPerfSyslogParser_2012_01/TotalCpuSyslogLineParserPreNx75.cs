/*
 * Reads the REAL figure from syslog lines that begin with "TOTAL   CPU =", with three spaces
 * before CPU, and stores it in MeasureResult.CpuTOTALReal. It applies the same pattern as the
 * single-space total parser and shares its target field.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic;

namespace JobManager.CmdTools.PLMPerfSyslogParser_2012_01
{
    
    public class TotalCpuSyslogLineParserPreNx75 : ISyslogLineParser
    {
        public TotalCpuSyslogLineParserPreNx75()
            : base()
        {
        }

        #region ISyslogLineParser Members

        public string LineBeginString
        {
            get
            {
                // The three spaces must match exactly, because the dispatcher checks this prefix
                // with StartsWith.
                return "TOTAL   CPU =";
            }
        }

        /// <summary>
        /// Pre-Conditions: line.Contains(StartsWith)
        /// Post-Conditions: result contains value
        /// </summary>
        public void ParseLine(string line, ref MeasureResult into)
        {
            // The CPU figure must be followed directly by spaces and then "REAL = " plus at least
            // one more space. Only group 2, the REAL figure, is read. The '.' matches any
            // character.
            string pattern = LineBeginString +
                             "[ ]+([0-9]+.[0-9]+)" +
                             "[ ]+REAL = " +
                             "[ ]+([0-9]+.[0-9]+).*";
            Regex regex = new Regex(pattern);
            Match match = regex.Match(line);
            double doubleOut;
            // The first line to set CpuTOTALReal wins, whether it came from this parser or the
            // other total parser.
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
