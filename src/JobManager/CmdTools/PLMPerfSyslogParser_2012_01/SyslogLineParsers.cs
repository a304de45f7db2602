/*
 * Bundles a fixed set of line parsers behind ISyslogLineParsers. LineBeginStrings reports the
 * prefix of each parser. ParseLine hands a line to every parser whose prefix starts it, and all
 * parsers write into the same MeasureResult. Because each parser skips a field that is already
 * set, feeding a sequence of lines fills each field from the first line that matches.
 */
using System.Collections.Generic;

namespace JobManager.CmdTools.PLMPerfSyslogParser_2012_01
{
    
    public class SyslogLineParsers : ISyslogLineParsers
    {
        private readonly IEnumerable<ISyslogLineParser> syslogLineParserInstances;

        public SyslogLineParsers()
        {
            // The parser list is built once per instance and reused for every line.
            syslogLineParserInstances = SyslogLineParsersGet();
        }

        #region Private
        
        private IEnumerable<ISyslogLineParser> SyslogLineParsersGet()
        {
            List<ISyslogLineParser> syslogLineParsers = new List<ISyslogLineParser>();

            // This parser and the next both fill CpuTOTALReal, each for its own prefix spacing.
            // Whichever matching line arrives first sets the value.
            syslogLineParsers.Add(new TotalCpuSyslogLineParser());
            syslogLineParsers.Add(new TotalCpuSyslogLineParserPreNx75());
            syslogLineParsers.Add(new LoadedAndUpSyslogLineParser());
            syslogLineParsers.Add(new UgMgrCpuSyslogLineParser());
            syslogLineParsers.Add(new PdiCpuSyslogLineParser());
            syslogLineParsers.Add(new SqlSyslogLineParser());
            syslogLineParsers.Add(new LoadedAndDisplaySyslogLineParser());

            return syslogLineParsers;
        }
        #endregion

        #region ISyslogLineParsers Members

        public IEnumerable<string> LineBeginStrings
        {
            get
            {
                // Builds a new list on each access, in registration order.
                List<string> syslogLineBeginStrings = new List<string>();
                foreach (ISyslogLineParser syslogLineParser in syslogLineParserInstances)
                {
                    syslogLineBeginStrings.Add(syslogLineParser.LineBeginString);
                }
                return syslogLineBeginStrings;
            }
        }

        public void ParseLine(string line, ref MeasureResult into)
        {
            foreach (ISyslogLineParser syslogLineParser in syslogLineParserInstances)
            {
                // There is no break after a match, so every parser whose prefix begins the line
                // runs on it.
                if (line.StartsWith(syslogLineParser.LineBeginString))
                {
                    syslogLineParser.ParseLine(line, ref into);
                }
            }
        }
        #endregion
    }
}
