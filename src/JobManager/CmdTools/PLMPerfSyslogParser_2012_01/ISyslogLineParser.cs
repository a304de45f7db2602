/*
 * Two parser contracts: one handles a single line prefix, the other several, and both write into a
 * MeasureResult.
 */
using System.Collections.Generic;

namespace JobManager.CmdTools.PLMPerfSyslogParser_2012_01
{

    public interface ISyslogLineParser
    {
        string LineBeginString { get; }
        /// <summary>
        /// By-ref, so a parser may replace the caller's MeasureResult, not only fill it.
        /// </summary>
        void ParseLine(string line, ref MeasureResult into);
    }

    public interface ISyslogLineParsers
    {
        IEnumerable<string> LineBeginStrings { get; }
        void ParseLine(string line, ref MeasureResult into);
    }
}
