/*
 * Reads the cpu and real seconds of a "Loaded and updated" syslog line into LoadUpdCpu and
 * LoadUpdCpuReal of the MeasureResult passed by ref. Each value is parsed on its own, so one can
 * be filled even when the other fails.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;


namespace JobManager.CmdTools.PLMPerfSyslogParser_2012_01
{
    public class LoadedAndUpSyslogLineParser : ISyslogLineParser
    {
        public LoadedAndUpSyslogLineParser()
        {
        }

        public string LineBeginString
        {
            get
            {
                return "Loaded and updated";
            }
        }

        public void ParseLine(string line_p, ref MeasureResult MeasureResult_p)
        {
            // The pattern is unanchored, so the prefix can appear anywhere in the line. The '.'
            // between the digit runs matches any character, so comma decimals such as "cpu 1,20"
            // also match before the comma is converted.
            string regText = this.LineBeginString + ".* cpu[ ]+([0-9]+.[0-9]+), real[ ]+([0-9]+.[0-9]+).*";

            Match m = new Regex(regText).Match(line_p);

            if (m.Success && m.Groups.Count > 2)
            {
                double v;
                
                // Each field is set only once, so the first matching line wins. For example "cpu
                // 1.20, real 3.40" gives LoadUpdCpu 1.2 and LoadUpdCpuReal 3.4 under any
                // culture.
                if (m.Groups[1].Success && !MeasureResult_p.LoadUpdCpu.HasValue)
                    if (double.TryParse(m.Groups[1].Value.ToString().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out v))
                        MeasureResult_p.LoadUpdCpu = v;

                if (m.Groups[2].Success && !MeasureResult_p.LoadUpdCpuReal.HasValue)
                    if (double.TryParse(m.Groups[2].Value.ToString().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out v))
                        MeasureResult_p.LoadUpdCpuReal = v;
            }
        }

    }
}
